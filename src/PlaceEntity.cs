/*
 * One Place row; costMoney, methodBuff and buffType are whole numbers, and buffValue is
 * fractional.
 */
using UnityEngine;

public class PlaceEntity : AbstractEntity
{
    public string name { get; set; }
    public string spriteName { get; set; }
    public int costMoney { get; set; }
    public int methodBuff { get; set; }
    public int buffType { get; set; }
    public float buffValue { get; set; }
}
