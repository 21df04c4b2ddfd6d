/*
 * One Shop row: name, des, item and image as text, with a whole-number cost type and value.
 */
using UnityEngine;

public class ShopEntity : AbstractEntity
{
    public string name { get; set; }
    public string des { get; set; }
    public string item { get; set; }
    public string image { get; set; }
    public int costType { get; set; }
    public int costValue { get; set; }
}
