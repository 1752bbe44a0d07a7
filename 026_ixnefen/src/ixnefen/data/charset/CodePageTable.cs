using System;
using System.Text;

namespace ixnefen.data.charset
{
	/// <summary>
	/// Builds the conversion tables of the table driven converters
	/// (CharToByteDoubleByte, ByteToCharDoubleByte, ByteToCharSingleByte)
	/// from the code page of a charset.
	/// </summary>
	public class CodePageTable
	{
		private static bool providerRegistered = false;
		private static readonly System.Collections.Generic.Dictionary<int, object[]> charToByteTables = new System.Collections.Generic.Dictionary<int, object[]>();

		public static Encoding getEncoding(int codePage)
		{
			lock (typeof(CodePageTable))
			{
				if (!providerRegistered)
				{
					Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
					providerRegistered = true;
				}
			}
			return Encoding.GetEncoding(codePage, new EncoderReplacementFallback(""), new DecoderReplacementFallback("\uFFFD"));
		}

		/// <summary>
		/// char -> code: index1[high byte of the char] names the string of index2 (upper bits)
		/// and the block of 256 entries in it (lower 4 bits); an entry is the one or two byte code,
		/// 0 when the charset has no such char.
		/// </summary>
		public static void buildCharToByte(int codePage, out short[] index1, out string[] index2, out int maxBytesPerChar)
		{
			lock (charToByteTables)
			{
				object[] built;
				if (!charToByteTables.TryGetValue(codePage, out built))
				{
					buildCharToByteTable(codePage, out index1, out index2, out maxBytesPerChar);
					charToByteTables[codePage] = new object[] { index1, index2, maxBytesPerChar };
					return;
				}
				index1 = (short[])built[0];
				index2 = (string[])built[1];
				maxBytesPerChar = (int)built[2];
			}
		}

		private static void buildCharToByteTable(int codePage, out short[] index1, out string[] index2, out int maxBytesPerChar)
		{
			Encoding enc = getEncoding(codePage);
			char[] one = new char[1];
			byte[] code = new byte[8];
			char[][] blocks = new char[16][];
			maxBytesPerChar = 1;

			index1 = new short[256];
			for (int hi = 0; hi < 256; hi++)
			{
				index1[hi] = (short)hi;
			}

			for (int page = 0; page < 16; page++)
			{
				blocks[page] = new char[16 * 256];
			}

			for (int c = 1; c < 0x10000; c++)
			{
				if (c >= 0xD800 && c <= 0xDFFF)
				{
					continue;
				}
				one[0] = (char)c;
				int n = enc.GetBytes(one, 0, 1, code, 0);
				if (n == 1)
				{
					blocks[c >> 12][c & 0xFFF] = (char)code[0];
				}
				else if (n == 2)
				{
					blocks[c >> 12][c & 0xFFF] = (char)((code[0] << 8) | code[1]);
					maxBytesPerChar = 2;
				}
			}

			index2 = new string[16];
			for (int page = 0; page < 16; page++)
			{
				index2[page] = new string(blocks[page]);
			}
		}

		/// <summary>
		/// lead byte, trail byte -> char in the layout of ByteToCharDoubleByte
		/// (start 0, end 255: one block of 256 chars for each lead byte).
		/// </summary>
		public static void buildByteToChar(int codePage, out short[] index1, out string[] index2)
		{
			Encoding enc = getEncoding(codePage);
			byte[] two = new byte[2];
			char[] chars = new char[4];
			char[][] blocks = new char[16][];

			index1 = new short[256];
			for (int lead = 0; lead < 256; lead++)
			{
				index1[lead] = (short)lead;
			}

			for (int page = 0; page < 16; page++)
			{
				blocks[page] = new char[16 * 256];
			}

			for (int lead = 0x80; lead < 256; lead++)
			{
				for (int trail = 0; trail < 256; trail++)
				{
					two[0] = (byte)lead;
					two[1] = (byte)trail;
					int n = enc.GetChars(two, 0, 2, chars, 0);
					blocks[lead >> 4][((lead & 0xF) << 8) | trail] = (n == 1) ? chars[0] : '\uFFFD';
				}
			}

			index2 = new string[16];
			for (int page = 0; page < 16; page++)
			{
				index2[page] = new string(blocks[page]);
			}
		}

		/// <summary>
		/// The table of ByteToCharSingleByte: the char of the signed byte b stands at b + 128.
		/// </summary>
		public static string buildSingleByte(int codePage)
		{
			Encoding enc = getEncoding(codePage);
			byte[] one = new byte[1];
			char[] chars = new char[2];
			char[] table = new char[256];

			for (int b = -128; b < 128; b++)
			{
				one[0] = (byte)b;
				int n = enc.GetChars(one, 0, 1, chars, 0);
				table[b + 128] = (n == 1) ? chars[0] : '\uFFFD';
			}
			return new string(table);
		}

		private CodePageTable()
		{
		}
	}
}
