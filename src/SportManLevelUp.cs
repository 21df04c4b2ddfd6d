/*
 * Runs one repeatable upgrade row. Its level is saved in PlayerPrefs under the row's displayed
 * name, and its info label is a format template filled with rewardValue times the level. Buying
 * goes through a confirm dialog whose callback charges the cost, applies the reward and raises the
 * level. A row can level only while its level is at most GlobalData.I_UnLockScreenNumber.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class SportManLevelUp : UIBaseChild
{

    private readonly string _mBtnLevelUp = "_mBtnLevelUp";
    private readonly string _mTextInfo = "_mTextInfo";
    private readonly string _mTextCount = "_mTextCount";
    private readonly string _mTextName = "_mTextName";
    private readonly string _mImgIcon = "_mImgIcon";
    private readonly string _mImgCanLevelup = "_mImgCanLevelup";

    private int level = 1;

    private GymassistantEntity data;

    private string m_name;
    private string m_upValueName;
    /// <summary>
    /// Every set writes through to PlayerPrefs under m_name, so m_name must be read before the
    /// first assignment.
    /// </summary>
    public int Level { 
        get { 
            return level; 
        } 
        set { 
            level = value;
            PlayerPrefs.SetInt(m_name + "_Level", level);
        } }


    public void InitData(GymassistantEntity data)
    {
        BindUI();
        this.data = data;

        // The label texts as authored in the scene serve as the save key and the format template,
        // so they are read before UpdateUI overwrites the info label.
        m_name = _Get<Text>(_mTextName).text;
        m_upValueName = _Get<Text>(_mTextInfo).text;

        // Falls back to the field's initial value of 1 when nothing is saved.
        Level = PlayerPrefs.GetInt(m_name + "_Level",level);

        UpdateUI();
    }

    public void UpdateUI()
    {
        _Get<Text>(_mTextInfo).text = string.Format(m_upValueName, data.rewardValue * Level);
        _Get<Text>(_mTextCount).text = data.cost.ToString();

        if (GlobalData.I_UnLockScreenNumber >= Level)
        {
            _Get<Image>(_mImgCanLevelup).gameObject.SetActive(true);
        }
        else
        {
            _Get<Image>(_mImgCanLevelup).gameObject.SetActive(false);
        }
    }

    private void OnClickUp()
    {
        if (GlobalData.I_UnLockScreenNumber < Level)
        {
            TipPanel.Instance.ShowUITip("解锁场景数量不够");
            return;
        }

        if (GlobalData.I_MoneyCount >= data.cost)
        {
            Action action = null;
            action = () =>
            {
                GlobalData.I_MoneyCount -= data.cost;
                if (data.rewardType == 2)
                {
                    // Adds rewardValue × Level as a float, e.g. rewardValue 5 at level 2 gives
                    // 5*100*2/100f = 10.
                    GlobalData.I_AddMuscleTotalUpValue += data.rewardValue * 100 * Level/100f;
                }
                else 
                if(data.rewardType == 3)
                {
                    InstrumentManager.Instance.UpAllInstrumentLevel(data.rewardValue * Level);
                }
                SuccessfulPanel.Instance.ShowUI("", string.Format(m_upValueName, data.rewardValue * Level), _Get<Image>(_mImgIcon).sprite, null);
                // The confirm and success messages both show the reward at the pre-increment
                // level, and this increment then saves the new level.
                Level++;
                UpdateUI();
            };
            ConfirmPanel.Instance.ShowUI(string.Format("是否花费{0}钞票\n立即获得{1}",data.cost, string.Format(m_upValueName, data.rewardValue * Level)), action);
        }
        else
        {
            TipPanel.Instance.ShowUITip("钞票不够哦,兼职可赚取钞票");
            SportManPanel.Instance.ClickShowHand();
        }
    }
}
