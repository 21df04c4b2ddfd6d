/*
 * One Instrument row; power is fractional, equipneedlv is whole, and equipintadd and costMuscle
 * are kept as text as read.
 */
using UnityEngine;

public class InstrumentEntity : AbstractEntity
{
    public string name { get; set; }
    public string des { get; set; }
    public float power { get; set; }
    public int equipneedlv { get; set; }
    public string spriteName { get; set; }
    public string equipintadd { get; set; }
    public string costMuscle { get; set; }
}
