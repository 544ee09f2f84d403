namespace Purchasing
{
    /// <summary>
    /// What a price is paid in. The names go into analytics and logs as written.
    /// </summary>
    public enum Currency
    {
        /// <summary>No price at all.</summary>
        None,
        /// <summary>Real money, through the billing backend.</summary>
        Fiat,
        /// <summary>Diamonds.</summary>
        Premium,
        /// <summary>Coins.</summary>
        Standard
    }
}
