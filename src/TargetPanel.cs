/*
 * Builds one goal row per size-reward entry, and keeps a red-point flag that is true when any row
 * has a reward ready to claim. Each goal's size tracker goes into GlobalData.sizeCM_Dic before its
 * row reads it. BodySizeCmShowData keeps a step count in PlayerPrefs and broadcasts whenever that
 * count changes. Those broadcasts reach TargetPanel, which rechecks every row. Showing the panel
 * refreshes all rows and the money label.
 */
using System.Collections.Generic;
using System.Security.Cryptography;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Stores step counts, not centimetres; the shown value is startValue plus the count times
/// EachUpSize.
/// </summary>
public class BodySizeCmShowData
{
    public string m_Name;
    float startValue;
    float maxValue;
    float upBodyTimesMax;
    float currentBodyTimes;
    float UpBodyTimesMax {
        get { return upBodyTimesMax; }
        set {
            // Keeps the larger of the old and new values, so this stored high mark never goes
            // down, even after ResetData.
            upBodyTimesMax = upBodyTimesMax < value ? value : upBodyTimesMax;
            PlayerPrefs.SetFloat(m_Name + "_BodySize_CM", upBodyTimesMax);
        }
    }
    float CurrentBodyTimes { get { return currentBodyTimes; }
        set {
            currentBodyTimes = value;
            PlayerPrefs.SetFloat(m_Name + "_CurrentBodySize_CM", currentBodyTimes);
            // Every write fires both events, including the write in the constructor, so listeners
            // run while setup is still going on.
            EventManager.OnCurrentCMShowValueChange.BroadCastEvent(m_Name);
            EventManager.OnTargetSizeQuestStateChange.BroadCastEvent();
        }
    }
    public float CurrentCMShowValue { get
        {
            return (float)System.Math.Round(startValue+ EachUpSize * CurrentBodyTimes, 1);
        } }
    public float EachUpSize
    {
        get
        {
            // maxValue divided by the last entry of sizeArray, rounded to one decimal: maxValue 30
            // with a last entry of 10 gives 3.0 cm per step. An empty sizeArray throws here.
            return (float)System.Math.Round(  maxValue*( 1f / (PlayerSpineConfig.Instance.sizeArray[PlayerSpineConfig.Instance.sizeArray.Length - 1]))  , 1);
        }
    }

    public BodySizeCmShowData(string _name, float _startValue,float _maxValue)
    {
        m_Name = _name;
        startValue = _startValue;
        maxValue = _maxValue;
        UpBodyTimesMax = PlayerPrefs.GetFloat(m_Name+"_BodySize_CM");
        CurrentBodyTimes = PlayerPrefs.GetFloat(m_Name + "_CurrentBodySize_CM");
    }
    public void UpSize()
    {
        //若已经到达最大值，则不进行更改
        if (CurrentCMShowValue >= maxValue)
        {
            return;
        }
        CurrentBodyTimes +=1;
        if (CurrentBodyTimes >= UpBodyTimesMax)
        {
            UpBodyTimesMax = CurrentBodyTimes;
        }
    }
    public void ResetData()
    {
        CurrentBodyTimes = 0;
    }

}

public class TargetPanel : UIBase
{
    public static TargetPanel Instance { get; set; }

    readonly string mGOContent = "mGOContent";
    readonly string mTextSeeVideo = "mTextSeeVideo";
    readonly string mGOItem = "mGOItem";
    readonly string mGOParent = "mGOParent";
    readonly string mTextHealth = "mTextHealth";
    public readonly string mTextMoney = "mTextMoney";
    readonly string mBtnReward = "mBtnReward";
    readonly string mTextAllRewardLabel = "mTextAllRewardLabel";
    public string logoPath = "Image/TargetSize/";
    public List<TargetTaskUI> itemInfos;

    void Awake()
    {
        Instance = this;
        BindUI();
        EventManager.OnMoneyValueChange.AddEventHandler(UpdateCountInfo);
        EventManager.OnTargetSizeQuestStateChange.AddEventHandler(CheckTagetSizeRedPoint);
        InitData();
    }
    void InitData()
    {
        _Get<GameObject>(mGOItem).SetActive(false);
        var m_List = AbstractDBModel<SizeRewardDBModel, SizeRewardEntity>.Instance.GetList();
        for (int i = 0; i < m_List.Count; i++)
        {
            // The entry is set anew each time the scene loads. It must exist before InitInfo below
            // looks it up.
            GlobalData.sizeCM_Dic[m_List[i].TargetName] = new BodySizeCmShowData(m_List[i].TargetName, m_List[i].StartSize, m_List[i].MaxSize);
            var item = GameObject.Instantiate(_Get<GameObject>(mGOItem), _Get<GameObject>(mGOParent).transform);
            item.SetActive(true);
            item.name = m_List[i].TargetName;
            item.GetComponent<TargetTaskUI>().InitInfo(m_List[i]);
            itemInfos.Add(item.GetComponent<TargetTaskUI>());
        }
        // Runs once after the loop, because the events fired during building saw only the rows
        // added so far.
        CheckTagetSizeRedPoint();
    }
    private void Start()
    {
       
    }
    public override void ShowUI(bool showEffect=true)
    {
        base.ShowUI(showEffect);
        UpdateUI();
    }
    public void UpdateUI()
    {
        for (int i = 0; i < itemInfos.Count; i++)
        {
            itemInfos[i].UpdateUI();
        }
        UpdateCountInfo();
    }
    public void UpdateCountInfo()
    {
        if (isThisUIShow)
        {
            _Get<Text>(mTextMoney).text = GlobalData.I_MoneyCount.ToString();
        }
    }

    void OnClickClose()
    {
        HideUI();
    }
    public void CheckTagetSizeRedPoint()
    {
        bool result = false;
        for (int i = 0; i < itemInfos.Count; i++)
        {
            if (!itemInfos[i].IsGetReward && itemInfos[i].IsFinish)
            {
                result = true;
            }
        }
        EventManager.OnTagetSizeRedPoint.BroadCastEvent(result);
    }
}
