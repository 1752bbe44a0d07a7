/*
 * Encodes chars into MS949 bytes through one MS949CharToByteConverter and caches its
 * MaxBytesPerChar. Besides variable-length output, it writes a fixed-width layout that
 * fixedBytesToChars reads back: an ASCII char becomes a zero byte followed by its own byte, and
 * other chars fill a slot of maxBytesPerChar bytes. The lead/trail helpers find double-byte
 * boundaries by counting how many high-bit bytes run back from an offset.
 */
using System;

#pragma warning disable
namespace ixnefen.data.charset
{

	public class MS949Encoder : CharsetEncoder
	{
		private MS949CharToByteConverter conv = null;
		private int maxBytesPerChar;

		public virtual int MaxBytesPerChar
		{
			get
			{
				return maxBytesPerChar;
			}
		}
		public MS949Encoder()
		{
			conv = new MS949CharToByteConverter();
			maxBytesPerChar = conv.MaxBytesPerChar;
		}

		public virtual int charsToBytes(char[] srcChars, int srcStart, int srcLen, sbyte[] destBytes, int destStart, int destLen)
		{
			return conv.convCharArr(srcChars, srcStart, srcStart + srcLen, destBytes, destStart, destStart + destLen);
		}

		public virtual int charsToFixedBytes(char[] srcChars, int srcStart, int srcLen, sbyte[] destBytes, int destStart, int destLen)
		{
			int curBytePos = destStart;
			for (int curCharPos = srcStart; curCharPos < srcStart + srcLen; curCharPos++)
			{
				// ASCII goes out as 0 then the char byte, the layout the decoder treats as a
				// single-byte character.
				if (srcChars[curCharPos] < 128)
				{
					destBytes[curBytePos++] = 0;
					destBytes[curBytePos++] = (sbyte)(srcChars[curCharPos]);
				}
				else
				{
					int convRet = conv.convCharArr(srcChars, curCharPos, curCharPos + 1, destBytes, curBytePos, curBytePos + maxBytesPerChar);
					// A char the converter could not encode leaves its first two slot bytes
					// zeroed.
					if (convRet == 0)
					{
						destBytes[curBytePos] = 0;
						destBytes[curBytePos + 1] = 0;
					} else if (convRet == 1)
					{
						// A one-byte result is moved to the second position behind a zero,
						// matching the ASCII layout.
						destBytes[curBytePos + 1] = destBytes[curBytePos];
						destBytes[curBytePos] = 0;
					}
					// The slot advances by maxBytesPerChar whatever convRet was, while the ASCII
					// branch always advances by two.
					curBytePos += maxBytesPerChar;
				}
			}
			return (curBytePos - destStart);

		}

		public virtual int getEndingBytePos(sbyte[] byteArr, int offset)
		{
			// A byte that is not an ending byte is a lead byte, so its trail byte sits one
			// position later.
			if (isEndingByte(byteArr, offset))
			{
				return offset;
			}
			else
			{
				return offset + 1;
			}
		}

		public virtual int getLeadingBytePos(sbyte[] byteArr, int offset)
		{
			// A byte that is not a lead byte is a trail byte, whose lead sits one position
			// earlier.
			if (isLeadingByte(byteArr, offset))
			{
				return offset;
			}
			else
			{
				return offset - 1;
			}
		}

		public virtual bool isEndingByte(sbyte[] byteArr, int offset)
		{
			// A non-negative byte is a single-byte character and so ends its character.
			if (byteArr[offset] >= 0)
			{
				return true;
			}
			else
			{
				return !isLeadingByte(byteArr, offset);
			}
		}

		public virtual bool isLeadingByte(sbyte[] byteArr, int offset)
		{
			int bytepos;

			// Scans back to the nearest non-negative byte, or to -1 if every byte before offset is
			// negative.
			for (bytepos = offset; bytepos >= 0; bytepos--)
			{
				if (byteArr[bytepos] >= 0)
				{
					break;
				}
			}

			// Odd run lengths mark lead bytes: for bytes {0x41, -80, -95, -80}, offset 3 gives 3 -
			// 0 = 3 (lead) and offset 2 gives 2 (trail).
			if (bytepos == offset || ((offset - bytepos) % 2) == 1)
			{
				return true;
			}
			else
			{
				return false;
			}
		}

		public virtual sbyte[] stringToBytes(string src)
		{
			// Sizes the buffer for the worst case, then copies just the convLen bytes written.
			sbyte[] byteBuf = new sbyte[src.Length * MaxBytesPerChar];
			int convLen = conv.convString(src, 0, src.Length, byteBuf, 0, byteBuf.Length);
			sbyte[] resultBuf = new sbyte[convLen];
			Array.Copy((Array) byteBuf, 0, (Array) resultBuf, 0, convLen);
			return resultBuf;
		}

		public virtual int stringToBytes(sbyte[] buf, int offset, string src)
		{
			// Uses the whole rest of buf as room and returns the converter's byte count.
			return conv.convString(src, 0, src.Length, buf, offset, buf.Length);
		}

	}
}
