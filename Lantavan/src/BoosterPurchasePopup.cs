using System;
using System.Collections.Generic;
using UnityEngine;
using Purchasing;
using UserInterface.System;

/// <summary>
/// Sells the packs of one booster; its control is BoosterPurchaseControl.
/// </summary>
public class BoosterPurchasePopup : Popup
{
    public BoosterPurchasePopup(Sprite icon, string nameTag, string descriptionTag, List<StoreProduct> products, Action onPurchased)
    {
        Icon = icon;
        NameTag = nameTag;
        DescriptionTag = descriptionTag;
        Products = products;
        OnPurchased = onPurchased;
    }

    protected override string UiToLoad
    {
        get { return "Ui_BoosterPurchase"; }
    }

    public Sprite Icon { get; private set; }
    public string NameTag { get; private set; }
    public string DescriptionTag { get; private set; }
    public List<StoreProduct> Products { get; private set; }

    /// <summary>
    /// Runs after a pack is bought.
    /// </summary>
    public Action OnPurchased { get; private set; }
}
