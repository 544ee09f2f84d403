/*
 * Starts a friend invite and reports its outcome to analytics from the callback.
 */
using UnityEngine;

public class InviteFriendsPanel : MonoBehaviour {

	public InviteFriendsPanel() {
	}
	
	public void InviteFriends() {
        FriendMediator.InviteFriends(result => {
            if (result.Succeeded) {
                AnalyticsMediator.FireSocialInvite("Ranks");
            }

            // Logged for both outcomes, unlike the success-only call above.
            AnalyticsMediator.FireEvent("Social:Invite:Ranks-" + (result.Succeeded ? "Succeeded" : "Failed"));
        });
	}
}
