/*
 * Assigns an integer code to each character set and maps between codes and names. getCharset
 * searches name, then alias, ignoring case, and returns the matching position, so both arrays must
 * stay aligned with the constants. getName maps a code back through name, while verify only
 * range-checks against MAX_CHAR_SET.
 */
using System;

using ixnefen.err;

namespace ixnefen.data.charset
{
	public class Charset
	{
		public const int ASCII = 0;
		public const int EUC_KR = 1;
		public const int MSWIN949 = 2;
		public const int UTF_8 = 3;
		public const int UTF_16 = 4;
		public const int SJIS = 5;
		public const int JA16SJIS = 6;
		public const int JA16SJIS_TILDE = 7;
		public const int EUC_JP = 8;
		public const int EUC_JP_TILDE = 9;
		public const int VN8VN3 = 10;
		public const int GBK = 11;
		public const int MSWIN1252 = 12;
		public const int MSWIN950 = 13;
		public const int MSWIN1251 = 14;
		public const int ISO8859P1 = 15;
		public const int ISO8859P2 = 16;
		public const int ISO8859P9 = 17;
		public const int ISO8859P15 = 18;
		public const int KOI8R = 19;
		public const int ISO8859P5 = 20;
		public const int ISO_8859_1 = 21;
		public const int TIS620 = 22;
		public const int MSWIN1253 = 23;
		public const int ISO8859P7 = 24;
		public const int MSWIN1256 = 25;
		public const int ISO8859P6 = 26;
		public const int SJISTILDE = 27;
		public const int ZHT16BIG5 = 28;
		public const int ZHT16MSWIN950 = 29;
		public const int GB18030 = 30;
		public const int ISO8859P8 = 31;
		public const int EUC_TW = 32;
		public const int MAX_CHAR_SET = 33;

		public static int getCharset(string charsetName)
		{
			if (charsetName == null)
			{
				return -1;
			}

			for (int i = 0; i < name.Length; i++)
			{
				// ToUpper uses the current culture, so case is folded by that culture's rules.
				if (name[i].ToUpper().Equals(charsetName.ToUpper()))
				{
					return i;
				}
			}

			// Aliases are tried only after every name fails, and the position found is the code:
			// "utf8" misses name "UTF-8" but matches alias 3, UTF_8.
			for (int j = 0; j < alias.Length; j++)
			{
				if (alias[j].ToUpper().Equals(charsetName.ToUpper()))
				{
					return j;
				}
			}

			return -1;
		}

		public static string getName(int charset)
		{
			// Both arrays hold 23 entries, so codes 0..22 resolve while 23..32 throw here, even
			// though verify accepts them.
			if (charset < 0 || charset >= MAX_CHAR_SET || charset >= name.Length)
			{
				throw TbError.newSQLException(TbError.INTERNAL_UNSUPPORTED_CHARSET);
			}
			else
			{
				return name[charset];
			}
		}

		public static void verify(int charset)
		{
			if (charset < 0 || charset >= MAX_CHAR_SET)
			{
				throw TbError.newSQLException(TbError.INTERNAL_UNSUPPORTED_CHARSET);
			}
			else
			{
				return;
			}
		}

		/// <summary>
		/// Position is the code: index 13 holds "ZHT16HKSCS" here and "MSWIN950" in alias, so both
		/// names return 13.
		/// </summary>
		public static readonly string[] name = new string[] {"ASCII", "EUC-KR", "MSWIN949", "UTF-8", "UTF-16", "SHIFT-JIS", "JA16SJIS", "JA16SJISTILDE", "JA16EUC", "JA16EUCTILDE", "VN8VN3", "GBK", "WE8MSWIN1252", "ZHT16HKSCS", "CL8MSWIN1251", "WE8ISO8859P1", "EE8ISO8859P2", "WE8ISO8859P9", "WE8ISO8859P15", "CL8KOI8R", "CL8ISO8859P5", "ISO-8859-1", "TH8TISASCII"};
		public static readonly string[] alias = new string[] {"ASCII", "EUCKR", "MSWIN949", "UTF8", "UTF16", "SJIS", "JA16SJIS", "JA16SJISTILDE", "JA16EUC", "JA16EUCTILDE", "VN8VN3", "GBK", "MSWIN1252", "MSWIN950", "MSWIN1251", "ISO8859P1", "ISO8859P2", "ISO8859P9", "ISO8859P15", "KOI8-R", "ISO8859P5", "8859_1", "TIS620"};
	}
}
