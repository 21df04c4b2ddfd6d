/*
 * One row in the work skill list. InitInfo must run first: it binds the UI, keeps the
 * WorkSkillData and its cost, and fills the icon, name, cost and bonus texts.
 * OnClickLearnThisSkill spends muscle to unlock the skill through WorkSkillManager and removes the
 * row. UpdateButtonState switches between the learn and locked buttons as the player's muscle
 * count changes.
 */
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 工作技能条目
/// </summary>
public class WorkSkillInfo :UIBaseChild{
    [HideInInspector]
    public WorkSkillData data;
    private string upInsName = "";
    /// <summary>
    /// Child names passed to _Get to reach the bound UI elements.
    /// </summary>
    private readonly string _mImgLogo = "_mImgLogo";
    private readonly string _mTextName = "_mTextName";
    private readonly string _mTextLevel = "_mTextLevel";
    private readonly string _mTextDes = "_mTextDes";
    private readonly string _mTextAddValue = "_mTextAddValue";
    private readonly string _mTextSpend = "_mTextSpend";
    private readonly string _mBtnLevelUp = "_mBtnLevelUp";
    private readonly string _mBtnLock = "_mBtnLock";
    private readonly string _mTextUp = "_mTextUp";
    private readonly string _mTextLockSpend = "_mTextLockSpend";
    private readonly string _mTextLockSpend2 = "_mTextLockSpend2";
    private readonly string _mBtnLearnSkill = "_mBtnLearnSkill";
    public NumberInfo costMuscle;

    public void InitInfo(WorkSkillData workWorkSkillEntity)
    {
        BindUI();
        data = workWorkSkillEntity;
        if(data.methodBuff!=0)
            upInsName=InstrumentManager.Instance.GetInstrumentData(data.methodBuff).name;
        _Get<Text>(_mTextName).text = data.name;
        costMuscle = data.currentCostMuscle;
        string icon="";
        // Pads the number to two digits: 7 gives eqicon07 and 12 gives eqicon12; the sprite loads
        // from WorkSkillManager.LogoPath plus this name.
        if (data.methodBuff < 10)
        {
             icon = "eqicon0" + data.methodBuff;
        }
        else
        {
            icon = "eqicon" + data.methodBuff;
        }
        _Get<Text>(_mTextLockSpend).text = string.Format(Language.GetLanguage("INSTRUMENT_LABEL2"),costMuscle.showInfo);
        _Get<Text>(_mTextLockSpend2).text = string.Format(Language.GetLanguage("INSTRUMENT_LABEL2"),costMuscle.showInfo);
        _Get<Image>(_mImgLogo).sprite = Resources.Load<Sprite>(WorkSkillManager.Instance.LogoPath+icon);
        _Get<Text>(_mTextName).text = data.name;
        if (data.buffType == 1)
        {
            _Get<Text>(_mTextAddValue).text =string.Format("{0}健身效率x{1}",upInsName, data.buffValue);
        }
        else if (data.buffType == 2)
        {
            // buffValue is a fraction shown as a percentage, e.g. 0.2 shows 20%.
            _Get<Text>(_mTextAddValue).text =string.Format("{0}升级便宜{1}%",upInsName ,data.buffValue*100);
        }

        // Runs after the per-instrument texts, so a global skill's text replaces them.
        if (data.methodBuff == 0)
        {
            if (data.buffType == 1)
            {
                _Get<Text>(_mTextAddValue).text =  string.Format("全体器材健身效率x{0}",data.buffValue);
            }
            else if (data.buffType == 2)
            {
                _Get<Text>(_mTextAddValue).text =  string.Format("全体器材升级便宜{0}%",data.buffValue*100);
            }
        }
    }
    
    void OnClickLearnThisSkill()
    {
        if (GlobalData.N_MuscleCount >=costMuscle)
        {
            // Deducts first, stores the unlock so the list skips this skill, then applies the
            // bonus; LearnSkill rebuilds an open list, and this row is destroyed.
            GlobalData.N_MuscleCount -= costMuscle;
            data.IsUnLock = 1;
            WorkSkillManager.Instance.LearnSkill(data.methodBuff,data.buffType,data.buffValue);
            TipPanel.Instance.ShowUITip("学习成功",TipType.MessageTip);
            Destroy(gameObject);
        }
        else
        {
            TipPanel.Instance.ShowUITip(Language.GetLanguage("NOT_REACH_CONDITION"),TipType.MessageTip);
        }
    }

    public void UpdateButtonState()
    {
        if (GlobalData.N_MuscleCount >= costMuscle)
        {
            _Get<Button>(_mBtnLearnSkill).gameObject.SetActive(true);
            _Get<Button>(_mBtnLock).gameObject.SetActive(false);
        }
        else
        {
            _Get<Button>(_mBtnLearnSkill).gameObject.SetActive(false);
            _Get<Button>(_mBtnLock).gameObject.SetActive(true);
        }
    }

}
