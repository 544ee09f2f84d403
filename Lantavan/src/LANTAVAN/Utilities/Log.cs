namespace LANTAVAN.Utilities
{
    /// <summary>
    /// Decides which of the game's optional log messages are written.
    /// </summary>
    public static class Log
    {
        #region Types

        /// <summary>
        /// The part of the game a message comes from.
        /// </summary>
        public enum Type
        {
            Wallet,
            Server
        }

        /// <summary>
        /// How detailed a message is, from the most important to the most detailed.
        /// </summary>
        public enum Verbosity
        {
            Warning,
            Entry
        }

        #endregion

        #region Variables

        /// <summary>
        /// The most detailed verbosity that is written, for every type.
        /// </summary>
        public static Verbosity Level = Verbosity.Entry;

        #endregion

        #region Methods

        /// <summary>
        /// True when a message of this type and verbosity should be logged.
        /// </summary>
        public static bool Validate(Type type, Verbosity verbosity)
        {
            return verbosity <= Level;
        }

        #endregion
    }
}
