// Stand-in for UnityEngine.Purchasing.Security.Obfuscator: the decoder of the stores' hidden keys; decodes nothing.
namespace UnityEngine.Purchasing.Security
{
    /// <summary>
    /// Reverses the hiding of store keys. The stand-in decodes nothing.
    /// </summary>
    public static class Obfuscator
    {
        /// <summary>
        /// An empty array: nothing is decoded.
        /// </summary>
        public static byte[] DeObfuscate(byte[] data, int[] order, int key)
        {
            return new byte[0];
        }
    }
}
