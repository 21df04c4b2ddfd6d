/*
 * Muscle level panel. It shows the current level and the cost held by MuscleManager, and swaps the
 * level-up button for a lock when muscle is short. Levelling up needs enough muscle and enough
 * selected parts; it then spends through MuscleManager.LevelUp and grows the parts whose toggles
 * are on. Resetting the body spends 200 money, resets every joint and size record, drops the level
 * to 0 and refunds muscle worked out from the old level. The muscle-change handler is added in
 * Start and removed in OnDestroy.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MusclePlane : UIBase
{
    #region 变量

    List<int> info = new List<int>();
    List<int> temp = new List<int>();

    public BodyAddItem[] bodyAddItems;
    public int i_CurrentSelectBodyPart;

    private readonly string mTextLevel = "mTextLevel";
    private readonly string mTextDes = "mTextDes";
    private readonly string mTextAddValue = "mTextAddValue";

    private readonly string mBtnCilck = "mBtnCilck";
    private readonly string mTextSpend = "mTextSpend";
    private readonly string mGOLock = "mGOLock";
    private readonly string mTextSpend2 = "mTextSpend2";

    public Sprite btnSpriteOpen;
    public Sprite btnSpriteClose;
    #endregion

    #region 方法

    public static MusclePlane Instance { get; set; }

    private void Awake()
    {
        Instance = this;
        BindUI();
    }

    private void Start()
    {
        Init();
        EventManager.OnMuscleValueChange.AddEventHandler(CheckMuscle);
    }

    private void Init()
    {
        UpdateUI();
    }

    void CheckMuscle()
    {
        // A hidden panel skips the update; UpdateUI runs it again when called.
        if (isThisUIShow == false) return;
        if (GlobalData.N_MuscleCount >= MuscleManager.Instance.needMuscleUpValue)
        {
            _Get<Button>(mBtnCilck).gameObject.SetActive(true);
            _Get<GameObject>(mGOLock).gameObject.SetActive(false);
        }
        else
        {
            _Get<Button>(mBtnCilck).gameObject.SetActive(false);
            _Get<GameObject>(mGOLock).gameObject.SetActive(true);
            // Copies the cost text onto the lock, so the cost still shows while the button is
            // hidden.
            _Get<Text>(mTextSpend2).text = _Get<Text>(mTextSpend).text;
        }
    }

    public void UpdateUI()
    {
        _Get<Text>(mTextLevel).text = string.Format("肌肉等级Lv.{0}", GlobalData.I_MuscleLevel);

        // 显示消耗肌肉值
        _Get<Text>(mTextSpend).text = string.Format("消耗{0}肌肉值", MuscleManager.Instance.needMuscleUpValue.showInfo);
        // CheckMuscle copies mTextSpend, so it runs after that text is set.
        CheckMuscle();
    }

    void OnClickResertBodySize()
    {
        ConfirmPanel.Instance.ShowUI("是否花费200钞票重置身材吗？\n会返回一定数量肌肉值", () => {
            int jine = 200;
            // When money is short, a tip and the part-time job button's hand hint are shown and
            // nothing else changes.
            if(GlobalData.I_MoneyCount < jine)
            {
                TipPanel.Instance.ShowUITip("钞票不足，兼职可赚取钞票", TipType.MessageTip);
                JianZhiButtonState.Instance.ClickShowHand();
                return;
            }
            GlobalData.I_MoneyCount -= jine;
            foreach(JointData data in PlayerSpineConfig.Instance.jointInfoDic.Values)
            {
                data.ResetData(false);
            }
            foreach (MoveJointData data in PlayerSpineConfig.Instance.moveJointInfoDic.Values)
            {
                data.ResetData();
            }
            // Virtual joints are reset with true, while player joints use false.
            foreach (JointData data in VirtualSpineConfig.Instance.virtualJointInfo.Values)
            {
                data.ResetData(true);
            }

            foreach (BodySizeCmShowData data in GlobalData.sizeCM_Dic.Values)
            {
                data.ResetData();
            }
            // Computed before the level is reset, as start value × (1 − 1.75^level) / −1.3333334;
            // with start 10 at level 2 that is 10 × −2.0625 / −1.3333334 ≈ 15.47.
            NumberInfo backValue = GameTool.GetNumberInfoByNumber(MuscleManager.Instance.startMuscleValue * ((1- Mathf.Pow(1.75f,GlobalData.I_MuscleLevel))/(-1.3333334f)));
            GlobalData.I_MuscleLevel = 0;
            // At level 0 the loop in UpdateData does not run, so the cost becomes the start value.
            MuscleManager.Instance.UpdateData();
            GlobalData.N_MuscleCount += backValue;
            UpdateUI();
            TipPanel.Instance.ShowUITip("身体已重置,返还了" + backValue.showInfo
                + "肌肉值", TipType.MessageTip);
        }, null);
    }

    public void OnClickLevelUP()
    {
        if (GlobalData.N_MuscleCount >= MuscleManager.Instance.needMuscleUpValue)
        {
            // i_CurrentSelectBodyPart must reach GlobalData.i_MaxCanSelectBodyPart before any
            // muscle is spent.
            if (i_CurrentSelectBodyPart < GlobalData.i_MaxCanSelectBodyPart)
            {
                TipPanel.Instance.ShowUITip("至少选择三个部位", TipType.MessageTip);
                return;
            }
            _Get<Text>(mTextLevel).GetComponent<Animation>().Play();
            // LevelUp runs before the part list is built; it repeats the muscle check and spends
            // the cost.
            MuscleManager.Instance.LevelUp();

            // 提升身体部位
            MuscleManager.Instance.bodyUpList = new List<string>();
            for (int i = 0; i < bodyAddItems.Length; i++)
            {
                if (bodyAddItems[i].toggle.isOn)
                {
                    // Toggle i maps to bodyPart[i], so bodyAddItems must not be longer than
                    // bodyPart; the Contains check drops the repeated UP_BODY.
                    if (MuscleManager.Instance.bodyUpList.Contains(MuscleManager.Instance.bodyPart[i]) == false)
                    {
                        MuscleManager.Instance.bodyUpList.Add(MuscleManager.Instance.bodyPart[i]);
                    }
                }
            }
            MuscleManager.Instance.LevelUpBody();

            UpdateUI();

            TipPanel.Instance.ShowUITip(Language.GetLanguage("LEVEL_UP_SUCCESSFUL"), TipType.MessageTip);
        }
        else
        {
            TipPanel.Instance.ShowUITip(Language.GetLanguage("NOT_REACH_CONDITION"), TipType.MessageTip);
        }
    }

    void OnClickClear()
    {
        for (int i = 0; i < bodyAddItems.Length; i++)
        {
            bodyAddItems[i].toggle.isOn = false;
        }
    }

    void OnDestroy()
    {
        // Removes the handler added in Start, so a destroyed panel is no longer called on muscle
        // changes.
        EventManager.OnMuscleValueChange.RemoveEventHandler(CheckMuscle);
    }
    #endregion
}
