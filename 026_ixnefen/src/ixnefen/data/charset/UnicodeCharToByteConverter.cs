/*
 * Encodes UTF-16 chars as two bytes each, high byte first when originalByteOrder is 1 and low byte
 * first otherwise. With usesMark set, a matching byte-order mark (FE FF or FF FE) comes before the
 * data. convCharArr and convString run the same logic on an array and a string, and both return
 * the bytes written, mark included.
 */
using System;
using ixnefen.err;

namespace ixnefen.data.charset
{
	public class UnicodeCharToByteConverter
	{
		internal int originalByteOrder;
		internal bool usesMark;
		protected internal bool subMode = true;
		protected internal sbyte[] subBytes = new sbyte[]{(sbyte)'?'};
		/// <summary>
		/// Reports 4, while the converters below write two bytes per char plus an optional two-byte
		/// mark.
		/// </summary>
		public virtual int MaxBytesPerChar
		{
			get
			{
				return 4;
			}
		}
		public UnicodeCharToByteConverter(int i, bool flag)
		{
			originalByteOrder = i;
			usesMark = flag;
		}
		public virtual int convCharArr(char[] ac, int i, int j, sbyte[] abyte0, int k, int l)
		{
			bool flag = usesMark, flag1 = false;
			int j1 = originalByteOrder;
			// An empty range returns 0 and writes no mark.
			if (i >= j) return 0;
			int k1 = i;
			int l1 = k;
			// i2 is the last position where two more bytes still fit; any write past it throws the
			// overflow error with the message "l1 > i2".
			int i2 = l - 2;
			if (flag && !flag1)
			{
				if (l1 > i2)
					throw TbError.newSQLException(TbError.INTERNAL_FAIL_CHARSET_CONVERSION_CONVERSION_OVERFLOW, 
						l1+" > "+i2);
				if (j1 == 1)
				{
					abyte0[l1++] = -2;
					abyte0[l1++] = -1;
				}
				else
				{
					abyte0[l1++] = -1;
					abyte0[l1++] = -2;
				}
				flag1 = true;
			}
			if (j1 == 1)
			{
				while (k1 < j)
				{
					if (l1 > i2)
						throw TbError.newSQLException(TbError.INTERNAL_FAIL_CHARSET_CONVERSION_CONVERSION_OVERFLOW, 
							l1+" > "+i2);
					char c = ac[k1++];
					// For example, 'A' (0x41) becomes 00 41; with the mark the output is FE FF 00
					// 41 and 4 is returned.
					abyte0[l1++] = (sbyte) (c >> 8);
					abyte0[l1++] = (sbyte) (c & 255);
				}
			}
			else
			{
				while (k1 < j)
				{
					if (l1 > i2)
						throw TbError.newSQLException(TbError.INTERNAL_FAIL_CHARSET_CONVERSION_CONVERSION_OVERFLOW, 
							l1+" > "+i2);
					char v = ac[k1++];
					abyte0[l1++] = (sbyte) (v & 255);
					abyte0[l1++] = (sbyte) (v >> 8);
				}
			}
			return l1 - k;
		}
		public virtual int convString(String ac, int i, int j, sbyte[] abyte0, int k, int l)
		{
			bool flag = usesMark, flag1 = false;
			int j1 = originalByteOrder;
			if (i >= j) return 0;
			int k1 = i;
			int l1 = k;
			int i2 = l - 2;
			if (flag && !flag1)
			{
				if (l1 > i2)
					throw TbError.newSQLException(TbError.INTERNAL_FAIL_CHARSET_CONVERSION_CONVERSION_OVERFLOW, 
						l1+" > "+i2);
				if (j1 == 1)
				{
					abyte0[l1++] = -2;
					abyte0[l1++] = -1;
				}
				else
				{
					abyte0[l1++] = -1;
					abyte0[l1++] = -2;
				}
				flag1 = true;
			}
			if (j1 == 1)
			{
				while (k1 < j)
				{
					if (l1 > i2)
						throw TbError.newSQLException(TbError.INTERNAL_FAIL_CHARSET_CONVERSION_CONVERSION_OVERFLOW, 
							l1+" > "+i2);
					char c = ac[k1++];
					abyte0[l1++] = (sbyte) (c >> 8);
					abyte0[l1++] = (sbyte) (c & 255);
				}
			}
			else
			{
				while (k1 < j)
				{
					if (l1 > i2)
						throw TbError.newSQLException(TbError.INTERNAL_FAIL_CHARSET_CONVERSION_CONVERSION_OVERFLOW, 
							l1+" > "+i2);
					char v = ac[k1++];
					abyte0[l1++] = (sbyte) (v & 255);
					abyte0[l1++] = (sbyte) (v >> 8);
				}
			}
			return l1 - k;
		}
	}
}
