using System;
using System.Globalization;
using System.Text;
using ixnefen.err;

namespace ixnefen.data
{
	/// <summary>
	/// The NUMBER codec. A NUMBER is a length byte followed by its body (at most 21 bytes):
	/// zero is the single byte 0x80; otherwise the value is 0.d1 d2 ... x 100^e with base 100
	/// digits d1 != 0 (at most 20 of them, trailing zero digits dropped):
	///   positive: 0xC0 + e, then each digit + 1;
	///   negative: 0x3F - e, then 101 - each digit, then 102 when fewer than 20 digits.
	/// The "from" methods write the body and return its length; the "to" methods read
	/// a NUMBER whose length byte stands at offset (length counts that byte too).
	/// </summary>
	public class TbNumber
	{
		public const int MAX_DIGITS = 20;
		public const int MAX_BODY_SIZE = MAX_DIGITS + 2;
		private const int MAX_EXPONENT = 62;
		private const int MIN_EXPONENT = -63;
		private const sbyte ZERO = unchecked((sbyte)0x80);
		private const int NEGATIVE_TERMINATOR = 102;

		// ===========================
		// encoding
		// ===========================

		public static int fromInteger(sbyte[] buf, int offset, int x)
		{
			return fromLong(buf, offset, x);
		}

		public static sbyte[] fromInteger(int x)
		{
			return fromLong((long)x);
		}

		public static int fromLong(sbyte[] buf, int offset, long x)
		{
			return fromString(buf, offset, x.ToString(CultureInfo.InvariantCulture));
		}

		public static sbyte[] fromLong(long x)
		{
			return fromString(x.ToString(CultureInfo.InvariantCulture));
		}

		public static sbyte[] fromString(string x)
		{
			sbyte[] body = new sbyte[MAX_BODY_SIZE];
			int len = fromString(body, 0, x);
			sbyte[] ret = new sbyte[len];
			Array.Copy(body, 0, ret, 0, len);
			return ret;
		}

		/// <summary>
		/// Writes the NUMBER of a decimal string ("-12.5", "1E+20", ...; the decimal separator
		/// may be '.' or the one of the current culture) and returns the length of its body.
		/// </summary>
		public static int fromString(sbyte[] buf, int offset, string x)
		{
			bool negative;
			int pointPos;
			string digits = parseDecimal(x, out negative, out pointPos);

			if (digits.Length == 0)
			{
				buf[offset] = ZERO;
				return 1;
			}

			/* align to base 100: the digits before the point come in pairs */
			if ((pointPos & 1) != 0)
			{
				digits = "0" + digits;
				pointPos++;
			}
			if ((digits.Length & 1) != 0)
			{
				digits = digits + "0";
			}

			int count = digits.Length / 2;
			int[] pairs = new int[count + 1];
			for (int i = 0; i < count; i++)
			{
				pairs[i + 1] = (digits[2 * i] - '0') * 10 + (digits[2 * i + 1] - '0');
			}
			int exponent = pointPos / 2;

			/* round to MAX_DIGITS base 100 digits (half up) */
			if (count > MAX_DIGITS)
			{
				bool carry = pairs[MAX_DIGITS + 1] >= 50;
				count = MAX_DIGITS;
				for (int i = count; carry && i >= 1; i--)
				{
					pairs[i]++;
					carry = pairs[i] == 100;
					if (carry)
					{
						pairs[i] = 0;
					}
				}
				if (carry)
				{
					pairs[0] = 1;
					exponent++;
				}
			}

			int first = pairs[0] != 0 ? 0 : 1;
			while (first <= count && pairs[first] == 0)
			{
				first++;
			}
			while (count >= first && pairs[count] == 0)
			{
				count--;
			}
			if (first > count)
			{
				buf[offset] = ZERO;
				return 1;
			}
			if (pairs[0] == 0)
			{
				exponent -= first - 1;
			}

			if (exponent > MAX_EXPONENT)
			{
				throw TbError.newSQLException(TbError.MU_NUMBER_OVERFLOW, x);
			}
			if (exponent < MIN_EXPONENT)
			{
				throw TbError.newSQLException(TbError.MU_NUMBER_UNDERFLOW, x);
			}

			int pos = offset;
			buf[pos++] = (sbyte)(negative ? (0x3F - exponent) : (0xC0 + exponent));
			for (int i = first; i <= count; i++)
			{
				buf[pos++] = (sbyte)(negative ? (101 - pairs[i]) : (pairs[i] + 1));
			}
			if (negative && count - first + 1 < MAX_DIGITS)
			{
				buf[pos++] = (sbyte)NEGATIVE_TERMINATOR;
			}
			return pos - offset;
		}

		/* significant decimal digits without leading or trailing zeros; the value is 0.digits x 10^pointPos */
		private static string parseDecimal(string x, out bool negative, out int pointPos)
		{
			if (x == null)
			{
				throw TbError.newSQLException(TbError.MU_BAD_DATA_FORMAT, "null");
			}

			string s = x.Trim();
			string sep = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
			int i = 0;
			negative = false;
			if (i < s.Length && (s[i] == '-' || s[i] == '+'))
			{
				negative = s[i] == '-';
				i++;
			}

			StringBuilder digits = new StringBuilder(s.Length);
			int intDigits = 0;
			bool seenPoint = false;
			bool seenDigit = false;
			for (; i < s.Length; i++)
			{
				char c = s[i];
				if (c >= '0' && c <= '9')
				{
					seenDigit = true;
					if (digits.Length == 0 && c == '0')
					{
						if (seenPoint)
						{
							intDigits--;
						}
						continue;
					}
					digits.Append(c);
					if (!seenPoint)
					{
						intDigits++;
					}
				}
				else if (!seenPoint && (c == '.' || string.CompareOrdinal(s, i, sep, 0, sep.Length) == 0))
				{
					seenPoint = true;
					i += (c == '.' ? 1 : sep.Length) - 1;
				}
				else
				{
					break;
				}
			}

			int exp10 = 0;
			if (i < s.Length && (s[i] == 'E' || s[i] == 'e'))
			{
				if (!int.TryParse(s.Substring(i + 1), NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out exp10))
				{
					throw TbError.newSQLException(TbError.MU_BAD_DATA_FORMAT, x);
				}
				i = s.Length;
			}
			if (!seenDigit || i != s.Length)
			{
				throw TbError.newSQLException(TbError.MU_BAD_DATA_FORMAT, x);
			}

			string d = digits.ToString().TrimEnd('0');
			pointPos = intDigits + exp10;
			return d;
		}

		// ===========================
		// decoding
		// ===========================

		/// <summary>
		/// The value as a decimal string in exponent form ("-0.125E+3"), "0" for zero.
		/// </summary>
		public static string toString(sbyte[] bytes, int offset, int length)
		{
			int bodyLen = (bytes[offset] & 0xFF);
			if (bodyLen <= 0 || bodyLen > length - 1)
			{
				throw TbError.newSQLException(TbError.INTERNAL_MU_BAD_DATA_FORMAT_CORRUPTED, bodyLen);
			}

			int start = offset + 1;
			int head = bytes[start] & 0xFF;
			if (head == 0x80)
			{
				return "0";
			}

			bool negative = head < 0x80;
			int exponent = negative ? 0x3F - head : head - 0xC0;
			int end = start + bodyLen;
			if (negative && (bytes[end - 1] & 0xFF) == NEGATIVE_TERMINATOR)
			{
				end--;
			}

			StringBuilder sb = new StringBuilder(2 * bodyLen + 8);
			if (negative)
			{
				sb.Append('-');
			}
			sb.Append("0.");
			for (int i = start + 1; i < end; i++)
			{
				int d = negative ? 101 - (bytes[i] & 0xFF) : (bytes[i] & 0xFF) - 1;
				if (d < 0 || d > 99)
				{
					throw TbError.newSQLException(TbError.INTERNAL_MU_BAD_DATA_FORMAT_CORRUPTED, d);
				}
				sb.Append((char)('0' + d / 10));
				sb.Append((char)('0' + d % 10));
			}
			/* no trailing zero: 12.5 is 0.125E2, not 0.1250E2 */
			while (sb[sb.Length - 1] == '0')
			{
				sb.Length--;
			}
			sb.Append('E');
			sb.Append((2 * exponent).ToString(CultureInfo.InvariantCulture));
			return sb.ToString();
		}

		public static decimal toDecimal(sbyte[] bytes, int offset, int length)
		{
			string s = toString(bytes, offset, length);
			try
			{
				return decimal.Parse(s, NumberStyles.Float, CultureInfo.InvariantCulture);
			}
			catch (OverflowException)
			{
				throw TbError.newSQLException(TbError.MU_NUMBER_OVERFLOW, s);
			}
		}

		public static double toDouble(sbyte[] bytes, int offset, int length)
		{
			return double.Parse(toString(bytes, offset, length), NumberStyles.Float, CultureInfo.InvariantCulture);
		}

		public static int toInteger(sbyte[] bytes, int offset, int length)
		{
			decimal d = decimal.Truncate(toDecimal(bytes, offset, length));
			if (d > int.MaxValue || d < int.MinValue)
			{
				throw TbError.newSQLException(TbError.MU_NUMBER_OVERFLOW, d.ToString(CultureInfo.InvariantCulture));
			}
			return (int)d;
		}

		public static long toLong(sbyte[] bytes, int offset, int length)
		{
			decimal d = decimal.Truncate(toDecimal(bytes, offset, length));
			if (d > long.MaxValue || d < long.MinValue)
			{
				throw TbError.newSQLException(TbError.MU_NUMBER_OVERFLOW, d.ToString(CultureInfo.InvariantCulture));
			}
			return (long)d;
		}

		private TbNumber()
		{
		}
	}
}
