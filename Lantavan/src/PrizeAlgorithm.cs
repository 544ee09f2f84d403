/// <summary>
/// The coin prize for clearing a level.
/// </summary>
public static class PrizeAlgorithm
{
    private const float _BASE_PRIZE = 100f;
    private const float _PRIZE_PER_LEVEL = 5f;
    private const float _PRIZE_PER_STAR = 50f;

    /// <summary>
    /// Grows with the level and with the stars: level index 0 with 1 star gives 150, index 9 with 3 stars
    /// gives 100 + 45 + 150 = 295.
    /// </summary>
    public static float Evaluate(int levelIndex, int stars)
    {
        return _BASE_PRIZE + _PRIZE_PER_LEVEL * levelIndex + _PRIZE_PER_STAR * stars;
    }
}
