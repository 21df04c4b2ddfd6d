/*
 * Receives playback events for one loaded reward video and logs them with the AdInfo's adID. On
 * reward verification it runs VideoAdController's onRewardVideoComplete if the reward was verified,
 * then clears it, starts loading the next ad, and shows a tip if the reward was not verified.
 */
using UnityEngine;
using ByteDance.Union;

public sealed class ChuangShanJiaRewardAdInteractionListener : IRewardAdInteractionListener
{
    private VideoAdController video;
    private AdInfo mAdInfo;

    public ChuangShanJiaRewardAdInteractionListener(VideoAdController video, AdInfo adInfo)
    {
        this.video = video;
        this.mAdInfo = adInfo;
    }

    public void OnAdShow()
    {
        Debug.Log("展示广告 id:" + mAdInfo.adID);
    }

    /**
     * 广告点击回调
     */
    public void OnAdVideoBarClick()
    {
        Debug.Log("rewardVideoAd bar click");
    }

    /**
     * 广告关闭的回調
     */
    public void OnAdClose()
    {
        Debug.Log("穿山甲广告关闭 id:" + mAdInfo.adID);
    }

    /**
     * 播放完成
     */
    public void OnVideoComplete()
    {
        Debug.Log("穿山甲播放视频完成--完成id:" + mAdInfo.adID);
    }

    /**
     * 播放错误
     */
    public void OnVideoError()
    {
        Debug.LogError("穿山甲播放视频完成--错误id:" + mAdInfo.adID);
    }

    /**
     * 奖励验证
     *
     * @param rewardVerify 是否有效
     * @param rewardAmount 奖励的数量
     * @param rewardName   奖励的名称
     */
    public void OnRewardVerify(bool rewardVerify, int rewardAmount, string rewardName)
    {
        Debug.LogError("穿山甲激励视频结果 verify:" + rewardVerify + " amount:" + rewardAmount +
                " name:" + rewardName);
        // The callback runs only for a verified reward; clearing it afterwards stops a later
        // verification from granting the reward twice.
        if (rewardVerify)
        {
            MonoSingleton<VideoAdController>.Instance.onRewardVideoComplete?.Invoke();
        }
        MonoSingleton<VideoAdController>.Instance.onRewardVideoComplete = null;
        // Loading again right away readies an ad for the next request.
        MonoSingleton<VideoAdController>.Instance.LoadRewardAds();

        if (!rewardVerify)
        {
            TipPanel.Instance.ShowUITip("未达到广告奖励目的", TipType.MessageTip);
        }
    }
}
