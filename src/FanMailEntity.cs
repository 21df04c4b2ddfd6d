/*
 * One FanMail row; name and icon stay text, and the buff fields are whole numbers.
 */
using UnityEngine;

public class FanMailEntity : AbstractEntity
{
    public string name { get; set; }
    public string icon { get; set; }
    public int buffType { get; set; }
    public int upValue { get; set; }
    public int upInstrument { get; set; }
}
