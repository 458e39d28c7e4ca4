using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One daily mission: a use to make so many times.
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
}

/// <summary>
/// The day's missions: shake, wall, push and thank-you uses, counted and saved for the day.
/// </summary>
public class MissionManager : MonoBehaviourSingleton<MissionManager>
{
    private static readonly int[] Needs = { 3, 2, 2, 1 };

    private List<MissionItem> mItems = new List<MissionItem>();
    private string mDay;

    void Start()
    {
        ShowMissions();
    }

    /// <summary>Loads the day's counts; a new day starts them at 0.</summary>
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
            PlayerPrefs.SetInt("Mission_" + item.target, item.count);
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

    /// <summary>Whether a mission of the day is complete.</summary>
    public bool CanBeReward()
    {
        CheckDay();
        return mItems.Exists(item => item.count >= item.need);
    }

    private void ShowMissions()
    {
        CheckDay();
        Transform text = Canvas_GameUI.Instance != null ? Canvas_GameUI.Instance.transform.Find("Canvas_Mission/text_Missions") : null;
        if (text == null)
        {
            return;
        }
        string lines = string.Empty;
        foreach (MissionItem item in mItems)
        {
            lines += item.target + " " + Math.Min(item.count, item.need) + "/" + item.need + "\n";
        }
        text.GetComponent<Text>().text = lines.TrimEnd('\n');
    }
}
