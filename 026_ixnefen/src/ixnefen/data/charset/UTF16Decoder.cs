/*
 * Decodes byte arrays into chars and strings through one UTF16ByteToCharConverter built at
 * construction, and the string overloads run through bytesToChars. The fixed-width variants do no
 * decoding: one throws and two return null.
 */
using System;
using ixnefen.err;
namespace ixnefen.data.charset
{
	public class UTF16Decoder : CharsetDecoder
	{
		private UTF16ByteToCharConverter conv;
		public UTF16Decoder()
		{
			conv = new UTF16ByteToCharConverter();
		}
		public virtual int bytesToChars(sbyte[] srcBytes, int srcStart, int srcLen, char[] destChars, int destStart, int destLen)
		{
			// The converter takes end positions, so each length is added to its start.
			return conv.convert(srcBytes, srcStart, srcStart + srcLen, destChars, destStart, destStart + destLen);
		}
		public virtual String bytesToString(sbyte[] srcBytes, int srcStart, int srcLen)
		{
			try
			{
				int i = srcLen;
				// One char is reserved per source byte, and only the j chars the converter reports
				// go into the string.
				char[] c = new char[i];
				int j = bytesToChars(srcBytes, srcStart, srcLen, c, 0, i);
				return new String(c, 0, j);
			}
			catch (Exception)
			{
				// Any failure, including a bad index, is rethrown as a charset-conversion
				// SQLException, and the original exception is not kept.
				throw TbError.newSQLException(TbError.INTERNAL_FAIL_CHARSET_CONVERSION);
			}
		}
		public virtual String bytesToString(sbyte[] srcBytes)
		{
			return bytesToString(srcBytes, 0, srcBytes.Length);
		}
		public virtual int fixedBytesToChars(sbyte[] srcBytes, int srcStart, int srcLen, char[] destChars, int destStart, int destLen)
		{
			throw TbError.newSQLException(TbError.INTERNAL_FAIL_CHARSET_CONVERSION);
		}
		public virtual String fixedBytesToString(sbyte[] srcBytes, int srcStart, int srcLen)
		{
			return null;
		}
		public virtual String fixedBytesToString(sbyte[] srcBytes)
		{
			return null;
		}
	}
}
