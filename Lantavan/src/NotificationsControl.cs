/// <summary>
/// Control of the notifications popup: the player turns the notifications on or leaves them as they are.
/// </summary>
public class NotificationsControl : AnimatedPopupControl
{
    public void TapEnable()
    {
        NotificationManager.ToggleNotifications(true);
        Close();
    }

    public void TapLater()
    {
        Close();
    }
}
