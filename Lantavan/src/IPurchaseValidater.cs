/// <summary>
/// A service that checks store receipts.
/// </summary>
public interface IPurchaseValidater
{
    /// <summary>
    /// Checks the receipt and calls back with the verdict and the service's message.
    /// </summary>
    void ValidatePurchase(string id, string currency, string receipt, string signature, string cost, System.Action<PurchaseIntegrity, string> callback);
}
