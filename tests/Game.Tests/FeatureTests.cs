// The popups and daily features, through the player.
using System;
using System.IO;
using System.Linq;
using Xunit;

/// <summary>
/// Every test drives the player through a PlayerRun script, one command per line. After and Text
/// read back what the nth run of a command printed, and Prefs reads the saved PlayerPrefs.json once
/// the process has ended. A later Play on the same PlayerRun replaces Out and Err, so checks after
/// it see only that run. The data folder and its saved prefs carry over between the two runs.
/// </summary>
public class FeatureTests
{
    /// <summary>
    /// Formats a moment before now with DateTime.ToString, the same culture format used for the
    /// date strings other tests write into saved prefs. For example, Past(TimeSpan.FromMinutes(90))
    /// is ninety minutes ago.
    /// </summary>
    static string Past(TimeSpan ago) => (DateTime.Now - ago).ToString();

    [Fact]
    public void DailyTasksCountClaimGoToAndPayTheBigRewardOnceAllAreClaimed()
    {
        // Choosing the right arm, left arm and chest and clicking mBtnCilck leads into the game.
        // The run then expects the first daily task to be complete at 1/1 with the red point
        // showing "!". Claiming it must pay 50 money and clear the red point, and the go-to button
        // on the dumbbell task must open the instrument panel at the dumbbell row.
        var run = PlayerRun.Game("wait 2\nclick MusclePanel/右臂\nclick MusclePanel/左臂\nclick MusclePanel/胸肌\nclick MusclePanel/mBtnCilck\nshow MainUI/mBtnDailyTask\n" +
            "click mBtnDailyTask\nshow DailyTaskPanel/升级肌肉\nclick 升级肌肉/_mBtnClick\nshow TipPanel\nshow DailyTaskPanel/升级肌肉\nshow MainUI/mBtnDailyTask\n" +
            "click 强化哑铃/_mBtnGoTo\nshow StatePanel/mGOContent/InstrumentPanel/哑铃/_mTextName\nquit\n");
        Assert.Equal("!", run.Text("show MainUI/mBtnDailyTask", "mGODailyTaskRedPoint"));
        Assert.Equal("进度:1/1次", run.Text("show DailyTaskPanel/升级肌肉", "_mTextInfo2"));
        // The button's printed path ends in its click handler's name, so matching
        // "_mBtnClick.OnClickGetReward" finds the button and also pins which handler it carries.
        Assert.Equal("领取", run.Text("show DailyTaskPanel/升级肌肉", "_mBtnClick.OnClickGetReward"));
        Assert.Equal("获得钞票+50", run.Text("show TipPanel", "mTextTip"));
        Assert.Equal("已完成", run.Text("show DailyTaskPanel/升级肌肉", "_mTextFinish", 2));
        // Text returns null when no printed path ends in the given name, so null means the second
        // show printed no red point.
        Assert.Null(run.Text("show MainUI/mBtnDailyTask", "mGODailyTaskRedPoint", 2));
        Assert.Equal("哑铃", run.Text("show StatePanel/mGOContent/InstrumentPanel/哑铃/_mTextName", "_mTextName"));
        // The save starts with no money, so the one claim of 50 is the whole balance.
        Assert.Equal(50, (int)run.Prefs["i_MoneyCount"]);

        // The saved level-up counts make all four tasks complete at start. The first mBtnReward
        // click comes before any claim and must print that the button is not interactable. After
        // the four claims the same button pays the big reward as two popups, +1.2a muscle and +100
        // money, and reopening the panel shows it as claimed today.
        var all = PlayerRun.Game("wait 2\nclick mBtnDailyTask\nclick DailyTaskPanel/mBtnReward\nclick 升级肌肉/_mBtnClick\nclick 强化哑铃/_mBtnClick\nclick 强化杠铃/_mBtnClick\n" +
            "click 强化跑步机/_mBtnClick\nclick DailyTaskPanel/mBtnReward\nshow SuccessfulPanel\nclick SuccessfulPanel/mBtnConfirm\nshow SuccessfulPanel\n" +
            "click DailyTaskPanel/mBtnClose\nclick mBtnDailyTask\nshow DailyTaskPanel/mBtnReward\nquit\n",
            "\"升级肌肉1_CurrentLevelUpTimes\":1,\"强化哑铃2_CurrentLevelUpTimes\":3,\"强化杠铃3_CurrentLevelUpTimes\":3,\"强化跑步机4_CurrentLevelUpTimes\":2");
        Assert.Equal(new[] { "click: mBtnReward:OnClickGetAllReward is not interactable" }, all.After("click DailyTaskPanel/mBtnReward"));
        Assert.Equal("+1.2a肌肉值", all.Text("show SuccessfulPanel", "mTextTip"));
        Assert.Equal("+100钞票", all.Text("show SuccessfulPanel", "mTextTip", 2));
        Assert.Equal("今日已领取", all.Text("show DailyTaskPanel/mBtnReward", "mTextAllRewardLabel"));
        // 400 is the balance after the four task claims plus the big reward's 100.
        Assert.Equal(400, (int)all.Prefs["i_MoneyCount"]);

        // Past four unlocked instruments the rows are drawn at random: each unclaimed task once.
        var five = new PlayerRun("\"IS_SHOW_TUTORIAL\":1,\"Version\":1,\"i_MuscleLevel\":6,\"强化哑铃2_isGetReward\":1");
        // Copies each shipped .data table into this run's data folder, so the appends below extend
        // full tables rather than creating new one-line files.
        foreach (string table in Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "StreamingAssets"), "*.data"))
            File.Copy(table, Path.Combine(five.Data, Path.GetFileName(table)));
        // Adds a fifth instrument row, tab-separated like the shipped rows, so more than four
        // instruments exist at the saved muscle level 6.
        File.AppendAllText(Path.Combine(five.Data, "Instrument.data"), "5\t壶铃\t锻炼核心\t1.35\t0\teqicon05\t300\t20a\n");
        // Appends three fan-mail rows with ids 13 to 15 to the copied table.
        File.AppendAllText(Path.Combine(five.Data, "FanMail.data"), "13\t阿强\tfan13\t1\t2\t5\n14\t阿秀\tfan14\t2\t1\t5\n15\t阿杰\tfan15\t1\t1\t5\n");
        five.Play("wait 2\nclick mBtnDailyTask\nshow DailyTaskPanel/mGOParent\nquit\n");
        // Ordinal sorting makes the check independent of the random row order. The dumbbell task
        // is missing because its saved isGetReward is 1, which leaves the three unclaimed tasks,
        // each once.
        Assert.Equal(new[] { "升级肌肉", "强化杠铃", "强化跑步机" },
            five.After("show DailyTaskPanel/mGOParent").Where(l => l.Contains("/_mTextInfo1: ")).Select(l => l.Substring(l.IndexOf(": ") + 2)).OrderBy(n => n, StringComparer.Ordinal));
    }

    [Fact]
    public void SizeGoalsPayMoneyAtEachTierAndGoToTheMuscleTab()
    {
        // After the same start, the right arm stands at 33 cm against a 33 cm goal, so the target
        // red point shows. Claiming pays 50 and raises the goal one step to 36 cm. The go-to
        // button on the right-leg row must close TargetPanel, whose show then prints nothing, and
        // leave the muscle panel at level 1.
        var run = PlayerRun.Game("wait 2\nclick MusclePanel/右臂\nclick MusclePanel/左臂\nclick MusclePanel/胸肌\nclick MusclePanel/mBtnCilck\nshow MainUI/mBtnTarget\n" +
            "click mBtnTarget\nshow TargetPanel/UP_RIGHT_HAND\nclick UP_RIGHT_HAND/_mBtnClick\nshow TipPanel\nshow TargetPanel/UP_RIGHT_HAND\nshow TargetPanel/mTextMoney\n" +
            "click UP_RIGHT_LEG/_mBtnGoTo\nshow TargetPanel\nshow MusclePanel/mTextLevel\nquit\n");
        Assert.Equal("!", run.Text("show MainUI/mBtnTarget", "mGORedPoint_TargetSize"));
        Assert.Equal("当前33cm  目标33cm", run.Text("show TargetPanel/UP_RIGHT_HAND", "_mTextInfo2"));
        Assert.Equal("获得钞票+50", run.Text("show TipPanel", "mTextTip"));
        Assert.Equal("当前33cm  目标36cm", run.Text("show TargetPanel/UP_RIGHT_HAND", "_mTextInfo2", 2));
        Assert.Equal("前往", run.Text("show TargetPanel/UP_RIGHT_HAND", "_mBtnGoTo.OnClickGoTo", 2));
        // The panel's money text shows the one claim of 50 on an empty balance.
        Assert.Equal("50", run.Text("show TargetPanel/mTextMoney", "mTextMoney"));
        Assert.Empty(run.After("show TargetPanel"));
        Assert.Equal("肌肉等级Lv.1", run.Text("show MusclePanel/mTextLevel", "mTextLevel"));
        // One claim leaves the right arm's saved size tier at 2.
        Assert.Equal(2, (int)run.Prefs["右臂围度_CM_Level"]);
    }

    [Fact]
    public void ShopSetsUnlockByMoneyAndAdsAndTheAdLadderPays()
    {
        // Five presses of the shop's ad button. After them the popup must show +200 and the ad
        // counter must read 0/10 again.
        string ads = string.Concat(Enumerable.Repeat("click ShopPanel/mBtnSeeAD\n", 5));
        // With 1000 money and the T-shirt set already unlocked, the script buys set #2 for money
        // and clicks it again to wear it. It then tries set #1, which needs ads, and gets the
        // unmet-condition tip; three videos on set #1 bring it to 3/3.
        var run = PlayerRun.Game("wait 2\nclick mBtnShop\nclick mGOItem(Clone)#2/_mBtnItem\nshow SuccessfulPanel\nclick SuccessfulPanel/mBtnConfirm\n" +
            "click mGOItem(Clone)#2/_mBtnItem\nshow ShopPanel/mGOItem(Clone)#2\nclick mGOItem(Clone)#1/_mBtnItem\nshow TipPanel\n" +
            "click mGOItem(Clone)#1/_mBtnVideo\nclick mGOItem(Clone)#1/_mBtnVideo\nclick mGOItem(Clone)#1/_mBtnVideo\nshow ShopPanel/mGOItem(Clone)#1\n" +
            ads + "show SuccessfulPanel\nshow ShopPanel/mGOContent/mText\nquit\n", "\"i_MoneyCount\":1000,\"T恤_IsUnLock\":1,\"Instrument_1_BuffValue\":1.2");
        Assert.Equal("土豪套装", run.Text("show SuccessfulPanel", "mTextTip"));
        Assert.Equal("已穿戴", run.Text("show ShopPanel/mGOItem(Clone)#2", "_mTextLabel"));
        // Once set #2 is worn, its row prints no video button.
        Assert.Null(run.Text("show ShopPanel/mGOItem(Clone)#2", "_mBtnVideo.OnClickVideo"));
        Assert.Equal("未满足条件", run.Text("show TipPanel", "mTextTip"));
        Assert.Equal("3/3", run.Text("show ShopPanel/mGOItem(Clone)#1", "_mTextProcess"));
        Assert.Equal("+200", run.Text("show SuccessfulPanel", "mTextTip", 2));
        Assert.Equal("200", run.Text("show ShopPanel/mGOContent/mText", "mTextMoney"));
        Assert.Equal("观看广告0/10", run.Text("show ShopPanel/mGOContent/mText", "mTextSeeAD"));
        // Wearing set #2 saves its body clothing name under shenti_yifu.
        Assert.Equal("dress_body02", (string)run.Prefs["shenti_yifu"]);
        Assert.Equal(1, (int)run.Prefs["墨镜_IsUnLock"]);
        // The saved instrument buff stays at 1.2 through the purchases, compared to three decimal
        // places.
        Assert.Equal(1.2f, (float)run.Prefs["Instrument_1_BuffValue"], 3);
        // Standard error must also contain the unlock-failure message written during this script.
        Assert.Contains("解锁失败了??", run.Err);
    }

    [Fact]
    public void FanMailOpensThreeRewardsADayByAd()
    {
        // Opens fan mail three times, confirming each popup, then tries a fourth time. The fourth
        // try may only show the daily-limit tip, so the second SuccessfulPanel show prints
        // nothing.
        var run = PlayerRun.Game("wait 2\nclick mBtnEmail\nclick EmailPanel/mBtnOpen\nshow SuccessfulPanel\nclick SuccessfulPanel/mBtnConfirm\nshow EmailPanel/mGOParent\n" +
            "click EmailPanel/mBtnOpen\nclick SuccessfulPanel/mBtnConfirm\nclick EmailPanel/mBtnOpen\nclick SuccessfulPanel/mBtnConfirm\nshow SuccessfulPanel\n" +
            "click EmailPanel/mBtnOpen\nshow TipPanel\nquit\n");
        // The card is drawn at random, so the name on the first reward popup is what identifies
        // the opened card.
        string name = run.Text("show SuccessfulPanel", "mTextName");
        var card = run.After("show EmailPanel/mGOParent");
        // Single needs exactly one name line to match. Cutting at "/_mTextName" leaves the card's
        // path, which then finds that card's own up-times text.
        string slot = card.Single(l => l.Contains("/_mTextName") && l.EndsWith(": " + name));
        slot = slot.Substring(0, slot.IndexOf("/_mTextName"));
        Assert.Contains(card, l => l.StartsWith(slot + "/_mTextUpTimes") && l.EndsWith(": 1"));
        // At that show, eleven cards still print "???" as their text.
        Assert.Equal(11, card.Count(l => l.EndsWith(": ???")));
        Assert.Equal("今日已达上限，明日再来吧", run.Text("show TipPanel", "mTextTip"));
        Assert.Empty(run.After("show SuccessfulPanel", 2));
        Assert.Equal(3, (int)run.Prefs["Mail_ToDayUpTimes"]);
        // Splitting on the ad message gives one more piece than there are matches, so three ad
        // shows leave four pieces.
        Assert.Equal(3, run.Err.Split("展示广告 id:").Length - 1);
    }

    [Fact]
    public void ALiveStreamCostsMuscleBringsFansDoublesByAdAndRunsOnceADay()
    {
        // The first start fails for lack of muscle and shows the tip; BtnAddMuscle then adds
        // enough for the second start to run. Each 2.5-second wait lets a fan popup appear before
        // it is confirmed. The 8-second wait lets the stream end before the result is read,
        // doubled by the video button and collected.
        var run = PlayerRun.Game("wait 2\nclick mBtnZhiBo\nclick ZhiBoPanel/mBtnShowUp\nshow TipPanel\nclick BtnAddMuscle\nclick ZhiBoPanel/mBtnShowUp\nwait 2.5\n" +
            "show SuccessfulPanel\nclick SuccessfulPanel/mBtnConfirm\nwait 2.5\nclick SuccessfulPanel/mBtnConfirm\nwait 2.5\nclick SuccessfulPanel/mBtnConfirm\nwait 8\n" +
            "show ZhiBoPanel/mTextResult\nclick ZhiBoPanel/mBtnSeeVideo\nshow ZhiBoPanel/mTextResult\nclick ZhiBoPanel/mBtnGetNow\nshow ZhiBoPanel\nshow StatePanel/Top\n" +
            "click ZhiBoPanel/mBtnShowUp\nshow TipPanel\nquit\n", "\"s_AddMuscleCount\":\"1\",\"CurrentFansNumber\":100,\"addMuscleTotalUpValue\":5.0");
        Assert.Equal("肌肉值不足", run.Text("show TipPanel", "mTextTip"));
        Assert.StartsWith("粉丝增加", run.Text("show SuccessfulPanel", "mTextName"));
        // The result begins with four characters before the count and ends the count at "名".
        // Substring(4) of the part before it is therefore the fan gain: "粉丝增加15名..." gives 15.
        int fans = int.Parse(run.Text("show ZhiBoPanel/mTextResult", "mTextResult").Split('名')[0].Substring(4));
        // The doubled text uses fans*2 and an efficiency of fans*2/20 rounded half to even. With
        // 15 fans that is 30 fans and 30/20 = 1.5, rounded to x2. The "\\n" is a printed backslash
        // and n, not a line break.
        Assert.Equal("粉丝增加" + fans * 2 + "名\\n健身效率x" + Math.Round(fans * 2 / 20f, MidpointRounding.ToEven), run.Text("show ZhiBoPanel/mTextResult", "mTextResult", 2));
        // The saved fan count started at 100, so the panel shows the doubled gain plus 100.
        Assert.Equal((fans * 2 + 100).ToString(), run.Text("show ZhiBoPanel", "mTextFans"));
        Assert.Equal("920", run.Text("show StatePanel/Top", "mTextMuscleValue"));
        // The stream panel's total gain must match the added-muscle value on the state bar.
        Assert.Equal(run.Text("show ZhiBoPanel", "mTextTotalUpValue"), run.Text("show StatePanel/Top", "mTextAddMuscleValue"));
        // A second start on the same day gets the once-a-day tip.
        Assert.Equal("今日已开播过，明日再来吧", run.Text("show TipPanel", "mTextTip", 2));
    }

    [Fact]
    public void APartTimeJobPaysItsSalaryAfterAnAd()
    {
        var run = PlayerRun.Game("wait 2\nclick mBtnJianZhi\nshow JianZhiPanel\nclick JianZhiPanel/mBtnSeeVideo\nshow SuccessfulPanel\nclick SuccessfulPanel/mBtnConfirm\n" +
            "show JianZhiPanel\nshow StatePanel/Top/mTextMoney\nquit\n");
        // Two characters come before the amount in the job label, so Substring(2) leaves the
        // salary that the popup and the money text must match.
        string salary = run.Text("show JianZhiPanel", "mTextLabel4").Substring(2);
        Assert.Equal("+" + salary, run.Text("show SuccessfulPanel", "mTextTip"));
        // After the reward is confirmed, the job panel is gone and its show prints nothing.
        Assert.Empty(run.After("show JianZhiPanel", 2));
        // Money started unset, so the balance equals one salary.
        Assert.Equal(salary, run.Text("show StatePanel/Top/mTextMoney", "mTextMoney"));
    }

    [Fact]
    public void GymAssistantsSellMuscleAndLevelUpWhenEnoughPlacesAreUnlocked()
    {
        // With 300 money and one unlocked scene, hiring the private assistant asks to spend 50 for
        // an hour of muscle and pays +2.4a. The instrument upgrade is then confirmed once. A
        // second upgrade fails because too few scenes are unlocked, and the coach fails for lack
        // of money.
        var run = PlayerRun.Game("wait 2\nshow MainUI/mBtnSport\nclick mBtnSport\nclick 私人助理/_mBtnLevelUp\nshow ConfirmPanel\nclick ConfirmPanel/mBtnConfirm\n" +
            "show SuccessfulPanel\nclick SuccessfulPanel/mBtnConfirm\nclick 器械升级/_mBtnLevelUp\nclick ConfirmPanel/mBtnConfirm\nshow SportManPanel/器械升级\n" +
            "click 器械升级/_mBtnLevelUp\nshow TipPanel\nclick 健身教练/_mBtnLevelUp\nshow TipPanel\nshow SportManPanel/mGOHand\nquit\n",
            "\"i_MoneyCount\":300,\"i_UnLockScreenNumber\":1,\"哑铃_Level\":1,\"s_AddMuscleCount\":\"1\"");
        Assert.Equal("!", run.Text("show MainUI/mBtnSport", "mGORedPoint_SportMan"));
        Assert.Equal("是否花费50钞票\\n获得1小时肌肉值", run.Text("show ConfirmPanel", "mTextInfo"));
        Assert.Equal("+2.4a", run.Text("show SuccessfulPanel", "mTextTip"));
        Assert.Equal("全体器械等级+2", run.Text("show SportManPanel/器械升级", "_mTextInfo"));
        Assert.Equal("解锁场景数量不够", run.Text("show TipPanel", "mTextTip"));
        Assert.Equal("钞票不够哦,兼职可赚取钞票", run.Text("show TipPanel", "mTextTip", 2));
        // When shown, the guiding hand prints as "☞".
        Assert.Equal("☞", run.Text("show SportManPanel/mGOHand", "mGOHand"));
        // The confirmed upgrade takes the saved dumbbell level from 1 to 2.
        Assert.Equal(2, (int)run.Prefs["哑铃_Level"]);
        // 300 less what the assistant and the upgrade cost leaves 50.
        Assert.Equal(50, (int)run.Prefs["i_MoneyCount"]);
    }

    [Fact]
    public void AutoClickRunsTwentyMinutesWithDoubleIncomeAndSurvivesARestart()
    {
        // Opening auto-click for free grants 20 minutes, shown as 00:20:00, and doubles the income
        // on the state bar. After two more seconds, muscle must be above 130.
        var run = PlayerRun.Game("wait 2\nclick mBtnAutoClick\nclick AutoClickPanel/mBtnOpen\nshow TipPanel\nwait 2\nshow StatePanel/Top\nquit\n",
            "\"s_AddMuscleCount\":\"1\"");
        Assert.Equal("获得20分钟自动点击", run.Text("show TipPanel", "mTextTip"));
        Assert.Equal("00:20:00", run.Text("show StatePanel/Top", "mTextAutoTime"));
        Assert.Equal("2", run.Text("show StatePanel/Top", "mTextAddMuscleValue"));
        Assert.Equal("x2", run.Text("show StatePanel/Top", "mTextAllUpMuscleValue"));
        Assert.True(int.Parse(run.Text("show StatePanel/Top", "mTextMuscleValue")) > 130);
        Assert.Contains("展示广告 id:", run.Err);
        // 20 minutes is 1200 seconds. The run goes on a few seconds after opening, so the saved
        // remainder must fall between 1195 and 1199.
        int left = (int)run.Prefs["AutoClick_residueTime"];
        Assert.InRange(left, 1195, 1199);

        // After the restart the state bar still shows x2 from the saved remainder. The free open
        // is clicked three times, and the third click, after a 1.1-second wait, must be refused as
        // not interactable.
        run.Play("wait 3\nshow StatePanel/Top\nclick mBtnAutoClick\nclick AutoClickPanel/mBtnOpen\nclick mBtnAutoClick\nclick AutoClickPanel/mBtnOpen\nclick mBtnAutoClick\n" +
            "wait 1.1\nclick AutoClickPanel/mBtnOpen\nquit\n");
        Assert.Equal("x2", run.Text("show StatePanel/Top", "mTextAllUpMuscleValue"));
        Assert.Equal(new[] { "click: mBtnOpen:OnClickOpenForFree is not interactable" }, run.After("click AutoClickPanel/mBtnOpen", 3));
    }

    [Fact]
    public void OfflineEarningsAreOfferedAfterFifteenMinutesAndDoubledByAd()
    {
        // A saved offline time ninety minutes ago leads to an offer of 1.2a muscle. The video
        // button doubles it to 2.4a, and the state bar then reads 2.5a.
        var run = PlayerRun.Game("wait 4\nshow OffLinePanel\nclick OffLinePanel/mBtnGetVideo\nshow TipPanel\nshow StatePanel/Top\nquit\n",
            "\"OffLineTime\":\"" + Past(TimeSpan.FromMinutes(90)) + "\"");
        Assert.Equal("+1.2a肌肉值", run.Text("show OffLinePanel", "mTextAddValue"));
        Assert.Equal("成功领取2.4a肌肉值", run.Text("show TipPanel", "mTextTip"));
        Assert.Equal("2.5a", run.Text("show StatePanel/Top", "mTextMuscleValue"));

        // Ten minutes away is below the fifteen minutes in the test name, so no offline panel
        // prints.
        var shortly = PlayerRun.Game("wait 4\nshow OffLinePanel\nquit\n", "\"OffLineTime\":\"" + Past(TimeSpan.FromMinutes(10)) + "\"");
        Assert.Empty(shortly.After("show OffLinePanel"));
    }

    [Fact]
    public void ANewDayResetsTheDailyStateCountsLoginDaysAndPaysTheFitnessFund()
    {
        // Saving yesterday's midnight as the day boundary means a day has passed when the player
        // starts.
        string midnight = DateTime.Today.AddDays(-1).ToString();
        // The save holds the previous day's counters. After the start, the fund of 70 is paid, and
        // the login-day shop set reads 2/2 with the first login three days back. One fan mail also
        // opens again.
        var run = PlayerRun.Game("wait 3\nclick mBtnPig\nshow MuscleNextDayPanel\nclick MuscleNextDayPanel/mBtnGetNow\nshow SuccessfulPanel\nclick SuccessfulPanel/mBtnConfirm\n" +
            "click mBtnShop\nshow ShopPanel/mGOItem(Clone)#3\nclick mBtnEmail\nclick EmailPanel/mBtnOpen\nshow SuccessfulPanel\nquit\n",
            "\"IS_SET_FIRST_Day\":\"" + midnight + "\",\"FirstLoginDate\":\"" + Past(TimeSpan.FromDays(3)) + "\",\"jileiMoneyCount\":70,\"Mail_ToDayUpTimes\":3," +
            "\"isGetNewDay\":1,\"升级肌肉1_isGetReward\":1,\"NowRewardIndex\":4,\"TodayShowVideoLevelUpTimes\":10");
        Assert.Contains("检测到已经经过了一天时间", run.Err);
        Assert.Equal("请您领取健身基金", run.Text("show MuscleNextDayPanel", "mTextState"));
        Assert.Equal("健身基金累计:70钞票", run.Text("show MuscleNextDayPanel", "mTextAddValue"));
        Assert.Equal("+70", run.Text("show SuccessfulPanel", "mTextTip"));
        Assert.Equal("2/2", run.Text("show ShopPanel/mGOItem(Clone)#3", "_mTextProcess"));
        Assert.NotNull(run.Text("show SuccessfulPanel", "mTextName", 2));
        var prefs = run.Prefs;
        // Money was unset, so its 70 is the fund alone, and the saved fund drops to 0.
        Assert.Equal(70, (int)prefs["i_MoneyCount"]);
        Assert.Equal(0, (int)prefs["jileiMoneyCount"]);
        // The mail count resets from 3 and then rises to 1 with the one open.
        Assert.Equal(1, (int)prefs["Mail_ToDayUpTimes"]);
        Assert.Equal(0, (int)prefs["isGetNewDay"]);
        Assert.Equal(0, (int)prefs["升级肌肉1_isGetReward"]);
        Assert.Equal(0, (int)prefs["NowRewardIndex"]);
        Assert.Equal(0, (int)prefs["TodayShowVideoLevelUpTimes"]);
        // The boundary moves to tomorrow's midnight, in the same ToString format.
        Assert.Equal(DateTime.Today.AddDays(1).ToString(), (string)prefs["IS_SET_FIRST_Day"]);
    }

    [Fact]
    public void WithinADayTheRefreshSlotsPassAndTheFundWaitsForTomorrow()
    {
        // A boundary of tomorrow means no day has passed. LastHour and lastNeedHour of 0 make the
        // player report a passed refresh slot, and the fund of 70 stays saved for tomorrow.
        var run = PlayerRun.Game("wait 3\nclick mBtnPig\nshow MuscleNextDayPanel\nclick MuscleNextDayPanel/mBtnGetNow\nshow TipPanel\nquit\n",
            "\"IS_SET_FIRST_Day\":\"" + DateTime.Today.AddDays(1) + "\",\"FirstLoginDate\":\"" + DateTime.Now + "\",\"LastHour\":0,\"lastNeedHour\":0,\"jileiMoneyCount\":70");
        Assert.Contains("经过了一个刷新时段", run.Err);
        Assert.Equal("明日登录可领取健身基金，无需看广告", run.Text("show MuscleNextDayPanel", "mTextState"));
        Assert.Equal("明日登录可领取健身基金", run.Text("show TipPanel", "mTextTip"));
        Assert.Equal(70, (int)run.Prefs["jileiMoneyCount"]);
    }

    [Fact]
    public void SettingsSwitchMusicAndSoundOffAndKeepThemAcrossStarts()
    {
        // Each button flips its own saved flag, so one click each sets both to 1.
        var run = PlayerRun.Game("wait 2\nclick mBtnSetting\nclick SettingPanel/mBtnBG\nclick SettingPanel/mBtnMusic\nquit\n");
        Assert.Equal(1, (int)run.Prefs["isCloseBG"]);
        Assert.Equal(1, (int)run.Prefs["isCloseMusicEffect"]);
        // The second run clicks only the background-music button, which flips it back to 0; the
        // sound-effect flag keeps its saved 1.
        run.Play("wait 2\nclick mBtnSetting\nclick SettingPanel/mBtnBG\nquit\n");
        Assert.Equal(0, (int)run.Prefs["isCloseBG"]);
        Assert.Equal(1, (int)run.Prefs["isCloseMusicEffect"]);
    }
}
