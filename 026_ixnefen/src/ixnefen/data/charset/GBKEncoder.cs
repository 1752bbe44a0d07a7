/*
 * Encodes characters and strings into GBK signed bytes through a GBKCharToByteConverter, and
 * locates character boundaries inside encoded buffers. The boundary checks treat a non-negative
 * byte as a complete single-byte character. The negative bytes that follow such a byte are paired
 * up as lead and trail bytes.
 */
using System;
using ixnefen.err;

namespace ixnefen.data.charset
{
    public class GBKEncoder : CharsetEncoder
    {
        private readonly GBKCharToByteConverter conv;

        private readonly int maxBytesPerChar;
        public virtual int MaxBytesPerChar
        {
            get
            {
                return maxBytesPerChar;
            }
        }

        public GBKEncoder()
        {
            conv = new GBKCharToByteConverter();
            // Cached here so that stringToBytes can size its worst-case output buffer.
            maxBytesPerChar = conv.MaxBytesPerChar;
        }

        public virtual int charsToBytes(
            char[] srcChars, int srcStart, int srcLen,
            sbyte[] destBytes, int destStart, int destLen)
        {
            return conv.convCharArr(
                srcChars, srcStart, (srcStart + srcLen),
                destBytes, destStart, (destStart + destLen));
        }

        public virtual int charsToFixedBytes(
            char[] srcChars, int srcStart, int srcLen,
            sbyte[] destBytes, int destStart, int destLen)
        {
            return 0;
        }

        public virtual int getEndingBytePos(sbyte[] byteArr, int offset)
        {
            // When the byte at offset does not end a character, it is taken as a lead byte whose
            // trail sits right after it.
            if (isEndingByte(byteArr, offset))
            {
                return offset;
            }
            else
            {
                return offset + 1;
            }
        }

        public virtual int getLeadingBytePos(sbyte[] byteArr, int offset)
        {
            if (isLeadingByte(byteArr, offset))
            {
                return offset;
            }
            else
            {
                return offset - 1;
            }
        }

        public virtual bool isEndingByte(sbyte[] byteArr, int offset)
        {
            if (byteArr[offset] >= 0)
            {
                return true;
            }
            else
            {
                // A negative byte ends a character exactly when it is not a lead byte.
                return !isLeadingByte(byteArr, offset);
            }
        }

        public virtual bool isLeadingByte(sbyte[] byteArr, int offset)
        {
            // Scans backwards to the nearest non-negative byte, then counts the negative bytes
            // after it, where odd distances are lead bytes. For {0x41, -127, -127}, offset 1 gives
            // distance 1 (leading) and offset 2 gives distance 2 (trailing). If no non-negative
            // byte exists, the scan ends at -1.
            int i;
            for (i = offset; i >= 0; i--)
            {
                if (byteArr[i] >= 0)
                {
                    break;
                }
            }
            return i == offset || (offset - i) % 2 == 1;
        }

        public virtual sbyte[] stringToBytes(string src)
        {
            // The buffer is sized for the worst case, then trimmed to the length the converter
            // reports.
            sbyte[] buf = new sbyte[src.Length * MaxBytesPerChar];
            int dstLen = conv.convString(src, 0, src.Length, buf, 0, buf.Length);
            sbyte[] dstByteArr = new sbyte[dstLen];
            Array.Copy(buf, 0, dstByteArr, 0, dstLen);
            return dstByteArr;
        }

        public virtual int stringToBytes(sbyte[] buf, int offset, string src)
        {
            // Passes buf.Length as the end position, so the output may fill the buffer from offset
            // up to its end.
            return conv.convString(src, 0, src.Length, buf, offset, buf.Length);
        }
    }
}
