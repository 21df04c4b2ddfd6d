/*
 * Each instance is one task row. InitInfo binds the widgets and the task and sets the title from
 * the target instrument, and UpdateUI redraws progress, reward and buttons. The claim button shows
 * only for a finished, unclaimed task, and the go-to button only for an unfinished one. After a
 * claim, both buttons hide and the row shows full progress.
 */
using UnityEngine.UI;

public class DailyTaskUI : UIBaseChild
{
    private readonly string _mImgLogo = "_mImgLogo";

    private readonly string _mTextInfo1 = "_mTextInfo1";
    private readonly string _mTextInfo2 = "_mTextInfo2";

    private readonly string _mImgRewardLogo = "_mImgRewardLogo";
    private readonly string _mTextCount = "_mTextCount";
    private readonly string _mImgBar = "_mImgBar";

    private readonly string _mBtnClick = "_mBtnClick";
    private readonly string _mBtnGoTo = "_mBtnGoTo";
    private readonly string _mTextTaskState = "_mTextTaskState";
    private readonly string _mTextFinish = "_mTextFinish";

    private DailyTaskData data;

    private void Awake()
    {
    }

    public void InitInfo(DailyTaskData data)
    {
        BindUI();
        this.data = data;
        string name = "";
        // ID 0 marks a muscle task; for any other ID, the instrument's name is looked up from
        // InstrumentManager.
        if (data.up_Instrument_ID == 0)
        {
            name = "升级肌肉";
        }
        else
        {
            name = "强化" + InstrumentManager.Instance.GetInstrumentData(data.up_Instrument_ID).name;
        }

        _Get<Text>(_mTextInfo1).text = name;
        this.UpdateUI();
    }

    public void UpdateUI()
    {
        _Get<Text>(_mTextFinish).gameObject.SetActive(false);

        _Get<Text>(this._mTextInfo2).text = string.Format("进度:{0}/{1}次", data.CurrentProcess, data.needUpTimes);
        _Get<Text>(this._mTextCount).text = data.reward.ToString();
        // The fill is progress divided by needUpTimes; for example, 3 of 5 gives 0.6. Progress is
        // clamped on write, so the fill tops out at 1.
        _Get<Image>(this._mImgBar).fillAmount = data.CurrentProcess * (1f / data.needUpTimes);

        if (data.IsGetReward == false)
        {
            _Get<Button>(this._mBtnClick).gameObject.SetActive(this.data.IsFinish);
            _Get<Button>(this._mBtnGoTo).gameObject.SetActive(!this.data.IsFinish);
        }
        else
        {
            _Get<Button>(this._mBtnClick).gameObject.SetActive(false);
            _Get<Button>(this._mBtnGoTo).gameObject.SetActive(false);
            // After a claim, the bar and text show needUpTimes of needUpTimes whatever the stored
            // progress.
            _Get<Image>(this._mImgBar).fillAmount = 1;
            _Get<Text>(_mTextInfo2).text = string.Format("进度:{0}/{1}次", data.needUpTimes, data.needUpTimes);
            _Get<Text>(_mTextFinish).gameObject.SetActive(true);
        }
    }

    private void OnClickGetReward()
    {
        DailyTaskManager.Instance.DailyTaskGetReward(data);

        // The coin effect flies from this row's claim button to the panel's money label.
        CollectEffectPanel.Instance.ShowCollectEffect(_Get<Button>(this._mBtnClick).transform, DailyTaskPanel.Instance._Get<Text>(DailyTaskPanel.Instance.mTextMoney).transform, CollectEffectPanel.IconType.Money, true);

        // The panel header is refreshed because this claim may complete the set needed for the big
        // reward.
        DailyTaskPanel.Instance.UpdateUI();
        this.UpdateUI();
    }

    private void OnClickGoTo()
    {
        DailyTaskManager.Instance.DailyTaskGoTo(data);
    }
}
