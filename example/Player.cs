// The player: does the host's part that the Unity editor and device would do. It registers the
// scenes and prefabs (Scenes.cs, Level.cs), reads typed commands and steps the engine stand-in.
using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

public static class Player
{
    public static void Main(string[] args)
    {
        Scenes.Register();
        // With no argument the player starts on Menu1; a name not in the table registered just
        // above ends the process with exit code 1 and lists the known scene names.
        string first = args.Length > 0 ? args[0] : "Menu1";
        if (!Engine.scenes.ContainsKey(first))
        {
            Console.WriteLine("unknown scene " + first + "; scenes: " + string.Join(", ", Engine.scenes.Keys));
            Environment.Exit(1);
        }
        Boot(first);
        Console.WriteLine("scene " + Engine.scene + " (commands: tap, press, release, wait, key, show, inspect, quit)");
        string line;
        // The loop ends at end of input or on a line reading quit; blank lines are skipped, and a
        // FormatException from a number argument is reported and the loop continues, while any
        // other exception is not caught here.
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
            if (line.Trim().Length > 0)
                try { Console.WriteLine(Exec(line)); }
                catch (FormatException) { Console.WriteLine("a number was expected: " + line); }
        Console.WriteLine("bye");
    }

    /// <summary>Starts the program afresh on a scene, as a launch of the game would.</summary>
    public static void Boot(string scene)
    {
        // Registering again after Reset and before LoadScene keeps the scene table filled for the
        // load, whatever Reset clears.
        Engine.Reset();
        Scenes.Register();
        Engine.LoadScene(scene);
    }

    public static string Exec(string line)
    {
        // Splits into the command word and the rest, at most two parts: "press acceleration_btn 2"
        // gives "press" and "acceleration_btn 2". The line must hold a non-space character, as
        // Main ensures, or a[0] does not exist.
        var a = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        string arg = a.Length > 1 ? a[1].Trim() : "";
        switch (a[0])
        {
            // A tap is two frames: one with the button held and newly down, then one with it
            // released and up, so scripts see the press and the release in separate frames. No
            // frame runs when the pointer finds nothing.
            case "tap":
                if (!Point(arg, 0)) return "nothing named " + arg + " is on screen";
                Frame(true, true, false);
                Frame(false, false, true);
                return "tapped " + arg + "; " + Status();
            case "press":
                var p = arg.Split(' ');
                // The optional second word moves the aim point up by that many world units, parsed
                // with the invariant culture so "0.5" reads the same in any locale. The held flag
                // stays set through later wait and key steps until release.
                float dy = p.Length > 1 ? float.Parse(p[1], System.Globalization.CultureInfo.InvariantCulture) : 0;
                if (!Point(p[0], dy)) return "nothing named " + p[0] + " is on screen";
                Frame(true, true, false);
                return "holding " + arg + "; " + Status();
            case "release":
                // Release reuses the pointer position left by the last tap or press.
                Frame(false, false, true);
                return "released; " + Status();
            case "wait":
                // No argument waits one frame; a non-integer throws FormatException, which Main
                // reports.
                Engine.Step(arg == "" ? 1 : int.Parse(arg));
                return "waited; " + Status();
            case "key":
                Engine.keys.Add(arg);
                Engine.Step();
                return "key " + arg + "; " + Status();
            case "show": return Show();
            case "inspect": return Inspect(arg);
            default: return "unknown command " + a[0] + " (tap, press, release, wait, key, show, inspect, quit)";
        }
    }

    /// <summary>
    /// Sets the three pointer flags together and then runs exactly one engine step with them.
    /// </summary>
    static void Frame(bool held, bool down, bool up)
    {
        Engine.mouseHeld = held; Engine.mouseDown = down; Engine.mouseUp = up;
        Engine.Step();
    }

    static string Status() => $"scene {Engine.scene}, frame {Time.frameCount}, time scale {Time.timeScale}";

    /// <summary>Puts the pointer on an object (DY world units above its centre) through the camera that sees it nearest, or on an OnGUI button by its label.</summary>
    static bool Point(string name, float dy)
    {
        // An object name is tried first; only when no object has that name are the OnGUI buttons
        // searched by trimmed label.
        var target = GameObject.Find(name);
        if (!target)
        {
            var b = Engine.guiButtons.FirstOrDefault(g => g.label.Trim() == name);
            // When no label matches, FirstOrDefault gives a default entry whose label is null,
            // which marks the miss.
            if (b.label == null) return false;
            // OnGUI rectangles count y down from the top of the screen and screen points count up
            // from the bottom, so y is flipped: with a height of 600 a centre at y 100 becomes
            // 500.
            Engine.mouse = new Vector3(b.rect.center.x, Screen.height - b.rect.center.y, 0);
            return true;
        }
        var box = target.GetComponent<BoxCollider>();
        // The aim point is the object's position plus its box's centre offset, if it has a box,
        // plus dy upward.
        Vector3 world = target.transform.position + (box ? box.center : Vector3.zero) + new Vector3(0, dy, 0);
        // Each enabled camera projects the point; only cameras with the point in front of them and
        // inside the screen count, and the one with the smallest depth wins.
        var seen = Object.FindObjectsOfType<Camera>().Where(c => c.enabled).Select(c => c.WorldToScreenPoint(world))
            .Where(s => s.z > 0 && s.x >= 0 && s.x <= Screen.width && s.y >= 0 && s.y <= Screen.height).OrderBy(s => s.z).ToList();
        if (seen.Count == 0) return false;
        Engine.mouse = seen[0];
        return true;
    }

    /// <summary>The scene, the time scale, and each active object with an enabled renderer or a text.</summary>
    public static string Show()
    {
        var s = new System.Text.StringBuilder(Status());
        foreach (var g in Engine.Objects(false))
        {
            var r = g.GetComponent<Renderer>();
            var t = g.GetComponent<TextMesh>();
            // An object is listed when its renderer is enabled, or when it has no renderer but a
            // TextMesh; a disabled renderer hides it even if it has text.
            if (r ? !r.enabled : !t) continue;
            s.Append("\n  " + g.name);
            if (r is SpriteRenderer sr && sr.sprite) s.Append(" [" + sr.sprite.name + "]");
            if (r && r.sharedMaterial && r.sharedMaterial.mainTexture) s.Append(" <" + r.sharedMaterial.mainTexture.name + ">");
            // The colour is printed only when it differs from white, the Material default.
            if (r && r.sharedMaterial && !r.sharedMaterial.color.Equals(Color.white)) s.Append(" (" + r.sharedMaterial.color + ")");
            if (t) s.Append(" \"" + t.text.Replace("\n", "\\n") + "\"");
        }
        foreach (var b in Engine.guiButtons) s.Append("\n  [GUI button] " + b.label.Trim());
        return s.ToString();
    }

    /// <summary>The object's position, active state and each component's public state; "NAME N" picks the N-th of that name.</summary>
    public static string Inspect(string name)
    {
        int cut = name.LastIndexOf(' '), nth = 1;
        // A trailing integer picks the N-th object of that name: "Node 3" looks up Node and skips
        // two matches. cut > 0 keeps the name non-empty; a trailing word that is not an integer
        // stays part of the name, and 0 or a negative number gives the first match.
        if (cut > 0 && int.TryParse(name[(cut + 1)..], out var n)) (name, nth) = (name[..cut], n);
        var g = Engine.Objects(true).Where(o => o.name == name).Skip(nth - 1).FirstOrDefault();
        if (!g) return "no object named " + name;
        var s = new System.Text.StringBuilder($"{g.name} at {g.transform.position} rotation {g.transform.eulerAngles} active {g.activeInHierarchy} tag {g.tag}");
        foreach (var c in g.GetComponents<Component>())
        {
            s.Append("\n  " + c.GetType().Name + ":");
            // Public instance fields, inherited ones included, plus public static fields declared
            // on the component's own type, leaving out constants; static fields are read with a
            // null target.
            var fields = c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance)
                .Concat(c.GetType().GetFields(BindingFlags.Public | BindingFlags.Static | BindingFlags.DeclaredOnly).Where(f => !f.IsLiteral));
            foreach (var f in fields) s.Append(" " + f.Name + "=" + Format(f.GetValue(f.IsStatic ? null : c)));
        }
        return s.ToString();
    }

    /// <summary>
    /// Case order matters: Material before Object because a Material is an Object, and string and
    /// IDictionary before IEnumerable because both are enumerable.
    /// </summary>
    static string Format(object v)
    {
        switch (v)
        {
            case null: return "null";
            case Material m: return m.name + (m.mainTexture ? "(" + m.mainTexture.name + ")" : "");
            // Uses Object's truth test, so an object that tests false prints null rather than its
            // name.
            case Object o: return o ? o.name : "null";
            case float f: return f.ToString("0.###");
            case string str: return "\"" + str.Replace("\n", "\\n") + "\"";
            case IDictionary d: return "{" + string.Join(", ", d.Keys.Cast<object>().Select(k => k + ":" + d[k])) + "}";
            case IEnumerable e:
                var items = e.Cast<object>().ToList();
                // Collections longer than twelve items show only their count; shorter ones format
                // each item through this method again.
                return items.Count > 12 ? "[" + items.Count + " items]" : "[" + string.Join(", ", items.Select(Format)) + "]";
            default: return v.ToString();
        }
    }
}
