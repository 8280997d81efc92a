/*
 * Checks the menu scenes by booting them with saved prefs, tapping buttons by name and reading the
 * result back from objects found by name, from PlayerPrefs and from Player.Show output. Menu2
 * holds the train store, browsed with NextTrain and PrevTrain and bought from with BUY.
 */
using UnityEngine;
using Xunit;

public class MenuTests : Play
{
    [Fact]
    public void TitleMenuPlayLoadsMenu2AndKeepsTheScreenAwake()
    {
        // The timeout is preset to 0 so the check shows that the Menu1 run itself sets NeverSleep.
        Screen.sleepTimeout = 0;
        Boot("Menu1");
        Assert.Contains("scene Menu2", Do("tap playMenu1"));
        Assert.NotNull(Object.FindObjectOfType<ON>());
        Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
    }

    [Fact]
    public void Menu2ShowsTheSavedPoints()
    {
        Boot("Menu2", "score=1250");
        Assert.Contains("Score \"1250\"", Player.Show());
    }

    [Fact]
    public void BrowsingShowsEachTrainAndHidesTheArrowsAtTheEnds()
    {
        Boot("Menu2", "store=2");
        Do("tap NextTrain");
        Assert.True(Get("Train1") && Get("Panel1") && Get("Price1") && Get("BUY") && Get("PrevTrain"));
        Assert.Null(Get("Train0"));
        Assert.Null(Get("playMenu2"));
        Do("tap NextTrain");
        Assert.True(Get("Train2") && Get("playMenu2"));
        Assert.Null(Get("NextTrain"));
        Assert.Null(Get("BUY"));
        Do("tap PrevTrain", "tap PrevTrain");
        Assert.True(Get("Train0") && Get("NextTrain") && Get("BUY"));
        Assert.Null(Get("PrevTrain"));
    }

    [Fact]
    public void BuyingSpendsThePriceOnlyWithEnoughPoints()
    {
        // With 500 points nothing is bought. With 1000, train 1 costs 900, leaving 100 and store
        // 1, and its play button replaces BUY. With 2000 and store 1, buying train 2 leaves 500
        // points and store 4.
        Boot("Menu2", "score=500");
        Do("tap NextTrain", "tap BUY");
        Assert.Equal(500, PlayerPrefs.GetInt("score"));
        Assert.Equal(0, PlayerPrefs.GetInt("store"));
        Assert.True(Get("BUY"));

        Boot("Menu2", "score=1000");
        Do("tap NextTrain", "tap BUY");
        Assert.Equal(100, PlayerPrefs.GetInt("score"));
        Assert.Equal(1, PlayerPrefs.GetInt("store"));
        Assert.Equal("100", Text("Score"));
        Assert.True(Get("playMenu2"));
        Assert.Null(Get("BUY"));

        Boot("Menu2", "score=2000", "store=1");
        Do("tap NextTrain", "tap NextTrain", "tap BUY");
        Assert.Equal(500, PlayerPrefs.GetInt("score"));
        Assert.Equal(4, PlayerPrefs.GetInt("store"));
    }

    [Fact]
    public void ShopButtonShowsThePanel()
    {
        Boot("Menu2");
        Do("tap mag");
        Assert.True(Shown("ShopPanel"));
    }

    [Fact]
    public void PlayGoesToLevelSelectAndBackReturns()
    {
        Boot("Menu2");
        Assert.Contains("scene Menu3", Do("tap playMenu2"));
        Assert.Contains("scene Menu2", Do("wait", "tap Back"));
    }
}
