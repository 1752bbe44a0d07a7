/*
 * Encodes UTF-16 chars, taken from an array or a string, into UTF-8 bytes in a caller's sbyte
 * buffer. convCharArr and convString run the same steps and return the number of bytes written.
 * Each char, or each surrogate pair, is first encoded into a small scratch array, then checked
 * against the destination limit and copied, so an overflow exception leaves only whole characters
 * written.
 */
using System;
using ixnefen.err;

namespace ixnefen.data.charset
{
	public class UTF8CharToByteConverter
	{
		protected internal bool subMode;
		protected internal sbyte[] subBytes = new sbyte[]{(sbyte)'?'};
		/// <summary>
		/// A surrogate pair yields 4 bytes for 2 chars, so 3 bytes per char bounds any output.
		/// </summary>
		public virtual int MaxBytesPerChar
		{
			get
			{
				return 3;
			}
		}
		public UTF8CharToByteConverter()
		{
        }
		public virtual bool canConvert(char c)
		{
			return true;
		}
		/// <summary>
		/// ac[i..j) is the source range and abyte0[k..l) the destination; l is an end position, not
		/// a length.
		/// </summary>
		public virtual int convCharArr(char[] ac, int i, int j, sbyte[] abyte0, int k, int l)
		{
			int k1 = 0;
			int l1 = 0;
			char c = '\0';
			sbyte[] abyte1 = new sbyte[6];
			k1 = i;
			l1 = k;
			if (c != 0)
			{
				c = '\0';
				if (ac[i] >= 56320 && ac[i] <= 57343)
				{
					int l2 = ((c - 55296) * 1024 + (ac[i] - 56320) + 65536);
					abyte0[0] = (sbyte) ((240 | ((l2 >> 18) & 7)));
					abyte0[1] = (sbyte) ((128 | ((l2 >> 12) & 63)));
					abyte0[2] = (sbyte) ((128 | ((l2 >> 6) & 63)));
					abyte0[3] = (sbyte) ((128 | ((l2) & 63)));
					k1++;
					c = '\0';
				}
				else
					throw TbError.newSQLException(TbError.INTERNAL_FAIL_CHARSET_CONVERSION_UNKNOWN_CHAR, (int) ac[i]);
			}
			while (k1 < j)
			{
				char c1 = ac[k1];
				sbyte byte0;
				sbyte byte1;
				// Below U+0080 a char takes one byte and below U+0800 two: 'é' (233) gives 192|3 =
				// 0xC3 and 128|41 = 0xA9, stored as sbyte so 0xC3 reads as -61.
				if (c1 < '\u0080')
				{
					abyte1[0] = (sbyte) ((sbyte) c1);
					byte0 = (sbyte) 1;
					byte1 = (sbyte) 1;
				}
				else if (c1 < '\u0800')
				{
					abyte1[0] = (sbyte) ((192 | ((c1 >> 6) & 31)));
					abyte1[1] = (sbyte) ((128 | ((c1) & 63)));
					byte0 = (sbyte) 1;
					byte1 = (sbyte) 2;
				}
				else if (c1 >= '\ud800' && c1 <= '\udbff')
				{
					// A high surrogate as the last char of the range ends the loop without being
					// written, so the returned count excludes it.
					if (k1 + 1 >= j)
					{
						c = c1;
						break;
					}
					char c2 = ac[k1 + 1];
					// The next char must be a low surrogate, otherwise the error reports that
					// char.
					if (c2 < '\udc00' || c2 > '\udfff')
						throw TbError.newSQLException(TbError.INTERNAL_FAIL_CHARSET_CONVERSION_UNKNOWN_CHAR, (int) c2);
					// Pair to code point: D83D DE00 gives 61*1024 + 512 + 65536 = 128512
					// (U+1F600), written as F0 9F 98 80, and two chars are consumed.
					int i1 = ((c1 - 55296) * 1024 + (c2 - 56320) + 65536);
					abyte1[0] = (sbyte) ((240 | ((i1 >> 18) & 7)));
					abyte1[1] = (sbyte) ((128 | ((i1 >> 12) & 63)));
					abyte1[2] = (sbyte) ((128 | ((i1 >> 6) & 63)));
					abyte1[3] = (sbyte) ((128 | ((i1) & 63)));
					byte1 = (sbyte) 4;
					byte0 = (sbyte) 2;
				}
				else
				{
					// Every other char, including a low surrogate with no high surrogate before
					// it, takes three bytes: U+20AC gives E2 82 AC.
					abyte1[0] = (sbyte) ((224 | ((c1 >> 12) & 15)));
					abyte1[1] = (sbyte) ((128 | ((c1 >> 6) & 63)));
					abyte1[2] = (sbyte) ((128 | ((c1) & 63)));
					byte0 = (sbyte) 1;
					byte1 = (sbyte) 3;
				}
				// The check comes before any copy, so a char that does not fit writes none of its
				// bytes; the message shows position, size and limit.
				if (l1 + byte1 > l)
				{
					throw TbError.newSQLException(TbError.INTERNAL_FAIL_CHARSET_CONVERSION_CONVERSION_OVERFLOW, l1+" + "+byte1+" > "+l);
				}
				for (int j1 = 0; j1 < byte1; j1++)
					abyte0[l1++] = abyte1[j1];
				k1 += byte0;
			}
			// Bytes written, counted from the destination start k.
			return l1 - k;
		}
		/// <summary>
		/// Same steps as convCharArr, reading from a string instead of a char array; the worked
		/// examples there apply unchanged.
		/// </summary>
		public virtual int convString(String ac, int i, int j, sbyte[] abyte0, int k, int l)
		{
			int k1 = 0;
			int l1 = 0;
			char c = '\0';
			sbyte[] abyte1 = new sbyte[6];
			k1 = i;
			l1 = k;
			if (c != 0)
			{
				c = '\0';
				if (ac[i] >= 56320 && ac[i] <= 57343)
				{
					int l2 = ((c - 55296) * 1024 + (ac[i] - 56320) + 65536);
					abyte0[0] = (sbyte) ((240 | ((l2 >> 18) & 7)));
					abyte0[1] = (sbyte) ((128 | ((l2 >> 12) & 63)));
					abyte0[2] = (sbyte) ((128 | ((l2 >> 6) & 63)));
					abyte0[3] = (sbyte) ((128 | ((l2) & 63)));
					k1++;
					c = '\0';
				}
				else
					throw TbError.newSQLException(TbError.INTERNAL_FAIL_CHARSET_CONVERSION_UNKNOWN_CHAR, (int) ac[i]);
			}
			while (k1 < j)
			{
				char c1 = ac[k1];
				sbyte byte0;
				sbyte byte1;
				if (c1 < '\u0080')
				{
					abyte1[0] = (sbyte) c1;
					byte0 = (sbyte) 1;
					byte1 = (sbyte) 1;
				}
				else if (c1 < '\u0800')
				{
					abyte1[0] = (sbyte) ((192 | ((c1 >> 6) & 31)));
					abyte1[1] = (sbyte) ((128 | ((c1) & 63)));
					byte0 = (sbyte) 1;
					byte1 = (sbyte) 2;
				}
				else if (c1 >= '\ud800' && c1 <= '\udbff')
				{
					if (k1 + 1 >= j)
					{
						c = c1;
						break;
					}
					char c2 = ac[k1 + 1];
					if (c2 < '\udc00' || c2 > '\udfff')
						throw TbError.newSQLException(TbError.INTERNAL_FAIL_CHARSET_CONVERSION_UNKNOWN_CHAR, (int) c2);
					int i1 = ((c1 - 55296) * 1024 + (c2 - 56320) + 65536);
					abyte1[0] = (sbyte) ((240 | ((i1 >> 18) & 7)));
					abyte1[1] = (sbyte) ((128 | ((i1 >> 12) & 63)));
					abyte1[2] = (sbyte) ((128 | ((i1 >> 6) & 63)));
					abyte1[3] = (sbyte) ((128 | ((i1) & 63)));
					byte1 = (sbyte) 4;
					byte0 = (sbyte) 2;
				}
				else
				{
					abyte1[0] = (sbyte) ((224 | ((c1 >> 12) & 15)));
					abyte1[1] = (sbyte) ((128 | ((c1 >> 6) & 63)));
					abyte1[2] = (sbyte) ((128 | ((c1) & 63)));
					byte0 = (sbyte) 1;
					byte1 = (sbyte) 3;
				}
				if (l1 + byte1 > l)
				{
					throw TbError.newSQLException(TbError.INTERNAL_FAIL_CHARSET_CONVERSION_CONVERSION_OVERFLOW, l1+" + "+byte1+" > "+l);
				}
				for (int j1 = 0; j1 < byte1; j1++)
					abyte0[l1++] = abyte1[j1];
				k1 += byte0;
			}
			return l1 - k;
		}
	}
}
