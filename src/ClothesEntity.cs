/*
 * One Clothes row as MakeEntity fills it; ID comes from AbstractEntity and buffValue is the only
 * fractional field.
 */
using UnityEngine;

public class ClothesEntity : AbstractEntity
{
    public string name { get; set; }
    public int dressType { get; set; }
    public string image { get; set; }
    public int costMoney { get; set; }
    public int methodBuff { get; set; }
    public int buffType { get; set; }
    public float buffValue { get; set; }
}
