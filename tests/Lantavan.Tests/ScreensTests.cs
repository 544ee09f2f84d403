/*
 * Drives the title, landing, options, pause, rate, notification, booster and leaderboard screens
 * through scripted Game.Do input. It checks what Game.Look, Game.Output and the popup and state
 * machines report. Landing logs out of the social service first so the title tip always shows,
 * then closes the title and landing tips; BackToLanding and WinLevel build on it to reach a given
 * progress or a won level. Tests that touch shared settings or files (login, notifications, the
 * leaderboard stub data) put them back before finishing, mostly by running their assertions only
 * after the step that restores them.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using LANTAVAN.Server;
using Mediators.Tutorial;
using SocialModule;
using UnityEngine;
using UserInterface.Popups;
using UserInterface.States;
using UserInterface.System;
using Xunit;

public class ScreensTests
{
    private static string Landing()
    {
        // Logging out first makes the title tip appear; the two Close taps shut the title tip and
        // the landing tip, and the save string is returned for later restarts.
        SocialMediator.Logout(result => { });
        string save = Game.ToLanding();
        Game.Do("tap Close", "wait 1", "tap Close", "wait 1");
        return save;
    }

    private static void Complete(int levels)
    {
        // Marks levels 0 to levels - 1 as done with score 100 and one star, without going through
        // level completion.
        for (int i = 0; i < levels; i++)
        {
            GameStateAssistant.SetLevelProgress(i, 100, 1);
        }
    }

    /// <summary>
    /// A player past the first level's tutorial with this many levels completed comes back to Landing.
    /// </summary>
    private static void BackToLanding(int completed)
    {
        Landing();
        GameStateAssistant.LinearTuteIndex = 2;
        Complete(completed);
        // A new LandingState is loaded so Landing is entered again with the progress just set, and
        // the two-second wait lets its popups appear.
        StateMachine.LoadNewState(new LandingState());
        Game.Do("wait 2");
    }

    private static bool Showing<T>() where T : Popup
    {
        // Asks PopupMachine whether a popup of type T is active; several can be active at once, as
        // the credits and rate check shows.
        return PopupMachine.IsSpecificActive(typeof(T));
    }

    private static void WinLevel(int level)
    {
        // Starts the level and waits for the board, then sets the session score to the current
        // profile's first stars entry and waits two seconds, after which the tests tap on the
        // results screen.
        StateMachine.LoadNewState(new GameState(level));
        Game.Do("wait 3");
        SessionAssistant.main.score = MatchMediator.CurrentProfile.stars[0];
        Game.Do("wait 2");
    }

    [Fact]
    public void TitleTipThenLandingTipThenFirstFlyIn()
    {
        // Logged out, the player sees the title tip; a drag anywhere then closes the landing tip
        // and brings in the FirstTimeSquareUnlocks object with its sound.
        SocialMediator.Logout(result => { });
        Game.Start();
        Game.Do("wait 2");
        Assert.Contains("Popup: Ui_Tip_40", Game.Look());
        Game.Do("tap Close", "tap TapStart", "wait 2");
        Assert.Contains("Popup: Ui_Tip_0", Game.Look());
        Assert.Null(GameObject.Find("FirstTimeSquareUnlocks"));
        Game.Do("drag 10 10 10 10", "wait 1");
        Assert.DoesNotContain("Ui_Tip_0", Game.Look());
        Assert.NotNull(GameObject.Find("FirstTimeSquareUnlocks").GetComponent<AudioSource>());
    }

    [Fact]
    public void TitleTipSkippedWhenLoggedInToFacebook()
    {
        SocialMediator.Login(result => { });
        Game.Start();
        Game.Do("wait 2");
        string title = Game.Look();
        Game.Do("tap TapStart", "wait 2");
        // Logging out before the asserts leaves later tests logged out even when one of these
        // asserts fails.
        SocialMediator.Logout(result => { });
        Assert.DoesNotContain("Ui_Tip_40", title);
        Assert.Contains("Popup: Ui_Tip_0", Game.Look());
    }

    [Fact]
    public void OptionsFromLandingShowsAndActs()
    {
        Landing();
        Game.Do("tap TapOptions", "wait 1");
        string look = Game.Look();
        Assert.Contains("Ui_Options(Clone)/User: User " + UserAssistant.User.Username, look);
        Assert.Contains("Ui_Options(Clone)/Version: Version ", look);
        Assert.Contains("Ui_Options(Clone)/Facebook: Connect to Facebook", look);
        Assert.Contains("Ui_Options(Clone)/Languages/English: English", look);
        // Opened from Landing, the options panel hides the fps toggle and offers the home button.
        Assert.False(Object.FindObjectOfType<OptionsControl>().fpsToggleButton.activeSelf);
        Assert.True(Object.FindObjectOfType<OptionsControl>().homeButton.activeSelf);
        AudioController audio = AudioController.Instance;
        // Keeps both mute flags so the check holds whichever way they started: each toggle must
        // flip its flag, and the voice toggle must store 1 and stop voice sounds.
        bool sound = audio.soundMuted, music = audio.musicMuted;
        Game.Do("tap ToggleSound", "tap ToggleMusic", "tap ToggleVoiceOption");
        Assert.Equal((!sound, !music, 1, false), (audio.soundMuted, audio.musicMuted, PlayerPrefs.GetInt("voiceToggleOption"), MatchTurns.CanVoiceSoundPlay()));

        // Each link button logs its OpenURL and the social button logs the achievements, all
        // captured from output.
        string output = Game.Output(() => Game.Do("tap TapTermsOfService", "tap TapPrivacy", "tap TapSupport", "tap TapSocialService"));
        foreach (string page in new[] { "terms", "privacy", "support" })
        {
            Assert.Contains("OpenURL http://www.studio.example/" + page + ".php", output);
        }
        Assert.Contains("Achievements:", output);

        Game.Do("tap TapCredits", "wait 1", "tap Ui_Options(Clone).TapRateUs", "wait 1");
        Assert.True(Showing<CreditsPopup>() && Showing<RateRequestPopup>());
        // While the credits and rate popups are stacked, the bare GoHome name isn't found; the
        // name qualified by Ui_Options(Clone) reaches the options home button, which leads back to
        // TitleState.
        Assert.Contains("player: tap GoHome: no such object", Game.Output(() => Game.Do("tap GoHome", "wait 1")));
        Game.Do("tap Ui_Options(Clone).GoHome", "wait 2");
        Assert.IsType<TitleState>(StateMachine.State);
    }

    [Fact]
    public void OptionsDialChangesVolume()
    {
        Landing();
        Game.Do("tap TapOptions", "wait 1");
        Assert.Contains("SoundDial: [RadialSlider: drag within 300x300 around 340 1100]", Game.Look());
        // Full volume puts the knob 300 degrees clockwise from the dial's left; dragged along the dial to its
        // bottom (270 degrees) it gives (270 - 30) / 270.
        Game.Do("drag 290 1013.4 340 1000");
        // The drag ends at 340 1000, straight below the dial centre 340 1100 because screen y
        // grows upward; Equal compares the volume to two decimal places.
        Assert.Equal(240f / 270f, AudioController.Instance.soundFXVolume, 2);
        Assert.Contains("SoundDial/Knob: [turned 270 degrees clockwise]", Game.Look());
    }

    [Fact]
    public void FacebookConnectAndDisconnectReloadTheScreen()
    {
        Landing();
        IState before = StateMachine.State;
        // Connecting reloads the screen as a new LandingState. The label is read before
        // disconnecting, and every assert waits until the player is logged out again, so a failure
        // leaves no session behind.
        Game.Do("tap TapOptions", "wait 1", "tap TapFacebook", "wait 2");
        bool connected = SocialMediator.LoggedInToFb();
        IState after = StateMachine.State;
        Game.Do("tap TapOptions", "wait 1");
        string look = Game.Look();
        Game.Do("tap TapFacebook", "wait 2", "tap TapOptions", "wait 1");
        Assert.True(connected);
        Assert.NotSame(before, after);
        Assert.IsType<LandingState>(after);
        Assert.Contains("Facebook: Log out of Facebook", look);
        Assert.False(SocialMediator.LoggedInToFb());
        Assert.Contains("Facebook: Connect to Facebook", Game.Look());
    }

    [Fact]
    public void PauseInLevelContinuesOpensOptionsAndExits()
    {
        Landing();
        Complete(1);
        // The in-game options button opens the pause popup and stops match input, and Escape must
        // undo both.
        Game.Do("tap TapPlay", "wait 1", "tap TapPlay", "wait 3", "tap Ui_Game(Clone).TapOptions", "wait 1");
        Assert.True(Showing<PausePopup>());
        Assert.True(MatchMediator.InputStop);
        Game.Do("tap Escape", "wait 1");
        Assert.False(Showing<PausePopup>());
        Assert.False(MatchMediator.InputStop);

        // Opened from pause, options has no home button; after it closes, Continue leaves pause
        // too.
        Game.Do("tap Ui_Game(Clone).TapOptions", "wait 1", "tap TapOptions", "wait 1");
        Assert.True(Showing<OptionsPopup>());
        Assert.False(Object.FindObjectOfType<OptionsControl>().homeButton.activeSelf);
        Game.Do("tap Close", "wait 1", "tap TapContinue", "wait 1");
        Assert.False(Showing<PausePopup>());

        // Exit from pause returns to Landing with match input released.
        Game.Do("tap Ui_Game(Clone).TapOptions", "wait 1", "tap TapExit", "wait 2");
        Assert.IsType<LandingState>(StateMachine.State);
        Assert.False(MatchMediator.InputStop);
    }

    [Theory]
    [InlineData("GoToRateUs")]
    [InlineData("CloseForever")]
    public void RateRequestShowsAtItsCountAndRateOrCloseStopsIt(string button)
    {
        Landing();
        // 21 completed levels is the first count the request shows at (see the next test), and
        // every non-linear tutorial is marked done so no tutorial step is pending at Landing.
        Complete(21);
        for (int i = 0; i < TutorialData.NonLinearSets.Count; i++)
        {
            GameStateAssistant.SetNonLinTuteComplete(i);
        }
        StateMachine.LoadNewState(new LandingState(20));
        Game.Do("wait 1");
        Assert.True(Showing<RateRequestPopup>());
        string output = Game.Output(() => Game.Do("tap " + button, "wait 1"));
        // Only GoToRateUs opens the store page. Either button stops the request, so a forced check
        // at 41 levels, a count it shows at otherwise, brings nothing up.
        Assert.Equal(button == "GoToRateUs", output.Contains("OpenURL market://details?id=com.lantavan.game"));
        Complete(41);
        RateRequestPopup.CheckRatePopup(true);
        Assert.False(Showing<RateRequestPopup>());
    }

    [Fact]
    public void RateRequestCountsOncePerCountAndMaybeLaterKeepsIt()
    {
        Landing();
        var shown = new List<int>();
        // Each level count from 1 to 130 is checked twice; the request must show at most once per
        // count and only at 21, 41, 81 and 101, and MaybeLater must leave later counts able to
        // show it.
        for (int count = 1; count <= 130; count++)
        {
            GameStateAssistant.SetLevelProgress(count - 1, 100, 1);
            for (int again = 0; again < 2; again++)
            {
                RateRequestPopup.CheckRatePopup();
                if (Showing<RateRequestPopup>())
                {
                    shown.Add(count);
                    Game.Do("tap MaybeLater", "wait 0.5");
                }
            }
        }
        Assert.Equal(new[] { 21, 41, 81, 101 }, shown);
    }

    [Fact]
    public void NotificationsScheduleCancelAndToggleKept()
    {
        string save = Landing();
        NotificationManager.ToggleNotifications(true);
        // Playing schedules the lives-full notice in 1800 seconds. Refilling lives cancels it.
        // Turning notifications off cancels all of them and schedules nothing when the next life
        // is taken.
        string on = Game.Output(() => Game.Do("tap TapPlay", "wait 1", "tap TapPlay", "wait 1"));
        string cancel = Game.Output(() => LifeTracker.Instance.Refill());
        string off = Game.Output(() => { NotificationManager.ToggleNotifications(false); LifeTracker.Instance.AttemptTakeLife(); });
        Assert.Contains("UTNotifications Schedule 1 in 1800s: Lives are full!", on);
        Assert.Contains("UTNotifications Cancel 1", cancel);
        Assert.Contains("UTNotifications CancelAll", off);
        Assert.DoesNotContain("Schedule", off);
        // The off setting survives a restart in PlayerPrefs; turning notifications back on
        // afterwards restores the setting the test began with.
        Game.Start(save);
        Assert.Equal(0, PlayerPrefs.GetInt("notificationsActive"));
        NotificationManager.ToggleNotifications(true);
    }

    [Fact]
    public void NotificationsPopupAtExactlyFifteenLevels()
    {
        // At exactly 15 completed levels Landing offers notifications; switching them off first
        // shows that TapEnable turns them on and stores 1, and at 16 levels the popup doesn't
        // return.
        BackToLanding(15);
        Assert.True(Showing<NotificationsPopup>());
        NotificationManager.ToggleNotifications(false);
        Game.Do("tap TapEnable", "wait 1");
        Assert.True(NotificationManager.NotificationsActive());
        Assert.Equal(1, PlayerPrefs.GetInt("notificationsActive"));

        BackToLanding(16);
        Assert.False(Showing<NotificationsPopup>());
    }

    [Fact]
    public void BoosterUnlockedAfterFifthLevelGivesSpatulas()
    {
        Landing();
        // Logging in to the game service lets the achievement list be printed at the end.
        SocialMediator.GameService.Login(result => { });
        // Level 4 is the fifth level; after winning it, Next shows the spatula unlock, gives three
        // spatulas, completes the spatula tutorial and must award the achievement in full.
        WinLevel(4);
        Game.Do("tap TapNext", "wait 3");
        Assert.True(Showing<BoosterUnlockedPopup>());
        string look = Game.Look();
        Assert.Contains("Ui_BoosterUnlocked(Clone)/Name: Spatula", look);
        Assert.Contains("Ui_BoosterUnlocked(Clone)/Icon: [sprite BoosterSpatula]", look);
        Assert.Equal(3, GameStateAssistant.GetBoosterCount(BoosterType.Spatula));
        Assert.True(GameStateAssistant.IsNonLinTuteComplete(TutorialData.UN_SPATULA));
        Assert.Contains("Achievement ThereIsNoSpoon 100%", Game.Output(() => SocialMediator.GameService.ShowAchievements()));
    }

    [Fact]
    public void PreLevelBoosterLockedThenSelectsOrSells()
    {
        Landing();
        // Before the firework tutorial is complete, the pre-level booster is locked and tapping it
        // opens no purchase popup.
        Game.Do("tap TapPlay", "wait 1", "tap Firework.HitButton", "wait 1");
        Assert.False(Object.FindObjectOfType<FireworkStartLevelBooster>().button.interactable);
        Assert.Contains("Firework/Locked: Locked", Game.Look());
        Assert.False(Showing<BoosterPurchasePopup>());
        Game.Do("tap Close", "wait 1");

        // Unlocked but with none held, the booster shows Add and tapping it offers a purchase; the
        // two Close taps shut that popup and then the pre-level screen.
        GameStateAssistant.SetNonLinTuteComplete(TutorialData.UN_FIREWORK);
        Game.Do("tap TapPlay", "wait 1");
        Assert.Contains("Firework/Add: +", Game.Look());
        Game.Do("tap Firework.HitButton", "wait 1");
        Assert.True(Showing<BoosterPurchasePopup>());
        Game.Do("tap Close", "wait 1", "tap Close", "wait 1");

        // With two held, taps toggle the selection on and off without a purchase popup.
        GameStateAssistant.UpdateVirtualGoods(BoosterType.Firework, 2);
        Game.Do("tap TapPlay", "wait 1");
        FireworkStartLevelBooster firework = Object.FindObjectOfType<FireworkStartLevelBooster>();
        Assert.True(firework.button.interactable);
        Assert.Contains("Firework/Count: 2", Game.Look());
        Game.Do("tap Firework.HitButton");
        Assert.Contains("Firework/Selected: Selected", Game.Look());
        Game.Do("tap Firework.HitButton");
        Assert.DoesNotContain("Firework/Selected", Game.Look());
        Assert.False(Showing<BoosterPurchasePopup>());
    }

    [Fact]
    public void LevelLeaderboardClimbsToRankWithDeal()
    {
        Landing();
        WinLevel(1);
        Game.Do("tap SocialPanel(Clone).TapLeaderboard", "wait 4");
        LevelLeaderboardControl board = Object.FindObjectOfType<LevelLeaderboardControl>();
        var names = new List<string>();
        int mine = MatchMediator.CurrentProfile.stars[0];
        // Builds the expected board from friends' level-1 scores (index 1 in Scores), keeping only
        // positive ones as the score plus the first name.
        FriendMediator.RetrieveFriendsOrderedByScore(1, (result, players) => names.AddRange(players
            .Where(p => p.Data.Scores.Count > 1 && p.Data.Scores[1] > 0).Select(p => p.Data.Scores[1] + " " + p.User.Name.Split(' ')[0])));
        // The player goes after every friend scoring at least as much, so ties rank above the
        // player; friends on 500 and 300 with the player on 400 give a count of 1 and the order
        // friend, You, friend.
        names.Insert(names.Count(n => int.Parse(n.Split(' ')[0]) >= mine), "0 You");
        names = names.Select(n => n.Split(' ')[1]).ToList();
        // Names are paired with zero-based places to match Places; exactly one deal panel appears
        // when a current deal exists, none otherwise.
        Assert.Equal(names.Select((name, place) => name + " " + place), Places(board));
        Assert.Equal(Purchasing.ProductList.GetCurrentDeal() == null ? 0 : 1, board.dealParent.childCount);
    }

    [Fact]
    public void LevelLeaderboardPlayerStartingJustPastTheListStillClimbs()
    {
        string file = Path.Combine(Path.GetDirectoryName(Game.Folder), "stubs", "Server", "SocialData.json");
        string original = File.ReadAllText(file);
        try
        {
            Landing();
            // Seed 5 fixes the draw that puts the player between minLevelAboveTarget and
            // maxLevelAboveTarget places above the bottom; reseeding before spawning replays the
            // same random sequence for the popup.
            Random.seed = 5;
            int count = 25, rank = count - Random.Range(LevelLeaderboardControl.minLevelAboveTarget, LevelLeaderboardControl.maxLevelAboveTarget);
            // Writes 25 stub players, P0 to P24, each scoring 100 * (25 - i), so P0 has 2500 and
            // P24 has 100.
            File.WriteAllText(file, "[" + string.Join(",", Enumerable.Range(0, count).Select(i =>
                "{\"Id\":\"" + i + "\",\"Name\":\"P" + i + "\",\"Stars\":[1],\"Scores\":[" + 100 * (count - i) + "]}")) + "]");
            // The player's score sits 50 above P{rank}'s: with rank 20 it is 550, between P19's
            // 600 and P20's 500, so the player takes zero-based place 20 and P20 drops to 21.
            GameStateAssistant.SetLevelProgress(0, 100 * (count - rank) + 50, 1);
            Random.seed = 5;
            PopupMachine.Spawn(new LevelLeaderboardPopup(0), true);
            Game.Do("wait 5");
            string[] places = Places(Object.FindObjectOfType<LevelLeaderboardControl>());
            // All 25 stub players and the player must be listed.
            Assert.Equal(count + 1, places.Length);
            Assert.Contains("You " + rank, places);
            Assert.Contains("P" + rank + " " + (rank + 1), places);
        }
        finally
        {
            // Restores the stub file even when an assert fails, so other tests read the original
            // social data.
            File.WriteAllText(file, original);
        }
    }

    private static string[] Places(LevelLeaderboardControl board)
    {
        // Turns each panel into a name plus a zero-based place: a shown place text such as "3."
        // gives 2, otherwise the index of the active medal is the place, and the rows are then
        // sorted by that place.
        return board.contentParent.gameObject.GetComponentsInChildren<PersonPanel>()
            .Select(p => p.nameText.text + " " + (p.placeText.enabled ? int.Parse(p.placeText.text.TrimEnd('.')) - 1 : System.Array.FindIndex(p.medals, m => m.activeSelf)))
            .OrderBy(text => int.Parse(text.Split(' ')[1])).ToArray();
    }
}
