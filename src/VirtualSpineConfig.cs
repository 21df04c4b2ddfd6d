/*
 * Drives a second, normally invisible copy of the player skeleton for scale and flash effects.
 * Start mirrors each bone found in PlayerSpineConfig.jointInfoDic into a new JointData that shares
 * the player's atlas, scale and offset lists, and clears slot colors so the parts stay invisible.
 * Before animating, FadeAllTween and FadePartTween copy the player's current sizes onto these
 * joints. PlayerSpineConfig.Instance must be set and filled before Start runs.
 */
using System.Collections.Generic;
using DG.Tweening;
using Spine;
using Spine.Unity;
using UnityEngine;
using Bone = Spine.Bone;
using Slot = Spine.Slot;


/// <summary>
/// 虚假的数据用于播放动画
/// </summary>
public class VirtualSpineConfig : MonoBehaviour
{
    /*骨骼动画信息*/
    public SpineAtlasAsset mSpineAtlas;
    public SkeletonGraphic mSkeletonAnimation;
    private Skeleton _skeleton;

    /*虚拟部件数据*/
    public Dictionary<string, JointData> virtualJointInfo=new Dictionary<string, JointData>();
    public static VirtualSpineConfig Instance { get;																set; }
    private void Awake()
    {
        Instance = this;
    }
    /// <summary>
    /// Visible scale of the copy; ResetFade sets it to zero to hide it, and FadeAllTween restores
    /// it.
    /// </summary>
    private float scaleValue = 0.6f;
    void Start()
    {
        _skeleton = mSkeletonAnimation.Skeleton;
        mSkeletonAnimation.transform.localScale = Vector3.one * scaleValue;
        
        //获取到身体部件的所有信息，进行存储方便后续调整
        var bonelist = mSkeletonAnimation.transform.GetComponentsInChildren<SkeletonUtilityBone>(true);
        foreach (var item in bonelist)
        {
            Bone boneData = _skeleton.FindBone(item.name);
            Slot slotData = _skeleton.FindSlot(boneData.ToString());
            if (PlayerSpineConfig.Instance.jointInfoDic.ContainsKey(boneData.ToString()))
            {
                JointData joint = PlayerSpineConfig.Instance.jointInfoDic[boneData.ToString()];
                JointData newjoint = new JointData(boneData.ToString(), boneData, joint.partAtlas, joint.scaleList, joint.offsetList, true);
                virtualJointInfo[boneData.ToString()] = newjoint;
            }
            if (slotData!=null)
            {
                slotData.SetColor(Color.clear);
            }
        }
        // When the zuoxiaobi or youxiaobi joint has size index 0, the zuo or you slot is passed to
        // SetSlotsToSetupPose; both joint slots are then cleared like the others.
        if (virtualJointInfo["zuoxiaobi"].CurrentSizeIndex == 0)
        {
            _skeleton.SetSlotsToSetupPose(true, new string[] { "zuo" });
        }
        if (virtualJointInfo["youxiaobi"].CurrentSizeIndex == 0)
        {
            _skeleton.SetSlotsToSetupPose(true, new string[] { "you" });
        }
        _skeleton.FindSlot("zuoxiaobi").SetColor(Color.clear);
        _skeleton.FindSlot("youxiaobi").SetColor(Color.clear);
    }

    /// <summary>
    /// Copies the player's current bone scale onto each mirrored bone, skipping names the player
    /// dictionary no longer holds.
    /// </summary>
    public void ResetVirtualSize()
    {
        foreach (var item in virtualJointInfo)
        {
            if (PlayerSpineConfig.Instance.jointInfoDic.ContainsKey(item.Key))
            {
                item.Value.bone.ScaleX = PlayerSpineConfig.Instance.jointInfoDic[item.Key].bone.ScaleX;
                item.Value.bone.ScaleY = PlayerSpineConfig.Instance.jointInfoDic[item.Key].bone.ScaleY;
            }
        }
    }
    /// <summary>
    /// 逐个bu部件进行动画
    /// </summary>
    public void FadeAllTween()
    {
        ResetVirtualSize();
        mSkeletonAnimation.transform.localScale= Vector3.one * scaleValue;
        foreach (var item in virtualJointInfo)
        {
            item.Value.VirtualScaleTween();
        }
        // Invoke calls by name, so ResetFade must keep that name; 0.7 s later the copy is scaled
        // to zero and disappears.
        Invoke("ResetFade",0.7f);
    }

    public void ChangeToSkin(string skinName)
    {
        _skeleton.SetSkin(skinName);
    }

    /// <summary>
    /// 播放单个部位动画
    /// </summary>
    /// <param name="jointName"></param>
    public void FadePartTween(string jointName)
    {
        if (virtualJointInfo.ContainsKey(jointName))
        {
            var item = virtualJointInfo[jointName];
            // Keys here were copied from jointInfoDic in Start, so this lookup expects the player
            // dictionary to still hold them.
            var item2 = PlayerSpineConfig.Instance.jointInfoDic[jointName];
            item.ScaleX = item2.ScaleX;
            item.ScaleY = item2.ScaleY;
            item.PosOffset = item2.PosOffset;
            // These names get the player's sizes copied but no tween or flash.
            if (jointName.Contains("jian") || jointName.Equals("zuoshou") || jointName.Equals("youshou") ||
                jointName.Contains("jiao"))
            {
                return;
            }
            if (jointName.Contains("Parent"))
            {
                return;
            }

            item.VirtualScaleTween();
            Slot slot = _skeleton.FindSlot(jointName);
            // Flash: alpha goes from 0 to 0.8 in 0.1 s, then the second yoyo loop brings it back
            // to 0, so the part shows for about 0.2 s.
            Color targetColor = Color.white;
            targetColor.a = 0;
            slot.SetColor(targetColor);
            DOTween.To(() => targetColor.a, x =>
                {
                    targetColor.a = x;
                }, 0.8f, 0.1f).OnUpdate(() =>
                {
                    slot.SetColor(targetColor);
                })
                .SetLoops(2, LoopType.Yoyo);
        }
        else
        {
            Debug.LogError("找不到节点名字:"+jointName);
        }
    }

    void ResetFade()
    {
        mSkeletonAnimation.transform.localScale = Vector3.zero;

    }
    /// <summary>
    /// 制造相同的骨骼来放大
    /// </summary>
    void CreatePart()
    {
        // Clones the skeleton under this object, grows the clone to twice its size over 0.5 s
        // while fading its alpha, and destroys it when the scale tween ends.
        GameObject goPart = GameObject.Instantiate(mSkeletonAnimation.gameObject);
        goPart.transform.SetParent(transform,false);
        goPart.transform.DOScale(2f,0.5f).OnComplete(() =>
        {
            Destroy(goPart);
        });
        goPart.GetComponent<SkeletonGraphic>().CrossFadeAlpha(0f,0.5f,true);
    }
}
