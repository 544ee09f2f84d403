// Stand-in for UnityEngine.Purchasing.PurchaseFailureReason: why a purchase was not paid.
namespace UnityEngine.Purchasing
{
    /// <summary>
    /// Why a purchase was not paid.
    /// </summary>
    public enum PurchaseFailureReason
    {
        PaymentDeclined
    }
}
