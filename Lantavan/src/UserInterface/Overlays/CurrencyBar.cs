using UnityEngine;
using UnityEngine.UI;
using UserInterface.Global;
using UserInterface.System;

namespace UserInterface.Overlays
{
    /// <summary>
    /// The top currency overlay: coins, diamonds and lives. It lives in the persistent overlay.
    /// </summary>
    public class CurrencyBar : MonoBehaviour
    {
        public enum DisplayType
        {
            Coins,
            Lives
        }

        #region Inspector

        [SerializeField]
        private Text _livesText;

        [SerializeField]
        private PremiumCurrencyDisplay _premium;

        #endregion

        /// <summary>
        /// Per display: drawn above popups and tips.
        /// </summary>
        private readonly bool[] _sortingOverride = new bool[2];

        /// <summary>
        /// Per display: taps are ignored.
        /// </summary>
        private readonly bool[] _raycastOff = new bool[2];

        public static CurrencyBar Instance { get; private set; }

        private void Awake()
        {
            Instance = this;
        }

        private void Update()
        {
            _livesText.text = LifeTracker.Instance.UnlimitedLives() ? "\u221e" : LifeTracker.Instance.Life.ToString();
        }

        /// <summary>
        /// Shows the bar; instant skips its slide-in.
        /// </summary>
        public void Show(bool instant = false)
        {
            gameObject.SetActive(true);
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }

        /// <summary>
        /// With on, that display is drawn above popups and tips; false restores the normal order.
        /// </summary>
        public void OverrideSorting(DisplayType type, bool on)
        {
            _sortingOverride[(int)type] = on;
        }

        /// <summary>
        /// With false, that display ignores taps.
        /// </summary>
        public void OverrideRaycasting(DisplayType type, bool on)
        {
            _raycastOff[(int)type] = !on;
        }

        #region Inspector Methods

        /// <summary>
        /// The lives display: opens the get-life popup.
        /// </summary>
        public void TapLives()
        {
            if (_raycastOff[(int)DisplayType.Lives])
            {
                return;
            }
            PopupMachine.Spawn(new GetLifePopup(), true);
        }

        /// <summary>
        /// The diamond display: opens the diamond store.
        /// </summary>
        public void TapDiamonds()
        {
            _premium.OpenCurrency();
        }

        #endregion
    }
}
