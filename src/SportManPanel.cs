/*
 * Hosts two groups of gym-assistant rows, one-off purchases (SportManSingle) and repeatable
 * upgrades (SportManLevelUp), both fed from the GymassistantDBModel list at Start. It refreshes
 * every row on each ShowUI. It tells MainUI whether any upgrade row can level, and rechecks this
 * whenever the unlocked scene count changes.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SportManPanel : UIBase
{

    private readonly string mGOMask = "mGOMask";
    private readonly string mGOContent = "mGOContent";

    private readonly string mTextTitleTip = "mTextTitleTip";
    private readonly string mGOHand = "mGOHand";

    public static SportManPanel Instance { get; set; }
    public SportManSingle[] sportManSingles;
    public SportManLevelUp[] sportManLevel;
    private List<GymassistantEntity> dataList;

    private void Awake()
    {
        Instance = this;
        BindUI();
        EventManager.OnUnLockSceneNumberValueChange.AddEventHandler(CheckRedPoint);
    }

    private void Start()
    {
        InitUI();
    }

    public override void ShowUI(bool showEffect = true)
    {
        base.ShowUI(showEffect);
        UpdateUI();

        for (int i = 0; i < sportManSingles.Length; i++)
        {
            sportManSingles[i].UpdateUI();
        }
        for (int i = 0; i < sportManLevel.Length; i++)
        {
            sportManLevel[i].UpdateUI();
        }
    }

    private void InitUI()
    {
        dataList = new List<GymassistantEntity>();
        dataList = GymassistantDBModel.Instance.GetList();

        for (int i = 0; i < sportManSingles.Length; i++)
        {
            sportManSingles[i].InitData(dataList[i]);
        }
        for (int i = 0; i < sportManLevel.Length; i++)
        {
            // Upgrade rows read entries from index 3 on, so the list needs at least 3 +
            // sportManLevel.Length entries; with three single rows the two groups take disjoint
            // entries.
            sportManLevel[i].InitData(dataList[i + 3]);
        }
        CheckRedPoint();
    }

    private void UpdateUI()
    {
        _Get<Text>(mTextTitleTip).text = "当前最大升级次数:" + GlobalData.I_UnLockScreenNumber;
    }

    public void CheckRedPoint()
    {
        bool redPoint = false;
        for (int i = 0; i < sportManLevel.Length; i++)
        {
            // Same test as each row's can-level-up image, e.g. a row at level 2 counts once two
            // scenes are unlocked.
            if (GlobalData.I_UnLockScreenNumber >= sportManLevel[i].Level)
            {
                redPoint = true;
                break;
            }
        }
        MainUI.Instance.RedPointSportManUpdate(redPoint);
    }

    public void OnClickHelp()
    {
        JianZhiPanel.Instance.ShowUI();
    }

    /// <summary>
    /// Cancelling first restarts the 3-second window on repeated clicks, so an earlier Invoke
    /// cannot hide the hand early.
    /// </summary>
    public void ClickShowHand() {
        CancelInvoke("HideHand");
        ShowHand();
        Invoke("HideHand", 3);
    }


    private void ShowHand() {
        _Get<GameObject>(mGOHand).SetActive(true);
        _Get<GameObject>(mGOHand).GetComponent<Animation>().Play();
    }
    private void HideHand() {
        _Get<GameObject>(mGOHand).SetActive(false);
    }
}
