// Runs the player (example/Player) in its own process, as a user starts it, on a fresh data folder,
// so that no test sees another's state. RANDOM_SEED makes its random draws repeat.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public sealed class PlayerRun
{
    public readonly string Data;
    public string Seed = "1";
    public string Out { get; private set; }
    public string Err { get; private set; }

    public PlayerRun(string savedPrefs = null)
    {
        Data = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(Data);
        if (savedPrefs != null) File.WriteAllText(Path.Combine(Data, "PlayerPrefs.json"), "{" + savedPrefs + "}");
    }

    /// <summary>A start after the tutorial, with more saved PlayerPrefs members (JSON) if given.</summary>
    public static PlayerRun Game(string script, string savedPrefs = null) =>
        new PlayerRun("\"IS_SHOW_TUTORIAL\":1" + (savedPrefs == null ? "" : "," + savedPrefs)).Play(script);

    /// <summary>Starts the player on this data folder and feeds it the script; waits for it to end.</summary>
    public PlayerRun Play(string script, string url = null)
    {
        var info = new ProcessStartInfo("dotnet")
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            RedirectStandardError = true,
            WorkingDirectory = AppContext.BaseDirectory,
        };
        foreach (string arg in new[] { Path.Combine(AppContext.BaseDirectory, "Player.dll"), Data, url }.Where(a => a != null)) info.ArgumentList.Add(arg);
        info.Environment["RANDOM_SEED"] = Seed;
        using (Process player = Process.Start(info))
        {
            var err = player.StandardError.ReadToEndAsync();
            var output = player.StandardOutput.ReadToEndAsync();
            player.StandardInput.Write(script.Replace("\r", ""));
            player.StandardInput.Close();
            Assert.True(player.WaitForExit(180000), "the player did not end");
            Out = output.Result;
            Err = err.Result;
        }
        return this;
    }

    public JObject Prefs => JObject.Parse(File.ReadAllText(Path.Combine(Data, "PlayerPrefs.json")));

    /// <summary>The lines that the nth run of a command printed.</summary>
    public List<string> After(string command, int nth = 1)
    {
        List<string> lines = Out.Split('\n').Select(l => l.TrimEnd('\r')).Where(l => l.Length > 0).ToList();
        int start = Enumerable.Range(0, lines.Count).Where(i => lines[i] == "> " + command).Skip(nth - 1).DefaultIfEmpty(-1).First();
        Assert.True(start >= 0, "no run " + nth + " of " + command);
        return lines.Skip(start + 1).TakeWhile(l => !l.StartsWith("> ")).ToList();
    }

    /// <summary>What the nth run of a show command printed for the text whose path ends in pathEnd, or null.</summary>
    public string Text(string show, string pathEnd, int nth = 1) =>
        After(show, nth).Where(l => l.Contains(": ") && l.Substring(0, l.IndexOf(": ")).EndsWith(pathEnd))
            .Select(l => l.Substring(l.IndexOf(": ") + 2)).FirstOrDefault();
}
