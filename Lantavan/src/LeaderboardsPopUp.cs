/*
 * Popup that loads the "Ui_Leaderboards" interface.
 */
using SocialModule;
using LANTAVAN.Server;
using UnityEngine;
using UnityEngine.UI;

public class LeaderboardsPopUp : UserInterface.System.Popup
{
    protected override string UiToLoad
    {
        get { return "Ui_Leaderboards"; }
    }
}
