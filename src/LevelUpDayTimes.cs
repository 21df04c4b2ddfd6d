/*
 * Counts down through a list of timed steps and shows how long remains until the current step's
 * points. When the count hits zero it moves to the next step, and once the last step is reached
 * that step repeats. Remaining seconds are saved on pause and the step index on each advance. A
 * day-passed event resets both.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LevelUpDayTimes : MonoBehaviour
{
    //在某一段时间给次数
    //每天游戏第一次开启为第一次刷新时间，为0分钟(第一次获得升级次数的时间)
    //重新启动，获取下一个状态的剩余时间点，且时间是从重新启动时间开始算+剩余时间
    //并给次数
    //再次获取下一个时间点获取时间+该时间点的剩余时间
    public int nowRewardIndex;
    public LevelUpDayStruct[] levelUpDayStructs=new LevelUpDayStruct[] {
    new LevelUpDayStruct(){needMintues = 1,givePoint=1},
    new LevelUpDayStruct(){needMintues = 3,givePoint=2},
    new LevelUpDayStruct(){needMintues = 5,givePoint=2},
    new LevelUpDayStruct(){needMintues = 10,givePoint=3},
    new LevelUpDayStruct(){needMintues = 20,givePoint=3},
    new LevelUpDayStruct(){needMintues = 30,givePoint=4},
    new LevelUpDayStruct(){needMintues = 60,givePoint=5},
    new LevelUpDayStruct(){needMintues = 90,givePoint=8},
    new LevelUpDayStruct(){needMintues = 60,givePoint=4}

    };
    int _residueTime;
    public Text tx_timeRemain;

    private void Awake()
    {
        EventManager.OnPassAtLastOneDay.AddEventHandler(ResertOneDay);
    }
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(LateStart());
    }
    IEnumerator LateStart()
    {
        yield return new WaitForSeconds(1);
        //获取最开始获得次数读取的奖励
        _residueTime = PlayerPrefs.GetInt("LevelUpTimes_RemainTime", 0);
        //获取从第几个开始进行读取
        nowRewardIndex = PlayerPrefs.GetInt("NowRewardIndex", 0);
        //第一次获得
        if (_residueTime == 0)
        {
            // A stored 0 means no saved countdown, so the current step starts at full length; step
            // 0 gives 60 seconds.
            _residueTime = levelUpDayStructs[nowRewardIndex].needMintues*60;
        }

        //防止在关卡更新中多次获取时间
        MonoSingleton<TimerCenter>.Instance.AddActionToSecondUpdate("UI_MAIN_TIMER", RigestTimeUpdate);
    }
    void RigestTimeUpdate()
    {
        //直接在时间线上减去时间进行给予
        System.TimeSpan ts = new System.TimeSpan(0, 0, _residueTime--);

        string leftTime = ((int)ts.TotalMinutes).ToString("00") + ts.ToString(@"\:ss");
        tx_timeRemain.text = leftTime + "后增加"+ levelUpDayStructs[nowRewardIndex].givePoint+ "次升级次数";
        //从该对象的开始时间算剩余时间
        if (_residueTime <= 0)
        {
            nowRewardIndex++;
            if (nowRewardIndex >= levelUpDayStructs.Length)
            {
                // Clamping keeps the index on the last step, which then repeats.
                nowRewardIndex = levelUpDayStructs.Length-1;
            }
            PlayerPrefs.SetInt("NowRewardIndex", nowRewardIndex);
            _residueTime = levelUpDayStructs[nowRewardIndex].needMintues*60;
        }

    }

    /// <summary>
    /// 每过一天需要重置最初获取时间
    /// 重置奖励的index
    /// 获取的总时间需要重置
    /// 重置以后的点击数是从零开始
    /// </summary>
    void ResertOneDay()
    {
        _residueTime = levelUpDayStructs[0].needMintues*60;
        nowRewardIndex = 0;
        // Clearing the saved values as well means a later LateStart also begins at step 0.
        PlayerPrefs.SetInt("LevelUpTimes_RemainTime", 0);
        PlayerPrefs.SetInt("NowRewardIndex", 0);
    }
    void OnApplicationPause(bool pause)
    {
        if (pause)
        {
            // Only pause saves the remaining seconds; the index is saved at each advance.
            PlayerPrefs.SetInt("LevelUpTimes_RemainTime", _residueTime);
        }
    }


    [System.Serializable]
    public class LevelUpDayStruct
    {
        public int needMintues;
        public int givePoint;
    }
}
