/*
 * Drives one size-goal row. Each goal has tiers spaced EachRewardSize apart, and PlayerPrefs
 * stores the tier number and a claimed flag per tier under the goal's Name. The row compares the
 * shared tracker's current centimetres with the next tier to pick the claim button, the go-to
 * button or a finished label. Claiming adds money, advances the tier and refreshes the whole
 * panel.
 */
using UnityEngine;
using UnityEngine.UI;

using DG.Tweening;

public class TargetTaskUI : UIBaseChild
{
    SizeRewardEntity data;
    BodySizeCmShowData bodySizeData;
    readonly string _mImgLogo = "_mImgLogo";
    readonly string _mTextInfo1 = "_mTextInfo1";
    readonly string _mTextInfo2 = "_mTextInfo2";
    readonly string _mImgRewardLogo = "_mImgRewardLogo";
    readonly string _mTextCount = "_mTextCount";
    readonly string _mImgBar = "_mImgBar";
    readonly string _mBtnClick = "_mBtnClick";
    readonly string _mBtnGoTo = "_mBtnGoTo";
    readonly string _mTextTaskState = "_mTextTaskState";
    readonly string _mTextFinish = "_mTextFinish";

    //任务下一个检查点
    float NextCMSize { get { return data.StartSize + Level * data.EachRewardSize; } }

    //任务领取上一次结果
    float OrginCMSize { get { return data.StartSize + (Level - 1) * data.EachRewardSize; } }

    /// <summary>
    /// 领取次数
    /// </summary>
    int Level { get { return PlayerPrefs.GetInt( data.Name+"_"+"CM_Level",1); }
        set {
            // The check uses the level before the write. With start 20, step 5 and max 30, the
            // tier goes from 1 to 2 and then stays at 2, whose target is 30.
            if (NextCMSize >= data.MaxSize)
            {
                return;
            }
            PlayerPrefs.SetInt(data.Name + "_CM_Level", value); } }
    public bool IsGetReward { get {
            // The key includes Level, so after the tier advances a fresh key is read, and it
            // defaults to unclaimed.
            if (PlayerPrefs.GetInt(data.Name+ "_CM_IsGetReward"+Level, 0) != 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        } set
        {
            PlayerPrefs.SetInt(data.Name + "_CM_IsGetReward" + Level, value==true? 1:0);
            EventManager.OnTargetSizeQuestStateChange.BroadCastEvent();
        } }

    /// <summary>
    /// 任务是否达标
    /// </summary>
    public bool IsFinish { get {
            if (bodySizeData.CurrentCMShowValue >= NextCMSize && !IsGetReward)
            {
                return true;
            }
            else
            {
                return false;
            }
        } }
    public void InitInfo(SizeRewardEntity data)
    {
        BindUI();
        this.data = data;
        bodySizeData = GlobalData.sizeCM_Dic[data.TargetName];
        _Get<Text>(_mTextInfo1).text = data.Name;
        _Get<Image>(_mImgLogo).sprite = Resources.Load<Sprite>(TargetPanel.Instance.logoPath+data.SpriteName);
        UpdateUI();
    }
    public void UpdateUI()
    {
        _Get<Text>(_mTextFinish).gameObject.SetActive(false);
        _Get<Text>(_mTextInfo2).text = string.Format("当前{0}cm  目标{1}cm", bodySizeData.CurrentCMShowValue, NextCMSize);
        _Get<Text>(_mTextCount).text = data.MoneyReward.ToString();
        //这里的进度根据目前的进度
        _Get<Image>(_mImgBar).fillAmount = (bodySizeData.CurrentCMShowValue - OrginCMSize) * (1 /  data.EachRewardSize);
        if (!IsGetReward)
        {
            _Get<Button>(_mBtnClick).gameObject.SetActive(IsFinish);
            _Get<Button>(_mBtnGoTo).gameObject.SetActive(!IsFinish);
        }
        else
        {
            // This branch runs only when the flag for the current level is set. After a claim that
            // happens only if Level could not advance, so the row shows the last tier as done.
            _Get<Button>(_mBtnClick).gameObject.SetActive(false);
            _Get<Button>(_mBtnGoTo).gameObject.SetActive(false);
            _Get<Image>(_mImgBar).fillAmount = 1;//显示为满的
            _Get<Text>(_mTextInfo2).text = string.Format("当前{0}cm  目标{1}cm", bodySizeData.CurrentCMShowValue, 
                (data.StartSize+ Level* data.EachRewardSize));
            _Get<Text>(_mTextFinish).gameObject.SetActive(true);
        }
    }
    void OnClickGetReward()
    {
        if (!IsGetReward)
        {
            if (IsFinish)
            {
                // Set before Level changes, so the flag lands on the tier just claimed and the new
                // level starts unclaimed.
                IsGetReward = true;
                Level += 1;
                GlobalData.I_MoneyCount += data.MoneyReward;
                TipPanel.Instance.ShowUITip("获得钞票+"+data.MoneyReward, TipType.MessageTip);
                //动效
                CollectEffectPanel.Instance.ShowCollectEffect(_Get<Button>(_mBtnClick).transform,
            TargetPanel.Instance._Get<Text>(TargetPanel.Instance.mTextMoney).transform, CollectEffectPanel.IconType.Money, true);
                // Refreshes every row and the money text that the collect effect above flies
                // toward from this button.
                TargetPanel.Instance.UpdateUI();
               UpdateUI();
            }
        }
        else
        {
            Debug.Log("该任务奖励已领取");
        }
    }
    void OnClickGoTo()
    {
        TargetPanel.Instance.HideUI();
        StatePanel.Instance.OnClickMuscle(true);
    }
}
