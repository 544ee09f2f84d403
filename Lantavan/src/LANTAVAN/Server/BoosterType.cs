namespace LANTAVAN.Server
{
    /// <summary>
    /// The boosters, in the order they unlock.
    /// </summary>
    public enum BoosterType
    {
        Spatula,
        Firework,
        Pot,
        Matchbox,
        Swap,
        Airdrop,
        Multi,
        Blowtorch
    }
}
