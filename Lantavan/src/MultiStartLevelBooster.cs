/*
 * Fills in the pre-level powerup booster for the multi booster: its booster type is Multi and its
 * products come from ProductList.MultiBoosterProducts.
 */
using System.Collections.Generic;
using LANTAVAN.Server;
using Purchasing;

/// <summary>
/// The multi pre-level booster.
/// </summary>
public class MultiStartLevelBooster : PowerupStartLevelBooster
{
    protected override BoosterType Type
    {
        get { return BoosterType.Multi; }
    }

    protected override List<StoreProduct> Products
    {
        get { return ProductList.MultiBoosterProducts; }
    }
}
