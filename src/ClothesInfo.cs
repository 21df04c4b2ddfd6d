/*
 * Fills and refreshes one row of the wardrobe list for a single outfit. InitInfo stores the
 * ClothesData, sets the icon, name and bonus text once, then calls UpdateUI. UpdateUI rereads the
 * saved unlock and wear flags on every call, so the row can be redrawn after money changes or
 * after another outfit is worn. The button handlers pass the row's data to ClothesManager to
 * unlock or wear it. The redraw after wearing comes back through the manager's change event, not
 * from this class.
 */
using UnityEngine;
using UnityEngine.UI;

public class ClothesInfo : UIBaseChild
{
    /// <summary>
    /// 图片
    /// </summary>
    private readonly string _mImgLogo = "_mImgLogo";
    private readonly string _mTextName = "_mTextName";//名字
    private readonly string _mTextLevel = "_mTextLevel";//等级
    private readonly string _mTextDes = "_mTextDes";
    private readonly string _mTextAddValue = "_mTextAddValue";
    private readonly string _mTextSpend = "_mTextSpend";


    //初始解锁的锁定按钮
    private readonly string _mBtnLevelUp = "_mBtnLevelUp";
    private readonly string _mBtnLock = "_mBtnLock";
    private readonly string _mTextUp = "_mTextUp";
    private readonly string _mTextLockSpend = "_mTextLockSpend";

    /// <summary>
    /// 解锁增益的文本
    /// </summary>
    private readonly string _mTextBuffValue = "_mTextBuffValue";

    private readonly string _mTextCostLessValue = "_mTextCostLessValue";
    /// <summary>
    /// 器械文本
    /// </summary>
    string upInsName = "";

    private readonly string _mTextEquipState = "_mTextEquipState";
    private readonly string _mBtnEquip = "_mBtnEquip";
    /// <summary>
    /// Set by InitInfo and read by every other method, so InitInfo must run before UpdateUI or any
    /// click handler.
    /// </summary>
    private ClothesData data;

    void Awake()
    {
        BindUI();
    }

    public void InitInfo(ClothesData _data)
    {
        data = _data;
        // A methodBuff of 0 means no single instrument, so only non-zero ids are looked up;
        // otherwise upInsName stays empty.
        if (data.methodBuff != 0)
        {
            upInsName = InstrumentManager.Instance.GetInstrumentData(data.methodBuff).name;
        }
        _Get<Image>(_mImgLogo).sprite = Resources.Load<Sprite>(ClothesManager.Instance.logoPath + data.image);
        _Get<Text>(_mTextName).text = data.name;
        // buffType 1 is shown as a multiplier, e.g. buffValue 1.5 gives x1.5. buffType 2 is shown
        // as a percentage, e.g. 0.2 * 100 gives 20%. Any other type leaves the text as it was.
        if (data.buffType == 1)
        {
            _Get<Text>(_mTextAddValue).text = string.Format("{0}健身效率x{1}", upInsName, data.buffValue);

        }
        else if (data.buffType == 2)
        {
            _Get<Text>(_mTextAddValue).text = string.Format("{0}升级便宜{1}%", upInsName, (data.buffValue * 100));

        }
        // Runs after the instrument-specific text so that, for methodBuff 0, the all-equipment
        // wording replaces it.
        if (data.methodBuff == 0)
        {
            if (data.buffType == 1)
            {
                _Get<Text>(_mTextAddValue).text = string.Format("全体器材健身效率x{0}", data.buffValue);

            }
            else if (data.buffType == 2)
            {
                _Get<Text>(_mTextAddValue).text = string.Format("全体器材升级便宜{0}%", (data.buffValue * 100));

            }
        }
        UpdateUI();
    }


    public void UpdateUI()
    {
        if (data.IsUnLock)
        {
            _Get<Button>(_mBtnLock).gameObject.SetActive(false);
            _Get<Button>(_mBtnEquip).gameObject.SetActive(true);
            if (data.IsWear)
            {
                _Get<Text>(_mTextEquipState).text = "已穿戴";
            }
            else
            {
                _Get<Text>(_mTextEquipState).text = "未穿戴";
            }
        }
        else
        {
            _Get<Button>(_mBtnLock).gameObject.SetActive(true);
            // The check uses >=, so 500 cash unlocks a 500-cost outfit. The button turns green
            // when the outfit is affordable and grey otherwise, and the check reruns on every
            // UpdateUI.
            if (GlobalData.I_MoneyCount >= data.costMoney)
            {
                _Get<Button>(_mBtnLock).GetComponent<Image>().color = new Color32(52, 178, 99, 255);
                _Get<Text>(_mTextUp).text = string.Format("可解锁\n花费" + data.costMoney + "钞票");
            }
            else
            {
                _Get<Button>(_mBtnLock).GetComponent<Image>().color = new Color32(111, 111, 111, 255);
                _Get<Text>(_mTextUp).text = string.Format("需要{0}钞票", data.costMoney);
            }

        }

    }

    void OnClickLock()
    {
        // UnLockClothes spends the money and applies the bonus. When it returns false (not enough
        // cash, or already unlocked), the panel's pointing-hand hint plays instead.
        if (ClothesManager.Instance.UnLockClothes(data))
        {
            //刷新自己的状态
            UpdateUI();
            TipPanel.Instance.ShowUITip(Language.GetLanguage("TIP_UNLOCK_SCCESSFUL"), TipType.MessageTip);
        }
        else
        {
            ClothesPlane.Instance.ClickShowHand();
        }
    }
    /// <summary>
    /// 穿戴
    /// </summary>
    void OnClickEquipClothes()
    {
        // No local refresh here: WearThisClothes broadcasts OnClothesStateChange, which makes the
        // open panel call UpdateUI on every row, this one included.
        ClothesManager.Instance.WearThisClothes(data);
    }

    /// <summary>
    /// 当穿上其他前取消自己的穿戴状态
    /// </summary>
    public void SetToNotWear()
    {
        data.IsWear = false;
        UpdateUI();
    }

}
