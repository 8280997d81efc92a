// The player's scenes: what the Unity editor's scene files would hold, built from the game's own
// components and named as the scripts look them up. Art is a blank placeholder: a sprite or material
// is only a name.
using System;
using UnityEngine;

public static partial class Scenes
{
    /// <summary>
    /// Maps each scene name to the method that builds it; the title screens are lambdas carrying
    /// their button names.
    /// </summary>
    public static void Register()
    {
        Engine.scenes["Menu1"] = Menu1;
        Engine.scenes["Menu2"] = Menu2;
        Engine.scenes["Menu3"] = Menu3;
        Engine.scenes["Screen1"] = () => TitleScreen<Screen1>("play_bt");
        Engine.scenes["Screen2"] = () => TitleScreen<Screen2>("MoreGames");
        Engine.scenes["Screen3"] = () => TitleScreen<Screen3>("back_bt", "ok_bt");
        // All seven level names share the one Level builder.
        foreach (var n in new[] { "Game", "Game1", "Game2", "Game3", "Game4", "Game5", "Game6" }) Engine.scenes[n] = Level;
    }

    // ---- helpers ----

    public static GameObject Obj(string name, float x = 0, float y = 0, float z = 0, GameObject parent = null, string tag = null)
    {
        var g = new GameObject(name);
        // The parent is set before localPosition, so x, y and z are relative to the parent, or
        // world coordinates when there is none; a null tag leaves the default tag.
        if (parent) g.transform.parent = parent.transform;
        g.transform.localPosition = new Vector3(x, y, z);
        if (tag != null) g.tag = tag;
        return g;
    }

    public static T Add<T>(this GameObject g, Action<T> init = null) where T : Component, new()
    {
        var c = g.AddComponent<T>();
        // The initialiser runs straight after AddComponent, so the fields it sets are in place
        // before the caller uses the component.
        init?.Invoke(c);
        return c;
    }

    public static GameObject Inactive(this GameObject g) { g.SetActive(false); return g; }

    public static GameObject Sprite(this GameObject g, string sprite) { g.Add<SpriteRenderer>(r => r.sprite = new Sprite(sprite)); return g; }

    /// <summary>
    /// Returns the object itself for chaining; depth defaults to 1.
    /// </summary>
    public static GameObject Box(this GameObject g, float w, float h, float d = 1) { g.Add<BoxCollider>(b => b.size = new Vector3(w, h, d)); return g; }

    public static TextMesh Text(string name, string text, float x, float y, GameObject parent = null) =>
        Obj(name, x, y, 0, parent).Add<TextMesh>(t => t.text = text);

    /// <summary>
    /// The sprite defaults to the object's own name; the 2 by 1 box is what Physics.Raycast can
    /// hit.
    /// </summary>
    public static GameObject Button(string name, float x, float y, GameObject parent = null, string sprite = null) =>
        Obj(name, x, y, 0, parent).Sprite(sprite ?? name).Box(2, 1);

    public static GameObject MenuButton(string name, float x, float y, GameObject parent = null, string sprite = null)
    {
        var b = Button(name, x, y, parent, sprite);
        b.Add<ButtonMy>();
        return b;
    }

    /// <summary>
    /// Unlike Obj, the tag comes before the parent here, as in Cam("Main Camera", 0, 0, 0,
    /// "MainCamera", body).
    /// </summary>
    public static Camera Cam(string name, float x, float y, float z, string tag = null, GameObject parent = null) =>
        Obj(name, x, y, z, parent, tag).Add<Camera>();

    /// <summary>A full-screen black sprite with a ScreenFader and its text.</summary>
    public static ScreenFader Fader(float z, GameObject parent = null)
    {
        var fader = Obj("Fader", 0, 0, z, parent).Add<ScreenFader>();
        fader.sprite = fader.gameObject.Add<SpriteRenderer>(r => r.sprite = new Sprite("black"));
        // The text object carries both the TextMesh and a MeshRenderer; fader.text is that
        // renderer, which ScreenFader switches on and off.
        fader.text = Text("FaderText", "Loading...", 0, 0, fader.gameObject).gameObject.Add<MeshRenderer>();
        return fader;
    }

    // ---- menus ----

    static void Menu1()
    {
        Cam("Main Camera", 0, 0, -10, "MainCamera");
        Obj("ON").Add<ON>();
        Obj("Events").Add<MyButtomEvents>();
        Text("Title", "Metro driver", 0, 3);
        MenuButton("playMenu1", 0, 0);
    }

    static void Menu2()
    {
        Cam("Main Camera", 0, 0, -10, "MainCamera");
        var events = Obj("Events").Add<MyButtomEvents>();
        events.Score = Text("Score", "0", 6, 4).gameObject;
        var select = Obj("TrainSelect").Add<TrainSelect>();
        string[] names = { "Train0", "Train1", "Train2" }, prices = { "900", "900", "1500" };
        select.trains = new GameObject[3];
        select.panels = new GameObject[3];
        select.title = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            select.trains[i] = Obj(names[i], 0, 1).Sprite("train" + i);
            // Panel text grows with the index: speeds 60, 80 and 100 km/h, doors 4, 5 and 6.
            select.panels[i] = Text("Panel" + i, "speed " + (60 + 20 * i) + " km/h, doors " + (4 + i), 0, -1).gameObject;
            select.title[i] = Text("Price" + i, "price " + prices[i], 0, 2.5f).gameObject;
            // Only train 0 and its panel and price start active; the others are switched off.
            if (i > 0) { select.trains[i].Inactive(); select.panels[i].Inactive(); select.title[i].Inactive(); }
        }
        select.buttonNext = MenuButton("NextTrain", 5, 0);
        select.buttonPrev = MenuButton("PrevTrain", -5, 0).Inactive();
        select.Play = MenuButton("playMenu2", 0, -3);
        select.Buy = MenuButton("BUY", 0, -3).Inactive();
        select.nameTrain = Text("TrainName", "Metro", 0, 3.5f);
        select.lockTrain = Obj("lockTrain", 0, 1).Sprite("lock").Inactive();
        MenuButton("mag", -6, 4).Add<ShowHideMag>(m => m.panel = Obj("ShopPanel", 0, 0, -1).Sprite("shop_panel").Inactive());
    }

    static void Menu3()
    {
        Cam("Main Camera", 0, 0, -10, "MainCamera");
        Obj("Events").Add<MyButtomEvents>();
        var container = Obj("LevelContainer").Add<LevelContainer>(c => c.spriteUnLock = new Sprite("level_open"));
        for (int i = 0; i < 10; i++)
        {
            // Ten buttons in two rows of five: x = -6 + (i % 5) * 3 gives -6, -3, 0, 3, 6, and the
            // first five sit at y 2, the rest at -1; i = 7 gives Level8 at (0, -1), with an empty
            // Label child.
            var b = MenuButton("Level" + (i + 1), -6 + (i % 5) * 3, i < 5 ? 2 : -1, container.gameObject, "level_locked");
            Text("Label" + (i + 1), "", 0, 0, b);
        }
        MenuButton("Back", -6, -4);
    }

    // ---- the old title flow ----

    /// <summary>A title screen: its script with a click sound, a GUI camera, a ScreenFader with its text, and its buttons.</summary>
    static void TitleScreen<T>(params string[] buttons) where T : MonoBehaviour, new()
    {
        // Tagged MainCamera so that Camera.main finds this GUI camera.
        var cam = Cam("GUICamera", 0, 0, -10, "MainCamera");
        var fader = Fader(-1);
        var screen = Obj(typeof(T).Name);
        screen.Add<AudioSource>();
        var script = screen.Add<T>();
        // Sets fields by name through reflection, so T must declare public fields Butt,
        // screenFader and GUICam; for a missing one GetField returns null and SetValue throws.
        void Set(string field, object value) => typeof(T).GetField(field).SetValue(script, value);
        Set("Butt", new AudioClip("button"));
        Set("screenFader", fader);
        Set("GUICam", cam);
        // Buttons stand 6 units apart from x = -3: one button at -3, two at -3 and 3.
        for (int i = 0; i < buttons.Length; i++) Button(buttons[i], -3 + 6 * i, -2);
        // The intro music prefab is registered only when Resources.Load finds nothing under that
        // name.
        if (!Resources.Load("Music_intro")) Engine.Prefab("Music_intro", Obj("Music_intro").Add<AudioSource>(a => a.clip = new AudioClip("intro")).gameObject);
    }
}
