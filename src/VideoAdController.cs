/*
 * A singleton kept across scene loads that drives reward video ads through the ByteDance.Union
 * SDK. In the editor it only sets startAdFinish. On a device, Start waits for GameSetting to
 * finish loading, then asks example to load an express reward ad, and ShowRewardAd forwards to
 * example. LoadRewardAdCSJ builds an AdSlot from an AdInfo's ID and requests a reward video
 * through AdNative. ExpressRewardVideoAdListener only logs the SDK callbacks.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ByteDance.Union;
using UnityEngine;
using UnityEngine.UI;
public class AdInfo
{
    public string adID;
    public RewardVideoAd rewardVideoAdCSJ;
}

public class VideoAdController : MonoSingleton<VideoAdController>
{
    private AdNative adNative;
    public System.Action onRewardVideoComplete;
    /// <summary>
    /// 穿山甲
    /// </summary>
    public Example example;
    AdInfo adInfo;
    public bool startAdFinish;

    AdNative AdNative
    {
        get
        {
            if (adNative == null)
            {
                // Created once on first access, but the permission request below runs on every
                // access.
                adNative = SDK.CreateAdNative();
            }
            SDK.RequestPermissionIfNecessary();
            return adNative;
        }
    }


    void Awake()
    {
        // Keeps this controller alive when scenes change.
        DontDestroyOnLoad(gameObject);
    }


    void Start()
    {
        if (Application.isEditor)
        {
            startAdFinish = true;
            return;
        }
        StartCoroutine(BeginLoadAd());
    }

    IEnumerator BeginLoadAd()
    {

        yield return new WaitUntil(() =>
        {
            return GameSetting.Instance.LoadSettingFinish;
        });
        // This path has no null check, unlike LoadRewardAds, so example must be assigned in device
        // builds.
        example.LoadExpressRewardAd();
    }
    /// <summary>
    /// 游戏开始加载一个广告
    /// </summary>
    public void LoadRewardAds()
    {
        Debug.Log("一开始加载一个广告");

        if (Application.isEditor)
        {
            startAdFinish = true;
        }
        else if (example != null)
        {
            example.LoadExpressRewardAd();
        }
        Debug.Log("一开始加载一个广告Finish");
    }

    public void ShowRewardAd()
    {
        example.ShowExpressRewardAd();
    }

    // 激励视频
    public void LoadRewardAdCSJ(AdInfo adInfo)
    {
        // Refuses a second load for the same AdInfo while its rewardVideoAdCSJ field is non-null.
        if (adInfo.rewardVideoAdCSJ != null)
        {
            //已经加载
            Debug.LogError("广告已经加载");
            return;
        }
        var codeId = adInfo.adID;
        AdSlot adSlot = new AdSlot.Builder()
                .SetCodeId(codeId)
                .SetSupportDeepLink(true)
                .SetImageAcceptedSize(SDKConfig.height, SDKConfig.width)
                // 激励视频自定义 userID
                .SetUserID("user123")
                .SetOrientation(AdOrientation.Vertical)
                .Build();
        // Results arrive through the listener, which is given this controller and the AdInfo being
        // loaded.
        AdNative.LoadRewardVideoAd(adSlot, new ChuangShanJiaRewardVideoAdListener(this, adInfo));
    }


    private sealed class ExpressRewardVideoAdListener : IRewardVideoAdListener
    {
        VideoAdController mVideo;
        AdInfo mAdInfo;

        public ExpressRewardVideoAdListener(VideoAdController video, AdInfo adInfo)
        {
            mVideo = video;
            mAdInfo = adInfo;
        }

        public void OnError(int code, string message)
        {
            // Logs the ad ID with the SDK's error code and message; nothing else is changed.
            Debug.LogError("广告ID:" + mAdInfo.adID + "||加载视频错误: 错误码:" + code + "错误信息: " + message);
        }
        public void OnRewardVideoAdLoad(RewardVideoAd ad)
        {
            Debug.Log("OnRewardVideoAdLoad");
        }

        public void OnExpressRewardVideoAdLoad(ExpressRewardVideoAd ad)
        {
            Debug.LogError("IOS 视频广告加载完毕了.");
        }

        public void OnRewardVideoCached()
        {
            Debug.Log("OnExpressRewardVideoCached");
        }
    }
}
