using UnityEngine;

namespace LANTAVAN.Localization
{
    /// <summary>
    /// Shows the text of its key: set when enabled (after the subclass's Awake) and again whenever the
    /// language changes. Subclasses put the text on their control.
    /// </summary>
    public abstract class Localize : MonoBehaviour
    {
        #region Variables

        [SerializeField]
        private string _key;

        #endregion

        #region Unity

        private void OnEnable()
        {
            LanguageGlobal.LanguageUpdatedEvent += UpdateText;
            UpdateText();
        }

        private void OnDisable()
        {
            LanguageGlobal.LanguageUpdatedEvent -= UpdateText;
        }

        #endregion

        #region Methods

        protected abstract void SetText(string text);

        private void UpdateText()
        {
            SetText(LocalizationMediator.Localize(_key));
        }

        #endregion
    }
}
