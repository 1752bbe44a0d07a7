/*
 * Decodes MS949 bytes into chars through one MS949ByteToCharConverter built in the constructor.
 * The length-based methods turn (start, length) arguments into the (start, end) bounds the
 * converter takes. The fixed-width path reads exactly two bytes per character: a zero first byte
 * marks a single-byte character held in the second byte, and any other pair goes to the converter.
 */
#pragma warning disable
namespace ixnefen.data.charset
{
	public class MS949Decoder : CharsetDecoder
	{
		private MS949ByteToCharConverter conv = null;

		public MS949Decoder()
		{
			conv = new MS949ByteToCharConverter();
		}

		public virtual int bytesToChars(sbyte[] srcBytes, int srcStart, int srcLen, char[] destChars, int destStart, int destLen)
		{
			return conv.convert(srcBytes, srcStart, srcStart + srcLen, destChars, destStart, destStart + destLen);
		}

		public virtual string bytesToString(sbyte[] srcBytes, int srcStart, int srcLen)
		{
			// Allows one char slot per source byte; only the first cnvLen chars, as counted by the
			// converter, become the string.
			int destLen = srcLen;
			char[] destMbuf = new char[destLen];

			int cnvLen = bytesToChars(srcBytes, srcStart, srcLen, destMbuf, 0, destLen);

			return new string(destMbuf, 0, cnvLen);
		}

		public virtual string bytesToString(sbyte[] srcBytes)
		{
			return bytesToString(srcBytes, 0, srcBytes.Length);

		}

		public virtual int fixedBytesToChars(sbyte[] srcBytes, int srcStart, int srcLen, char[] destChars, int destStart, int destLen)
		{
			int curCharPos = destStart;
			// Each character takes two bytes, so srcLen must be even for every byte pair read here
			// to stay inside the given range.
			for (int curBytePos = srcStart; curBytePos < srcStart + srcLen; curBytePos += 2)
			{
				if (srcBytes[curBytePos] == 0)
				{
					// A negative sbyte holds a byte value from 128 to 255; adding 256 restores it,
					// so -61 becomes char 195.
					if (srcBytes[curBytePos + 1] < 0)
					{
						destChars[curCharPos++] = (char)(srcBytes[curBytePos + 1] + 256);
					}
					else
					{
						destChars[curCharPos++] = (char) srcBytes[curBytePos + 1];
					}
				}
				else
				{
					// The returned count of chars written moves the output position forward.
					curCharPos += conv.convert(srcBytes, curBytePos, curBytePos + 2, destChars, curCharPos, curCharPos + 2);
				}
			}
			return (curCharPos - destStart);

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
