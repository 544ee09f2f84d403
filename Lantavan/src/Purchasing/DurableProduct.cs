using System.Collections.Generic;
using LANTAVAN.Server;

namespace Purchasing
{
    /// <summary>
    /// A product bought once: owned when it is in the wallet's durable purchases or unlocked by progress.
    /// </summary>
    public class DurableProduct : UnlockableProduct
    {
        public DurableProduct(string id, string name, Dictionary<Currency, int> prices, Dictionary<UnlockCondition, int> unlockConditions)
            : base(id, name, false, prices, unlockConditions)
        {
        }

        public override void Apply()
        {
            WalletAssistant.AddDurablePurchase(Id);
        }

        public override bool IsPurchased()
        {
            return WalletAssistant.DurablePurchases.Contains(Id) || base.IsPurchased();
        }
    }
}
