using System;

namespace LANTAVAN.Server.Core.LocalData
{
    /// <summary>
    /// The local copy of a consumable product (currency packs, boosters, lives).
    /// </summary>
    [Serializable]
    public class ConsumableProductInfo : ProductInfo
    {
        public ConsumableProductInfo(ServerData.ProductInfo serverInfo)
            : base(serverInfo)
        {
        }
    }
}
