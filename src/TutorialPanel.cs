/*
 * Runs a tutorial overlay the first time the game starts. Start may stop early: it destroys the
 * panel once the IS_SHOW_TUTORIAL pref is set, and in the editor it shows nothing unless
 * IS_EDITOR_SHOW_TUTORIAL is set. Otherwise it shows the panel without the scale effect and builds
 * seven TutorialInfo steps, all on the mBtnAction button. OnClickStart, then OnClickConfirm, move
 * from the intro animation to choosing body parts and then start TutorialAtor. That coroutine
 * shows each step in turn, waits for its click, and at the end records completion in prefs and
 * destroys the panel.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class TutorialPanel : UIBase
{
    /// <summary>
    /// Filled in Start. A step's index also picks its tip text in TutorialAtor.
    /// </summary>
    public List<TutorialInfo> tutorialInfoList;
    /// <summary>
    /// Start reads these in order, one rect per step, so at least seven entries are needed.
    /// </summary>
    public RectTransform[] tutorialPos;
    /// <summary>
    /// Read in parallel with MusclePlane's bodyAddItems in OnClickConfirm.
    /// </summary>
    public Toggle[] toggles;

    /// <summary>
    /// These keys must match child names exactly as UIBase.BindUI stores them; if one does not,
    /// _Get logs an error and returns null.
    /// </summary>
    readonly string mGOContent = "mGOContent";
    readonly string mGOAnimationTutorial = "mGOAnimationTutorial";
    readonly string mGOHandTutorial = "mGOHandTutorial";
    readonly string mGOBtn = "mGOBtn";
    readonly string mGOFirstPanel = "mGOFirstPanel";
    readonly string mBtnAction = "mBtnAction";
    readonly string mGOTutorialClick = "mGOTutorialClick";
    readonly string mTextTip="mTextTip";

    void Awake()
    {
        // Binds the children so that the _Get calls in Start can find them. A repeated call does
        // nothing because isBind is already set.
        BindUI();
    }

    void Start()
    {
        if (PlayerPrefs.GetInt("IS_SHOW_TUTORIAL", 0) != 0)
        {
            Destroy(this.gameObject);
            return;
        }
        // In the editor with the editor pref at 0, the panel is left as it is, and neither the
        // steps nor the overlay are set up.
        if (Application.isEditor)
            if (PlayerPrefs.GetInt("IS_EDITOR_SHOW_TUTORIAL", 0) == 0)
                return;

        ShowUI(false);

        _Get<GameObject>(mGOAnimationTutorial).SetActive(true);
        _Get<GameObject>(mGOTutorialClick).SetActive(false);
        _Get<GameObject>(mGOHandTutorial).SetActive(false);

        var index = 0;
        TutorialInfo info = null;
        tutorialInfoList = new List<TutorialInfo>();
        // index++ gives each step the next rect in tutorialPos, so the order of construction here
        // is the order of the steps on screen.
        info = new TutorialInfo(tutorialPos[index++], () => {
            RolePanel.Instance.ClickBody(false);
        }, _Get<Button>(mBtnAction), "HandBigSmall");
        tutorialInfoList.Add(info);
        info = new TutorialInfo(tutorialPos[index++], () => {
            StatePanel.Instance.JustShow();
        }, _Get<Button>(mBtnAction), "HandDown");
        tutorialInfoList.Add(info);
        info = new TutorialInfo(tutorialPos[index++], () => {
            MusclePlane.Instance.OnClickLevelUP();
        }, _Get<Button>(mBtnAction), "HandUp");
        tutorialInfoList.Add(info);
        info = new TutorialInfo(tutorialPos[index++], () => {
            StatePanel.Instance.OnClickOpenAutoClick();
        }, _Get<Button>(mBtnAction), "HandUp");
        tutorialInfoList.Add(info);
        info = new TutorialInfo(tutorialPos[index++], () => {
            AutoClickPanel.Instance.OnClickOpenForFree();
        }, _Get<Button>(mBtnAction), "HandDown");
        tutorialInfoList.Add(info);
        info = new TutorialInfo(tutorialPos[index++], () => {
            StatePanel.Instance.OnClickInstrument(true);
        }, _Get<Button>(mBtnAction), "HandDown");
        tutorialInfoList.Add(info);
        info = new TutorialInfo(tutorialPos[index++], () => {
            // This step reaches into the first instrument item, so itemInfos must be non-empty
            // when it is clicked.
            InstrumentPlane.Instance.itemInfos[0].OnClickLevelUp();
        }, _Get<Button>(mBtnAction), "HandUp");
        tutorialInfoList.Add(info);
    }

    /// <summary>
    /// Private, with no caller in this class; UIBase.BindButton can wire it to a child button whose
    /// name ends in ':OnClickStart'.
    /// </summary>
    void OnClickStart()
    {
        _Get<GameObject>(mGOAnimationTutorial).SetActive(false);
        _Get<GameObject>(mGOHandTutorial).SetActive(true);
        _Get<GameObject>(mGOFirstPanel).SetActive(true);
        _Get<GameObject>(mGOTutorialClick).SetActive(false);
    }

    void OnClickConfirm()
    {
        // Confirming is refused with a message tip until MusclePlane's count of selected parts
        // reaches GlobalData.i_MaxCanSelectBodyPart.
        if (MusclePlane.Instance.i_CurrentSelectBodyPart < GlobalData.i_MaxCanSelectBodyPart)
        {
            TipPanel.Instance.ShowUITip("至少选择三个部位锻炼", TipType.MessageTip);
            return;
        }
        // Resets the count and then copies selections. toggles must have at least as many entries
        // as bodyAddItems, and each panel toggle that is on switches the matching body item toggle
        // on.
        MusclePlane.Instance.i_CurrentSelectBodyPart = 0;
        if(MusclePlane.Instance)
            for (int i = 0; i < MusclePlane.Instance.bodyAddItems.Length; i++)
            {
                if(toggles[i].isOn)
                    MusclePlane.Instance.bodyAddItems[i].toggle.isOn = true;
            }

        _Get<GameObject>(mGOFirstPanel).SetActive(false);
        _Get<GameObject>(mGOTutorialClick).SetActive(true);


        StartCoroutine(TutorialAtor());
    }

    IEnumerator TutorialAtor()
    {
        // Steps run strictly in order: step i+1 is shown only after the click for step i has set
        // its isDone.
        for (int i = 0; i < tutorialInfoList.Count; i++)
        {
            tutorialInfoList[i].Show();
            _Get<Text>(mTextTip).transform.parent.gameObject.SetActive(true);

            // Step 4 has no tip case, so it falls into the else branch and the tip bubble (the
            // text's parent) is hidden for that step.
            if (i == 0)
            {
                _Get<Text>(mTextTip).text = "点点人物就可以获得肌肉值";
            }
            else if (i == 1)
            {
                _Get<Text>(mTextTip).text = "点击左下角肌肉图标";
            }
            else if (i == 2)
            {
                _Get<Text>(mTextTip).text = "点击升级按钮升级肌肉";
            }
            else if (i == 3)
            {
                _Get<Text>(mTextTip).text = "点这里可获得自动点击肌肉值";
            }
            else if (i == 5)
            {
                _Get<Text>(mTextTip).text = "你现在可以练习新的健身器械";
            }
            else if (i == 6)
            {
                _Get<Text>(mTextTip).text = "升级健身器械可自动获得肌肉值";
            }
            else
            {
                _Get<Text>(mTextTip).transform.parent.gameObject.SetActive(false);
            }


            // The lambda captures the loop variable i, which does not change while the coroutine
            // waits here, so the check reads the current step.
            yield return new WaitUntil(()=>
            {
                return tutorialInfoList[i].isDone;
            });
            // Waits one more frame after the click before the next Show rewires the button.
            yield return null;
        }
        // With this pref set, every later Start destroys the panel at once.
        PlayerPrefs.SetInt("IS_SHOW_TUTORIAL", 1);
        HideUI();
        Debug.Log("教程完成，结束");
        Destroy(gameObject);
    }
}
