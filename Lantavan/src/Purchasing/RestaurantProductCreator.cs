/*
 * Picks the restaurant product type from the category named by the info's first store, and passes
 * it the parsed prices, tier, country code and value. Theme, window and props items also get an id
 * array deserialized from CategoryData, features and maitre d's get a flag from it, and floor,
 * light and table items ignore it.
 */
using System.Collections.Generic;
using LANTAVAN.Server.Core.LocalData;
using LANTAVAN.Utilities;

namespace Purchasing
{
    /// <summary>
    /// Makes the restaurant items; the info's first store is the category. CategoryData is the JSON
    /// string[] that GetJsonCategoryData writes (alcove suffixes, window ids, prop ids), and for
    /// features and maitre d's "false" when the piece hides the ceiling lamp.
    /// </summary>
    public class RestaurantProductCreator : IProductCreator<RestaurantProductInfo>
    {
        public Product Create(RestaurantProductInfo info, Dictionary<string, Product> products)
        {
            Dictionary<Currency, int> prices = ProductSorter.ParsePrices(info.Prices);
            // A null or empty store list gives an empty category, which falls to default, so the
            // caller gets null for it just as for any unknown category.
            string category = info.Stores != null && info.Stores.Count > 0 ? info.Stores[0] : string.Empty;

            switch (category)
            {
                case "Theme":
                    return new RestaurantThemeProduct(info.ProductId, prices, info.Tier, info.CountryCode, Ids(info.CategoryData), info.Value);
                case "Floor":
                    return new RestaurantFloorProduct(info.ProductId, prices, info.Tier, info.CountryCode, info.Value);
                case "Window":
                    return new RestaurantWindowProduct(info.ProductId, prices, info.Tier, info.CountryCode, Ids(info.CategoryData), info.Value);
                case "Light":
                    return new RestaurantLightProduct(info.ProductId, prices, info.Tier, info.CountryCode, info.Value);
                case "Table":
                    return new RestaurantTableProduct(info.ProductId, prices, info.Tier, info.CountryCode, info.Value);
                case "Props":
                    return new RestaurantBackgroundProduct(info.ProductId, prices, info.Tier, info.CountryCode, Ids(info.CategoryData), info.Value);
                case "Feature":
                case "MaitreD":
                    // Any CategoryData other than the exact string "false", null included, gives
                    // true.
                    return new RestaurantFeatureProduct(info.ProductId, prices, info.Tier, info.CountryCode, info.CategoryData != "false", info.Value);
                default:
                    return null;
            }
        }

        private static string[] Ids(string categoryData)
        {
            // Null or empty data gives a null array without calling the deserializer.
            if (string.IsNullOrEmpty(categoryData))
                return null;
            return FileIO.Deserialize<string[]>(categoryData);
        }
    }
}
