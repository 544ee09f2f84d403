namespace Purchasing
{
    /// <summary>
    /// Answer of the billing backend: the store receipt ("" on failure) and the error ("" on success).
    /// </summary>
    public delegate void OnPurchased(PurchaseResult result, string receipt, string error);
}
