// Stand-in for UnityEngine.Purchasing.Security.CrossPlatformValidator: the local receipt check; nothing validates.
namespace UnityEngine.Purchasing.Security
{
    /// <summary>
    /// Checks receipts against the stores' keys. No store key is available here, so no receipt validates.
    /// </summary>
    public class CrossPlatformValidator
    {
        /// <summary>
        /// A validator for these store keys and this app.
        /// </summary>
        public CrossPlatformValidator(byte[] googlePublicKey, byte[] appleRootCert, string appBundleId)
        {
        }

        /// <summary>
        /// Always throws <see cref="IAPSecurityException"/>: the receipt cannot be validated.
        /// </summary>
        public IPurchaseReceipt[] Validate(string unityIAPReceipt)
        {
            throw new IAPSecurityException("Receipt cannot be validated.");
        }
    }
}
