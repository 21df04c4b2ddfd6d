/*
 * Drives one row of the location list. InitInfo binds a PlaceEntity, restores its level, unlock
 * and equip flags from PlayerPrefs and writes the buff text. UpdateUI then shows either the unlock
 * button with its price or the equip label. OnClickLock spends money, records the unlock and
 * registers the location's buff. Equipping goes through PlacePlane so that only one row stays
 * equipped. All saved state is keyed by the location name, so InitInfo must run before any
 * property setter and names must be unique.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlaceInfo : UIBaseChild
{
    readonly string _mImgLogo = "_mImgLogo";
    readonly string _mTextName = "_mTextName";
    readonly string _mTextLevel = "_mTextLevel";
    readonly string _mTextAddValue = "_mTextAddValue";
    readonly string _mTextSpend = "_mTextSpend";

    readonly string _mBtnLevelUp = "_mBtnLevelUp";
    readonly string _mBtnLock = "_mBtnLock";
    readonly string _mTextUp = "_mTextUp";
    readonly string _mTextLockSpend = "_mTextLockSpend";
    readonly string _mTextBuffValue = "_mTextBuffValue";
    readonly string _mTextCostLessValue = "_mTextCostLessValue";
    readonly string _mBtnChange = "_mBtnChange";
    readonly string _mTextChange = "_mTextChange";

    private PlaceEntity data;
    private string itemName = "";
    private string upInsName = "";
    /// <summary>
    /// Level, IsSelect and IsUnLock write through to PlayerPrefs under data.name plus a suffix, and
    /// the fields below hold the cached values.
    /// </summary>
    private int Level
    {
        get { return level; }
        set
        {
            level = value;
            PlayerPrefs.SetInt(data.name + "_Level", level);
        }
    }
    private int IsSelect
    {
        get { return isSelect; }
        set
        {
            isSelect = value;
            PlayerPrefs.SetInt(data.name + "_isSelect", isSelect);
        }
    }
    private int IsUnLock
    {
        get { return isUnLock; }
        set
        {
            isUnLock = value;
            PlayerPrefs.SetInt(data.name + "_isUnLock", isUnLock);
        }
    }
    int level = 1;
    int needSpend;
    int isUnLock;
    int isSelect=0;
    float buffValue = 1;
    float learnUpBuffAll = 1;
    float costLessValue = 1;
    private void Awake()
    {
        BindUI();
    }
    /// <summary>
    /// 初始化地点信息
    /// </summary>
    public void InitInfo(PlaceEntity instrumentEntity)
    {
        data = instrumentEntity;
        // A nonzero methodBuff is an instrument id, and that instrument's name prefixes the buff
        // text. A value of 0 is handled below as applying to all instruments.
        if (data.methodBuff!= 0)
        {
            upInsName = InstrumentManager.Instance.GetInstrumentData(data.methodBuff).name;
        }
        // This goes to the field rather than the property, so reading the level does not write it
        // back. The two flags below go through their setters and store again the values just read.
        level = PlayerPrefs.GetInt(data.name + "_Level", 1);
        IsUnLock = PlayerPrefs.GetInt(data.name + "_isUnLock", 0);
        IsSelect = PlayerPrefs.GetInt(data.name + "_isSelect", 0);
        // Resources.Load takes paths without a file extension, which is why ".png" is stripped
        // before the logo is loaded.
        var spriteName = data.spriteName.Replace(".png", "");
        _Get<Image>(_mImgLogo).sprite = Resources.Load<Sprite>(PlaceManager.Instance.logoPath + spriteName);
        _Get<Text>(_mTextName).text = data.name;
        if (data.buffType==1)
        {
            // Type 1 shows buffValue as a multiplier and type 2 shows it as a percentage, so 0.2
            // displays as 20%. Any other type leaves the text as it is in the prefab.
            _Get<Text>(_mTextAddValue).text = string.Format("{0}健身效率x{1}", upInsName, data.buffValue);
        }
        else if (data.buffType == 2)
        {
            _Get<Text>(_mTextAddValue).text = string.Format("{0}升级便宜{1}%", upInsName, data.buffValue*100);
        }
        // This runs after the lines above so that the all-instrument wording replaces the named
        // one when methodBuff is 0.
        if (data.methodBuff == 0)
        {
            if (data.buffType == 1)
            {
                _Get<Text>(_mTextAddValue).text = string.Format("全体器材健身效率x{0}", data.buffValue);
            }
            else if (data.buffType == 2)
            {
                _Get<Text>(_mTextAddValue).text = string.Format("全体器材升级便宜{0}%", data.buffValue * 100);
            }
        }
        UpdateUI();
    }
    public void UpdateUI()
    {
        // An unlocked row hides the lock button and labels the equip button according to IsSelect.
        // A locked row shows its price, with a different button tint and wording depending on
        // whether current money covers it.
        if (IsUnLock==1)
        {
            _Get<Button>(_mBtnLock).gameObject.SetActive(false);
            
            if (IsSelect==1)
            {
                _Get<Text>(_mTextChange).text = "已装备";
            }
            else 
            {
                _Get<Text>(_mTextChange).text = "更换";
            }
        }
        else 
        {
            _Get<Button>(_mBtnLock).gameObject.SetActive(true);
            if (GlobalData.I_MoneyCount >= data.costMoney)
            {
                _Get<Button>(_mBtnLock).GetComponent<Image>().color = new Color32(52, 178, 99, 255);
                _Get<Text>(_mTextUp).text = string.Format("可解锁\n花费{0}钞票", data.costMoney);
            }
            else
            {
                _Get<Button>(_mBtnLock).GetComponent<Image>().color = new Color32(111, 111, 111, 255);
                _Get<Text>(_mTextUp).text = string.Format("需要{0}钞票", data.costMoney);
            }
        }
    }
    private void OnClickLock()
    {
        // Both checks are needed: money must cover costMoney and the location must still be
        // locked, so a repeated click cannot charge twice.
        if (GlobalData.I_MoneyCount>= data.costMoney&&IsUnLock==0)
        {
            GlobalData.I_MoneyCount -= data.costMoney;
            IsUnLock = 1;
            GlobalData.I_UnLockScreenNumber++;
            WorkSkillManager.Instance.LearnSkill(data.methodBuff, data.buffType, data.buffValue);
            TipPanel.Instance.ShowUITip(Language.GetLanguage("TIP_UNLOCK_SCCESSFUL"),TipType.MessageTip);
            UpdateUI();
            // Random.value lies between 0 and 1, so this passes with a probability of about
            // possibleGetMoney. With 0.3, it passes for values above 0.7.
            if (UnityEngine.Random.value>(1f-GlobalData.possibleGetMoney))
            {
                GlobalTimer.Instance.AddTimer(0.5f, () => {
                    // The int overload excludes the upper bound, so the reward runs from
                    // rewardValue1 to rewardValue2 minus one and is added half a second later.
                    int addValue = Random.Range(GlobalData.rewardValue1, GlobalData.rewardValue2);
                    GlobalData.I_JiLeiMoneyCount += addValue;
                }, false);
            }
        }
        else
        {
            // This branch is reached when money is short or the row is already unlocked, and
            // PlacePlane then flashes its hand hint.
            PlacePlane.Instance.ClickShowHand();
        }
    }
    private void onClickChangeScene()
    {
        // Every row is cleared first, this one included, and only then is IsSelect set, which
        // keeps exactly one row equipped. The reverse order would clear this row's own flag.
        PlacePlane.Instance.ChangeAllToNotSelect();
        IsSelect = 1;
        _Get<Text>(_mTextChange).text = "已装备";
        RolePanel.Instance.ChangeImgBG(PlaceManager.Instance.scenePath + data.spriteName);
    }
    public void ChangeStateToNotSelect()
    {
        IsSelect = 0;
        _Get<Text>(_mTextChange).text = "更换";
    }
}
