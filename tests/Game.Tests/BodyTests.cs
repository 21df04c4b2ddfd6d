// The body, the HUD and the tab panels, through the player.
using System.Linq;
using Xunit;

/// <summary>
/// Each test hands PlayerRun.Game a script of player commands, one per line, and optionally saved
/// values written as JSON members without braces. It then reads what the show commands displayed,
/// what a command printed and the saved prefs. Where a command repeats, the trailing number picks
/// which occurrence is read, and a missing number means the first.
/// </summary>
public class BodyTests
{
    [Fact]
    public void TappingTheBodyAddsMuscleAndTheHundredAndFiftiethTapStartsTheBurst()
    {
        // One tap comes before the first read, so these 149 bring the count to 150 before the
        // second read of the top bar.
        string taps = string.Concat(Enumerable.Repeat("click mBtnBody\n", 149));
        var run = PlayerRun.Game("wait 2\nclick mBtnBody\nshow TipPanel\nshow StatePanel/Top\n" + taps +
            "show StatePanel/Top\nclick mBtnBody\nshow TipPanel\nshow StatePanel/Top\nwait 6\nshow RolePanel\nquit\n", "\"i_MuscleLevel\":10");
        // At muscle level 10 a single tap is worth 11 muscle.
        Assert.Equal("+11", run.Text("show TipPanel", "mTextClickTip"));
        Assert.Equal("111", run.Text("show StatePanel/Top", "mTextMuscleValue"));
        Assert.Equal("1.68a", run.Text("show StatePanel/Top", "mTextMuscleValue", 2));
        // The tap after the 150th is worth 14 instead of 11, while the total only moves from 1.68a
        // to 1.69a.
        Assert.Equal("+14", run.Text("show TipPanel", "mTextClickTip", 2));
        Assert.Equal("1.69a", run.Text("show StatePanel/Top", "mTextMuscleValue", 3));
        // Six seconds later the role panel still reports the burst, the log names the hard
        // animation with x1.2, and the saved tap counter is back at 0.
        Assert.Equal("爆发中", run.Text("show RolePanel", "mGOBigEffect"));
        Assert.Contains("animation hard x1.2", run.Err);
        Assert.Equal(0, (int)run.Prefs["i_CurrentClickMuscleStateValue"]);
    }

    [Fact]
    public void TheHudShowsIncomeThatAddsUpAndTheTabsSwitchPanels()
    {
        // The 哑铃 is levelled once so the HUD has income to show. The tabs are then switched and
        // the hide button is tapped three times, the last after half a second.
        var run = PlayerRun.Game("wait 2\nclick mToggleInstrument\nclick 哑铃/_mBtnLevelUp.\nshow StatePanel/Top\nwait 3\nshow StatePanel/Top\n" +
            "click mToggleWork\nshow StatePanel/mGOContent\nclick mTogglePlace\nshow StatePanel/mGOContent\nclick mBtnClickHide\nclick mBtnClickHide\nwait 0.5\nclick mBtnClickHide\n");
        Assert.Equal("70", run.Text("show StatePanel/Top", "mTextMuscleValue"));
        Assert.Equal("1", run.Text("show StatePanel/Top", "mTextAddMuscleValue"));
        Assert.Equal("71", run.Text("show StatePanel/Top", "mTextMuscleValue", 2));
        Assert.Equal("弯举技巧", run.Text("show StatePanel/mGOContent", "WorkSkillPanel/mGOContent/弯举技巧/_mTextName"));
        // Once the work tab is chosen the instrument rows are no longer found, so only the chosen
        // tab's panel is shown.
        Assert.Null(run.Text("show StatePanel/mGOContent", "InstrumentPanel/mGOContent/哑铃/_mTextName"));
        Assert.Equal("海滩", run.Text("show StatePanel/mGOContent", "PlacePanel/mGOContent/海滩/_mTextName", 2));
        // A second tap straight after the first is refused as not interactable, and after a 0.5
        // second wait the third prints nothing, so the button is usable again.
        Assert.Equal(new[] { "click: mBtnClickHide:OnClickHideLow is not interactable" }, run.After("click mBtnClickHide", 2));
        Assert.Empty(run.After("click mBtnClickHide", 3));
    }

    [Fact]
    public void MuscleLevelUpGrowsThePickedPartsAndCountsForTheDailyTask()
    {
        var run = PlayerRun.Game("wait 2\nclick MusclePanel/右臂\nclick MusclePanel/左臂\nclick MusclePanel/胸肌\nclick MusclePanel/mBtnCilck\n" +
            "show TipPanel\nshow MusclePanel\nshow StatePanel/Top\nclick mBtnDailyTask\nshow DailyTaskPanel/升级肌肉\nquit\n");
        Assert.Equal("升级成功", run.Text("show TipPanel", "mTextTip"));
        Assert.Equal("肌肉等级Lv.1", run.Text("show MusclePanel", "mTextLevel"));
        // Picked parts grow, 右臂 from 30cm to 33cm, while the unpicked 右腿 keeps 50cm.
        Assert.Equal("33cm", run.Text("show MusclePanel", "右臂/_mTextLength"));
        Assert.Equal("100cm", run.Text("show MusclePanel", "胸肌/_mTextLength"));
        Assert.Equal("50cm", run.Text("show MusclePanel", "右腿/_mTextLength"));
        Assert.Equal("80", run.Text("show StatePanel/Top", "mTextMuscleValue"));
        Assert.Equal("2", run.Text("show StatePanel/Top", "mTextClickAddMuscleHandValue"));
        Assert.Equal("进度:1/1次", run.Text("show DailyTaskPanel/升级肌肉", "_mTextInfo2"));
        // After the single level-up, youdabi_CurrentSizeIndex and youshouParent_MoveTimes are both
        // saved as 1.
        Assert.Equal(1, (int)run.Prefs["youdabi_CurrentSizeIndex"]);
        Assert.Equal(1, (int)run.Prefs["youshouParent_MoveTimes"]);
    }

    [Fact]
    public void MuscleLevelUpRefusesTooFewPartsAFourthPartAndTooLittleMuscle()
    {
        // The level-up is refused with only two parts picked. A third and a fourth part are then
        // tried, and the fourth is turned away and left unselected.
        var run = PlayerRun.Game("wait 2\nclick MusclePanel/右臂\nclick MusclePanel/左臂\nclick MusclePanel/mBtnCilck\nshow TipPanel\n" +
            "click MusclePanel/胸肌\nclick MusclePanel/右腿\nshow TipPanel\nshow MusclePanel/Parts\nclick MusclePanel/mBtnCilck\nclick MusclePanel/mBtnCilck\n" +
            "show MusclePanel/mGOLock\nclick MusclePanel/mBtnCilck\nshow MusclePanel/mTextLevel\nquit\n");
        Assert.Equal("至少选择三个部位", run.Text("show TipPanel", "mTextTip"));
        Assert.Equal("最多同时只能锻炼3个部位", run.Text("show TipPanel", "mTextTip", 2));
        Assert.Null(run.Text("show MusclePanel/Parts", "右腿/_mGOShowPart"));
        // After two level-ups the lock shows a next cost of 61 muscle and the fourth press finds
        // no button, so the lock covers it while muscle is short and the level stays at 2.
        Assert.Equal("消耗61肌肉值", run.Text("show MusclePanel/mGOLock", "mTextSpend2"));
        Assert.Equal(new[] { "click: nothing to click at MusclePanel/mBtnCilck" }, run.After("click MusclePanel/mBtnCilck", 4));
        Assert.Equal("肌肉等级Lv.2", run.Text("show MusclePanel/mTextLevel", "mTextLevel"));
    }

    [Fact]
    public void ResettingTheBodyCostsMoneyAndGivesMuscleBack()
    {
        const string grow = "wait 2\nclick MusclePanel/右臂\nclick MusclePanel/左臂\nclick MusclePanel/胸肌\nclick MusclePanel/mBtnCilck\n";
        var poor = PlayerRun.Game(grow + "click mBtnReset\nclick ConfirmPanel/mBtnConfirm\nshow TipPanel\nshow StatePanel/mBtnJianZhi\nquit\n");
        // With no money the confirm is refused, a hand appears on mBtnJianZhi, and the saved size
        // index stays at 1.
        Assert.Equal("钞票不足，兼职可赚取钞票", poor.Text("show TipPanel", "mTextTip"));
        Assert.Equal("☞", poor.Text("show StatePanel/mBtnJianZhi", "JianZhiHand"));
        Assert.Equal(1, (int)poor.Prefs["youdabi_CurrentSizeIndex"]);

        var run = PlayerRun.Game(grow + "click mBtnReset\nclick ConfirmPanel/mBtnConfirm\nshow TipPanel\nshow StatePanel/Top\nshow MusclePanel/Parts\nquit\n", "\"i_MoneyCount\":300");
        // With 300 money the reset goes through, refunding 11.25 muscle and leaving 100 money, so
        // it cost 200.
        Assert.Equal("身体已重置,返还了11.25肌肉值", run.Text("show TipPanel", "mTextTip"));
        // 91.2 is the 80 left after the level-up, as the level-up test shows, plus the 11.25
        // refunded.
        Assert.Equal("91.2", run.Text("show StatePanel/Top", "mTextMuscleValue"));
        Assert.Equal("100", run.Text("show StatePanel/Top", "mTextMoney"));
        Assert.Equal("30cm", run.Text("show MusclePanel/Parts", "右臂/_mTextLength"));
        Assert.Equal(0, (int)run.Prefs["youdabi_CurrentSizeIndex"]);
        Assert.Equal(0, (int)run.Prefs["i_MuscleLevel"]);
    }

    [Fact]
    public void InstrumentsLevelUpForMuscleAndThroughTheVideoButton()
    {
        // The saves start at muscle level 2 with 5a of muscle and 跑步机2VideoLevelUpIndex at 5.
        var run = PlayerRun.Game("wait 2\nclick mToggleInstrument\nclick 哑铃/_mBtnLevelUp.\nshow InstrumentPanel/哑铃\nclick 杠铃/_mBtnLock\nshow StatePanel/Top\n" +
            "click 跑步机/_mBtnLevelUpValue\nshow InstrumentPanel/跑步机\nshow StatePanel/Top\nquit\n", "\"i_MuscleLevel\":2,\"s_MuscleCount\":\"5a\",\"跑步机2VideoLevelUpIndex\":5");
        Assert.Equal("Lv.1", run.Text("show InstrumentPanel/哑铃", "_mTextLevel"));
        Assert.Equal("消耗34肌肉值", run.Text("show InstrumentPanel/哑铃", "_mTextSpend"));
        Assert.Equal("4.97a", run.Text("show StatePanel/Top", "mTextMuscleValue"));
        Assert.Equal("Lv.5", run.Text("show InstrumentPanel/跑步机", "_mTextLevel"));
        Assert.Equal("增加25肌肉值", run.Text("show InstrumentPanel/跑步机", "_mTextAddValue"));
        // The income of 26 is the 1 that 哑铃 gives at Lv.1, as in the HUD test, plus the 25 that
        // 跑步机 now adds.
        Assert.Equal("26", run.Text("show StatePanel/Top", "mTextAddMuscleValue", 2));
        Assert.Equal(1, (int)run.Prefs["哑铃1DropItemState"]);
        // The video button took 跑步机 to Lv.5 and reset its saved index to 0, and tapping 杠铃's lock
        // left its level at 0.
        Assert.Equal(0, (int)run.Prefs["跑步机2VideoLevelUpIndex"]);
        Assert.Equal(0, (int)run.Prefs["杠铃_Level"]);
    }

    [Fact]
    public void AWorkSkillIsLearnedForMuscleAndItsRowGoes()
    {
        // 营养学 is tapped while its condition is unmet, and 弯举技巧 is then learned for muscle.
        var run = PlayerRun.Game("wait 2\nclick mToggleInstrument\nclick 哑铃/_mBtnLevelUp.\nclick mToggleWork\nclick 营养学/_mBtnLock\nshow TipPanel\n" +
            "click 弯举技巧/_mBtnLearnSkill\nshow TipPanel\nshow WorkSkillPanel\nshow StatePanel/Top\nquit\n");
        Assert.Equal("未达到条件", run.Text("show TipPanel", "mTextTip"));
        Assert.Equal("学习成功", run.Text("show TipPanel", "mTextTip", 2));
        Assert.Null(run.Text("show WorkSkillPanel", "弯举技巧/_mTextName"));
        Assert.Equal("呼吸法", run.Text("show WorkSkillPanel", "呼吸法/_mTextName"));
        // Learning takes the 70 muscle left after the 哑铃 level-up down to 20. The income of 1
        // becomes 2, matching Instrument_1_BuffValue saved as 2.
        Assert.Equal("20", run.Text("show StatePanel/Top", "mTextMuscleValue"));
        Assert.Equal("2", run.Text("show StatePanel/Top", "mTextAddMuscleValue"));
        Assert.Equal(2f, (float)run.Prefs["Instrument_1_BuffValue"]);
    }

    [Fact]
    public void APlaceIsUnlockedForMoneyAndEquipped()
    {
        // With 1000 money 社区健身房 is unlocked and equipped. 体育馆 is then tapped, which brings up the
        // pointing hand and spends nothing.
        var run = PlayerRun.Game("wait 2\nclick mTogglePlace\nclick 社区健身房/_mBtnLock\nshow TipPanel\nclick 社区健身房/_mBtnChange\nshow PlacePanel/社区健身房\n" +
            "click 体育馆/_mBtnLock\nshow PlacePanel/mGOHand\nshow StatePanel/Top\nquit\n", "\"i_MoneyCount\":1000");
        Assert.Equal("解锁成功", run.Text("show TipPanel", "mTextTip"));
        Assert.Equal("已装备", run.Text("show PlacePanel/社区健身房", "_mTextChange"));
        Assert.Equal("☞", run.Text("show PlacePanel/mGOHand", "mGOHand"));
        // The unlock cost 100, and the top bar shows x1.5 once the place is equipped.
        Assert.Equal("900", run.Text("show StatePanel/Top", "mTextMoney"));
        Assert.Equal("x1.5", run.Text("show StatePanel/Top", "mTextAllUpMuscleValue"));
        Assert.Equal(1, (int)run.Prefs["i_UnLockScreenNumber"]);
        Assert.Equal("Image/Scene/place01", (string)run.Prefs["NowBGPic"]);
    }

    [Fact]
    public void ClothesAreUnlockedWornAcrossARestartAndTakenOff()
    {
        // With 300 money 背心 is bought and worn, the face tab is opened, and 西装 is tapped with only
        // 100 left, so the money stays at 100.
        var run = PlayerRun.Game("wait 2\nclick mToggleDress\nclick 背心/_mBtnLock\nclick 背心/_mBtnEquip\nshow ClothesPanel/背心\nclick mToggleFace\n" +
            "show ClothesPanel/mGOContent\nclick 西装/_mBtnLock\nquit\n", "\"i_MoneyCount\":300");
        Assert.Equal("已穿戴", run.Text("show ClothesPanel/背心", "_mTextEquipState"));
        Assert.Equal("墨镜", run.Text("show ClothesPanel/mGOContent", "墨镜/_mTextName"));
        Assert.Equal("dress_body01", (string)run.Prefs["shenti_yifu"]);
        Assert.Equal(100, (int)run.Prefs["i_MoneyCount"]);

        // Play runs a second script on the same run, so the saved values carry over as after a
        // restart.
        run.Play("wait 3\nclick mToggleDress\nshow ClothesPanel/背心\nclick 西装/_mBtnLock\nshow ClothesPanel/mGOHand\nclick 西装/_mBtnEquip\nclick 背心/_mBtnEquip\nshow ClothesPanel/背心\nquit\n");
        Assert.Equal("已穿戴", run.Text("show ClothesPanel/背心", "_mTextEquipState"));
        Assert.Equal("☞", run.Text("show ClothesPanel/mGOHand", "mGOHand"));
        // 西装 is still locked, so it has no equip button to click. The tap on 背心's equip then takes
        // it off and clears shenti_yifu.
        Assert.Equal(new[] { "click: nothing to click at 西装/_mBtnEquip" }, run.After("click 西装/_mBtnEquip"));
        Assert.Equal("未穿戴", run.Text("show ClothesPanel/背心", "_mTextEquipState", 2));
        Assert.Equal("", (string)run.Prefs["shenti_yifu"]);
    }
}
