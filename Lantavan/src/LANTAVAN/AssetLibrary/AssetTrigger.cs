using UnityEngine;
using LANTAVAN.Server;
using LANTAVAN.Server.Core.LocalData;

namespace LANTAVAN.AssetLibrary
{
    /// <summary>
    /// Decides whether a bundle that has not been downloaded is needed now. A bundle holds the assets of
    /// the product it is named after, so it is needed once the player owns that product or has it in
    /// the restaurant.
    /// </summary>
    public static class AssetTrigger
    {
        #region Types

        /// <summary>
        /// Why a bundle is needed.
        /// </summary>
        public enum TriggerCondition
        {
            Required
        }

        #endregion

        #region Methods

        /// <summary>
        /// True when the bundle is needed now. With anomaly set the bundle is missing from the catalogue
        /// although it is needed, which is logged.
        /// </summary>
        public static bool IsBundleRequired(AssetMetaData meta, bool anomaly)
        {
            string triggerId = string.Empty;
            TriggerCondition condition = TriggerCondition.Required;
            return IsBundleRequired(meta, anomaly, ref triggerId, ref condition);
        }

        /// <summary>
        /// As above; when the bundle is needed, triggerId names what needs it and condition says why.
        /// </summary>
        public static bool IsBundleRequired(AssetMetaData meta, bool anomaly, ref string triggerId, ref TriggerCondition condition)
        {
            bool required = WalletAssistant.DurablePurchases.Contains(meta.Name)
                            || UserAssistant.User.GameState.RestaurantData.Configuration.Contains(meta.Name);
            if (!required)
            {
                return false;
            }

            triggerId = meta.Name;
            condition = TriggerCondition.Required;
            if (anomaly)
            {
                Debug.LogWarning("AssetTrigger - " + meta.Name + " is in use but missing from the asset catalogue");
            }
            return true;
        }

        #endregion
    }
}
