using System;
using System.Collections.Generic;
using LANTAVAN.Server.Core.ServerData;

namespace LANTAVAN.Server.Core.LocalData
{
/// <summary>
/// Container for a product related to the restaurant customization.
/// </summary>
[Serializable]
public class RestaurantProductInfo : ProductInfo
{
    /// <summary>
    /// Parameterless constructor for serialization.
    /// </summary>
    public RestaurantProductInfo() { }

    /// <summary>
    /// Builds local info from raw fields; the base gets null and an empty string for its second and
    /// third arguments.
    /// </summary>
    public RestaurantProductInfo(string id, 
                                 List<string> prices, 
                                 List<string> stores, 
                                 string countryCode, 
                                 int value, 
                                 int tier, 
                                 string categoryData
        ) : base(id, null, string.Empty, prices, stores)
    {
        CountryCode  = countryCode;
        Value        = value;
        Tier         = tier;
        CategoryData = categoryData;
    }

    /// <summary>
    /// Copies the restaurant fields from the server-side type of the same name.
    /// </summary>
    public RestaurantProductInfo(LANTAVAN.Server.Core.ServerData.RestaurantProductInfo serverInfo) : base(serverInfo)
    {
        CountryCode = serverInfo.CountryCode;
        Value = serverInfo.Value;
        Tier = serverInfo.Tier;
        CategoryData = serverInfo.CategoryData;
    }

    /// <summary>
    /// Gets or sets the country code.
    /// </summary>
    /// <value>
    /// The country code.
    /// </value>
    public string CountryCode { get; set; }

    /// <summary>
    /// Gets or sets the value.
    /// </summary>
    /// <value>
    /// The value.
    /// </value>
    public int Value { get; set; }

    /// <summary>
    /// Gets or sets the tier.
    /// </summary>
    /// <value>
    /// The tier.
    /// </value>
    public int Tier { get; set; }

    /// <summary>
    /// Gets or sets the category data.
    /// </summary>
    /// <value>
    /// The category data.
    /// </value>
    public string CategoryData { get; set; }
    
    
}
}
