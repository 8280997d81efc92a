using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts the player afresh in its own working folder (saved prefs, level files, screenshots).</summary>
public abstract class Play : IDisposable
{
    readonly string dir = Directory.CreateTempSubdirectory("metro").FullName;
    readonly string home = Directory.GetCurrentDirectory();

    protected Play()
    {
        Directory.SetCurrentDirectory(dir);
        Engine.log = TextWriter.Null;
        UI.Click = UI.butt = 0;
        UI.button = null;
    }

    public void Dispose() => Directory.SetCurrentDirectory(home);

    /// <summary>Boots a scene with saved prefs ("key=value" each) and runs its first frame.</summary>
    protected static void Boot(string scene, params string[] prefs)
    {
        File.WriteAllLines("PlayerPrefs.txt", prefs);
        Player.Boot(scene);
        Engine.Step();
    }

    protected static string Do(params string[] commands) => string.Join("\n", commands.Select(Player.Exec));
    protected static GameObject Get(string name) => GameObject.Find(name);
    protected static string Text(string name) => Get(name).GetComponent<TextMesh>().text;
    protected static bool Shown(string name) => Get(name) && Get(name).GetComponent<Renderer>().enabled;
}
