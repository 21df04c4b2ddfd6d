/*
 * Runtime work skill that adds a parsed muscle cost and an unlock flag, stored in PlayerPrefs
 * under the skill's name, so skills with equal names share the flag.
 */
using UnityEngine;

/// <summary>
/// 工作技能运行时数据
/// </summary>
public class WorkSkillData : WorkSkillEntity
{
    public NumberInfo currentCostMuscle;

    public int IsUnLock
    {
        get { return PlayerPrefs.GetInt(name + "_isUnLock", 0); }
        set { PlayerPrefs.SetInt(name + "_isUnLock", value); }
    }

    public WorkSkillData()
    {
        currentCostMuscle = GameTool.GetNumberInfoByString(costMuscle);
    }
}
