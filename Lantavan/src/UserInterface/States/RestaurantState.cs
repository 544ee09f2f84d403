using LANTAVAN.Server;
using UserInterface.System;

namespace UserInterface.States
{
    /// <summary>
    /// The restaurant screen: the player's own restaurant to edit, or a friend's restaurant to visit
    /// (read-only).
    /// </summary>
    public class RestaurantState : UiState
    {
        public RestaurantState()
        {
        }

        /// <summary>
        /// Shows a friend's restaurant.
        /// </summary>
        public RestaurantState(RestaurantBuilding.RestaurantData restaurant, RestaurantVisitControl.FriendVisitInformation visitInfo)
        {
            Restaurant = restaurant;
            VisitInfo = visitInfo;
            IsVisit = true;
        }

        /// <summary>
        /// The restaurant shown; the player's own is loaded when the state begins.
        /// </summary>
        public RestaurantBuilding.RestaurantData Restaurant { get; private set; }

        public RestaurantVisitControl.FriendVisitInformation VisitInfo { get; private set; }

        public bool IsVisit { get; private set; }

        /// <summary>
        /// Opens straight onto the celebrity content.
        /// </summary>
        public bool InstantLoadCelebs;

        protected override string UiToLoad
        {
            get { return IsVisit ? "Ui_RestaurantVisit" : "Ui_Restaurant"; }
        }

        public override void Begin()
        {
            if (Restaurant == null)
            {
                Restaurant = RestaurantStateAssistant.Load();
            }
            RestaurantControl.Restaurant = Restaurant;
            base.Begin();
        }

        public override void End()
        {
            base.End();
            RestaurantControl.Restaurant = null;
        }
    }
}
