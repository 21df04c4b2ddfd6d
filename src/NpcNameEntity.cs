/*
 * One NpcName row: a name alongside the ID from AbstractEntity.
 */
using UnityEngine;

public class NpcNameEntity : AbstractEntity
{
    public string name { get; set; }
}
