/*
 * Covers the loading screen and first start, how the table and totals persist across a quit or a
 * loss of focus, free coins when the total runs low, and timed magic coin drops. The checks
 * compare readings from TextOf, Find and OnTable with StaticData totals and the saved "pos" list.
 */
using UnityEngine;
using Xunit;

/// <summary>Start, table kept, free coins, timed drops.</summary>
public class StartAndTableTests : GameTest
{
    [Fact]
    public void FirstStartLoadsTheViewsAndGivesTheStartingCoins()
    {
        Run("wait 2");
        // The loading percentage reads as two digits from 10 to 99 at this point.
        Assert.Matches(@"^[1-9]\d%$", TextOf("sliderbg/num"));
        Run("wait 3");
        Assert.NotNull(Find("_Canvas_Loading/start_Btn"));
        Assert.NotNull(Find("_Canvas_Panel"));
        Assert.NotNull(Find("_canvas_BG"));
        Assert.NotNull(Find("_Canvas_ChouJiang"));
        Assert.NotNull(Find("_Canvas_GameUI"));

        Run("click start_Btn", "wait 1.5");
        Assert.Null(Find("_Canvas_Loading"));
        Assert.True(StaticData.isCanStartGame);
        Assert.Equal(200, StaticData.currentTotalCoins);
        Assert.Equal(200, StaticData.currentTotalMagicCoin);
        Assert.Contains("[ad] banner ad", Output.ToString());
        Assert.Matches(@"^00:5\d$", TextOf("text_OnlienTime"));
    }

    [Fact]
    public void TheTableAndTheCountsAreKeptAcrossAQuit()
    {
        StartPlay();
        Assert.Equal(32, OnTable("Coin_1"));
        // One tap spends one coin, so after the restart the total is 199 and the table still holds
        // 32 Coin_1.
        Run("tap 360 640", "wait 2", "edge", "quit");
        Assert.True(Engine.QuitRequested);

        NewStart();
        StartPlay();
        Assert.Equal(32, OnTable("Coin_1"));
        Assert.Equal(199, StaticData.currentTotalCoins);
        Assert.Equal(200, StaticData.currentTotalMagicCoin);
    }

    [Fact]
    public void AQuitBeforeTheTableIsBackSavesNothing()
    {
        StartPlay();
        // Two edge presses take 32 Coin_1 down to 30. A quit made 0.5 after the next start, before
        // the table is back, keeps that save.
        Run("edge", "edge", "quit");
        NewStart();
        Run("wait 0.5", "quit");
        NewStart();
        StartPlay();
        Assert.Equal(30, OnTable("Coin_1"));
    }

    [Fact]
    public void LosingFocusSavesTheTable()
    {
        StartPlay();
        Run("edge", "edge", "away");
        // Losing focus writes the 30 remaining coins to the "pos" list.
        Assert.Equal(30, SaveData.Instance.LoadPosList("pos").FindAll(p => p.objectName == "Coin_1").Count);
    }

    [Fact]
    public void FreeCoinsComeWhenFewAreLeft()
    {
        StartPlay();
        // Taking 200 leaves 0 coins, and one free coin arrives to make 1.
        CalculateTotalCoin.addMagicOrCoin(0, -200);
        Run("wait 5.1");
        Assert.Equal(1, StaticData.currentTotalCoins);

        CalculateTotalCoin.addMagicOrCoin(0, 44);
        Run("wait 5.1");
        Assert.Equal(45, StaticData.currentTotalCoins);
        // At 45 coins, one more arrives after a further wait.
        Run("wait 5");
        Assert.Equal(46, StaticData.currentTotalCoins);
    }

    [Fact]
    public void ThePoolIsWarmedAndSpecialCoinsDropOnTime()
    {
        StartPlay();
        Run("wait 40");
        // An inactive Coin_2 in the scene shows that the pool was filled ahead of use.
        Assert.Contains(Engine.SceneObjects, go => go.name == "Coin_2" && !go.activeSelf);
        Assert.Equal(1, MagicCoinsOnTable());

        Run("wait 300");
        Assert.Equal(2, MagicCoinsOnTable());

        foreach (GameObject go in GameObject.FindGameObjectsWithTag("magicCoin"))
        {
            MyPool.ReturnObject(go);
        }
        Run("wait 0.1");
        // After every magic coin is returned to the pool, one drops back onto the table.
        Assert.Equal(1, MagicCoinsOnTable());
    }

    private static int MagicCoinsOnTable()
    {
        // FindGameObjectsWithTag counts only active objects, so pooled, inactive coins are left
        // out.
        return GameObject.FindGameObjectsWithTag("magicCoin").Length;
    }
}
