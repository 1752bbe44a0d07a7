using System;

namespace ixnefen.data.charset
{
	/// <summary>
	/// Class that handles encoding text string in EUC-KR encoding.
	/// </summary>
	/// <seealso cref="CharsetEncoder" />
	public class EUCKREncoder : CharsetEncoder {
		/// <summary>
		/// EUC-KR character to byte converter instance.
		/// </summary>
		private EUCKRCharToByteConverter conv;

		/// <summary>
		/// The max bytes per character.
		/// </summary>
		private int maxBytesPerChar;

		/// <summary>
		/// Get the max bytes per character.
		/// </summary>
		/// <returns> The max bytes per character. </returns>
		public virtual int MaxBytesPerChar {
			get {
				return maxBytesPerChar;
			}
		}

		/// <summary>
		/// Instantiate a new <code>EUCKREncoder</code> instance.
		/// </summary>
		public EUCKREncoder() {
			conv = new EUCKRCharToByteConverter();
			maxBytesPerChar = conv.MaxBytesPerChar;
		}

		/// <summary>
		/// Convert the specified char array in EUC-KR bytes, put the result in the byte
		/// buffer.
		/// </summary>
		/// <param name="srcChars"> The source character array. </param>
		/// <param name="srcStart"> The starting offset of the source array. </param>
		/// <param name="srcLen"> The length of the source array. </param>
		/// <param name="destBytes"> The destination bytes buffer. </param>
		/// <param name="destStart"> The starting offset of the destination bytes buffer. </param>
		/// <param name="destLen"> The length of the destination bytes buffer. </param>
		/// <returns> The count of actually transformed bytes. </returns>
		public virtual int charsToBytes(char[] srcChars, int srcStart,
				int srcLen, sbyte[] destBytes, int destStart, int destLen) {
			return conv.convCharArr(srcChars, srcStart, srcStart + srcLen,
					destBytes, destStart, destStart + destLen);
		}

		/// <summary>
		/// Convert the specified char array in fixed EUC-KR bytes, put the result in the
		/// byte buffer.
		/// </summary>
		/// <param name="srcChars"> The source character array. </param>
		/// <param name="srcStart"> The starting offset of the source array. </param>
		/// <param name="srcLen"> The length of the source array. </param>
		/// <param name="destBytes"> The destination bytes buffer. </param>
		/// <param name="destStart"> The starting offset of the destination bytes buffer. </param>
		/// <param name="destLen"> The length of the destination bytes buffer. </param>
		/// <returns> The count of actually transformed bytes. </returns>
		public virtual int charsToFixedBytes(char[] srcChars, int srcStart,
				int srcLen, sbyte[] destBytes, int destStart, int destLen) {
			int k = destStart;
			for (int i = srcStart; i < srcStart + srcLen; ++i) {
				if (srcChars[i] < (char) 0x80) {
					destBytes[k++] = 0;
					destBytes[k++] = (sbyte) srcChars[i];
				} else {
					int res = conv.convCharArr(srcChars, i, i + 1, destBytes, k,
							k + maxBytesPerChar);
					if (res == 0) {
						destBytes[k] = 0;
						destBytes[k + 1] = 0;
					} else if (res == 1) {
						destBytes[k + 1] = destBytes[k];
						destBytes[k] = 0;
					}
					k += maxBytesPerChar;
				}
			}
			return k - destStart;
		}

		/// <summary>
		/// Get the nearest ending byte position for the specified byte buffer.
		/// </summary>
		/// <param name="byteArr"> The byte buffer. </param>
		/// <param name="offset"> The starting offset. </param>
		/// <returns> The nearest ending byte position. </returns>
		public virtual int getEndingBytePos(sbyte[] byteArr, int offset) {
			if (isEndingByte(byteArr, offset)) {
				return offset;
			}
			return offset + 1;
		}

		/// <summary>
		/// Get the nearest leading byte position for the specified byte buffer.
		/// </summary>
		/// <param name="byteArr"> The byte buffer. </param>
		/// <param name="offset"> The starting offset. </param>
		/// <returns> The nearest leading byte position. </returns>
		public virtual int getLeadingBytePos(sbyte[] byteArr, int offset) {
			if (isLeadingByte(byteArr, offset)) {
				return offset;
			}
			return offset - 1;
		}

		/// <summary>
		/// Check out whether the specified position points to an ending byte or not.
		/// </summary>
		/// <param name="byteArr"> The byte buffer. </param>
		/// <param name="offset"> The starting offset. </param>
		/// <returns> <code>True</code> if the specified position points to the
		///         ending byte, else <code>false</code>. </returns>
		public virtual bool isEndingByte(sbyte[] byteArr, int offset) {
			if (byteArr[offset] >= 0x00) {
				return true;
			}

			return !isLeadingByte(byteArr, offset);
		}

		/// <summary>
		/// Check out whether the specified position points to an leading byte or not.
		/// </summary>
		/// <param name="byteArr"> The byte buffer. </param>
		/// <param name="offset"> The starting offset. </param>
		/// <returns> <code>True</code> if the specified position points to the
		///         leading byte, else <code>false</code>. </returns>
		public virtual bool isLeadingByte(sbyte[] byteArr, int offset) {
			int i;

			for (i = offset; i >= 0 && byteArr[i] < 0x00; --i);

			return (i == offset || (offset - i) % 2 == 1);
		}

		/// <summary>
		/// Convert the specified string in EUC-KR bytes.
		/// </summary>
		/// <param name="src"> The source string. </param>
		/// <returns> The result string converted in EUC-KR bytes. </returns>
		public virtual sbyte[] stringToBytes(string src) {
			sbyte[] tmpBytes = new sbyte[src.Length * MaxBytesPerChar];
			int realLen = conv.convString(src, 0, src.Length, tmpBytes, 0,
					tmpBytes.Length);
			sbyte[] resBuf = new sbyte[realLen];
			Array.Copy(tmpBytes, 0, resBuf, 0, realLen);
			return resBuf;
		}

		/// <summary>
		/// Convert the specified string in EUC-KR bytes, put the result in the byte array
		/// buffer.
		/// </summary>
		/// <param name="buf"> The byte array buffer. </param>
		/// <param name="offset"> The starting offset. </param>
		/// <param name="src"> The source string. </param>
		/// <returns> The length of converted EUC-KR byte sequence. </returns>
		public virtual int stringToBytes(sbyte[] buf, int offset, string src) {
			return conv.convString(src, 0, src.Length, buf, offset, buf.Length);
		}
	}
}
