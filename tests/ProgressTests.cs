/*
 * Covers progress that outlasts a level: the LS and score saved on finishing, the unlocking of
 * later levels, the hidden waypoint nodes and level 9's forward start in Game5.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ProgressTests : Play
{
    [Fact]
    public void ArrivingAtTheLastStationCompletesTheLevelAndSavesItsPoints()
    {
        Level("Level1", "score=50");
        Do("tap open_door", "wait 600", "tap open_door");
        ToLastStation();
        Assert.True(Get("spriteLevelCompl"));
        // Finishing level 1 raises LS to 1, and the level's score is added to the 50 saved before.
        Assert.Equal(1, PlayerPrefs.GetInt("LS"));
        Assert.True(Control.score > 0);
        Assert.Equal(50 + Control.score, PlayerPrefs.GetInt("score"));
        Assert.Contains("scene Game1", Do("wait 118"));
        Assert.Contains("scene Menu3", Do("wait", "wait"));
        Assert.Equal("2", Text("Label2"));
        Assert.Contains("scene Game2", Do("tap Level2"));
    }

    [Fact]
    public void CompletionUnlocksByLevelAndDirectionAndNeverLowersProgress()
    {
        // Finishing level 5 with LS 4 raises it to 5, but finishing level 1 with LS 7 keeps it at
        // 7.
        Level("Level5", "LS=4");
        ToLastStation();
        Assert.Equal(5, PlayerPrefs.GetInt("LS"));
        Level("Level1", "LS=7");
        ToLastStation();
        Assert.Equal(7, PlayerPrefs.GetInt("LS"));
    }

    [Fact]
    public void WaypointNodesHideAndFindTheirNeighboursByRays()
    {
        Level("Level1");
        var nodes = Under<Waypoint>("Park");
        // Park has three nodes. The middle one's neighbour slots hold itself at 0 and the two ends
        // at 2 and 3, while the crossing node's slot 0 stays null.
        Assert.Equal(3, nodes.Length);
        Assert.All(nodes, n => Assert.False(n.GetComponent<Renderer>().enabled || n.GetComponent<Rigidbody>().detectCollisions));
        var middle = nodes[1];
        Assert.Same(nodes[0].gameObject, middle.possibleNodes[2]);
        Assert.Same(nodes[2].gameObject, middle.possibleNodes[3]);
        Assert.Same(middle.gameObject, middle.possibleNodes[0]);
        Assert.Null(Any("CrossingNode").GetComponent<Waypoint>().possibleNodes[0]);
    }

    [Fact]
    public void Level9DrivesGame5Forward()
    {
        Boot("Menu3", "LS=8");
        Assert.Contains("scene Game5", Do("tap Level9", "wait"));
        Assert.False(Global.reverse);
        Assert.Equal(15, X("PLAYER"), 1);
    }
}
