/*
 * Runs the daily fan-mail reward flow. Awake clones one EmailInfo card per item from a template
 * and gives each card three consecutive fan-mail entries. Opening a reward needs a rewarded ad,
 * which the editor skips; the code then applies a random card and slot and shows the result. The
 * daily open count is stored in PlayerPrefs and capped at three. It drives the indicator images
 * and the red-point flag, and the day-passed event resets it to zero.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class EmailPanel : UIBase
{
    public List<FanMailEntity> fanMailEntitiesList;
    public List<EmailInfo> emailInfosList;
    public Image[] items;
    private readonly string mGOMask = "mGOMask";

    private readonly string mGOContent = "mGOContent";

    private readonly string mBtnOpen = "mBtnOpen";

    private readonly string mGOItem = "mGOItem";

    private readonly string mGOParent = "mGOParent";


    public string imgPath = "Image/Logo/Email/";

    public static EmailPanel Instance
    {
        get;
        set;
    }

    /// <summary>
    /// The count is stored in PlayerPrefs, so it survives restarts until ResertOneDay clears it.
    /// </summary>
    public int TodayUpTime
    {
        get
        {
            return PlayerPrefs.GetInt("Mail_ToDayUpTimes", 0);
        }
        set
        {
            PlayerPrefs.SetInt("Mail_ToDayUpTimes", value);
        }
    }

    public bool isShowRedPoint
    {
        get
        {
            if (TodayUpTime >= 3)
            {
                return false;
            }
            return true;
        }
    }

    private void Awake()
    {
        BindUI();
        // Instance is set before the cards are built because each card's UpdateUI reads imgPath
        // through Instance.
        Instance = this;

        EventManager.OnPassAtLastOneDay.AddEventHandler(ResertOneDay);
        // The template stays hidden, and only its activated clones are shown.
        this._Get<GameObject>(mGOItem).gameObject.SetActive(false);
        emailInfosList = new List<EmailInfo>();
        fanMailEntitiesList = FanMailDBModel.Instance.GetList();
        var instrumentEntities = InstrumentDBModel.Instance.GetList();
        int index = 0;
        for (int i = 0; i < instrumentEntities.Count; i++)
        {
            var newObj = Object.Instantiate(this._Get<GameObject>(mGOItem), this._Get<GameObject>(mGOParent).transform);
            
            newObj.gameObject.SetActive(true);
            var emailInfo = newObj.GetComponent<EmailInfo>();
            FanMailData fanMailData = new FanMailData();
            // index grows by 2 per pass, so i + index is always 3 × i: item 0 takes entries 0–2,
            // item 1 takes 3–5 and item 2 takes 6–8. The fan-mail table therefore needs at least
            // three entries per item.
            fanMailData.fanMailEntitiesList.Add(fanMailEntitiesList[i + index]);
            fanMailData.fanMailEntitiesList.Add(fanMailEntitiesList[i + index + 1]);
            fanMailData.fanMailEntitiesList.Add(fanMailEntitiesList[i + index + 2]);
            emailInfo.OnInitUI(fanMailData);
            emailInfo.SetNameLabel(instrumentEntities[i].name);
            emailInfosList.Add(emailInfo);
            index += 2;
        }
        InitData();
    }

    void InitData()
    {
        UpdateUI();
    }

    private void UpdateUI()
    {
        for (int i = 0; i < items.Length; i++)
        {
            items[i].color = Color.gray;
        }
        // Lights the first min(count, 3) indicators; for example, a count of 2 turns items[0] and
        // items[1] white and leaves the rest gray.
        int index = TodayUpTime >= 3 ? 3 : TodayUpTime;
        for (int i = 0; i < index; i++)
        {
            items[i].color = Color.white;
        }
    }


    void OnClickOpen()
    {
        if(TodayUpTime >= 3)
        {
            TipPanel.Instance.ShowUITip("今日已达上限，明日再来吧", TipType.MessageTip);
        }
        else
        {
            // Clearing the callback first means only this PackOpen handler runs when the ad
            // completes, not one left over from an earlier click.
            VideoAdController.Instance.onRewardVideoComplete = null;
            VideoAdController.Instance.onRewardVideoComplete = () =>
            {
                PackOpen();
            };
            if (Application.isEditor)
            {
                VideoAdController.Instance.onRewardVideoComplete();
            }
            else
            {
                VideoAdController.Instance.ShowRewardAd();
            }
        }
        
    }

    public void PackOpen()
    {
        TodayUpTime++;
        // On the third open of the day StatePanel.HideEmail is called.
        if (TodayUpTime == 3)
        {
            StatePanel.Instance.HideEmail();
        }

        UpdateUI();
        var reward = CreateRandomReward();
        var info = reward.buffType == 1 ? $"效率x{reward.upValue}倍" : $"等级提升+{reward.upValue}";
        SuccessfulPanel.Instance.ShowUI(reward.name, info, Resources.Load<Sprite>(imgPath + reward.icon));
    }

    public FanMailEntity CreateRandomReward()
    {
        // Unity's integer Range excludes the upper bound, so the slot is 0, 1 or 2 and the card is
        // any index in emailInfosList.
        int randomIndex = UnityEngine.Random.Range(0, emailInfosList.Count);
        int randomRewardInedx = UnityEngine.Random.Range(0, 3);
        emailInfosList[randomIndex].UpRandomReward(randomRewardInedx);

        return emailInfosList[randomIndex].fanMailData.fanMailEntitiesList[randomRewardInedx];
    }

    void ResertOneDay()
    {
        TodayUpTime = 0;
        UpdateUI();
    }
}
