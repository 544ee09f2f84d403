/*
 * Fills the friends leaderboard popup with restaurant rows. Start populates the list, turns off
 * landscape rotation for as long as the popup is open, and shows the Facebook button only while
 * the player is logged out. PopulateLeaderboard fetches the top restaurants asynchronously and
 * builds one row per friend. It may append an invite row. After a Facebook login through
 * FacebookConnect, LoginCallback clears the list and fetches it again. Close puts back the
 * rotation setting saved in Start.
 */
using SocialModule;
using UnityEngine;
using UnityEngine.UI;

public class LeaderboardsControl : AnimatedPopupControl
{
    public LeaderboardPanel[] panels;
    public Transform scrollListParent;
    public GameObject facebookButton;
    public GameObject invitePanel;
    public GameObject loadingSpinner;

    private bool _shouldAllowRot = true;

    private void Start()
    {
        PopulateLeaderboard();
        // The previous setting is saved before it is overridden, so Close can restore it rather
        // than forcing landscape on.
        _shouldAllowRot = ScreenRotation.AllowLandscape;
        ScreenRotation.AllowLandscape = false;
        facebookButton.SetActive(!SocialMediator.LoggedInToFb());
    }

        

    public void PopulateLeaderboard()
    {
        loadingSpinner.SetActive(true);
        FriendMediator.RetrieveTopRestaurants((result, friends) =>
        {
            // The callback can arrive after the popup is destroyed; Unity's overloaded null check
            // catches destroyed objects, and the method bails out before touching them.
            if (this == null || gameObject == null || loadingSpinner == null)
                return;

            loadingSpinner.SetActive(false);

            if (!result.Succeeded || friends == null)
                return;

            for (int i = 0; i < friends.Count; i++)
            {
                
                // Templates are chosen by row index and clamped to the last template. With 3
                // templates, rows 0 and 1 use their own and rows 2 onward all use panels[2].
                LeaderboardPanel template = panels[Mathf.Min(i, panels.Length-1)];
                LeaderboardPanel currPanel = Instantiate(template);

                currPanel.transform.SetParent(scrollListParent, false);
                if (i <= 2)
                {
                    // Places passed to rows are 1-based: row index 0 is place 1.
                    currPanel.FillLeaderboardInfo(friends[i], Close, i + 1);
                }
                else
                {
                    currPanel.FillLeaderboardInfo(friends[i], Close, i + 1);
                }
            }

            // add the invite panel if the list is small enough
            if (friends.Count <= 10 
                && SocialMediator.LoggedInToFb()
                && LANTAVAN.Server.ConfigAssistant.UseFacebookInvite
            )
            {
                var invGo = Instantiate(invitePanel);
                invGo.transform.SetParent(scrollListParent, false);
            }
        });
    }

    public override void Close()
    {
        // Restores the rotation permission that Start saved.
        base.Close();

        ScreenRotation.AllowLandscape = _shouldAllowRot;
    }

    public void LoginCallback(Result result)
    {
        // if success update facebook button display and re-populate list
        facebookButton.SetActive(!SocialMediator.LoggedInToFb());
        if (!result.Succeeded)
            return;

        // Iterates backwards over the children and destroys each one, clearing old rows before the
        // list is fetched again.
        for (int i = scrollListParent.childCount - 1; i >= 0; --i)
            Destroy(scrollListParent.GetChild(i).gameObject);

        PopulateLeaderboard();
    }

    public void FacebookConnect()
    {
        // don't allow multiple logins
        if (SocialMediator.LoggedInToFb())
            return;

        // Without reachability no connecting popup opens, but the click event below is still
        // fired.
        if (LANTAVAN.Utilities.Reachability.IsReachable(true))
            UserInterface.System.PopupMachine.Spawn(
                ConnectingPopup.Connect(LoginCallback));
        AnalyticsMediator.FireEvent("Social:ClickedLogin:Leaderboard");
    }
}
