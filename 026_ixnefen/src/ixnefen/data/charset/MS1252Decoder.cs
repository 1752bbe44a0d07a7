/*
 * Decodes bytes into chars and strings through one MS1252ByteToCharConverter, which the
 * constructor creates. bytesToString allocates one char per source byte and trims the result to
 * the count the converter reports, while fixedBytesToChars reads its input in two-byte units.
 */
namespace ixnefen.data.charset
{
	public class MS1252Decoder : CharsetDecoder
	{
		private MS1252ByteToCharConverter conv;

		public MS1252Decoder()
		{
			conv = new MS1252ByteToCharConverter();
		}

		public virtual int bytesToChars(sbyte[] srcBytes, int srcStart, int srcLen, char[] destChars, int destStart, int destLen)
		{
			return conv.convert(srcBytes, srcStart, srcStart + srcLen, destChars, destStart, destStart + destLen);
		}

		public virtual string bytesToString(sbyte[] srcBytes, int srcStart, int srcLen)
		{
			int destLen = srcLen;
			char[] destChars = new char[destLen];

			int charCount = bytesToChars(srcBytes, srcStart, srcLen, destChars, 0, destLen);
			return new string(destChars, 0, charCount);
		}

		public virtual string bytesToString(sbyte[] srcBytes)
		{
			return bytesToString(srcBytes, 0, srcBytes.Length);
		}

		public virtual int fixedBytesToChars(sbyte[] srcBytes, int srcStart, int srcLen, char[] destChars, int destStart, int destLen)
		{
			int charIndex = destStart;
			// The loop steps two bytes at a time. A zero first byte means the second byte is the
			// code unit itself, read as unsigned: 0x00 0xE9 arrives as sbyte -23, and adding 256
			// gives 233, 'é'. Any other pair goes to the converter, whose count advances
			// charIndex.
			for (int i = srcStart; i < srcStart + srcLen; i += 2)
			{
				if (srcBytes[i] == 0x00)
				{
					if (srcBytes[i + 1] < 0)
					{
						destChars[charIndex++] = (char)(srcBytes[i + 1] + 256);
					}
					else
					{
						destChars[charIndex++] = (char)(srcBytes[i + 1]);
					}
				}
				else
				{
					charIndex += conv.convert(srcBytes, i, i + 2, destChars, charIndex, charIndex + 2);
				}
			}
			return charIndex - destStart;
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
