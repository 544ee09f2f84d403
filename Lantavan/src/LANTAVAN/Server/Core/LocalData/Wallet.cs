using System.Collections.Generic;

namespace LANTAVAN.Server.Core.LocalData
{
    /// <summary>
    /// The player's currencies, durable purchases and receipts (saved user data).
    /// </summary>
    public class Wallet
    {
        #region Properties

        /// <summary>
        /// The premium ("Diamond") balance.
        /// </summary>
        public int PremCurrency { get; set; }

        /// <summary>
        /// The standard (coin) balance.
        /// </summary>
        public int StdCurrency { get; set; }

        /// <summary>
        /// The ids of the owned durable products. Internal so the saved form leaves it out: LitJson
        /// cannot read a set back, so it is saved as <see cref="Durables"/>.
        /// </summary>
        internal HashSet<string> DurablePurchases { get; private set; }

        /// <summary>
        /// The saved form of <see cref="DurablePurchases"/>.
        /// </summary>
        public List<string> Durables
        {
            get { return new List<string>(DurablePurchases); }
            private set { DurablePurchases = new HashSet<string>(value); }
        }

        /// <summary>
        /// Receipts of real-money purchases, each "id:&lt;productId&gt;,…".
        /// </summary>
        public List<string> FiatReceipts { get; private set; }

        /// <summary>
        /// Receipts of purchases made with the game's currencies.
        /// </summary>
        public List<string> VirtualReceipts { get; private set; }

        #endregion

        #region Construction

        public Wallet()
        {
            DurablePurchases = new HashSet<string>();
            FiatReceipts = new List<string>();
            VirtualReceipts = new List<string>();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Marks the wallet as changed: the user is saved.
        /// </summary>
        public void NewChanges()
        {
            UserAssistant.Save();
        }

        #endregion
    }
}
