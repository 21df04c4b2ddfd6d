/*
 * One body move row: a name with horizontal and vertical move amounts.
 */
using UnityEngine;

public class BodyMoveEntity : AbstractEntity
{
    public string name { get; set; }
    public float MoveX { get; set; }
    public float MoveY { get; set; }
}
