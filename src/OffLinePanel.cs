/*
 * Offline reward panel. Awake reads the minimum and maximum offline minutes from the setting named
 * after this GameObject and listens for the offline-time event. A long enough absence opens the
 * panel after a short delay, with a muscle reward based on the per-interval gains. The reward can
 * be claimed once, or doubled through a reward video.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class OffLinePanel : UIBase
{
    private readonly string mGOContent = "mGOContent";
    private readonly string mTextAddValue = "mTextAddValue";
    private int passMinute;

    int lessMintues = 15;//最少离线多长时间
    int maxMintues = 60;//最大离线时间

    NumberInfo reward;

    private void Awake()
    {
        BindUI();
        var values = MonoSingleton<GameSetting>.Instance.GetSettingInfo(gameObject.name);
        lessMintues = StringUtil.ToInt(values[0]);
        // The setting must hold at least two entries: the minimum, then the maximum.
        maxMintues = StringUtil.ToInt(values[1]);
        EventManager.OnGetOffLineTime.AddEventHandler(StartGetOffLineTime);

        Debug.Log("最小离线时间:" + lessMintues);
        Debug.Log("最大离线时间:" + maxMintues);
    }

    private void OnClickGetNow()
    {
        if(passMinute>0)
        {
            GlobalData.N_MuscleCount += reward;
            TipPanel.Instance.ShowUITip("成功领取"+reward.showInfo+"肌肉值", TipType.MessageTip);
            HideUI();
        }
    }

    private void OnClickGetVideo()
    {
        MonoSingleton<VideoAdController>.Instance.onRewardVideoComplete = null;
        MonoSingleton<VideoAdController>.Instance.onRewardVideoComplete = () =>
        {
            if(passMinute>0)
            {
                // The doubled amount is what gets added to muscle and shown in the tip.
                NumberInfo result = reward * 2f;

                GlobalData.N_MuscleCount += result;
                TipPanel.Instance.ShowUITip("成功领取" + result.showInfo
                    + "肌肉值", TipType.MessageTip);
                HideUI();
            }
        };
        if (Application.isEditor)
        {
            MonoSingleton<VideoAdController>.Instance.onRewardVideoComplete?.Invoke();
        }
        else
        {
            MonoSingleton<VideoAdController>.Instance.ShowRewardAd();
        }
    }

    private void StartGetOffLineTime(int minute)
    {
        // The check is strictly greater than the minimum; with 15 and 60, 10 minutes shows nothing
        // and 90 is capped to 60.
        if(minute> lessMintues)
        {
            Debug.Log("离线时间:" + minute + "||" + "最小离线时间:" + lessMintues);
            if (minute > maxMintues)
            {
                minute = maxMintues;
            }
            StartCoroutine(LateShow(minute));
        }
    }

    IEnumerator LateShow(int minute)
    {
        yield return new WaitForSeconds(1.5f);
        passMinute = minute;
        ShowUI();
        // The reward is (auto gain + click gain) × minutes × 60 / addTimeNowValue; 30 minutes with
        // addTimeNowValue 2 gives 900 times the summed gain.
        reward = (GlobalData.N_AddMuscleCount + GlobalData.N_ClickAddMuscle) * (passMinute * 60f / GlobalData.addTimeNowValue);
        _Get<Text>(mTextAddValue).text = "+" +  reward.showInfo+ "肌肉值";
    }
}
