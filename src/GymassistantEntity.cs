/*
 * One Gymassistant row: a name and three whole-number fields, cost and reward.
 */
using UnityEngine;

public class GymassistantEntity : AbstractEntity
{
    public string name { get; set; }
    public int cost { get; set; }
    public int rewardType { get; set; }
    public int rewardValue { get; set; }
}
