/*
 * One Setting row: a TypeName and three text values, none of them converted.
 */
using UnityEngine;

public class SettingEntity : AbstractEntity
{
    public string TypeName { get; set; }
    public string Value1 { get; set; }
    public string Value2 { get; set; }
    public string Value3 { get; set; }
}
