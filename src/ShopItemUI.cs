/*
 * Shows one shop outfit entry and handles taps on it. InitData fills the static text and
 * subscribes UpdateUI to EventManager.OnUpdateShopItemUI, so every entry refreshes when any entry
 * broadcasts. Tapping a finished entry claims it and unlocks each clothes id in data.item. Tapping
 * a claimed entry wears any listed piece not yet worn, and the video button adds one ad view when
 * the rewarded ad completes.
 */
using System;
using UnityEngine;
using UnityEngine.UI;


public class ShopItemUI : UIBaseChild
{
    private readonly string _mTextName = "_mTextName";
    private readonly string _mImgSprite = "_mImgSprite";
    private readonly string _mImgBar = "_mImgBar";
    private readonly string _mTextProcess = "_mTextProcess";
    private readonly string _mTextDes = "_mTextDes";
    private readonly string _mTextInfo = "_mTextInfo";
    private readonly string _mGOBar = "_mGOBar";
    private readonly string _mTextLabel = "_mTextLabel";
    private readonly string _mBtnVideo = "_mBtnVideo";

    private ShopInfo data;
    private ShopItemQuestType shopItemQuestType;
    public bool IsAllWear
    {
        get
        {
            bool isAllWear = true;

            // data.item is a '|'-separated id list such as "3|7|12", and each part must parse as
            // an int. When ClothesManager.Instance is missing, every check is skipped and the
            // result stays true.
            string[] strList = data.item.Split('|');
            for (int i = 0; i < strList.Length; i++)
            {
                if (ClothesManager.Instance
                    && !ClothesManager.Instance.GetClothesData(int.Parse(strList[i])).IsWear)
                {
                    isAllWear = false;
                    break;
                }
            }
            return isAllWear;
        }
    }

    public void InitData(ShopInfo data)
    {
        BindUI();
        this.data = data;
        shopItemQuestType = (ShopItemQuestType)data.costType;
        this._Get<Text>(_mTextName).text = data.name;
        this._Get<Text>(_mTextDes).text = data.des;
        this._Get<Image>(_mImgSprite).sprite = Resources.Load<Sprite>(ShopPanel.Instance.imagePath + data.image);
        string labelInfo = "";
        switch (shopItemQuestType)
        {
            case ShopItemQuestType.SeeAD:
                // {0} receives costValue, e.g. a cost of 5 puts 5 into the sentence.
                labelInfo = "观看广告{0}次即可解锁";
                break;
            case ShopItemQuestType.CostMoney:
                labelInfo = "花费钞票{0}即可解锁";
                break;
            case ShopItemQuestType.LoginDay:
                labelInfo = "再登录{0}天即可解锁";
                break;
        }
        this._Get<Text>(_mTextInfo).text = string.Format(labelInfo, data.costValue);

        // Each call adds another subscription, so calling InitData twice registers UpdateUI twice.
        EventManager.OnUpdateShopItemUI.AddEventHandler(UpdateUI);
    }

    public void UpdateUI()
    {
        // Money entries hide the bar and show the price. Other kinds show progress as
        // current/cost, e.g. 2 ads of 5 gives "2/5" and a fill of 0.4.
        if (shopItemQuestType == ShopItemQuestType.CostMoney)
        {
            this._Get<GameObject>(_mGOBar).SetActive(false);
            this._Get<Text>(_mTextLabel).text = data.costValue + "钞票";
        }
        else
        {
            if (shopItemQuestType == ShopItemQuestType.SeeAD)
            {
                this._Get<Button>(_mBtnVideo).gameObject.SetActive(!data.IsFinish && !data.IsGetReward);
            }
            this._Get<Text>(_mTextProcess).text = data.CurrentProcess + "/" + data.costValue;
            this._Get<Image>(_mImgBar).fillAmount = data.CurrentProcess * (1.0f / data.costValue);
            this._Get<GameObject>(_mGOBar).SetActive(true);
            this._Get<Text>(_mTextLabel).text = "解锁";

        }

        // A claimed entry replaces the label with its wear state, whatever its kind.
        if (data.IsGetReward)
        {
            this._Get<Text>(_mTextLabel).text = IsAllWear ? "已穿戴" : "可穿戴";
        }
    }

    private void OnClickThisItem()
    {
        // Wears every listed piece not yet worn, then broadcasts so other entries' labels can
        // change.
        if (data.IsGetReward)
        {
            string[] strList = data.item.Split('|');
            for (int i = 0; i < strList.Length; i++)
            {
                if (!ClothesManager.Instance.GetClothesData(int.Parse(strList[i])).IsWear)
                {
                    ClothesManager.Instance.WearThisClothes(ClothesManager.Instance.GetClothesData(int.Parse(strList[i])));
                }
            }
            UpdateUI();
            EventManager.OnUpdateShopItemUI.BroadCastEvent();
            return;
        }
        if (data.IsFinish)
        {
            // Setting this first deducts costValue for money entries before the pieces unlock.
            data.IsGetReward = true;
            UpdateUI();

            SuccessfulPanel.Instance.ShowUI("获得套装", data.name, _Get<Image>(_mImgSprite).sprite, null);

            string[] strList = data.item.Split('|');
            for (int i = 0; i < strList.Length; i++)
            {
                // A failed unlock is only logged, and the claim stays recorded.
                if (!ClothesManager.Instance.UnLockClothes(ClothesManager.Instance.GetClothesData(int.Parse(strList[i])), false))
                {
                    Debug.Log("解锁失败了??");
                }
            }
            EventManager.OnClothesStateChange.BroadCastEvent();
        }
        else
        {
            TipPanel.Instance.ShowUITip("未满足条件", TipType.MessageTip);
        }
    }

    public void OnClickVideo()
    {
        // Replacing the callback means only the entry tapped last gets the ad reward.
        MonoSingleton<VideoAdController>.Instance.onRewardVideoComplete = null;
        MonoSingleton<VideoAdController>.Instance.onRewardVideoComplete = () =>
        {
            data.SeeAdTimes++;
            UpdateUI();
            TipPanel.Instance.ShowUITip("成功，视频次数+1",TipType.MessageTip);
        };
        // In the editor the callback runs at once, without showing an ad.
        if (Application.isEditor)
        {
            MonoSingleton<VideoAdController>.Instance.onRewardVideoComplete?.Invoke();
            return;
        }
        MonoSingleton<VideoAdController>.Instance.ShowRewardAd();
    }
}
