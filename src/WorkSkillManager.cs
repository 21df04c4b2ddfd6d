/*
 * Holds every work skill at runtime and applies its bonus when learned. Start reads all rows from
 * WorkSkillDBModel and wraps each in a WorkSkillData keyed by ID; a repeated ID makes
 * Dictionary.Add throw. LearnSkill changes instrument or global muscle values. CheckRedPoint,
 * subscribed to muscle changes in Awake, flags the status panel when any locked skill is
 * affordable and refreshes the skill panel while it is shown.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 锻铁工作机制管理
/// </summary>
public class WorkSkillManager : MonoBehaviour {
    public static WorkSkillManager Instance { get; set; }

    public List<WorkSkillEntity> workSkillInfoList;
    public Dictionary<int,WorkSkillData> workSkillDataDic=new Dictionary<int, WorkSkillData>();

    public string LogoPath
    {
        get
        {
            return "Image/Logo/Instrument/";
        }
    }
    void Awake()
    {
        Instance = this;
        EventManager.OnMuscleValueChange.AddEventHandler(CheckRedPoint);
    }

    // Start is called before the first frame update
    void Start()
    {
        workSkillInfoList = WorkSkillDBModel.Instance.GetList();
        for (int i = 0; i < workSkillInfoList.Count; i++)
        {
            workSkillDataDic.Add(workSkillInfoList[i].ID,CreateWorkSkillData(workSkillInfoList[i]));
        }
    }

    private WorkSkillData CreateWorkSkillData(WorkSkillEntity data)
    {
        // currentCostMuscle is set here as well because object initializers run after the
        // constructor, which computed it from costMuscle before this assignment.
        WorkSkillData TmpData=new WorkSkillData()
        {
            ID = data.ID,
            name = data.name,
            des = data.des,
            methodBuff = data.methodBuff,
            buffType = data.buffType,
            buffValue = data.buffValue,
            costMuscle = data.costMuscle,
            currentCostMuscle = GameTool.GetNumberInfoByString(data.costMuscle),
        };
        return TmpData;
            
    }

    /// <summary>
    /// 进行学习
    /// </summary>
    /// <param name="methodBuff">方法</param>
    /// <param name="buffType">增益类型</param>
    /// <param name="buffValue">增益数值</param>
    public void LearnSkill(int methodBuff,int buffType,float buffValue)
    {
        //构建器械增益
        if (methodBuff >0)
        {
            // methodBuff counts instruments from 1, so 3 means the third entry of
            // instrumentInfoList, whose ID fetches the InstrumentData.
            int tmpId = methodBuff - 1;
            InstrumentData data = InstrumentManager.Instance.GetInstrumentData(InstrumentManager.Instance.instrumentInfoList[tmpId].ID);
            if (buffType == 1)
            {
                // The extra gain is added at once only when the player's muscle level meets
                // equipneedlv and the instrument's Level is at least 1: buffValue 2 with
                // equipintadd 10 adds 10. BuffValue is multiplied either way.
                if (GlobalData.I_MuscleLevel >= data.equipneedlv && data.Level >= 1)
                {
                    GlobalData.N_AddMuscleCount += data.equipintadd * (buffValue - 1);
                }
                data.BuffValue *= buffValue;
            }
            else if (buffType == 2)
            {
                // Multiplies the cost factor: buffValue 0.2 scales CostLessValue by 0.8.
                data.CostLessValue *= (1 - buffValue);
            }

        }
        //构建全局增益
        else if (methodBuff == 0)
        {
            GlobalData.I_AddMuscleTotalUpValue += buffValue;
        }else
        {
            // Negative ids log an error and return before any reward or list refresh.
            Debug.LogError("错误的强化id:"+methodBuff);
            return;
        }

        //幸运小奖励
        if (UnityEngine.Random.value > 1 - GlobalData.possibleGetMoney)
        {
            GlobalTimer.Instance.AddTimer(0.5f, () =>
            {
                int tmpMoney = UnityEngine.Random.Range(GlobalData.rewardValue1, GlobalData.rewardValue2);
                GlobalData.I_JiLeiMoneyCount += tmpMoney;
            });
        }
        if (WorkSkillPlane.Instacne)
        {
            WorkSkillPlane.Instacne.CreateWorkSkillList();
        }
    }

    public void CheckRedPoint()
    {
        bool isShow = false;
        foreach (var workSkillData in workSkillDataDic.Values)
        {
            if (workSkillData.IsUnLock == 0)
            {
                if (GlobalData.N_MuscleCount >= workSkillData.currentCostMuscle)
                {
                    isShow = true;
                    break;
                }
            }
        }
        if (WorkSkillPlane.Instacne && WorkSkillPlane.Instacne.isThisUIShow)
        {
            WorkSkillPlane.Instacne.UpdateAllState();
        }
        StatePanel.Instance.RedPointWorkSkill(isShow);
    }
}
