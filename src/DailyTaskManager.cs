/*
 * Turns daily task config rows into DailyTaskData objects keyed by ID, advances their progress
 * when the update event fires, and grants per-task rewards plus a once-per-day big reward. Awake
 * builds the dictionary, and DailyTaskPanel's Start later reads it. The pass-a-day event clears
 * progress and reward flags. After progress or a claim changes, CheckDailyTaskRedPointState
 * broadcasts whether any shown task has a finished, unclaimed reward. Persistent state lives in
 * PlayerPrefs, through the DailyTaskData properties and the IsGetTodayBigReward key.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class DailyTaskManager : MonoBehaviour
{
    public static DailyTaskManager Instance { get; set; }

    public Dictionary<int, DailyTaskData> dailyTaskInfoDic = new Dictionary<int, DailyTaskData>();

    public List<DailytaskEntity> dailyTaskInfoList;


    /// <summary>
    /// These are defaults only; Start replaces both from the "DailyTaskManager" game setting.
    /// </summary>
    public int bigRewardMoneyCount = 100;//任务累计奖励的钞票数量
    public int rewardHour = 1;//任务累计奖励的时间

    public bool IsGetTodayBigReward
    {
        get
        {
            if (PlayerPrefs.GetInt("IsGetTodayBigReward", 0) == 0)
            {
                return false;
            }
            return true;
        }
        set
        {
            PlayerPrefs.SetInt("IsGetTodayBigReward", value ? 1 : 0);
        }
    }
    private void Awake()
    {
        Instance = this;
        EventManager.OnUpdateDailyTaskData.AddEventHandler(UpdateDailyTaskData);

        //对配置表中每日任务的遍历
        dailyTaskInfoList = DailytaskDBModel.Instance.GetList();
        for (int i = 0; i < dailyTaskInfoList.Count; i++)
        {
            // Dictionary.Add throws on a repeated key, so config IDs must be unique.
            this.dailyTaskInfoDic.Add(dailyTaskInfoList[i].ID, this.CreateDailyTaskData(dailyTaskInfoList[i]));
        }

        //跨天需要重置的数据和状态
        EventManager.OnPassAtLastOneDay.AddEventHandler(ResetData);
    }

    private void Start()
    {
        CheckDailyTaskRedPointState();

        string[] str = MonoSingleton<GameSetting>.Instance.GetSettingInfo("DailyTaskManager");
        // The setting must hold at least two entries: the money count first and the hour count
        // second.
        this.bigRewardMoneyCount = StringUtil.ToInt(str[0]);
        this.rewardHour = StringUtil.ToInt(str[1]);
    }

    private void ResetData()
    {
        foreach (var item in this.dailyTaskInfoDic.Values)
        {
            // Setting progress through the property writes the PlayerPrefs key; IsShowQuest is
            // left unchanged.
            item.CurrentProcess = 0;
            item.IsGetReward = false;

        }

        this.IsGetTodayBigReward = false;
    }

    private DailyTaskData CreateDailyTaskData(DailytaskEntity data)
    {
        DailyTaskData dataTemp = new DailyTaskData();
        dataTemp.ID = data.ID;
        dataTemp.name = data.name;
        dataTemp.des = data.des;

        // taskType is cast directly; for any type other than the two handled, up_Instrument_ID and
        // needUpTimes stay 0.
        dataTemp.dailyTaskType = (DailyTaskType)data.taskType;
        // For instrument tasks value1 is the instrument ID and value2 the count. Muscle tasks use
        // ID 0, so UpdateDailyTaskData matches them when called with taskUpID 0.
        if (dataTemp.dailyTaskType == DailyTaskType.Up_Instrument)
        {
            dataTemp.up_Instrument_ID = data.value1;
            dataTemp.needUpTimes = data.value2;
        }
        else if (dataTemp.dailyTaskType == DailyTaskType.Up_MuscleLevel)
        {
            dataTemp.up_Instrument_ID = 0;
            dataTemp.needUpTimes = data.value1;
        }

        dataTemp.IsGetReward = PlayerPrefs.GetInt(dataTemp.name + dataTemp.ID + "_isGetReward") == 0 ? false : true;
        dataTemp.reward = data.reward;

        return dataTemp;
    }

    //更新对应任务进度
    public void UpdateDailyTaskData(DailyTaskType dailyTaskType,int taskUpID,int upValue = 1)
    {
        foreach (var item in this.dailyTaskInfoDic.Values)
        {
            // Only tasks that are shown, unfinished and unrewarded, and whose type and target ID
            // both match, are advanced.
            if (item.IsShowQuest == true)
            {
                //任务在激活状态
                if (item.IsGetReward == false && item.IsFinish == false)
                {
                    //任务没完成且奖励未领取
                    if (item.dailyTaskType == dailyTaskType && item.up_Instrument_ID == taskUpID)
                    {
                        //任务类型和升级的ID都匹配的话，则更新进度
                        item.CurrentProcess += upValue;
                        this.CheckDailyTaskRedPointState();
                        // The loop stops after the first match, so if two shown tasks share a type
                        // and ID, only the first in dictionary order gains progress.
                        break;
                    }
                }
            }
        }
    }

    public void CheckDailyTaskRedPointState()
    {
        bool finish = false;
        foreach (var item in this.dailyTaskInfoDic.Values)
        {
            if (item.IsShowQuest == true && item.IsGetReward == false)
            {
                //任务在激活状态且未领取任务奖励
                if (item.IsFinish == true)
                {
                    //有已完成任务
                    finish = true;
                    break;
                }
            }
        }

        // Broadcasts false when no shown task is waiting to be collected, so listeners can clear
        // the red dot.
        EventManager.OnShowDailyTaskRedPoint.BroadCastEvent(finish);
    }

    public void DailyTaskGetReward(DailyTaskData data)
    {
        // A reward is paid only when it is unclaimed and IsFinish is true; an unclaimed but
        // unfinished task is passed over without a log.
        if (data.IsGetReward == false)
        {
            //未领取
            if (data.IsFinish == true)
            {
                //达成任务完成要求，可以领取任务奖励
                data.IsGetReward = true;

                // The rewarded flag is set before the money is added, so IsFinish is already false
                // when the red-dot check below runs.
                GlobalData.I_MoneyCount += data.reward;

                TipPanel.Instance.ShowUITip("获得钞票+" + data.reward.ToString(), TipType.MessageTip);
                this.CheckDailyTaskRedPointState();
            }
        }
        else
        {
            Debug.Log("该任务奖励已领取");
        }
    }

    public void DailyTaskGoTo(DailyTaskData data)
    {
        DailyTaskPanel.Instance.HideUI();
        if (data.dailyTaskType == DailyTaskType.Up_Instrument)
        {
            StatePanel.Instance.OnClickInstrument(true);
        }
        else if (data.dailyTaskType == DailyTaskType.Up_MuscleLevel)
        {
            StatePanel.Instance.OnClickMuscle(true);
        }
    }

    public bool CheckFinishAll()
    {
        // Once today's big reward is taken this returns false, which also disables the panel's
        // reward button.
        if (this.IsGetTodayBigReward == true)
        {
            return false;
        }

        bool finish = true;
        foreach (var item in this.dailyTaskInfoDic.Values)
        {
            // Any shown task whose reward is unclaimed blocks the big reward. Tasks that are not
            // shown are ignored, so with no shown tasks this returns true.
            if (item.IsShowQuest == true && item.IsGetReward == false)
            {
                //该任务在激活状态但是奖励未领取
                finish = false;
                break;
            }
        }

        return finish;
    }

    public void DailyTaskGetBigReward()
    {
        if (CheckFinishAll() == true)
        {
            // The summed muscle values are multiplied by 3600 × rewardHour divided by
            // GlobalData.addTimeNowValue; with rewardHour 1 and addTimeNowValue 2, the factor is
            // 1800.
            NumberInfo muscleGetCount = (GlobalData.N_AddMuscleCount + GlobalData.N_ClickAddMuscle) * (3600f * this.rewardHour / GlobalData.addTimeNowValue);
            GlobalData.N_MuscleCount += muscleGetCount;

            GlobalData.I_MoneyCount += this.bigRewardMoneyCount;

            this.IsGetTodayBigReward = true;

            // The money popup is passed as the muscle popup's callback, so the two results appear
            // one after the other.
            Action action = () =>
            {
                SuccessfulPanel.Instance.ShowUI("恭喜获得奖励", "+"+this.bigRewardMoneyCount.ToString()+"钞票",
                    SuccessfulPanel.Instance.moneySprite, null);
            };

            SuccessfulPanel.Instance.ShowUI("恭喜获得奖励", "+" + muscleGetCount.showInfo.ToString() + "肌肉值",
                    SuccessfulPanel.Instance.healthSprite, action);
        }
    }
}
