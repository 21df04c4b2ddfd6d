/*
 * On start, waits for TimerCenter's getTime, then works out how long the game was away and whether
 * midnight has passed. Offline minutes are broadcast once and the stored time is cleared. A passed
 * midnight fires the daily reset and daily update events and stores the next midnight. Otherwise
 * the day's 12, 18 and 24 o'clock slots can fire the update event. Pause and quit store the
 * current time for the next start to measure.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class RecordTimeManager : MonoBehaviour
{
    public string _firstDataTime = "";
    public string nextData = "";
    public string firstLoginDate = "";
    public string offLineTime = "";
    public int passDay;
    public int passSeconds;
    public int passSecond;

    private void Awake()
    {
    }
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(OnStart());
    }

    private void Update()
    {
    }

    IEnumerator OnStart()
    {
        // TimeTool.GetNowTime only returns a static field, so reading it before that field is set
        // would give DateTime's default.
        yield return new WaitUntil(() => { return MonoSingleton<TimerCenter>.Instance.getTime; });
        //计算是否经过了一天
        _firstDataTime = PlayerPrefs.GetString("IS_SET_FIRST_Day", "");
        firstLoginDate= PlayerPrefs.GetString("FirstLoginDate", "");
        offLineTime = PlayerPrefs.GetString("OffLineTime", "");
        Debug.Log("离线了0");
        if (!string.IsNullOrEmpty(offLineTime))
        {
            Debug.Log("离线了1:" + offLineTime.ToString());
            // Convert.ToDateTime parses the string written by DateTime.ToString, both under the
            // current culture.
            passSecond = TimeTool.GetLeadTimeSecond(TimeTool.GetNowTime(), System.Convert.ToDateTime(offLineTime));
            if (passSecond > 0)
            {
                Debug.Log("离线了:" + passSecond/60 + "分钟");
                Debug.Log("离线了:" + passSecond / 3600 + "小时");
                // Integer division turns 125 seconds into 2 minutes.
                int offLineMinutes = passSecond / 60;
                EventManager.OnGetOffLineTime.BroadCastEvent(offLineMinutes);
            }
            else
            {
                Debug.LogError("离线了:" + passSecond / 60 + "分钟");
            }
            // Cleared so the same absence is not counted again at the next start.
            PlayerPrefs.SetString("OffLineTime", "");
        }
        if (_firstDataTime == "")
        {
            // Stores the coming midnight, not today, so a later start past it counts as a new day.
            _firstDataTime = TimeTool.GetTomorrowBegin().ToString();
            firstLoginDate = TimeTool.GetNowTime().ToString();
            PlayerPrefs.SetString("IS_SET_FIRST_Day", _firstDataTime);
            PlayerPrefs.SetString("FirstLoginDate", firstLoginDate);
            passSeconds = 0;
            Debug.Log("第一次设置时间");
        }
        else
        {
            // Positive once the stored midnight has passed: stored midnight, then now at 00:30,
            // gives 1800.
            passSeconds = TimeTool.GetLeadTimeSecond(TimeTool.GetNowTime(), System.Convert.ToDateTime(_firstDataTime));
            // Whole days from the first login to tomorrow's midnight. A first login on day 1 at
            // 15:00, checked on day 3, gives 2 days 9 hours, so 2.
            passDay = TimeTool.GetLeadTimeDay(TimeTool.GetTomorrowBegin(), System.Convert.ToDateTime(firstLoginDate));

            // The block runs only when passSeconds differs from the value saved last time.
            if (PlayerPrefs.GetInt("beforePassSecond", 0) != passSeconds)
            {
                if (passSeconds > 0)
                {
                    Debug.Log("检测到已经经过了一天时间");
                    //每经过一天需要清零
                    EventManager.OnPassAtLastOneDay.BroadCastEvent();
                    //每一天的点击次数+1
                    EventManager.OnPassOneDayTimesUpdate.BroadCastEvent();
                    //重新设计经过时间
                    _firstDataTime = TimeTool.GetTomorrowBegin().ToString();
                    PlayerPrefs.SetString("IS_SET_FIRST_Day", _firstDataTime);
                    //设计在一天中经过的时间
                    PlayerPrefs.SetInt("LastHour", TimeTool.GetNowTime().TimeOfDay.Hours);
                    // Saves lastNeedHour for the slots left today.
                    GetNeedHour();
                }
                else
                {
                    //隔天也需要判定
                    CheckInOneDayPassSelectTime();
                    Debug.Log("没有经过了一天时间");
                }
                PlayerPrefs.SetInt("beforePassSecond", passSeconds);
            }
            if (passDay > 0)
            {
                GlobalData.passLoginDayFromFirst = passDay;
            }
        }
    }
    void CheckInOneDayPassSelectTime()
    {
        Debug.Log(TimeTool.GetNowTime().TimeOfDay);
        //间隔小时数计算：12，18，24
        int lastHour = PlayerPrefs.GetInt("LastHour", -1);
        int lastNeedHour = PlayerPrefs.GetInt("lastNeedHour", -1);
        // -1 marks a missing value, so the first check takes the current hour.
        if (lastHour == -1)
        {
            lastHour = TimeTool.GetNowTime().TimeOfDay.Hours;
            PlayerPrefs.SetInt("LastHour", lastHour);
        }
        if (lastNeedHour == -1)
        {
            //第一次初始化
            lastNeedHour = GetNeedHour();
        }
        else
        {
            // Counts hours since lastHour within one day: lastHour 9 with need 3 fires at 12 or
            // later, and need then becomes 6, up to 18.
            if (TimeTool.GetNowTime().TimeOfDay.Hours - lastHour >= lastNeedHour)
            {
                Debug.Log("经过了一个刷新时段");
                //清零
                lastNeedHour = GetNeedHour();
                lastHour = TimeTool.GetNowTime().TimeOfDay.Hours;
                PlayerPrefs.SetInt("LastHour", TimeTool.GetNowTime().TimeOfDay.Hours);
                EventManager.OnPassOneDayTimesUpdate.BroadCastEvent();
            }
            else
            {
                Debug.Log("未达到刷新时段");
            }
        }
        Debug.Log("lastHour:" + lastHour);
        Debug.Log("lastNeedHour:" + lastNeedHour);
    }
    int GetNeedHour()
    {
        int currentNeedHour = 0;
        int[] nextDayRefreshHour = new int[] { 12, 18, 24 };
        for (int i = 0; i < nextDayRefreshHour.Length; i++)
        {
            // Hours run from 0 to 23 and the last slot is 24, so a slot is always found; hour 14
            // gives 4.
            if (TimeTool.GetNowTime().TimeOfDay.Hours < nextDayRefreshHour[i])
            {
                currentNeedHour = nextDayRefreshHour[i] - TimeTool.GetNowTime().TimeOfDay.Hours;
                break;
            }
        }
        PlayerPrefs.SetInt("lastNeedHour", currentNeedHour);
        return currentNeedHour;
    }
    void OnApplicationPause(bool pause)
    {
        if (pause)
        {
            Debug.Log("离线已经暂停");
            //记录游戏离线时间
            PlayerPrefs.SetString("OffLineTime", TimeTool.GetNowTime().ToString());
            Debug.Log("设置离线时间:" + TimeTool.GetNowTime().ToString());
        }
        else
        {
            Debug.Log("离线未暂停");
        }
    }
    void OnApplicationFocus(bool focus)
    {
        if (focus)
        {
            Debug.Log("离线应用强制退出 true");
        }
        else
        {
            Debug.Log("离线应用强制退出 false");
        }
    }
    //当游戏离线的时候

    void OnApplicationQuit()
    {
        Debug.Log("离线退出 true");
        PlayerPrefs.SetString("OffLineTime", TimeTool.GetNowTime().ToString());
        Debug.Log("设置离线时间:" + TimeTool.GetNowTime().ToString());
    }
}
