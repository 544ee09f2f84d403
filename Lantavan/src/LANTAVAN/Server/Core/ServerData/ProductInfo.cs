using System.Collections.Generic;

namespace LANTAVAN.Server.Core.ServerData
{
    /// <summary>
    /// A product as the server keeps it: the fields common to all products.
    /// </summary>
    public class ProductInfo
    {
        public string ProductId { get; set; }
        public List<string> StoreIds { get; set; }
        public string Name { get; set; }
        public List<string> Prices { get; set; }
        public List<string> Stores { get; set; }
    }
}
