using System.Text;
using ixnefen.util;

namespace ixnefen.data
{
	/// <summary>
	/// A ROWID as the server sends it: segment (4 bytes), file (2), block (4) and row (2) numbers
	/// in the server's byte order; as a string each number is written in base 64 digits
	/// (A-Z a-z 0-9 + /): 6 for the segment, 3 for the file, 6 for the block and 3 for the row.
	/// </summary>
	public class TbRowId
	{
		private const string DIGITS = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789+/";

		public static string getString(int serverEndian, sbyte[] bytes, int offset)
		{
			bool big = serverEndian == DriverConstants.SERVER_BIG_ENDIAN;

			long segment = readNumber(big, bytes, offset, 4);
			long file = readNumber(big, bytes, offset + 4, 2);
			long block = readNumber(big, bytes, offset + 6, 4);
			long row = readNumber(big, bytes, offset + 10, 2);

			StringBuilder sb = new StringBuilder(18);
			appendDigits(sb, segment, 6);
			appendDigits(sb, file, 3);
			appendDigits(sb, block, 6);
			appendDigits(sb, row, 3);
			return sb.ToString();
		}

		private static long readNumber(bool bigEndian, sbyte[] bytes, int offset, int len)
		{
			return bigEndian ? TbCommon.bytes2Long(bytes, offset, len) : TbCommon.bytes2LongR(bytes, offset, len);
		}

		private static void appendDigits(StringBuilder sb, long value, int count)
		{
			char[] digits = new char[count];
			for (int i = count - 1; i >= 0; i--)
			{
				digits[i] = DIGITS[(int)(value & 0x3F)];
				value >>= 6;
			}
			sb.Append(digits);
		}

		private TbRowId()
		{
		}
	}
}
