/*
 * Converts strings and char arrays into bytes through one KOI8RCharToByteConverter, which the
 * constructor creates and every method shares. The boundary checks treat every byte position as
 * both the start and the end of a character.
 */
using System;

namespace ixnefen.data.charset
{
	public class KOI8REncoder : CharsetEncoder
	{
		private KOI8RCharToByteConverter conv;

		private int maxBytesPerChar;

		public KOI8REncoder()
		{
			conv = new KOI8RCharToByteConverter();
			maxBytesPerChar = conv.MaxBytesPerChar;
		}

		public virtual int charsToBytes(char[] srcChars, int srcStart, int srcLen, sbyte[] destBytes, int destStart, int destLen)
		{
			// The converter takes end positions rather than lengths, so each length is added to
			// its start.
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

		public virtual int getLeadingBytePos(sbyte[] srcBytes, int offset)
		{
			return offset;
		}

		public virtual int MaxBytesPerChar
		{
			get
			{
				return maxBytesPerChar;
			}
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
			// The buffer is sized for the worst case of MaxBytesPerChar bytes per char. The result
			// is then copied into an array of exactly byteCount bytes, so an empty string yields
			// an empty array.
			sbyte[] destBytes = new sbyte[src.Length * MaxBytesPerChar];

			int byteCount = conv.convString(src, 0, src.Length, destBytes, 0, destBytes.Length);
			sbyte[] destBytes2 = new sbyte[byteCount];
			Array.Copy(destBytes, 0, destBytes2, 0, byteCount);
			return destBytes2;
		}

		public virtual int stringToBytes(sbyte[] buf, int offset, string val)
		{
			int nb = conv.convString(val, 0, val.Length, buf, offset, buf.Length);
			return nb;
		}
	}

}
