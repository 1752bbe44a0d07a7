/*
 * Encodes strings to UTF-8 through UTF8CharToByteConverter and finds character boundaries in
 * encoded bytes. getLeadingBytePos steps back over continuation bytes (10xxxxxx) to the start of a
 * character. getEndingBytePos and isEndingByte then read that lead byte to find where the
 * character ends. Fixed-width conversion always throws.
 */
using System;
using ixnefen.err;

namespace ixnefen.data.charset
{
    public class UTF8Encoder : CharsetEncoder
    {
        private UTF8CharToByteConverter conv;
        private int maxBytesPerChar;
        public virtual int MaxBytesPerChar
        {
            get
            {
                return this.maxBytesPerChar;
            }
        }
        public UTF8Encoder()
        {
            this.conv = new UTF8CharToByteConverter();
            this.maxBytesPerChar = this.conv.MaxBytesPerChar;
        }
        public virtual int charsToBytes(char[] srcChars, int srcStart, int srcLen, sbyte[] destBytes, int destStart, int destLen)
        {
            return this.conv.convCharArr(srcChars, srcStart, srcStart + srcLen, destBytes, destStart, destStart + destLen);
        }
        public virtual int charsToFixedBytes(char[] srcChars, int srcStart, int srcLen, sbyte[] destBytes, int destStart, int destLen)
        {
            throw TbError.newSQLException(TbError.INTERNAL_FAIL_CHARSET_CONVERSION);
        }
        public virtual int getEndingBytePos(sbyte[] byteArr, int offset)
        {
            // A non-negative signed byte is ASCII, so it is both its own start and its own end.
            if (byteArr[offset] >= 0)
                return offset;
            int i = this.getLeadingBytePos(byteArr, offset);
            // These are signed comparisons: 0xF0 and above is -16..-1, a four-byte lead, and
            // 0xE0..0xEF is a three-byte lead. For example, in E2 82 AC, offset 0 or 2 ends at 2.
            if (byteArr[i] >= unchecked((sbyte)240))
                return i + 3;
            if (byteArr[i] >= unchecked((sbyte)224))
                return i + 2;
            return i + 1;
        }
        public virtual int getLeadingBytePos(sbyte[] byteArr, int offset)
        {
            int i;
            for (i = offset; ((int)byteArr[i] & 128) != 0 && ((int)byteArr[i] & 64) == 0; i--)
            {
            }
            return i;
        }
        public virtual bool isEndingByte(sbyte[] byteArr, int offset)
        {
            if (byteArr[offset] >= 0)
                return true;
            int i = this.getLeadingBytePos(byteArr, offset);
            if (byteArr[i] >= unchecked((sbyte)240))
                return offset == i + 3;
            if (byteArr[i] >= unchecked((sbyte)224))
                return offset == i + 2;
            return offset == i + 1;
        }
        public virtual bool isLeadingByte(sbyte[] byteArr, int offset)
        {
            sbyte byte0 = byteArr[offset];
            return (byte0 & 128) == 0 || (byte0 & 64) != 0;
        }
        public virtual sbyte[] stringToBytes(String src)
        {
            // The buffer is sized for the worst case of MaxBytesPerChar bytes per char, then
            // trimmed to the bytes actually written.
            sbyte[] abyte0 = new sbyte[src.Length * MaxBytesPerChar];
            int i = this.conv.convString(src, 0, src.Length, abyte0, 0, abyte0.Length);
            sbyte[] abyte1 = new sbyte[i];
            Array.Copy(abyte0, 0, abyte1, 0, i);
            return abyte1;
        }
        public virtual int stringToBytes(sbyte[] buf, int offset, String src)
        {
            // Writes from offset up to the end of buf and returns the byte count.
            return this.conv.convString(src, 0, src.Length, buf, offset, buf.Length);
        }
    }
}
