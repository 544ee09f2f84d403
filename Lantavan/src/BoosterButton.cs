using System.Collections.Generic;
using Purchasing;
using LANTAVAN.Server;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Base behavior for a booster button.
/// </summary>
public abstract class BoosterButton : MonoBehaviour
{
    public Text amountIndicator;
    public GameObject addIndicator;
    public GameObject numericalIndicator;

    /// <summary>
    /// You can select one of two different products for each booster.
    /// </summary>
    protected abstract List<StoreProduct> Products { get; }

    /// <summary>
    /// What image to load as the booster icon.
    /// </summary>
    protected abstract string IconResource { get; }

    /// <summary>
    /// What to display for the booster name.
    /// </summary>
    protected abstract string BoosterNameTag { get; }

    /// <summary>
    /// What to display for the booster description.
    /// </summary>
    protected abstract string BoosterDescriptionTag { get; }

    /// <summary>
    /// How many uses left on the booster.
    /// </summary>
    protected abstract int Amount { get; set; }

    private void Start() { SetIndicator(); }

    private void SetIndicator()
    {
        // A count of zero or less shows the add indicator instead of the number.
        var hasAmount = (Amount > 0);
        addIndicator.SetActive(!hasAmount);
        numericalIndicator.SetActive(hasAmount);
        if (hasAmount) { amountIndicator.text = Amount.ToString(); }
    }

    /// <summary>
    /// Purchase popup callback. When stock arrived, one use is spent at once; otherwise only the
    /// display refreshes.
    /// </summary>
    private void OnPurchased()
    {
        // If we purchase a booster then use the booster immediately.
        if (Amount > 0)
        {
            Tap();
        }
        else
        {
            SetIndicator();
        }
    }

    /// <summary>
    /// Activate the booster effect.
    /// </summary>
    public void Tap()
    {
        if (Amount > 0)
        {
            // One use is taken before the effect runs.
            Amount--;

            PerformAffect();

            SetIndicator();

            AnalyticsMediator.UsedPowerupIndicator();
            // The tag is appended with no separator, giving "Powerup:UsedboosterAirdrop".
            AnalyticsMediator.FireEvent("Powerup:Used" + BoosterNameTag);
        }
        else
        {
            PurchaseMorePopups();
        }
    }

    /// <summary>
    /// What to do when a booster affect is triggered.
    /// </summary>
    protected abstract void PerformAffect();

    protected virtual void PurchaseMorePopups()
    {
        // The icon is loaded by name from Resources and is null if it is missing.
        Sprite img = Resources.Load<Sprite>(IconResource);
        var powerPurchasePopup = new BoosterPurchasePopup(img,
            BoosterNameTag, BoosterDescriptionTag, Products, OnPurchased);

        UserInterface.System.PopupMachine.Spawn(powerPurchasePopup, true);
    }
}
