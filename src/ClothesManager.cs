/*
 * Holds the outfit table, the saved unlock and wear flags, and the images that draw worn outfits
 * on the player. Start copies every ClothesEntity into a ClothesData keyed by ID, builds one
 * PlayerClothesInfo per dress point from the saved slot names, then draws them. Wearing goes
 * through WearThisClothes to ChangeClothes, which swaps the slot's sprite and saves its name under
 * the slot key. It then clears the wear flags of that slot type, sets the chosen one and
 * broadcasts OnClothesStateChange so the open wardrobe panel redraws. All saved state lives in
 * PlayerPrefs keys built from outfit names and slot names.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ClothesData : ClothesEntity
{
    /// <summary>
    /// 枚举类型身体部位
    /// </summary>
    public DressClothesType ClothesType { get { return (DressClothesType)dressType; } }
    /// <summary>
    /// 装备对应的身体部分
    /// </summary>
    public string EquipPartName
    {
        // Maps the slot type to the same slot key used by dressClothesDic and PlayerPrefs. Any
        // other type gives null, which the dictionary lookup in ChangeClothes rejects with an
        // exception.
        get
        {
            switch (ClothesType)
            {
                case DressClothesType.Body:
                    return "shenti_yifu";
                case DressClothesType.Pants:
                    return "kua_yifu";
                case DressClothesType.Face:
                    return "tou_yifu";
                default:
                    return null;
            }
        }
    }
    public bool IsUnLock
    {
        get
        {
            // The flag is stored under the outfit name plus a suffix, so it survives between
            // sessions, and outfits with the same name share one flag. A missing key reads as 0,
            // meaning locked.
            if (PlayerPrefs.GetInt(name + "_IsUnLock", 0) == 0)
            {
                return false;
            }
            return true;
        }
        set
        {
            PlayerPrefs.SetInt(name + "_IsUnLock", value ? 1 : 0);
        }
    }

    public bool IsWear
    {
        get
        {
            // Same scheme as IsUnLock but with the _IsWear suffix; a missing key means not worn.
            if (PlayerPrefs.GetInt(name + "_IsWear", 0) == 0)
            {
                return false;
            }
            return true;
        }
        set
        {
            PlayerPrefs.SetInt(name + "_IsWear", value ? 1 : 0);
        }
    }
}

/// <summary>
/// Pairs one dress-point Image with the outfit image name and sprite it should show. The manager
/// edits the fields and then calls DressThis.
/// </summary>
public class PlayerClothesInfo
{
    public Sprite sprite;
    public string clothesName;
    public Image clothesPart;


    public PlayerClothesInfo(string clothesName, Sprite sprite, Image clothesPart)
    {
        this.clothesName = clothesName;
        this.sprite = sprite;
        this.clothesPart = clothesPart;

    }

  

    public void DressThis()
    {
        // Needs both a name and a loaded sprite. An empty name (slot cleared) or a missing
        // resource hides the Image; otherwise SetNativeSize sizes the Image to the sprite.
        if(!string.IsNullOrEmpty(clothesName) && sprite!=null)
        {
            clothesPart.gameObject.SetActive(true);
            clothesPart.sprite = sprite;
            clothesPart.SetNativeSize();
        }
        else
        {
            clothesPart.gameObject.SetActive(false);
        }
    }
}

public class ClothesManager : MonoBehaviour
{
    public static ClothesManager Instance { get; set; }
    /// <summary>
    /// key 为ID  value 数据
    /// </summary>
    private Dictionary<int, ClothesData> clothesDic = new Dictionary<int, ClothesData>();

    /// <summary>
    /// Keyed by the dress point's name without the _Dress suffix, e.g. a point named tou_yifu_Dress
    /// becomes tou_yifu, which is the key ChangeClothes looks up.
    /// </summary>
    public Dictionary<string, PlayerClothesInfo> dressClothesDic = new Dictionary<string, PlayerClothesInfo>();

    /// <summary>
    /// key 为身体部位  value 添加了衣服的部位
    /// </summary>
    public Dictionary<string, Image> dressPartDic = new Dictionary<string, Image>();


    private string[] dressItem = { "youjian", "zuojian", "youbi_yifu", "zuobi_yifu", "youtui_yifu", "zuotui_yifu", "tou_yifu", "shenti_yifu", "kua_yifu" };
    public Transform parent;
    public GameObject clothesPart;
    public GameObject[] dressPoints;
    public string logoPath = "Image/DressPic/";

    private void Awake()
    {
        Instance = this;
        // Refreshes the panel only when it exists and is shown, so a broadcast while the wardrobe
        // is closed does nothing here.
        EventManager.OnClothesStateChange.AddEventHandler(() => { if (ClothesPlane.Instance && ClothesPlane.Instance.isThisUIShow) { ClothesPlane.Instance.UpdateState(); } });
    }

    private void Start()
    {
        //初始化
        List<ClothesEntity> tempList = AbstractDBModel<ClothesDBModel, ClothesEntity>.Instance.GetList();
        for (int i = 0; i < tempList.Count; i++)
        {
            ClothesData temp = GameTool.AutoCopy<ClothesEntity, ClothesData>(tempList[i]);

            // Dictionary.Add throws on a repeated ID, so IDs in the table must be unique. The
            // table must be filled before GetClothesData is used, which ClothesPlane does when it
            // builds its rows.
            clothesDic.Add(temp.ID, temp);
        }
        // Order matters: DressClothes only builds the slot entries, and InitPlayerDress draws
        // them.
        DressClothes();
        InitPlayerDress();
    }



    /// <summary>
    /// 穿衣服
    /// </summary>
    public void DressClothes()
    {
        Sprite tempSprite = null;
        string clothesPartName = "";
        GameObject tempPoint = null;
        for (int i = 0; i < dressPoints.Length; i++)
        {
            tempPoint = dressPoints[i];
            tempSprite = null;
            clothesPartName = "";
            // The slot key is picked by a substring of the point's name. The outfit image name
            // saved under that key is then loaded from logoPath.
            if (tempPoint.name.Contains("tou"))
            {
                clothesPartName = "tou_yifu";
            }
            else if (tempPoint.name.Contains("shenti"))
            {
                clothesPartName = "shenti_yifu";
            }
            else if (tempPoint.name.Contains("kua"))
            {
                clothesPartName = "kua_yifu";
            }
            string dresName = PlayerPrefs.GetString(clothesPartName, "");
            if (!string.IsNullOrEmpty(dresName))
            {
                tempSprite = Resources.Load<Sprite>(logoPath + dresName);
            }

            // Add throws if two points reduce to the same key, so each dress point name must be
            // unique once _Dress is removed.
            dressClothesDic.Add(tempPoint.name.Replace("_Dress", ""), new PlayerClothesInfo(dresName, tempSprite, tempPoint.GetComponent<Image>()));
        }
    }

    void InitPlayerDress()
    {
       

        UpdateDressInfo();
    }

    /// <summary>
    /// 已经披上衣服
    /// </summary>
    /// <param name="clothesID"></param>
    /// <param name="wearClothes"></param>
    public void ChangeClothes(int clothesID, bool wearClothes = true)
    {
        ClothesEntity data = clothesDic[clothesID];
        // This overload writes the wear flag directly and does not clear other outfits of the same
        // slot, unlike WearThisClothes.
        PlayerPrefs.SetInt(data.name + "_IsWear", wearClothes ? 1 : 0);
        DressClothesType clothesType = (DressClothesType)data.dressType;
        string clothesPartName = "";
        switch (clothesType)
        {
            case DressClothesType.Face:
                clothesPartName = "tou_yifu";
                break;
            case DressClothesType.Body:
                clothesPartName = "shenti_yifu";
                break;
            case DressClothesType.Pants:
                clothesPartName = "kua_yifu";
                break;
            default:
                break;
        }
        if (wearClothes)
        {
            ChangeClothes(data.image, clothesPartName);
        }
        else
        {
            ChangeClothes("", clothesPartName);
        }
    }
    public void ChangeClothes(string clothesName, string clothesPartName)
    {
        PlayerClothesInfo info = dressClothesDic[clothesPartName];
        // Asking for what the slot already shows returns early, with no save and no redraw, e.g.
        // clearing a slot that is already empty.
        if (dressClothesDic[clothesPartName].clothesName.Equals(clothesName))
        {
            Debug.Log("该衣服已穿戴");
            return;
        }
        // DeleteDressClothes blanks the slot key before SaveDressInfo writes the new name to the
        // same key.
        if (!string.IsNullOrEmpty(dressClothesDic[clothesPartName].clothesName))
        {
            Debug.Log("已经有衣服,删除原衣服保存信息");
            DeleteDressClothes(clothesPartName);
        }

        info.clothesName = clothesName;
        // An empty name clears the slot: the sprite becomes null, and DressThis then hides the
        // Image.
        if (string.IsNullOrEmpty(clothesName))
        {
            info.sprite = null;
        }
        else
        {
            info.sprite = Resources.Load<Sprite>(logoPath + clothesName);
        }

        SaveDressInfo(clothesPartName, clothesName);
        // Redraws every slot, not just this one.
        UpdateDressInfo();
    }


    /// <summary>
    /// 删除原衣服  保存信息
    /// </summary>
    /// <param name="clothesPartName"></param>
    public void DeleteDressClothes(string clothesPartName)
    {
        PlayerPrefs.SetString("" + clothesPartName, "");
    }

    /// <summary>
    /// 记录信息
    /// </summary>
    /// <param name="clothesPartName"></param>
    /// <param name="clothesName"></param>
    public void SaveDressInfo(string clothesPartName, string clothesName)
    {
        PlayerPrefs.SetString("" + clothesPartName, clothesName);
    }

    /// <summary>
    /// 刷新所有部位的显示
    /// </summary>
    public void UpdateDressInfo()
    {
        foreach (var item in dressClothesDic.Values)
        {
            item.DressThis();
        }
    }


    /// <summary>
    /// 根据id获取数据
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public ClothesData GetClothesData(int id)
    {
        ClothesData data = null;
        // Unknown IDs return null instead of throwing.
        clothesDic.TryGetValue(id, out data);
        return data;
    }


    /// <summary>
    /// 解锁
    /// </summary>
    /// <param name="data"></param>
    public bool UnLockClothes(ClothesData data, bool byMoneyUnLock = true)
    {
        // An unlock needs an outfit that is still locked, and a paid one enough cash (>=). With
        // byMoneyUnLock false, the cash check is skipped and no cash is taken.
        if (!data.IsUnLock && (!byMoneyUnLock || GlobalData.I_MoneyCount >= data.costMoney))
        {
            data.IsUnLock = true;
            if (byMoneyUnLock)
            {
                GlobalData.I_MoneyCount -= data.costMoney;
            }

            // Applies the outfit's bonus through WorkSkillManager, using its instrument id, bonus
            // type and value.
            WorkSkillManager.Instance.LearnSkill(data.methodBuff, data.buffType, data.buffValue);

            // Random.value lies in [0,1], so with possibleGetMoney 0.3 the test passes for values
            // above 0.7, about a 30% chance of a bonus.
            if (UnityEngine.Random.value > (1 - GlobalData.possibleGetMoney))
            {
                GlobalTimer.Instance.AddTimer(0.5f, () =>
                  {
                      // The int overload of Random.Range excludes the upper bound, e.g. 10 and 20
                      // give 10 to 19. The amount is added half a second after the unlock.
                      int value = UnityEngine.Random.Range(GlobalData.rewardValue1, GlobalData.rewardValue2);
                      GlobalData.I_JiLeiMoneyCount += value;
                  });
            }
            return true;
        }
        return false;
    }

    public void WearThisClothes(ClothesData data)
    {
        // Clicking a worn outfit takes it off; clicking any other outfit puts it on. In both cases
        // ChangeAllToNotWear clears the whole slot type first and data.IsWear is set after it, so
        // the chosen outfit ends up as the only worn one, or none is worn.
        if (data.IsWear)
        {
            ChangeClothes("", data.EquipPartName);
            ChangeAllToNotWear(data.ClothesType);
            data.IsWear = false;
        }
        else
        {
            ChangeClothes(data.image, data.EquipPartName);
            ChangeAllToNotWear(data.ClothesType);
            data.IsWear = true;
        }
        EventManager.OnClothesStateChange.BroadCastEvent();
    }


    public void ChangeAllToNotWear(DressClothesType clothesType)
    {
        // Goes through every outfit in the table, not only the unlocked ones.
        foreach (var item in clothesDic.Values)
        {
            if (item.ClothesType == clothesType)
            {
                item.IsWear = false;
            }
        }
    }


}
