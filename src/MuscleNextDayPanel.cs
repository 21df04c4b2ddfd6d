/*
 * Next-day fund panel. The day-change event sets isNextDay, and only then can the player move the
 * accumulated I_JiLeiMoneyCount into I_MoneyCount, either once or doubled through the video
 * button. The flag is a plain field, so it starts false on each load until the event fires again.
 */
using UnityEngine;
using UnityEngine.UI;

public class MuscleNextDayPanel : UIBase
{
    #region 变量

    private readonly string mGOMask = "mGOMask";
    private readonly string mGOContent = "mGOContent";

    private readonly string mTextAddValue = "mTextAddValue";
    private readonly string mTextState = "mTextState";

    bool isNextDay = false;
    #endregion

    #region 方法

    public static MuscleNextDayPanel Instance { get; set; }

    private void Awake()
    {
        Instance = this;
        BindUI();
        EventManager.OnPassAtLastOneDay.AddEventHandler(()=> {
            isNextDay = true;
        });
    }

    public override void ShowUI(bool showEffect = true)
    {
        base.ShowUI(showEffect);
        UpdateUI();
    }

    private void UpdateUI()
    {
        if (isNextDay)
        {
            _Get<Text>(mTextState).text = "请您领取健身基金";

        }
        else
        {
            _Get<Text>(mTextState).text = "明日登录可领取健身基金，无需看广告";

        }
        _Get<Text>(mTextAddValue).text = "健身基金累计:" + GlobalData.I_JiLeiMoneyCount + "钞票";
    }

    void OnClickGetNow()
    {
        if (isNextDay == false)
        {
            TipPanel.Instance.ShowUITip("明日登录可领取健身基金", TipType.MessageTip);
            return;
        }
        GetReward(1);
    }

    void OnClickGetVideo()
    {
        if (isNextDay == false)
        {
            TipPanel.Instance.ShowUITip("明日登录可领取健身基金", TipType.MessageTip);
            return;
        }

        GetReward(2);
    }

    void GetReward(int value)
    {
        // The payout and the message both use the fund before it is zeroed; with a fund of 50 the
        // video path pays and shows 100.
        GlobalData.I_MoneyCount += GlobalData.I_JiLeiMoneyCount * value;
        SuccessfulPanel.Instance.ShowUI("获得钞票", "+" + GlobalData.I_JiLeiMoneyCount * value, SuccessfulPanel.Instance.moneySprite);
        GlobalData.I_JiLeiMoneyCount = 0;
        // Clearing the flag and refreshing the labels stops a second claim until the next day
        // event.
        isNextDay = false;
        UpdateUI();
    }

    #endregion
}
