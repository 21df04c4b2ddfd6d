// The tutorial, ads, analytics, the main menu, the level-up countdown, the popups and the
// debug objects, through the player.
using System.IO;
using System.Linq;
using Xunit;

/// <summary>
/// These runs check what the player prints and logs. PlayerRun.Game starts past the tutorial, while
/// new PlayerRun() with no prefs starts from the tutorial.
/// </summary>
public class FlowTests
{
    [Fact]
    public void TheTutorialGuidesSevenStepsOnTheFirstStartOnly()
    {
        string steps = string.Concat(Enumerable.Repeat("click mBtnAction\nshow TutorialPanel/mGOContent/mGOTutorialClick\n", 7));
        // With no saved prefs the tutorial shows. Confirming with two body parts chosen brings the
        // tip asking for at least three, and adding the chest lets the confirm go through.
        var run = new PlayerRun().Play("wait 2\nclick mBtnStart\nclick TutorialPanel/右臂\nclick TutorialPanel/左臂\nclick TutorialPanel/mBtnConfirm\nshow TipPanel\n" +
            "click TutorialPanel/胸肌\nclick TutorialPanel/mBtnConfirm\nshow TutorialPanel\n" + steps + "show StatePanel\nquit\n");
        Assert.Equal("至少选择三个部位锻炼", run.Text("show TipPanel", "mTextTip"));
        Assert.Equal("点点人物就可以获得肌肉值", run.Text("show TutorialPanel", "mTextTip"));
        // The tip expected after each of the seven action clicks; null marks a step whose show
        // prints no tip text.
        string[] tips = { "点击左下角肌肉图标", "点击升级按钮升级肌肉", "点这里可获得自动点击肌肉值", null, "你现在可以练习新的健身器械", "升级健身器械可自动获得肌肉值", null };
        for (int i = 0; i < 7; i++) Assert.Equal(tips[i], run.Text("show TutorialPanel/mGOContent/mGOTutorialClick", "mTextTip", i + 1));
        Assert.Equal("Lv.1", run.Text("show StatePanel", "哑铃/_mTextLevel"));
        Assert.Equal("x2", run.Text("show StatePanel", "mTextAllUpMuscleValue"));
        // The finished tutorial saves IS_SHOW_TUTORIAL as 1, which is why the restart below prints
        // no tutorial panel.
        Assert.Equal(1, (int)run.Prefs["IS_SHOW_TUTORIAL"]);
        Assert.Equal(1, (int)run.Prefs["i_MuscleLevel"]);

        run.Play("wait 3\nshow TutorialPanel\nquit\n");
        Assert.Empty(run.After("show TutorialPanel"));
    }

    [Fact]
    public void EveryAdRewardRunsThroughTheAdControllerAndLoadsTheNextAd()
    {
        var run = PlayerRun.Game("wait 2\nclick mBtnJianZhi\nclick JianZhiPanel/mBtnSeeVideo\nclick SuccessfulPanel/mBtnConfirm\nclick mBtnJianZhi\nclick JianZhiPanel/mBtnSeeVideo\nquit\n");
        // Keeps only the ad-related lines from standard error, in the order they were written.
        var log = run.Err.Split('\n').Where(l => l.Contains("视频广告加载完毕") || l.Contains("展示广告") || l.Contains("激励视频结果") || l.Contains("广告关闭")).ToList();
        // Each reward ad goes through load, show, verified result and close, and a new load
        // follows each close. Two rewards therefore give nine lines, ending with a load.
        Assert.Equal(new[] { "Error: Android 视频广告加载完毕了.", "展示广告 id:YOUR_REWARD_VIDEO_ID", "Error: 穿山甲激励视频结果 verify:True amount:1 name:reward",
            "穿山甲广告关闭 id:YOUR_REWARD_VIDEO_ID", "Error: Android 视频广告加载完毕了.", "展示广告 id:YOUR_REWARD_VIDEO_ID",
            "Error: 穿山甲激励视频结果 verify:True amount:1 name:reward", "穿山甲广告关闭 id:YOUR_REWARD_VIDEO_ID", "Error: Android 视频广告加载完毕了." }, log);
        Assert.Contains("Umeng analytics started, app key YOUR_UMENG_APP_KEY, channel umeng", run.Err);
    }

    [Fact]
    public void TheMainMenuOpensThePanelsTheAdExampleAndClearsTheSavedGame()
    {
        // With 500 money, mBtnPlayAD opens the ad example, and its bare show lists the example and
        // back-button texts; BtnBack returns to the game. mBtnBody must add exactly one to muscle,
        // and mBtnDeleteAll must end the player before the last show runs.
        var run = PlayerRun.Game("wait 2\nclick mBtnSport\nshow SportManPanel/mTextTitleTip\nclick mBtnPlayAD\nshow\nclick BtnLoadAd\nwait 0.1\nclick BtnShowAd\n" +
            "click BtnBack\nwait 1\nshow StatePanel/Top/mTextMoney\nshow StatePanel/Top/mTextMuscleValue\nclick mBtnBody\nshow StatePanel/Top/mTextMuscleValue\n" +
            "click BtnAddMoney\nclick mBtnDeleteAll\nshow\n", "\"i_MoneyCount\":500");
        Assert.Equal("当前最大升级次数:0", run.Text("show SportManPanel/mTextTitleTip", "mTextTitleTip"));
        Assert.Equal(new[] { "Canvas/Example/Title: 穿山甲激励视频示例", "Canvas/Example/BtnLoadAd: 加载广告", "Canvas/Example/BtnShowAd: 播放广告",
            "Canvas/LoadScene/BtnBack: 返回游戏" }, run.After("show"));
        Assert.Contains("展示广告 id:YOUR_REWARD_VIDEO_ID", run.Err);
        Assert.Equal("500", run.Text("show StatePanel/Top/mTextMoney", "mTextMoney"));
        Assert.Equal(int.Parse(run.Text("show StatePanel/Top/mTextMuscleValue", "mTextMuscleValue")) + 1,
            int.Parse(run.Text("show StatePanel/Top/mTextMuscleValue", "mTextMuscleValue", 2)));
        // Searching only the output after the delete command proves no show ran after it.
        Assert.DoesNotContain("> show", run.Out.Substring(run.Out.IndexOf("> click mBtnDeleteAll")));
        // A missing key in the JObject reads as null, so these checks show the saved game was
        // cleared.
        Assert.Null(run.Prefs["i_MoneyCount"]);
        Assert.Null(run.Prefs["IS_SHOW_TUTORIAL"]);
    }

    [Fact]
    public void TheLevelUpCountdownCountsDownThroughItsSteps()
    {
        // After 5 seconds the first step reads 00:59 until one more level-up. After 61 more
        // seconds that step has passed, and the second step reads 02:58 until two.
        var run = PlayerRun.Game("wait 5\nshow TimeRemain\nwait 61\nshow TimeRemain\nquit\n");
        Assert.Equal("00:59后增加1次升级次数", run.Text("show TimeRemain", "TimeRemain"));
        Assert.Equal("02:58后增加2次升级次数", run.Text("show TimeRemain", "TimeRemain", 2));
        // Passing the first step saves the step index as 1.
        Assert.Equal(1, (int)run.Prefs["NowRewardIndex"]);
        // After a restart and 4 seconds, the second step must read 02:57.
        run.Play("wait 4\nshow TimeRemain\nquit\n");
        Assert.Equal("02:57后增加2次升级次数", run.Text("show TimeRemain", "TimeRemain"));
        // A saved step index of 7 puts the countdown on its eighth step, at 89:59 after 5 seconds.
        var ninety = PlayerRun.Game("wait 5\nshow TimeRemain\nquit\n", "\"NowRewardIndex\":7");
        Assert.Equal("89:59后增加8次升级次数", ninety.Text("show TimeRemain", "TimeRemain"));
    }

    [Fact]
    public void PopupsConfirmOrCancelTipsHideAndTheFireworkHidesAfterItsTime()
    {
        // With 100 money, cancelling the assistant's confirm leaves no confirm or reward popup.
        // Confirming the job reward closes the job panel, so its second show prints nothing. The
        // coach's failed purchase shows a tip that is gone after 2.1 seconds.
        var cancel = PlayerRun.Game("wait 2\nclick mBtnSport\nclick 私人助理/_mBtnLevelUp\nclick ConfirmPanel/mBtnCancel\nshow ConfirmPanel\nshow SuccessfulPanel\n" +
            "click mBtnJianZhi\nclick JianZhiPanel/mBtnSeeVideo\nshow JianZhiPanel/mTextLabel1\nclick SuccessfulPanel/mBtnConfirm\nshow JianZhiPanel/mTextLabel1\n" +
            "click 健身教练/_mBtnLevelUp\nshow TipPanel\nwait 2.1\nshow TipPanel\nquit\n", "\"i_MoneyCount\":100");
        Assert.Empty(cancel.After("show ConfirmPanel"));
        Assert.Empty(cancel.After("show SuccessfulPanel"));
        Assert.NotNull(cancel.Text("show JianZhiPanel/mTextLabel1", "mTextLabel1"));
        Assert.Null(cancel.Text("show JianZhiPanel/mTextLabel1", "mTextLabel1", 2));
        Assert.Equal("钞票不够哦,兼职可赚取钞票", cancel.Text("show TipPanel", "mTextTip"));
        Assert.Empty(cancel.After("show TipPanel", 2));

        // Under this seed the lottery after an instrument level-up gives the free +1 button and its firework.
        var firework = new PlayerRun("\"IS_SHOW_TUTORIAL\":1,\"i_MuscleLevel\":2,\"s_MuscleCount\":\"300\"") { Seed = "2" };
        // After the treadmill level-up the firework must show and be gone after 1.1 seconds. The
        // free +1 button then takes the treadmill to Lv.2.
        firework.Play("wait 2\nclick mToggleInstrument\nclick 跑步机/_mBtnLevelUp.\nshow CollectEffectPanel\nwait 1.1\nshow CollectEffectPanel\n" +
            "show InstrumentPanel/跑步机\nclick 跑步机/_mBtnLevelUpValue\nshow InstrumentPanel/跑步机/_mTextLevel\nquit\n");
        Assert.Equal("✦", firework.Text("show CollectEffectPanel", "LiHua(Clone)"));
        Assert.Empty(firework.After("show CollectEffectPanel", 2));
        Assert.Equal("等级\\n免费+1", firework.Text("show InstrumentPanel/跑步机", "_mTextLevelValueInfo"));
        Assert.Equal("Lv.2", firework.Text("show InstrumentPanel/跑步机/_mTextLevel", "_mTextLevel"));
    }

    [Fact]
    public void TheDebugObjectsAddMoneyAndMuscleSwitchAutoAndActionsAndKeysDoNoHarm()
    {
        // The debug buttons raise money to 1000 and muscle to 1.1a, and turn auto-click on and
        // then off. The pose and size buttons must log the five animations in order. Keys P, A and
        // Q must raise no exception, and muscle stays at 1.1a through the last second because
        // auto-click is off again.
        var run = PlayerRun.Game("wait 2\nclick BtnAddMoney\nclick BtnAddMuscle\nshow StatePanel/Top\nclick BtnAuto\nshow JustTest/ClickAuto\nclick BtnAuto\n" +
            "show JustTest/ClickAuto\nclick BtnPose\nclick BtnBig\nclick BtnNormal\nclick TestMuscle/mBtnBig\nclick TestMuscle/mBtnLittle\nkey P\nkey A\nkey Q\nwait 1\nshow StatePanel/Top\nquit\n");
        Assert.Equal("1000", run.Text("show StatePanel/Top", "mTextMoney"));
        Assert.Equal("1.1a", run.Text("show StatePanel/Top", "mTextMuscleValue"));
        Assert.Equal("关闭自动点击", run.Text("show JustTest/ClickAuto", "ClickAuto"));
        Assert.Equal("打开自动点击", run.Text("show JustTest/ClickAuto", "ClickAuto", 2));
        string[] actions = run.Err.Split('\n').Where(l => l.StartsWith("PlayerSpineConfig animation")).ToArray();
        Assert.Equal(new[] { "PlayerSpineConfig animation pose x1", "PlayerSpineConfig animation hard x2", "PlayerSpineConfig animation little x1",
            "PlayerSpineConfig animation hard x1", "PlayerSpineConfig animation little x1" }, actions);
        Assert.DoesNotContain("Exception", run.Err);
        Assert.Equal("1.1a", run.Text("show StatePanel/Top", "mTextMuscleValue", 2));
    }
}
