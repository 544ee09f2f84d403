namespace LANTAVAN.Server.Core.LocalData
{
    /// <summary>
    /// The saved player: name, wallet and game state.
    /// </summary>
    public class User
    {
        #region Properties

        public string Username { get; private set; }

        public Wallet Wallet { get; private set; }

        public GameStateData GameState { get; private set; }

        #endregion

        #region Construction

        /// <summary>
        /// An empty user, ready to be filled from a saved file.
        /// </summary>
        public User()
        {
            Wallet = new Wallet();
            GameState = new GameStateData();
        }

        /// <summary>
        /// A new user of that name.
        /// </summary>
        public User(string username)
            : this()
        {
            Username = username;
        }

        #endregion
    }
}
