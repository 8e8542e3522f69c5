using System;
using System.Text;

namespace TORRILOR.Util
{
    /// <summary>
    /// Utility for dealing with Base64 encoded data.
    /// </summary>
    public static class Base64Util
    {
        /// <summary>
        /// Encode a string using Base64.
        /// 
        /// This assumes UTF8 encoding on the incoming string path,
        /// so use the byte[] encode function if you aren't using
        /// string data.
        /// </summary>
        /// <param name="str">String data to encode.</param>
        /// <returns>Encoded string data.</returns>
        public static string Encode(string str)
        {
            DebugUtil.AssertNotNull(str);
            // Strings round-trip only through the matching Decode, since both use UTF-8.
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(str));
        }

        /// <summary>
        /// Encode a byte array using Base64.
        /// </summary>
        /// <param name="encbuff">Byte array to encode.</param>
        /// <returns>Encoded string data</returns>
        public static string Encode(byte[] encbuff)
        {
            DebugUtil.AssertNotNull(encbuff);
            return Convert.ToBase64String(encbuff);
        }

        /// <summary>
        /// Decode a string encoded with Base64.
        /// </summary>
        /// <param name="str">Encoded string data.</param>
        /// <returns>Decoded string data.</returns>
        public static string Decode(string str)
        {
            DebugUtil.AssertNotNull(str);
            // Throws FormatException on input that isn't valid Base64; nothing is caught here.
            byte[] decbuff = Convert.FromBase64String(str);
            // Bytes that aren't valid UTF-8 become replacement characters rather than failing.
            return Encoding.UTF8.GetString(decbuff, 0, decbuff.Length);
        }

        /// <summary>
        /// Decode a string encoded with Base64 as a byte stream.
        /// </summary>
        /// <param name="str">Encoded string data.</param>
        /// <returns>Decoded byte array stream.</returns>
        public static byte[] DecodeBytes(string str)
        {
            DebugUtil.AssertNotNull(str);
            return Convert.FromBase64String(str);
        }
    }
}
