using System.Collections.Generic;

namespace Purchasing
{
    /// <summary>
    /// A diamond pack sold for real money.
    /// </summary>
    public class PremiumCurrencyProduct : CurrencyProduct
    {
        public PremiumCurrencyProduct(string id, string name, Dictionary<Currency, int> prices, int amount)
            : base(id, name, prices, Currency.Premium, amount)
        {
        }
    }
}
