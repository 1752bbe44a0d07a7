using System;
using ixnefen.err;

namespace ixnefen.data.charset
{
	/// <summary>
	/// Converts UTF-16 bytes to chars; byte order 1 is big endian (high byte first), else little endian.
	/// A leading byte order mark is honoured when usesMark is set.
	/// </summary>
	public class UnicodeByteToCharConverter
	{
		internal int originalByteOrder;
		internal bool usesMark;
		protected internal bool subMode = true;
		protected internal char[] subChars = new char[]{'?'};

		public UnicodeByteToCharConverter(int i, bool flag)
		{
			originalByteOrder = i;
			usesMark = flag;
		}

		public virtual int convert(sbyte[] abyte0, int i, int j, char[] ac, int k, int l)
		{
			int byteOrder = originalByteOrder;
			int srcPos = i;
			int destPos = k;

			if (usesMark && j - i >= 2)
			{
				int b0 = abyte0[i] & 0xFF;
				int b1 = abyte0[i + 1] & 0xFF;
				if (b0 == 0xFE && b1 == 0xFF)
				{
					byteOrder = 1;
					srcPos += 2;
				}
				else if (b0 == 0xFF && b1 == 0xFE)
				{
					byteOrder = 2;
					srcPos += 2;
				}
			}

			while (srcPos + 1 < j)
			{
				if (destPos >= l)
				{
					throw TbError.newSQLException(TbError.INTERNAL_FAIL_CHARSET_CONVERSION_CONVERSION_OVERFLOW, destPos + " >= " + l);
				}
				int hi = abyte0[srcPos] & 0xFF;
				int lo = abyte0[srcPos + 1] & 0xFF;
				if (byteOrder != 1)
				{
					int t = hi;
					hi = lo;
					lo = t;
				}
				ac[destPos++] = (char)((hi << 8) | lo);
				srcPos += 2;
			}

			if (srcPos < j)
			{
				if (!subMode)
				{
					throw TbError.newSQLException(TbError.INTERNAL_FAIL_CHARSET_CONVERSION_INVALID_INPUT, j - i);
				}
				if (destPos < l)
				{
					ac[destPos++] = subChars[0];
				}
			}

			return destPos - k;
		}
	}
}
