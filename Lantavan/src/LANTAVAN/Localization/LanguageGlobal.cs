using System;
using System.Collections.Generic;
using I2.Loc;

namespace LANTAVAN.Localization
{
    /// <summary>
    /// The game's language: the languages of the text table, the one in use, and the event that tells
    /// texts to localize again.
    /// </summary>
    public static class LanguageGlobal
    {
        #region Properties

        /// <summary>
        /// Fires after the game language changed.
        /// </summary>
        public static event Action LanguageUpdatedEvent;

        /// <summary>
        /// The languages the text table holds.
        /// </summary>
        public static IList<string> Languages
        {
            get { return LocalizationManager.GetAllLanguages(); }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Switches the game to the language and lets every text localize again.
        /// </summary>
        public static void SetLanguage(string language)
        {
            LocalizationManager.CurrentLanguage = language;
            if (LanguageUpdatedEvent != null)
            {
                LanguageUpdatedEvent();
            }
        }

        #endregion
    }
}
