/*
 * Checks table drops, caught and lost coins, the drop counter and levels through taps, waits and
 * host events such as basket and edge, then reads coin totals and table counts. Newest picks the
 * most recently activated object with a given name, so a fresh drop can be told apart from the 32
 * coins the table starts with.
 */
using UnityEngine;
using Xunit;

/// <summary>Drop, catch, lost, levels.</summary>
public class PlayTests : GameTest
{
    /// <summary>
    /// Compares activeSince among active objects with the given name. On a tie the first one found
    /// is kept, and the method returns null when no such object is active.
    /// </summary>
    private static GameObject Newest(string name)
    {
        GameObject newest = null;
        foreach (GameObject go in Engine.SceneObjects)
        {
            if (go.activeInHierarchy && go.name == name && (newest == null || go.activeSince > newest.activeSince))
            {
                newest = go;
            }
        }
        return newest;
    }

    [Fact]
    public void TappingTheTableDropsACoinForItsPrice()
    {
        StartPlay();
        // A drop costs one coin (200 to 199) and one of 8 drops. Tapping at x 460 puts the coin at
        // (1, 6, 3), and the table goes from 32 to 33 coins.
        Run("tap 460 640");
        Assert.Equal(199, StaticData.currentTotalCoins);
        Assert.Equal("Drops: 7/8", TextOf("text_CreateCD"));
        Assert.Equal(new Vector3(1, 6, 3), Newest("Coin_1").transform.position);
        Assert.Equal(33, OnTable("Coin_1"));
    }

    [Fact]
    public void NothingDropsOutsideTheZoneWhileLoadingPausedOrOutOfCoinsOrDrops()
    {
        // This tap comes at 4.5 seconds, before the loading view ends, and adds nothing: the table
        // still holds 32.
        Run("wait 4.5", "tap 360 640");
        StartPlay();
        int coins = StaticData.currentTotalCoins;
        Assert.Equal(32, OnTable("Coin_1"));
        // A tap outside the drop zone and a tap while time is stopped both leave the coin total
        // unchanged.
        Run("tap 360 100");
        Time.timeScale = 0;
        Run("tap 360 640");
        Time.timeScale = 1;
        Assert.Equal(coins, StaticData.currentTotalCoins);

        // Nine taps spend only eight drops: the ninth is refused and costs nothing. Two seconds of
        // waiting then refill four drops.
        for (int i = 0; i < 9; i++)
        {
            Run("tap 360 640");
        }
        Assert.Equal(coins - 8, StaticData.currentTotalCoins);
        Assert.Equal("Drops: 0/8", TextOf("text_CreateCD"));
        Run("wait 2");
        Assert.Equal("Drops: 4/8", TextOf("text_CreateCD"));

        // Spends every coin; a tap at zero coins drops nothing and keeps the total at 0.
        CalculateTotalCoin.addMagicOrCoin(0, (short)-StaticData.currentTotalCoins);
        Run("tap 360 640");
        Assert.Equal(0, StaticData.currentTotalCoins);
    }

    [Fact]
    public void EveryTenthDropRainsCoinsEveryTwentiethGivesTheClickRewardEveryHundredthAnAd()
    {
        // Weighting only drop "8" fixes the twentieth drop's click reward, which shows up as a
        // wall: boardCount is 1 after 20 drops and 5 after 100.
        RewardInfo clickReward = RewardManager.GetRewardInfoByName("click_reward1");
        for (int i = 0; i < clickReward.weights.Count; i++)
        {
            clickReward.weights[i] = clickReward.drops[i] == "8" ? 1 : 0;
        }
        StartPlay();
        for (int i = 0; i < 10; i++)
        {
            // Each two-second wait refills drops, so all ten taps land. The tenth drop rains 5 to
            // 9 more coins on top of the 10 dropped.
            Run("tap 360 640", "wait 2");
        }
        Assert.InRange(OnTable("Coin_1"), 32 + 10 + 5, 32 + 10 + 9);
        Assert.Equal(0, StaticData.boardCount);

        for (int i = 0; i < 10; i++)
        {
            Run("tap 360 640", "wait 2");
        }
        Assert.Equal(1, StaticData.boardCount);
        // The ad line appears only somewhere within drops 21 to 100, which matches an ad on the
        // hundredth drop.
        Assert.DoesNotContain("[ad] full-screen ad: CreateGold", Output.ToString());

        for (int i = 0; i < 80; i++)
        {
            Run("tap 360 640", "wait 2");
        }
        Assert.Equal(5, StaticData.boardCount);
        Assert.Contains("[ad] full-screen ad: CreateGold", Output.ToString());
    }

    [Fact]
    public void ACaughtCoinPaysItsValueAndQueuesASpin()
    {
        StartPlay();
        // One caught coin adds 1 each to coins, the lifetime caught count, the shake gauge and
        // experience, and it starts the catch animation.
        Run("basket");
        Assert.Equal(201, StaticData.currentTotalCoins);
        Assert.Equal(1, StaticData.getGoldTotalCountLife);
        Assert.Equal(1, StaticData.shakePowerGauge);
        Assert.Equal(1, StaticData.myPlayer.currentExperience);
        Assert.True(StaticData.isPlayAnimator);

        GameObject magic = GameObject.FindGameObjectsWithTag("magicCoin")[0];
        GameHost.BasketTrigger.SendMessage("OnTriggerEnter", magic.GetComponent<Collider>());
        // A special coin's value is read from the digits after MagicCoin_ in its name; catching
        // the coin adds that value to the 200.
        int value = int.Parse(magic.name.Substring("MagicCoin_".Length));
        Assert.Equal(200 + value, StaticData.currentTotalMagicCoin);
        Assert.Equal(0, StaticData.currentMagicCoinCount);

        // Coins resting on the basket are each nudged back, one step a tick, until they leave it.
        GameObject[] coins = GameObject.FindGameObjectsWithTag(ObjectName.CoinTag);
        GameObject first = coins[0], second = coins[1];
        float firstZ = first.transform.position.z, secondZ = second.transform.position.z;
        // Both coins touching the basket move back the same distance, about 0.2 in half a second.
        // After the second coin leaves, only the first keeps moving, reaching about 0.4.
        GameHost.BasketTrigger.SendMessage("OnCollisionEnter", new Collision(first.GetComponent<Collider>()));
        GameHost.BasketTrigger.SendMessage("OnCollisionEnter", new Collision(second.GetComponent<Collider>()));
        Run("wait 0.5");
        Assert.Equal(firstZ - first.transform.position.z, secondZ - second.transform.position.z, 3);
        Assert.InRange(firstZ - first.transform.position.z, 0.15f, 0.25f);
        GameHost.BasketTrigger.SendMessage("OnCollisionExit", new Collision(second.GetComponent<Collider>()));
        secondZ = second.transform.position.z;
        Run("wait 0.5");
        Assert.Equal(secondZ, second.transform.position.z);
        Assert.InRange(firstZ - first.transform.position.z, 0.35f, 0.45f);
    }

    [Fact]
    public void ALostCoinGoesBackToThePoolAndMayPayWithTheBackCoinBuff()
    {
        StartPlay();
        // An edge loss takes one coin off the table without paying anything.
        Run("edge");
        Assert.Equal(31, OnTable("Coin_1"));
        Assert.Equal(200, StaticData.currentTotalCoins);

        // Level 5 of collection 2 is saved and read back, which gives the back-coin buff. Over 20
        // losses the buff pays between 1 and 10 coins and shows its effect and a coin hint.
        PlayerPrefs.SetInt("CollectionLevel_2", 5);
        GameLogic.Instance.GetAllCollectionLevel();
        for (int i = 0; i < 20; i++)
        {
            Run("edge");
        }
        Assert.InRange(StaticData.currentTotalCoins, 201, 210);
        Assert.NotNull(Find("BackCoinEffect"));
        Assert.NotNull(Find("CoinHint(Clone)"));
    }

    [Fact]
    public void TheNextLevelsRewardShowsFromTheStart()
    {
        StartPlay();
        // At level 1, the next level's reward icon is the wheel.
        Assert.Equal("UI/Item/Item_Turntable", Find("image_NextReward").GetComponent<UnityEngine.UI.Image>().sprite.name);
    }

    [Fact]
    public void ExperienceRaisesTheLevelGivesItsRewardAndOpensTheWall()
    {
        // 18 saved experience plus one catch in Double_3 reach level 2 with 3 left over. The level
        // gives 3 spins, shows the wheel button and moves the next-reward icon to the wall.
        PlayerPrefs.SetInt("currentExperience", 18);
        StartPlay();
        GameLogic.Instance.ChangeDouble(DoubleType.Double_3);
        Run("basket");
        Assert.Equal(2, StaticData.myPlayer.level);
        Assert.Equal(3, StaticData.myPlayer.currentExperience);
        Assert.Equal(3, StaticData.turntableCount);
        Assert.Equal("Level 2", TextOf("text_Level"));
        Assert.NotNull(Find("newslots_Btn"));
        Assert.Equal("UI/Item/Item_Wall", Find("image_NextReward").GetComponent<UnityEngine.UI.Image>().sprite.name);

        // The saved experience is read on the next catch: from 59 it reaches level 3, which gives
        // 2 walls and marks the wall button as new.
        PlayerPrefs.SetInt("currentExperience", 59);
        Run("basket");
        Assert.Equal(3, StaticData.myPlayer.level);
        Assert.Equal(2, StaticData.boardCount);
        Assert.Equal("UI/Spr_New", Find("image_WallState").GetComponent<UnityEngine.UI.Image>().sprite.name);
    }
}
