using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Handles the in-game scores generation and application.
/// </summary>
public static class MatchScore
{
    # region Configuration

    public const int CHIP3_SCORE = 70;
    public const int CHIP4_SCORE = 140;
    public const int CHIP5_SCORE = 240;
    public const int GREASE_SCORE = 1200;
    public const int OBSTACLE_SCORE = 40;
    public const int DROPPABLE_SCORE = 12000;
    public const int SWIRL_SCORE = 640;
    public const int POT_SCORE = 1200;
    public const int MATCHBOX_SCORE = 1200;

    public const int GENERAL_MIX_SCORE = 12000;
    public const int SWIRL_SWIRL_MIX_SCORE = 5000;
    public const int MOVES_REMAINING_SCORE = 3500;

    public static int GetExtraScore(Chip chip)
    {
        if (chip == null) { return 0; }

        var score = 0;

        // If it was a center chip.
        if (chip.perfect)
        {
            // A perfect chip adds a flat 2000.
            score += 2000;
        }

        // A chip without a slot gets no jelly bonus.
        if (chip.parentSlot == null || chip.parentSlot.slot == null) { return score; }

        // Jelly under the chip adds 1200, so a perfect chip on jelly gives 3200.
        var jelly = FieldAssistant.main.GetJelly(chip.parentSlot.slot.x, chip.parentSlot.slot.y);
        if (jelly != null)
        {
            score += GREASE_SCORE;
        }

        return score;
    }

    #endregion

    /// <summary>
    /// Commit a score and display the bubble.
    /// </summary>
    private static void ProcessScore(int score, Vector3 position, int color)
    {
        SessionAssistant.main.score += score;
        ScoreBubble.Bubbling(score, position, color);
    }

    private static void ProcessBundle(Chip[] chips, int score, int color = -1)
    {
        // An empty array adds no score and shows no bubble.
        if (chips.Length == 0) { return; }

        Vector3 pos;
        if (chips.Length == 1)
        {
            pos = chips[0].transform.position;
        }
        else
        {
            // The bubble sits at the centre of the bounding box, not the average: chips at x 0, 1
            // and 4 place it at x 2.
            var bounds = new Bounds(chips[0].transform.position, Vector3.zero);
            for (int i = 1; i < chips.Length; i++)
            {
                bounds.Encapsulate(chips[i].transform.position);
            }

            pos = bounds.center;
        }

        // A negative color falls back to the first chip's id.
        ProcessScore(score, pos, (color >= 0) ? color : chips[0].id);
    }

    /// <summary>
    /// Score normal matches.
    /// </summary>
    /// <param name="chips">What items were scored?</param>
    public static void ScoreBasicMatch(Chip[] chips)
    {
        // Base score
        var score = (chips.Length <= 3) ? CHIP3_SCORE :
            (chips.Length <= 4) ? CHIP4_SCORE : CHIP5_SCORE;
        // For example, 4 chips at combo 2 give 140 + 280 = 420. Three or fewer chips, including
        // none, give 70, and five or more give 240.
        score += score * MatchTurns.Combo; // Doubles score based on combo.

        // Extra items scored
        for (int i = 0; i < chips.Length; i++) { score += GetExtraScore(chips[i]); }

        // The combo is read before AddCombo, so a match scores with the combo earned before it.
        ProcessBundle(chips, score);

        // Tick the combo here because we are using event count to know when to create booms
        MatchTurns.AddCombo();
    }

    /// <summary>
    /// Match scored around a central chip.
    /// </summary>
    /// <param name="centralChip">Chip whose color and position are used.</param>
    /// <param name="amount">How many chips were matched.</param>
    /// <param name="bonus">Extra points to add.</param>
    /// <param name="positions">Positions to average for the bubble.</param>
    public static void ScoreBasicMatch(Chip centralChip, int amount, int bonus, List<Vector3> positions = null)
    {
        // Base score
        var score = (amount <= 3) ? CHIP3_SCORE :
            (amount <= 4) ? CHIP4_SCORE : CHIP5_SCORE;
        // The bonus is not multiplied: 3 chips at combo 1 with a bonus of 100 give 70 + 70 + 100 =
        // 240.
        score = score + score * MatchTurns.Combo + bonus;


        var position = new Vector3(0, 0, 0);
        if (positions != null && positions.Count > 0)
        {
            for (int i = 0; i < positions.Count; i++)
            {
                position += positions[i];
            }

            // Unlike the array overload, this uses the plain average of the positions.
            position /= positions.Count;
        }
        else
        {
            // A null or empty list uses the central chip's position.
            position = centralChip.transform.position;
        }

        ProcessScore(score, position, centralChip.id);

        // Tick the combo here because we are using event count to know when to create booms
        MatchTurns.AddCombo();
    }

    /// <summary>
    /// One off score for a bomb.
    /// </summary>
    public static void ScoreFromBomb(Chip chip)
    {
        // A bomb hit is a flat 70 plus extras, with no combo multiplier and no combo tick.
        var score = CHIP3_SCORE;

        // Extra items scored
        score += GetExtraScore(chip);

        ProcessScore(score, chip.transform.position, chip.id);
    }

    public static void ScoreDroppable(Chip chip)
    {
        // -1 goes straight to the score color lookup, because only ProcessBundle maps negatives to
        // a chip id.
        ProcessScore(DROPPABLE_SCORE, chip.transform.position, -1);
    }

    public static void ScoreObstacle(Vector3 position)
    {
        ProcessScore(OBSTACLE_SCORE, position, -1);
    }

    public static void ScorePerfect(Chip[] chips)
    {
        // A flat 400 with no combo tick.
        ProcessBundle(chips, 400);
    }

    public static void ScoreSimpleBomb(Chip[] chips, Chip central)
    {
        // Base score
        var score = SWIRL_SCORE;

        // Extra items scored
        for (int i = 0; i < chips.Length; i++) { score += GetExtraScore(chips[i]); }

        // With an empty array nothing is scored, yet the combo still ticks on the next line.
        ProcessBundle(chips, score, central.id);
        MatchTurns.AddCombo();
    }

    public static void ScoreBomb(Chip chip, Powerup type)
    {
        // Any power-up not listed here scores 200.
        var score = (type == Powerup.SimpleBomb) ? SWIRL_SCORE :
            (type == Powerup.HorizontalBomb || type == Powerup.VerticalBomb) ? CHIP3_SCORE :
            (type == Powerup.CrossBomb) ? CHIP3_SCORE :
            (type == Powerup.StrikeBomb) ? CHIP3_SCORE :
            (type == Powerup.ColorBomb || type == Powerup.WildBomb) ? POT_SCORE :
            (type == Powerup.CoconutBomb) ? MATCHBOX_SCORE : 200;

        // Extra items scored
        score += GetExtraScore(chip);

        ProcessScore(score, chip.transform.position, chip.id);
        MatchTurns.AddCombo();
    }

    public static void ScoreMix(Chip chip, int score = -1)
    {
        // A score of zero or less, including the default -1, falls back to 12000.
        ProcessScore((score > 0) ? score : GENERAL_MIX_SCORE, chip.transform.position, chip.id);
    }
}
