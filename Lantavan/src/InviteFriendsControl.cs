/*
 * Popup whose Invite action starts a friend invite and closes the popup when the invite callback
 * returns, whatever the result.
 */
using UnityEngine;

public class InviteFriendsControl : AnimatedPopupControl {
    public void Invite()
    {
        FriendMediator.InviteFriends(result => Close());
    }
}
