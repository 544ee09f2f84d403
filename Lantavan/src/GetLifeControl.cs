/*
 * Runs the lives popup. It shows the life count state, a countdown to the next life or the end of
 * unlimited lives, and premium prices for a refill and for unlimited lives. It also has a toggle
 * for life notifications. BeginPopup sets up the texts, the products and the currency bar
 * override, and ClosePostAnimation undoes that override. Update refreshes the timer about once a
 * second. The tap handlers start store purchases, close the popup when a purchase succeeds, and
 * open the diamond store when the player can't afford it.
 */
using UnityEngine;
using UnityEngine.UI;
using Purchasing;
using LANTAVAN.Localization;

public class GetLifeControl : AnimatedPopupControl
{
    /// <summary>
    /// Seconds that must build up in _ticker before Update refreshes the timer texts again.
    /// </summary>
    private const float _TICK_EVERY = 0.95f;
    private Purchasing.StoreProduct refillProduct;
    private Purchasing.StoreProduct unlimitedProduct;
    [Header("Info Texts")]
    [SerializeField] private Text _titleText;
    [SerializeField] private Text _timerText;
    [SerializeField] private Text _timerHeaderText;
    [SerializeField] private Text _lifeRefillAmount;
    [SerializeField, Header("Price Texts")] private Text _refillPriceText;
    [SerializeField] private Text _unlimitedPriceText;
    [SerializeField, Header("Notification Slider")] private Animator _notificationSliderAnim;
    [Header("Infinite Lives Gauge")]
    [SerializeField] private Image _gauge;
    [SerializeField] private GameObject _gaugeObject;
    [SerializeField, Header("Refill Slide")] private GameObject _refillLivesSlide;
    private float _ticker;
    private bool _isNotificationOn;

    public override void BeginPopup()
    {
        base.BeginPopup();

        // The player counts as having lives with at least one life or an active unlimited period,
        // and this picks both the title key and whether the refill slide shows.
        var hasLives = LifeTracker.Instance.Life > 0 || LifeTracker.Instance.UnlimitedLives();
        _titleText.text = LocalizationMediator.Localize(hasLives ? "getLifeTitle" : "getLifeTitleNone");

        _refillLivesSlide.SetActive(!hasLives);

        // Resetting the ticker and refreshing right away means the timer is correct on the first
        // frame instead of after the first tick.
        _ticker = 0;
        InitSlider();
        UpdateLifeTimer();

        // Puts the currency bar's lives display above this popup and stops it taking taps while
        // the popup is open; ClosePostAnimation reverses both settings, so they must stay paired.
        var curBar = UserInterface.Overlays.CurrencyBar.Instance;
        curBar.OverrideSorting(UserInterface.Overlays.CurrencyBar.DisplayType.Lives, true);
        curBar.OverrideRaycasting(UserInterface.Overlays.CurrencyBar.DisplayType.Lives, false);


        // If an id is not found, the product stays null: its price text keeps its prefab value and
        // the matching Tap handler returns without buying.
        refillProduct = ProductList.GetProduct<StoreProduct>("hb.lives.refill");
        unlimitedProduct = ProductList.GetProduct<StoreProduct>("hb.lives.infinite.6");


        if (refillProduct != null)
        {
            _refillPriceText.text = refillProduct.GetPrice(Purchasing.Currency.Premium);
            
        }
        if (unlimitedProduct != null)
        {
            _unlimitedPriceText.text = unlimitedProduct.GetPrice(Purchasing.Currency.Premium);
        }
        
    }

    public override void ClosePostAnimation()
    {
        base.ClosePostAnimation();
        var curBar = UserInterface.Overlays.CurrencyBar.Instance;
        curBar.OverrideSorting(UserInterface.Overlays.CurrencyBar.DisplayType.Lives, false);
        curBar.OverrideRaycasting(UserInterface.Overlays.CurrencyBar.DisplayType.Lives, true);
    }

    private void InitSlider()
    {
        // The slider starts from the manager's current state, so SetNotificationSlider finds no
        // difference and neither toggles nor fires an analytics event on open.
        SetNotificationSlider(NotificationManager.NotificationsActive());
    }

    private void Update()
    {
        // Accumulates frame time and refreshes only once it reaches _TICK_EVERY, instead of
        // rebuilding localized strings every frame.
        _ticker += Time.deltaTime;
        if (_ticker < _TICK_EVERY) return;
        _ticker = 0;

        UpdateLifeTimer();
    }

    /// <summary>
    /// Reads the remaining TimeSpan from LifeTracker; which countdown that is depends on whether
    /// unlimited lives are active.
    /// </summary>
    private void UpdateLifeTimer()
    {
        var remaining = LifeTracker.Instance.GetRemaining();

        if (LifeTracker.Instance.UnlimitedLives())
        {
            string timeText = "";
            // An hour or more left shows a rounded-up hour count: 2h30m gives remaining.Hours 2,
            // which is shown as 3. Under an hour, it shows mm:ss.
            if (remaining >= System.TimeSpan.FromHours(1))
            {
                var hours = remaining.Hours;
                timeText = string.Format(LocalizationMediator.Localize("getLifeTimeHours"), hours+1);
            }
            else
            {
                timeText = string.Format("{0:00}:{1:00}", remaining.Minutes, remaining.Seconds);
            }

            _timerText.text = timeText;
            _timerHeaderText.text = LocalizationMediator.Localize("getLifeTimeUnlimited");

            // Returning early skips the refill amount, so it keeps whatever text it last had.
            return;
        }

        // With full lives no countdown applies, so a localized "full" text replaces the mm:ss
        // timer.
        _timerText.text = LifeTracker.Instance.IsFullLives()
            ? LocalizationMediator.Localize("getLifeTimeFull")
            : string.Format("{0:00}:{1:00}", remaining.Minutes, remaining.Seconds);

        _timerHeaderText.text = LocalizationMediator.Localize(
            LifeTracker.Instance.UnlimitedLives() ? "getLifeTimeUnlimited" : "getLifeTimeHeader");

        // The refill always restores up to MaxLives, so a MaxLives of 5 is shown as "+5".
        _lifeRefillAmount.text = string.Format("+{0}", LifeTracker.MaxLives);
    }

    private void SetNotificationSlider(bool isOn)
    {
        // The field is updated before the event string is built, so the analytics suffix names the
        // new state.
        _isNotificationOn = isOn;
        _notificationSliderAnim.SetBool("On", isOn);

        // The manager is only toggled, and the analytics event only fired, when the requested
        // state differs from the current one.
        if (NotificationManager.NotificationsActive() != isOn)
        {
            NotificationManager.ToggleNotifications(isOn);
            AnalyticsMediator.FireEvent("Notifications:Life:SetTo" + (_isNotificationOn ? "On" : "Off"));
        }
    }

    public void TapNotification()
    {
        // Each tap flips the state stored in _isNotificationOn, not the manager's state.
        SetNotificationSlider(!_isNotificationOn);
    }

    public void TapRefill()
    {
        if (refillProduct == null)
            return;

        // Success closes the popup. CantAfford opens the diamond store with the product's premium
        // price, so the player can top up. Any other result leaves the popup open and does
        // nothing.
        Store.Purchase(refillProduct, (result, receipt) =>
        {
            if (result == Purchasing.PurchaseResult.Success)
            {
                Close();
                return;
            }
            else if (result == PurchaseResult.CantAfford)
            {
                UserInterface.System.PopupMachine.Spawn(new DiamondStorePopup(refillProduct.Price(Purchasing.Currency.Premium)));
            }
        });
    }

    public void TapUnlimited()
    {
        if (unlimitedProduct == null)
            return;

        Store.Purchase(unlimitedProduct, (result, receipt) =>
        {
            if (result == Purchasing.PurchaseResult.Success)
            {
                Close();
                return;
            }
            else if (result == Purchasing.PurchaseResult.CantAfford)
            {
                UserInterface.System.PopupMachine.Spawn(new DiamondStorePopup(unlimitedProduct.Price(Purchasing.Currency.Premium)));
            }
        });
    }

    public void TapAskFriends()
    {
        // The event suffix records whether the player is logged in to Facebook ("Facebook") or not
        // ("Bot") when asking for lives.
        AnalyticsMediator.FireEvent(
            string.Format("Social:AskForLivesPressed:{0}",
                (SocialModule.SocialMediator.LoggedInToFb() ? "Facebook" : "Bot")));
        UserInterface.System.PopupMachine.Spawn(new SendLifeRequestPopup());
    }
}
