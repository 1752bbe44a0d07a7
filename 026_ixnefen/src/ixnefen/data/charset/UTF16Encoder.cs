/*
 * Encodes chars and strings through one UTF16CharToByteConverter and answers byte-position
 * questions by treating the stream as 2-byte units. stringToBytes sizes a scratch array from
 * MaxBytesPerChar, which is cached from the converter at construction, then trims it to the
 * written length; charsToFixedBytes always throws.
 */
using System;
using ixnefen.err;

namespace ixnefen.data.charset
{
    public class UTF16Encoder : CharsetEncoder
    {
        private UTF16CharToByteConverter conv;
        private int maxBytesPerChar;
        public virtual int MaxBytesPerChar
        {
            get
            {
                return this.maxBytesPerChar;
            }
        }
        public UTF16Encoder()
        {
            this.conv = new UTF16CharToByteConverter();
            this.maxBytesPerChar = this.conv.MaxBytesPerChar;
        }
        public virtual int charsToBytes(char[] srcChars, int srcStart, int srcLen, sbyte[] destBytes, int destStart, int destLen)
        {
            // Lengths become exclusive end positions, as the converter expects.
            return this.conv.convCharArr(srcChars, srcStart, srcStart + srcLen, destBytes, destStart, destStart + destLen);
        }
        public virtual int charsToFixedBytes(char[] srcChars, int srcStart, int srcLen, sbyte[] destBytes, int destStart, int destLen)
        {
            throw TbError.newSQLException(TbError.INTERNAL_FAIL_CHARSET_CONVERSION);
        }
        public virtual int getEndingBytePos(sbyte[] byteArr, int offset)
        {
            // Offsets pair up into units, and an odd offset is the second byte of its unit: offset
            // 4 gives 5 and offset 5 gives 5. The array is not read.
            if (offset % 2 != 0)
                return offset;
            return offset + 1;
        }
        public virtual int getLeadingBytePos(sbyte[] byteArr, int offset)
        {
            // An even offset is the unit's first byte: offset 5 gives 4 and offset 4 gives 4.
            if (offset % 2 != 0)
                return offset - 1;
            return offset;
        }
        public virtual bool isEndingByte(sbyte[] byteArr, int offset)
        {
            if (offset % 2 != 0)
                return true;
            return false;
        }
        public virtual bool isLeadingByte(sbyte[] byteArr, int offset)
        {
            if (offset % 2 != 0)
                return false;
            return true;
        }
        public virtual sbyte[] stringToBytes(String src)
        {
            sbyte[] abyte0 = new sbyte[src.Length * MaxBytesPerChar];
            // The scratch array is an upper bound; i is the count actually written, and only that
            // many bytes are copied into the exact-size result.
            int i = this.conv.convString(src, 0, src.Length, abyte0, 0, abyte0.Length);
            sbyte[] abyte1 = new sbyte[i];
            Array.Copy(abyte0, 0, abyte1, 0, i);
            return abyte1;
        }
        public virtual int stringToBytes(sbyte[] buf, int offset, String src)
        {
            // Writes from offset up to the end of buf and returns the byte count, so the space
            // left past offset is the only limit.
            return this.conv.convString(src, 0, src.Length, buf, offset, buf.Length);
        }
    }
}
