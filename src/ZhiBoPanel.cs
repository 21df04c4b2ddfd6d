/*
 * Runs a once-a-day livestream that spends muscle to gain fans. ShowUI loads the OnLive and
 * NpcName tables, builds weighted gift choices and prices the stream from the ZhiBoPanel setting.
 * OnClickThis checks the daily flag and the cost, rolls the gifts and starts ZhiboAtor, which
 * plays poses and shows up to three gift popups and then the result. Muscle is spent, and fans and
 * the stream count are saved, only when the player collects through OnClickGetNow; the video
 * button can double the result first. Fans, stream count and the daily flag live in PlayerPrefs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 直播界面
/// </summary>
public class ZhiBoPanel : UIBase {
    public static ZhiBoPanel Instance { get; set; }

    private readonly string mGOContent = "mGOContent";
    private readonly string mTextFans = "mTextFans";
    private readonly string mTextTotalUpValue = "mTextTotalUpValue";
    private readonly string mTextTarget = "mTextTarget";
    private readonly string mTextCurrentSpeed = "mTextCurrentSpeed";
    private readonly string mBtnShowUp = "mBtnShowUp";
    private readonly string mGOPlayer = "mGOPlayer";
    private readonly string mGOZhiBoImage = "mGOZhiBoImage";
    private readonly string mGOZhiBoMask = "mGOZhiBoMask";
    private readonly string mImgZhiBoBar = "mImgZhiBoBar";

    private readonly string mGOZhiBoResult = "mGOZhiBoResult";
    private readonly string mBtnSeeVideo = "mBtnSeeVideo";
    private readonly string mTextResult = "mTextResult";
    private readonly string mTextTIp = "mTextTIp";
    private readonly string mGOEffectPoint = "mGOEffectPoint";

    public Transform orginPoint;
    public Transform playerRole;
    public GameObject SliderBar;
    /// <summary>
    /// Fans needed per point of efficiency bonus; read from setting index 0.
    /// </summary>
    private int fansCut;
    /// <summary>
    /// Number of gift rolls for the current stream, 1 to 3.
    /// </summary>
    private int times;
    private int totalFansAdd;

    private NumberInfo currentCost;
    private float mi_value;

    private float nowFanUpValue;

    private List<RandomGift> quanList;
    private List<ZhiBoSuccessData> leiJiFansAdd;

    private bool isEnterBar;
    private bool isEnterSuccess;
    private float timer;
    /// <summary>
    /// Seconds the progress bar takes to fill.
    /// </summary>
    private float needTime = 5.5f;
    private List<OnLiveEntity> onLiveEntitiesList;
    private List<NpcNameEntity> npcNameEntitiesList;
    private int CurrentFansNumber
    {
        get { return PlayerPrefs.GetInt("CurrentFansNumber",0);}
        set { PlayerPrefs.SetInt("CurrentFansNumber",value); }
    }

    private int CurrentZhiBoTimes
    {
        get { return PlayerPrefs.GetInt("CurrentZhiBoTimes", 0); }
        set { PlayerPrefs.SetInt("CurrentZhiBoTimes",value); }
    }
    /// <summary>
    /// Stored as 0 or 1; ResetData clears it when a new day passes.
    /// </summary>
    private bool isGetTodayReward
    {
        get
        {
            if (PlayerPrefs.GetInt("isGetNewDay",0)==0)
            {
                return false;
            }
            else
            {
                return true;
            }
        }
        set
        { PlayerPrefs.SetInt("isGetNewDay",value ? 1 :0); }
    }

    void Awake()
    {
        Instance = this;
        EventManager.OnPassAtLastOneDay.AddEventHandler(ResetData);
    }

    private void Update()
    {
        // While isEnterBar is set, the bar fills over needTime. When it is full, the timer resets
        // and the flag clears, and the final wait in ZhiboAtor depends on that.
        if(isEnterBar)
        {
            timer+= Time.deltaTime;
            _Get<Image>(mImgZhiBoBar).fillAmount = timer / needTime;
            if (timer >= needTime)
            {
                timer = 0;
                isEnterBar = false;
            }
        }
    }

    void ResetData()
    {
        isGetTodayReward = false;
    }

    public override void ShowUI(bool showEffect = true)
    {
        BindUI();
        base.ShowUI(showEffect);
        // Registered on every show; HideUI removes it, so the two calls must stay paired.
        EventManager.OnMuscleAddValueChange.AddEventHandler(UpdateAddMuscleText);
        quanList = new List<RandomGift>();
        onLiveEntitiesList = OnLiveDBModel.Instance.GetList();
        npcNameEntitiesList = NpcNameDBModel.Instance.GetList();
        for (int i = 0; i < onLiveEntitiesList.Count; i++)
        {
            // Each gift gets its list index as ID and its Per value as weight.
            quanList.Add(new RandomGift(i,onLiveEntitiesList[i].Per));
        }
        var config = GameSetting.Instance.GetSettingInfo("ZhiBoPanel");
        fansCut = StringUtil.ToInt(config[0]);
        mi_value = StringUtil.ToFloat(config[2]);
        // Cost grows with each finished stream: base 1000 and mi_value 1.5 after 2 streams give
        // 1000 × 1.5² = 2250. It is recomputed only here, in ShowUI.
        currentCost = GameTool.GetNumberInfoByString(config[1])* Mathf.Pow(mi_value,CurrentZhiBoTimes); 
            
        UpdateUI();
    }

    public void UpdateUI()
    {
        _Get<Text>(mTextTarget).text = currentCost.showInfo;
        _Get<Text>(mTextFans).text = CurrentFansNumber.ToString();
        // One bonus point per fansCut fans, rounded: 130 fans with fansCut 100 gives 1.
        nowFanUpValue = Mathf.Round(CurrentFansNumber * (1.0f / fansCut));
        _Get<Text>(mTextTotalUpValue).text = nowFanUpValue.ToString();
        _Get<Text>(mTextCurrentSpeed).text = GlobalData.realAddMuscleValue.showInfo;
    }

    void UpdateAddMuscleText()
    {
        _Get<Text>(mTextCurrentSpeed).text = GlobalData.realAddMuscleValue.showInfo;
    }

    /// <summary>
    /// 发起直播
    /// </summary>
    void OnClickThis()
    {
        if (isGetTodayReward)
        {
            TipPanel.Instance.ShowUITip("今日已开播过，明日再来吧",TipType.MessageTip);
            return;
        }
        // The cost is only checked here; ZhiBoResultSet deducts it when the result is collected.
        if (GlobalData.N_MuscleCount >= currentCost)
        {
            CountFansGetNumber();
            StartCoroutine(ZhiboAtor());
        }
        else
        {
            TipPanel.Instance.ShowUITip(string.Format("肌肉值不足"), TipType.MessageTip);
        }
    }

    IEnumerator ZhiboAtor()
    {
        UITool.SetVisiable(_Get<GameObject>(mGOZhiBoImage).gameObject,true);
        // Resets the video multiplier so a previous stream's doubling does not carry over.
        fansBer = 1;
        // Moves the player role onto the mGOPlayer placeholder's parent, position and scale;
        // PutRolePlayerBack returns it to orginPoint.
        playerRole.SetParent(_Get<GameObject>(mGOPlayer).transform.parent);
        playerRole.transform.localPosition = _Get<GameObject>(mGOPlayer).transform.localPosition;
        playerRole.transform.localScale = _Get<GameObject>(mGOPlayer).transform.localScale;
        _Get<GameObject>(mGOZhiBoMask).SetActive(true);
        SliderBar.SetActive(false);
        isEnterBar = true;
        PlayerSpineConfig.Instance.ChangeToLittleAction();
        yield return new WaitForSeconds(1);
        PlayerSpineConfig.Instance.ChangeToPose();
        yield return new WaitForSeconds(1);
        // Each step pauses the bar, shows popup i and waits until isEnterSuccess clears and the
        // bar restarts. The popup's callback does this, or ShowSueecess does it at once when fewer
        // gifts were rolled.
        isEnterSuccess = true;
        isEnterBar = false;
        ShowSueecess(0);
        yield return new WaitUntil(() => isEnterSuccess==false);
        PlayerSpineConfig.Instance.ChangeToPose();
        yield return new WaitForSeconds(1);
        isEnterSuccess = true;
        isEnterBar = false;
        ShowSueecess(1);
        yield return new WaitUntil(() => isEnterSuccess == false);
        isEnterBar = true;
        yield return new WaitForSeconds(1);
        PlayerSpineConfig.Instance.ChangeToPose();
        isEnterSuccess = true;
        isEnterBar = false;
        ShowSueecess(2);
        yield return new WaitUntil(() => isEnterSuccess == false);
        yield return new WaitForSeconds(1);
        // Waits for Update to finish filling the bar before enabling the video button and showing
        // the result.
        yield return new WaitUntil(()=>isEnterBar==false);
        _Get<Button>(mBtnSeeVideo).interactable = true;
        ShowResultUI();
    }

    void ShowResultUI()
    {
        _Get<GameObject>(mGOZhiBoResult).SetActive(true);
        // Example: 130 gift fans, doubled by video to 260, with fansCut 100 shows 260 fans and x3.
        _Get<Text>(mTextResult).text = string.Format("粉丝增加{0}名\n健身效率x{1}",totalFansAdd*fansBer,Mathf.Round(totalFansAdd*fansBer * (1.0f / fansCut)));
        _Get<Text>(mTextTIp).text = string.Format("粉丝每增加{0}名，全体器械效率x2",fansCut);
    }
    void PutRolePlayerBack()
    {
        playerRole.SetParent(orginPoint.transform.parent);
        playerRole.transform.localPosition = orginPoint.transform.localPosition;
        playerRole.transform.localScale = orginPoint.transform.localScale;
        _Get<GameObject>(mGOZhiBoImage).SetActive(false);
        _Get<GameObject>(mGOZhiBoResult).SetActive(false);
        _Get<GameObject>(mGOZhiBoMask).SetActive(false);
        SliderBar.SetActive(true);
    }

    void CountFansGetNumber()
    {
        // Integer Random.Range excludes the upper bound, so 1 to 3 gifts are rolled.
        times= Random.Range(1, 4);
        leiJiFansAdd = new List<ZhiBoSuccessData>();
        totalFansAdd = 0;
        for (int i = 0; i < times; i++)
        {
            // Picks one weighted gift and uses its ID as the index into onLiveEntitiesList.
            int randomIndex=RandomHelper.GetRandomList(quanList,1)[0].ID;
            Debug.Log("选择了:"+randomIndex);
            int addValue = Random.Range(onLiveEntitiesList[randomIndex].minValue, onLiveEntitiesList[randomIndex].maxValue);
            leiJiFansAdd.Add(new ZhiBoSuccessData(){
                sprite = Resources.Load<Sprite>(logoPath+onLiveEntitiesList[randomIndex].Pic),
                addFans= addValue,
                fansName=npcNameEntitiesList[Random.Range(0,npcNameEntitiesList.Count)].name,
                itemName=onLiveEntitiesList[randomIndex].name,
            });
            totalFansAdd += addValue;
        }
    }

    void ZhiBoResultSet()
    {
        GlobalData.N_MuscleCount -= currentCost;
        // fansBer is 2 after a watched video, doubling both the fans and the efficiency bonus.
        CurrentFansNumber +=  totalFansAdd*fansBer;
        // Raises the next stream's cost the next time ShowUI prices it.
        CurrentZhiBoTimes++;
        isGetTodayReward = true;
        GlobalData.I_AddMuscleTotalUpValue +=Mathf.Round(totalFansAdd*fansBer * (1.0f / fansCut));
        UpdateUI();
        PutRolePlayerBack();
        CollectEffectPanel.Instance.ShowCollectEffect(_Get<Button>(mBtnShowUp).transform,_Get<Text>(mTextFans).transform,CollectEffectPanel.IconType.Fans,true);
    }

    void ShowSueecess(int i)
    {
        // With no roll at index i, clears the flags at once so the coroutine moves on without a
        // popup.
        if (i >= leiJiFansAdd.Count)
        {
            isEnterSuccess = false;
            isEnterBar = true;
            return;
        }
        SuccessfulPanel.Instance.ShowUI("粉丝增加" + leiJiFansAdd[i].addFans,
            "粉丝:" + npcNameEntitiesList[Random.Range(0, npcNameEntitiesList.Count)].name + "赠送了" +
            leiJiFansAdd[i].rewardCount + "个" + leiJiFansAdd[i].itemName,leiJiFansAdd[i].sprite,()=>
            {
                // Resumes ZhiboAtor and the bar once the popup calls back.
                isEnterSuccess = false;
                isEnterBar = true;
            });
    }
    
    void OnClickGetNow()
    {
        ZhiBoResultSet();
    }

    void OnClickGetVideo()
    {
        // Clearing first leaves this handler as the only one; in the editor it runs at once
        // without an ad.
        MonoSingleton<VideoAdController>.Instance.onRewardVideoComplete = null;
        MonoSingleton<VideoAdController>.Instance.onRewardVideoComplete += (() =>
        {
            fansBer = 2;
            _Get<Button>(mBtnSeeVideo).interactable = false;
            TipPanel.Instance.ShowUITip("粉丝数已翻倍",TipType.MessageTip);
            CollectEffectPanel.Instance.ShowCollectEffect(_Get<Button>(mBtnShowUp).transform,_Get<Text>(mTextResult).transform,CollectEffectPanel.IconType.Fans,true);
            ShowResultUI();
        });
        if (Application.isEditor)
        {
            MonoSingleton<VideoAdController>.Instance.onRewardVideoComplete?.Invoke();
            return;
        }
        MonoSingleton<VideoAdController>.Instance.ShowRewardAd();
    }

    public override void HideUI()
    {
        base.HideUI();
        EventManager.OnMuscleAddValueChange.RemoveEventHandler(UpdateAddMuscleText);
        // Returns the role and hides the stream views whenever the panel closes.
        PutRolePlayerBack();
    }

    private string logoPath = "Image/Logo/ZhiBo/";
    private int fansBer = 1;
}

/// <summary>
/// Weighted choice for one gift; ID is the row's index in onLiveEntitiesList.
/// </summary>
public class RandomGift : RandomObject
{
    public int ID { get; set; }

    public RandomGift(int ID,int Weight)
    {
        this.ID = ID;
        this.Weight = Weight;
    }
}

public struct ZhiBoSuccessData
{
    public Sprite sprite { get; set; }
    public int addFans { get; set; }
    public string fansName { get; set; }
    public string itemName { get; set; }

    /// <summary>
    /// Every read returns a new random count from 1 to 4.
    /// </summary>
    public int rewardCount
    { get
        {
            return Random.Range(1,5);
        }
    }
}
