/*
 * One OnLive row: name and Pic as text, Per and the min/max pair as whole numbers.
 */
using UnityEngine;

public class OnLiveEntity : AbstractEntity
{
    public string name { get; set; }
    public string Pic { get; set; }
    public int Per { get; set; }
    public int minValue { get; set; }
    public int maxValue { get; set; }
}
