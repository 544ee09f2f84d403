namespace Purchasing
{
    /// <summary>
    /// The outcome of one purchase. Store applies the product only on Success.
    /// </summary>
    public enum PurchaseResult
    {
        Success,
        Failed,
        Cancelled,
        /// <summary>A virtual purchase whose balance is too small.</summary>
        CantAfford
    }
}
