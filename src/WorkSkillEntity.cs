/*
 * Holds one work skill row as WorkSkillDBModel fills it; costMuscle stays unparsed text.
 */
using UnityEngine;

public class WorkSkillEntity : AbstractEntity
{
    public string name { get; set; }
    public string des { get; set; }
    public int methodBuff { get; set; }
    public int buffType { get; set; }
    public float buffValue { get; set; }
    public string costMuscle { get; set; }
}
