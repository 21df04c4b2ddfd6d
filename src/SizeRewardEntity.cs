/*
 * One SizeReward row: the text fields Name, TargetName and SpriteName, fractional start, max and
 * per-reward sizes, and a whole-number money reward.
 */
using UnityEngine;

public class SizeRewardEntity : AbstractEntity
{
    public string Name { get; set; }
    public string TargetName { get; set; }
    public string SpriteName { get; set; }
    public float StartSize { get; set; }
    public float MaxSize { get; set; }
    public float EachRewardSize { get; set; }
    public int MoneyReward { get; set; }
}
