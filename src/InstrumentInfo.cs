/*
 * Shows one instrument as a row with its logo, name, level, gain, cost, and either a level-up
 * button or a lock button. InitInfo binds an InstrumentData and fills the fixed texts, then
 * UpdateUI refreshes everything that depends on the level and on GlobalData's muscle values.
 * OnClickLevelUp upgrades by one level through InstrumentManager. It may then offer an extra
 * button for a free +1 or an ad-rewarded +5, which OnClickLevelValue redeems.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System;

public class InstrumentInfo : UIBaseChild {
    /// <summary>
    /// Names of the child UI elements, passed to _Get to reach the bound components.
    /// </summary>
    private readonly string _mImgLogo = "_mImgLogo";
    private readonly string _mTextName = "_mTextName";
    private readonly string _mTextLevel = "_mTextLevel";
    private readonly string _mTextDes = "_mTextDes";
    private readonly string _mTextAddValue = "_mTextAddValue";
    private readonly string _mTextSpend = "_mTextSpend";
    private readonly string _mBtnLevelUp = "_mBtnLevelUp";
    private readonly string _mBtnLock = "_mBtnLock";
    private readonly string _mTextUp = "_mTextUp";
    private readonly string _mTextLockSpend = "_mTextLockSpend";
    private readonly string _mTextBuffValue = "_mTextBuffValue";
    private readonly string _mTextCostLessValue = "_mTextCostLessValue";


    private readonly string _mBtnLevelUpValue = "_mBtnLevelUpValue";
    private readonly string _mTextLevelValueInfo = "_mTextLevelValueInfo";
    private readonly string _mGOVideo = "_mGOVideo";








    private InstrumentData data;

    private void Awake()
    {
        // BindUI runs here so that InitInfo and UpdateUI can use _Get afterward.
        BindUI();
    }

    public void InitInfo(InstrumentData data)
    {
        this.data = data;

        // The stored file name may end in .png, but Resources.Load takes the path without the
        // extension.
        string sprirteName = data.spriteName.Replace(".png", "");
        _Get<Image>(_mImgLogo).sprite = Resources.Load<Sprite>(InstrumentManager.Instance.logoPath + sprirteName);
        _Get<Text>(_mTextName).text = data.name;
        // Bonus labels appear only when the value differs from 1. A CostLessValue of 0.8 reads as
        // a discount of about 20%.
        if(data.BuffValue != 1f) {
            _Get<Text>(_mTextBuffValue).text = "健身效率x" + data.BuffValue;
        }
        if(data.CostLessValue != 1f) {
            _Get<Text>(_mTextCostLessValue).text = "升级便宜:" + (1f - data.CostLessValue) * 100f + "%";
        }

        UpdateUI();
    }

    public void UpdateUI()
    {
        // Both buttons are hidden first, then exactly one is shown. Level too low shows the lock
        // with the unlock level. Level met but too little muscle shows the lock with the cost.
        // Both met shows the level-up button with the cost.
        _Get<Button>(_mBtnLevelUp).gameObject.SetActive(false);
        _Get<Button>(_mBtnLock).gameObject.SetActive(false);
        _Get<Text>(_mTextLevel).text = string.Format("Lv.{0}", data.Level);
        _Get<Text>(_mTextAddValue).text = "增加" + string.Format(Language.GetLanguage("INSTRUMENT_LABEL1"),  data.equipintadd.showInfo);

        if(GlobalData.I_MuscleLevel >= data.equipneedlv)
        {
            if(GlobalData.N_MuscleCount >= data.costMuscle)//等级满足资金满足
            {
                _Get<Text>(_mTextLevel).gameObject.SetActive(true);
                _Get<Button>(_mBtnLevelUp).gameObject.SetActive(true);
                _Get<Text>(_mTextSpend).text = string.Format(Language.GetLanguage("INSTRUMENT_LABEL2"),  data.costMuscle.showInfo);
            }
            else//等级满足资金不满
            {
                _Get<Text>(_mTextLevel).gameObject.SetActive(true);
                _Get<Button>(_mBtnLock).gameObject.SetActive(true);
                _Get<Text>(_mTextUp).text = string.Format(Language.GetLanguage("INSTRUMENT_LABEL2"), data.costMuscle.showInfo);
            }
        }
        else//等级不满足
        {
            _Get<Text>(_mTextLevel).gameObject.SetActive(false);
            _Get<Button>(_mBtnLock).gameObject.SetActive(true);
            _Get<Text>(_mTextUp).text = string.Format("肌肉等级\nLv.{0}解锁",  data.equipneedlv);
        }


#region    视频按钮显示判断
            
                // Index 1 shows a blue "free +1" button without the video icon. Any other positive
                // index (5 in practice) shows an orange "+5" with the icon, and 0 hides the
                // button.
                if (data.VideoLevelUpIndex > 0)
                {
                _Get<Button>(_mBtnLevelUpValue).GetComponent<Image>().color = data.VideoLevelUpIndex==1?new Color32(0,131,255,255):new Color32(255,134,0,255);
                _Get<Text>(_mTextLevelValueInfo).text = data.VideoLevelUpIndex == 1 ? "等级\n免费+1" : "等级\n+5";
                _Get<GameObject>(_mGOVideo).SetActive(data.VideoLevelUpIndex == 1?false:true);
                _Get<Button>(_mBtnLevelUpValue).gameObject.SetActive(true);
                }
                else if (data.VideoLevelUpIndex == 0)
                {
                    _Get<Button>(_mBtnLevelUpValue).gameObject.SetActive(false);
                }
#endregion


    }


    public void OnClickLevelUp()
    {

        if (InstrumentManager.Instance.LevelUpInstrumentData(data, 1,false))
        {
            _Get<Text>(_mTextLevel).GetComponent<Animation>().Play();
            TipPanel.Instance.ShowUITip(Language.GetLanguage("LEVEL_UP_SUCCESSFUL"),TipType.MessageTip);

            #region  尝试判定是否开启视频【【免费+1 或 视频+5】】扩展倍数按钮

            // The bonus button is offered only when the player can no longer afford the next
            // level.
            if (GlobalData.N_MuscleCount <= data.costMuscle)
            {

                // Only instruments with ID above 1 qualify, and only while fewer than two free
                // buttons are outstanding across all instruments.
                if (data.TotalShowFreeLevelUpButton< 2 && data.ID > 1)
                {
                    float f = UnityEngine.Random.value;

                    // A roll inside this open range happens about 60% of the time. A button
                    // already pending on this row blocks a new one, and at most 10 free offers
                    // count per day.
                    if (f > 0.2f && f < 0.8f && data.VideoLevelUpIndex == 0 && data.TodayShowFreeLevelUpOneTimes < 10)//10次
                    {
                        data.VideoLevelUpIndex = 1;
                        data.TodayShowFreeLevelUpOneTimes++;
                        data.TotalShowFreeLevelUpButton++;
                        CollectEffectPanel.Instance.ShowLiHuaEffect(_Get<Button>(_mBtnLevelUpValue).transform, 1); ;
                    }
                    else if (GlobalData.N_MuscleCount <= data.costMuscle && data.TodayShowFreeLevelUpOneTimes >= 10 &&
                    data.TotalShowVideoLevelUpButton < 2 && f > 0.2f && data.TodayShowVideoLevelUpTimes < 10)
                    {
                        // The +5 offer needs today's 10 free offers used up, fewer than two +5
                        // buttons outstanding, fewer than 10 +5 offers today, and a roll above
                        // 0.2.
                        data.VideoLevelUpIndex = 5;
                        data.TodayShowVideoLevelUpTimes++;
                        data.TotalShowVideoLevelUpButton++;
                        CollectEffectPanel.Instance.ShowLiHuaEffect(_Get<Button>(_mBtnLevelUpValue).transform, 1); ;
                    }
                }
            }
            #endregion

            UpdateUI();
        }
        else
        {
            TipPanel.Instance.ShowUITip(Language.GetLanguage("NOT_REACH_CONDITION"),TipType.MessageTip);
        }
    }


    public void OnClickLevelValue()
    {
        //如果播放成功 将 不同视频倍数 对应执行一次升级功能
        MonoSingleton<VideoAdController>.Instance.onRewardVideoComplete = null;
        MonoSingleton<VideoAdController>.Instance.onRewardVideoComplete = () => {
            InstrumentManager.Instance.LevelUpInstrumentData(data, data.VideoLevelUpIndex,true);
            _Get<Text>(_mTextLevel).GetComponent<Animation>().Play();
            TipPanel.Instance.ShowUITip(Language.GetLanguage("LEVEL_UP_SUCCESSFUL")  +",提升了"+ data.VideoLevelUpIndex+ "级",TipType.MessageTip);
            
            // Redeeming an offer lowers the outstanding count for its kind, which lets
            // OnClickLevelUp offer that kind again. The index is then cleared to hide the button.
            if (data.VideoLevelUpIndex == 1)
            {
                data.TotalShowFreeLevelUpButton--;
            }
            else if (data.VideoLevelUpIndex == 5)
            {
                data.TotalShowVideoLevelUpButton--;
            }
                data.VideoLevelUpIndex = 0;
            UpdateUI();
        };

        // In the editor, and for the free +1, the reward runs at once. A +5 calls ShowRewardAd
        // instead, and the level-up happens only when onRewardVideoComplete is invoked later.
        if (Application.isEditor)
        {
            MonoSingleton<VideoAdController>.Instance.onRewardVideoComplete?.Invoke();
        }
        else
        {
            if (data.VideoLevelUpIndex == 1)
            {
                MonoSingleton<VideoAdController>.Instance.onRewardVideoComplete?.Invoke();
            }
            else
            {
                MonoSingleton<VideoAdController>.Instance.ShowRewardAd();
            }
        }
    }
}
