/*
 * Plays the game headlessly through Game.Do scripts of taps, waits and drags, and checks the text
 * dump from Game.Look, with one level feature per test. Every test begins with Landing or Play,
 * which go to the landing screen and set the linear tutorial index past its last set. Play then
 * opens a level and repaints its plain chips in a pattern with no line in it, so a test can paint
 * the few chips it needs and know exactly which swap matches. Game state lives in static
 * singletons such as FieldAssistant.main and SessionAssistant.main, which the tests read and set
 * directly.
 */
using System.Linq;
using LANTAVAN.Server;
using Mediators;
using Mediators.Tutorial;
using Purchasing;
using UnityEngine;
using UserInterface.States;
using UserInterface.System;
using Xunit;
using Special = SpecialSpawnTracker.SpecialType;

public class MatchTests
{
    private static FieldAssistant Field
    {
        get { return FieldAssistant.main; }
    }

    private static void Landing(int completed = 0)
    {
        Game.ToLanding();
        Game.Do("tap Close", "wait 1", "tap Close", "wait 1");
        // Setting the index to the number of linear sets puts the player past the last one.
        GameStateAssistant.LinearTuteIndex = TutorialData.LinearSets.Count;
        // completed marks level indices 0 to completed - 1 through SetLevelProgress, so after
        // Landing(1) the first test's Play leads to the level shown as Level 2.
        for (int i = 0; i < completed; i++)
        {
            GameStateAssistant.SetLevelProgress(i, 100, 1);
        }
    }

    /// <summary>
    /// Starts level N (1-based) past its tutorial and paints the plain chips (x + 2y) % 4: no line anywhere.
    /// </summary>
    private static void Play(int level)
    {
        Landing();
        // GameState takes a zero-based index, so Play(8) opens index 7.
        StateMachine.LoadNewState(new GameState(level - 1));
        Game.Do("wait 3");
        PaintAll();
    }

    private static void PaintAll()
    {
        foreach (Slot slot in Field.GetAllSlots())
        {
            // Along a row the colour steps by 1 (0,1,2,3,0…) and down a column by 2 (c, c+2, c…),
            // so no three neighbours share a colour: (0,0)=0, (1,0)=1, (0,1)=2, (0,2)=0.
            Paint(slot.x, slot.y, (slot.x + 2 * slot.y) % 4);
        }
        // Fixing the seed after painting makes later random draws repeat from run to run.
        Random.seed = 1;
    }

    private static void Paint(int x, int y, int color)
    {
        // A chip without SimpleChip is left as it is, and a slot with no chip throws on this line.
        SimpleChip chip = Field.GetSlot(x, y).Chip.GetComponent<SimpleChip>();
        if (chip != null) { chip.Init(color); }
    }

    private static string Drag(int x1, int y1, int x2, int y2)
    {
        float cellSize = ControlAssistant.CellSize();
        // Each cell maps to its centre scaled by the cell size: with cell size 100, Drag(3, 1, 3,
        // 0) gives "drag 350 150 350 50".
        return string.Format("drag {0} {1} {2} {3}", (x1 + .5f) * cellSize, (y1 + .5f) * cellSize, (x2 + .5f) * cellSize, (y2 + .5f) * cellSize);
    }

    private static string Board()
    {
        // First throws if no line of the dump starts with "Board: ".
        return Game.Look().Split('\n').First(l => l.StartsWith("Board: "));
    }

    [Fact]
    public void PlayingALevelSwapsScoresCountsMovesAndWins()
    {
        Landing(1);
        Game.Do("tap TapPlay", "wait 1", "tap TapPlay", "wait 0.5");
        Assert.Contains("Popups/ui_WinStrip(Clone)/_levelText: Level 2", Game.Look());
        Game.Do("wait 3");
        Assert.DoesNotContain("ui_WinStrip", Game.Look());
        Assert.EndsWith("Level 2  Moves 20  Score 0  Target score 3000", Board());
        PaintAll();
        string before = Game.Look();
        // (5,3) holds 3 and (6,3) holds 0; once swapped, neither has two like neighbours, so the
        // board must come back unchanged.
        Game.Do(Drag(5, 3, 6, 3), "wait 1");
        Assert.Equal(before, Game.Look());

        // With (2,0) painted 1, moving colour 1 from (3,1) up to (3,0) makes 1,1,1 at x = 1 to 3
        // on row 0, and its 70 points take 2930 to the 3000 target.
        Paint(2, 0, 1);
        SessionAssistant.main.score = 2930;
        Game.Do(Drag(3, 1, 3, 0));
        Assert.Contains("ScoreBubble(Clone)/text: 70", Game.Look());
        Game.Do("wait 2");
        string look = Game.Look();
        Assert.Contains("Moves 19  Score ", look);
        // Every slot holds a chip again, so the cleared cells were refilled within the two
        // seconds.
        Assert.DoesNotContain(Field.GetAllSlots(), s => s.Chip == null);
        Assert.Contains("Popup: Ui_Win", look);
        Assert.Equal(1, ProgressionMediator.GetLevelStars(1));
    }

    [Fact]
    public void CombosMultiplyScoresAndEveryThirdShowsTheBubbleWithVoice()
    {
        Play(2);
        typeof(MatchTurns).GetField("_lastBubble", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, System.DateTime.MinValue);
        MatchTurns.SetVoiceOption(true);
        Chip[] chips = Field.GetAllSimpleChips().Select(c => c.chip).ToArray();
        MatchTurns.MovesRemaining = 20;
        SessionAssistant.main.score = 0;
        // Each match scores its size's points times the running combo: 3 chips 70 x1, 4 chips 140
        // x2, 5 chips 240 x3, 1070 in all.
        MatchScore.ScoreBasicMatch(chips.Take(3).ToArray());
        MatchScore.ScoreBasicMatch(chips.Skip(3).Take(4).ToArray());
        // No bubble after two combos; the third must bring one, along with a ComboSound_ voice
        // since voice was switched on.
        Assert.Null(Object.FindObjectOfType<ComboBubble>());
        MatchScore.ScoreBasicMatch(chips.Skip(7).Take(5).ToArray());
        Assert.Equal(70 + 140 * 2 + 240 * 3, SessionAssistant.main.score);
        Assert.Equal(3, MatchTurns.Combo);
        Assert.NotNull(Object.FindObjectOfType<ComboBubble>());
        Assert.Contains(AudioController.Instance.gameObject.GetComponentsInChildren<AudioSource>(), a => a.name.StartsWith("ComboSound_"));
    }

    [Fact]
    public void SpecialsSpawnByTheLevelsRules()
    {
        Play(1);
        // Level 1 allows no stone; Level10 allows one only after a stone has been removed, and
        // still allows one after a spawn with 20 moves left.
        Assert.False(SpecialSpawnTracker.CanSpawnSpecial(Special.Stone));
        MatchMediator.LoadLevelResource("Level10");
        Assert.False(SpecialSpawnTracker.CanSpawnSpecial(Special.Stone));
        SpecialSpawnTracker.RemoveSpecial(Special.Stone);
        Assert.True(SpecialSpawnTracker.CanSpawnSpecial(Special.Stone));
        SpecialSpawnTracker.SpawnSpecial(Special.Stone);
        MatchTurns.MovesRemaining = 20;
        Assert.True(SpecialSpawnTracker.CanSpawnSpecial(Special.Stone));

        MatchMediator.LoadLevelResource("Level7");
        // Level7 refuses a burner until MovesRemaining is set to 17.
        Assert.False(SpecialSpawnTracker.CanSpawnSpecial(Special.Burner));
        MatchTurns.MovesRemaining = 17;
        Assert.True(SpecialSpawnTracker.CanSpawnSpecial(Special.Burner));

        MatchMediator.LoadLevelResource("Level8");
        Random.seed = 5;
        // Seed 5 makes the 1000 draws repeatable; the asserted range is centred on 100 of 1000.
        int spawns = Enumerable.Range(0, 1000).Count(i => SpecialSpawnTracker.CanSpawnSpecial(Special.Stone));
        Assert.InRange(spawns, 60, 140);

        MatchMediator.LoadLevelResource("Level6");
        Assert.False(SpecialSpawnTracker.CanSpawnSpecial(Special.Droppable));
        SpecialSpawnTracker.RemoveSpecial(Special.Droppable);
        Assert.True(SpecialSpawnTracker.CanSpawnSpecial(Special.Droppable));
    }

    [Fact]
    public void StonesCrumbleWhenMatchedBesideAndDoNotSwap()
    {
        Play(4);
        Paint(0, 1, 3);
        Paint(1, 1, 3);
        Paint(2, 0, 3);
        string before = Game.Look();
        Game.Do(Drag(0, 0, 1, 0), "wait 1");
        Assert.Equal(before, Game.Look());

        // Moving colour 3 from (2,0) down to (2,1) makes 3,3,3 at x = 0 to 2 on row 1, and the two
        // stones crumbled beside it add OBSTACLE_SCORE each to the 70.
        Game.Do(Drag(2, 0, 2, 1));
        Assert.Equal(70 + 2 * MatchScore.OBSTACLE_SCORE, SessionAssistant.main.score);
        Assert.Equal(2, Field.StonesCrumbled);
        Game.Do("wait 1");
        Assert.Contains("Target stones " + Field.StonesCrumbled + "/6", Board());
    }

    [Fact]
    public void WallsStopSwapsAcrossThem()
    {
        Play(5);
        Paint(1, 2, 1);
        Paint(2, 2, 1);
        Paint(4, 2, 1);
        string before = Game.Look();
        Assert.Contains("|", before);
        // Swapping (4,2) with (3,2) would line up colour 1 at x = 1 to 3 on row 2, yet the board
        // and the 20 moves must stay unchanged; the dump shows the wall as "|".
        Game.Do(Drag(4, 2, 3, 2), "wait 1");
        Assert.Equal(before, Game.Look());
        Assert.Equal(20, MatchTurns.MovesRemaining);
    }

    [Fact]
    public void JellyUnderMatchedChipsAddsScoreAndIsCleared()
    {
        Play(3);
        Paint(1, 2, 1);
        Paint(2, 2, 1);
        Paint(3, 1, 1);
        // Colour 1 from (3,1) joins (1,2) and (2,2) on row 2; each of the three cleared cells adds
        // GREASE_SCORE, and 12 jelly cells remain.
        Game.Do(Drag(3, 1, 3, 2));
        Assert.Contains("ScoreBubble(Clone)/text: " + (70 + 3 * MatchScore.GREASE_SCORE), Game.Look());
        Assert.Equal(12, Field.JellyRemaining);
        Game.Do("wait 1");
        Assert.Contains("Target jelly left " + Field.JellyRemaining, Board());
    }

    [Fact]
    public void DroppableReachingTheBottomIsCollectedAndScored()
    {
        Play(6);
        // Within two seconds of firing a vertical bomb at (3,0), one of the level's three
        // droppables must be collected and scored, leaving two.
        Field.AddPowerup(3, 0, Powerup.VerticalBomb).DestroyChip();
        Game.Do("wait 2");
        Assert.Equal(1, Field.DroppablesCollected);
        Assert.True(SessionAssistant.main.score >= MatchScore.DROPPABLE_SCORE);
        Assert.Equal(2, MatchMediator.DroppablesRemaining());
        Assert.Contains("Target droppables 1/3", Board());
    }

    [Fact]
    public void BurnersCountDownPerSwapAndLoseTheLevelAtZero()
    {
        Play(7);
        BurnerChip[] burners = Field.GetAllSimpleChips().OfType<BurnerChip>().ToArray();
        Assert.Equal(2, burners.Length);
        Paint(2, 0, 1);
        // This is the same line as in the first test, and after one swap each burner reads 9.
        Game.Do(Drag(3, 1, 3, 0), "wait 2");
        Assert.All(burners, b => Assert.Equal(9, b.GetCurrentCount()));

        // A burner at zero brings the lose offer; giving up ends with a WinStripPopup flagged
        // IsFromBurner, then the landing state four seconds later.
        burners[0].SetCount(0);
        Game.Do("wait 1");
        Assert.Contains("Ui_LoseOffer(Clone)/Title: A burner went out!", Game.Look());
        Game.Do("tap loseOfferGiveUp.Tap", "wait 0.5");
        Assert.True(PopupMachine.GetActiveOfType<WinStripPopup>().IsFromBurner);
        Assert.Contains("ui_WinStrip(Clone)/_levelText: Level failed", Game.Look());
        Game.Do("wait 4");
        Assert.IsType<LandingState>(StateMachine.State);
    }

    [Fact]
    public void OutOfTimeOffersAContinueAndGivingUpFailsTheLevel()
    {
        Play(8);
        Assert.Matches("Time 8[7-9]", Board());
        SessionAssistant.main.timeLeft = 0.5f;
        Game.Do("wait 1");
        string look = Game.Look();
        Assert.Contains("Ui_LoseOffer(Clone)/Title: Out of time!", look);
        Assert.Contains("Icons/hb.extend.time.15(Clone)/Name: +15 Seconds", look);
        string output = Game.Output(() => Game.Do("tap loseOfferGiveUp.Tap", "wait 0.5"));
        // Index 7 is what both the analytics fail event and the zero stars are checked against.
        Assert.Contains("GA NewProgressionEvent Fail | Level | Level 7", output);
        Assert.Contains("_levelText: Level failed", Game.Look());
        Assert.Equal(0, ProgressionMediator.GetLevelStars(7));
        Game.Do("wait 4");
        Assert.IsType<LandingState>(StateMachine.State);
    }

    [Fact]
    public void AirdropDropsThreeBombsLeftRightLeftAndBlocksInputMeanwhile()
    {
        Play(2);
        Booster<BoosterAirdrop>.Instance.Apply();
        Game.Do("wait 0.1");
        Assert.Contains("BoosterPane/BoosterText: Airdrop incoming!", Game.Look());
        Assert.True(GameControl.Instance.IsBoosterActive());
        Assert.False(ControlAssistant.main.enabled);
        Game.Do("wait 5.8");
        Assert.Equal(3, Field.GetAllSlots().Count(s => s.Chip != null && s.Chip.GetComponent<PowerupBomb>() != null));
        // The three _airdrop clones point by the sign of their x scale: left, right, left.
        int[] sides = EngineLoop.AllObjects.Where(o => o.name.StartsWith("_airdrop(Clone)")).Select(o => System.Math.Sign(o.transform.localScale.x)).ToArray();
        Assert.Equal(new[] { -1, 1, -1 }, sides);
        Game.Do("wait 2");
        Assert.False(GameControl.Instance.IsBoosterActive());
        Assert.True(ControlAssistant.main.enabled);
        Assert.True(SessionAssistant.main.score >= 3 * MatchScore.SWIRL_SCORE);
        // By the end every bomb has gone off and every slot is filled again.
        Assert.DoesNotContain(Field.GetAllSlots(), s => s.Chip == null || s.Chip.GetComponent<PowerupBomb>() != null);
    }

    [Fact]
    public void AirdropButtonSpendsStockOrSellsAPackAndUsesItAtOnce()
    {
        Play(2);
        // Adding the difference makes the stock exactly one, whatever it was before.
        GameStateAssistant.UpdateVirtualGoods(BoosterType.Airdrop, 1 - GameStateAssistant.GetBoosterCount(BoosterType.Airdrop));
        Game.Do("tap AirdropBooster.Tap", "wait 0.1");
        Assert.Equal(0, GameStateAssistant.GetBoosterCount(BoosterType.Airdrop));
        Assert.True(GameControl.Instance.IsBoosterActive());
        // With no stock left, the second tap opens the pack offer instead.
        Game.Do("wait 8", "tap AirdropBooster.Tap", "wait 1");
        Assert.Contains("Packs/hb.booster.airdrop.3: 3 Airdrops 20", Game.Look());

        Bank.CreditCurrency(Currency.Premium, 20);
        Game.Do("tap hb.booster.airdrop.3.Tap", "wait 1");
        Assert.DoesNotContain("Ui_BoosterPurchase", Game.Look());
        // The pack of three is bought for 20 premium and one is used at once, which leaves 2.
        Assert.Equal(2, GameStateAssistant.GetBoosterCount(BoosterType.Airdrop));
        Assert.True(GameControl.Instance.IsBoosterActive());
    }

    [Fact]
    public void GameControlShowsBoosterTipsHidesSettingsAndLocksBoosters()
    {
        Play(2);
        GameControl.ShowBoosterTutTip("boosterAirdropDesc");
        Assert.Contains("BoosterTutText: Drops three bombs", Game.Look());
        GameControl.HideBoosterTutTip();
        Assert.DoesNotContain("BoosterTutText", Game.Look());
        GameControl.Instance.SettingsHide(true);
        Assert.False(GameControl.Instance.gameObject.GetComponentsInChildren<UnityEngine.UI.Image>().Single(i => i.name == "Settings").raycastTarget);
        GameControl.SetBoostersInteractable(false);
        Assert.False(GameControl.Instance.gameObject.GetComponentsInChildren<CanvasGroup>().Single(g => g.name == "Boosters").interactable);
        Game.Do("tap OpenDebugPanel", "wait 1");
        Assert.Contains("Popup: Ui_GameDebug(Clone)", Game.Look());
        Game.Do("tap Close", "wait 1");
        Assert.DoesNotContain("Ui_GameDebug", Game.Look());
    }

    [Fact]
    public void WinPopupCountsUpCreditsOnceWithCelebrityBonusThenRetryOrNext()
    {
        Play(2);
        WalletAssistant.AddDurablePurchase("hb.r.prp.md.t1.a");
        int coins = Bank.Amount(Currency.Standard), lives = LifeTracker.Instance.Life;
        SessionAssistant.main.score = 7000;
        string won = Game.Output(() => Game.Do("wait 1.5"));
        // Winning must not show an ad, and 7000 points must earn two stars.
        Assert.DoesNotContain("Ads:Shown", won);
        Assert.Contains("Stars/Count: 2", Game.Look());
        string output = Game.Output(() => Game.Do("wait 6"));
        string look = Game.Look();
        int total = int.Parse(look.Split('\n').First(l => l.Contains("/Total: ")).Split(' ').Last());
        // The bonus is round(total x 1.4) - total: a total of 150 gives 210 - 150 = 60 extra
        // coins.
        int bonus = Mathf.RoundToInt(total * 1.4f) - total;
        Assert.Contains("Ui_Win(Clone)/Score: Score: 7000", look);
        Assert.Contains("PatronBonus: " + PatronQueue.RewardBonus, look);
        Assert.Contains("Credited: " + total, output);
        Assert.Equal(coins + total + bonus, Bank.Amount(Currency.Standard));

        Game.Do("tap TapRetry", "wait 1");
        // Retrying costs one life and must not credit the reward a second time.
        Assert.Equal(lives - 1, LifeTracker.Instance.Life);
        Assert.Equal(coins + total + bonus, Bank.Amount(Currency.Standard));
        Assert.Contains("Level 2  Moves 20  Score 0", Board());
        SessionAssistant.main.score = 3000;
        Game.Do("wait 6", "tap TapNext", "wait 2");
        Assert.IsType<LandingState>(StateMachine.State);
    }

    [Fact]
    public void SelectedPreLevelBoostersArePlacedOnTheBoardAtStart()
    {
        Landing(1);
        GameStateAssistant.SetNonLinTuteComplete(TutorialData.UN_FIREWORK);
        GameStateAssistant.UpdateVirtualGoods(BoosterType.Firework, 2);
        // Selecting Firework before Play must spend one of the two and start the level with a
        // StrikeBomb powerup on the board.
        Game.Do("tap TapPlay", "wait 1", "tap Firework.HitButton", "tap TapPlay", "wait 1");
        Assert.Equal(1, GameStateAssistant.GetBoosterCount(BoosterType.Firework));
        Assert.Equal(Powerup.StrikeBomb, Object.FindObjectOfType<PowerupBomb>().type);
        Assert.Contains("* ", Game.Look());
    }
}
