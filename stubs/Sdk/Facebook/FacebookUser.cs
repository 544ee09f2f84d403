// Stand-in for the Facebook SDK's user record: a Facebook account as the social graph describes it.
namespace Facebook
{
    /// <summary>
    /// A Facebook account: its id, name and profile page.
    /// </summary>
    public class FacebookUser
    {
        /// <summary>
        /// The account's id.
        /// </summary>
        public string Id { get; private set; }

        /// <summary>
        /// The name shown to friends.
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// The profile page.
        /// </summary>
        public string Link { get; private set; }

        public FacebookUser(string id, string name, string link)
        {
            Id = id;
            Name = name;
            Link = link;
        }
    }
}
