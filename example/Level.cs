// The level scene (Game1..Game5, Game, Game6): a line of three stations and everything the level's
// scripts look up by name, tag or field. The scene names differ only by name, which Control.AddScore
// and LevelUnLocker read. With Global.reverse the train starts at the far end and drives the line
// the other way.
using System;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;

public static partial class Scenes
{
    /// <summary>Stations along the track (x), with the platform's side: +1 on the left of forward travel, -1 on the right.</summary>
    static readonly (float x, string name, int side)[] Line = { (0, "Park", 1), (200, "Central", -1), (400, "Depot", 1) };
    const float ExitAhead = 15, CarGap = 6;

    static void Level()
    {
        bool rev = Global.reverse;
        float dir = rev ? -1 : 1, yaw = rev ? 270 : 90;
        float X(float u) => rev ? Line[2].x - u : u;   // u: distance along the direction of travel from the first station
        GameObject Track(string name, float u) => Obj(name, X(u)).Box(1, 4, 4);
        var travel = rev ? Line.Reverse().ToArray() : Line;

        // ---- GUI, seen by the GUI camera near y = -100, so that UI.y + 100 is the lever value ----
        var guiCam = Cam("GUICamera", 0, -100, -10);
        var gui = Obj("GUI", 0, -100);
        gui.Add<UI>();
        GameObject Btn(string name, float x, float y) { var b = Button(name, x, y, gui); b.Add<Button>(); return b; }
        Renderer Sign(string name, float x, float y) { var r = Obj(name, x, y, -0.2f, gui).Add<SpriteRenderer>(s => s.sprite = new Sprite(name)); r.enabled = false; return r; }
        var accel = Btn("acceleration_btn", -7, 0);
        accel.GetComponent<BoxCollider>().size = new Vector3(1.5f, 5, 1);
        var control = Obj("Control").Add<Control>();
        control.gameObject.Add<AudioSource>();
        control.GUICam = guiCam;
        control.Icon_acceleration = Obj("Icon_acceleration", 0, -2.5f, -0.1f, accel).Sprite("lever");
        Btn("stop_btn", -5, -3);
        control.openDoor = Btn("open_door", 5, -3);
        control.openDoor.GetComponent<Renderer>().enabled = false;
        control.sprite_open = new Sprite("door_open");
        control.sprite_close = new Sprite("door_closed");
        foreach (var (n, x, y) in new[] { ("camera_btn", 7f, 2f), ("toot_btn", 5f, 2f), ("pause_btn", 7.5f, 4f) }) Btn(n, x, y);
        GameObject Hidden(string n, float y) { var b = Btn(n, 0, y); b.GetComponent<Renderer>().enabled = false; return b; }
        control.resume = Hidden("resume_btn", 1.5f);
        control.replay = Hidden("replay_btn", 0);
        control.quit = Hidden("quit_btn", -1.5f);
        control.scoreText = Text("Score", "0", -2, 4, gui);
        control.GOURL = Obj("GOURL", 0, 3, -0.1f, gui).Sprite("more_games");
        control.spriteLevelCompl = Obj("spriteLevelCompl", 0, 0, -0.3f, gui).Sprite("level_complete").Inactive();
        control.snd1 = Obj("ButtonSound", 0, 0, 0, gui).Add<AudioSource>();
        (control.sound_door, control.Butt, control.ad, control.ad1, control.Toot) =
            (new AudioClip("door"), new AudioClip("button"), new AudioClip("announcement1"), new AudioClip("announcement2"), new AudioClip("horn"));
        control.screenFader = Fader(-0.5f, gui);
        Obj("Dashboard", 0, -4.5f, 0.5f, gui).Sprite("dashboard").Add<OrderAndLayer>(o => o.Order = 5);

        // ---- the train: head car, two cars following it, the tail marker, and the Train body with the cab camera ----
        var body = Obj("Train", X(ExitAhead));
        body.transform.eulerAngles = new Vector3(0, yaw, 0);
        body.Add<MeshRenderer>();
        body.Add<AudioSource>(a => a.clip = new AudioClip("engine"));
        var train = body.Add<Train>();
        train.control = control;
        train.Pointer = Text("Pointer", "0km/h", 2, 4, gui).gameObject;
        control.Train = body;
        control.cam = Cam("Main Camera", 0, 0, 0, "MainCamera", body);
        control.Cabin = Obj("Cabin", 0, 0, 0, body).Sprite("cabin");
        control.center = Obj("center", 0, 1, 0, body);
        control.spawn = new[] { Obj("spawn1", 3, 0, -3, body), Obj("spawn2", 3, 0, -9, body) };
        GameObject previous = null;
        var doors = new Animator[2];
        foreach (var (name, k) in new[] { ("PLAYER", 0), ("tt11", 1), ("tt22", 2) })
        {
            var car = Obj(name, X(ExitAhead - k * CarGap), 0, 0, null, k == 0 ? "Player" : null);
            car.transform.eulerAngles = new Vector3(0, yaw, 0);
            car.Add<MeshRenderer>();
            var tc = car.Add<trainCar>(c => { c.control = control; c.trainScr = train; c.engine = k == 0; c.Train = body; c.target = previous ?? car; c.trainDistCorrector = CarGap; });
            if (k == 0)
            {
                car.Box(2, 2, 2).Add<Rigidbody>();
                train.trainCar = control.trainCar = tc;
                tc.audiobrakes = Obj("BrakeSound", 0, 0, 0, body).Add<AudioSource>(a => a.clip = new AudioClip("brakes"));
                tc.audiost = Obj("StartSound", 0, 0, 0, body).Add<AudioSource>(a => a.clip = new AudioClip("start"));
            }
            else doors[k - 1] = Obj("door" + k, 0, 0, 0, car).Add<Animator>();
            previous = car;
        }
        Obj("TrainEnd", 0, 0, -4, previous, "end").Box(2, 2, 2).Add<Rigidbody>();
        control.traindoor = doors;

        // After the Train, so that the return to Menu3 restores the time scale after the Train's last Lose of that frame.
        var addon = Obj("AddonControl").Add<ControlAddon>();
        addon.engine = (SpriteRenderer)Sign("EngineWarning", -3, 2);
        addon.stationFailed = Sign("StationFailed", 0, 2);
        addon.stopFailed = Sign("StopFailed", 0, 2.5f);
        addon.engineFailed = Sign("EngineFailed", 0, 1.5f);

        // ---- the track: path points, side and map triggers. trainCar heads for child i of Points and,
        // reversed, waits for the name Point(N-1-i): so the children stand in travel order, counted from the end ----
        var points = Obj("Points");
        const int count = 42;
        for (int k = 0; k < count; k++) Obj("Point" + (rev ? count - 1 - k : k + 1), X(25 + 10 * k), 0, 0, points);
        Track("MapInvertForw", 5);
        Track("MapInvertBack", 395);
        var semafor = Obj("SemaforManager").Add<SemaforManager>();
        (semafor.red, semafor.green, semafor.gray) = (new Texture("red"), new Texture("green"), new Texture("gray"));
        semafor.mat = new Material("semafor") { mainTexture = semafor.green };
        Track("SemaforPref", 60);
        Obj("Signal", X(58), 3, 2.5f).Add<MeshRenderer>(r => r.sharedMaterial = semafor.mat);
        var zone = Track("SpeedZone", 240).Add<cupofspeed>(z => { z.speedmax = 40; z.time = 8; z.limitimage = new Sprite("limit40"); z.engine = Sign("SpeedLimit", 3, 2).gameObject; });
        zone.gameObject.Add<BoxCollider>(b => { b.size = new Vector3(1, 4, 4); b.center = new Vector3(130 * dir, 0, 0); });

        // ---- the stations: platform, Exit at the platform's end, station cameras, waypoints and passengers ----
        var map = Obj("Map", 8, 0, 0, gui).Add<MapStation>();
        map.lineSpr = Obj("MapLine", 0, 0, 0, map.gameObject).Add<SpriteRenderer>(s => s.sprite = new Sprite("map_line"));
        map.trainSpr = Obj("MapTrain", 0, 0, -0.1f, map.gameObject).Add<SpriteRenderer>(s => s.sprite = new Sprite("map_train"));
        var icon = Obj("IconStation").Sprite("station_icon").Add<IconStation>();
        icon.text = Text("IconText", "", 0.5f, 0, icon.gameObject);
        map.prefPointStation = Engine.Prefab("IconStation", icon.gameObject);
        map.trPlayer = GameObject.Find("PLAYER").transform;
        map.targetStations = Line.Length;
        map.kmData = string.Join("*", travel.Select((s, i) => i + "|" + s.name + "|" + i * 200));
        Obj("LevelUnLocker").Add<LevelUnLocker>();
        var updater = Obj("Updater").Add<Updater>(u => u.train = body);
        Exit firstExit = null;
        GameObject firstDoor = null;
        var roots = travel.Select((s, i) =>
        {
            float u = i * 200, side = s.side;
            var root = Obj(s.name, s.x);
            root.Add<StationInfo>(info => { info.nameStation = s.name; info.nameSt2 = string.Empty; });
            var platform = Obj("Platform", 0, 0, 4 * side, root).Sprite("platform");
            var exit = Obj("Exit", ExitAhead * dir, 0, -4 * side, platform).Box(1, 4, 4).Add<Exit>();
            for (int c = 0; c < 3; c++) Obj("camst" + (c + 1), (c - 1) * 10, 3, 4 * side, platform, "camst");
            var door = Obj("DoorPoint", (ExitAhead - 5) * dir, 0, 1.2f * side, root, "exit").Box(1, 2, 1);
            var people = Obj("People", 0, 0, 0, root);
            for (int k = 0; k < 3; k++)
            {
                float nx = (ExitAhead - 3 - 2 * k) * dir;
                Obj("Node", nx, 0, 2.5f * side, root, "Node").Box(1, 1, 1).Add<MeshRenderer>().gameObject.Add<Rigidbody>().gameObject.Add<Waypoint>(w => w.possibleNodes = Enumerable.Repeat(w.gameObject, 4).ToArray());
                Walker("Passenger", nx, 2.5f * side, people).Add<AI>(a => { a.exitObj = door; a.exit1 = exit; });
            }
            people.Add<PeopleSpawn>(p => p.firstStation = i == 0);
            if (i > 0) Track("PeopleOn", u - 60).Add<TriggerPeople>(t => { t.pS = people.GetComponent<PeopleSpawn>(); t.on = true; });
            Track("PeopleOff", u + 40).Add<TriggerPeople>(t => { t.pS = people.GetComponent<PeopleSpawn>(); t.on = false; });
            Track(s.side > 0 ? "BOOLL" : "BOOLR", u + ExitAhead + 2);
            if (i == 0) { firstExit = exit; firstDoor = door; }
            return root;
        }).ToArray();
        updater.station = roots;
        Engine.Prefab("peoples", Obj("peoples").Sprite("crowd"));

        Extras(X, Track, yaw, body, firstExit, firstDoor, updater);
    }

    /// <summary>A person with what AI and the walkers use: a NavMeshAgent, an Animator, a Rigidbody and a box.</summary>
    static GameObject Walker(string name, float x, float z, GameObject parent = null)
    {
        var g = Obj(name, x, 0, z, parent).Sprite(name.ToLower()).Box(0.6f, 2, 0.6f);
        g.Add<NavMeshAgent>();
        g.Add<Animator>();
        g.Add<Rigidbody>();
        return g;
    }

    /// <summary>The scene's upkeep parts, the street with its walkers and traffic, and the developer tools.</summary>
    static void Extras(Func<float, float> X, Func<string, float, GameObject> Track, float yaw, GameObject body, Exit firstExit, GameObject firstDoor, Updater updater)
    {
        var player = GameObject.Find("PLAYER");
        // Far objects switched off by distance, a forest, thinned trees, oncoming trains.
        foreach (var (n, u) in new[] { ("Building1", 40f), ("Building2", 320f) }) Obj(n, X(u), 0, 15).Add<MeshRenderer>().gameObject.Add<Hide>();
        Obj("Billboard", X(100), 4, -15).Add<MeshRenderer>().gameObject.Add<Hide1>();
        var forest = Obj("Forest").Add<TreeOptimizator>();
        foreach (var u in new[] { 30f, 150f, 450f }) Obj("ForestTree", X(u), 0, 25, forest.gameObject).Add<MeshRenderer>();
        for (int k = 0; k < 12; k++) Obj("Tree", X(35 * k), 0, -20, null, "TREE").Add<MeshRenderer>();
        Obj("TreeThinner").Add<treeopt>(t => { t.player = player; t.dist = 100; });
        updater.trainbot = new[] { 150f, 420f }.Select(u =>
        {
            var bot = Obj("Oncoming", X(u), 0, -6).Sprite("metro_oncoming");
            bot.transform.eulerAngles = new Vector3(0, yaw + 180, 0);
            bot.Add<trainbot>(t => t.speed = 10);
            return bot;
        }).ToArray();
        // Station halls rebuilt from their prefabs as the train passes, the loop trigger, and spawned lamps.
        var halls = new[] { 0f, 400f }.Select(x => Obj("StationHall", x, 6, 12, null, "Station").Add<MeshRenderer>().gameObject).ToArray();
        var hallPrefab = Engine.Prefab("StationHall", Obj("StationHall", 0, 6, 12, null, "Station").Add<MeshRenderer>().gameObject);
        Track("Respawn", 100).Add<respawn>(r => r.prefab = new[] { hallPrefab, hallPrefab });
        Track("circle", 150).Add<circle>(c => c.Train = body);
        Obj("LampSpawner").Add<initiate>(i => i.prefab = Engine.Prefab("Lamp", Obj("Lamp", X(200), 5, 3).Add<Light>().gameObject));
        Obj("Smoke", X(420), 8, 20).Add<ParticleSystem>().gameObject.Add<REmitter>();
        Obj("TrainShadow").Add<SmoothFollowTarget>(f => { f.target = player.transform; f.height = 0; });
        Engine.Prefab("surfaceMaterial", new Material("surfaceMaterial"));
        Engine.Prefab("surfaceAlphaMaterial", new Material("surfaceAlphaMaterial"));
        foreach (var (n, type, z) in new[] { ("Road", RoadType.Diezel, 30f), ("Path", RoadType.Asphalt, 35f) })
        {
            var road = Obj(n, X(60), 0, z).Add<MarkerScript>(m => { m.objectScript.materialType = type; m.objectScript.surfaceOpacity = 0.8f; });
            Obj(n + "Surface", 0, 0, 0, road.gameObject).Add<MeshRenderer>().gameObject.Add<SurfaceScript>();
        }
        Obj("Sky", 0, 50, 100).Add<SpriteRenderer>(s => s.sharedMaterial = new Material("sky")).gameObject.Add<SetRenderQueue>(q => { q.queue = 1000; q.queues = new[] { 1000 }; });

        // The street: a traffic light with its crossing node, walkers heading for their marks, a conductor who respawns.
        var light = Obj("TrafficLight", X(30), 3, 40).Add<Light>().gameObject.Add<TrafficLight>().gameObject;
        Obj("CrossingNode", X(30), 0, 38, null, "Node").Box(1, 1, 1).Add<MeshRenderer>().gameObject.Add<Rigidbody>().gameObject
            .Add<Waypoint>(w => { w.trafficNode = true; w.trafficLight = light; w.manual = true; w.possibleNodes = new GameObject[4]; });
        foreach (var (x, z) in new[] { (10f, 45f), (30f, 48f) })
        {
            Obj("BotMark", X(x), 0, z + 6, null, "botout").Box(1, 2, 1);
            Walker("Walker", X(x), z).Add<botout>();
        }
        var conductor = Walker("Conductor", X(ExitAhead - 7), 3.5f);
        conductor.Add<CharHit>();
        conductor.Add<AI>(a => { a.exitObj = firstDoor; a.exit1 = firstExit; });
        Engine.Prefab("Conductor", (GameObject)Object.Instantiate(conductor)).name = "Conductor";
        Engine.Prefab("Respavn", Obj("Respavn").Add<Respavn>().gameObject);

        // Developer tools: the overlay camera over a patch of ground, screenshots, an animator tester, a gizmo.
        var dev = Cam("DevCamera", 0, 20, -60);
        dev.transform.eulerAngles = new Vector3(90, 0, 0);
        dev.orthographicSize = 12;
        var walker = Walker("GroundWalker", 0, 0);
        walker.Add<AI>(a => { a.exitObj = firstDoor; a.exit1 = firstExit; });
        dev.gameObject.Add<CameraGUI>(c => { c.stats = true; c.AI = Engine.Prefab("GroundWalker", walker); });
        Obj("Ground", 0, -1, -60, null, "Ground").Box(20, 1, 20).Add<MeshRenderer>();
        Obj("GroundNode", 3, 0, -60, null, "Node").Box(1, 1, 1).Add<MeshRenderer>().gameObject.Add<Rigidbody>().gameObject.Add<Waypoint>(w => w.possibleNodes = new GameObject[4]);
        Obj("DevTools").Add<TakeScreenshot>();
        var tester = Obj("AnimTester", 0, 0, -80);
        tester.Add<TestAnim>(t => t.animator = tester.Add<Animator>());
        Obj("GizmoMarker", X(200), 2, 0).Add<GizmoPoint>();
    }
}
