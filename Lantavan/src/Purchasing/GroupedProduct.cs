using System;
using System.Collections.Generic;
using LANTAVAN.Server;

namespace Purchasing
{
    /// <summary>
    /// A bundle of products sold as one, such as a deal or a lose offer. Applying it applies each
    /// product in turn.
    /// </summary>
    public class GroupedProduct : DownloadableProduct
    {
        /// <summary>The bundled products, in the order they are applied.</summary>
        public List<Product> products;

        private readonly List<string> _showAfterSale;

        /// <summary>
        /// A consumable bundle (a lose offer): it can be bought again and is never recorded.
        /// </summary>
        public GroupedProduct(string id, string name, List<Product> products, Dictionary<Currency, int> prices)
            : base(id, name, true, prices)
        {
            this.products = products;
            _showAfterSale = new List<string>();
        }

        /// <summary>
        /// A deal that runs for durationHours once shown and is recorded as owned when bought.
        /// showAfterSale lists the pools the deal is offered in again after its sale; an empty list
        /// makes a show-once deal.
        /// </summary>
        public GroupedProduct(string id, string name, List<Product> products, Dictionary<Currency, int> prices, int durationHours, List<string> showAfterSale)
            : base(id, name, false, prices)
        {
            this.products = products;
            Duration = TimeSpan.FromHours(durationHours);
            _showAfterSale = showAfterSale ?? new List<string>();
        }

        /// <summary>When the running sale ends (UTC); unset means already expired.</summary>
        public DateTime ExpirationDate { get; set; }

        public TimeSpan Duration { get; private set; }

        public bool IsExpired()
        {
            return DateTime.UtcNow >= ExpirationDate;
        }

        public bool ShowOnce()
        {
            return _showAfterSale.Count == 0;
        }

        public override void Apply()
        {
            for (int i = 0; i < products.Count; i++)
                products[i].Apply();
            if (!IsConsumable)
                WalletAssistant.AddDurablePurchase(Id);
        }
    }
}
