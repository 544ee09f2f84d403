/*
 * Exposes the current user's wallet through static members, forwarding currency totals and
 * purchase records to UserAssistant.User.Wallet. The Add methods append to the wallet's
 * collections and then call NewChanges on it, while the currency setters only write the value.
 */
using UnityEngine;

using Localization = LANTAVAN.Localization.LocalizationMediator;
using Log = LANTAVAN.Utilities.Log;

namespace LANTAVAN.Server
{
    /// <summary>
    /// Handles everything for currency - premium and standard
    /// </summary>
    public static class WalletAssistant
    {
        /// <summary>
        /// Resolved on every access, so each member works on whichever user UserAssistant holds at
        /// that moment.
        /// </summary>
        static LANTAVAN.Server.Core.LocalData.Wallet Wallet { get { return UserAssistant.User.Wallet; } }

        /// <summary>
        /// This is premium currency
        /// </summary>
        public static int PremCurrency
        {
            get { return Wallet.PremCurrency; }
            set { Wallet.PremCurrency = value; }
        }
        /// <summary>
        /// This is standard currency
        /// </summary>
        public static int StdCurrency
        {
            get { return Wallet.StdCurrency; }
            set { Wallet.StdCurrency = value; }
        }
        /// <summary>
        /// Durable/non-consumable purchases made by the player
        /// </summary>
        public static System.Collections.Generic.HashSet<string> DurablePurchases
        {
            get { return Wallet.DurablePurchases; }
        }
        public static System.Collections.Generic.List<string> FiatReceipts
        {
            get { return Wallet.FiatReceipts; }
        }

        /// <summary>
        /// A product already in the set is not added again and does not trigger NewChanges; the
        /// warning is logged only when wallet warnings are enabled.
        /// </summary>
        public static void AddDurablePurchase(string product)
        {
            if (Wallet.DurablePurchases.Contains(product))
            {
                if (Log.Validate(Log.Type.Wallet, Log.Verbosity.Warning))
                    Debug.LogWarning("A durable product was added that already has been recorded");
                return;
            }

            Wallet.DurablePurchases.Add(product);
            UserAssistant.User.Wallet.NewChanges();
        }

        /// <summary>
        /// No duplicate check here. ProductList counts this list to choose its deal pool.
        /// </summary>
        public static void AddFiatReceipt(string receipt)
        {
            Wallet.FiatReceipts.Add(receipt);
            UserAssistant.User.Wallet.NewChanges();
        }

        public static void AddVirtualReceipt(string receipt)
        {
            Wallet.VirtualReceipts.Add(receipt);
            UserAssistant.User.Wallet.NewChanges();
        }
    }
}
