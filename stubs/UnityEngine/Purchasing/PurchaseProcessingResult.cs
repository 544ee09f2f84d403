// Stand-in for UnityEngine.Purchasing.PurchaseProcessingResult: the game's answer to a paid purchase.
namespace UnityEngine.Purchasing
{
    /// <summary>
    /// Whether the game has finished with a purchase.
    /// </summary>
    public enum PurchaseProcessingResult
    {
        Complete
    }
}
