/*
 * One Dailytask row: the text fields name and des, plus a whole-number task type, two values and a
 * reward.
 */
using UnityEngine;

public class DailytaskEntity : AbstractEntity
{
    public string name { get; set; }
    public string des { get; set; }
    public int taskType { get; set; }
    public int value1 { get; set; }
    public int value2 { get; set; }
    public int reward { get; set; }
}
