/*
 * Reads the reward settings once, on first use of RewardManager, into reward tables by name and an
 * ordered list of slot levels; each table keeps three lists in step, where index i gives one
 * drop's item, count and weight.
 */
using System.Collections.Generic;
using System.Xml;

/// <summary>
/// Reward tables by name (Resources/Settings/RewardSettings.xml) and the levels that open the new slots.
/// </summary>
public class RewardManager
{
    public static RewardManager inst = new RewardManager();

    public int[] slotPlayerLevels;

    private Dictionary<string, RewardInfo> mRewards = new Dictionary<string, RewardInfo>();

    public RewardManager()
    {
        List<int> levels = new List<int>();
        foreach (XmlElement e in SettingsManager.Rows("Settings/RewardSettings"))
        {
            // A SlotLevel row only appends its level, in file order, and makes no table.
            if (e.Name == "SlotLevel")
            {
                levels.Add(SettingsManager.Int(e, "level"));
                continue;
            }
            RewardInfo info = new RewardInfo();
            // GetElementsByTagName searches all descendants, so Drop elements at any depth under
            // the row are read.
            foreach (XmlElement drop in e.GetElementsByTagName("Drop"))
            {
                info.drops.Add(drop.GetAttribute("item"));
                info.maxNums.Add(SettingsManager.Int(drop, "num"));
                info.weights.Add(SettingsManager.Int(drop, "weight"));
            }
            // A repeated name replaces the earlier table.
            mRewards[e.GetAttribute("name")] = info;
        }
        slotPlayerLevels = levels.ToArray();
    }

    public static RewardInfo GetRewardInfoByName(string name)
    {
        RewardInfo info;
        // Unknown names give null.
        return inst.mRewards.TryGetValue(name, out info) ? info : null;
    }
}

/// <summary>
/// A reward table: drops with their counts and weights.
/// </summary>
public class RewardInfo
{
    public List<string> drops = new List<string>();
    public List<int> maxNums = new List<int>();
    public List<int> weights = new List<int>();

    /// <summary>Picks one drop by weight.</summary>
    public void Sample(ref string drop, ref int maxNum)
    {
        int i = CommonUtil.RandomIndexByWeight(weights);
        // On a negative index, drop and maxNum keep the values the caller passed in.
        if (i >= 0)
        {
            drop = drops[i];
            maxNum = maxNums[i];
        }
    }
}
