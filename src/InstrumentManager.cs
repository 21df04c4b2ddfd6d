/*
 * Loads every instrument row from InstrumentDBModel into InstrumentData objects keyed by ID and
 * restores each one's saved level and buff values from PlayerPrefs. The shared instance is set in
 * Awake and exposed through the static Instance, so this Awake must run before other components
 * read Instance or instrumentInfoList. Levelling an instrument spends muscle, raises the passive
 * income in GlobalData.N_AddMuscleCount and broadcasts daily-task progress. Each muscle-change
 * event re-checks whether any unlocked instrument is affordable and sets the state panel's red
 * point. A day change clears the daily free and video level-up counters of instrument 1.
 */
using System.Collections.Generic;
using UnityEngine;

public class InstrumentManager : MonoBehaviour
{
    /// <summary>
    /// Keyed by entity ID; Dictionary.Add in Awake throws if the table holds a duplicate ID.
    /// </summary>
    public Dictionary<int, InstrumentData> instrumentDataDic = new Dictionary<int, InstrumentData>();
    public List<InstrumentEntity> instrumentInfoList;
    public static InstrumentManager Instance { get; set; }

    public string logoPath = "Image/Logo/Instrument/";

    /// <summary>
    /// Incremented in CreateInstrumentData once per instrument whose equipneedlv is already met by
    /// the muscle level at load time.
    /// </summary>
    public int unLockCount = 0;
    private void Awake()
    {
        Instance = this;
        instrumentInfoList = InstrumentDBModel.Instance.GetList();
        for (int i = 0; i < instrumentInfoList.Count; i++)
        {
            instrumentDataDic.Add(instrumentInfoList[i].ID, CreateInstrumentData(instrumentInfoList[i]));
            // An instrument whose saved drop state is 1 has its item dropped again on load, with
            // false passed where the level-up path uses the default.
            if(PlayerPrefs.GetInt(instrumentInfoList[i].name + instrumentInfoList[i].ID + "DropItemState", 0)==1)
            {
                RolePanel.Instance.DropItem(instrumentInfoList[i].ID, false);
            }
        }
        EventManager.OnMuscleValueChange.AddEventHandler(CheckRedPoint);
    }

    private void Start()
    {
        EventManager.OnPassAtLastOneDay.AddEventHandler(()=> {
            // GetInstrumentData returns null for a missing ID, so this handler needs an instrument
            // with ID 1 to exist.
            GetInstrumentData(1).TotalShowFreeLevelUpButton = 0;
            GetInstrumentData(1).TodayShowFreeLevelUpOneTimes = 0;
            GetInstrumentData(1).TodayShowVideoLevelUpTimes = 0;
        });
    }

    private InstrumentData CreateInstrumentData(InstrumentEntity data)
    {
        InstrumentData _instrumentData = new InstrumentData();
        _instrumentData.ID = data.ID;
        _instrumentData.name = data.name;
        _instrumentData.des = data.des;
        _instrumentData.power = data.power;
        _instrumentData.equipneedlv = data.equipneedlv;
        _instrumentData.spriteName = data.spriteName;
        // The saved level key is the name plus "_Level"; a new game starts at level 0.
        _instrumentData.Level = PlayerPrefs.GetInt(data.name + "_Level", 0);
        // orginAddMuscleValue is the base that level-ups multiply by BuffValue to add income;
        // equipintadd is parsed again from the same string by a separate call.
        _instrumentData.orginAddMuscleValue = GameTool.GetNumberInfoByString(data.equipintadd);
        _instrumentData.equipintadd = GameTool.GetNumberInfoByString(data.equipintadd);
        _instrumentData.orginCostMuscle = GameTool.GetNumberInfoByString(data.costMuscle);
        _instrumentData.costMuscle = GameTool.GetNumberInfoByString(data.costMuscle);
        _instrumentData.savePathBuff = "Instrument_" + data.ID + "_BuffValue";
        _instrumentData.savePathCost = "Instrument_" + data.ID + "_CostLessValue";
        // Both multipliers default to 1 when nothing is saved, so an unsaved instrument adds its
        // plain base value.
        _instrumentData.BuffValue = PlayerPrefs.GetFloat(_instrumentData.savePathBuff, 1);
        _instrumentData.CostLessValue = PlayerPrefs.GetFloat(_instrumentData.savePathCost, 1);
        _instrumentData.learnUpBuffAll = 1;
        _instrumentData.learnUpBuffAll = PlayerPrefs.GetInt("learnUpBuffAll", 1);
        _instrumentData.UpdateInfo();

        if (GlobalData.I_MuscleLevel >= _instrumentData.equipneedlv)
        {
            unLockCount++;
        }
        return _instrumentData;
    }
    /// <summary>
    /// 获取乐器数据
    /// </summary>
    public InstrumentData GetInstrumentData(int id)
    {
        InstrumentData _instrumentData;
        // TryGetValue leaves the out value null for an unknown ID, so callers receive null rather
        // than an exception.
        instrumentDataDic.TryGetValue(id, out _instrumentData);
        return _instrumentData;
    }

    /// <summary>
    /// 升级
    /// </summary>
    /// <param name="upLevel">升级等级</param>
    /// <param name="isFree">是否免费升级</param>
    public bool LevelUpInstrumentData(InstrumentData data, int upLevel, bool isFree = false)
    {
        // A positive VideoLevelUpIndex lets the level-up through even when muscle is short; the
        // cost is still deducted unless isFree is set.
        if (GlobalData.N_MuscleCount >= data.costMuscle || data.VideoLevelUpIndex > 0)
        {
            // The first level, up from 0, drops the instrument's item.
            if (data.Level == 0)
            {
                RolePanel.Instance.DropItem(data.ID);
            }
            data.Level += upLevel;
            if (isFree == false)
                GlobalData.N_MuscleCount -= data.costMuscle;
            // Income grows by base value × BuffValue × upLevel, e.g. base 5, buff 1.2 and upLevel
            // 2 add 12.
            GlobalData.N_AddMuscleCount += (data.orginAddMuscleValue * data.BuffValue) * upLevel;
            EventManager.OnUpdateDailyTaskData.BroadCastEvent(DailyTaskType.Up_Instrument, data.ID, upLevel);
            data.UpdateInfo();

            // Random.value lies in [0,1], so the test passes with a chance of about
            // possibleGetMoney; with 0.2 it needs a value above 0.8.
            if(Random.value > (1- GlobalData.possibleGetMoney))
            {
                GlobalTimer.Instance.AddTimer(0.5f, () => { 
                    // The integer Random.Range excludes its upper bound, so the bonus runs from
                    // rewardValue1 to rewardValue2 − 1 and is added to the accumulated fund half a
                    // second later.
                    int rdMoney = Random.Range(GlobalData.rewardValue1, GlobalData.rewardValue2);
                    GlobalData.I_JiLeiMoneyCount += rdMoney;
                });
            }
            return true;
        }
        return false;
    }

    public bool UnLockInstrumentData(InstrumentData data)
    {
        // Only checks the level requirement and refreshes the data; unLockCount is not changed
        // here.
        if (GlobalData.I_MuscleLevel >= data.equipneedlv)
        {
            data.UpdateInfo();
            return true;
        }
        return false;
    }

    /// <summary>
    /// 升级所有乐器(用于升级通关膜拜加成)
    /// </summary>
    public void UpAllInstrumentLevel(int value)
    {
        foreach (InstrumentData data in instrumentDataDic.Values)
        {
            // Every instrument gains the levels, but only those whose equipneedlv is met add
            // income.
            if (GlobalData.I_MuscleLevel >= data.equipneedlv)
                GlobalData.N_AddMuscleCount += (data.orginAddMuscleValue * data.BuffValue) * value;
            data.Level += value;
        }
    }

    public void CheckRedPoint()
    {
        bool isShow = false;
        foreach (InstrumentData data in instrumentDataDic.Values)
        {
            // The red point shows if at least one unlocked instrument is affordable; the loop goes
            // on after a match, but the result stays the same.
            if(GlobalData.I_MuscleLevel >= data.equipneedlv)
            {
                if(GlobalData.N_MuscleCount >= data.costMuscle)
                {
                    isShow = true;
                }
            }
        }
        StatePanel.Instance.RedPointInstrument(isShow);
    }
}
