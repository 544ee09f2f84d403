/*
 * Drives the running game through scripted Game.Do commands (taps on named objects, waits in
 * seconds, drags). It then checks Game.Look text snapshots and static game state for the
 * first-level tutorial, the restaurant tour and shop, friend visits, celebrities, the feed and
 * chapter ends. Every test starts at Landing through Landing or ToLandingAtSet, which close the
 * two opening tips. Tests that need persistence keep the save string from Landing and hand it to
 * Game.Start to restart. CompleteLevels and direct state setters put progress in place quickly, so
 * only the flow under test is driven through taps.
 */
using System.Linq;
using LANTAVAN.Server;
using Mediators;
using Mediators.Tutorial;
using Purchasing;
using UnityEngine;
using UnityEngine.UI;
using UserInterface.States;
using UserInterface.System;
using Xunit;

public class RestaurantTests
{
    /// <summary>
    /// Returns the save string from Game.ToLanding, then closes the title tip (Ui_Tip_40) and the
    /// landing tip (Ui_Tip_0) that a fresh start shows, as
    /// LevelOneTutorialLocksAndDarkensUntilSkippedWithoutItsReward checks step by step.
    /// </summary>
    private static string Landing()
    {
        string save = Game.ToLanding();
        Game.Do("tap Close", "wait 1", "tap Close", "wait 1");
        return save;
    }

    private static void ToLandingAtSet(string setName)
    {
        Landing();
        // Jumps the linear tutorial straight to the named set; a name not found in
        // TutorialData.LinearSets gives FindIndex's -1.
        GameStateAssistant.LinearTuteIndex = TutorialData.LinearSets.FindIndex(s => s.Name == setName);
    }

    private static void CompleteLevels(int from, int to)
    {
        // The range is half-open, so CompleteLevels(0, 3) completes levels 0, 1 and 2, each
        // through ProgressionMediator.CompleteLevel with score 1000 and 3 stars.
        for (int level = from; level < to; level++)
        {
            ProgressionMediator.CompleteLevel(level, 1000, 3);
        }
    }

    private static int AlcoveShells()
    {
        // The null check skips entries whose objects were destroyed, which Unity reports as equal
        // to null; the count shows whether previewing and then buying a theme leaves duplicate
        // shells.
        return EngineLoop.AllObjects.Count(go => go != null && go.name == "hb.r.thm.fr.t3_alcoveShellBase(Clone)");
    }

    private static float[] StatBarFills()
    {
        // Reads the fill amount of every LerpImageFill under the restaurant stat bar, in child
        // order; the tests read index 1 as the bar that moves when an item is previewed.
        return Object.FindObjectOfType<RestaurantStatBar>().gameObject.GetComponentsInChildren<LerpImageFill>()
            .Select(bar => bar.GetComponent<Image>().fillAmount).ToArray();
    }

    [Fact]
    public void LevelOneTutorialLocksAndDarkensUntilSkippedWithoutItsReward()
    {
        Game.ToLanding();
        Assert.Contains("Popup: Ui_Tip_40", Game.Look());
        Game.Do("tap Close", "wait 1");
        Assert.Contains("Popup: Ui_Tip_0", Game.Look());
        Assert.Equal(1, GameStateAssistant.LinearTuteIndex);

        // Two TapPlay taps with a wait between start the first level; three seconds later its tip
        // must be up, with game input locked and the screen darkened.
        Game.Do("tap Close", "tap TapPlay", "wait 1", "tap TapPlay", "wait 3");
        Assert.Contains("Popup: Ui_Tip_1", Game.Look());
        Assert.True(ControlAssistant.LockGameControl);
        Assert.True(TutorialDarkener.IsActive());

        // Skipping takes two taps, the skip button then its confirm, and must undo the lock and
        // darkener, move the tutorial on to index 2 and pay no standard currency.
        Game.Do("tap Ui_TutorialSkip(Clone).TapSkip", "wait 1", "tap Ui_TutorialSkip(Clone).TapConfirm", "wait 1");
        Assert.DoesNotContain("Ui_Tip_1", Game.Look());
        Assert.False(ControlAssistant.LockGameControl);
        Assert.False(TutorialDarkener.IsActive());
        Assert.Equal(2, GameStateAssistant.LinearTuteIndex);
        Assert.Equal(0, Bank.Amount(Currency.Standard));
    }

    [Fact]
    public void TipClosedWhileOpeningLeavesNoSkipButton()
    {
        Landing();
        Game.Do("tap TapPlay", "wait 1", "tap TapPlay");
        // Polls in 0.1 second steps until Ui_Tip_1 first appears, so the Close tap lands while the
        // tip is still opening.
        while (!Game.Look().Contains("Popup: Ui_Tip_1"))
        {
            Game.Do("wait 0.1");
        }
        Game.Do("tap Close", "wait 1");
        Assert.DoesNotContain("Ui_Tip_1", Game.Look());
        Assert.DoesNotContain("Ui_TutorialSkip", Game.Look());
    }

    [Fact]
    public void RestaurantTourWaitsForThreeLevelsThenRunsStepByStepAndBuysTheTable()
    {
        ToLandingAtSet("restaurant");
        // Before three levels are done, the restaurant set has no step to show at Landing.
        Assert.False(TutorialMediator.CheckForStep(GamePosition.Landing));

        // With levels 0 to 2 done and 100 coins credited, a trip into the restaurant and back
        // brings up Ui_Tip_12; the coins drop to 0 once the tour buys the table checked at the
        // end.
        CompleteLevels(0, 3);
        Bank.CreditCurrency(Currency.Standard, 100);
        Game.Do("tap TapRestaurant", "wait 1", "tap TapBack", "wait 1");
        Assert.Contains("Popup: Ui_Tip_12", Game.Look());

        // Entering the restaurant again replaces tip 12 with tip 13.
        Game.Do("tap TapRestaurant", "wait 1");
        string look = Game.Look();
        Assert.DoesNotContain("Ui_Tip_12", look);
        Assert.Contains("Popup: Ui_Tip_13", look);

        // Each Close moves the tour one tip on, in this exact order with tip 25 between 15 and 16;
        // the Close after tip 17 ends the tour and clears the restaurant checkpoint.
        foreach (int tip in new[] { 14, 15, 25, 16, 17 })
        {
            Game.Do("tap Close", "wait 1");
            Assert.Contains("Popup: Ui_Tip_" + tip, Game.Look());
        }
        Game.Do("tap Close", "wait 1");

        Assert.Contains("restaurant", TutorialMediator.CheckPointsCleared);
        Assert.Equal("hb.r.tbl.fr.t1", RestaurantStateAssistant.Load().Tables.Id);
        Assert.Equal(0, Bank.Amount(Currency.Standard));
    }

    [Fact]
    public void NonLinearUnlockRunsOnceAndItsCompletionSurvivesARestart()
    {
        string save = Landing();
        // After level 3 is loaded, the first post-game check runs the unlock and marks the spatula
        // tutorial complete without touching the firework one, and a second check finds nothing to
        // do.
        MatchMediator.LoadLevel(3);
        int spatula = TutorialData.UN_SPATULA;

        Assert.True(TutorialMediator.CheckForStep(GamePosition.PostGame));
        Assert.True(GameStateAssistant.IsNonLinTuteComplete(spatula));
        Assert.False(GameStateAssistant.IsNonLinTuteComplete(TutorialData.UN_FIREWORK));
        Assert.False(TutorialMediator.CheckForStep(GamePosition.PostGame));
        // Restarting from the save taken before the unlock still reports the spatula tutorial
        // complete, so the completion outlives the restart.
        Game.Start(save);
        Assert.True(GameStateAssistant.IsNonLinTuteComplete(spatula));

        // A pot in the inventory lets TransferOldTutorialBoosters mark the pot tutorial complete,
        // while the matchbox tutorial stays open.
        GameStateAssistant.UpdateVirtualGoods(BoosterType.Pot, 1);
        TutorialMediator.TransferOldTutorialBoosters();
        Assert.True(GameStateAssistant.IsNonLinTuteComplete(TutorialData.UN_POT));
        Assert.False(GameStateAssistant.IsNonLinTuteComplete(TutorialData.UN_MATCHBOX));
    }

    [Fact]
    public void PreviewShowsTheBonusAndBuyingWithCoinsSavesAndLevelsUp()
    {
        string save = Landing();
        // 1500 coins match the listed price of the decor item, so buying it leaves exactly 0.
        Bank.CreditCurrency(Currency.Standard, 1500);
        Game.Do("tap TapRestaurant", "wait 1", "tap Props.Pressed");
        Assert.Contains("Items/hb.r.prp.fr.t3.a/_label: French Decor III A 1500", Game.Look());

        // One tap on an item only previews it: the second stat bar fills to 0.2 while nothing is
        // bought.
        Game.Do("tap hb.r.prp.md.t1.a.TapItem", "wait 1");
        Assert.Equal(new[] { 0f, 0.2f }, StatBarFills());

        // A second tap on the previewed item buys it; the captured output must log the restaurant
        // level-up, the bar must show level 2, the coins must be spent and the patron queue must
        // move to level 2 as well.
        string output = Game.Output(() => Game.Do("tap hb.r.prp.fr.t3.a.TapItem", "tap hb.r.prp.fr.t3.a.TapItem", "wait 2"));
        Assert.Contains("Restaurant:Levelup:Level", output);
        Assert.Contains("StatBar/CurrentLevel: 2", Game.Look());
        Assert.Equal(0, Bank.Amount(Currency.Standard));
        Assert.Equal(2, PatronQueue.Level);

        Bank.CreditCurrency(Currency.Standard, 1500);
        // Previewing and then buying the theme must both leave exactly two alcove shells, so
        // swapping themes doesn't stack old and new shells.
        Game.Do("tap Theme.Pressed", "tap hb.r.thm.fr.t3.TapItem", "wait 1");
        Assert.Equal(2, AlcoveShells());
        Game.Do("tap hb.r.thm.fr.t3.TapItem", "wait 2");
        Assert.Equal(2, AlcoveShells());

        // After a restart from the pre-purchase save, the bought theme and background are still
        // the loaded restaurant, and the decor stays a durable purchase.
        Game.Start(save);
        Assert.Equal("hb.r.thm.fr.t3", RestaurantStateAssistant.Load().Theme.Id);
        Assert.Equal("hb.r.prp.fr.t3.a", RestaurantStateAssistant.Load().Background.Id);
        Assert.Contains("hb.r.prp.fr.t3.a", WalletAssistant.DurablePurchases);

        bool saved = false;
        // The save callback has run by the time Save returns, so the flag can be asserted right
        // after the call.
        RestaurantStateAssistant.Save(RestaurantStateAssistant.Load(), () => saved = true);
        Assert.True(saved);
    }

    [Fact]
    public void BuyingWithoutEnoughCoinsKeepsTheSavedRestaurant()
    {
        Landing();
        // With no coins credited, the double tap that buys elsewhere changes nothing: the tables
        // stay on the empty item, nothing is recorded as owned and the preview fill is back to 0.
        Game.Do("tap TapRestaurant", "wait 1", "tap Table.Pressed");
        Game.Do("tap hb.r.tbl.fr.t1.TapItem", "tap hb.r.tbl.fr.t1.TapItem", "wait 1");
        Assert.Equal("hb.r.tbl.empty", RestaurantStateAssistant.Load().Tables.Id);
        Assert.DoesNotContain("hb.r.tbl.fr.t1", WalletAssistant.DurablePurchases);
        Assert.Equal(0f, StatBarFills()[1]);
    }

    [Fact]
    public void VisitingAFriendShowsOwnerLevelWorthStarsAndCelebrityVisits()
    {
        Landing();
        Game.Do("tap TapLeaderboards", "wait 1");
        // Picks one named friend's leaderboard panel from all live objects; First throws if no
        // panel has that name.
        LeaderboardPanel robin = EngineLoop.AllObjects.Select(go => go.GetComponent<LeaderboardPanel>())
            .First(p => p != null && p.userName.text == "Robin Hart");
        // Going to the friend's restaurant opens RestaurantState as a visit showing the friend's
        // owner, worth, level, stars and celebrity visit counts, with the shop categories left
        // out.
        robin.GoToRestaurant();
        Game.Do("wait 1");

        string look = Game.Look();
        Assert.True(((RestaurantState)StateMachine.State).IsVisit);
        Assert.Contains("Visit/Owner: Robin Hart", look);
        Assert.Contains("Visit/Worth: 20", look);
        Assert.Contains("Visit/Level: 1", look);
        Assert.Contains("Visit/Stars: 15", look);
        Assert.Contains("Visit/CelebVisits: 2", look);
        Assert.Contains("StatBar/CurrentLevel: 1", look);
        Assert.DoesNotContain("Categories/", look);
    }

    [Fact]
    public void CelebrityTootFreezesThenTapOpensTheCelebrityWall()
    {
        ToLandingAtSet("celeb");
        // The half-second wait catches the celebrity toot while it is shown and the feed is
        // frozen; one more second brings up tip 28.
        Game.Do("tap TapRestaurant", "wait 1", "tap TapBack", "wait 0.5");
        Assert.Contains(FeedMessageInformation.GetToot(5001).Message, Game.Look());
        Assert.True(TooterFeedPopUp.Freeze);

        Game.Do("wait 1");
        Assert.Contains("Popup: Ui_Tip_28", Game.Look());

        // Owning these three items gives the celebrity wall item lists to show, such as the two
        // names listed for Celebrity1.
        WalletAssistant.AddDurablePurchase("hb.r.prp.md.t1.a");
        WalletAssistant.AddDurablePurchase("hb.r.lght.it.t2");
        WalletAssistant.AddDurablePurchase("hb.r.prp.fr.t3.a");
        // Tapping the toot opens the restaurant with celebrities loaded at once and swaps tip 28
        // for tip 29.
        Game.Do("tap Toot(Clone).Tapped", "wait 1");
        string look = Game.Look();
        Assert.True(((RestaurantState)StateMachine.State).InstantLoadCelebs);
        Assert.DoesNotContain("Ui_Tip_28", look);
        Assert.Contains("Popup: Ui_Tip_29", look);
        Assert.Contains("Celebrities/Celebrity0/Name: Lil' Willy", look);
        Assert.Contains("Celebrities/Celebrity0/Handle: @LilWilly", look);
        Assert.Contains("Celebrities/Celebrity1/Items: Italian Lights II, French Decor III A", look);
        // Exactly one of the two celebrities, ids 0 and 1, carries the visiting-today line; 1 -
        // visiting names the other one.
        int visiting = CelebrityHandler.VisitingCelebrity.chosenCelebrity.id;
        Assert.Contains("Celebrity" + visiting + "/VisitingToday: Visiting today", look);
        Assert.DoesNotContain("Celebrity" + (1 - visiting) + "/VisitingToday", look);

        Game.Do("tap Close", "wait 1", "tap Close", "wait 1");
        Assert.Contains("celeb", TutorialMediator.CheckPointsCleared);
    }

    [Fact]
    public void FeedPicksTootsAfterPuzzlesByTheCounters()
    {
        // Each TootAfterPuzzles call adds four puzzles to the shared counter. The first batch
        // gives a neutral toot and the second an away one. After each
        // UpdateTootPriorityInformation call, the next batch gives a positive toot and then an
        // upgraded one.
        ToLandingAtSet("pot");
        MatchMediator.LoadLevel(0);
        Assert.Equal(FeedHandler.FeedType.Neutral, TootAfterPuzzles(4));
        Assert.Equal(FeedHandler.FeedType.Away, TootAfterPuzzles(4));
        FeedHandler.Instance.UpdateTootPriorityInformation(false, true);
        Assert.Equal(FeedHandler.FeedType.Positive, TootAfterPuzzles(4));
        FeedHandler.Instance.UpdateTootPriorityInformation(true);
        Assert.Equal(FeedHandler.FeedType.Upgraded, TootAfterPuzzles(4));
    }

    private static FeedHandler.FeedType TootAfterPuzzles(int puzzles)
    {
        // Bumps the puzzles-played counter, reloads Landing so a toot is shown, then reads its
        // text and maps it back to a FeedType.
        for (int i = 0; i < puzzles; i++)
        {
            FeedHandler.Instance.IteratePuzzlesPlayed();
        }
        StateMachine.LoadNewState(new LandingState(0));
        Game.Do("wait 1.5");
        Assert.Contains("Tooter/Toot(Clone)", Game.Look());
        string text = FeedHandler.Instance.currentFeedObject.genericMessageText.text;
        // Clearing the toot keeps it from carrying over into the next batch.
        FeedHandler.Instance.ClearFeedMessage();
        // The shown text ends with a space and the stored message, so the suffix match finds the
        // message whatever comes before it; First throws if nothing matches.
        return FeedMessageInformation.messages.First(m => text.EndsWith(" " + m.Message)).type;
    }

    [Fact]
    public void OwningTheRequirementsBringsTheCelebrityOfTheDayForItsPuzzles()
    {
        Landing();
        // Owning this single item is enough for celebrity 0, with reward 0.4, to be the celebrity
        // of the day.
        WalletAssistant.AddDurablePurchase("hb.r.prp.md.t1.a");

        Celebrity celeb = CelebrityHandler.VisitingCelebrity.chosenCelebrity;
        Assert.Equal(0, celeb.id);
        Assert.Equal(0.4f, celeb.reward);
        Assert.Equal("Lil' Willy", celeb.GetLocalName());
        Assert.Equal("@LilWilly", celeb.GetLocalHandle());

        // Loading the restaurant with celebrities at once shows tip 36 and then tip 37, and
        // completes non-linear tutorial 0.
        StateMachine.LoadNewState(new RestaurantState { InstantLoadCelebs = true });
        Game.Do("wait 1");
        Assert.Contains("Popup: Ui_Tip_36", Game.Look());
        Game.Do("tap Close", "wait 1");
        Assert.Contains("Popup: Ui_Tip_37", Game.Look());
        Assert.True(GameStateAssistant.IsNonLinTuteComplete(0));

        // Counting another sighting keeps the very same Celebrity instance as the day's visitor.
        CelebrityHandler.IterateCelebritySeenCount();
        Assert.Same(celeb, CelebrityHandler.VisitingCelebrity.chosenCelebrity);
    }

    [Fact]
    public void ChapterEndGivesItsRewardThenTheRegionIntroAtLanding()
    {
        Landing();
        // Completing levels 0 to 29 ends the first chapter: it raises the intro flag, grants the
        // chapter's product and lists the next one as to come. After a second it shows the reward
        // popup with the feature object active.
        CompleteLevels(0, 30);
        Assert.True(ChapterMediator.ShowChapterIntro);
        Assert.Contains("hb.r.mtrd.fr.t3", ChapterMediator.ProductsGiven);
        Assert.Contains("hb.r.mtrd.cn.t3", ChapterMediator.ProductsToCome);
        Game.Do("wait 1");
        Assert.Contains("Popup: Reward_Quest1", Game.Look());
        Assert.Contains(EngineLoop.AllObjects, go => go.name == "hb.r.mtrd.fr.t3_feature(Clone)" && go.activeInHierarchy);

        // The region intro waits for a later return to Landing, here by way of a restaurant trip,
        // and showing it clears the intro flag.
        Game.Do("tap Close", "wait 1", "tap TapRestaurant", "wait 1", "tap TapBack", "wait 1");
        string look = Game.Look();
        Assert.Contains("Popup: Ui_RegionIntro", look);
        Assert.Contains("Next stop: Shanghai!", look);
        Assert.False(ChapterMediator.ShowChapterIntro);
    }

    [Fact]
    public void ChapterWithAProductRewardAppliesItAndTheIntroFlagReturnsOnRestart()
    {
        string save = Landing();
        // Progress for levels 0 to 118 is set directly rather than completed, so only level 119
        // goes through CompleteLevel, and its chapter reward, a durable product, is applied.
        for (int level = 0; level < 119; level++)
        {
            GameStateAssistant.SetLevelProgress(level, 1000, 3);
        }
        ProgressionMediator.CompleteLevel(119, 1000, 3);
        Assert.Contains("hb.r.ftr.md.tnk", WalletAssistant.DurablePurchases);

        // Clearing the flag by hand shows that the restart and a one-second wait raise it again,
        // while the product stays owned and the next chapter's product is listed as to come.
        ChapterMediator.ShowChapterIntro = false;
        Game.Start(save);
        Game.Do("wait 1");
        Assert.True(ChapterMediator.ShowChapterIntro);
        Assert.Contains("hb.r.ftr.md.tnk", WalletAssistant.DurablePurchases);
        Assert.Contains("hb.r.ftr.cn.drgn", ChapterMediator.ProductsToCome);
    }
}
