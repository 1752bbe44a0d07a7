/*
 * Decodes signed bytes into chars. A non-negative byte becomes the char of the same value, and a
 * negative byte starts a pair looked up through index1 and index2. convert drives the loop and
 * returns the count written; getUnicode checks the trail against start..end.
 */
using System;

namespace ixnefen.data.charset
{
	public class ByteToCharDoubleByte
	{

		protected internal short[] index1;
		protected internal string[] index2;
		protected internal int start;
		protected internal int end;
		protected internal const char REPLACE_CHAR = '\uFFFD';

		public virtual short[] Index1
		{
			get
			{
				return index1;
			}
		}

		public virtual string[] Index2
		{
			get
			{
				return index2;
			}
		}

		protected internal bool subMode = true;
		protected internal char[] subChars = new char[]{(char)'?'};

		public virtual int convert(sbyte[] abyte0, int i, int j, char[] ac, int k, int l)
		{
			int spaceCount = 0;
			int m;
			sbyte @byte = 0;
			for (m = k, spaceCount = i; spaceCount < j;)
			{
				int inc;
				int ia;
				if (@byte == 0)
				{
					ia = abyte0[spaceCount];
					inc = 1;
				}
				else
				{
					ia = @byte;
					@byte = 0;
					inc = 0;
				}
				char c;
				if ((c = convSingleByte(ia)) == 0xFFFD)
				{
					// A lead byte with no following byte in range is left unconverted and is not
					// counted.
					if (spaceCount + inc >= j)
					{
						@byte = (sbyte)ia;
						spaceCount += inc;
						break;
					}
					ia &= 0xFF;
					int iw = abyte0[spaceCount + inc] & 0xFF;
					inc++;
					c = getUnicode(ia, iw);
				}
				if (c == 0xFFFD)
				{
					if (subMode)
					{

						c = subChars[0];
					}
					else
					{
						c = subChars[0];
					}
				}
				if (m >= l)
				{
					break;
				}
				ac[m++] = c;
				spaceCount += inc;
			}

			int result = m-k;
			return result;
		}

		protected internal virtual char convSingleByte(int i)
		{
			return i >= 0 ? (char)i : '\uFFFD';
		}

		protected internal virtual char getUnicode(int i, int j)
		{
			if (i < 0 || i > index1.Length || j < start || j > end)
			{
				return '\uFFFD';
			}
			try
			{
				// index1[lead] packs the index2 string number in its high bits and a row in its
				// low four bits. For example, with start 0x40, end 0xFE, entry 0x23 and trail
				// 0x41, it reads index2[2][3*191+1].
				int k = (index1[i] & 0xf) * (end - start + 1) + (j - start);
				return index2[index1[i] >> 4][k];
			}
			catch (System.IndexOutOfRangeException e)
			{
				throw ixnefen.err.TbError.newSQLException(ixnefen.err.TbError.INTERNAL_FAIL_CHARSET_CONVERSION_INVALID_INPUT, e.Message);
			}
		}
	}
}
