/*
 * Encodes chars into MS950 bytes through one MS950CharToByteConverter and caches its
 * MaxBytesPerChar. Its public surface matches MS949Encoder, but the boundary helpers treat every
 * offset as both a leading and an ending byte. The fixed-width conversion writes nothing and
 * returns 0.
 */
using System;

#pragma warning disable
namespace ixnefen.data.charset
{
	public class MS950Encoder : CharsetEncoder
	{
		private MS950CharToByteConverter conv = null;
		private int maxBytesPerChar;

		public virtual int MaxBytesPerChar
		{
			get
			{
				return maxBytesPerChar;
			}
		}
		public MS950Encoder()
		{
			conv = new MS950CharToByteConverter();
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

		/// <summary>
		/// Every byte counts as its own boundary here, so both position helpers return offset
		/// unchanged.
		/// </summary>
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
			// Allocates for the worst case of MaxBytesPerChar bytes per char, then copies just the
			// convLen bytes the converter wrote.
			sbyte[] byteBuf = new sbyte[src.Length * MaxBytesPerChar];
			int convLen = conv.convString(src, 0, src.Length, byteBuf, 0, byteBuf.Length);
			sbyte[] resultBuf = new sbyte[convLen];
			Array.Copy((Array) byteBuf, 0, (Array) resultBuf, 0, convLen);
			return resultBuf;
		}

		public virtual int stringToBytes(sbyte[] buf, int offset, string val)
		{
			// The end bound is buf.Length, so output may fill buf from offset to its end; returns
			// the converter's byte count.
			return conv.convString(val, 0, val.Length, buf, offset, buf.Length);
		}
	}
}
