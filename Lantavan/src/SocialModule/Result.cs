namespace SocialModule
{
    /// <summary>
    /// The outcome of a social or network call: whether it succeeded, and why not when it did not.
    /// </summary>
    public class Result
    {
        #region Variables

        public readonly bool Succeeded;

        /// <summary>
        /// Why the call failed; null when it succeeded.
        /// </summary>
        public readonly string error;

        #endregion

        #region Construction

        public Result(bool succeeded, string error)
        {
            Succeeded = succeeded;
            this.error = error;
        }

        #endregion
    }
}
