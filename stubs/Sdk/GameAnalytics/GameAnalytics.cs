// Stand-in for GameAnalyticsSDK.GameAnalytics: the analytics SDK; each call is written as one line "GA <call> <args>".
using System;
using System.Globalization;

namespace GameAnalyticsSDK
{
    /// <summary>
    /// Sends analytics events. The SDK's work is sending each call; here each call becomes one line on standard
    /// output: <c>GA &lt;call&gt; &lt;args&gt;</c>, the arguments separated by " | ".
    /// </summary>
    public static class GameAnalytics
    {
        #region User

        /// <summary>
        /// Sets the first custom dimension (the player kind).
        /// </summary>
        public static void SetCustomDimension01(string customDimension)
        {
            Send("SetCustomDimension01", customDimension);
        }

        /// <summary>
        /// Sets the second custom dimension (the purchase group).
        /// </summary>
        public static void SetCustomDimension02(string customDimension)
        {
            Send("SetCustomDimension02", customDimension);
        }

        /// <summary>
        /// Sets the third custom dimension (the restaurant level group).
        /// </summary>
        public static void SetCustomDimension03(string customDimension)
        {
            Send("SetCustomDimension03", customDimension);
        }

        /// <summary>
        /// Sets the player's birth year.
        /// </summary>
        public static void SetBirthYear(int birthYear)
        {
            Send("SetBirthYear", birthYear);
        }

        /// <summary>
        /// Sets the player's gender.
        /// </summary>
        public static void SetGender(GAGender gender)
        {
            Send("SetGender", gender);
        }

        /// <summary>
        /// Sets the player's own id.
        /// </summary>
        public static void SetCustomId(string userId)
        {
            Send("SetCustomId", userId);
        }

        #endregion

        #region Events

        /// <summary>
        /// Sends a design event.
        /// </summary>
        public static void NewDesignEvent(string eventName)
        {
            Send("NewDesignEvent", eventName);
        }

        /// <summary>
        /// Sends a design event.
        /// </summary>
        public static void NewDesignEvent(string eventName, float eventValue)
        {
            Send("NewDesignEvent", eventName, eventValue);
        }

        /// <summary>
        /// Sends a progression event.
        /// </summary>
        public static void NewProgressionEvent(GAProgressionStatus progressionStatus, string progression01, string progression02)
        {
            Send("NewProgressionEvent", progressionStatus, progression01, progression02);
        }

        /// <summary>
        /// Sends a progression event.
        /// </summary>
        public static void NewProgressionEvent(GAProgressionStatus progressionStatus, string progression01, string progression02, int score)
        {
            Send("NewProgressionEvent", progressionStatus, progression01, progression02, score);
        }

        /// <summary>
        /// Sends a Google Play purchase.
        /// </summary>
        public static void NewBusinessEventGooglePlay(string currency, int amount, string itemType, string itemId, string cartType, string receipt, string signature)
        {
            Send("NewBusinessEventGooglePlay", currency, amount, itemType, itemId, cartType, receipt, signature);
        }

        /// <summary>
        /// Sends a resource gain or spend.
        /// </summary>
        public static void NewResourceEvent(GAResourceFlowType flowType, string currency, float amount, string itemType, string itemId)
        {
            Send("NewResourceEvent", flowType, currency, amount, itemType, itemId);
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Writes the line for one call.
        /// </summary>
        private static void Send(string call, params object[] args)
        {
            string[] parts = new string[args.Length];
            for (int i = 0; i < args.Length; i++)
            {
                parts[i] = Convert.ToString(args[i], CultureInfo.InvariantCulture);
            }
            Console.WriteLine("GA " + call + " " + string.Join(" | ", parts));
        }

        #endregion
    }
}
