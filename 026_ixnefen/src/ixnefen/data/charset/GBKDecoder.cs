/*
 * Decodes GBK-encoded signed-byte buffers into characters and strings. Character-array decoding
 * goes through a GBKByteToCharConverter created once per instance. String decoding instead copies
 * the requested slice and passes it to the runtime's GBK Encoding.
 */
using System;
using System.IO;
using System.Text;
using ixnefen.err;

namespace ixnefen.data.charset
{
    public class GBKDecoder : CharsetDecoder
    {
        private readonly GBKByteToCharConverter conv;

        public GBKDecoder()
        {
            conv = new GBKByteToCharConverter();
        }

        public virtual int bytesToChars(
            sbyte[] srcBytes, int srcStart, int srcLen,
            char[] destChars, int destStart, int destLen)
        {
            // The converter takes end positions rather than lengths, so each start is added to its
            // length; srcStart 4 with srcLen 10 gives end 14.
            return conv.convert(
                srcBytes, srcStart, (srcStart + srcLen),
                destChars, destStart, (destStart + destLen));
        }

        public virtual string bytesToString(sbyte[] srcBytes, int srcStart, int srcLen)
        {
            try
            {
                // Copies only the requested slice into a fresh array, so the GBK Encoding decodes
                // exactly srcLen bytes starting at srcStart.
                byte[] buf = new byte[srcLen];
                Buffer.BlockCopy(SupportClass.ToByteArray(srcBytes), srcStart, buf, 0, srcLen);
                return Encoding.GetEncoding("GBK").GetString(buf);
            }
            catch (IOException)
            {
                // An IOException during decoding is reported as a charset-conversion SQL exception
                // built by TbError.
                throw TbError.newSQLException(TbError.INTERNAL_FAIL_CHARSET_CONVERSION);
            }
        }

        public virtual string bytesToString(sbyte[] srcBytes)
        {
            return bytesToString(srcBytes, 0, srcBytes.Length);
        }

        public virtual int fixedBytesToChars(
            sbyte[] srcBytes, int srcStart, int srcLen,
            char[] destChars, int destStart, int destLen)
        {
            return 0;
        }

        public virtual string fixedBytesToString(sbyte[] srcBytes, int srcStart, int srcLen)
        {
            return null;
        }

        public virtual string fixedBytesToString(sbyte[] srcBytes)
        {
            return null;
        }
    }
}
