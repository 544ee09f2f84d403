using System.Collections.Generic;
using LANTAVAN.Server;

namespace Purchasing
{
    /// <summary>
    /// A pack of one booster: applying it adds Amount to the player's stock of that booster.
    /// </summary>
    public class BoosterProduct : StoreProduct
    {
        public BoosterProduct(string id, string name, Dictionary<Currency, int> prices, BoosterType booster, int amount)
            : base(id, name, true, prices)
        {
            Booster = booster;
            Amount = amount;
        }

        public BoosterType Booster { get; private set; }
        public int Amount { get; private set; }

        public override void Apply()
        {
            GameStateAssistant.UpdateVirtualGoods(Booster, Amount);
        }
    }
}
