// Stand-in for UnityEngine.Purchasing.Security.IAPSecurityException: a receipt that does not validate.
using System;

namespace UnityEngine.Purchasing.Security
{
    /// <summary>
    /// Thrown when a receipt cannot be validated.
    /// </summary>
    public class IAPSecurityException : Exception
    {
        /// <summary>
        /// An exception with this message.
        /// </summary>
        public IAPSecurityException(string message) : base(message)
        {
        }
    }
}
