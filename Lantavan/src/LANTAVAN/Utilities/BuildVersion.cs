namespace LANTAVAN.Utilities
{
    /// <summary>
    /// The data of the current build: its version and the time it was made.
    /// </summary>
    public class BuildVersion
    {
        #region Variables and Properties

        /// <summary>
        /// The current build.
        /// </summary>
        public static BuildVersion Version { get; } = new BuildVersion("1.0.0", "2017-06-01T00:00:00Z");

        /// <summary>
        /// "major.minor.build", readable by System.Version.
        /// </summary>
        public string compact;

        /// <summary>
        /// When the build was made, readable by Convert.ToDateTime.
        /// </summary>
        public string time;

        #endregion

        #region Construction

        public BuildVersion(string compact, string time)
        {
            this.compact = compact;
            this.time = time;
        }

        #endregion

        #region Methods

        /// <summary>
        /// The build-mode suffix shown after the version: "d" for a debug build, nothing for a release.
        /// </summary>
        public string GetMode()
        {
#if DEBUG
            return "d";
#else
            return string.Empty;
#endif
        }

        #endregion
    }
}
