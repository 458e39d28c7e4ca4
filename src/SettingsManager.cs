/*
 * Parses the XML settings files under Resources into static tables that the game reads directly.
 * Each Load method clears its table and then turns every element under the file root into one info
 * object. That object is stored by its id or level, where a later duplicate replaces the earlier,
 * or, for the wheel, appended in file order. Rows, Int and Ints are the shared readers, also used
 * for the reward tables and, through LoadXmlMgr, for the needle dictionaries. A missing file logs
 * an error and leaves the table empty, while a bad number or enum name throws partway and keeps
 * the rows read before it.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

/// <summary>
/// The game's settings tables, read from Resources/Settings/*.xml.
/// </summary>
public static class SettingsManager
{
    public static Dictionary<int, ItemInfo> ItemInfoDic = new Dictionary<int, ItemInfo>();
    public static Dictionary<int, LevelUpInfo> LevelUpInfoDic = new Dictionary<int, LevelUpInfo>();
    public static Dictionary<int, CollectionInfo> CollectionInfoDic = new Dictionary<int, CollectionInfo>();
    public static Dictionary<int, CollectionItemInfo> CollectionItemInfoDic = new Dictionary<int, CollectionItemInfo>();
    public static List<TurntableInfo> TurntableInfoList = new List<TurntableInfo>();

    public static void LoadItemSettings()
    {
        ItemInfoDic.Clear();
        foreach (XmlElement e in Rows("Settings/ItemSettings"))
        {
            ItemInfo info = new ItemInfo();
            info.id = Int(e, "id");
            info.imageName = e.GetAttribute("image");
            ItemInfoDic[info.id] = info;
        }
    }

    public static void LoadLevelUpSettings()
    {
        LevelUpInfoDic.Clear();
        foreach (XmlElement e in Rows("Settings/LevelUpSettings"))
        {
            LevelUpInfo info = new LevelUpInfo();
            info.level = Int(e, "level");
            info.exp = Int(e, "exp");
            // Enum.Parse needs the exact AwardType member name, case included; an empty or unknown
            // name throws.
            info.rewardType = (ExchangeAward.AwardType)Enum.Parse(typeof(ExchangeAward.AwardType), e.GetAttribute("rewardType"));
            info.count = Int(e, "count");
            LevelUpInfoDic[info.level] = info;
        }
    }

    public static void LoadCollectionSettings()
    {
        CollectionInfoDic.Clear();
        foreach (XmlElement e in Rows("Settings/CollectionSettings"))
        {
            CollectionInfo info = new CollectionInfo();
            info.id = Int(e, "id");
            info.name = e.GetAttribute("name");
            info.buffType = (CollectionBuffType)Enum.Parse(typeof(CollectionBuffType), e.GetAttribute("buffType"));
            info.buffDescription = e.GetAttribute("description");
            // Comma-separated ids: "3,5,9" gives [3, 5, 9].
            info.items = Ints(e, "items");
            info.buff = Ints(e, "buff");
            CollectionInfoDic[info.id] = info;
        }
    }

    public static void LoadCollectionItemSettings()
    {
        CollectionItemInfoDic.Clear();
        foreach (XmlElement e in Rows("Settings/CollectionItemSettings"))
        {
            CollectionItemInfo info = new CollectionItemInfo();
            info.id = Int(e, "id");
            info.itemName = e.GetAttribute("name");
            info.imageName = e.GetAttribute("image");
            info.price = Int(e, "price");
            CollectionItemInfoDic[info.id] = info;
        }
    }

    public static void LoadTurntableSettings()
    {
        TurntableInfoList.Clear();
        foreach (XmlElement e in Rows("Settings/TurntableSettings"))
        {
            TurntableInfo info = new TurntableInfo();
            info.index = Int(e, "index");
            info.itemID = Int(e, "itemID");
            // A count beyond the short range wraps on this cast: 40000 becomes -25536.
            info.itemCount = (short)Int(e, "itemCount");
            // Read with int.Parse, so a fractional value such as 12.5 throws even though the
            // fields are float.
            info.minPos = Int(e, "minPos");
            info.maxPos = Int(e, "maxPos");
            info.weight = Int(e, "weight");
            // Duplicate indexes are all kept, in file order.
            TurntableInfoList.Add(info);
        }
    }

    /// <summary>The elements under the root of a settings file.</summary>
    public static List<XmlElement> Rows(string path)
    {
        List<XmlElement> rows = new List<XmlElement>();
        TextAsset text = Resources.Load<TextAsset>(path);
        if (text == null)
        {
            Debug.LogError("No settings " + path);
            return rows;
        }
        XmlDocument doc = new XmlDocument();
        // Malformed XML makes LoadXml throw an XmlException out of the caller's load.
        doc.LoadXml(text.text);
        foreach (XmlNode node in doc.DocumentElement.ChildNodes)
        {
            // Only element children are rows; comments and whitespace between them are skipped,
            // and the root's name is never checked.
            if (node is XmlElement)
            {
                rows.Add((XmlElement)node);
            }
        }
        return rows;
    }

    public static int Int(XmlElement e, string name)
    {
        // GetAttribute gives an empty string for a missing attribute, which int.Parse rejects with
        // a FormatException.
        return int.Parse(e.GetAttribute(name));
    }

    private static List<int> Ints(XmlElement e, string name)
    {
        List<int> list = new List<int>();
        // int.Parse allows spaces around each number, so "1, 2" gives [1, 2]; an empty attribute
        // or a trailing comma leaves an empty piece that throws.
        foreach (string s in e.GetAttribute(name).Split(','))
        {
            list.Add(int.Parse(s));
        }
        return list;
    }
}

public class ItemInfo
{
    public int id;
    public string imageName;
}

public class LevelUpInfo
{
    public int level;
    public int exp;
    public ExchangeAward.AwardType rewardType;
    public int count;
}

/// <summary>A collection: its items, and its buff at each level (buff[0] before any level up).</summary>
public class CollectionInfo
{
    public int id;
    public string name;
    public CollectionBuffType buffType;
    public string buffDescription;
    public List<int> items;
    public List<int> buff;
}

public class CollectionItemInfo
{
    public int id;
    public string itemName;
    public string imageName;
    public int price;
}

/// <summary>One prize of the lucky wheel: the angles it covers and its weight.</summary>
public class TurntableInfo
{
    public int index;
    public int itemID;
    public short itemCount;
    public float minPos;
    public float maxPos;
    public int weight;
}

/// <summary>
/// Reads needle tables into StaticData's needle dictionaries by index.
/// </summary>
public class LoadXmlMgr
{
    private static LoadXmlMgr mInstance = new LoadXmlMgr();

    public static LoadXmlMgr GetInstance()
    {
        return mInstance;
    }

    public void XMLoadForReader(string name, int index)
    {
        // Index 1, 2 and 3 pick the first three dictionaries; any other index, 0 included, picks
        // mNeedleDic3.
        Dictionary<int, string> dic = index == 1 ? StaticData.mNeedleDic : index == 2 ? StaticData.mNeedleDic1 : index == 3 ? StaticData.mNeedleDic2 : StaticData.mNeedleDic3;
        foreach (XmlElement e in SettingsManager.Rows("Settings/" + name))
        {
            // The dictionary is not cleared, so reading again merges into it, and a repeated id
            // keeps the last value.
            dic[SettingsManager.Int(e, "id")] = e.GetAttribute("value");
        }
    }
}
