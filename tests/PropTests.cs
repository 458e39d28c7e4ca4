/*
 * Uses the wall, pusher and basket props and the shop through their buttons, checks the level
 * locks and the confirm dialog's buy, cancel and not-enough paths, and times each prop's effect
 * with waits. WallIsUp reads the isUp flag on the wall's animator. StartAtLevel saves a level
 * before StartPlay, so the game loads at that level.
 */
using UnityEngine;
using Xunit;

/// <summary>Wall, push, basket, shop, and the confirm dialog's paths.</summary>
public class PropTests : GameTest
{
    private static bool WallIsUp
    {
        get { return Board.Instance.GetComponent<Animator>().GetBool("isUp"); }
    }

    private void StartAtLevel(int level)
    {
        PlayerPrefs.SetInt("level", level);
        StartPlay();
    }

    [Fact]
    public void TheWallRisesForFifteenSecondsAndUsesOne()
    {
        StartAtLevel(3);
        StaticData.boardCount = 1;
        // Using the last wall sets the count to 0, shows digit 0 on the button and disables it.
        // The button stays off until the wall falls, between 14.5 and 15.5 seconds.
        Run("click board_Btn");
        Assert.True(WallIsUp);
        Assert.Equal(0, StaticData.boardCount);
        Assert.Equal("UI/Number2/0", Find("board_Btn/num").GetComponent<UnityEngine.UI.Image>().sprite.name);
        Assert.False(CanPress("board_Btn"));
        Run("wait 14.5");
        Assert.True(WallIsUp);
        Run("wait 1");
        Assert.False(WallIsUp);
        Assert.True(CanPress("board_Btn"));
    }

    [Fact]
    public void PropsAreLockedBelowTheirLevels()
    {
        StartAtLevel(4);
        StaticData.boardCount = 1;
        StaticData.movePanelCount = 1;
        // At level 4 the push needs level 5 and only shows a tip, while the wall, open from level
        // 3, rises.
        Run("click movePanel_Btn");
        Assert.Equal("Open this function you need level 5", TextOf("text_Tips"));
        Assert.False(StaticData.isMoreMovePanelLength);
        Run("click board_Btn");
        Assert.True(WallIsUp);

        // NewStart clears the first run so the level-2 run starts fresh; there the wall is locked
        // and no buy dialog opens.
        NewStart();
        StartAtLevel(2);
        Run("click board_Btn", "wait 0.1");
        Assert.Equal("Open this function you need level 3", TextOf("text_Tips"));
        Assert.Null(Find("_canvas_tooltip_confirm"));
    }

    [Fact]
    public void WithNoneLeftAWallIsBoughtForTwentySpecialCoins()
    {
        StartAtLevel(3);
        // With no walls at level 3, the button offers a buy. Confirming takes 20 special coins
        // (200 to 180), raises the wall and returns to play.
        Run("click board_Btn", "wait 0.1");
        Assert.Equal(CommonConfig.BuyWall, TextOf("tooltip_bg/text"));
        Run("click btn_confirm", "wait 0.1");
        Assert.Equal(180, StaticData.currentTotalMagicCoin);
        Assert.True(WallIsUp);
        Assert.Null(Find("_canvas_tooltip_confirm"));
        Assert.Equal(StaticData.GameState.GameUI, StaticData.currentGameState);
    }

    [Fact]
    public void WithTooFewSpecialCoinsTheDialogSaysSoAndCancelBuysNothing()
    {
        StartAtLevel(5);
        // Cancelling the push buy keeps all 200 special coins.
        Run("click movePanel_Btn", "wait 0.1", "click btn_cancel", "wait 0.1");
        Assert.Null(Find("_canvas_tooltip_confirm"));
        Assert.Equal(200, StaticData.currentTotalMagicCoin);

        // With 10 special coins the basket buy only says Need and has just the close button
        // btn_confirm1. Nothing is spent, and the basket stays normal.
        CalculateTotalCoin.addMagicOrCoin(1, -190);
        Run("click basket_Btn", "wait 0.1");
        Assert.Equal(CommonConfig.Need, TextOf("tooltip_bg/text"));
        Assert.Null(Find("btn_confirm"));
        Run("click btn_confirm1", "wait 0.1");
        Assert.Null(Find("_canvas_tooltip_confirm"));
        Assert.Equal(10, StaticData.currentTotalMagicCoin);
        Assert.False(StaticData.isBasketScale);
    }

    [Fact]
    public void ThePusherReachesFurtherForTenSeconds()
    {
        StartAtLevel(5);
        StaticData.movePanelCount = 2;
        Transform pusher = GameObject.Find("MovePanel").transform;
        // Unused, the pusher reaches z 4 to 5; during a push it passes 5. The waits of 3 and 7.1
        // seconds together outlast the push's 10 seconds.
        Run("wait 4");
        Assert.InRange(pusher.position.z, 4f, 5f);
        Run("click movePanel_Btn", "wait 3");
        Assert.True(StaticData.isMoreMovePanelLength);
        Assert.Equal(1, StaticData.movePanelCount);
        Assert.InRange(pusher.position.z, 5.01f, 6f);
        Run("wait 7.1");
        Assert.False(StaticData.isMoreMovePanelLength);
    }

    [Fact]
    public void TheBasketWidensForFifteenSeconds()
    {
        StartPlay();
        StaticData.basketCount = 1;
        // The basket's z scale grows from 3.75 to 6 for 15 seconds, then returns to 3.75.
        Run("click basket_Btn");
        Assert.Equal(new Vector3(3.75f, 5f, 6f), Basket.Instance.transform.localScale);
        Assert.Equal(0, StaticData.basketCount);
        Run("wait 15.1");
        Assert.Equal(new Vector3(3.75f, 5f, 3.75f), Basket.Instance.transform.localScale);
    }

    [Fact]
    public void TheShopTradesCoinsForSpecialCoins()
    {
        StartPlay();
        // The second item trades 90 coins for 10 special coins: coins go from 200 to 110, special
        // coins from 200 to 210, and a stats line is printed.
        Run("click coin_Btn", "click button_BuyItem2", "wait 0.1");
        Assert.Equal("90Coins for 10 Special Coins.", TextOf("tooltip_bg/text"));
        Run("click btn_confirm", "wait 0.1");
        Assert.Equal(110, StaticData.currentTotalCoins);
        Assert.Equal(210, StaticData.currentTotalMagicCoin);
        Assert.Contains("[stats] Buy/Buyclick/buyMagicCoinEd010", Output.ToString());

        // The third item costs more than the 110 coins left, so only Out of Coins shows. The shop
        // then closes back to play without spending anything.
        Run("click button_BuyItem3", "wait 0.1");
        Assert.Equal("Out of Coins", TextOf("tooltip_bg/text"));
        Run("click btn_confirm1", "wait 0.1", "click button_ShopCancel");
        Assert.Null(Find("Canvas_Shop"));
        Assert.Equal(110, StaticData.currentTotalCoins);
        Assert.Equal(StaticData.GameState.GameUI, StaticData.currentGameState);
    }
}
