/// <summary>
/// Control of the life request popup: Send asks the friends for lives and closes when the request
/// reports back, whatever the result.
/// </summary>
public class SendLifeRequestControl : AnimatedPopupControl
{
    public void TapSend()
    {
        FriendMediator.RequestLives(result => Close());
    }
}
