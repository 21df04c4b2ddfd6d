/*
 * Static date helpers built on one settable time, nowTime, so every result follows that field
 * rather than the system clock. They add spans to it, find the next midnight and give the
 * difference between two times in whole days, seconds or minutes.
 */
using System;
using UnityEngine;

public class TimeTool
{
    public static DateTime nowTime;

    private static DateTime today;

    /// <summary>
    /// 时间增加n天
    /// </summary>
    public static DateTime GetAddDayTime(int passDay = 1)
    {
        return GetNowTime().AddDays(passDay);
    }
    /// <summary>
    /// 时间增加n小时
    /// </summary>
    public static DateTime GetAddHourTime(int passHour = 1)
    {
        return GetNowTime().AddHours(passHour);
    }
    /// <summary>
    /// 时间增加n分钟
    /// </summary>
    public static DateTime GetAddMinutesTime(int passMinutes = 1)
    {
        return GetNowTime().AddMinutes(passMinutes);
    }
    /// <summary>
    /// 时间增加n秒
    /// </summary>
    public static DateTime GetAddSecondsTime(int passSeconds = 1)
    {
        return GetNowTime().AddSeconds(passSeconds);
    }

    /// <summary>
    /// 明天零点
    /// </summary>
    public static DateTime GetTomorrowBegin()
    {
        // Builds a year/month/day string at midnight, parses it under the current culture and
        // keeps it in today. Adding one day gives the next midnight.
        today = Convert.ToDateTime(GetNowTime().Year + "/" + GetNowTime().Month + "/" + GetNowTime().Day + " 00:00:00");
        return today.AddDays(1);
    }
    /// <summary>
    /// 当前时间
    /// </summary>
    public static DateTime GetNowTime()
    {
        return nowTime;
    }
    /// <summary>
    /// d1 - d2
    /// </summary>
    public static int GetLeadTimeDay(DateTime d1, DateTime d2)
    {
        // TimeSpan.Days truncates, so 1 day 23 hours gives 1.
        return (d1 - d2).Days;
    }
    /// <summary>
    /// d1 - d2
    /// </summary>
    public static int GetLeadTimeSecond(DateTime d1, DateTime d2)
    {
        // The cast drops fractions, and spans over about 68 years exceed the int range.
        return (int)(d1 - d2).TotalSeconds;
    }
    /// <summary>
    /// d1 - d2
    /// </summary>
    public static int GetLeadTimeMinute(DateTime d1, DateTime d2)
    {
        return (int)(d1 - d2).TotalMinutes;
    }

    void GetInfo()
    {
        //核心代码，存储时间
        DateTime CountDownTime = GetAddDayTime(1);
        // Saves now plus one day as a culture-formatted string under CountDownTime.
        PlayerPrefs.SetString("CountDownTime", CountDownTime.ToString());
        string str = PlayerPrefs.GetString("CountDownTime", "");
    }
    void GetBehindTime()
    {
        //核心代码，获取时间
        int passSeconds = TimeTool.GetLeadTimeSecond(
Convert.ToDateTime(PlayerPrefs.GetString("CountDownTime", "")), TimeTool.GetNowTime());
        Debug.Log("剩余" + passSeconds + "天");
    }
}
