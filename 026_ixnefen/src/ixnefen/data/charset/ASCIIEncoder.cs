/*
 * Encodes chars and strings to ASCII through one ASCIICharToByteConverter and caches its
 * MaxBytesPerChar. Because each char maps to one byte, the boundary queries treat every offset as
 * both a leading and an ending byte.
 */
namespace ixnefen.data.charset
{

	public class ASCIIEncoder : CharsetEncoder
	{
		private ASCIICharToByteConverter conv;
		private int maxBytesPerChar;


		public virtual int MaxBytesPerChar
		{
			get
			{
				return maxBytesPerChar;
			}
		}

		public ASCIIEncoder() : base()
		{
			conv = new ASCIICharToByteConverter();
			maxBytesPerChar = conv.MaxBytesPerChar;
		}

		public virtual int charsToBytes(char[] srcChars, int srcStart, int srcLen, sbyte[] destBytes, int destStart, int destLen)
		{
			return conv.convCharArr(srcChars, srcStart, srcStart + srcLen, destBytes, destStart, destStart + destLen);
		}

		public virtual int charsToFixedBytes(char[] srcChars, int srcStart, int srcLen, sbyte[] destBytes, int destStart, int destLen)
		{
			return 0;
		}

		public virtual int getEndingBytePos(sbyte[] byteArr, int offset)
		{
			return offset;
		}

		public virtual int getLeadingBytePos(sbyte[] byteArr, int offset)
		{
			return offset;
		}

		public virtual bool isEndingByte(sbyte[] byteArr, int offset)
		{
			return true;
		}

		public virtual bool isLeadingByte(sbyte[] byteArr, int offset)
		{
			return true;
		}

		public virtual sbyte[] stringToBytes(string src)
		{
			// The buffer is sized at length times MaxBytesPerChar, and only the len bytes that
			// convString wrote are copied out; len can be smaller, since a surrogate pair yields
			// one substitution byte.
			sbyte[] buf = new sbyte[src.Length * MaxBytesPerChar];
			int len = conv.convString(src, 0, src.Length, buf, 0, buf.Length);
			sbyte[] retVal = new sbyte[len];
			System.Array.Copy(buf, 0, retVal, 0, len);
			return retVal;
		}

		public virtual int stringToBytes(sbyte[] buf, int offset, string val)
		{
			// The destination end is buf.Length, so the output may fill the rest of buf after
			// offset, and it throws if that space runs out.
			return conv.convString(val, 0, val.Length, buf, offset, buf.Length);
		}
	}
}
