/*
 * Holds the game's shared state as static fields that other parts read and write directly, set up
 * when StaticData is first used. Only the two counting methods act on their own: one writes the
 * lifetime catch count to PlayerPrefs on each catch, and the other queues milestone values on
 * expendGoldQueue for its consumer to take.
 */
using System.Collections.Generic;
using UnityEngine;
using Assets.Scripts.GrowUpBase;

/// <summary>
/// The game's shared state: counts, timers, flags and the queues that carry awards between parts.
/// </summary>
public class StaticData
{
    public enum GameState
    {
        Loading,
        GameUI,
        Collection,
        Shop,
        tooltipConfirm,
        messagetooltip
    }

    public enum BGTypeIconType
    {
        small,
        medium,
        large,
        extralarge,
        superlarge
    }

    public static GameState currentGameState = GameState.Loading;
    /// <summary>
    /// Holds a BGTypeIconType as its int value, small (0) at start.
    /// </summary>
    public static int BGType = (int)BGTypeIconType.small;

    public static Player myPlayer = new Player();
    public static short myLevel = 1;

    // coins and special coins held
    public static int currentTotalCoins;
    public static int currentTotalMagicCoin;
    /// <summary>
    /// Starts at 0; statisticsGetGoldCount saves this value plus one, so a saved total must be read
    /// in first or the next catch overwrites it.
    /// </summary>
    public static int getGoldTotalCountLife;
    public static int expendGoldTotalCount;

    // the table
    public static int currentGoldCount = 8;
    public static int currentMagicCoinCount;
    public static List<GameObject> currentToltalCoinList = new List<GameObject>();
    /// <summary>
    /// While false, SaveData.PlayerPrefsSavePos returns without saving the table.
    /// </summary>
    public static bool isCanCreateObject;
    public static bool isCanNext;
    public static bool isMaxCreate;
    public static bool isGetCoinCD;

    // awards
    public static Queue<int> awardAnimaQueue = new Queue<int>();
    public static Queue<int> getMoreGoldQueue = new Queue<int>();
    public static Queue<int> expendGoldQueue = new Queue<int>();
    public static int ChouJiangCount;
    public static int currentAwardType;
    public static bool isPlayAnimator;
    public static bool isS_award_cd;
    public static bool isB_award_cd;
    public static int turntableCount;

    // props
    public static short boardCount;
    public static short movePanelCount;
    public static short basketCount;
    public static float boardTime;
    public static float movePanelTime;
    public static float basketTime;
    public static bool isBoarding;
    public static bool isMoreMovePanelLength;
    public static bool isBasketScale;
    public static int shakePowerGauge;
    public static int shakePowerGaugeLimit = 10;
    public static int shakePowerGaugeNum = 3;

    // dialogs
    public static int tooltipType;
    public static int daoJuType;
    public static int ShopItemType;

    // effects shown on the main view
    public static bool isWater;
    public static bool isFire;
    public static bool isWind;
    public static int xiaoguoUIIndex;

    // start and guide
    public static bool isCanLogin = true;
    public static bool isCanStartGame;
    public static bool isCanShowAds;
    public static bool isBreak;
    public static bool Guide_1;
    public static bool Guide_2;
    public static bool Guide_3;
    public static bool Guide_4;
    public static bool Guide_5;

    /// <summary>
    /// XMLoadForReader fills these: index 1 fills mNeedleDic, 2 fills mNeedleDic1, 3 fills
    /// mNeedleDic2, and any other index fills mNeedleDic3.
    /// </summary>
    public static Dictionary<int, string> mNeedleDic = new Dictionary<int, string>();
    public static Dictionary<int, string> mNeedleDic1 = new Dictionary<int, string>();
    public static Dictionary<int, string> mNeedleDic2 = new Dictionary<int, string>();
    public static Dictionary<int, string> mNeedleDic3 = new Dictionary<int, string>();

    /// <summary>
    /// Counts one more coin caught, for the player's whole life.
    /// </summary>
    public static void statisticsGetGoldCount()
    {
        getGoldTotalCountLife++;
        // The total is written under GoldTotalCountLife at every catch.
        PlayerPrefs.SetInt("GoldTotalCountLife", getGoldTotalCountLife);
    }

    /// <summary>
    /// Counts one more drop paid for; every 10th, 150th and 300th queues its award.
    /// </summary>
    public static void statisticsExpendGoldTotalCount()
    {
        // Not saved here. A count that is a multiple of several milestones queues each, smallest
        // first: 150 queues 10 then 150, 300 queues 10, 150 and 300, and 20 queues only 10.
        expendGoldTotalCount++;
        if (expendGoldTotalCount % 10 == 0)
        {
            expendGoldQueue.Enqueue(10);
        }
        if (expendGoldTotalCount % 150 == 0)
        {
            expendGoldQueue.Enqueue(150);
        }
        if (expendGoldTotalCount % 300 == 0)
        {
            expendGoldQueue.Enqueue(300);
        }
    }
}
