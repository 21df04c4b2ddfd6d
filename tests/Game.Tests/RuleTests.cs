// The rules the game rests on, and the error paths of its tables and texts.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Most of these tests call game classes inside this process and set static state such as
/// PlayerPrefs and GlobalData directly. The assembly turns off parallel tests, so these writes
/// never overlap. Some tests wrap the work in InProcess to run frames on fresh data folders.
/// </summary>
public class RuleTests
{
    /// <summary>
    /// Parses a display text such as "1.5a" into a NumberInfo.
    /// </summary>
    static NumberInfo N(string value) => GameTool.GetNumberInfoByString(value);

    [Fact]
    public void NumbersAddSubtractAndMultiplyWithUnitsAndCompareByUnitFirst()
    {
        // The worked sums: 999 + 2 = 1001 shows as 1a, 1.5a + 500 = 2000 shows as 2a, 600 × 2 =
        // 1200 shows as 1.2a, and 12.34 × 3 = 37.02 shows as 37.
        Assert.Equal("1a", (N("999") + N("2")).showInfo);
        Assert.Equal("2a", (N("1.5a") + N("500")).showInfo);
        Assert.Equal("5c", (N("5c") + N("1")).showInfo);
        Assert.Equal("1.5a", (N("2a") - N("500")).showInfo);
        Assert.Equal("1.2a", (N("600") * 2).showInfo);
        Assert.Equal("37", (N("12.34") * 3).showInfo);
        // Comparisons look at the unit first, so 1b is at least 900a even though 900 is larger
        // than 1.
        Assert.True(N("1b") >= N("900a"));
        Assert.False(N("900a") >= N("1b"));
        Assert.True(N("4a") <= N("5a"));
        Assert.False(N("1b") >= 2f);
        NumberInfo cleared = N("5c");
        // After Clear the value adds like zero: cleared + 3 shows 3, and 3 is at least cleared.
        cleared.Clear();
        Assert.Equal("3", (cleared + N("3")).showInfo);
        Assert.True(N("3") >= cleared);
    }

    [Fact]
    public void NumberTextsParseIntoMantissaAndUnit()
    {
        NumberInfo n = N("125a");
        // showNumber holds the mantissa, unit the letter and showInfo the display text.
        Assert.Equal((125f, "a", 0, "125a"), (n.showNumber, n.unit, n.numberFirst, n.showInfo));
        Assert.Equal("1.5a", N("1500").showInfo);
        // Empty text gives a mantissa of 0, and null gives numberFirst -1.
        Assert.Equal((0f, -1), (N("").showNumber, N(null).numberFirst));
        // 1234567 shows as 1.23b with two decimals.
        Assert.Equal("1.23b", GameTool.GetNumberInfoByNumber(1234567).showInfo);
        // AutoCopy carries the entity's values into the data object; dressType 2 comes out as
        // DressClothesType.Pants.
        ClothesData copy = GameTool.AutoCopy<ClothesEntity, ClothesData>(new ClothesEntity { ID = 3, name = "背心", dressType = 2, buffValue = 0.5f });
        Assert.Equal((3, "背心", DressClothesType.Pants, 0.5f), (copy.ID, copy.name, copy.ClothesType, copy.buffValue));
    }

    [Fact]
    public void EventsAddRemoveSubscribeAndBroadcast()
    {
        var one = new FEvent<int>();
        int sum = 0;
        Action<int> add = v => sum += v;
        // Broadcasting with no handler does nothing and must not fail.
        one.BroadCastEvent(1);
        one.AddEventHandler(add);
        // The same handler added twice runs twice, so broadcasting 2 gives 4. Removing it once
        // leaves one copy, so broadcasting 1 then gives 5.
        one.AddEventHandler(add);
        one.BroadCastEvent(2);
        Assert.Equal(4, sum);
        one.RemoveEventHandler(add);
        one.BroadCastEvent(1);
        Assert.Equal(5, sum);
        // Subscribe returns a release handle. Broadcasting 1 runs the 10×v handler and the
        // remaining add, 10 + 1, for 16.
        IRelease release = one.Subscribe(v => sum += 10 * v);
        one.BroadCastEvent(1);
        Assert.Equal(16, sum);
        release.Release();
        // Releasing twice is harmless, and afterwards only add runs, for 17.
        release.Release();
        one.BroadCastEvent(1);
        Assert.Equal(17, sum);

        var three = new FEvent<DailyTaskType, int, int>();
        string seen = "";
        three.AddEventHandler((type, id, times) => seen += type + ":" + id + ":" + times);
        three.BroadCastEvent(DailyTaskType.Up_Instrument, 2, 5);
        Assert.Equal("Up_Instrument:2:5", seen);
        var none = new FEvent();
        none.BroadCastEvent();
    }

    [Fact]
    public void TimeToolCountsFromTheSetTime()
    {
        // TimeTool counts from the settable nowTime rather than the clock, so every expected date
        // is fixed.
        TimeTool.nowTime = new DateTime(2026, 3, 5, 15, 30, 0);
        Assert.Equal(new DateTime(2026, 3, 6), TimeTool.GetTomorrowBegin());
        Assert.Equal(new DateTime(2026, 3, 7, 15, 30, 0), TimeTool.GetAddDayTime(2));
        Assert.Equal(new DateTime(2026, 3, 5, 16, 30, 0), TimeTool.GetAddHourTime());
        // 47 hours count as one whole day.
        Assert.Equal(1, TimeTool.GetLeadTimeDay(TimeTool.nowTime.AddHours(47), TimeTool.nowTime));
        // The second time is one minute plus 30 seconds after nowTime, so the lead is -90 seconds.
        Assert.Equal(-90, TimeTool.GetLeadTimeSecond(TimeTool.nowTime, TimeTool.GetAddMinutesTime().AddSeconds(30)));
        // 150 seconds ahead counts as 2 whole minutes.
        Assert.Equal(2, TimeTool.GetLeadTimeMinute(TimeTool.GetAddSecondsTime(150), TimeTool.nowTime));
    }

    [Fact]
    public void DailyTaskProgressCountsOnlyWhileShownCapsAndEndsWhenClaimed()
    {
        var task = new DailyTaskData { ID = 1, name = "规则任务", needUpTimes = 3 };
        // The saved count key is the task's name, its ID and "_CurrentLevelUpTimes".
        PlayerPrefs.SetInt("规则任务1_CurrentLevelUpTimes", 2);
        // Progress reads 0 until the task is shown, and the saved 2 after that.
        Assert.Equal(0, task.CurrentProcess);
        task.IsShowQuest = true;
        Assert.Equal(2, task.CurrentProcess);
        Assert.False(task.IsFinish);
        // Setting 5 caps at needUpTimes 3 and completes the task; once the reward is claimed it no
        // longer counts as finished.
        task.CurrentProcess = 5;
        Assert.Equal(3, task.CurrentProcess);
        Assert.True(task.IsFinish);
        task.IsGetReward = true;
        Assert.False(task.IsFinish);
    }

    [Fact]
    public void ShopSetsUnlockByAdsMoneyOrLoginDaysAndChargeMoneyOnce()
    {
        var ads = new ShopInfo { ID = 1, name = "规则广告", costType = 0, costValue = 3 };
        // With costType 0, progress counts ads capped at costValue, so 5 ads show 3.
        ads.SeeAdTimes = 5;
        Assert.Equal(3, ads.CurrentProcess);
        Assert.True(ads.IsFinish);
        var money = new ShopInfo { ID = 2, name = "规则钞票", costType = 1, costValue = 100 };
        // With costType 1, progress is the money balance.
        GlobalData.I_MoneyCount = 60;
        Assert.Equal(60, money.CurrentProcess);
        GlobalData.I_MoneyCount = 150;
        Assert.True(money.IsFinish);
        money.IsGetReward = true;
        // Only one claim charges: 150 - 100 = 50, and the repeated claim takes nothing more.
        money.IsGetReward = true;
        Assert.Equal(50, GlobalData.I_MoneyCount);
        Assert.False(money.IsFinish);
        // With costType 2, progress compares login days, and 1 day falls short of 2.
        GlobalData.passLoginDayFromFirst = 1;
        Assert.False(new ShopInfo { ID = 3, name = "规则登录", costType = 2, costValue = 2 }.IsFinish);
        // A costType outside those three gives progress -1.
        Assert.Equal(-1, new ShopInfo { ID = 4, name = "规则其他", costType = 5, costValue = 2 }.CurrentProcess);
    }

    [Fact]
    public void BodySizeGrowsByEqualStepsUpToItsMaximumAndResetsToTheStart()
    {
        using (new InProcess())
        {
            var go = new GameObject("Config");
            // The object stays inactive while its fields are set, so the component wakes on
            // SetActive(true) with the skeleton already in place.
            go.SetActive(false);
            var config = go.AddComponent<PlayerSpineConfig>();
            config.mSkeletonAnimation = new GameObject("Role").AddComponent<Spine.Unity.SkeletonGraphic>();
            config.mSkeletonAnimation.Skeleton = new Spine.Skeleton(new string[0], new string[0]);
            go.SetActive(true);
            // From 30 to 45 cm the step is 3 cm, so five ups reach 45 and the seven ups stay
            // capped there.
            var size = new BodySizeCmShowData("规则部位", 30, 45);
            Assert.Equal(3f, size.EachUpSize);
            for (int i = 0; i < 7; i++) size.UpSize();
            Assert.Equal(45f, size.CurrentCMShowValue);
            size.ResetData();
            Assert.Equal(30f, size.CurrentCMShowValue);
            Assert.Equal(5f, PlayerPrefs.GetFloat("规则部位_BodySize_CM"));
        }
    }

    [Fact]
    public void InstrumentGainGrowsWithBuffAndLevelAndCostWithDiscountAndPower()
    {
        var data = new InstrumentData { ID = 9, name = "规则器械", power = 1.15f, orginAddMuscleValue = N("10"), orginCostMuscle = N("1a"), savePathBuff = "规则_buff", savePathCost = "规则_cost" };
        data.CostLessValue = 0.5f;
        data.BuffValue = 2;
        // Buff 2 doubles the base gain of 10 to 20, and the 0.5 discount halves the 1a cost to
        // 0.5a.
        Assert.Equal(("20", "0.5a"), (data.equipintadd.showInfo, data.costMuscle.showInfo));
        data.Level = 2;
        data.UpdateInfo();
        // At level 2 the gain is 40, and the cost is 0.5a × 1.15² = 0.66125a, shown as 0.661a.
        Assert.Equal(("40", "0.661a"), (data.equipintadd.showInfo, data.costMuscle.showInfo));
        // The buff is saved under savePathBuff, and the level under the name plus "_Level".
        Assert.Equal((2f, 2), (PlayerPrefs.GetFloat("规则_buff"), PlayerPrefs.GetInt("规则器械_Level")));
    }

    [Fact]
    public void SizeGoalTiersAdvanceWithEachClaimAndStopAtTheLastOne()
    {
        // Saved at tier 4 with size 5.0, the right arm shows 45 cm against a 42 cm goal. One claim
        // raises the goal to 45, and a second claim finishes the row with no go-to button. The two
        // claims leave tier 5 and 100 money.
        var run = PlayerRun.Game("wait 2\nclick mBtnTarget\nshow TargetPanel/UP_RIGHT_HAND\nclick UP_RIGHT_HAND/_mBtnClick\nshow TargetPanel/UP_RIGHT_HAND\n" +
            "click UP_RIGHT_HAND/_mBtnClick\nshow TargetPanel/UP_RIGHT_HAND\nquit\n",
            "\"右臂围度_CM_Level\":4,\"UP_RIGHT_HAND_CurrentBodySize_CM\":5.0");
        Assert.Equal("当前45cm  目标42cm", run.Text("show TargetPanel/UP_RIGHT_HAND", "_mTextInfo2"));
        Assert.Equal("当前45cm  目标45cm", run.Text("show TargetPanel/UP_RIGHT_HAND", "_mTextInfo2", 2));
        Assert.Null(run.Text("show TargetPanel/UP_RIGHT_HAND", "_mTextFinish", 2));
        Assert.Equal("已完成", run.Text("show TargetPanel/UP_RIGHT_HAND", "_mTextFinish", 3));
        Assert.Null(run.Text("show TargetPanel/UP_RIGHT_HAND", "_mBtnGoTo.OnClickGoTo", 3));
        Assert.Equal(5, (int)run.Prefs["右臂围度_CM_Level"]);
        Assert.Equal(100, (int)run.Prefs["i_MoneyCount"]);
    }

    [Fact]
    public void TheTapGaugeShowsTheSavedTapsWhenTheGameStarts()
    {
        using (var scene = new InProcess())
        {
            // The saved tap value of 75 must show as a half-filled gauge.
            GlobalData.I_CurrentClickMuscleStateValue = 75;
            var go = new GameObject("RolePanel");
            // The children are added while the object is inactive, so RolePanel finds mGOShowPoint
            // and mImgFill when it is activated.
            go.SetActive(false);
            new GameObject("mGOShowPoint").transform.SetParent(go.transform);
            var fill = new GameObject("mImgFill").AddComponent<Image>();
            fill.transform.SetParent(go.transform);
            go.AddComponent<RolePanel>().playerRole = new GameObject("PlayerRole");
            go.SetActive(true);
            // Runs frames for 0.02 seconds so the panel can set the fill before it is read.
            scene.Run(0.02f);
            Assert.Equal(0.5f, fill.fillAmount);
        }
    }

    [Fact]
    public void AnUnverifiedAdRewardPaysNothingAndTellsThePlayer()
    {
        using (new InProcess())
        {
            var tips = new GameObject("TipPanel");
            tips.SetActive(false);
            var tip = new GameObject("mTextTip").AddComponent<Text>();
            tip.transform.SetParent(tips.transform);
            tips.AddComponent<TipPanel>();
            tips.SetActive(true);
            int paid = 0;
            MonoSingleton<VideoAdController>.Instance.onRewardVideoComplete = () => paid++;
            // A reward result with verify false must not call the completion callback, and must
            // show the tip instead.
            new ChuangShanJiaRewardAdInteractionListener(MonoSingleton<VideoAdController>.Instance, new AdInfo()).OnRewardVerify(false, 0, "reward");
            Assert.Equal(0, paid);
            Assert.Equal("未达到广告奖励目的", tip.text);
        }
    }

    [Fact]
    public void CopyFileSkipsAMissingTableAndTextsFallBackToTheirIds()
    {
        using (var scene = new InProcess())
        {
            // Only Setting.data exists in streaming. CopyFile copies it to the data folder and
            // logs 15 missing-file errors for the tables that are absent.
            File.WriteAllText(Path.Combine(scene.Streaming, "Setting.data"), "ID\tTypeName\n");
            new GameObject("Excel").AddComponent<ExcelLoad>().CopyFile();
            Assert.True(File.Exists(Path.Combine(scene.Data, "Setting.data")));
            Assert.Equal(15, scene.Log.Split('\n').Count(l => l.StartsWith("Error: Excel文件不存在:")));

            // An unknown language id comes back as the id itself.
            Assert.Equal("NO_SUCH_ID", Language.GetLanguage("NO_SUCH_ID"));
            var plain = new GameObject("Plain");
            plain.SetActive(false);
            plain.AddComponent<Text>().text = "keep";
            // With no languageID the text stays as it was; with an unknown id, the text is
            // replaced by the id.
            plain.AddComponent<TextLanguage>();
            var unknown = new GameObject("Unknown");
            unknown.SetActive(false);
            unknown.AddComponent<Text>().text = "keep";
            unknown.AddComponent<TextLanguage>().languageID = "NO_SUCH_ID";
            plain.SetActive(true);
            unknown.SetActive(true);
            Assert.Equal(("keep", "NO_SUCH_ID"), (plain.GetComponent<Text>().text, unknown.GetComponent<Text>().text));
        }
    }
}
