namespace SocialModule
{
    /// <summary>
    /// A social-network user: the player or one of their friends.
    /// </summary>
    public interface ISocialUser
    {
        string Id { get; }

        string Name { get; }

        /// <summary>
        /// The user's profile page.
        /// </summary>
        string Link { get; }
    }
}
