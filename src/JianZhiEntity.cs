/*
 * One JianZhi row: three text labels and two whole-number rewards, plus the inherited ID.
 */
using UnityEngine;

public class JianZhiEntity : AbstractEntity
{
    public string Label1 { get; set; }
    public string Label2 { get; set; }
    public string Label3 { get; set; }
    public int Reward1 { get; set; }
    public int Reward2 { get; set; }
}
