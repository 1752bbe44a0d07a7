/*
 * Packs integers into signed byte buffers and reads them back, big-endian by default and
 * little-endian in the methods ending in R, plus hex rendering, bit tests and four-byte padding
 * arithmetic. The writers return the byte count they wrote so callers can advance an offset.
 */
using System;
using System.Text;

namespace ixnefen.util
{
    public class TbCommon
    {
        /// <summary>
        /// Reads len bytes big-endian: masking with 255 turns each sign-extended sbyte into 0..255,
        /// so bytes {0x01, 0xFF} with len 2 give 0x01FF = 511.
        /// </summary>
        public static int bytes2Int(SByte[] bytes, int offset, int len)
        {
            int ret = 0;
            for (int i = 0; i < len; i++)
            {
                ////C#에서는 signed byte이므로 부호비트를 지워야함
                ret = ret | ((255 & bytes[offset + i]) << 8 * (len - 1 - i));
            }
            return ret;
        }

        /// <summary>
        /// Same as bytes2Int except the first byte is least significant, so {0x01, 0xFF} give
        /// 0xFF01.
        /// </summary>
        public static int bytes2IntR(SByte[] bytes, int offset, int len)
        {
            int ret = 0;
            for (int i = 0; i < len; i++)
            {
                ////C#에서는 signed byte이므로 부호비트를 지워야함
                ret = ret | ((255 & bytes[offset + i]) << 8 * (i));
            }
            return ret;
        }

        /// <summary>
        /// Casts to long before shifting so that bytes beyond the fourth are not lost to a 32-bit
        /// shift.
        /// </summary>
        public static long bytes2Long(SByte[] bytes, int offset, int len)
        {
            long ret = 0;
            for (int i = 0; i < len; i++)
            {
                ////C#에서는 signed byte이므로 부호비트를 지워야함
                ret = ret | ((long)(255 & bytes[offset + i]) << 8 * (len - 1 - i));
            }
            return ret;
        }

        public static long bytes2LongR(SByte[] bytes, int offset, int len)
        {
            long ret = 0;
            for (int i = 0; i < len; i++)
            {
                ////C#에서는 signed byte이므로 부호비트를 지워야함
                ret = ret | ((long)(255 & bytes[offset + i]) << 8 * i);
            }
            return ret;
        }

        /// <summary>
        /// Renders two uppercase hex digits per byte, high nibble first, so byte 0x3C becomes "3C".
        /// </summary>
        public static String bytes2String(SByte[] bytes, int offset, int len)
        {
            StringBuilder sb = new StringBuilder(len * 2);
            for (int i = 0; i < len; i++)
            {
                sb.Append((char)raw2Hex((sbyte)((bytes[offset + i] & 0xF0) >> 4)));
                sb.Append((char)raw2Hex((sbyte)(bytes[offset + i] & 0x0F)));
            }
            return sb.ToString();
        }

        /// <summary>
        /// Tests a bit counted from the least significant end: position 3 in bitmap 8 is true.
        /// </summary>
        public static bool getBitmapAt(int position, int bitmap)
        {
            int mask = 1;
            mask <<= position;

            return ((bitmap & mask) != 0);
        }

        public static String getEmptyString(String str, String defaultStr)
        {
            if (str == null)
            {
                return defaultStr;
            }
            return str;
        }

        /// <summary>
        /// A length already on a four-byte boundary yields 4, not 0: length 5 gives 3, length 8
        /// gives 4.
        /// </summary>
        public static int getPadLength(int byteLength)
        {
            int padLength = (4 - (byteLength % 4)) % 4;

            if (padLength == 0)
            {
                return 4;
            }
            else
            {
                return padLength;
            }
        }



        /// <summary>
        /// Writes the low len bytes of num big-endian; int2Bytes(258, buf, 0, 2) stores 0x01, 0x02.
        /// </summary>
        public static int int2Bytes(int num, SByte[] bytes, int offset, int len)
        {
            for (int i = 0; i < len; i++)
            {
                bytes[offset + len - 1 - i] = (sbyte)((0x000000FF) & (num >> 8 * i));
            }
            return len;
        }

        /// <summary>
        /// Little-endian counterpart: the least significant byte goes to offset.
        /// </summary>
        public static int int2BytesR(int num, SByte[] bytes, int offset, int len)
        {
            for (int i = 0; i < len; i++)
            {
                bytes[offset + i] = (sbyte)((0x000000FF) & (num >> 8 * i));
            }
            return len;
        }

        public static int long2Bytes(long num, SByte[] bytes, int offset, int len)
        {
            for (int i = 0; i < len; i++)
            {
                bytes[offset + len - 1 - i] = (sbyte)((0x00000000000000FF) & (num >> 8 * i));
            }
            return len;
        }

        public static int long2BytesR(long num, SByte[] bytes, int offset, int len)
        {
            for (int i = 0; i < len; i++)
            {
                bytes[offset + i] = (sbyte)((0x00000000000000FF) & (num >> 8 * i));
            }
            return len;
        }

        /// <summary>
        /// Keeps only the low nibble, then maps 0..9 to '0'..'9' and 10..15 to 'A'..'F'.
        /// </summary>
        private static SByte raw2Hex(SByte byte0)
        {
            byte0 &= (SByte)0xf;
            return (sbyte)(byte0 >= 0xa ? byte0 - 0xa + 65 : byte0 + 0x30);
        }

        /// <summary>
        /// Zeroes padLen bytes from startOffset; a zero or negative padLen writes nothing.
        /// </summary>
        public static void writePadding(sbyte[] buf, int startOffset, int padLen)
        {
            if (padLen != 0)
            {
                for (int i = 0; i < padLen; i++)
                {
                    buf[startOffset + i] = 0;
                }
            }
        }
        private TbCommon()
        {

        }
    }
}
