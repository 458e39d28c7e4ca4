/*
 * Runs the day's online reward. GetOnlineRewardData loads the day's progress or resets it for a
 * new day, StartOnlineReward hooks the button once, and Update counts the wait down and redraws
 * the timer. When the wait is over, a click raises LastGetRewardType, saves it with the next wait
 * and shows the reward view; otherwise the click opens the help view. GetOnlineRewardData must run
 * before StartOnlineReward, or the wait starts at zero.
 */
using System;
using TDTK;
using UnityEngine;

namespace TDTK
{
    /// <summary>The eight online rewards of a day, in order; None before the first.</summary>
    public enum OnlineRewardType
    {
        None,
        Level1,
        Level2,
        Level3,
        Level4,
        Level5,
        Level6,
        Level7,
        Level8
    }
}

/// <summary>
/// The online reward: a countdown on the main view to the day's next of eight rewards; its button
/// gives the reward when due, else shows which rewards were got.
/// </summary>
public class PlayerManager : MonoBehaviourSingleton<PlayerManager>
{
    /// <summary>Seconds of play before each reward.</summary>
    private static readonly float[] WaitSeconds = { 60, 120, 300, 600, 900, 1200, 1800, 3600 };

    /// <summary>
    /// Its value also indexes WaitSeconds for the wait after it: None (0) waits 60 seconds for
    /// Level1, and Level1 (1) waits 120.
    /// </summary>
    public OnlineRewardType LastGetRewardType = OnlineRewardType.None;

    private float mLeftTime;
    /// <summary>
    /// Stops a second StartOnlineReward call from adding the click listener again.
    /// </summary>
    private bool mStarted;

    private bool IsAllGot
    {
        get { return LastGetRewardType == OnlineRewardType.Level8; }
    }

    /// <summary>The rewards got today and the time left to the next; a new day starts again.</summary>
    public void GetOnlineRewardData()
    {
        string today = DateTime.Now.ToString("yyyyMMdd");
        if (PlayerPrefs.GetString("OnlineRewardDay") != today)
        {
            PlayerPrefs.SetString("OnlineRewardDay", today);
            PlayerPrefs.SetInt("OnlineRewardType", (int)OnlineRewardType.None);
            PlayerPrefs.SetFloat("OnlineRewardLeft", WaitSeconds[0]);
        }
        LastGetRewardType = (OnlineRewardType)PlayerPrefs.GetInt("OnlineRewardType");
        // Falls back to the first wait if no time was saved.
        mLeftTime = PlayerPrefs.GetFloat("OnlineRewardLeft", WaitSeconds[0]);
    }

    public void StartOnlineReward()
    {
        if (mStarted)
        {
            return;
        }
        mStarted = true;
        Canvas_GameUI.Instance.button_OnlienReward.onClick.AddListener(OnClickOnlineReward);
        ShowTime();
    }

    void Update()
    {
        // Counting stops once the reward is due, so the time left stays at or just below zero
        // until the click.
        if (!mStarted || IsAllGot || mLeftTime <= 0)
        {
            return;
        }
        mLeftTime -= Time.deltaTime;
        ShowTime();
    }

    private void ShowTime()
    {
        Canvas_GameUI ui = Canvas_GameUI.Instance;
        bool due = !IsAllGot && mLeftTime <= 0;
        if (IsAllGot)
        {
            ui.text_OnlienTime.text = "Done";
        }
        else if (due)
        {
            ui.text_OnlienTime.text = "Get!";
        }
        else
        {
            // Rounded up, so 59.2 seconds shows 01:00 and 125 shows 02:05.
            int seconds = Mathf.CeilToInt(mLeftTime);
            ui.text_OnlienTime.text = string.Format("{0:00}:{1:00}", seconds / 60, seconds % 60);
        }
        if (ui.animator_OnlienReward != null)
        {
            ui.animator_OnlienReward.SetBool("isReward", due);
        }
    }

    private void OnClickOnlineReward()
    {
        if (!IsAllGot && mLeftTime <= 0)
        {
            LastGetRewardType++;
            // After the eighth reward no wait is read, which keeps the index inside the
            // eight-entry WaitSeconds.
            mLeftTime = IsAllGot ? 0 : WaitSeconds[(int)LastGetRewardType];
            PlayerPrefs.SetInt("OnlineRewardType", (int)LastGetRewardType);
            PlayerPrefs.SetFloat("OnlineRewardLeft", mLeftTime);
            ViewMgr.Instance.ShowView(ObjectName._Canvas_OnlineReward, null, new ShowRewardCallback(LastGetRewardType));
            ShowTime();
        }
        else
        {
            ViewMgr.Instance.ShowView(ObjectName._Canvas_OnlineRewardHelp, null, null);
        }
    }

    void OnApplicationQuit()
    {
        // Only the time left is saved, so time with the game closed does not count down.
        PlayerPrefs.SetFloat("OnlineRewardLeft", mLeftTime);
    }

    /// <summary>
    /// Carries the reward just got to the view once that view has shown.
    /// </summary>
    private class ShowRewardCallback : ViewMgr.IShowViewListener
    {
        private OnlineRewardType mType;

        public ShowRewardCallback(OnlineRewardType type)
        {
            mType = type;
        }

        public void Succeed(BaseUI view)
        {
            Canvas_OnlineReward.Instance.ShowReward(mType);
        }

        public void Failure()
        {
        }
    }
}
