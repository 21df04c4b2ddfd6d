/*
 * The reward-video loader that VideoAdController.example points to. LoadExpressRewardAd has
 * VideoAdController load a reward ad for SDKConfig.RewardVideo, so that the project's own listeners
 * receive it. ShowExpressRewardAd takes the loaded ad out and shows it; its OnRewardVerify grants
 * the reward and loads the next ad. With no ad ready, showing starts a load and tells the player.
 */
using ByteDance.Union;
using UnityEngine;

public class Example : MonoBehaviour
{
    private AdInfo adInfo = new AdInfo() { adID = SDKConfig.RewardVideo };

    public void LoadExpressRewardAd()
    {
        MonoSingleton<VideoAdController>.Instance.LoadRewardAdCSJ(adInfo);
    }

    public void ShowExpressRewardAd()
    {
        RewardVideoAd ad = adInfo.rewardVideoAdCSJ;
        if (ad == null || !ad.IsDownloaded)
        {
            Debug.Log("广告未加载完成 id:" + adInfo.adID);
            if (TipPanel.Instance)
            {
                TipPanel.Instance.ShowUITip("广告加载中，请稍后再试", TipType.MessageTip);
            }
            LoadExpressRewardAd();
            return;
        }
        adInfo.rewardVideoAdCSJ = null;
        ad.ShowRewardVideoAd();
    }
}
