/*
 * Runs one one-off purchase row. After a confirm dialog it spends data.cost money for an instant
 * lump of muscle equal to rewardValue hours of passive plus click gain, then shows the result with
 * a collect effect.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class SportManSingle : UIBaseChild
{

    private readonly string _mBtnLevelUp = "_mBtnLevelUp";
    private readonly string _mTextInfo = "_mTextInfo";
    private readonly string _mTextCount = "_mTextCount";
    private readonly string _mTextName = "_mTextName";

    private GymassistantEntity data;

    private string m_name;
    private string m_upValueName;

    public void InitData(GymassistantEntity data) {
        BindUI();
        this.data = data;

        m_name = _Get<Text>(_mTextName).text;
        m_upValueName = _Get<Text>(_mTextInfo).text;

        UpdateUI();
    }

    public void UpdateUI() {
        _Get<Text>(_mTextInfo).text = string.Format(m_upValueName, data.rewardValue);
        _Get<Text>(_mTextCount).text = data.cost.ToString();
    }

    private void OnClickUp() {
        if (GlobalData.I_MoneyCount >= data.cost) {
            Action action = null;
            // Each StatePanel tick lasts addTimeNowValue seconds, so
            // rewardValue*3600/addTimeNowValue counts the ticks in rewardValue hours, e.g.
            // 2*3600/4 = 1800. The amount is fixed here at click time and captured by the confirm
            // callback.
            NumberInfo number = (GlobalData.N_AddMuscleCount + GlobalData.N_ClickAddMuscle) * (data.rewardValue * 3600 / (GlobalData.addTimeNowValue));
            action = () => {
                GlobalData.I_MoneyCount -= data.cost;
                GlobalData.N_MuscleCount += number;
                // Handed to SuccessfulPanel as its callback; the effect runs from that panel's
                // confirm button to StatePanel's muscle label.
                Action action1 = () => {
                    CollectEffectPanel.Instance.ShowCollectEffect(SuccessfulPanel.Instance._Get<Button>(SuccessfulPanel.Instance.mBtnConfirm).transform, StatePanel.Instance._Get<Text>(StatePanel.Instance.mTextMuscleValue).transform, CollectEffectPanel.IconType.Health);
                };
                SuccessfulPanel.Instance.ShowUI("获得肌肉值", "+" + number.showInfo, SuccessfulPanel.Instance.healthSprite, action1);
            };
            ConfirmPanel.Instance.ShowUI(string.Format("是否花费{0}钞票\n{1}", data.cost, string.Format(m_upValueName, data.rewardValue)), action);
        }
        else
        {
            TipPanel.Instance.ShowUITip("钞票不够哦,兼职可赚取钞票");
            SportManPanel.Instance.ClickShowHand();
        }
    }
}
