namespace SocialModule
{
    /// <summary>
    /// A social-network user as a network wrapper or the friend list hands it out.
    /// </summary>
    public class SocialUser : ISocialUser
    {
        #region Properties

        public string Id { get; private set; }

        public string Name { get; private set; }

        public string Link { get; private set; }

        #endregion

        #region Construction

        public SocialUser(string id, string name, string link)
        {
            Id = id;
            Name = name;
            Link = link;
        }

        #endregion
    }
}
