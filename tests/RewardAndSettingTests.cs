/*
 * Covers timed and daily rewards, settings, quitting, the back key, shake and missions through
 * host commands. It checks saved values across restarts made with quit followed by NewStart.
 * OutputSince returns the printed log after a recorded length, so [sound], [vibrate] and [ad]
 * lines can be checked for one stretch of play only.
 */
using System;
using UnityEngine;
using Xunit;

/// <summary>Online reward, thank-you reward, settings, quit, shake, missions, daily login.</summary>
public class RewardAndSettingTests : GameTest
{
    private string OutputSince(int start)
    {
        return Output.ToString().Substring(start);
    }

    [Fact]
    public void TheOnlineRewardComesWhenItsCountdownEnds()
    {
        StartPlay();
        Run("wait 1");
        // The first online reward counts down from one minute. Opening it early shows only the
        // help view, with nothing marked as got.
        Assert.StartsWith("00:5", TextOf("text_OnlienTime"));
        Run("click button_OnlienReward", "wait 0.1");
        Assert.NotNull(Find("_Canvas_OnlineRewardHelp"));
        Assert.Null(Find("got_1"));
        // After the full minute, the button reads Get! and its animator flags the reward.
        Run("click _Canvas_OnlineRewardHelp/button_Close", "wait 59");
        Assert.Equal("Get!", TextOf("text_OnlienTime"));
        Assert.True(Find("onlineReward").GetComponent<Animator>().GetBool("isReward"));

        // Claiming gives two pushes and starts a two-minute countdown for the next reward.
        Run("click button_OnlienReward", "wait 0.1");
        Assert.Equal("Get [Push]  x 2", TextOf("text_RewardNum"));
        Assert.Equal(2, StaticData.movePanelCount);
        Assert.Equal("02:00", TextOf("text_OnlienTime"));
        // quit saves the countdown: 30 seconds into 2:00, the restart shows 1:3x. The first reward
        // is marked got, and the second is not.
        Run("click _Canvas_OnlineReward/button_Close", "wait 30", "quit");

        NewStart();
        StartPlay();
        Assert.StartsWith("01:3", TextOf("text_OnlienTime"));
        Run("click button_OnlienReward", "wait 0.1");
        Assert.NotNull(Find("got_1"));
        Assert.Null(Find("got_2"));
    }

    [Fact]
    public void ComingBackShowsATapMeRewardThatPaysOnce()
    {
        StartPlay();
        // Coming back from away shows a tap-me reward. Tapping it pays once, adding 1 to 5 to the
        // 400 coins and special coins together. It then removes the reward, shows a coin hint for
        // under 1.1 seconds and counts the LoveYou mission.
        Run("away");
        Assert.NotNull(Find("ThankYouReward(Clone)"));
        Run("click ThankYouReward(Clone)");
        Assert.Null(Find("ThankYouReward(Clone)"));
        Assert.InRange(StaticData.currentTotalCoins + StaticData.currentTotalMagicCoin, 401, 405);
        Assert.NotNull(Find("CoinHint(Clone)"));
        Run("wait 1.1");
        Assert.Null(Find("CoinHint(Clone)"));
        Assert.Equal(1, PlayerPrefs.GetInt("Mission_LoveYou"));
    }

    [Fact]
    public void SoundAndVibrationSwitchAndTheHelpOpensAndCloses()
    {
        StartPlay();
        Run("click setting_Btn");
        Assert.True(Find("setting_Bg").GetComponent<Animator>().GetBool("isOpen"));
        // After the first switch, the next stretch prints vibration but no sound; after both are
        // switched again, it prints sound but no vibration. Setting the gauge to 20 lets the shake
        // button fire in each stretch.
        Run("click sound_Btn", "click shake_Btn");
        Assert.Equal("UI/Setting/sound_off", Find("sound_Btn").GetComponent<UnityEngine.UI.Image>().sprite.name);
        int start = Output.ToString().Length;
        StaticData.shakePowerGauge = 20;
        Run("tap 360 640", "basket", "click shakePlatform_Btn");
        Assert.DoesNotContain("[sound]", OutputSince(start));
        Assert.Contains("[vibrate]", OutputSince(start));

        Run("click help_Btn", "wait 0.1");
        Assert.NotNull(Find("_canvas_Help"));
        Run("click _canvas_Help/button_Close");
        Assert.Null(Find("_canvas_Help"));
        // The settings panel closes by itself within 5 seconds.
        Run("wait 5");
        Assert.False(Find("setting_Bg").GetComponent<Animator>().GetBool("isOpen"));

        Run("click setting_Btn", "click sound_Btn", "click shake_Btn");
        start = Output.ToString().Length;
        StaticData.shakePowerGauge = 20;
        Run("tap 360 640", "basket", "click shakePlatform_Btn");
        Assert.Contains("[sound]", OutputSince(start));
        Assert.DoesNotContain("[vibrate]", OutputSince(start));
    }

    [Fact]
    public void TheQuitButtonShowsAnAdAndTheQuitViewWhoseYesQuitsAndSaves()
    {
        StartPlay();
        // Quit shows an ad and the quit view and stops time. Pressing yes asks the engine to quit
        // and saves coin positions: 31, after the one edge loss.
        Run("edge", "click quit_Btn", "wait 0.1");
        Assert.Contains("[ad] full-screen ad: btn_quit", Output.ToString());
        Assert.NotNull(Find("_canvas_message_tooltip"));
        Assert.Equal(0, Time.timeScale);
        Run("click Yes_Btn");
        Assert.True(Engine.QuitRequested);
        Assert.Equal(31, SaveData.Instance.LoadPosList("pos").FindAll(p => p.objectName == "Coin_1").Count);
    }

    [Fact]
    public void TheBackKeyClosesATipElseAsksToExit()
    {
        StartPlay();
        // Back closes an open shop first. With nothing open it asks to exit; a second back closes
        // that question, and exitNo and exitYes answer it.
        Run("click coin_Btn", "back");
        Assert.Null(Find("Canvas_Shop"));
        Assert.Equal(StaticData.GameState.GameUI, StaticData.currentGameState);
        Run("back");
        Assert.NotNull(Find("Tips_exitGame"));
        Run("back");
        Assert.Null(Find("Tips_exitGame"));
        Run("back", "click exitNo");
        Assert.Null(Find("Tips_exitGame"));
        Assert.False(Engine.QuitRequested);
        Run("back", "click exitYes");
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void TheShakeButtonWorksOnceTheGaugeHoldsEnough()
    {
        StartPlay();
        // Each catch adds 1 to the gauge: 10 is not enough, 11 is, and the fill reads 11 of 30.
        // Shaking drops the gauge from 11 to 1, pushes every gold coin and counts the shake
        // mission.
        for (int i = 0; i < 10; i++)
        {
            Run("basket");
        }
        Assert.False(CanPress("shakePlatform_Btn"));
        Run("basket");
        Assert.True(CanPress("shakePlatform_Btn"));
        Assert.Equal(11f / 30f, Find("shakeExp").GetComponent<UnityEngine.UI.Image>().fillAmount, 3);
        Run("click shakePlatform_Btn");
        Assert.Equal(1, StaticData.shakePowerGauge);
        Assert.All(GameObject.FindGameObjectsWithTag("gold"), coin => Assert.NotEqual(Vector3.zero, coin.GetComponent<Rigidbody>().velocity));
        Assert.False(CanPress("shakePlatform_Btn"));
        Assert.Equal(1, PlayerPrefs.GetInt("Mission_Shake"));
    }

    [Fact]
    public void MissionsCountTheDaysUsesAndACompleteOnesRewardIsTakenOnce()
    {
        // Level 3 allows the wall. Two walls complete the wall mission of 2, and the icon turns to
        // has-reward only after the second.
        PlayerPrefs.SetInt("level", 3);
        StartPlay();
        StaticData.boardCount = 2;
        Run("click board_Btn", "wait 2.1");
        Assert.Equal("UI/Mission_NoReward", Find("missionIcon").GetComponent<UnityEngine.UI.Image>().sprite.name);
        Run("click board_Btn");
        Assert.Equal("UI/Mission_HasReward", Find("missionIcon").GetComponent<UnityEngine.UI.Image>().sprite.name);
        Run("click button_mission");
        Assert.Equal("Shake 0/3 | Wall 2/2 | Push 0/2 | Thank-you reward 0/1", TextOf("text_Missions").Replace("\n", " | "));
        Assert.Null(Find("button_Take_Shake"));
        // Taking the wall reward drops 2 special coins on the table and removes its take button.
        // The shake mission, at 0 of 3, has no take button.
        int magic = GameObject.FindGameObjectsWithTag("magicCoin").Length;
        Run("click button_Take_Wall", "wait 1");
        Assert.Equal(magic + 2, GameObject.FindGameObjectsWithTag("magicCoin").Length);
        Assert.Null(Find("button_Take_Wall"));
        Assert.Equal("UI/Mission_NoReward", Find("missionIcon").GetComponent<UnityEngine.UI.Image>().sprite.name);
        Run("click Canvas_Mission/button_Close");
        Assert.Null(Find("Canvas_Mission"));

        // A mission day set to yesterday resets the mission counts and taken flags on the next
        // start.
        PlayerPrefs.SetString("MissionDay", DateTime.Now.AddDays(-1).ToString("yyyyMMdd"));
        Run("quit");
        NewStart();
        StartPlay();
        Assert.Equal(0, PlayerPrefs.GetInt("Mission_Wall"));
        Assert.Equal(0, PlayerPrefs.GetInt("MissionTaken_Wall"));
    }

    [Fact]
    public void TheDaysRewardIsGivenOnceAndTheStreakDayPicksIt()
    {
        StartPlay();
        Assert.Equal("Daily login: day 1", TextOf("DayLoginReward/text_Day"));
        // Back dismisses the day-1 view without taking it, so it shows again on the next start.
        // Taking it adds 10 coins to the table, and after that the same day shows nothing.
        Run("back");
        Assert.Null(Find("DayLoginReward"));
        Run("quit");

        NewStart();
        StartPlay();
        int coins = OnTable("Coin_1");
        Run("click button_TakeDayReward", "wait 1");
        Assert.Null(Find("DayLoginReward"));
        Assert.Equal(coins + 10, OnTable("Coin_1"));
        Run("quit");

        NewStart();
        StartPlay();
        Assert.Null(Find("DayLoginReward"));
        // A last login of yesterday makes the next start day 2, worth x20.
        PlayerPrefs.SetString("LoginDay", DateTime.Now.AddDays(-1).ToString("yyyyMMdd"));
        Run("quit");

        NewStart();
        StartPlay();
        Assert.Equal("Daily login: day 2", TextOf("DayLoginReward/text_Day"));
        Assert.Equal("x20", TextOf("DayLoginReward/text_DayReward"));
        // A saved streak of 7 starts over at day 1, and so does a gap of three days with a streak
        // of 3.
        PlayerPrefs.SetInt("LoginStreak", 7);
        Run("quit");

        NewStart();
        StartPlay();
        Assert.Equal("Daily login: day 1", TextOf("DayLoginReward/text_Day"));
        PlayerPrefs.SetString("LoginDay", DateTime.Now.AddDays(-3).ToString("yyyyMMdd"));
        PlayerPrefs.SetInt("LoginStreak", 3);
        Run("quit");

        NewStart();
        StartPlay();
        Assert.Equal("Daily login: day 1", TextOf("DayLoginReward/text_Day"));
    }
}
