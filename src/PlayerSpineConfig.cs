/*
 * The player's body on its Spine skeleton, in its smallest working form. Each joint (a bone named in
 * RoleJointName) has a JointData with its growth count, saved per joint. sizeArray holds the counts
 * at which a joint reaches each BodySize, the last entry being the count at full size; a joint's
 * bone takes the scale and offset of its size from scaleList and offsetList. SacleBoneUp grows every
 * joint of each named part (RoleJointName.UP_...) by one count, plays the part's growth on
 * VirtualSpineConfig, lets the joint's dress point follow the size and, when the body grows, shifts
 * the bones listed in the BodyMove table by their MoveX/MoveY. The three Change... calls set the
 * skeleton's animation and its speed.
 */
using System.Collections.Generic;
using Spine;
using Spine.Unity;
using UnityEngine;

public class PlayerSpineConfig : MonoBehaviour
{
    public static PlayerSpineConfig Instance { get; set; }

    public SkeletonGraphic mSkeletonAnimation;

    public int[] sizeArray = new int[] { 0, 3, 8, 15 };

    public Vector2[] scaleList = new Vector2[] { new Vector2(1f, 1f), new Vector2(1.15f, 1.1f), new Vector2(1.3f, 1.2f), new Vector2(1.5f, 1.3f) };

    public Vector2[] offsetList = new Vector2[] { Vector2.zero, new Vector2(2, 0), new Vector2(4, 0), new Vector2(6, 0) };

    public Dictionary<string, JointData> jointInfoDic = new Dictionary<string, JointData>();

    public Dictionary<string, MoveJointData> moveJointInfoDic = new Dictionary<string, MoveJointData>();

    private readonly Dictionary<string, string[]> partJoints = new Dictionary<string, string[]>()
    {
        { RoleJointName.UP_BODY, new string[] { RoleJointName.shenti_xiongji, RoleJointName.shenti_tunbu } },
        { RoleJointName.UP_BODY_FUJI, new string[] { RoleJointName.shenti_fuji } },
        { RoleJointName.UP_RIGHT_HAND, new string[] { RoleJointName.youjian, RoleJointName.youdabi, RoleJointName.youxiaobi, RoleJointName.youshou } },
        { RoleJointName.UP_LEFT_HAND, new string[] { RoleJointName.zuojian, RoleJointName.zuodabi, RoleJointName.zuoxiaobi, RoleJointName.zuoshou } },
        { RoleJointName.UP_RIGHT_LEG, new string[] { RoleJointName.youdatui, RoleJointName.youxiaotui, RoleJointName.youjiao } },
        { RoleJointName.UP_LEFT_LEG, new string[] { RoleJointName.zuodatui, RoleJointName.zuoxiaotui, RoleJointName.zuojiao } },
    };

    private readonly Dictionary<string, string> jointDressPoint = new Dictionary<string, string>()
    {
        { RoleJointName.shenti_xiongji, RoleJointName.yifu_shenti_yifu },
        { RoleJointName.shenti_tunbu, RoleJointName.yifu_kua_yifu },
        { RoleJointName.youdabi, RoleJointName.yifu_youbi_yifu },
        { RoleJointName.zuodabi, RoleJointName.yifu_zuobi_yifu },
        { RoleJointName.youdatui, RoleJointName.yifu_youtui_yifu },
        { RoleJointName.zuodatui, RoleJointName.yifu_zuotui_yifu },
        { RoleJointName.youjian, RoleJointName.youjian },
        { RoleJointName.zuojian, RoleJointName.zuojian },
    };

    private void Awake()
    {
        Instance = this;
        Skeleton skeleton = mSkeletonAnimation.Skeleton;
        foreach (string[] joints in partJoints.Values)
        {
            foreach (string jointName in joints)
            {
                Bone bone = skeleton.FindBone(jointName);
                if (bone != null && !jointInfoDic.ContainsKey(jointName))
                {
                    jointInfoDic.Add(jointName, new JointData(jointName, bone, PartAtlas(jointName), scaleList, offsetList));
                }
            }
        }
        foreach (BodyMoveEntity entity in BodyMoveDBModel.Instance.GetList())
        {
            Bone bone = skeleton.FindBone(entity.name);
            if (bone != null)
            {
                moveJointInfoDic[entity.name] = new MoveJointData(entity.name, bone, entity.MoveX, entity.MoveY);
            }
        }
    }

    private void Start()
    {
        foreach (JointData joint in jointInfoDic.Values)
        {
            FollowDress(joint);
        }
    }

    /// <summary>
    /// The atlas region names of a joint from the smallest size to the biggest, e.g. youdabi gives
    /// mini_dabi ... big_dabi.
    /// </summary>
    private string[] PartAtlas(string jointName)
    {
        string part = jointName.StartsWith("you") || jointName.StartsWith("zuo") ? jointName.Substring(3) : jointName;
        return new string[] { "mini_" + part, "small_" + part, "middle_" + part, "big_" + part };
    }

    public void SacleBoneUp(List<string> parts)
    {
        foreach (string part in parts)
        {
            string[] joints;
            if (!partJoints.TryGetValue(part, out joints))
            {
                continue;
            }
            foreach (string jointName in joints)
            {
                JointData joint;
                if (!jointInfoDic.TryGetValue(jointName, out joint) || joint.CurrentSizeIndex >= sizeArray[sizeArray.Length - 1])
                {
                    continue;
                }
                joint.CurrentSizeIndex++;
                joint.UpdateSize();
                if (VirtualSpineConfig.Instance)
                {
                    VirtualSpineConfig.Instance.FadePartTween(jointName);
                }
                FollowDress(joint);
            }
            if (part == RoleJointName.UP_BODY)
            {
                foreach (MoveJointData move in moveJointInfoDic.Values)
                {
                    move.MoveTimes++;
                }
            }
        }
    }

    private void FollowDress(JointData joint)
    {
        string dressName;
        if (jointDressPoint.TryGetValue(joint.name, out dressName) && DressPointManager.Instance && DressPointManager.Instance.GetPoint(dressName) != null)
        {
            DressPointManager.Instance.GetPoint(dressName).ChangeClothesToMatchBodySize(joint.Size);
        }
    }

    public void ChangeToHardAction(float speed)
    {
        SetAction("hard", speed);
    }

    public void ChangeToLittleAction(float speed = 1)
    {
        SetAction("little", speed);
    }

    public void ChangeToPose()
    {
        SetAction("pose", 1);
    }

    private void SetAction(string animationName, float speed)
    {
        mSkeletonAnimation.AnimationState.SetAnimation(0, animationName, true);
        mSkeletonAnimation.AnimationState.TimeScale = speed;
        Debug.Log("PlayerSpineConfig animation " + animationName + " x" + speed);
    }
}
