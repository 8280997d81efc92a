/*
 * Drives whole levels through the Play helpers: each test boots Menu3 with saved prefs, taps a
 * level, then sends tap, press, release, key and wait commands, or steps frames until a condition
 * holds. The checks read the scene back by object name: positions, sprites, text meshes, audio
 * play counts, Control's static flags and score, Time.timeScale and saved PlayerPrefs. Do joins
 * the output of every command, so a scene load is caught by searching it for "scene Name". Static
 * state such as Control.control, Global.reverse and Global.right is read after each load, and
 * Level may be called again within one test to restart from the menu.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests : Play
{
    /// <summary>
    /// With LS=3 saved, level 4 is the furthest one open: its label shows its number and its sprite
    /// is the open one, while level 5's label stays empty and tapping it leaves Menu3 loaded.
    /// </summary>
    [Fact]
    public void UnlockedLevelsLoadInTheirDirectionAndLockedOnesDoNot()
    {
        Boot("Menu3", "LS=3");
        Assert.Equal("4", Text("Label4"));
        Assert.Equal("level_open", Get("Level4").GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal("", Text("Label5"));
        Assert.Contains("scene Menu3", Do("tap Level5", "wait"));
        // Level 4 runs scene Game1 reversed, so the train starts at x 385, turned 270 degrees
        // about y.
        Assert.Contains("scene Game1", Do("tap Level4", "wait"));
        Assert.True(Global.reverse);
        Assert.Equal(385, X("PLAYER"), 1);
        Assert.Equal(270, Get("PLAYER").transform.eulerAngles.y, 1);
    }

    /// <summary>
    /// Throttle 1 puts the lever icon at local y 1 and the brake puts it at -2.5, each held until
    /// release. Speed -2.5 is standstill, as the 0km/h reading shows, so a Speed above -2 means the
    /// train is moving. The wagons trail the engine at fixed x offsets of 6 and 12, and the train
    /// stays on z 0.
    /// </summary>
    [Fact]
    public void ThrottleMovesTheTrainAlongThePathAndTheBrakeStopsIt()
    {
        Level("Level1");
        Do("press acceleration_btn 1");
        Assert.Equal(1, Get("Icon_acceleration").transform.localPosition.y, 2);
        Do("wait 900", "release");
        Assert.True(Speed > -2, "speed eases up");
        // The start sound has played exactly once over the whole hold, and the brake sound below
        // does the same.
        Assert.Equal(1, Get("StartSound").GetComponent<AudioSource>().plays);
        Assert.True(X("PLAYER") > X("Point2"));
        Assert.Equal(0, Get("PLAYER").transform.position.z, 2);
        Assert.Equal(X("PLAYER") - 6, X("tt11"), 1);
        Assert.Equal(X("PLAYER") - 12, X("tt22"), 1);
        Do("press stop_btn");
        Assert.Equal(-2.5f, Get("Icon_acceleration").transform.localPosition.y, 2);
        Do("wait 500", "release");
        Assert.Equal(-2.5f, Speed);
        Assert.Equal("0km/h", Text("Pointer"));
        Assert.Equal(1, Get("BrakeSound").GetComponent<AudioSource>().plays);
    }

    [Fact]
    public void SpeedometerAndEngineSoundFollowTheSpeed()
    {
        Level("Level1");
        Do("press acceleration_btn 1", "wait 600");
        var sound = Get("Train").GetComponent<AudioSource>();
        // The reading is (Speed + 2.5) * 30 cut to an integer, and one less is also accepted: at
        // Speed -1 it must be 44 or 45 km/h.
        Assert.InRange(int.Parse(Text("Pointer").Replace("km/h", "")), (int)((Speed + 2.5f) * 30) - 1, (int)((Speed + 2.5f) * 30));
        Assert.NotEqual("0km/h", Text("Pointer"));
        // Pitch rises linearly from 0.3 at standstill: at Speed -1 it is 0.3 + 1.5 * 3 / 4 =
        // 1.425.
        Assert.Equal(0.3f + (Speed + 2.5f) * 3 / 4, sound.pitch, 2);
        Assert.True(sound.volume > 0.9f);
    }

    /// <summary>
    /// On a level's first frame the train stands at a station: the door button is shown, no Cabin
    /// is found, the camera sits at camst2 and one of two announcements has played.
    /// </summary>
    [Fact]
    public void AStationShowsTheDoorButtonAndItsCamerasAndLeavingRestoresTheCab()
    {
        Level("Level1");
        Do("wait 200");
        var control = Control.control;
        Assert.True(Control.Stantion);
        Assert.True(Shown("open_door"));
        Assert.False(Get("Cabin"));
        Near(Get("camst2").transform.position, control.cam.transform.position);
        Assert.Contains(control.GetComponent<AudioSource>().lastPlayed.name, new[] { "announcement1", "announcement2" });
        // The counter is read before leaving, so the check sees exactly one new request caused by
        // leaving the station.
        int ads = GBNHZshow.Instance.requests;
        Do("press acceleration_btn 1", "wait 650");
        Assert.False(Control.Stantion);
        Assert.False(Shown("open_door"));
        // Leaving puts the view back in the cab: Cabin is found again and the Train's own renderer
        // is hidden.
        Assert.True(Get("Cabin"));
        Assert.False(Shown("Train"));
        Assert.Equal(ads + 1, GBNHZshow.Instance.requests);
    }

    /// <summary>
    /// Each tap of open_door toggles the doors: opening plays the opendoor animation, the door_open
    /// sprite and the door clip, and the next tap closes them and clears Butt_door.
    /// </summary>
    [Fact]
    public void OpenDoorsSpawnACrowdOncePerStopAndPassengersBoard()
    {
        Level("Level1");
        Do("tap open_door");
        Assert.Equal("opendoor", Get("door1").GetComponent<Animator>().state);
        Assert.Equal("door_open", Get("open_door").GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal("door", Control.control.GetComponent<AudioSource>().lastPlayed.name);
        Do("tap open_door");
        Assert.Equal("closedoor", Get("door2").GetComponent<Animator>().state);
        Assert.False(Control.Butt_door);
        // After a third tap and the wait there are two peoples(Clone) copies in all, and every
        // passenger under Park is inactive after boarding.
        Do("tap open_door", "wait 600");
        Assert.Equal(2, Engine.Objects(true).Count(g => g.name == "peoples(Clone)"));
        Assert.All(Under<AI>("Park"), ai => Assert.False(ai.gameObject.activeSelf));
        // three passengers at 30 each, and the conductor (CharHit 10 and AI 30)
        Assert.Equal(3 * 30 + 40, Control.score);
        Assert.Equal("130", Text("Score"));
    }

    /// <summary>
    /// At a station the camera button steps through the station cameras, so camst3 follows the
    /// first tap and camst1 the second.
    /// </summary>
    [Fact]
    public void CameraButtonTogglesTheCabAndCyclesStationCameras()
    {
        Level("Level1");
        var control = Control.control;
        // At a station the view cycles from the second station camera over all three.
        Do("tap camera_btn");
        Assert.Equal(2, control.camN);
        Near(Get("camst3").transform.position, control.cam.transform.position);
        Do("tap camera_btn");
        Near(Get("camst1").transform.position, control.cam.transform.position);
        // Away from a station the button alternates between camN 0, the outside view with the
        // Train shown and no cab, and camN 1, the cab view with the camera at local (5, 1.2, 0.2).
        Do("press acceleration_btn 1", "wait 650", "release", "tap camera_btn");
        Assert.Equal(0, control.camN);
        Assert.False(Get("Cabin"));
        Assert.True(Shown("Train"));
        Do("tap camera_btn");
        Assert.Equal(1, control.camN);
        Assert.True(Get("Cabin"));
        Assert.Equal(new Vector3(5f, 1.2f, 0.2f).ToString(), control.cam.transform.localPosition.ToString());
    }

    [Fact]
    public void HornPlaysItsClip()
    {
        Level("Level1");
        Do("tap toot_btn");
        Assert.Equal("horn", Control.control.GetComponent<AudioSource>().lastPlayed.name);
    }

    /// <summary>
    /// Pause sets the time scale to 0, shows resume, replay and quit along with GOURL, and adds one
    /// request to GBNHZshow.
    /// </summary>
    [Fact]
    public void PauseFreezesTimeAndItsButtonsResumeReplayOrQuit()
    {
        Level("Level1");
        int ads = GBNHZshow.Instance.requests;
        Do("tap pause_btn", "wait");
        Assert.Equal(0, Time.timeScale);
        Assert.True(Shown("resume_btn") && Shown("replay_btn") && Shown("quit_btn") && Get("GOURL"));
        Assert.Equal(ads + 1, GBNHZshow.Instance.requests);
        Do("tap resume_btn");
        Assert.Equal(1, Time.timeScale);
        Assert.False(Shown("resume_btn"));
        Assert.Equal(ScreenFader.FadeState.Out, Control.control.screenFader.fadeState);
        // Replay reloads Game1, which makes a new Control, so the old reference must differ from
        // the new one and time runs again.
        var before = Control.control;
        Assert.Contains("scene Game1", Do("tap pause_btn", "tap replay_btn", "wait"));
        Assert.NotSame(before, Control.control);
        Assert.Equal(1, Time.timeScale);
        // Quit starts the fader fading in; Menu3 appears only in the output of the further wait
        // 40.
        Do("tap pause_btn", "tap quit_btn", "wait 30");
        Assert.Equal(ScreenFader.FadeState.In, Control.control.screenFader.fadeState);
        Assert.Contains("scene Menu3", Do("wait 40"));
    }

    /// <summary>
    /// Each failure freezes time at scale 0 and later falls back to Menu3, and Level restarts the
    /// run between the cases.
    /// </summary>
    [Fact]
    public void FailuresShowTheirSignFreezeTimeAndReturnToLevelSelect()
    {
        // leaving with the doors open (no sign of its own)
        Level("Level1");
        int ads = GBNHZshow.Instance.requests;
        Do("tap open_door", "press acceleration_btn 1");
        Until(() => Time.timeScale == 0);
        Assert.True(Control.Stantion);
        Assert.Equal(ads + 1, GBNHZshow.Instance.requests);
        // In this case the output of wait 63 shows Game1 loading again, and only the next wait
        // reaches Menu3.
        Assert.Contains("scene Game1", Do("wait 63"));
        Assert.Contains("scene Menu3", Do("wait"));

        // running a red signal
        Level("Level1");
        var semafor = Object.FindObjectOfType<SemaforManager>();
        Do("press acceleration_btn 1");
        Until(() => X("PLAYER") > 50);
        // Once the train is past x 50, the signal's timer is pushed to one short of targTime2, so
        // the signal changes while the train is on its way and it runs the red light.
        semafor.timer = semafor.targTime2 - 1;
        Until(() => Time.timeScale == 0);
        Assert.True(Shown("StopFailed"));
        Assert.Equal(0, Time.timeScale);
        Assert.Contains("scene Menu3", Do("release", "wait 65"));

        // passing a station without stopping
        Level("Level1");
        Do("press acceleration_btn 1");
        Until(() => Time.timeScale == 0);
        // Holding full throttle from the start carries the train past the second station, beyond x
        // 225, without stopping there.
        Assert.True(X("PLAYER") > 225);
        Assert.True(Shown("StationFailed"));
        Assert.True(Control.control.Pause);
        Assert.Contains("scene Menu3", Do("release", "wait 65"));

        // over the zone's limit
        Level("Level1");
        // Full throttle from the second station breaks the zone's limit; after the release and the
        // menu load the time scale is back to 1.
        ToNextStation();
        Do("press acceleration_btn 1");
        Until(() => Time.timeScale == 0);
        Assert.True(Shown("EngineFailed"));
        Assert.Contains("scene Menu3", Do("release", "wait 65"));
        Assert.Equal(1, Time.timeScale);
    }

    /// <summary>
    /// Throttle -1 from the second station, where the train stopped fully, leaves it without
    /// showing StationFailed.
    /// </summary>
    [Fact]
    public void StoppingFullyAtAStationLetsTheTrainGoOn()
    {
        Level("Level1");
        ToNextStation();
        Assert.True(Control.Stantion);
        Do("press acceleration_btn -1", "wait 600");
        Assert.False(Control.Stantion);
        Assert.False(Shown("StationFailed"));
        Assert.Equal(1, Time.timeScale);
    }

    /// <summary>
    /// Each frame's texture name is added only when it differs from the last one, so seen lists the
    /// phases in order: frames green, green, gray give "green gray ". Red must never show while
    /// isGreen is set. The loop runs targTime2 + targTime1 + 2 frames, which is long enough to see
    /// a whole cycle and the return to green.
    /// </summary>
    [Fact]
    public void SignalTurnsGreenBlinksTurnsRedAndRepeats()
    {
        Level("Level1");
        var semafor = Object.FindObjectOfType<SemaforManager>();
        string seen = "";
        for (int f = 0; f < semafor.targTime2 + semafor.targTime1 + 2; f++)
        {
            Engine.Step();
            string t = semafor.mat.mainTexture.name;
            if (!seen.EndsWith(t + " ")) seen += t + " ";
            if (t == "red") Assert.False(semafor.isGreen);
        }
        Assert.StartsWith("green gray green", seen);
        Assert.EndsWith("gray green red green ", seen);
    }

    /// <summary>
    /// Throttle -1.3 keeps the train under the zone's limit. On entering, the zone shows limit40
    /// and the sign blinks at least once over 470 steps while speedmax is still 300. The limit of
    /// 40 applies only 20 waits later, and leaving restores 300 and hides the sign without freezing
    /// time.
    /// </summary>
    [Fact]
    public void SpeedZoneShowsItsSignBlinksAppliesItsLimitAndClearsOnLeaving()
    {
        Level("Level1");
        ToNextStation();
        var zone = Object.FindObjectOfType<cupofspeed>();
        var sign = Get("SpeedLimit").GetComponent<SpriteRenderer>();
        var train = Object.FindObjectOfType<Train>();
        Do("press acceleration_btn -1.3");
        Until(() => zone.go);
        Assert.True(sign.enabled);
        Assert.Equal("limit40", sign.sprite.name);
        bool blinked = false;
        for (int f = 0; f < 470; f++) { Engine.Step(); blinked |= !sign.enabled; }
        Assert.True(blinked);
        Assert.Equal(300, train.speedmax);
        Do("wait 20");
        Assert.Equal(40, train.speedmax);
        Until(() => !zone.go);
        Assert.Equal(300, train.speedmax);
        Assert.False(sign.enabled);
        Assert.Equal(1, Time.timeScale);
    }

    /// <summary>
    /// saveData is set before the level's first frame so that the run records its line to
    /// Game1.txt. At a station the icons sit at (50, 0, 0). While the train moves, station 1's icon
    /// is at y (200 - currKM) / 100, so currKM 150 gives 0.5, and stations 0 and 2 stay put.
    /// </summary>
    [Fact]
    public void MapPlacesIconsByDistanceHidesThemAtStationsAndRecordsTheLine()
    {
        Boot("Menu3");
        Do("tap Level1");
        var map = Object.FindObjectOfType<MapStation>();
        map.saveData = true;
        Do("wait");
        Assert.Equal(new Vector3(50, 0, 0), map.stations[1].t.localPosition);
        ToNextStation();
        Assert.Equal(new Vector3(50, 0, 0), map.stations[1].t.localPosition);
        Do("press acceleration_btn 1", "wait 500");
        Assert.False(Control.Stantion);
        Assert.Equal((200 - map.currKM) / 100, map.stations[1].t.localPosition.y, 2);
        Assert.Equal(new Vector3(50, 0, 0), map.stations[2].t.localPosition);
        Assert.Equal(new Vector3(50, 0, 0), map.stations[0].t.localPosition);
        Do("press acceleration_btn -1.3");
        // The file appears when the last station is reached; each station is written as
        // index|name|number, joined by *, and the start position follows as a printed vector.
        Until(() => File.Exists("Game1.txt"));
        var line = File.ReadAllText("Game1.txt");
        Assert.StartsWith("0|Park|0*1|Central|19", line);
        Assert.Contains("*2|Depot|39", line);
        Assert.Contains("-(15.0000000, 0.0000000, 0.0000000)", line);
        // the recorded line, start position included, read back as a map's data
        var copy = ((GameObject)Object.Instantiate(map.gameObject)).GetComponent<MapStation>();
        // kmData is set before the copy's first frame, so the copy builds its stations from the
        // recorded text: Park, Central and Depot.
        copy.kmData = line;
        Do("wait");
        Assert.Equal(new[] { "Park", "Central", "Depot" }, copy.stations.Select(st => st.name));
    }

    /// <summary>
    /// Levels can replace the usual 30 per boarding: level 3 gives 100 and level 9 gives 400 for
    /// each of the four.
    /// </summary>
    [Fact]
    public void BoardingScoresThirtyOrTheLevelsFixedAward()
    {
        Level("Level3", "LS=9");
        Do("tap open_door", "wait 600");
        // three passengers and the conductor's AI at 100 each, plus the conductor's own 10
        Assert.Equal(4 * 100 + 10, Control.score);
        Level("Level9", "LS=9");
        Do("tap open_door", "wait 600");
        Assert.Equal(4 * 400 + 10, Control.score);
    }

    /// <summary>
    /// In reversed level 4, Global.right turns true once the train moves and false again when it
    /// stops at the next station, between x 177 and 184, still facing 270 degrees. In forward level
    /// 1 a forced true is set back to false after the train moves off.
    /// </summary>
    [Fact]
    public void ReversedLevelsCountPointsFromTheEndAndSetTheSide()
    {
        Level("Level4", "LS=3");
        Do("press acceleration_btn 1", "wait 400");
        Assert.True(Global.right);
        Do("wait 870", "release", "press stop_btn", "wait 800", "release");
        Assert.False(Global.right);
        Assert.True(Control.Stantion);
        Assert.InRange(X("PLAYER"), 177, 184);
        Assert.Equal(270, Get("PLAYER").transform.eulerAngles.y, 1);
        Level("Level1");
        Global.right = true;
        Do("press acceleration_btn 1", "wait 400");
        Assert.False(Global.right);
    }

    [Fact]
    public void StationPeopleAppearBeforeTheStationAndVanishAfterIt()
    {
        Level("Level1");
        // a passenger that must not go back, on a line of two nodes: each end's only neighbour is the other
        var log = new StringWriter();
        // Log output is captured so that any Error written while the passenger walks its two-node
        // line fails the test. Park's people stay active while the train waits and Central's stay
        // inactive; after 1200 steps under throttle the two groups swap.
        Engine.log = log;
        var passenger = Under<AI>("Park")[0];
        var (end, other) = (passenger.curNode, Under<Waypoint>("Park")[1].gameObject);
        end.GetComponent<Waypoint>().possibleNodes = new[] { other };
        other.GetComponent<Waypoint>().possibleNodes = new[] { end };
        passenger.transform.position = end.transform.position;
        passenger.dontBackTrack = true;
        Do("wait 302");
        Assert.DoesNotContain("Error", log.ToString());
        Assert.All(Under<AI>("Park"), ai => Assert.True(ai.gameObject.activeSelf));
        Assert.All(Under<AI>("Central"), ai => Assert.False(ai.gameObject.activeSelf));
        Do("press acceleration_btn 1", "wait 1200");
        Assert.All(Under<AI>("Park"), ai => Assert.False(ai.gameObject.activeSelf));
        Assert.All(Under<AI>("Central"), ai => Assert.True(ai.gameObject.activeInHierarchy));
    }
}
