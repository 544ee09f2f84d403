using System;

namespace LANTAVAN.Utilities
{
    /// <summary>
    /// The platform the game runs on, as named in the asset bundle folders and bundle records.
    /// </summary>
    public static class Platform
    {
        #region Variables

        private const string _CURRENT = "Standalone";

        #endregion

        #region Methods

        /// <summary>
        /// The current platform's name ("Standalone" for the desktop player); with withOs the operating
        /// system is added ("Standalone-Unix").
        /// </summary>
        public static string GetCurrent(bool withOs)
        {
            return withOs ? _CURRENT + "-" + Environment.OSVersion.Platform : _CURRENT;
        }

        /// <summary>
        /// The payload of a "platform:payload" entry (e.g. the minimum build of "Standalone:1.2"), or the
        /// fallback when the entry has none.
        /// </summary>
        public static string GetPayload(string platformEntry, string fallback)
        {
            int separator = platformEntry.IndexOf(':');
            return separator < 0 || separator == platformEntry.Length - 1 ? fallback : platformEntry.Substring(separator + 1);
        }

        #endregion
    }
}
