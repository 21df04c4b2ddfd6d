/*
 * Holds one daily task's config (name, description, type, target ID, required count, reward) and
 * exposes its progress, shown flag and rewarded flag as properties backed by PlayerPrefs. The keys
 * are built from name followed by ID, so the state survives restarts and is shared by any object
 * with the same name and ID.
 */
using UnityEngine;

public class DailyTaskData
{
    public int ID;

    public int CurrentProcess
    {
        get
        {
            if (this.IsShowQuest == false)
            {
                return 0;
            }

            // While the task is not shown, progress reads as 0 even if a value is stored.
            return PlayerPrefs.GetInt(this.name + this.ID + "_CurrentLevelUpTimes", 0);
        }
        set
        {
            // Progress is clamped to needUpTimes; for example, with needUpTimes 5, setting 7
            // stores 5.
            if (value >= this.needUpTimes)
            {
                value = this.needUpTimes;
            }

            PlayerPrefs.SetInt(this.name + this.ID + "_CurrentLevelUpTimes", value);
        }
    }

    public bool IsShowQuest
    {
        get
        {
            if (PlayerPrefs.GetInt(this.name + this.ID + "_IsShowQuest", 0) != 1)
            {
                return false;
            }
            return true;
        }
        set
        {
            PlayerPrefs.SetInt(this.name + this.ID + "_IsShowQuest", value ? 1 : 0);
        }
    }

    public bool IsFinish
    {
        get
        {
            // Finished means shown, progress at or above needUpTimes, and reward not yet taken;
            // once the reward is claimed this reports false again.
            if (this.IsShowQuest == true)
            {
                //任务在激活状态
                if (this.CurrentProcess >= needUpTimes && this.IsGetReward == false)
                {
                    //任务已完成但是未领取奖励
                    return true;
                }
            }
            return false;
        }
    }

    public bool IsGetReward
    {
        get
        {
            // A missing key defaults to 0, so a task never claimed reads as not rewarded.
            if (PlayerPrefs.GetInt(this.name + this.ID + "_isGetReward") != 1)
            {
                return false;
            }
            return true;
        }
        set
        {
            PlayerPrefs.SetInt(this.name + this.ID + "_isGetReward", value ? 1 : 0);
        }
    }

    public string name;
    public string des;

    public DailyTaskType dailyTaskType;

    public int up_Instrument_ID;
    public int needUpTimes;

    public int reward;

}
