/*
 * Holds a fixed byte array, an index table and an integer key, and passes all three to a static
 * helper whose result Data returns.
 */
using System;

namespace UnityEngine.Purchasing.Security {
    public class GooglePlayTangle {
        public GooglePlayTangle() {
        }

        private static byte[] data = System.Convert.FromBase64String("UExBQ0VIT0xERVI=");
        private static int[] order = new int[] { 4,4,11,10,11,11,13,8,13,12,11,12,13,13,14 };
        private static int key = 16;

        public static byte[] Data() {
        	// Data stores no result of its own, so every call runs the helper again on the same
        	// three static fields.
        	return Obfuscator.DeObfuscate(data, order, key);
        }
    }
}
