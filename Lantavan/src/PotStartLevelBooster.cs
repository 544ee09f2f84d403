/*
 * Binds the shared pre-level booster logic to the pot type, so a selected pot places one WildBomb
 * when PlaceSelected runs.
 */
using System.Collections.Generic;
using LANTAVAN.Server;
using Purchasing;

/// <summary>
/// The pot pre-level booster.
/// </summary>
public class PotStartLevelBooster : PowerupStartLevelBooster
{
    protected override BoosterType Type
    {
        // This type also keys the stock count, the selection and the icon and text tags, e.g.
        // "BoosterPot" and "boosterPotDesc".
        get { return BoosterType.Pot; }
    }

    protected override List<StoreProduct> Products
    {
        get { return ProductList.PotBoosterProducts; }
    }
}
