/*
 * Converts chars and strings to signed bytes in plain and fixed forms, exposes MaxBytesPerChar,
 * and queries leading and ending byte positions; one stringToBytes allocates its result, the other
 * fills a caller buffer.
 */
using Brisania.DataAccess.Client;

namespace ixnefen.data.charset {
    public interface CharsetEncoder {
        int MaxBytesPerChar { get; }
        int charsToBytes(char[] srcChars, int srcStart, int srcLen, sbyte[] destBytes, int destStart, int destLen);
        int charsToFixedBytes(char[] srcChars, int srcStart, int srcLen, sbyte[] destBytes, int destStart, int destLen);
        int getEndingBytePos(sbyte[] byteArr, int offset);
        int getLeadingBytePos(sbyte[] srcBytes, int offset);
        bool isEndingByte(sbyte[] byteArr, int offset);
        bool isLeadingByte(sbyte[] byteArr, int offset);
        sbyte[] stringToBytes(string string_Renamed);
        int stringToBytes(sbyte[] buffer, int offset, string val);
    }
}
