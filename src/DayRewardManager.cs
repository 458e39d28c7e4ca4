using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The daily login streak: the first start of a day gives that day's index in a seven-day streak.
/// </summary>
public class DayRewardManager : MonoBehaviour
{
    public static DayRewardManager inst;

    void Awake()
    {
        inst = this;
    }

    /// <summary>
    /// On a day's first start, the day of the streak (0 to 6), and the login panel says it; the
    /// streak goes on from yesterday, else starts again. Once the day was seen, -1.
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
        PlayerPrefs.SetString("LoginDay", today.ToString("yyyyMMdd"));
        PlayerPrefs.SetInt("LoginStreak", streak);
        Transform text = Canvas_GameUI.Instance != null ? Canvas_GameUI.Instance.transform.Find("DayLoginReward/text_Day") : null;
        if (text != null)
        {
            text.GetComponent<Text>().text = "Daily login: day " + streak;
        }
        return streak - 1;
    }
}
