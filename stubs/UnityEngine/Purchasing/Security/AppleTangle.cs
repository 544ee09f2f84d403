// Stand-in for UnityEngine.Purchasing.Security.AppleTangle: the app's Apple root certificate data (none here).
namespace UnityEngine.Purchasing.Security
{
    /// <summary>
    /// The Apple root certificate; this build has none.
    /// </summary>
    public class AppleTangle
    {
        /// <summary>
        /// An empty array: no data.
        /// </summary>
        public static byte[] Data()
        {
            return new byte[0];
        }
    }
}
