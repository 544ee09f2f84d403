using LANTAVAN.Server.Core.LocalData;

/// <summary>
/// A friend, bot or the player, with their profile and shared progress.
/// </summary>
public class SocialPlayer
{
    #region Properties

    public SocialModule.ISocialUser User { get; private set; }

    public SocialData Data { get; private set; }

    #endregion

    #region Construction

    public SocialPlayer(SocialModule.ISocialUser user, SocialData data)
    {
        User = user;
        Data = data;
    }

    #endregion
}
