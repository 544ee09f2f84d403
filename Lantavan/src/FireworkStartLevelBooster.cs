/*
 * Firework pre-level booster: gives PowerupStartLevelBooster the Firework booster type and
 * ProductList's firework booster products.
 */
using System.Collections.Generic;
using LANTAVAN.Server;
using Purchasing;

/// <summary>
/// The firework pre-level booster.
/// </summary>
public class FireworkStartLevelBooster : PowerupStartLevelBooster
{
    protected override BoosterType Type
    {
        get { return BoosterType.Firework; }
    }

    protected override List<StoreProduct> Products
    {
        get { return ProductList.FireworkBoosterProducts; }
    }
}
