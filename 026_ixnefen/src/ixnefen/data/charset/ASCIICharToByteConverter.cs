/*
 * Encodes UTF-16 chars into single ASCII bytes. Chars up to 0x7F become their own byte value.
 * Other chars, and whole surrogate pairs, become the substitution bytes while subMode is set, and
 * otherwise raise an SQL exception from TbError. A lone low surrogate, or a high surrogate not
 * followed by a low one, is rejected as invalid input; convCharArr and convString take the same
 * steps for an array and a string.
 */
namespace ixnefen.data.charset
{
	using TbError = ixnefen.err.TbError;
    using DriverConstants = ixnefen.DriverConstants;

    public class ASCIICharToByteConverter
	{
		protected internal bool subMode = true;

		/// <summary>
		/// Bytes written in place of a char that has no ASCII form; their length sets how many
		/// bytes such a char takes in the output.
		/// </summary>
		protected internal sbyte[] subBytes = new sbyte[]{(sbyte)'?'};

		public virtual int MaxBytesPerChar
		{
			get
			{
				return 1;
			}
		}

		public ASCIICharToByteConverter() : base()
		{
		}

		public virtual bool canConvert(char c)
		{
			// The mask 0xff80 keeps every bit above bit 6, so this is true only for 0x0000–0x007F;
			// for example 'A' (0x41) passes and 'é' (0xE9) does not.
			return (c & 0xff80) == 0 ? true : false;
		}

		/// <summary>
		/// from the specified "ac" and "l"ength, 
		/// converts and writes to "abyte0" starting from "k"
		/// </summary>
		public virtual int convCharArr(char[] ac, int i, int j, sbyte[] abyte0, int k, int l)
		{
			// The source range is [i, j) and the destination range is [k, l); the return value is
			// the number of bytes written.
			int srcPos = 0;
			int destPos = 0;
			sbyte[] singleByte = new sbyte[1];
			srcPos = i;
			destPos = k;
			while (srcPos < j)
			{
				sbyte[] outBytes = singleByte;
				char c = ac[srcPos];
				int outLen = 1;
				sbyte step = (sbyte)1;
				if (c >= '\uD800' && c <= '\uDBFF')
				{
					if (srcPos + 1 == j)
					{
						// A high surrogate that is the last char in range ends the loop unwritten,
						// so the returned count leaves it out.
						break;
					}
					c = ac[srcPos + 1];
					if (c >= '\uDC00' && c <= '\uDFFF')
					{
						if (subMode)
						{
							outBytes = subBytes;
							outLen = subBytes.Length;
							// The pair uses up two chars but emits one substitution, so U+1F600
							// given as two chars yields a single '?'.
							step = (sbyte)2;
						}
						else
						{
							throw TbError.newSQLException(TbError.INTERNAL_FAIL_CHARSET_CONVERSION_UNKNOWN_CHAR, (int)c);
						}
					}
					else
					{
						throw TbError.newSQLException(TbError.INTERNAL_FAIL_CHARSET_CONVERSION_INVALID_INPUT, (int)c);
					}
				}
				else if (c >= '\uDC00' && c <= '\uDFFF')
				{
					throw TbError.newSQLException(TbError.INTERNAL_FAIL_CHARSET_CONVERSION, "Invalid input");
				}
				else if (c <= '\u007f')
				{
					outBytes[0] = (sbyte) c;
				}
				else if (subMode)
				{
					outBytes = subBytes;
					outLen = subBytes.Length;
				}
				else
				{
					throw TbError.newSQLException(TbError.INTERNAL_FAIL_CHARSET_CONVERSION_UNKNOWN_CHAR, (int)c);
				}
				// Checked before any byte of this char is written, so on overflow the bytes from
				// earlier chars are already in abyte0 when the exception is thrown.
				if (destPos + outLen > l)
				{
					throw TbError.newSQLException(TbError.INTERNAL_FAIL_CHARSET_CONVERSION_CONVERSION_OVERFLOW, destPos + " + " + outLen + " > " + l);
				}
				for (int n = 0; n < outLen; n++)
				{
					abyte0[destPos++] = outBytes[n];
				}
				srcPos += step;
			}
			return destPos - k;
		}

		/// <summary>
		/// from the string "ac" and "l"ength, 
		/// converts to "abyte0" byte-array
		/// </summary>
		public virtual int convString(string ac, int i, int j, sbyte[] abyte0, int k, int l)
		{
			int srcPos = 0;
			int destPos = 0;
			sbyte[] singleByte = new sbyte[1];

			srcPos = i;
			destPos = k;
			while (srcPos < j)
			{
				sbyte[] outBytes = singleByte;
				char c = ac[srcPos];
				int outLen = 1;
				sbyte step = (sbyte)1;
				if (c >= '\uD800' && c <= '\uDBFF')
				{
					if (srcPos + 1 == j)
					{
						break;
					}
					c = ac[srcPos + 1];
					if (c >= '\uDC00' && c <= '\uDFFF')
					{
						if (subMode)
						{
							outBytes = subBytes;
							outLen = subBytes.Length;
							step = (sbyte)2;
						}
						else
						{
							throw TbError.newSQLException(TbError.INTERNAL_FAIL_CHARSET_CONVERSION_UNKNOWN_CHAR, (int)c);
						}
					}
					else
					{
						throw TbError.newSQLException(TbError.INTERNAL_FAIL_CHARSET_CONVERSION_INVALID_INPUT, (int)c);
					}
				}
				else if (c >= '\uDC00' && c <= '\uDFFF')
				{
					throw TbError.newSQLException(TbError.INTERNAL_FAIL_CHARSET_CONVERSION_INVALID_INPUT, (int)c);
				}
				else if (c <= '\u007f')
				{
					outBytes[0] = (sbyte) c;
				}
				else if (subMode)
				{
					outBytes = subBytes;
					outLen = subBytes.Length;
				}
				else
				{
					throw TbError.newSQLException(TbError.INTERNAL_FAIL_CHARSET_CONVERSION_UNKNOWN_CHAR, (int)c);
				}

				if (destPos + outLen > l)
				{
					throw TbError.newSQLException(TbError.INTERNAL_FAIL_CHARSET_CONVERSION_CONVERSION_OVERFLOW, destPos + " + " + outLen + " > " + l);
				}

				for (int n = 0; n < outLen; n++)
				{
					abyte0[destPos++] = outBytes[n];
				}

				srcPos += step;
			}

			return destPos - k;
		}
	}
}
