// Builds objects in this process as a scene would, on the Unity stand-in, with fresh data folders;
// Dispose destroys what the test made. Debug output is caught in Log.
using System;
using System.IO;
using System.Linq;
using UnityEngine;

public sealed class InProcess : IDisposable
{
    readonly StringWriter log = new StringWriter();
    readonly TextWriter error = Console.Error;
    public readonly string Data, Streaming;

    public InProcess()
    {
        string root = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
        Data = Path.Combine(root, "data");
        Streaming = Path.Combine(root, "streaming");
        Directory.CreateDirectory(Streaming);
        Engine.Start(Data, Streaming);
        Console.SetError(log);
    }

    public string Log => log.ToString();

    public void Run(float seconds)
    {
        for (int i = (int)Math.Round(seconds / Engine.deltaTime); i > 0; i--) Engine.RunFrame();
    }

    public void Dispose()
    {
        foreach (GameObject go in Engine.SceneObjects.Where(g => g.transform.parent == null)) UnityEngine.Object.Destroy(go);
        Engine.RunFrame();
        Console.SetError(error);
    }
}
