/*
 * Fills in the pre-level powerup booster for the matchbox: its booster type is Matchbox and its
 * products come from ProductList.MatchboxBoosterProducts.
 */
using System.Collections.Generic;
using LANTAVAN.Server;
using Purchasing;

/// <summary>
/// The matchbox pre-level booster.
/// </summary>
public class MatchboxStartLevelBooster : PowerupStartLevelBooster
{
    protected override BoosterType Type
    {
        get { return BoosterType.Matchbox; }
    }

    protected override List<StoreProduct> Products
    {
        get { return ProductList.MatchboxBoosterProducts; }
    }
}
