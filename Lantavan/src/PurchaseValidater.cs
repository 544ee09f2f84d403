/// <summary>
/// Checks store receipts through the AppsFlyer service.
/// </summary>
public static class PurchaseValidater
{
    /// <summary>
    /// Before AppsFlyer is initialised this answers Unconfirmed, "Not Initialised".
    /// </summary>
    public static void ValidatePurchase(string id, string currency, string receipt, string signature, string cost, System.Action<PurchaseIntegrity, string> callback)
    {
        IPurchaseValidater validater = AppsFlyerWrapper.GetInstance();
        validater.ValidatePurchase(id, currency, receipt, signature, cost, callback);
    }
}
