/*
 * Converts between strings and bytes with Encoding.Default, so text survives a round trip only if
 * that encoding can represent it.
 */
using System.Security.Cryptography;
using System.Text;
using System.Web;

namespace FenlaVan.Common.Manager
{
    public static class Big2ImageManager
    {
        public static byte[] GetByteFromString(string text)
        {
            return Encoding.Default.GetBytes(text);
        }

        public static string GetStringFromByte(byte[] buff)
        {
            return Encoding.Default.GetString(buff);
        }
    }
}
