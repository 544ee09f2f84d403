using System.Collections.Generic;
using System.Linq;
using LANTAVAN.Server.Core;
using UnityEngine;

namespace Purchasing
{
    /// <summary>
    /// Base class for anything sold. Prices maps each accepted currency to an amount. A null or
    /// empty Prices means the product cannot be bought with any currency.
    /// </summary>
    public abstract class Product
    {
        public Product(string id, string name, bool isConsumable, Dictionary<Currency, int> prices)
        {
            Id = id;
            Name = name;
            IsConsumable = isConsumable;
            // prices is stored by reference, so later edits to the caller's dictionary show up
            // here.
            Prices = prices;
        }

        public string Id { get; private set; }
        public string StoreId { get; set; }
        public string Name { get; protected set; }
        public bool IsConsumable { get; protected set; }
        public Dictionary<Currency, int> Prices { get; protected set; }
        public string LocalisedPrice { get; protected set; }

        //Sets the item to purchased.
        public abstract void Apply();

        //Unused at the moment for the most part, but this is the general way to display products.
        public virtual string GetDisplayName()
        {
            return Name;
        }

        //Whether we've purchased the item before. Always false for most purchases..
        public virtual bool IsPurchased()
        {
            return false;
        }

        //Whether the item is purchasable at all with currency.
        public bool IsPurchasable(Currency currency)
        {
            return Prices != null && Prices.ContainsKey(currency);
        }

        //Gets the first currency in the prices dict.
        public Currency GetDefaultCurrency()
        {
            if (Prices == null || Prices.Count == 0)
                return Currency.None;
            // Dictionary enumeration order is not guaranteed, so with several currencies "first"
            // is whichever key enumerates first.
            return Prices.Keys.FirstOrDefault();
        }
        
        //Gets the first price in the dict.
        public virtual int DefaultPrice()
        {
            int value;
            // Prices must not be null here. An empty dictionary yields Currency.None, which it
            // cannot contain, so 0 is returned.
            if (Prices.TryGetValue(GetDefaultCurrency(), out value))
                return value;
            return 0;
        }

        //Return the amount in the given currency.
        public virtual int Price(Currency currency)
        {
            if (!IsPurchasable(currency))
            {
                Debug.LogError(string.Format("Product {0} not purchasable with currency {1}\n use IsPurchasable() first", Id, currency));
                // Logs and returns int.MaxValue instead of throwing. Adding anything to that value
                // overflows.
                return int.MaxValue;
            }
            return Prices[currency];
        }

        //Return the price in string format in the given currency
        public virtual string GetPrice(Currency currency)
        {
            if (!IsPurchasable(currency))
            {
                Debug.LogError(string.Format("Product {0} does not contains a price for {1}\n use IsPurchasable() first", Id, currency));
                // Returns string.Empty in the same case where Price returns int.MaxValue.
                return string.Empty;
            }
            return Prices[currency].ToString();
        }

        /// <summary>
        /// This is the only way LocalisedPrice gets set. The constructor leaves it null.
        /// </summary>
        public void SetLocalisedPrice(string price)
        {
            LocalisedPrice = price;
        }

    }
}
