/*
 * Runs the timed auto-click reward. Remaining seconds load from PlayerPrefs in Start and are saved
 * on pause or quit. A once-a-second callback registered with TimerCenter counts them down and
 * updates the text, fill bar and open button. Opening grants 1200 seconds, and while time remains
 * the AutoClick coroutine taps the body every jianGe seconds with GlobalData.autoTimeAddValue
 * raised to 2.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class AutoClickPanel : UIBase
{
    public static AutoClickPanel Instance { get; set; }

    private readonly string mGOMask = "mGOMask";

    private readonly string mGOContent = "mGOContent";

    private readonly string mBtnOpen = "mBtnOpen";
    public readonly string mTextTimeTip = "mTextTimeTip";
    private readonly string mImgBar = "mImgBar";

    public float jianGe = 0.05f;

    public int autoTimeValue = 2;

    public int _residueTime;     //自动点击的剩余时间

    private void Awake()
    {
        Instance = this;
        BindUI();
    }

    private void Start()
    {
        _residueTime = PlayerPrefs.GetInt("AutoClick_residueTime", 0);
        MonoSingleton<TimerCenter>.Instance.AddActionToSecondUpdate("UI_MAIN_TIMER", RigestTimeUpdate);
        if (_residueTime > 0)
        {
            EnterDoubleState();
        }
        else
        {
            GlobalData.autoTimeAddValue = 0;
            GlobalData.I_AddMuscleTotalUpValue = GlobalData.I_AddMuscleTotalUpValue;
        }
    }

    private void RigestTimeUpdate()
    {
        if (_residueTime > 0)
        {
            // Post-decrement: the text shows the value from before this tick, so 1200 displays as
            // 00:20:00 and the stored value drops to 1199.
            TimeSpan residueTimeSpan = new TimeSpan(0, 0, _residueTime--);
            string timeTip = residueTimeSpan.ToString(@"hh\:mm\:ss");
            _Get<Text>(mTextTimeTip).text = timeTip;
            // Fill is the remaining time over one hour: 1800 seconds left gives 0.5.
            _Get<Image>(mImgBar).fillAmount = _residueTime * 1 / (60 * 60 * 1.0f);
        }
        else
        {
            _Get<Image>(mImgBar).fillAmount = 0;
            _Get<Text>(mTextTimeTip).text = "00:00";
        }
        // Opening is blocked from 3000 seconds left, so adding 1200 takes the total to at most
        // 4199.
        _Get<Button>(mBtnOpen).interactable = _residueTime >= 3000 ? false : true;
    }

    public void OnClickOpenForFree()
    {
        OnClickOpen();
        HideUI();
    }



    private void OnClickOpen()
    {
        if (_residueTime >= 3000)
        {
            return;
        }
        // Cleared first so only the grant below runs when the ad reward arrives.
        MonoSingleton<VideoAdController>.Instance.onRewardVideoComplete = null;
        MonoSingleton<VideoAdController>.Instance.onRewardVideoComplete = () => { FinishState(); };

        // While IS_SHOW_TUTORIAL is still 0, the reward is given at once without an ad; the editor
        // does the same.
        isFirstTimeSee = PlayerPrefs.GetInt("IS_SHOW_TUTORIAL", 0) == 0 ? true : false;
        if (isFirstTimeSee)
        {
            //首次看广告奖励
            Debug.Log("不用看广告");
            MonoSingleton<VideoAdController>.Instance.onRewardVideoComplete?.Invoke();
        }
        else
        {
            if (Application.isEditor)
            {
                MonoSingleton<VideoAdController>.Instance.onRewardVideoComplete?.Invoke();
            }
            else
            {
                MonoSingleton<VideoAdController>.Instance.ShowRewardAd();
            }
        }
    }

    private bool isFirstTimeSee;
    private void FinishState()
    {
        // The coroutine is started only from zero; when time remains, the running coroutine simply
        // sees the larger total.
        if (_residueTime == 0)
        {
            EnterDoubleState();
        }
        _residueTime = 1200 + _residueTime;
        TipPanel.Instance.ShowUITip("获得" + 20 + "分钟自动点击", TipType.MessageTip);
    }



    public bool isInAutoClick = false;
    private void EnterDoubleState()
    {
        StartCoroutine("AutoClick");
    }

    IEnumerator AutoClick()
    {
        // Waits because FinishState starts this coroutine before adding the 1200 seconds.
        yield return new WaitUntil(() => { return _residueTime > 0; });
        isInAutoClick = true;
        GlobalData.autoTimeAddValue = autoTimeValue;
        GlobalData.I_AddMuscleTotalUpValue = GlobalData.I_AddMuscleTotalUpValue;
        while (_residueTime > 0)
        {
            yield return new WaitForSeconds(jianGe);
            RolePanel.Instance.ClickBody(true);
        }
        isInAutoClick = false;
        GlobalData.autoTimeAddValue = 0;
        GlobalData.I_AddMuscleTotalUpValue = GlobalData.I_AddMuscleTotalUpValue;
    }

    private void OnApplicationPause(bool pause)
    {
        if (pause)
        {
            PlayerPrefs.SetInt("AutoClick_residueTime", _residueTime);
        }
    }

    private void OnApplicationQuit()
    {
        PlayerPrefs.SetInt("AutoClick_residueTime", _residueTime);
    }

}
