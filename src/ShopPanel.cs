using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ShopPanel : UIBase
{
    private readonly string mGOMask = "mGOMask";
    private readonly string mGOContent = "mGOContent";

    private readonly string mGOParent = "mGOParent";
    private readonly string mGOItem = "mGOItem";

    private readonly string mTextMoney = "mTextMoney";
    private readonly string mTextSeeAD = "mTextSeeAD";
    private readonly string mTextRewardMoney = "mTextRewardMoney";
    private readonly string mTextTitle = "mTextTitle";

    public string imagePath = "Image/Shop/";

    public static ShopPanel Instance { get; set; }
    private List<ShopItemUI> shopItemUIsList;

    private Dictionary<int,ShopInfo> shopInfoDic = new Dictionary<int, ShopInfo>();

    private int[] seeADTimes = new int[] { 5, 10, 20 };
    private string[] names = new string[] { "新手见面礼", "老手超值礼", "特惠礼包" };
    private int[] rewardCount = new int[] { 200, 500, 1200 };

    private int seeShopVideoTimes = 0;

    /// <summary>
    /// 视频计数
    /// </summary>
    private int countSeeVideoTimes = 0;
    

    private int m_nowIndex = 0;
    private int currentNumber;
    private int NowIndex
    {
        get { return m_nowIndex; }
        set
        {
            m_nowIndex = value;
            if (m_nowIndex >= seeADTimes.Length)
            {
                m_nowIndex = seeADTimes.Length - 1;
            }
            PlayerPrefs.SetInt("SeeVideo_nowIndex",value);
        }
    }

    public int SeeShopVideoTimes
    {
        get
        {
            return PlayerPrefs.GetInt("SeeShopVideoTimes", 0);
        }
        set
        {
            PlayerPrefs.SetInt("SeeShopVideoTimes", value);
            EventManager.OnUpdateShopItemUI.BroadCastEvent();
        }
    }

    private void Awake()
    {
        BindUI();

        Instance = this;
        _Get<GameObject>(mGOItem).SetActive(false);

        List < ShopEntity > shopEntityList = ShopDBModel.Instance.GetList();

        shopItemUIsList = new List<ShopItemUI>();
        for (int i = 0; i < shopEntityList.Count; i++)
        {
            ShopInfo temp = new ShopInfo();
            temp.ID = shopEntityList[i].ID;
            temp.name = shopEntityList[i].name;
            temp.des = shopEntityList[i].des;
            temp.item = shopEntityList[i].item;
            temp.image = shopEntityList[i].image;
            temp.costType = shopEntityList[i].costType;
            temp.costValue = shopEntityList[i].costValue;
            shopInfoDic.Add(shopEntityList[i].ID, temp); 

            ShopItemUI shopItemUI = Instantiate(_Get<GameObject>(mGOItem), _Get<GameObject>(mGOParent).transform).GetComponent<ShopItemUI>();
            shopItemUI.gameObject.SetActive(true);
            shopItemUI.InitData(temp);
            shopItemUIsList.Add(shopItemUI);
        }

        EventManager.OnMoneyValueChange.AddEventHandler(UpdateCountInfo);


        var configs = GameSetting.Instance.GetSettingInfo(this.name);
        seeADTimes = Array.ConvertAll(configs[0].Split('|'), s => int.Parse(s));
        names = configs[1].Split('|');
        rewardCount = Array.ConvertAll(configs[2].Split('|'), s => int.Parse(s));

        countSeeVideoTimes = PlayerPrefs.GetInt("countSeeVideoTimes",0);

        NowIndex = PlayerPrefs.GetInt("SeeVideo_nowIndex",0);

        _Get<Text>(mTextRewardMoney).text = rewardCount[NowIndex] + "钞票";
        _Get<Text>(mTextTitle).text = names[NowIndex];
        _Get<Text>(mTextSeeAD).text = "观看广告" + countSeeVideoTimes + "/" + seeADTimes[NowIndex];
    }

    public override void ShowUI(bool showEffect = true)
    {
        base.ShowUI(showEffect);

        UpdateCountInfo();
        for (int i = 0; i < shopItemUIsList.Count; i++)
        {
            shopItemUIsList[i].UpdateUI();
        }
    }

    private void OnClickSeeAD()
    {
        MonoSingleton<VideoAdController>.Instance.onRewardVideoComplete = null;

        MonoSingleton<VideoAdController>.Instance.onRewardVideoComplete = () =>
        {
            countSeeVideoTimes++;
            
            if(countSeeVideoTimes >= seeADTimes[NowIndex])
            {
                countSeeVideoTimes = 0;
                SeeShopVideoTimes++;
                GlobalData.I_MoneyCount += rewardCount[NowIndex];
                Action action = () =>
                {
                    CollectEffectPanel.Instance.ShowCollectEffect(SuccessfulPanel.Instance._Get<Button>(SuccessfulPanel.Instance.mBtnConfirm).transform, _Get<Text>(mTextMoney).transform, CollectEffectPanel.IconType.Money);
                };
                SuccessfulPanel.Instance.ShowUI("获得钞票", "+" + rewardCount[NowIndex], SuccessfulPanel.Instance.moneySprite, action);

                NowIndex++;
                _Get<Text>(mTextTitle).text = names[NowIndex];
                _Get<Text>(mTextRewardMoney).text = rewardCount[NowIndex] + "钞票";
            }
            else
            {
                TipPanel.Instance.ShowUITip("观看视频次数:" + countSeeVideoTimes + "/" + seeADTimes[NowIndex]);
            }
            _Get<Text>(mTextSeeAD).text = "观看广告" + countSeeVideoTimes + "/" + seeADTimes[NowIndex];

            PlayerPrefs.SetInt("countSeeVideoTimes", countSeeVideoTimes);
        };

        if (Application.isEditor)
        {
            MonoSingleton<VideoAdController>.Instance.onRewardVideoComplete?.Invoke();
            return;
        }
        MonoSingleton<VideoAdController>.Instance.ShowRewardAd();
    }

    public void UpdateCountInfo()
    {
        if (isThisUIShow)
        {
            _Get<Text>(mTextMoney).text = GlobalData.I_MoneyCount.ToString();
        }
    }
}
