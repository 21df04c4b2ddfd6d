/*
 * Starts Umeng analytics when the singleton initializes, except in the editor. SendEvent only
 * writes the key to the Unity log, and UMengEventKey gathers the event names as constants.
 */
using UnityEngine;

public class SDKLogManager : MonoSingleton<SDKLogManager> {

    protected override void Init()
    {
        base.Init();
        if (Application.isEditor==false)
        {
            Umeng.Analytics.StartWithAppKeyAndChannelId(SDKConfig.UMKey, "umeng");
        }
    }

    public void SendEvent(string key)
    {
        Debug.Log("umengevent : " + key);
    }
}

public class UMengEventKey
{
    public const string SignIn = "SignIn";
    public const string DoubleRedPack = "DoubleRedPack";
    public const string EliminateAsk = "EliminateAsk";
    public const string GainStar = "GainStar";
    public const string RegainStar = "RegainStar";
    public const string GiftBag = "GiftBag";
    public const string FloatItem = "FloatItem";
    public const string GainMoney = "GainMoney";
}
