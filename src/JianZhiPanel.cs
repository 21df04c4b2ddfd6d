/*
 * Part-time job panel. Each ShowUI picks a random JianZhiEntity, fills three labels from it and
 * rolls a salary between its Reward1 and Reward2. Watching a reward video adds that salary to
 * I_MoneyCount. A success panel then plays a money collect effect and hides this panel on confirm.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class JianZhiPanel : UIBase
{
    private readonly string mGOMask = "mGOMask";
    private readonly string mGOContent = "mGOContent";

    private readonly string mTextLabel1 = "mTextLabel1";
    private readonly string mTextLabel2 = "mTextLabel2";
    private readonly string mTextLabel3 = "mTextLabel3";
    private readonly string mTextLabel4 = "mTextLabel4";

    JianZhiEntity data;
    int reward;
    List<JianZhiEntity> jianZhiEntitiesList;

    public static JianZhiPanel Instance { get; set; }

    private void Awake()
    {
        Instance = this;
        BindUI();

        jianZhiEntitiesList = JianZhiDBModel.Instance.GetList();
    }

    public override void ShowUI(bool showEffect = true)
    {
        base.ShowUI(showEffect);
        UpdateUI();
    }

    private void UpdateUI()
    {
        // Random.Range(0, Count) gives a valid index; with an empty list the lookup throws.
        int rd = Random.Range(0, jianZhiEntitiesList.Count);
        data = jianZhiEntitiesList[rd];
        _Get<Text>(mTextLabel1).text = data.Label1;
        _Get<Text>(mTextLabel2).text = data.Label2;
        _Get<Text>(mTextLabel3).text = data.Label3;
        // The integer overload is used, so Reward2 itself is never rolled.
        reward = Random.Range(data.Reward1, data.Reward2);
        _Get<Text>(mTextLabel4).text = "薪水"+ reward;
    }

    private void OnClickSeeVideo()
    {
        // Clearing and then assigning replaces any callback left by another panel, so only this
        // reward is paid.
        MonoSingleton<VideoAdController>.Instance.onRewardVideoComplete = null;
        MonoSingleton<VideoAdController>.Instance.onRewardVideoComplete = () =>
        {

            // The reward field is read when the video completes, so the amount paid is the salary
            // shown at that moment.
            GlobalData.I_MoneyCount += reward;

            System.Action changeMuscle = () => {
                CollectEffectPanel.Instance.ShowCollectEffect(SuccessfulPanel.Instance._Get<Button>(SuccessfulPanel.Instance.mBtnConfirm).transform, StatePanel.Instance._Get<Text>(StatePanel.Instance.mTextMoney).transform, CollectEffectPanel.IconType.Money);
                HideUI();
            };
            SuccessfulPanel.Instance.ShowUI("获得钞票",
               "+" + reward,
               SuccessfulPanel.Instance.moneySprite,
              changeMuscle);
        };
        // In the editor the callback runs at once, without showing an ad.
        if (Application.isEditor)
        {
            MonoSingleton<VideoAdController>.Instance.onRewardVideoComplete?.Invoke();
        }
        else
        {
            MonoSingleton<VideoAdController>.Instance.ShowRewardAd();
        }
    }
}
