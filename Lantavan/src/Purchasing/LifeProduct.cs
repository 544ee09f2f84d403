using System;
using System.Collections.Generic;

namespace Purchasing
{
    /// <summary>
    /// Lives: with Hours 0 a refill to the maximum, otherwise that many hours of unlimited lives.
    /// </summary>
    public class LifeProduct : StoreProduct
    {
        public LifeProduct(string id, string name, Dictionary<Currency, int> prices, int hours)
            : base(id, name, true, prices)
        {
            Hours = hours;
        }

        public int Hours { get; private set; }

        public override void Apply()
        {
            if (Hours == 0)
                LifeTracker.Instance.Refill();
            else
                LifeTracker.Instance.AddUnlimited(TimeSpan.FromHours(Hours));
        }
    }
}
