/*
 * Checks the day-by-day rewards of the UI7DaysMark window, within one session and across several,
 * plus the settings and KeFu windows. A multi-day case claims, quits, moves the date stored in
 * archive.json back with MoveSaveBack, and then restarts on the same save into a named static
 * method, so the game sees a later day without the clock changing. Claim opens the window from the
 * lobby button before each tap, so callers need no window open.
 */
using System;
using System.IO;
using System.Text.Json.Nodes;
using UnityEngine;
using Xunit;

public class SignInTests
{
    const string Mark = "UICanvas/NormalUIRoot/UI7DaysMark(Clone)/mDayItems/";

    static void Claim(int dayIndex)
    {
        GameRun.Tap("UILobby/mFunctionTop/m7MarkEnter/mButton");
        // dayIndex is the name of the day's child under mDayItems, with 0 for the first day.
        GameRun.Tap(Mark + dayIndex + "/mBtn");
    }

    /// Moves the save's last sign-in date the given number of days back, as a later start would find it.
    static void MoveSaveBack(string save, int days)
    {
        string file = Path.Combine(save, "archive.json");
        JsonNode json = JsonNode.Parse(File.ReadAllText(file));
        // Subtracting through DateTime rolls over month and year ends, so the first of a month
        // minus 1 gives the last day of the month before; the three fields are then written back
        // one by one.
        DateTime last = new DateTime((int)json["NearestYear"], (int)json["NearestMonth"], (int)json["NearestDay"]).AddDays(-days);
        json["NearestYear"] = last.Year;
        json["NearestMonth"] = last.Month;
        json["NearestDay"] = last.Day;
        File.WriteAllText(file, json.ToJsonString());
    }

    [Fact]
    public void ClaimTodayGivesTheDaysRewards()
    {
        if (GameRun.Elsewhere()) return;
        string save = GameRun.Start();
        // The entry button's flash is on while today's reward is unclaimed and off after the
        // claim.
        Assert.True(UILobby.Instance.mFunctionTop.m7MarkEnter.mFlash.activeSelf);
        Claim(0);
        // Day 0 pays 5000 gold on top of a new game's 10000, as the gain popup shows, plus 10 of
        // item 10002.
        Assert.Equal(15000, PlayerSelf.Instance.Gold);
        Assert.Equal(10, PlayerSelf.Instance.mBackPack.GetTotalNumById(10002));
        Assert.Equal(1, PlayerSelf.Instance.SDayGainCount);
        Assert.True(PlayerSelf.Instance.TodayHasGain);
        string screen = Player.Screen();
        Assert.Contains(Mark + "0/mBtnIcon: [sday_hasget]", screen);
        Assert.Contains("UIGainPopDlg(Clone)/mGold: X 5000", screen);
        Assert.False(UILobby.Instance.mFunctionTop.m7MarkEnter.mFlash.activeSelf);
        // The count is already in archive.json without a quit, so the claim writes the save at
        // once.
        Assert.Contains("\"SDayGainCount\": 1", File.ReadAllText(Path.Combine(save, "archive.json")));
    }

    [Fact]
    public void ClaimOnADayNotClaimableChangesNothing()
    {
        if (GameRun.Elsewhere()) return;
        GameRun.Start();
        // Day 1 cannot be claimed before day 0, so its tap leaves both the count and the diamonds
        // at 0.
        Claim(1);
        Assert.Equal(0, PlayerSelf.Instance.SDayGainCount);
        Assert.Equal(0, PlayerSelf.Instance.Diamond);
        // Day 0 tapped twice counts once, and day 1 stays closed on the same day, so the totals
        // match a single day-0 claim.
        GameRun.Tap(Mark + "0/mBtn");
        GameRun.Tap(Mark + "0/mBtn");
        GameRun.Tap(Mark + "1/mBtn");
        Assert.Equal(1, PlayerSelf.Instance.SDayGainCount);
        Assert.Equal(15000, PlayerSelf.Instance.Gold);
        Assert.Equal(0, PlayerSelf.Instance.Diamond);
        Assert.Equal(10, PlayerSelf.Instance.mBackPack.GetTotalNumById(10002));
    }

    [Fact]
    public void TheStreakGoesOnTheNextDayAcrossRestarts()
    {
        if (GameRun.Elsewhere()) return;
        string save = GameRun.Start();
        Claim(0);
        Player.Run("quit");
        // Moving the date back one day makes the restart look like the next day.
        MoveSaveBack(save, 1);
        // The first restart only checks the flash and quits without claiming, so the second
        // restart still finds day 1 unclaimed.
        GameRun.Restart(save, nameof(NextDayUnclaimed));
        GameRun.Restart(save, nameof(NextDayClaims));
    }

    public static void NextDayUnclaimed(string save)
    {
        GameRun.Start(save);
        Assert.True(UILobby.Instance.mFunctionTop.m7MarkEnter.mFlash.activeSelf);
        Player.Run("quit");
    }

    public static void NextDayClaims(string save)
    {
        GameRun.Start(save);
        // LianXuDL is 2 after one day in a row, and claiming day 1 then gives 10 diamonds and 2 of
        // item 10006.
        Assert.Equal(2, PlayerSelf.Instance.LianXuDL);
        Claim(1);
        Assert.Equal(2, PlayerSelf.Instance.SDayGainCount);
        Assert.Equal(10, PlayerSelf.Instance.Diamond);
        Assert.Equal(2, PlayerSelf.Instance.mBackPack.GetTotalNumById(10006));
    }

    [Fact]
    public void AMissedDayStartsTheStreakOver()
    {
        if (GameRun.Elsewhere()) return;
        string save = GameRun.Start();
        Claim(0);
        Player.Run("quit");
        // Two days back skips a day, so LianXuDL restarts at 1 and day 0 can be claimed again; its
        // 5000 gold adds to the 15000 saved by the first claim, giving 20000.
        MoveSaveBack(save, 2);
        GameRun.Restart(save, nameof(StartedOver));
    }

    public static void StartedOver(string save)
    {
        GameRun.Start(save);
        Assert.Equal(1, PlayerSelf.Instance.LianXuDL);
        Claim(0);
        Assert.Equal(1, PlayerSelf.Instance.SDayGainCount);
        Assert.Equal(20000, PlayerSelf.Instance.Gold);
    }

    [Fact]
    public void MusicSwitchesOffAndOn()
    {
        if (GameRun.Elsewhere()) return;
        GameRun.Start();
        const string Setting = "UICanvas/NormalUIRoot/UISetting(Clone)/";
        Assert.True(AudioManager.Instance.mBGMPlayer.isPlaying);
        GameRun.Tap("UILobby/mSetting");
        // Unity's Object converts to false when it is null, so this asserts that the about button
        // is not found.
        Assert.False(GameObject.Find(Setting + "m_AboutBtn"));
        GameRun.Tap(Setting + "m_MusicBtn");
        // One tap of m_MusicBtn clears both switches and stops the music, and a second tap turns
        // all three back on.
        Assert.False(Global.AudioSwitch || Global.BGMSwitch || AudioManager.Instance.mBGMPlayer.isPlaying);
        Assert.Contains(Setting + "m_MusicOff", Player.Screen());
        GameRun.Tap(Setting + "m_MusicBtn");
        Assert.True(Global.AudioSwitch && Global.BGMSwitch && AudioManager.Instance.mBGMPlayer.isPlaying);
        // A tap on m_Touch closes the settings window.
        GameRun.Tap(Setting + "m_Touch");
        Assert.False(UIWindowManager.Instance.CheckUIIsOpen(WindowID.WindowID_Setting));
    }

    [Fact]
    public void CustomerServiceClosesOnATouch()
    {
        if (GameRun.Elsewhere()) return;
        GameRun.Start();
        GameRun.Tap("UILobby/mKeFuBtn");
        Assert.True(UIWindowManager.Instance.CheckUIIsOpen(WindowID.WindowID_KeFu));
        GameRun.Tap("UICanvas/NormalUIRoot/UIKeFu(Clone)/mTouch");
        Assert.False(UIWindowManager.Instance.CheckUIIsOpen(WindowID.WindowID_KeFu));
    }
}
