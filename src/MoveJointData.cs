/*
 * A bone that shifts as the body grows, from the BodyMove table: every count in MoveTimes (saved per
 * bone name) moves it by MoveX, MoveY from where it started. ResetData puts it back.
 */
using Spine;
using UnityEngine;

public class MoveJointData
{
    public string name;
    public Bone bone;
    public float moveX;
    public float moveY;

    private readonly Vector2 orginPos;

    public MoveJointData(string name, Bone bone, float moveX, float moveY)
    {
        this.name = name;
        this.bone = bone;
        this.moveX = moveX;
        this.moveY = moveY;
        orginPos = new Vector2(bone.X, bone.Y);
        MoveTimes = MoveTimes;
    }

    public int MoveTimes
    {
        get { return PlayerPrefs.GetInt(name + "_MoveTimes", 0); }
        set
        {
            PlayerPrefs.SetInt(name + "_MoveTimes", value);
            bone.X = orginPos.x + moveX * value;
            bone.Y = orginPos.y + moveY * value;
        }
    }

    public void ResetData()
    {
        MoveTimes = 0;
    }
}
