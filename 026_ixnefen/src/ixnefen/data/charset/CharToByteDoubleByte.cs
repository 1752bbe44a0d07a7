using System;
using ixnefen.err;

namespace ixnefen.data.charset
{
	/// <summary>
	/// Converts chars to a charset of one or two bytes per char through the tables
	/// index1/index2 (see CodePageTable.buildCharToByte).
	/// </summary>
	public class CharToByteDoubleByte
	{
		protected internal short[] index1;
		protected internal string[] index2;
		protected internal int maxBytesPerChar = 2;

		protected internal bool subMode = true;
		protected internal sbyte[] subBytes = new sbyte[]{(sbyte)'?'};

		public virtual int MaxBytesPerChar
		{
			get
			{
				return maxBytesPerChar;
			}
		}

		public CharToByteDoubleByte()
		{
		}

		protected internal CharToByteDoubleByte(int codePage)
		{
			CodePageTable.buildCharToByte(codePage, out index1, out index2, out maxBytesPerChar);
		}

		/// <summary>
		/// code of the char c, -1 when the charset has none
		/// </summary>
		protected internal virtual int getNative(char c)
		{
			if (c == 0)
			{
				return 0;
			}
			int hi = c >> 8;
			int code = index2[index1[hi] >> 4][((index1[hi] & 0xF) << 8) | (c & 0xFF)];
			return code == 0 ? -1 : code;
		}

		public virtual int convCharArr(char[] ac, int i, int j, sbyte[] abyte0, int k, int l)
		{
			int destPos = k;
			for (int srcPos = i; srcPos < j; srcPos++)
			{
				destPos = putChar(ac[srcPos], abyte0, destPos, l);
			}
			return destPos - k;
		}

		public virtual int convString(string ac, int i, int j, sbyte[] abyte0, int k, int l)
		{
			int destPos = k;
			for (int srcPos = i; srcPos < j; srcPos++)
			{
				destPos = putChar(ac[srcPos], abyte0, destPos, l);
			}
			return destPos - k;
		}

		private int putChar(char c, sbyte[] dest, int destPos, int destEnd)
		{
			int code = getNative(c);

			if (code < 0)
			{
				if (!subMode)
				{
					throw TbError.newSQLException(TbError.INTERNAL_FAIL_CHARSET_CONVERSION_UNKNOWN_CHAR, (int)c);
				}
				code = subBytes[0];
			}

			int outLen = code > 0xFF ? 2 : 1;
			if (destPos + outLen > destEnd)
			{
				throw TbError.newSQLException(TbError.INTERNAL_FAIL_CHARSET_CONVERSION_CONVERSION_OVERFLOW, destPos + " + " + outLen + " > " + destEnd);
			}

			if (outLen == 2)
			{
				dest[destPos++] = (sbyte)(code >> 8);
			}
			dest[destPos++] = (sbyte)(code & 0xFF);
			return destPos;
		}
	}
}
