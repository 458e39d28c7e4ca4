using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One daily mission: a use to make so many times, and whether its reward was taken.
/// </summary>
public class MissionItem
{
    public enum MissionTarget
    {
        Shake,
        Wall,
        Push,
        LoveYou
    }

    public MissionTarget target;
    public int need;
    public int count;
    public bool taken;

    /// <summary>Complete, and its reward not yet taken.</summary>
    public bool CanTake
    {
        get { return count >= need && !taken; }
    }
}

/// <summary>
/// The day's missions: shake, wall, push and thank-you uses, counted and saved for the day; a
/// complete mission's reward is taken once.
/// </summary>
public class MissionManager : MonoBehaviourSingleton<MissionManager>
{
    private static readonly int[] Needs = { 3, 2, 2, 1 };
    private static readonly string[] Names = { "Shake", "Wall", "Push", "Thank-you reward" };
    private static readonly ExchangeAward.AwardType[] RewardTypes = { ExchangeAward.AwardType.Coin1, ExchangeAward.AwardType.MagicCoin1, ExchangeAward.AwardType.MagicCoin1, ExchangeAward.AwardType.Coin1 };
    private static readonly int[] RewardCounts = { 10, 2, 2, 10 };

    private List<MissionItem> mItems = new List<MissionItem>();
    private string mDay;

    void Start()
    {
        ShowMissions();
    }

    /// <summary>Loads the day's counts and takings; a new day starts them again.</summary>
    private void CheckDay()
    {
        string today = DateTime.Now.ToString("yyyyMMdd");
        if (mDay == today)
        {
            return;
        }
        mDay = today;
        bool newDay = PlayerPrefs.GetString("MissionDay") != today;
        PlayerPrefs.SetString("MissionDay", today);
        mItems.Clear();
        for (int i = 0; i < Needs.Length; i++)
        {
            MissionItem item = new MissionItem();
            item.target = (MissionItem.MissionTarget)i;
            item.need = Needs[i];
            item.count = newDay ? 0 : PlayerPrefs.GetInt("Mission_" + item.target);
            item.taken = !newDay && PlayerPrefs.GetInt("MissionTaken_" + item.target) == 1;
            PlayerPrefs.SetInt("Mission_" + item.target, item.count);
            PlayerPrefs.SetInt("MissionTaken_" + item.target, item.taken ? 1 : 0);
            mItems.Add(item);
        }
    }

    public void TouchMissionItem(MissionItem.MissionTarget target, int count)
    {
        CheckDay();
        MissionItem item = mItems[(int)target];
        item.count += count;
        PlayerPrefs.SetInt("Mission_" + target, item.count);
        ShowMissions();
    }

    /// <summary>Whether a complete mission of the day has its reward untaken.</summary>
    public bool CanBeReward()
    {
        CheckDay();
        return mItems.Exists(item => item.CanTake);
    }

    /// <summary>Gives a complete mission's reward, once a day.</summary>
    public void TakeReward(MissionItem.MissionTarget target)
    {
        CheckDay();
        MissionItem item = mItems[(int)target];
        if (!item.CanTake)
        {
            return;
        }
        item.taken = true;
        PlayerPrefs.SetInt("MissionTaken_" + target, 1);
        ExchangeAward.Instance.showAward((int)RewardTypes[(int)target], RewardCounts[(int)target]);
        ShowMissions();
    }

    private void ShowMissions()
    {
        CheckDay();
        Transform panel = Canvas_GameUI.Instance != null ? Canvas_GameUI.Instance.transform.Find("Canvas_Mission") : null;
        if (panel == null)
        {
            return;
        }
        string lines = string.Empty;
        foreach (MissionItem item in mItems)
        {
            lines += Names[(int)item.target] + " " + Math.Min(item.count, item.need) + "/" + item.need + "\n";
            MissionItem.MissionTarget target = item.target;
            Button take = panel.Find("button_Take_" + target).GetComponent<Button>();
            take.gameObject.SetActive(item.CanTake);
            take.onClick.RemoveAllListeners();
            take.onClick.AddListener(() => TakeReward(target));
        }
        panel.Find("text_Missions").GetComponent<Text>().text = lines.TrimEnd('\n');
    }
}
