/*
 * Drives the double modes, the collections and the lucky wheel through the host's clicks, taps and
 * waits, then checks coin totals, UI text and GameLogic state after each step. Each test starts
 * from the fresh game GameTest builds, which the asserts read as 200 coins and 200 special coins,
 * and reaches play with StartPlay before pressing anything. Some steps call GameLogic or
 * CalculateTotalCoin directly to set up amounts or items that would take long play to reach. They
 * then check the UI through Find, TextOf and CanPress.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>Modes, collections, lucky wheel.</summary>
public class ModeAndCollectionTests : GameTest
{
    [Fact]
    public void AModeSetsTheDropPriceAndTheCatchValue()
    {
        StartPlay();
        // Raises coins from 200 to 500 so the mode can be afforded; every later total in this test
        // builds on this 500.
        CalculateTotalCoin.addMagicOrCoin(0, 300);
        Run("click button_OpenDouble", "click button_Double1");
        // Opening the confirm tip pauses the game, so time stays at zero until yes or no is
        // pressed.
        Assert.Equal(0, Time.timeScale);
        Assert.NotNull(Find("Tips_ChangeDouble"));
        Run("click button_ChangeDoubleYes");
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(DoubleType.Double_1, GameLogic.Instance.CurDoubleType);
        Assert.NotNull(Find("button_Double1/image_CurDoubleState"));

        // In Double_1 a drop costs 2, so 500 becomes 498, and the caught coin pays 2 back, so the
        // basket step returns to 500.
        Run("tap 360 640");
        Assert.Equal(498, StaticData.currentTotalCoins);
        Run("basket");
        Assert.Equal(500, StaticData.currentTotalCoins);

        Run("click button_DoubleNormal", "click button_ChangeDoubleYes");
        Assert.Equal(DoubleType.Normal, GameLogic.Instance.CurDoubleType);
        // Back in normal mode a drop costs 1, so 500 becomes 499.
        Run("tap 360 640");
        Assert.Equal(499, StaticData.currentTotalCoins);
    }

    [Fact]
    public void ARestartIsInNormalMode()
    {
        StartPlay();
        GameLogic.Instance.ChangeDouble(DoubleType.Double_1);
        // quit saves the state before NewStart reads it back, but the mode is not restored: a drop
        // again costs 1, and 200 becomes 199.
        Run("quit");
        NewStart();
        StartPlay();
        Assert.Equal(DoubleType.Normal, GameLogic.Instance.CurDoubleType);
        Run("tap 360 640");
        Assert.Equal(199, StaticData.currentTotalCoins);
    }

    [Fact]
    public void TheModeCheckSaysWhatFallsShort()
    {
        StartPlay();
        GameLogic logic = GameLogic.Instance;
        Assert.Equal(ChangeDoubleError.IsSame, logic.CheckChangeDouble(DoubleType.Normal));
        // With 200 coins and 200 special coins, Double_1 is affordable and Double_2 is short on
        // coins only.
        Assert.Equal(ChangeDoubleError.None, logic.CheckChangeDouble(DoubleType.Double_1));
        Assert.Equal(ChangeDoubleError.CoinNotEnough, logic.CheckChangeDouble(DoubleType.Double_2));
        // Coins go to 1000 and special coins to 20, so Double_3 falls short only on special coins;
        // after coins drop to 100 it falls short on both.
        CalculateTotalCoin.addMagicOrCoin(0, 800);
        CalculateTotalCoin.addMagicOrCoin(1, -180);
        Assert.Equal(ChangeDoubleError.MagicNotEnough, logic.CheckChangeDouble(DoubleType.Double_3));
        CalculateTotalCoin.addMagicOrCoin(0, -900);
        Assert.Equal(ChangeDoubleError.CoinMagicNotEnough, logic.CheckChangeDouble(DoubleType.Double_3));
        // ChangeDouble switches at once without the check; from Double_2, asking for Normal
        // reports Back rather than None.
        logic.ChangeDouble(DoubleType.Double_2);
        Assert.Equal(ChangeDoubleError.Back, logic.CheckChangeDouble(DoubleType.Normal));

        // The dialog for an unaffordable mode keeps its yes button off and marks the short
        // currency with the wrong tag. Pressing no closes it, restarts time and leaves the mode as
        // it was.
        Run("click button_Double3");
        Assert.False(CanPress("button_ChangeDoubleYes"));
        Assert.Equal("UI/ChangeMode/Tag_Wrong", Find("image_MagicState").GetComponent<UnityEngine.UI.Image>().sprite.name);
        Run("click button_ChangeDoubleNo");
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(DoubleType.Double_2, logic.CurDoubleType);
    }

    [Fact]
    public void CollectionItemsAreSoldAndAFullCollectionLevelsItsBuff()
    {
        StartPlay();
        GameLogic logic = GameLogic.Instance;
        // Two of item 1001 show as Apple x2, while item_2 has none, so its button can't be
        // pressed.
        logic.ThrowCollectionItem(1001, 2);
        Run("click button_OpenCollection", "wait 0.1");
        Assert.Equal("Apple x2", TextOf("CollectionItem_0/item_1/count"));
        Assert.False(CanPress("CollectionItem_0/item_2"));
        Run("click CollectionItem_0/item_1", "click button_Sell");
        // Selling one Apple pays 10 coins, taking the total from 200 to 210.
        Assert.Equal(210, StaticData.currentTotalCoins);
        Assert.Equal("Apple x1", TextOf("CollectionItem_0/item_1/count"));

        // While items 1002 to 1004 are missing, the level-up button stays off. Giving one of each
        // lets the collection level: this spends one of each item, leaving Apple at x0, and sets
        // the BoardTime buff to 2.
        Run("click CollectionItem_0/levelUp");
        Assert.False(CanPress("go_CollectionBuffLevelUp/button_LevelUp"));
        Run("click button_CloseLevelUp");
        logic.ThrowCollectionItem(1002, 1);
        logic.ThrowCollectionItem(1003, 1);
        logic.ThrowCollectionItem(1004, 1);
        Run("click CollectionItem_0/levelUp");
        Assert.Equal("The wall stays up 2 seconds longer a level.", TextOf("text_BuffDes"));
        Run("click go_CollectionBuffLevelUp/button_LevelUp");
        Assert.Equal("Level 1", TextOf("CollectionItem_0/text_Level"));
        Assert.Equal("Apple x0", TextOf("CollectionItem_0/item_1/count"));
        Assert.Equal(2, logic.GetCollectionBuffResult(CollectionBuffType.BoardTime));
        Assert.Equal(0, logic.GetCollectionBuffResult(CollectionBuffType.BackCoin));
        Assert.False(logic.CheckCollectionLevelUp(1));

        Run("click _Canvas_Collection/button_Close");
        // At level 3 with one wall in hand, the wall time read after use is 17: the 15 seconds a
        // wall lasts plus 2 from the buff.
        StaticData.boardCount = 1;
        PlayerPrefs.SetInt("level", 3);
        StaticData.myPlayer.level = 3;
        Run("click board_Btn");
        Assert.Equal(17f, StaticData.boardTime, 1);
    }

    [Fact]
    public void ACollectionAtItsTopLevelLevelsNoMore()
    {
        StartPlay();
        GameLogic logic = GameLogic.Instance;
        // Nine of each item are given, so items are not what stops the sixth call; the test
        // expects it to fail at the top level, with BoardTime then at 5.
        foreach (int item in new int[] { 1009, 1010, 1011, 1012 })
        {
            logic.ThrowCollectionItem(item, 9);
        }
        for (int i = 0; i < 5; i++)
        {
            Assert.True(logic.CollectionLevelUp(3));
        }
        Assert.False(logic.CollectionLevelUp(3));
        Assert.Equal(5, logic.GetCollectionBuffResult(CollectionBuffType.BoardTime));

        // Selling an item the player holds none of pays nothing, so coins stay at 200.
        logic.SellCollectionItem(1001);
        Assert.Equal(200, StaticData.currentTotalCoins);
    }

    [Fact]
    public void TheLuckyWheelTurnsAndGivesItsPrizeForASpin()
    {
        // Level 2 and one saved spin make the wheel button present and usable at start.
        PlayerPrefs.SetInt("level", 2);
        PlayerPrefs.SetInt("turntableCount", 1);
        StartPlay();
        // Only item 1005 keeps any weight, so the spin's prize is fixed.
        SettingsManager.TurntableInfoList.ForEach(t => t.weight = t.itemID == 1005 ? 1 : 0);
        // After 5 seconds the wheel is still turning: no reward view shows yet, though the spin
        // count already reads 0. After 1.1 seconds more, the reward appears.
        Run("click newslots_Btn", "wait 0.1", "click button_Roll", "wait 5");
        Assert.Null(Find("go_Reward"));
        Assert.Equal("0", TextOf("text_Turntable"));
        Run("wait 1.1");
        Assert.Equal("Ruby X 1", TextOf("text_RewardName"));
        Assert.Equal("UI/Item/Item_Ruby", Find("image_Reward").GetComponent<UnityEngine.UI.Image>().sprite.name);
        Assert.InRange(Find("image_Turntable").transform.localEulerAngles.z + 360 * 9, 225, 270);

        // Closing and reopening the wheel shows the unclaimed reward again. Only its own close
        // button clears it, and that also puts the Ruby into the collection.
        Run("click _Canvas_NewSlots/button_Close", "click newslots_Btn", "wait 0.1");
        Assert.Equal("Ruby X 1", TextOf("text_RewardName"));
        Run("click button_CloseReward");
        Assert.Null(Find("go_Reward"));
        Assert.Equal(1, GameLogic.Instance.GetCollectionItemCount(1005));

        // Three spins land on items 1, 6 and 8 in turn; together they raise coins by 20, special
        // coins by 5 and walls by one.
        StaticData.turntableCount = 3;
        foreach (int itemID in new int[] { 1, 6, 8 })
        {
            SettingsManager.TurntableInfoList.ForEach(t => t.weight = t.itemID == itemID ? 1 : 0);
            Run("click button_Roll", "wait 6.1", "click button_CloseReward");
        }
        Assert.Equal(220, StaticData.currentTotalCoins);
        Assert.Equal(205, StaticData.currentTotalMagicCoin);
        Assert.Equal(1, StaticData.boardCount);

        // With no spins left, roll shows a tip instead of turning the wheel.
        Run("click button_Roll");
        Assert.NotNull(Find("_Canvas_NewSlots/go_Tips"));
        Run("click button_CloseTips", "click _Canvas_NewSlots/button_Close");
        Assert.Null(Find("_Canvas_NewSlots"));
    }

    [Fact]
    public void TheLuckyWheelPicksByWeight()
    {
        StartPlay();
        // RandomTurntable draws an entry by weight; with only index 5 weighted, it returns that
        // entry on each of 20 calls.
        List<TurntableInfo> wheel = SettingsManager.TurntableInfoList;
        foreach (TurntableInfo info in wheel)
        {
            info.weight = info.index == 5 ? 1 : 0;
        }
        for (int i = 0; i < 20; i++)
        {
            Assert.Equal(5, GameLogic.Instance.RandomTurntable().index);
        }
        // Weight 3 against 1 should win about three picks in four, near 300 of 400. The seed 7 set
        // by NewStart makes the run repeat, and the range 250 to 350 leaves room around 300.
        wheel[0].weight = 3;
        int first = 0;
        for (int i = 0; i < 400; i++)
        {
            first += GameLogic.Instance.RandomTurntable().index == 0 ? 1 : 0;
        }
        Assert.InRange(first, 250, 350);
    }
}
