/*
 * Byte-string conversion helpers: UTF-8 when the flag is set, otherwise the platform's default
 * encoding.
 */
using System.Text;

namespace App.Merge
{
    public static class Extenders
    {
        public static string ByteToString(this byte[] bin, bool utf8 = false)
        {
            if (utf8)
                return Encoding.UTF8.GetString(bin);
            else
                return Encoding.Default.GetString(bin);
        }
        /// <summary>
        /// Match the flag used for decoding, or non-ASCII text may not round-trip.
        /// </summary>
        public static byte[] ToBytes(this string input, bool utf8 = false)
        {
            if (utf8)
                return Encoding.UTF8.GetBytes(input);
            else
                return Encoding.Default.GetBytes(input);
        }
    }
}
