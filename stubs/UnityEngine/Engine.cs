// Stand-in for the Unity engine (UnityEngine): the frame loop, scene loading, input, time, saved
// preferences and the other static services the scripts call. `Engine` is the host's side of it: the
// player registers its scenes and prefabs there, sets the input and steps the frames.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Keeps every scene object, timer, coroutine and input flag in static fields, so a run is one
    /// shared state until Reset. Step moves time forward by a fixed amount each frame and finds the
    /// message methods by reflection. Destroys and a requested scene load are applied only at the
    /// end of the frame.
    /// </summary>
    public static class Engine
    {
        public static readonly List<GameObject> roots = new List<GameObject>();
        public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        public static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
        public static readonly List<(string label, Rect rect)> guiButtons = new List<(string, Rect)>();
        public static readonly List<string> gizmos = new List<string>();
        public static TextWriter log = Console.Error;
        public static string scene = "", pending;
        public static Vector3 mouse;
        public static bool mouseHeld, mouseDown, mouseUp;
        public static readonly HashSet<string> keys = new HashSet<string>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static readonly List<Invoke> invokes = new List<Invoke>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static HashSet<(Collider, Collider)> overlaps = new HashSet<(Collider, Collider)>();
        static GameObject hover, pressed;
        static bool building;
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static readonly Dictionary<Type, FieldInfo[]> fields = new Dictionary<Type, FieldInfo[]>();

        internal class Invoke { public MonoBehaviour owner; public string method; public float next, rate; }

        /// <summary>Registers an object that scripts load by name through Resources; a GameObject leaves the scene.</summary>
        public static T Prefab<T>(string name, T asset) where T : Object
        {
            if (asset is GameObject g) { roots.Remove(g); g.asset = true; }
            resources[name] = asset;
            return asset;
        }

        /// <summary>Clears every scene, prefab, timer and input: a fresh start of the program.</summary>
        public static void Reset()
        {
            foreach (var g in roots.ToList()) Kill(g);
            scenes.Clear(); resources.Clear(); guiButtons.Clear(); gizmos.Clear(); keys.Clear();
            destroyQueue.Clear(); invokes.Clear(); coroutines.Clear(); overlaps.Clear(); Application.openedURLs.Clear();
            scene = ""; pending = null; hover = pressed = null; mouseHeld = mouseDown = mouseUp = false;
            Time.timeScale = 1; Time.time = 0; Time.frameCount = 0;
            Random.rng = new System.Random(1);
            PlayerPrefs.data = null;
        }

        public static IEnumerable<GameObject> Tree(GameObject g, bool includeInactive)
        {
            if (!includeInactive && !g.activeInHierarchy) yield break;
            yield return g;
            foreach (var c in g.transform.children.ToList())
                foreach (var d in Tree(c.gameObject, includeInactive)) yield return d;
        }

        public static IEnumerable<GameObject> Objects(bool includeInactive) => roots.ToList().SelectMany(r => Tree(r, includeInactive));

        internal static IEnumerable<BoxCollider> Colliders() =>
            Objects(false).SelectMany(g => g.comps).OfType<BoxCollider>().Where(c => c.enabled);

        /// <summary>Builds a registered scene in place of the current one (kept objects stay), then wakes it.</summary>
        public static void LoadScene(string name)
        {
            pending = null;
            foreach (var g in roots.ToList().Where(g => !g.keep)) Kill(g);
            overlaps.Clear(); hover = pressed = null;
            scene = name;
            building = true;
            try { scenes[name](); } finally { building = false; }
            foreach (var g in roots.ToList()) Awake(g);
        }

        internal static void Awake(GameObject root)
        {
            if (building) return;
            foreach (var m in Tree(root, false).SelectMany(g => g.comps).OfType<MonoBehaviour>().ToList())
                if (!m.awoken && m.gameObject.activeInHierarchy) { m.awoken = true; Send(m, "Awake"); }
        }

        static bool Live(Behaviour b) => !b.destroyed && b.enabled && b.gameObject.activeInHierarchy;

        /// <summary>Runs frames at 60 a second, each in Unity's order of messages.</summary>
        public static void Step(int frames = 1)
        {
            for (int f = 0; f < frames; f++) Frame();
        }

        static void Frame()
        {
            Time.frameCount++;
            Time.time += Time.deltaTime;
            var all = Objects(false).SelectMany(g => g.comps).OfType<Behaviour>().ToList();
            foreach (var m in all.OfType<MonoBehaviour>())
                if (!m.started && Live(m)) { m.started = true; Send(m, "Start"); }
            if (Time.timeScale > 0)
            {
                // FixedUpdate runs exactly once a frame here whenever timeScale is above zero,
                // whereas Unity runs it zero or more times a frame on its own fixed timestep.
                Broadcast(all, "FixedUpdate");
                // Only enabled box colliders are tested and only OnTriggerEnter is sent, whereas
                // Unity also sends OnTriggerStay and OnTriggerExit and handles its other collider
                // shapes.
                Triggers();
            }
            Broadcast(all, "Update");
            foreach (var co in coroutines.ToList())
                if (!co.owner || !co.owner.gameObject.activeInHierarchy) coroutines.Remove(co);
                else if (Time.time >= co.resumeAt && Time.frameCount > co.startFrame) Resume(co);
            foreach (var inv in invokes.ToList())
                if (!inv.owner) invokes.Remove(inv);
                else if (Live(inv.owner) && Time.time >= inv.next) { inv.next += inv.rate; Send(inv.owner, inv.method); }
            Broadcast(all, "LateUpdate");
            guiButtons.Clear();
            Broadcast(all, "OnGUI");
            gizmos.Clear();
            Broadcast(all, "OnDrawGizmos");
            MouseMessages();
            mouseDown = mouseUp = false;
            keys.Clear();
            foreach (var o in destroyQueue.ToList())
                if (o is GameObject g) Kill(g);
                else { o.destroyed = true; ((Component)o).gameObject.comps.Remove((Component)o); }
            destroyQueue.Clear();
            if (pending != null) LoadScene(pending);
        }

        static void Broadcast(List<Behaviour> all, string message)
        {
            foreach (var b in all) if (Live(b)) Send(b, message);
        }

        static void Kill(GameObject g)
        {
            foreach (var d in Tree(g, true).ToList())
            {
                d.destroyed = true;
                foreach (var c in d.comps) c.destroyed = true;
            }
            if (g.transform.parent is null) roots.Remove(g); else g.transform.parent.children.Remove(g.transform);
        }

        internal static void Resume(Coroutine co)
        {
            bool more;
            try { more = co.routine.MoveNext(); }
            catch (Exception e) { Debug.LogError(e); more = false; }
            if (!more) { coroutines.Remove(co); return; }
            co.startFrame = Time.frameCount;
            co.resumeAt = co.routine.Current is WaitForSeconds w ? Time.time + w.seconds : 0;
            if (!coroutines.Contains(co)) coroutines.Add(co);
        }

        static bool Body(Collider c) => c.GetComponent<Rigidbody>() is Rigidbody r && r.detectCollisions;

        /// <summary>OnTriggerEnter to both objects when two boxes start to overlap and one of them has a Rigidbody.</summary>
        static void Triggers()
        {
            var boxes = Colliders().Select(c => (box: c, body: Body(c), min: c.Min, max: c.Max)).ToList();
            var now = new HashSet<(Collider, Collider)>();
            var enters = new List<(Collider, Collider)>();
            for (int i = 0; i < boxes.Count; i++)
            {
                var a = boxes[i];
                if (!a.body) continue;
                for (int j = 0; j < boxes.Count; j++)
                {
                    var b = boxes[j];
                    if (i == j || (j < i && b.body) || a.min.x > b.max.x || b.min.x > a.max.x || a.min.y > b.max.y || b.min.y > a.max.y
                        || a.min.z > b.max.z || b.min.z > a.max.z) continue;
                    var pair = (a.box, b.box);
                    now.Add(pair);
                    if (!overlaps.Contains(pair)) enters.Add(pair);
                }
            }
            overlaps = now;
            foreach (var (a, b) in enters)
            {
                SendAll(a.gameObject, "OnTriggerEnter", b);
                SendAll(b.gameObject, "OnTriggerEnter", a);
            }
        }

        /// <summary>
        /// Only OnMouseExit, OnMouseDown and OnMouseUpAsButton are sent here; Unity also sends
        /// OnMouseEnter, OnMouseOver, OnMouseDrag and OnMouseUp.
        /// </summary>
        static void MouseMessages()
        {
            var cam = Camera.main;
            GameObject over = cam && Physics.Raycast(cam.ScreenPointToRay(mouse), out var hit) ? hit.collider.gameObject : null;
            if (hover && hover != over) SendAll(hover, "OnMouseExit");
            if (mouseDown && over) { pressed = over; SendAll(over, "OnMouseDown"); }
            if (mouseUp && pressed)
            {
                if (pressed == over) SendAll(over, "OnMouseUpAsButton");
                pressed = null;
            }
            hover = over;
        }

        static void SendAll(GameObject g, string message, object arg = null)
        {
            foreach (var m in g.comps.OfType<MonoBehaviour>().ToList())
                if (Live(m)) Send(m, message, arg);
        }

        /// <summary>Calls a message method, public or private, as Unity does; an exception is logged and play goes on.</summary>
        internal static void Send(Component c, string message, object arg = null)
        {
            var key = (c.GetType(), message);
            if (!methods.TryGetValue(key, out var mi))
            {
                for (var t = key.Item1; mi == null && t != null; t = t.BaseType)
                    mi = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == message && m.GetParameters().Length <= 1);
                methods[key] = mi;
            }
            if (mi == null) return;
            try { mi.Invoke(c, mi.GetParameters().Length == 0 ? null : new[] { arg }); }
            catch (TargetInvocationException e) { Debug.LogError(e.InnerException); }
        }

        /// <summary>Copies an object with its children and components; references inside the copy point at the copy.</summary>
        internal static Object Instantiate(Object original)
        {
            if (original is Component comp) return Instantiate(comp.gameObject) is GameObject g ? g.comps[comp.gameObject.comps.IndexOf(comp)] : null;
            if (!(original is GameObject src)) return original.Copy();
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            var copy = CopyTree(src, null, map);
            copy.name += "(Clone)";
            foreach (var c in map.Values.OfType<Component>().Where(c => !(c is Transform)))
                foreach (var f in Fields(c.GetType()))
                {
                    var v = f.GetValue(c);
                    if (v is Object o && map.TryGetValue(o, out var n)) f.SetValue(c, n);
                    else if (v is Object[] arr)
                    {
                        var a = (Object[])arr.Clone();
                        for (int i = 0; i < a.Length; i++) if (a[i] is Object e && map.TryGetValue(e, out var m)) a[i] = m;
                        f.SetValue(c, a);
                    }
                }
            Awake(copy);
            return copy;
        }

        static GameObject CopyTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
        {
            var go = new GameObject(src.name) { tag = src.tag, selfActive = src.selfActive };
            map[src] = go;
            map[src.transform] = go.transform;
            if (parent) go.transform.SetParentKeepLocal(parent);
            go.transform.localPosition = src.transform.localPosition;
            go.transform.localRotation = src.transform.localRotation;
            go.transform.localScale = src.transform.localScale;
            foreach (var c in src.comps.Skip(1))
            {
                var k = (Component)c.Copy();
                k.gameObject = go;
                if (k is MonoBehaviour m) m.awoken = m.started = false;
                if (k is Animator an) an.parameters = new Dictionary<string, int>(an.parameters);
                go.comps.Add(k);
                map[c] = k;
            }
            foreach (var child in src.transform.children.ToList()) CopyTree(child.gameObject, go.transform, map);
            return go;
        }

        static FieldInfo[] Fields(Type type)
        {
            if (!fields.TryGetValue(type, out var fs))
            {
                var list = new List<FieldInfo>();
                for (var t = type; t != typeof(Component); t = t.BaseType)
                    list.AddRange(t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly));
                fields[type] = fs = list.ToArray();
            }
            return fs;
        }
    }

    public static class Time
    {
        public static float timeScale = 1, time;
        public static int frameCount;
        /// <summary>
        /// Each frame lasts a fixed sixtieth of a second scaled by timeScale, unlike Unity, where
        /// deltaTime follows the real duration of the last frame.
        /// </summary>
        public static float deltaTime => timeScale / 60f;
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
    public struct Touch { public Vector2 position; public TouchPhase phase; }

    public static class Input
    {
        public static Vector3 mousePosition => Engine.mouse;
        /// <summary>
        /// Touch input is always empty here, whereas Unity reports the current touches on
        /// touchscreen devices.
        /// </summary>
        public static Touch[] touches => new Touch[0];
        public static bool GetMouseButton(int button) => button == 0 && Engine.mouseHeld;
        /// <summary>
        /// Only "Fire1" is known, and it is tied to the mouse release; any other name gives false,
        /// while Unity looks button names up in its input settings.
        /// </summary>
        public static bool GetButtonUp(string buttonName) => buttonName == "Fire1" && Engine.mouseUp;
        public static bool GetKeyDown(string name) => Engine.keys.Contains(name);
    }

    public static class Application
    {
        public static readonly List<string> openedURLs = new List<string>();
        public static string loadedLevelName => Engine.scene;

        public static void LoadLevel(string name)
        {
            if (Engine.scenes.ContainsKey(name)) Engine.pending = name;
            else Debug.LogError("Scene '" + name + "' couldn't be loaded: it is not registered");
        }

        public static void OpenURL(string url) { openedURLs.Add(url); Debug.Log("OpenURL " + url); }

        /// <summary>Writes a blank 1x1 PNG placeholder: nothing is rendered here.</summary>
        public static void CaptureScreenshot(string filename) =>
            File.WriteAllBytes(filename, Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAAC0lEQVR4nGNgAAIAAAUAAXpeqz8AAAAASUVORK5CYII="));
    }

    public static class Resources
    {
        public static Object Load(string path) => Engine.resources.TryGetValue(path, out var o) ? o : null;
        public static Object Load(string path, Type systemTypeInstance) => Load(path) is Object o && systemTypeInstance.IsInstanceOfType(o) ? o : null;
    }

    /// <summary>Kept in PlayerPrefs.txt in the working directory, one key=value a line.</summary>
    public static class PlayerPrefs
    {
        const string FileName = "PlayerPrefs.txt";
        internal static Dictionary<string, int> data;

        static Dictionary<string, int> Data => data ??= File.Exists(FileName)
            ? File.ReadAllLines(FileName).Select(l => l.Split('=')).Where(p => p.Length == 2).ToDictionary(p => p[0], p => int.Parse(p[1]))
            : new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue = 0) => Data.TryGetValue(key, out var v) ? v : defaultValue;

        /// <summary>
        /// Every call rewrites the whole file at once, whereas Unity keeps changes in memory until
        /// PlayerPrefs.Save is called or the application quits.
        /// </summary>
        public static void SetInt(string key, int value)
        {
            Data[key] = value;
            File.WriteAllLines(FileName, Data.Select(p => p.Key + "=" + p.Value));
        }
    }

    public static class Screen
    {
        /// <summary>
        /// The screen size is fixed at 1280 by 720 instead of Unity's real window size.
        /// </summary>
        public static int width => 1280;
        public static int height => 720;
        public static int sleepTimeout;
    }

    public static class SleepTimeout { public const int NeverSleep = -1; }

    public static class Debug
    {
        public static void Log(object message) => Engine.log.WriteLine(message);
        public static void LogError(object message) => Engine.log.WriteLine("Error: " + message);
        public static void DrawLine(Vector3 start, Vector3 end, Color color) => Engine.log.WriteLine($"DrawLine {start} {end} {color}");
    }

    /// <summary>Lists each button it is asked for; one answers true on the frame the pointer is released inside it.</summary>
    public static class GUI
    {
        public static bool Button(Rect position, string text)
        {
            Engine.guiButtons.Add((text, position));
            return Engine.mouseUp && position.Contains(new Vector2(Engine.mouse.x, Screen.height - Engine.mouse.y));
        }
    }

    /// <summary>Records what is drawn, as the editor's scene view would show it.</summary>
    public static class Gizmos
    {
        public static Color color = Color.white;
        public static void DrawSphere(Vector3 center, float radius) => Engine.gizmos.Add($"sphere {color} at {center} radius {radius}");
    }
}
