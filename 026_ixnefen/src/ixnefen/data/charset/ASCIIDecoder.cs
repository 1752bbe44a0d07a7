/*
 * Decodes US-ASCII by delegating to an ASCIIByteToCharConverter created in the constructor,
 * turning start-and-length arguments into the exclusive end indices it expects.
 */
namespace ixnefen.data.charset
{
	using TbError = ixnefen.err.TbError;

	/// <summary>
	/// US-ASCII 
	/// </summary>
	public class ASCIIDecoder : CharsetDecoder
	{
		private ASCIIByteToCharConverter conv;

		public ASCIIDecoder() : base()
		{
			conv = new ASCIIByteToCharConverter();
		}

		public virtual int bytesToChars(sbyte[] srcBytes, int srcStart, int srcLen, char[] destChars, int destStart, int destLen)
		{
			// For example, srcStart 4 and srcLen 10 become the end index 14.
			return conv.convert(srcBytes, srcStart, srcStart + srcLen, destChars, destStart, destStart + destLen);
		}

		public virtual string bytesToString(sbyte[] srcBytes, int srcStart, int srcLen)
		{
			try
			{
				// Decodes the range through the EUC-KR encoding of System.Text.Encoding instead of
				// through conv.
				return System.Text.Encoding.GetEncoding("EUC-KR").GetString(SupportClass.ToByteArray(srcBytes, srcStart, srcLen));
			}
			catch (System.IO.IOException)
			{
				throw TbError.newSQLException(TbError.INTERNAL_FAIL_CHARSET_CONVERSION);
			}
		}

		public virtual string bytesToString(sbyte[] srcBytes)
		{
			return bytesToString(srcBytes, 0, srcBytes.Length);
		}

		public virtual int fixedBytesToChars(sbyte[] srcBytes, int srcStart, int srcLen, char[] destChars, int destStart, int destLen)
		{
			int j = destStart;
			// Reads two bytes per char. A zero first byte means the second byte is the char
			// itself, with negative values raised by 256 into 128–255, so -23 becomes 0xE9.
			// Otherwise both bytes go through conv, which can add up to two chars.
			for (int i = srcStart; i < srcStart + srcLen; i += 2)
			{
				if (srcBytes[i] == 0)
				{
					if (srcBytes[i + 1] < 0)
					{
						destChars[j++] = (char)(srcBytes[i + 1] + 256);
					}
					else
					{
						destChars[j++] = (char) srcBytes[i + 1];
					}
				}
				else
				{
					j += conv.convert(srcBytes, i, i + 2, destChars, j, j + 2);
				}
			}
			return j - destStart;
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
