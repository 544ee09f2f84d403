namespace Purchasing
{
    /// <summary>
    /// One virtual-currency balance kept in the wallet. Every change is told to the Bank's subscribers.
    /// </summary>
    public abstract class CurrencyAccount
    {
        public abstract Currency Currency { get; }

        /// <summary>
        /// The stored balance; setting it marks the wallet as changed.
        /// </summary>
        protected abstract int Stored { get; set; }

        public int Balance
        {
            get { return Stored; }
        }

        public bool CanAfford(int price)
        {
            return Stored >= price;
        }

        public void Credit(int amount)
        {
            Stored += amount;
            Bank.Notify(Currency, Stored);
        }

        public void Debit(int amount)
        {
            Stored -= amount;
            Bank.Notify(Currency, Stored);
        }
    }
}
