// Loading, and the tables and settings, through the player.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using Xunit;

public class StartTests
{
    /// <summary>
    /// Bundled tables sit next to the test binaries; Version.txt there lists one table file name
    /// per line after its first line.
    /// </summary>
    static string StreamingAssets => Path.Combine(AppContext.BaseDirectory, "StreamingAssets");

    [Fact]
    public void LoadingDownloadsEveryTableOnceThenEntersTheGame()
    {
        // The same script runs twice on one run, so the second pass sees the data folder and prefs
        // the first pass left behind.
        const string script = "wait 0.5\nshow OpenScenePanel\nwait 2.5\nshow StatePanel/Top\nquit\n";
        var run = new PlayerRun().Play(script);
        // With no saved version yet, the loading panel shows -1.
        Assert.Equal("版本号:-1", run.Text("show OpenScenePanel", "mTextBan"));
        Assert.StartsWith("加载文件中..", run.Text("show OpenScenePanel", "mTextProcess"));
        Assert.Equal("100", run.Text("show StatePanel/Top", "mTextMuscleValue"));
        // A fresh start logs exactly 17 download lines.
        Assert.Equal(17, run.Err.Split('\n').Count(l => l.StartsWith("下载文件:")));
        // Skip(1) drops the version line and the Where drops blank lines, so each listed table is
        // compared with its downloaded copy.
        foreach (string table in File.ReadAllLines(Path.Combine(StreamingAssets, "Version.txt")).Skip(1).Where(l => l.Length > 0))
            Assert.Equal(File.ReadAllText(Path.Combine(StreamingAssets, table)), File.ReadAllText(Path.Combine(run.Data, table)));
        Assert.Equal(1, (int)run.Prefs["Version"]);

        // The saved Version of 1 now matches, so this pass logs no downloads at all.
        run.Play(script);
        Assert.Equal("版本号:1", run.Text("show OpenScenePanel", "mTextBan"));
        Assert.DoesNotContain("下载文件:", run.Err);
        Assert.Equal("100", run.Text("show StatePanel/Top", "mTextMuscleValue"));
    }

    [Fact]
    public void ANameThatLeavesTheDataFolderIsSkippedAndAFailedFileIsFetchedAgain()
    {
        // A unique temp folder is served through a file URL, so each run reads its own Version.txt
        // and tables.
        string served = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(served);
        // The list names one file that is absent, one whose path climbs out of the data folder,
        // and one real table.
        File.WriteAllText(Path.Combine(served, "Version.txt"), "2\nMissing.data\n../escaped.data\nSetting.data\n");
        File.WriteAllText(Path.Combine(served, "escaped.data"), "ID\n");
        File.Copy(Path.Combine(StreamingAssets, "Setting.data"), Path.Combine(served, "Setting.data"));
        // The trailing slash makes the URI a folder, so table names resolve inside it.
        string url = new Uri(served + "/").AbsoluteUri;
        var run = new PlayerRun().Play("wait 3\nquit\n", url);
        Assert.Contains("文件名无效:../escaped.data", run.Err);
        Assert.False(File.Exists(Path.Combine(Path.GetDirectoryName(run.Data), "escaped.data")));
        Assert.True(File.Exists(Path.Combine(run.Data, "Setting.data")));
        // Version stays -1 because Missing.data failed, and that is what makes the next pass fetch
        // again.
        Assert.Equal(-1, (int)run.Prefs["Version"]);
        File.WriteAllText(Path.Combine(served, "Missing.data"), "ID\n");
        run.Play("wait 3\nquit\n", url);
        Assert.Contains("下载文件:Missing.data完成", run.Err);
        Assert.Equal(2, (int)run.Prefs["Version"]);
    }

    [Fact]
    public void AnUnreachableUrlLogsTheErrorAndStaysInTheLoadingScene()
    {
        // Binding port 0 yields a free port; stopping the listener leaves nothing there, so the
        // download is refused.
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        var run = new PlayerRun().Play("wait 3\nshow\n", "http://127.0.0.1:" + port + "/");
        Assert.Contains("当前的下载发生错误", run.Err);
        Assert.NotNull(run.Text("show", "mTextBan"));
        Assert.Null(run.Text("show", "mTextMuscleValue"));
    }

    [Fact]
    public void TablesSettingsAndTextsReachTheGameAndCopyFileRestoresTheTables()
    {
        // Saved prefs start at Version 1 with IS_SHOW_TUTORIAL set.
        var run = new PlayerRun("\"IS_SHOW_TUTORIAL\":1,\"Version\":1");
        foreach (string table in Directory.GetFiles(StreamingAssets, "*.data"))
            File.Copy(table, Path.Combine(run.Data, Path.GetFileName(table)));
        // Shop.data is cut to a header row; clicking BtnCopyExcel must bring back the bundled copy
        // checked below.
        File.WriteAllText(Path.Combine(run.Data, "Shop.data"), "ID\tname\n");
        run.Play("wait 3\nclick mBtnDailyTask\nshow DailyTaskPanel/Title\nclick mBtnShop\nshow ShopPanel\nclick BtnCopyExcel\nquit\n");
        Assert.Equal("每日任务", run.Text("show DailyTaskPanel/Title", "Title"));
        Assert.Equal("新手见面礼", run.Text("show ShopPanel", "mTextTitle"));
        Assert.Equal("观看广告0/5", run.Text("show ShopPanel", "mTextSeeAD"));
        Assert.Null(run.Text("show ShopPanel", "_mTextName"));
        Assert.DoesNotContain("Excel文件不存在", run.Err);
        Assert.Equal(File.ReadAllText(Path.Combine(StreamingAssets, "Shop.data")), File.ReadAllText(Path.Combine(run.Data, "Shop.data")));
    }
}
