/*
 * Computes the muscle cost of the next muscle level from two settings, a start value and a growth
 * factor, together with the current level, and stores it as needMuscleUpValue. It keeps the state
 * panel's muscle red point in step with that cost. LevelUp spends the cost, raises the level,
 * reports daily-task progress and recomputes the cost. LevelUpBody grows the body parts listed in
 * bodyUpList.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MuscleManager : UIBase
{
    public static MuscleManager Instance { get; set; }

    public NumberInfo needMuscleUpValue;

    /// <summary>
    /// UP_BODY appears twice, so two selectors map to the same part; the caller filters out the
    /// duplicate.
    /// </summary>
    public string[] bodyPart = new string[] { "UP_RIGHT_HAND", "UP_LEFT_HAND", "UP_BODY", "UP_BODY", "UP_RIGHT_LEG", "UP_LEFT_LEG" };//可以选择的身体部位
    public List<string> bodyUpList;//所有需要加得身体部位

    public int startMuscleValue;
    float mi_value;

    void Awake()
    {
        Instance = this;
        EventManager.OnMuscleValueChange.AddEventHandler(CheckRedPoint);
        LoadSetting();
        Init();
    }

    void LoadSetting()
    {
        var values = MonoSingleton<GameSetting>.Instance.GetSettingInfo("MuscleManager");

        // The "MuscleManager" setting must hold at least two entries: the start value, then the
        // growth factor.
        startMuscleValue = StringUtil.ToInt(values[0]);
        mi_value = StringUtil.ToFloat(values[1]);
    }


    void Init()
    {
        UpdateData();
    }
    public void UpdateData()
    {
        int lv = GlobalData.I_MuscleLevel;
        double baseValue= startMuscleValue;
        string str = "";
        int index = 0;
        // The cost is startMuscleValue × mi_value^level; each step that exceeds
        // GameTool.baseNumber divides by it once and moves the suffix to the next entry of
        // GameTool.numberStr.
        while (lv>0)
        {
            lv--;
            baseValue *= mi_value;
            if (baseValue>GameTool.baseNumber)
            {
                baseValue /= GameTool.baseNumber;
                str = GameTool.numberStr[index].ToString();
                index++;
            }
        }
        baseValue = Math.Round(baseValue, 2);
        // With no suffix the value is truncated; start 10 with mi_value 1.75 at level 1 gives
        // 17.5, which is stored as 17.
        if (string.IsNullOrEmpty(str))
        {
             baseValue = (int)baseValue;
        }
        needMuscleUpValue = GameTool.GetNumberInfoByString(baseValue + str);
    }

    public void CheckRedPoint()
    {
        if (GlobalData.N_MuscleCount>= needMuscleUpValue)
        {
            // 提示红点
            StatePanel.Instance.RedPointMuscle(true);
        }
        else
        {
            // 取消红点提示
            StatePanel.Instance.RedPointMuscle(false);
        }
    }

    public void LevelUp()
    {
        if (GlobalData.N_MuscleCount>= needMuscleUpValue)
        {
            GlobalData.I_MuscleLevel++;
            // The old cost is subtracted before UpdateData recomputes it for the new level.
            GlobalData.N_MuscleCount -= needMuscleUpValue;
            EventManager.OnUpdateDailyTaskData.BroadCastEvent(DailyTaskType.Up_MuscleLevel, 0,1);

            UpdateData();
        }
        else
        {
            Debug.LogError("所需要的肌肉值不足");
        }
    }

    public void LevelUpBody()
    {
        PlayerSpineConfig.Instance.SacleBoneUp(bodyUpList);
        for (int i = 0; i < bodyUpList.Count; i++)
        {
            // Parts without an entry in sizeCM_Dic are scaled but get no size update.
            if (GlobalData.sizeCM_Dic.ContainsKey(bodyUpList[i]))
            {
                GlobalData.sizeCM_Dic[bodyUpList[i]].UpSize();
            }
        }
    }
}
