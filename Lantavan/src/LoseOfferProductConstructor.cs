using System.Collections.Generic;
using Purchasing;

/// <summary>
/// The constructor part of the lose offer; CreateProduct builds the bundle.
/// </summary>
public partial class LoseOfferProduct
{
    public LoseOfferProduct(string id, string name, List<Product> products, Dictionary<Currency, int> prices)
        : base(id, name, products, prices)
    {
    }
}
