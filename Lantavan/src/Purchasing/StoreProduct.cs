/*
 * Base for purchasable products that adds display and ownership helpers: names are localized,
 * ownership is found by id in the wallet's durable purchases, and icons load from Resources under
 * the product id.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Purchasing
{
    /// <summary>
    /// Wrapper that defined why a product exists and what it => controls.
    /// </summary>
    public abstract class StoreProduct : Product
    {
        protected StoreProduct(string id, string name, bool isConsumable, Dictionary<Currency, int> prices)
            : base(id, name, isConsumable, prices)
        {
        }

        /// <summary>
        /// For an id of "abc" the name is "abc_Icon"; GetIcon and GetIconObj both load from this
        /// name.
        /// </summary>
        public virtual string GetIconName() { return string.Format("{0}_Icon", Id); }

        public override string GetDisplayName()
        {
            return LANTAVAN.Localization.LocalizationMediator.Localize(Name);
        }

        public override bool IsPurchased()
        {
            return LANTAVAN.Server.WalletAssistant.DurablePurchases.Contains(Id);
        }

        public virtual Sprite GetIcon()
        {
            return Resources.Load<Sprite>(GetIconName());
        }

        public virtual GameObject GetIconObj()
        {
            return Resources.Load<GameObject>(GetIconName());
        }
    }
}
