namespace LANTAVAN.Server.Core.ServerData
{
    /// <summary>
    /// A restaurant item as the server keeps it.
    /// </summary>
    public class RestaurantProductInfo : ProductInfo
    {
        public string CountryCode { get; set; }
        public int Value { get; set; }
        public int Tier { get; set; }
        public string CategoryData { get; set; }
    }
}
