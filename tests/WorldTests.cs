/*
 * Covers scene parts outside the driving itself: the traffic light and its crossing node, the
 * conductor, scenery upkeep, developer tools and the older title screens. Each test starts from a
 * level or title scene, advances with waits and checks objects by name, their components, and
 * counts from Engine.Objects. Any searches Engine.Objects(true), while Get goes through
 * GameObject.Find, which uses Engine.Objects(false).
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class WorldTests : Play
{
    /// <summary>
    /// The light starts red. After wait 425 it is green with a green light colour while the
    /// crossing node is still red; the node follows 240 waits later, and by then no Walker is
    /// found. Another 360 turns the light red, and the node follows 240 after that.
    /// </summary>
    [Fact]
    public void TrafficLightSwitchesAndItsNodeFollowsWhileWalkersVanishInTriggers()
    {
        Level("Level1");
        var light = Object.FindObjectOfType<TrafficLight>();
        var node = Get("CrossingNode").GetComponent<Waypoint>();
        Assert.True(light.redLight);
        Assert.Equal(2, Engine.Objects(false).Count(g => g.name == "Walker"));
        Do("wait 425");
        Assert.False(light.redLight);
        Assert.Equal(Color.green, light.GetComponent<Light>().color);
        Assert.True(node.redLight);
        Do("wait 240");
        Assert.False(node.redLight);
        Assert.Null(Get("Walker"));
        Do("wait 360");
        Assert.True(light.redLight);
        Do("wait 240");
        Assert.True(node.redLight);
    }

    /// <summary>
    /// Boarding scores 130: three passengers and the conductor's AI at 30 each, plus the
    /// conductor's 10. The conductor is replaced by a Respavn copy until the train reaches x 109 to
    /// 112, where it reappears at its start position heading for DoorPoint.
    /// </summary>
    [Fact]
    public void TheConductorScoresTenAtTheDoorAndComesBackOnceThePlayerIsFarAway()
    {
        Level("Level1");
        var start = Get("Conductor").transform.position;
        Do("tap open_door", "wait 600", "tap open_door");
        Assert.Null(Get("Conductor"));
        Assert.True(Get("Respavn(Clone)"));
        Assert.Equal(3 * 30 + 30 + 10, Control.score);
        Do("press acceleration_btn 1");
        Until(() => Get("Conductor"));
        Assert.Null(Get("Respavn(Clone)"));
        Assert.InRange(X("PLAYER"), 109, 112);
        Near(start, Get("Conductor").transform.position);
        Assert.Same(Get("DoorPoint"), Get("Conductor").GetComponent<AI>().exitObj);
    }

    [Fact]
    public void SceneUpkeepPartsDoWhatTheirCodeSays()
    {
        Level("Level1");
        // The StationHall objects are gathered first, so that after the trip the check can show
        // the originals are gone and two copies stand in their place.
        var far = Engine.Objects(true).Where(g => g.name == "StationHall").ToList();
        var bot = Get("Oncoming").transform.position.x;
        var particles = Get("Smoke").GetComponent<ParticleSystem>();
        Do("wait 20");
        Assert.True(particles.isPlaying);
        Assert.False(Any("Central").activeSelf);
        Assert.True(Shown("Building1"));
        Assert.False(Shown("Building2"));
        Assert.False(Engine.Objects(true).Last(g => g.name == "ForestTree").GetComponent<Renderer>().enabled);
        var trees = GameObject.FindGameObjectsWithTag("TREE");
        // Between 1 and 11 TREE objects remain in all, and every one found by tag is within 100 of
        // the player.
        Assert.InRange(Engine.Objects(true).Count(g => g.tag == "TREE"), 1, 11);
        Assert.All(trees, t => Assert.True(Vector3.Distance(t.transform.position, Get("PLAYER").transform.position) < 100));
        Assert.True(Get("Lamp(Clone)"));
        Assert.True(Get("Oncoming").transform.position.x < bot);
        Assert.Equal("surfaceMaterial", Get("RoadSurface").GetComponent<Renderer>().sharedMaterial.name);
        Assert.Equal(0.8f, Get("RoadSurface").GetComponent<Renderer>().sharedMaterial.color.a, 3);
        Assert.Equal("surfaceAlphaMaterial", Get("PathSurface").GetComponent<Renderer>().sharedMaterial.name);
        Assert.Equal(5, Get("Dashboard").GetComponent<Renderer>().sortingOrder);
        Assert.Equal(1000, Get("Sky").GetComponent<Renderer>().sharedMaterial.renderQueue);
        Do("press acceleration_btn 1", "wait 1300");
        Assert.All(far, h => Assert.False(h));
        Assert.Equal(2, Engine.Objects(false).Count(g => g.name == "StationHall(Clone)"));
        Assert.Equal(X("PLAYER"), X("TrainShadow"), 2);
        Assert.Equal(0, Get("TrainShadow").transform.position.y);
        Assert.True(Any("Central").activeSelf);
        // entering the respawn trigger again replaces the copies once more
        Get("Respawn").transform.position = Get("PLAYER").transform.position;
        Do("wait 2");
        Assert.Equal(2, Engine.Objects(false).Count(g => g.name == "StationHall(Clone)"));
        Until(() => !particles.isPlaying, 800);
        // past 1000 trees, the ones switched off by distance come back on as the player nears
        var thinner = ((GameObject)Object.Instantiate(Get("TreeThinner"))).GetComponent<treeopt>();
        thinner.player = new GameObject("Spot");
        var grove = Enumerable.Range(0, 1001).Select(k => new GameObject("GroveTree") { tag = "TREE" }).ToList();
        grove.ForEach(t => t.transform.position = new Vector3(1000, 0, 0));
        Do("wait 2");
        Assert.All(grove, t => Assert.False(t.activeSelf));
        thinner.player.transform.position = new Vector3(1000, 0, 0);
        Do("wait 120");
        Assert.All(grove, t => Assert.True(t.activeSelf));
    }

    [Fact]
    public void DeveloperToolsCountSpawnShootAnimateAndDrawGizmos()
    {
        Level("Level1");
        // screenshot1.png already exists, so the two f9 presses write screenshot2 and screenshot3
        // and leave it untouched.
        File.WriteAllText("screenshot1.png", "old");
        Do("key f9", "key f9");
        Assert.True(File.Exists("screenshot2.png") && File.Exists("screenshot3.png"));
        Assert.Equal("old", File.ReadAllText("screenshot1.png"));
        var overlay = Object.FindObjectOfType<CameraGUI>();
        // The overlay counts 11 nodes in x and starts y at 1; each Ground tap spawns a
        // GroundWalker and raises y by one.
        Assert.Equal(11, overlay.x);
        Assert.Equal(1, overlay.y);
        Assert.Contains("[GUI button] # if nodes = 11", Player.Show());
        Do("tap Ground");
        Assert.Equal(2, overlay.y);
        Assert.True(Get("GroundWalker(Clone)"));
        // a walker spawned more than 5 units from every node heads for the nearest one
        Get("GroundNode").transform.position += new Vector3(10, 0, 0);
        Do("tap Ground", "wait 2");
        Assert.Same(Get("GroundNode"), Engine.Objects(false).Last(g => g.name == "GroundWalker(Clone)").GetComponent<AI>().curNode);
        Assert.Equal(1, Get("AnimTester").GetComponent<Animator>().parameters["switch"]);
        Assert.Contains("sphere red at (200.00, 2.00, 0.00) radius 1", Engine.gizmos);
    }

    /// <summary>
    /// Screen1 holds one intro music object; play_bt starts the fade in and Screen2 loads after
    /// wait 120. On Screen3, ok_bt shows FaderText and reloads Screen3, while back_bt returns to
    /// Screen2.
    /// </summary>
    [Fact]
    public void OldTitleFlowFadesLoadsAndOpensTheStorePage()
    {
        Boot("Screen1");
        Assert.Single(Engine.Objects(true), g => g.name == "Music_intro");
        Do("tap play_bt");
        Assert.Equal(ScreenFader.FadeState.In, Object.FindObjectOfType<ScreenFader>().fadeState);
        Assert.Contains("scene Screen2", Do("wait 120"));
        Do("tap MoreGames");
        Assert.Equal("https://www.google.ru/?gws_rd=ssl", Application.openedURLs.Last());
        Boot("Screen3");
        Do("tap ok_bt", "wait 30");
        Assert.True(Shown("FaderText"));
        Assert.Contains("scene Screen3", Do("wait 120"));
        Boot("Screen3");
        Assert.Contains("scene Screen2", Do("tap back_bt", "wait 120"));
    }
}
