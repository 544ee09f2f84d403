// Stand-in for UnityEngine.Purchasing.StandardPurchasingModule: the module that picks the platform's store.
using UnityEngine.Purchasing.Extension;

namespace UnityEngine.Purchasing
{
    /// <summary>
    /// The standard store module; here it stands for the billing stand-in.
    /// </summary>
    public class StandardPurchasingModule : IPurchasingModule
    {
        private StandardPurchasingModule()
        {
        }

        /// <summary>
        /// The module.
        /// </summary>
        public static StandardPurchasingModule Instance()
        {
            return new StandardPurchasingModule();
        }
    }
}
