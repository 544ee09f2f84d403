using System.Text;

namespace LANTAVAN.Utilities
{
    /// <summary>
    /// The game's own reversible encoding of its local files (the AnalyticStorage file): every byte is
    /// mixed with a repeating key and its position, so the file is not plain text. Obfuscate and
    /// DeObfuscate are exact inverses.
    /// </summary>
    public static class Obfuscator
    {
        #region Variables

        private static readonly byte[] _KEY = Encoding.ASCII.GetBytes("LANTAVAN");

        #endregion

        #region Methods

        public static byte[] Obfuscate(byte[] data)
        {
            return Mix(data);
        }

        public static byte[] DeObfuscate(byte[] data)
        {
            return Mix(data);
        }

        /// <summary>
        /// XOR with the key and the position; applying it twice gives the input back.
        /// </summary>
        private static byte[] Mix(byte[] data)
        {
            byte[] result = new byte[data.Length];
            for (int i = 0; i < data.Length; i++)
            {
                result[i] = (byte)(data[i] ^ _KEY[i % _KEY.Length] ^ (i & 0xFF));
            }
            return result;
        }

        #endregion
    }
}
