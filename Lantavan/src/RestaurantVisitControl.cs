/*
 * LeaderboardPanel fills a friend's restaurant row and collects what the visit screen needs into a
 * FriendVisitInformation value. When the row is tapped, GoToRestaurant closes the leaderboard
 * popup and loads a restaurant state. That state carries the restaurant data built from the
 * friend's stored restaurant, together with the visit info. RestaurantVisitControl then reads both
 * back from the current state in Start to fill the visit overlay. This covers the owner's name,
 * rank badge, avatar, worth, level, celebrity visits and stars.
 */
using UnityEngine;
using UnityEngine.UI;
using System;


public class LeaderboardPanel : MonoBehaviour
{

    public Text userName;
    public Text userWorth;
    public Text placeText;
    public Image userProfileImage;
    private RestaurantVisitControl.FriendVisitInformation friendInfo;
    private LANTAVAN.Server.Core.LocalData.GameState.Restaurant _restaurant;
    private System.Action _closePopup;


    /// <summary>
    /// place is 1-based here, and it defaults to -1 when not given.
    /// </summary>
    public void FillLeaderboardInfo(SocialPlayer player, System.Action closePopup, int place = -1)
    {
        userName.text = player.User.Name;
        // Shows the level derived from the restaurant's value through PatronQueue.GetLevel,
        // inserted into the localized "leaderboardLevel" format.
        userWorth.text = string.Format(LANTAVAN.Localization.LocalizationMediator.Localize("leaderboardLevel"), PatronQueue.GetLevel(player.Data.Restaurant.Value));
        friendInfo.celebVisits = player.Data.Restaurant.CelebritiesVisited == null ? 0 : player.Data.Restaurant.CelebritiesVisited.Count;

        // Only places 4 and up get numbered text; the top three keep the prefab's place text.
        if (place >= 4)
        {
            placeText.text = place + ".";
        }
        friendInfo.position = place;

        //Store info to pass to RestaurantVisitControl class. (Needed b/c a SocialPlayer doesn't implement everything needed for RestaurantVisitControl.)
        _restaurant = player.Data.Restaurant;
        _closePopup = closePopup;

        friendInfo.name = player.User.Name;


        // Guarded against a destroyed row, a failed fetch or a missing texture; on success the
        // avatar and the stored visit image are both updated.
        FriendMediator.RetrieveProfilePicture(player.User, (result, img) =>
        {
            if (this == null || userProfileImage == null || !result.Succeeded || !img)
                return;

            userProfileImage.sprite = SpriteTools.SpriteFromTexture(img);
            friendInfo.image = userProfileImage.sprite;
        });

        // The placeholder until the asynchronous picture callback replaces it.
        friendInfo.image = userProfileImage.sprite;

        // Stars are summed over every entry in the player's star list; an empty list gives 0.
        int totalStars = 0;
        for (int j = 0; j < player.Data.Stars.Count; j++)
        {
            totalStars += player.Data.Stars[j];
        }
        friendInfo.stars = totalStars;
    }

    public void GoToRestaurant()
    {
        // The popup is closed before the state change, using the close action stored when the row
        // was filled.
        if (_closePopup != null)
            _closePopup();

        if (SocialModule.SocialMediator.LoggedInToFb())
            AchievementTriggers.UpdateJustPoppingBy();


        LANTAVAN.Utilities.Reachability.IsReachable(true);
        // Rebuilds displayable restaurant data from the configuration, size and value stored when
        // the row was filled.
        var restaurantData = LANTAVAN.Server.RestaurantStateAssistant.ConstructData(_restaurant.Configuration, _restaurant.Size, _restaurant.Value);

        UserInterface.System.StateMachine.LoadNewState(new UserInterface.States.RestaurantState(restaurantData, friendInfo));
        
        // The analytics suffix records whether the visit happened while logged in to Facebook.
        if(SocialModule.SocialMediator.LoggedInToFb())
            AnalyticsMediator.FireEvent("Restaurant:VisitFriends:" + "Facebook");
        else
            AnalyticsMediator.FireEvent("Restaurant:VisitFriends:" + "Bot");
    }
}

public class RestaurantVisitControl : MonoBehaviour
{
    public Text restaurantValueText,
        restaurantLevelText,
        celebVisitsText,
        starsEarnedText,
        ownerNameText;

    public Image avatarImage,
        rankImage;

    public Sprite[] rankImages;


    /// <summary>
    /// Data passed from a leaderboard row to the visit screen through the restaurant state.
    /// position is the 1-based leaderboard place.
    /// </summary>
    public struct FriendVisitInformation
    {
        public string name;
        public int position;
        public Sprite image;
        public int stars, celebVisits;
    }


    private void Start()
    {
        var state = UserInterface.System.StateMachine.State as UserInterface.States.RestaurantState;

        // Outside a restaurant state there is no visit data, and the overlay is left unfilled.
        if (state == null)
            return;

        var restaurantData = state.Restaurant;
        var info = state.VisitInfo;

        ownerNameText.text = info.name;

        // Places 1 to 3 pick rankImages 0 to 2, and places above 3 hide the badge. A place of 0 or
        // less, such as the default -1, matches no case and leaves the badge showing its current
        // sprite.
        if (info.position > 3)
        {
            rankImage.gameObject.SetActive(false);
        }
        else
        {
        switch (info.position)
            {
                case 1:
                    rankImage.sprite = rankImages[0];
                    break;
                case 2:
                    rankImage.sprite = rankImages[1];
                    break;
                case 3:
                    rankImage.sprite = rankImages[2];
                    break;
            }
        }

        avatarImage.sprite = info.image;
        restaurantValueText.text = restaurantData.worth.ToString();

        // The level is derived from worth in the same way as on the leaderboard row, and that text
        // is passed to RestaurantLineDisplay.
        restaurantLevelText.text = PatronQueue.GetLevel(restaurantData.worth).ToString();
        celebVisitsText.text = info.celebVisits.ToString();

        starsEarnedText.text = info.stars.ToString();

        RestaurantLineDisplay.Instance.ChangeLineDisplayText(restaurantLevelText.text);
    }
}
