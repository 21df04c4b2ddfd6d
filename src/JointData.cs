/*
 * One joint of the body: its bone, the atlas region names and the scale and offset it takes at each
 * BodySize, and its growth count CurrentSizeIndex, saved per joint name (a virtual copy of the joint
 * reads the same count). UpdateSize puts the bone at the scale and offset of its current size;
 * ScaleX, ScaleY and PosOffset hold that target, which VirtualScaleTween moves the bone to.
 */
using DG.Tweening;
using Spine;
using UnityEngine;

public class JointData
{
    public string name;
    public Bone bone;
    public string[] partAtlas;
    public Vector2[] scaleList;
    public Vector2[] offsetList;

    public float ScaleX;
    public float ScaleY;
    public Vector2 PosOffset;

    private readonly Vector2 orginPos;

    public JointData(string name, Bone bone, string[] partAtlas, Vector2[] scaleList, Vector2[] offsetList, bool isVirtual = false)
    {
        this.name = name;
        this.bone = bone;
        this.partAtlas = partAtlas;
        this.scaleList = scaleList;
        this.offsetList = offsetList;
        orginPos = new Vector2(bone.X, bone.Y);
        UpdateSize();
    }

    public int CurrentSizeIndex
    {
        get { return PlayerPrefs.GetInt(name + "_CurrentSizeIndex", 0); }
        set { PlayerPrefs.SetInt(name + "_CurrentSizeIndex", value); }
    }

    public BodySize Size
    {
        get
        {
            int[] sizeArray = PlayerSpineConfig.Instance.sizeArray;
            int size = 0;
            while (size + 1 < sizeArray.Length && CurrentSizeIndex >= sizeArray[size + 1])
            {
                size++;
            }
            return (BodySize)size;
        }
    }

    public void UpdateSize()
    {
        ScaleX = scaleList[(int)Size].x;
        ScaleY = scaleList[(int)Size].y;
        PosOffset = offsetList[(int)Size];
        bone.ScaleX = ScaleX;
        bone.ScaleY = ScaleY;
        bone.X = orginPos.x + PosOffset.x;
        bone.Y = orginPos.y + PosOffset.y;
    }

    /// <summary>
    /// Back to the smallest size; the saved growth count is cleared too unless this is a virtual copy.
    /// </summary>
    public void ResetData(bool isVirtual)
    {
        if (!isVirtual)
        {
            CurrentSizeIndex = 0;
        }
        UpdateSize();
    }

    public void VirtualScaleTween()
    {
        DOTween.To(() => bone.ScaleX, x => bone.ScaleX = x, ScaleX, 0.3f);
        DOTween.To(() => bone.ScaleY, y => bone.ScaleY = y, ScaleY, 0.3f);
        bone.X = orginPos.x + PosOffset.x;
        bone.Y = orginPos.y + PosOffset.y;
    }
}
