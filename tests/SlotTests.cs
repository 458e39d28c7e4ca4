/*
 * Drives the slot, its prize queues and the award wheel with scripted input and waits, then checks
 * the shared StaticData state. Slot results feed getMoreGoldQueue with coin amounts or
 * awardAnimaQueue with wheel numbers. The 50 and 100 bonus amounts pay only once isS_award_cd or
 * isB_award_cd is set, and paying clears that flag. isPlayAnimator stays set while a wheel is
 * showing.
 */
using UnityEngine;
using Xunit;

/// <summary>Slot machine, award wheel, and the bonus cooldowns the slot's prizes rest on.</summary>
public class SlotTests : GameTest
{
    [Fact]
    public void EachCatchSpinsTheSlotOnceAfterTheOther()
    {
        StartPlay();
        // Two catches in a row: the first spin starts at once and the second waits its turn, so
        // the counter shows one pending spin.
        Run("basket", "basket");
        Assert.Equal("Spins: 1", TextOf("text_Stars"));
        Run("wait 2.1");
        Assert.Equal("Spins: 0", TextOf("text_Stars"));
        // The first spin has ended, yet the result is blank because the second spin is now
        // running.
        Assert.Equal(string.Empty, TextOf("text_Result"));
        Run("wait 2");
        Assert.NotEqual(string.Empty, TextOf("text_Result"));
        // If the animator flag is set, a wheel number must still be waiting in awardAnimaQueue.
        Assert.False(StaticData.isPlayAnimator && StaticData.awardAnimaQueue.Count == 0);
    }

    [Fact]
    public void ASlotResultQueuesItsPrize()
    {
        StartPlay();
        // The basket is off so that no catch adds spins between the forced draws.
        Basket.Instance.enabled = false;
        for (int i = 0; i < 40; i++)
        {
            Canvas_ChouJiang.Instance.StartSlot();
            Run("wait 2.1");
            string result = TextOf("text_Result");
            string reels = TextOf("reel_1") + TextOf("reel_2") + TextOf("reel_3");
            if (result == "No luck")
            {
                Assert.Empty(StaticData.getMoreGoldQueue);
                Assert.Empty(StaticData.awardAnimaQueue);
                // A losing draw queues nothing, and its first two reels differ.
                Assert.NotEqual(TextOf("reel_1"), TextOf("reel_2"));
            }
            else if (result == "Award wheel!")
            {
                // The wheel number is one above the reel label, so a queued 5 shows "W4".
                Assert.Equal("W" + (StaticData.awardAnimaQueue.Dequeue() - 1), TextOf("reel_1"));
            }
            else
            {
                int prize = StaticData.getMoreGoldQueue.Dequeue();
                // Small bonus pays 50 and big bonus pays 100. Any other win pays the reel value,
                // so reels of 10 queue 10, and all three reels match.
                Assert.Equal(result == "Small bonus!" ? 50 : result == "Big bonus!" ? 100 : int.Parse(TextOf("reel_1")), prize);
                Assert.Equal(TextOf("reel_1") + TextOf("reel_1") + TextOf("reel_1"), reels);
            }
            // Each prize is taken out above, so nothing may remain or animate before the next
            // draw.
            Assert.Empty(StaticData.getMoreGoldQueue);
            Assert.False(StaticData.isPlayAnimator);
        }
    }

    [Fact]
    public void ABonusLandsOnlyWhenReadyAndACoinPrizeNamesNoAmount()
    {
        StartPlay();
        Basket.Instance.enabled = false;
        // The private mResult is overwritten after StartSlot but before the spin ends, which
        // forces the drawn index.
        System.Reflection.FieldInfo drawn = typeof(Canvas_ChouJiang).GetField("mResult", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
        foreach (int index in new[] { 5, 6, 3 })
        {
            Canvas_ChouJiang.Instance.StartSlot();
            drawn.SetValue(Canvas_ChouJiang.Instance, index);
            Run("wait 2.1");
            // With no bonus ready, indexes 5 and 6 both lose, and index 3 wins a coin prize.
            Assert.Equal(index == 3 ? "Coin prize!" : "No luck", TextOf("text_Result"));
        }
        // The coin prize queued 10 and names no amount in its result text.
        Assert.Equal(10, StaticData.getMoreGoldQueue.Dequeue());
        // With the big cooldown flag set, index 6 now lands as "Big bonus!".
        StaticData.isB_award_cd = true;
        Canvas_ChouJiang.Instance.StartSlot();
        drawn.SetValue(Canvas_ChouJiang.Instance, 6);
        Run("wait 2.1");
        Assert.Equal("Big bonus!", TextOf("text_Result"));
    }

    [Fact]
    public void TheBonusesPayOnlyWhenReadyAndThenWaitAgain()
    {
        StartPlay();
        int table = OnTable("Coin_1");
        StaticData.getMoreGoldQueue.Enqueue(50);
        StaticData.getMoreGoldQueue.Enqueue(100);
        Run("wait 2");
        // Neither bonus pays before its flag is set, so the Coin_1 count on the table does not
        // change.
        Assert.Equal(table, OnTable("Coin_1"));

        Run("wait 600");
        Assert.True(StaticData.isS_award_cd);
        Assert.False(StaticData.isB_award_cd);
        int magic = GameObject.FindGameObjectsWithTag("magicCoin").Length;
        StaticData.getMoreGoldQueue.Enqueue(50);
        Run("wait 2");
        Assert.False(StaticData.isS_award_cd);
        // A ready small bonus adds two magic coins and clears its flag, so the repeat below adds
        // none.
        Assert.Equal(magic + 2, GameObject.FindGameObjectsWithTag("magicCoin").Length);
        StaticData.getMoreGoldQueue.Enqueue(50);
        Run("wait 2");
        Assert.Equal(magic + 2, GameObject.FindGameObjectsWithTag("magicCoin").Length);

        Run("wait 1200");
        Assert.True(StaticData.isB_award_cd);
        magic = GameObject.FindGameObjectsWithTag("magicCoin").Length;
        StaticData.getMoreGoldQueue.Enqueue(100);
        Run("wait 2");
        Assert.False(StaticData.isB_award_cd);
        // After 1200 more, the big flag is ready, and its 100 adds five magic coins.
        Assert.Equal(magic + 5, GameObject.FindGameObjectsWithTag("magicCoin").Length);
    }

    [Fact]
    public void AnAwardWheelSpinsPaysClosesAndLetsTheNextAwardPlay()
    {
        StartPlay();
        // A queued 5 opens wheel 4 with RotateType.four, and its prize text stays blank until the
        // spin ends.
        StaticData.awardAnimaQueue.Enqueue(5);
        Run("wait 0.1");
        Assert.Equal("Award wheel 4", TextOf("_Canvas_Turntable/text_Type"));
        Assert.Equal(Canvas_Turntable.RotateType.four, Canvas_Turntable.Instance.myRotateType);
        Assert.Equal(string.Empty, TextOf("text_Prize"));
        Run("wait 3");
        Assert.StartsWith("MagicCoin", TextOf("text_Prize"));
        Assert.True(StaticData.isPlayAnimator);
        Run("wait 2");
        // The wheel closes, clears the animator flag and has paid more than one magic coin.
        Assert.Null(Find("_Canvas_Turntable"));
        Assert.False(StaticData.isPlayAnimator);
        Assert.True(StaticData.currentMagicCoinCount > 1);

        // A queued 2 plays next, as "Award wheel 1".
        StaticData.awardAnimaQueue.Enqueue(2);
        Run("wait 0.1");
        Assert.Equal("Award wheel 1", TextOf("text_Type"));
    }
}
