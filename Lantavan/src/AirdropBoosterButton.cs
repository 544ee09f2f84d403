/*
 * Ties the shared booster-button flow to the airdrop booster: its stock count is kept in
 * GameStateAssistant, and each use enables the BoosterAirdrop singleton.
 */
using Purchasing;
using LANTAVAN.Server;

/// <summary>
/// In-game controller for the activatry of a booster.
/// </summary>
public class AirdropBoosterButton : BoosterButton
{
    protected override int Amount
    {
        get { return GameStateAssistant.GetBoosterCount(BoosterType.Airdrop); }
        set
        {
            // The setter passes only the change from the current count, so Tap's Amount-- becomes
            // an update of -1; with a count of 3, setting 2 passes 2 - 3 = -1.
            GameStateAssistant.UpdateVirtualGoods(BoosterType.Airdrop,
                value - GameStateAssistant.GetBoosterCount(BoosterType.Airdrop));
        }
    }

    protected override void PerformAffect()
    {
        Booster<BoosterAirdrop>.Instance.Apply();
    }

    protected override System.Collections.Generic.List<StoreProduct> Products
    {
        get { return ProductList.AirdropBoosterProducts; }
    }

    protected override string IconResource
    {
        get { return "BoosterAirdrop"; }
    }

    protected override string BoosterNameTag
    {
        get { return "boosterAirdrop";} 
    }

    protected override string BoosterDescriptionTag
    {
        get { return "boosterAirdropDesc";}
    }
}
