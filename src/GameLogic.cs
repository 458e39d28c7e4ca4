/*
 * Holds rules shared by several views and keeps their state in memory and in PlayerPrefs. The mode
 * lives only in memory. CheckChangeDouble reports whether a switch is possible, and ChangeDouble
 * sets the mode. GetAllCollectionItem and GetAllCollectionLevel load collection counts and levels
 * into two dictionaries; each change writes them back and refreshes the collection view if it is
 * open. The wheel pick, image names, level rewards, offline coins, the pooled effect and the back
 * key each read the SettingsManager tables or the game UI singleton directly.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public enum DoubleType
{
    None = 0,
    Normal = 1,
    Double_1 = 2,
    Double_2 = 3,
    Double_3 = 5
}

public enum ChangeDoubleError
{
    None,
    IsSame,
    Back,
    CoinNotEnough,
    MagicNotEnough,
    CoinMagicNotEnough
}

public enum CollectionBuffType
{
    BoardTime,
    BackCoin
}

public enum ItemType
{
    Coin,
    MagicCoin,
    Prop,
    TableItem
}

/// <summary>
/// The game's rules that several parts share: modes, collections, the lucky wheel, level-up
/// rewards, offline time and the back key.
/// </summary>
public class GameLogic : MonoBehaviourSingleton<GameLogic>
{
    public bool debug = false;

    /// <summary>
    /// Caches of saved counts and levels by id. Until the GetAll methods fill them, every lookup
    /// returns 0.
    /// </summary>
    private Dictionary<int, int> mCollectionItemCount = new Dictionary<int, int>();
    private Dictionary<int, int> mCollectionLevel = new Dictionary<int, int>();

    #region mode
    private DoubleType mCurDoubleType = DoubleType.Normal;

    /// <summary>The mode lasts while the game runs; a start is in Normal mode.</summary>
    public DoubleType CurDoubleType
    {
        get { return mCurDoubleType; }
    }

    public ChangeDoubleError CheckChangeDouble(DoubleType type)
    {
        // The checks run in this order. Asking for the current mode gives IsSame even when that
        // mode is Normal, so Back only comes from leaving a doubled mode.
        if (type == CurDoubleType)
        {
            return ChangeDoubleError.IsSame;
        }
        if (type == DoubleType.Normal)
        {
            return ChangeDoubleError.Back;
        }
        // Any type other than Double_1 and Double_2 uses the Double_3 costs. This method only
        // reports: it charges nothing and leaves the mode as it is, and ChangeDouble sets the mode
        // without any check.
        int needCoin = type == DoubleType.Double_1 ? CommonConfig.Double_1_NeedCoin : type == DoubleType.Double_2 ? CommonConfig.Double_2_NeedCoin : CommonConfig.Double_3_NeedCoin;
        int needMagic = type == DoubleType.Double_1 ? CommonConfig.Double_1_NeedMagic : type == DoubleType.Double_2 ? CommonConfig.Double_2_NeedMagic : CommonConfig.Double_3_NeedMagic;
        bool coinShort = StaticData.currentTotalCoins < needCoin;
        bool magicShort = StaticData.currentTotalMagicCoin < needMagic;
        // Both shortages are tested before either one alone, so a player short of both gets
        // CoinMagicNotEnough.
        if (coinShort && magicShort)
        {
            return ChangeDoubleError.CoinMagicNotEnough;
        }
        if (coinShort)
        {
            return ChangeDoubleError.CoinNotEnough;
        }
        if (magicShort)
        {
            return ChangeDoubleError.MagicNotEnough;
        }
        return ChangeDoubleError.None;
    }

    public void ChangeDouble(DoubleType type)
    {
        mCurDoubleType = type;
    }
    #endregion

    public static ItemType GetItemType(ExchangeAward.AwardType type)
    {
        // Maps by the underlying values of AwardType. Values up to Coin10 are coins, up to
        // MagicCoin10 magic coins, up to Turntable props, and every later value a table item. A
        // new award type therefore lands in whichever range its value falls into.
        if (type <= ExchangeAward.AwardType.Coin10)
        {
            return ItemType.Coin;
        }
        if (type <= ExchangeAward.AwardType.MagicCoin10)
        {
            return ItemType.MagicCoin;
        }
        if (type <= ExchangeAward.AwardType.Turntable)
        {
            return ItemType.Prop;
        }
        return ItemType.TableItem;
    }

    #region collection
    /// <summary>
    /// Clearing first drops ids no longer in the settings. Each configured id gets its saved value,
    /// or 0 if it was never saved.
    /// </summary>
    public void GetAllCollectionItem()
    {
        mCollectionItemCount.Clear();
        foreach (int id in SettingsManager.CollectionItemInfoDic.Keys)
        {
            mCollectionItemCount[id] = PlayerPrefs.GetInt("CollectionItem_" + id);
        }
    }

    public void GetAllCollectionLevel()
    {
        mCollectionLevel.Clear();
        foreach (int id in SettingsManager.CollectionInfoDic.Keys)
        {
            mCollectionLevel[id] = PlayerPrefs.GetInt("CollectionLevel_" + id);
        }
    }

    public int GetCollectionItemCount(int itemID)
    {
        int count;
        return mCollectionItemCount.TryGetValue(itemID, out count) ? count : 0;
    }

    public int GetCollectionLevel(int collectionID)
    {
        int level;
        return mCollectionLevel.TryGetValue(collectionID, out level) ? level : 0;
    }

    public CollectionInfo GetCollectionInfoByID(int collectionID)
    {
        CollectionInfo info;
        return SettingsManager.CollectionInfoDic.TryGetValue(collectionID, out info) ? info : null;
    }

    public CollectionItemInfo GetCollectionItemInfoByID(int itemID)
    {
        CollectionItemInfo info;
        return SettingsManager.CollectionItemInfoDic.TryGetValue(itemID, out info) ? info : null;
    }

    /// <summary>The sum of the buffs of that kind of every collection, each at its level.</summary>
    public int GetCollectionBuffResult(CollectionBuffType type)
    {
        int result = 0;
        foreach (CollectionInfo info in SettingsManager.CollectionInfoDic.Values)
        {
            if (info.buffType == type)
            {
                // Levels past the end of the buff list use its last entry. With 3 buffs and level
                // 5, the index is Math.Min(5, 2) = 2; level 0 reads the first buff.
                result += info.buff[Math.Min(GetCollectionLevel(info.id), info.buff.Count - 1)];
            }
        }
        return result;
    }

    public void ThrowCollectionItem(int itemID, int count)
    {
        SetCollectionItemCount(itemID, GetCollectionItemCount(itemID) + count);
    }

    /// <summary>Sells one item for its price in coins.</summary>
    public void SellCollectionItem(int itemID)
    {
        CollectionItemInfo info = GetCollectionItemInfoByID(itemID);
        // An unknown item or a count of 0 changes nothing, so selling never takes the count below
        // 0.
        if (info == null || GetCollectionItemCount(itemID) <= 0)
        {
            return;
        }
        SetCollectionItemCount(itemID, GetCollectionItemCount(itemID) - 1);
        CalculateTotalCoin.addMagicOrCoin(0, (short)info.price);
    }

    /// <summary>Whether every item of the collection is held and its buff has a level left.</summary>
    public bool CheckCollectionLevelUp(int collectionID)
    {
        CollectionInfo info = GetCollectionInfoByID(collectionID);
        // A level must stay below the last buff index so that the raised level can still index
        // buff. With 3 buffs, a collection at level 2 cannot rise.
        if (info == null || GetCollectionLevel(collectionID) >= info.buff.Count - 1)
        {
            return false;
        }
        foreach (int itemID in info.items)
        {
            if (GetCollectionItemCount(itemID) <= 0)
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>Uses one of each item of the collection to raise its buff a level.</summary>
    public bool CollectionLevelUp(int collectionID)
    {
        if (!CheckCollectionLevelUp(collectionID))
        {
            return false;
        }
        // SaveCollectionItemCount skips the refresh, so the view refreshes once after the level is
        // also saved, not once per item.
        foreach (int itemID in GetCollectionInfoByID(collectionID).items)
        {
            SaveCollectionItemCount(itemID, GetCollectionItemCount(itemID) - 1);
        }
        mCollectionLevel[collectionID] = GetCollectionLevel(collectionID) + 1;
        PlayerPrefs.SetInt("CollectionLevel_" + collectionID, mCollectionLevel[collectionID]);
        RefreshCollection();
        return true;
    }

    private void SetCollectionItemCount(int itemID, int count)
    {
        SaveCollectionItemCount(itemID, count);
        RefreshCollection();
    }

    private void SaveCollectionItemCount(int itemID, int count)
    {
        mCollectionItemCount[itemID] = count;
        PlayerPrefs.SetInt("CollectionItem_" + itemID, count);
    }

    private void RefreshCollection()
    {
        // Refreshes only while the view exists and is active; a change made while it is closed is
        // just saved.
        if (Canvas_Collection.Instance != null && Canvas_Collection.Instance.gameObject.activeInHierarchy)
        {
            Canvas_Collection.Instance.RefreshAllItem();
        }
    }
    #endregion

    #region lucky wheel
    public TurntableInfo RandomTurntable()
    {
        // Weights are built in list order, so the picked index maps straight back into
        // TurntableInfoList. A negative index gives null.
        List<int> weights = new List<int>();
        foreach (TurntableInfo info in SettingsManager.TurntableInfoList)
        {
            weights.Add(info.weight);
        }
        int index = CommonUtil.RandomIndexByWeight(weights);
        return index < 0 ? null : SettingsManager.TurntableInfoList[index];
    }

    public string GetItemImageNameByID(int itemID)
    {
        // Ids above 1000 are collection items and the rest come from ItemInfoDic: 1001 is a
        // collection item, 1000 is not. An unknown id gives an empty name.
        if (itemID > 1000)
        {
            CollectionItemInfo info = GetCollectionItemInfoByID(itemID);
            return info != null ? info.imageName : string.Empty;
        }
        ItemInfo item;
        return SettingsManager.ItemInfoDic.TryGetValue(itemID, out item) ? item.imageName : string.Empty;
    }
    #endregion

    #region levels
    public void ThrowLevelUpReward(int level)
    {
        LevelUpInfo info;
        if (SettingsManager.LevelUpInfoDic.TryGetValue(level, out info))
        {
            ExchangeAward.Instance.showAward((int)info.rewardType, info.count);
        }
    }

    /// <summary>Marks the wall and the push "New" at the levels that open them.</summary>
    public void CheckOpenFunction(int level)
    {
        // These are two separate ifs, so if both settings name the same level, both buttons
        // change.
        if (level == CommonConfig.OpenWallLevel)
        {
            Canvas_GameUI.Instance.ChangeFunctionButtonState(0);
        }
        if (level == CommonConfig.OpenPushLevel)
        {
            Canvas_GameUI.Instance.ChangeFunctionButtonState(1);
        }
    }

    public void SendCoinEvent(int goldTotalCountLife)
    {
        // Sends only at positive multiples of 100: 300 sends, while 250 and 0 do not.
        if (goldTotalCountLife > 0 && goldTotalCountLife % 100 == 0)
        {
            GAStats.Instance.SendEvent("coin", "total", goldTotalCountLife.ToString());
        }
    }
    #endregion

    #region offline
    /// <summary>One coin for each 10 minutes away since the last drop, at most 50.</summary>
    public void CheckOfflineReward()
    {
        string last = PlayerPrefs.GetString("LastOnlineTime");
        // The last time is kept as UTC ticks in a string. An empty string means none was saved, so
        // the first run pays nothing and only saves the time.
        if (last != string.Empty)
        {
            double minutes = (DateTime.UtcNow - new DateTime(long.Parse(last), DateTimeKind.Utc)).TotalMinutes;
            // For example, 125 minutes away gives (int)12.5 = 12 coins, and 600 minutes gives 60,
            // capped to 50.
            int coins = Math.Min((int)(minutes / 10), 50);
            // If the clock went back, minutes are negative and so are the coins, so nothing is
            // given.
            if (coins > 0)
            {
                CalculateTotalCoin.addMagicOrCoin(0, (short)coins);
                Canvas_GameUI.Instance.ShowTips("Welcome back! +" + coins + " coins");
            }
        }
        // Saving after every check starts the next span from now, so the same time away is not
        // paid twice.
        SaveOnlineTime();
    }

    public void SaveOnlineTime()
    {
        PlayerPrefs.SetString("LastOnlineTime", DateTime.UtcNow.Ticks.ToString());
    }
    #endregion

    /// <summary>A short effect where a lost coin still paid.</summary>
    public void ShowBackCoinEffect(GameObject go)
    {
        MyPool.GetObject(ObjectName._BackCoinEffect, new EffectCallback(go.transform.position));
    }

    private class EffectCallback : MyPool.IGetAssetListener
    {
        private Vector3 mPos;

        public EffectCallback(Vector3 pos)
        {
            mPos = pos;
        }

        public void Succeed(GameObject go)
        {
            go.SetActive(true);
            go.transform.position = mPos;
            go.GetComponent<ParticleSystem>().Play();
            // The callback is not a MonoBehaviour, so the coroutine runs on the GameLogic
            // singleton.
            Instance.StartCoroutine(Instance.ReturnLater(go));
        }

        /// <summary>
        /// MyPool calls this when the prefab cannot be loaded; no effect is shown then.
        /// </summary>
        public void Failure()
        {
        }
    }

    private IEnumerator ReturnLater(GameObject go)
    {
        yield return new WaitForSeconds(1f);
        // Returning deactivates the object, which makes it an inactive one that MyPool.GetObject
        // can hand out again.
        MyPool.ReturnObject(go);
    }

    void Update()
    {
        // Escape closes an open tip first. Only when no tip is shown does it open the exit view,
        // and a press while that view is already open does nothing here.
        if (Input.GetKeyDown(KeyCode.Escape) && Canvas_GameUI.Instance != null)
        {
            if (Canvas_GameUI.Instance.HasTipsShow())
            {
                Canvas_GameUI.Instance.HideTips();
            }
            else if (!Canvas_GameUI.Instance.IsExitUIShow())
            {
                Canvas_GameUI.Instance.ShowExitUI();
            }
        }
    }
}
