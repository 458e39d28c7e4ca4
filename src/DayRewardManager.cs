using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The daily login streak: the first start of a day gives that day's index in a seven-day streak,
/// whose reward is taken once.
/// </summary>
public class DayRewardManager : MonoBehaviour
{
    public static DayRewardManager inst;

    private int mStreak;

    void Awake()
    {
        inst = this;
    }

    /// <summary>
    /// Until the day's reward is taken, the day of the streak (0 to 6), and the login panel says it
    /// and its reward; the streak goes on from yesterday, else starts again. Once taken, -1.
    /// </summary>
    public int GetTodayIndex()
    {
        DateTime today = DateTime.Now.Date;
        string last = PlayerPrefs.GetString("LoginDay");
        if (last == today.ToString("yyyyMMdd"))
        {
            return -1;
        }
        int streak = PlayerPrefs.GetInt("LoginStreak");
        streak = last == today.AddDays(-1).ToString("yyyyMMdd") ? streak % 7 + 1 : 1;
        mStreak = streak;
        Transform panel = Canvas_GameUI.Instance != null ? Canvas_GameUI.Instance.transform.Find("DayLoginReward") : null;
        if (panel != null)
        {
            panel.Find("text_Day").GetComponent<Text>().text = "Daily login: day " + streak;
            panel.Find("image_DayReward").GetComponent<Image>().sprite = ResourceManager.Load<Sprite>(ResourceType.ItemSprite,
                GameLogic.Instance.GetItemImageNameByID((int)CommonConfig.DayRewardTypes[streak - 1]));
            panel.Find("text_DayReward").GetComponent<Text>().text = "x" + CommonConfig.DayRewardCounts[streak - 1];
        }
        return streak - 1;
    }

    /// <summary>Gives the streak day's reward; the day counts as taken.</summary>
    public void TakeTodayReward()
    {
        PlayerPrefs.SetString("LoginDay", DateTime.Now.Date.ToString("yyyyMMdd"));
        PlayerPrefs.SetInt("LoginStreak", mStreak);
        ExchangeAward.Instance.showAward((int)CommonConfig.DayRewardTypes[mStreak - 1], CommonConfig.DayRewardCounts[mStreak - 1]);
    }
}
