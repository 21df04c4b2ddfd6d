/*
 * Handles load results for a reward video. When the ad loads on Android, it stores the ad in the
 * shared AdInfo and attaches a ChuangShanJiaRewardAdInteractionListener for its playback events;
 * when caching finishes, it marks that ad as downloaded.
 */
using UnityEngine;
using ByteDance.Union;

public class ChuangShanJiaRewardVideoAdListener : IRewardVideoAdListener
{
    private VideoAdController mVideo;

    private AdInfo mAdInfo;
    //视频广告加载失败
    public void OnError(int code, string message)
    {
        Debug.LogError("广告ID:" + mAdInfo.adID + "||加载视频错误: 错误码:" + code + "错误信息: " + message);
    }

    public ChuangShanJiaRewardVideoAdListener(VideoAdController video , AdInfo adInfo)
    {
        this.mVideo = video;
        this.mAdInfo = adInfo;
    }

    public void OnExpressRewardVideoAdLoad(ExpressRewardVideoAd ad)
    {
        Debug.LogError("IOS 视频广告加载完毕了.");
    }

    //视频广告加载回调 (安卓回调)
    public void OnRewardVideoAdLoad(RewardVideoAd ad)
    {
        Debug.LogError("Android 视频广告加载完毕了.");

        // Stored on AdInfo so that OnRewardVideoCached can find the same ad.
        this.mAdInfo.rewardVideoAdCSJ = ad;

        ad.SetRewardAdInteractionListener(new ChuangShanJiaRewardAdInteractionListener(mVideo, mAdInfo));
    }

    /**
     * 视频广告视频文件缓存完毕后回调(安卓通用)
     */
    public void OnRewardVideoCached()
    {
        // Skips marking when the cache callback arrives with no ad stored.
        if(mAdInfo.rewardVideoAdCSJ != null)
            mAdInfo.rewardVideoAdCSJ.IsDownloaded = true;
    }
}
