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

    public void Dispose()
    {
        Directory.SetCurrentDirectory(home);
        Directory.Delete(dir, true);
    }

    /// <summary>Boots a scene with saved prefs ("key=value" each) and runs its first frame.</summary>
    protected static void Boot(string scene, params string[] prefs)
    {
        File.WriteAllLines("PlayerPrefs.txt", prefs);
        Player.Boot(scene);
        Engine.Step();
    }

    /// <summary>Taps a level on Menu3 (with saved prefs) and runs the level's first frame: the train stands at its first station.</summary>
    protected static void Level(string button, params string[] prefs)
    {
        Boot("Menu3", prefs);
        Do("tap " + button, "wait");
    }

    /// <summary>Full throttle from the first station, then the brake held: the train stops 1 to 7 units past the second station's Exit.</summary>
    protected static void ToNextStation() => Do("press acceleration_btn 1", "wait 1270", "release", "press stop_btn", "wait 800", "release");

    /// <summary>On from the second station under the speed zone's limit, until the last station completes the level and freezes time.</summary>
    protected static void ToLastStation()
    {
        ToNextStation();
        Do("press acceleration_btn -1.3");
        Until(() => Time.timeScale == 0);
    }

    /// <summary>Runs frames until the condition holds, failing after a bound.</summary>
    protected static void Until(System.Func<bool> done, int frames = 4000)
    {
        while (!done() && frames-- > 0) Engine.Step();
        Assert.True(done());
    }

    protected static void Near(Vector3 expected, Vector3 actual) => Assert.True(Vector3.Distance(expected, actual) < 0.01f, expected + " != " + actual);

    protected static string Do(params string[] commands) => string.Join("\n", commands.Select(Player.Exec));
    protected static GameObject Get(string name) => GameObject.Find(name);
    protected static GameObject Any(string name) => Engine.Objects(true).FirstOrDefault(o => o.name == name);
    protected static T[] Under<T>(string root) => Engine.Tree(Any(root), true).SelectMany(g => g.GetComponents<T>()).ToArray();
    protected static float Speed => ControlAddon.GetSpeed();
    protected static float X(string name) => Get(name).transform.position.x;
    protected static string Text(string name) => Get(name).GetComponent<TextMesh>().text;
    protected static bool Shown(string name) => Get(name) && Get(name).GetComponent<Renderer>().enabled;
}
