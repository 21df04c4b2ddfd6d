// The Unity player's part for the game's scripts, on the Unity stand-in: it sets the data folders,
// registers the scenes and prefabs (Scenes.cs), loads the first scene and reads commands from
// standard input, one a line, until quit or end of input:
//   click PATH    press the active Button, or flip the active Toggle, whose name begins with the last
//                 part of PATH (a/b/c narrows it to objects under a, then b; a part ending in #N
//                 takes the Nth object it matches, for rows that share a name); this takes two frames
//   wait SECONDS  run frames for that long
//   key KEY       press a key (a KeyCode name) for one frame
//   show [PATH]   print each active Text (under PATH) as "path: text"
//   quit          Application.Quit
// Usage: Player [DATA_FOLDER [URL]]. DATA_FOLDER is persistentDataPath (default: a new folder);
// URL is where the loading screen downloads the tables (default: StreamingAssets/ as file://).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

static class Program
{
    static void Main(string[] args)
    {
        string data = args.Length > 0 ? args[0] : Path.Combine(Path.GetTempPath(), "muscle-" + Guid.NewGuid().ToString("N").Substring(0, 8));
        Engine.Start(data, Path.Combine(AppContext.BaseDirectory, "StreamingAssets"));
        Scenes.downloadUrl = args.Length > 1 ? args[1] : new Uri(Application.streamingAssetsPath + "/").AbsoluteUri;
        Console.WriteLine("data folder: " + Application.persistentDataPath);
        Scenes.Register();
        SceneManager.LoadScene("OpenScene");
        Engine.RunFrame();
        string line;
        while (!Engine.quitting && (line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            if (line.Length == 0 || line.StartsWith("#")) continue;
            Console.WriteLine("> " + line);
            string[] words = line.Split(new[] { ' ' }, 2);
            string arg = words.Length > 1 ? words[1].Trim() : "";
            try
            {
                switch (words[0])
                {
                    case "click": Click(arg); break;
                    case "wait":
                        for (int i = (int)Math.Round(float.Parse(arg, CultureInfo.InvariantCulture) / Engine.deltaTime); i > 0 && !Engine.quitting; i--)
                            Engine.RunFrame();
                        break;
                    case "key":
                        Engine.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), arg));
                        Engine.RunFrame();
                        break;
                    case "show": Show(arg); break;
                    case "quit": Application.Quit(); break;
                    default: Console.WriteLine("unknown command: " + words[0]); break;
                }
            }
            catch (Exception e) when (e is FormatException || e is ArgumentException)
            {
                Console.WriteLine("bad argument: " + arg);
            }
        }
    }

    /// <summary>Active objects in hierarchy order, each root and then its children depth first.</summary>
    static List<GameObject> Active(IEnumerable<GameObject> roots) =>
        roots.SelectMany(r => r.GetComponentsInChildren<Transform>()).Select(t => t.gameObject).ToList();

    /// <summary>The active objects whose names begin with the last part of path, under objects matching the parts before it;
    /// "part#N" keeps only the Nth object that part matches.</summary>
    static List<GameObject> Match(string path)
    {
        List<GameObject> scope = Active(Engine.SceneObjects.Where(g => g.transform.parent == null));
        List<GameObject> found = scope;
        foreach (string part in path.Split('/'))
        {
            string[] pick = part.Split('#');
            found = scope.Where(g => g.name.StartsWith(pick[0], StringComparison.Ordinal)).ToList();
            if (pick.Length > 1) found = found.Skip(int.Parse(pick[1]) - 1).Take(1).ToList();
            scope = Active(found).Except(found).ToList();
        }
        return found;
    }

    static void Click(string path)
    {
        foreach (GameObject go in Match(path))
        {
            var button = go.GetComponent<Button>();
            var toggle = go.GetComponent<Toggle>();
            Selectable target = (Selectable)button ?? toggle;
            if (target == null || !target.enabled) continue;
            if (!target.interactable)
            {
                Console.WriteLine("click: " + go.name + " is not interactable");
                return;
            }
            Engine.RunFrame(() =>
            {
                if (button != null) button.onClick.Invoke();
                else if (!(toggle.isOn && toggle.group != null)) toggle.isOn = !toggle.isOn;
            });
            Engine.RunFrame();
            return;
        }
        Console.WriteLine("click: nothing to click at " + path);
    }

    static void Show(string path)
    {
        var seen = new HashSet<Text>();
        foreach (GameObject go in path.Length == 0 ? Engine.SceneObjects.Where(g => g.transform.parent == null).ToList() : Match(path))
            foreach (Text text in go.GetComponentsInChildren<Text>())
                if (text.enabled && seen.Add(text))
                    Console.WriteLine(PathOf(text.transform) + ": " + text.text.Replace("\n", "\\n"));
    }

    static string PathOf(Transform t) => t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name;
}
