/*
 * Extends ShopEntity with unlock progress and claim state for a shop outfit, stored in PlayerPrefs
 * under keys built from name + ID. costType is read as one of three quest kinds: ad views, money
 * held, or days since first login. CurrentProcess caps progress at costValue, IsFinish is true
 * once that cap is reached and the reward is unclaimed, and claiming a money entry deducts
 * costValue.
 */
using UnityEngine;
using UnityEngine.UI;

public enum ShopItemQuestType
{
    SeeAD,
    CostMoney,

    LoginDay
}

public class ShopInfo : ShopEntity
{
    /// <summary>
    /// The cast is unchecked, so a costType outside 0 to 2 makes CurrentProcess return -1.
    /// </summary>
    public ShopItemQuestType shopItemQuestType => (ShopItemQuestType) costType;
    public int SeeAdTimes
    {
        get { return PlayerPrefs.GetInt(name + ID + "SeeAdTimes", 0); }
        set { PlayerPrefs.SetInt(name + ID+"SeeAdTimes", value); }
    }

    public int CurrentProcess
    {
        get
        {
            switch (shopItemQuestType)
            {
                case ShopItemQuestType.SeeAD:
                    if (SeeAdTimes < costValue)
                    {
                        return SeeAdTimes;
                    }
                    else
                    {
                        return costValue;
                    }
                case ShopItemQuestType.CostMoney:
                    if (GlobalData.I_MoneyCount < costValue)
                    {
                        return GlobalData.I_MoneyCount;
                    }
                    else
                    {
                        return costValue;
                    }
                case ShopItemQuestType.LoginDay:
                    if (GlobalData.passLoginDayFromFirst < costValue)
                    {
                        return GlobalData.passLoginDayFromFirst;
                    }
                    else
                    {
                        return costValue;
                    }
            }

            return -1;
        }
    }

    public bool IsFinish
    {
        get
        {
            if (CurrentProcess >= costValue && IsGetReward == false)
            {
                return true;
            }

            return false;
        }
    }

    public bool IsGetReward
    {
        get
        {
            if (PlayerPrefs.GetInt(name + ID + "IsGetReward", 0) == 1)
                return true;
            return false;
        }
        set
        {
            // Money is deducted only on the first claim; setting true again once claimed charges
            // nothing.
            if (!IsGetReward)
            {
                if (value && shopItemQuestType == ShopItemQuestType.CostMoney)
                {
                    GlobalData.I_MoneyCount -= costValue;
                }
            }
            PlayerPrefs.SetInt(name + ID + "IsGetReward", value ? 1 : 0);
        }
    }
}
