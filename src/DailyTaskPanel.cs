/*
 * Lists up to four daily tasks as cloned DailyTaskUI rows, and shows the player's muscle and money
 * totals plus the all-tasks reward button. Start chooses which tasks are shown this session: it
 * first clears every task's IsShowQuest flag and then sets it on the chosen ones, and
 * DailyTaskManager uses that flag to filter progress and rewards. ShowUI refreshes each row and
 * the header whenever the panel opens. Money and muscle change events refresh the totals only
 * while the panel is visible.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DailyTaskPanel : UIBase
{
    public static DailyTaskPanel Instance{ get; set; }

    public List<DailyTaskUI> itemInfos;

    private readonly string mGOContent = "mGOContent";
    private readonly string mTextSeeVideo = "mTextSeeVideo";
    private readonly string mGOItem = "mGOItem";
    private readonly string mGOParent = "mGOParent";
    private readonly string mTextHealth = "mTextHealth";
    /// <summary>
    /// This is public so DailyTaskUI can find the money label as the target of its collect effect.
    /// </summary>
    public readonly string mTextMoney = "mTextMoney";
    private readonly string mBtnReward = "mBtnReward";
    private readonly string mTextAllRewardLabel = "mTextAllRewardLabel";

    private void Awake()
    {
        Instance = this;
        BindUI();
        EventManager.OnMoneyValueChange.AddEventHandler(UpdateCountInfo);
        EventManager.OnMuscleValueChange.AddEventHandler(UpdateCountInfo);
    }

    private void Start()
    {
        // The template row is hidden; each row is an instantiated copy placed under the parent
        // object.
        _Get<GameObject>(mGOItem).SetActive(false);

        //先在面板上显示前几个未领取奖励的任务
        int countTemp = 0;
        int num = 4;
        foreach (var item in DailyTaskManager.Instance.dailyTaskInfoDic.Values)
        {
            // Clearing every flag means tasks shown earlier stop gaining progress unless they are
            // picked again below.
            item.IsShowQuest = false;
        }

        // With four or fewer unlocked instruments, the first unclaimed tasks in dictionary order
        // are shown.
        if (InstrumentManager.Instance.unLockCount <= 4)
        {
            foreach (var item in DailyTaskManager.Instance.dailyTaskInfoDic.Values)
            {
                if (item.IsGetReward == false)
                {
                    //任务奖励没有被领取，则显示
                    GameObject go = Instantiate(this._Get<GameObject>(mGOItem), _Get<GameObject>(mGOParent).transform);

                    item.IsShowQuest = true;

                    go.SetActive(true);
                    go.name = item.name;

                    go.GetComponent<DailyTaskUI>().InitInfo(item);
                    itemInfos.Add(go.GetComponent<DailyTaskUI>());

                    countTemp += 1;
                    if (countTemp >= num)
                    {
                        // Returning ends Start as soon as four rows exist.
                        return;
                    }
                }
            }

        }
        else
        {
            //乐器解锁超过4个
            List<DailyTaskData> randomList = new List<DailyTaskData>(DailyTaskManager.Instance.dailyTaskInfoDic.Values);
            // Tasks are drawn at random without repeats; the loop ends when four rows are made or
            // the pool is empty.
            for (int i = 0; i < num && randomList.Count > 0; i++)
            {
                DailyTaskData item = randomList[UnityEngine.Random.Range(0, randomList.Count)];
                randomList.Remove(item);

                if (item.IsGetReward == false)
                {
                    item.IsShowQuest = true;
                    //任务奖励没有被领取，则显示
                    GameObject go = Instantiate(this._Get<GameObject>(mGOItem), _Get<GameObject>(mGOParent).transform);
                    go.SetActive(true);
                    go.name = item.name;

                    go.GetComponent<DailyTaskUI>().InitInfo(item);
                    itemInfos.Add(go.GetComponent<DailyTaskUI>());
                }
                else
                {
                    //奖励被领取过了，跳过
                    i--;
                    continue;
                }
            }
        }
    }

    private void CreateNewTaskList(int[] ids)
    {
        foreach (var item in DailyTaskManager.Instance.dailyTaskInfoDic.Values)
        {
        }
    }


    public override void ShowUI(bool showEffect = true)
    {
        base.ShowUI(showEffect);
        for (int i = 0; i < itemInfos.Count; i++)
        {
            itemInfos[i].UpdateUI();
        }

        this.UpdateUI();
        this.UpdateCountInfo();
    }

    public void UpdateUI()
    {
        _Get<Text>(mTextSeeVideo).text = "立即获得" + DailyTaskManager.Instance.rewardHour + "小时爆发肌肉值和"
             + DailyTaskManager.Instance.bigRewardMoneyCount + "钞票";

        _Get<Text>(mTextAllRewardLabel).text = DailyTaskManager.Instance.IsGetTodayBigReward == true ? "今日已领取" : "领取奖励";
        // The button is enabled only when CheckFinishAll passes, so it stays off after today's
        // claim.
        _Get<Button>(mBtnReward).interactable = DailyTaskManager.Instance.CheckFinishAll();
    }
    public void UpdateCountInfo()
    {
        // Value changes are ignored while the panel is hidden; ShowUI calls this to catch up.
        if (this.isThisUIShow == true)
        {
            _Get<Text>(mTextHealth).text = GlobalData.N_MuscleCount.showInfo;
            _Get<Text>(mTextMoney).text = GlobalData.I_MoneyCount.ToString();
        }
    }

    private void OnClickClose()
    {
        HideUI();
    }

    private void OnClickGetAllReward()
    {
        DailyTaskManager.Instance.DailyTaskGetBigReward();
    }
}
