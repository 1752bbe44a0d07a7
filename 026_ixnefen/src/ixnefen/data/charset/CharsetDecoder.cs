/*
 * Converts signed byte arrays into chars or strings, each in a plain and a fixed form; the
 * whole-array string overloads omit start and length.
 */
using Brisania.DataAccess.Client;

namespace ixnefen.data.charset {
    public interface CharsetDecoder {

        int bytesToChars(sbyte[] srcBytes, int srcStart, int srcLen, char[] destChars, int destStart, int destLen);
        string bytesToString(sbyte[] srcBytes, int srcStart, int srcLen);
        string bytesToString(sbyte[] srcBytes);
        int fixedBytesToChars(sbyte[] srcBytes, int srcStart, int srcLen, char[] destChars, int destStart, int destLen);
        string fixedBytesToString(sbyte[] srcBytes, int srcStart, int srcLen);
        string fixedBytesToString(sbyte[] srcBytes);
    }
}
