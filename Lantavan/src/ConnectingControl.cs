using SocialModule;

/// <summary>
/// Control of the connecting popup: runs the login or logout when it opens, then closes and calls back.
/// </summary>
public class ConnectingControl : AnimatedPopupControl
{
    public override void BeginPopup()
    {
        base.BeginPopup();

        ConnectingPopup popup = GetPopup<ConnectingPopup>();
        if (popup.IsConnect)
        {
            SocialMediator.Login(result => Finish(popup, result));
        }
        else
        {
            SocialMediator.Logout(result => Finish(popup, result));
        }
    }

    private void Finish(ConnectingPopup popup, Result result)
    {
        Close();
        if (popup.Callback != null)
        {
            popup.Callback(result);
        }
    }

    /// <summary>
    /// Back does not cancel a login in progress.
    /// </summary>
    public override void Escape()
    {
    }
}
