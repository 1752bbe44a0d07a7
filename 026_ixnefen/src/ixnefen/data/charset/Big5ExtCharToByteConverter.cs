/*
 * Encodes one Unicode code point as a two-byte sequence, covering a short list of symbols plus the
 * private-use range U+E000..U+F6B0. convert switches on the high byte, then either matches single
 * code points or computes both bytes arithmetically. On success it fills dest[i] and dest[i+1] and
 * returns 0; otherwise it returns -1 and writes nothing. MaxBytesPerChar reports 2, the number of
 * slots each success fills.
 */
namespace ixnefen.data.charset
{
	public class Big5ExtCharToByteConverter
	{
		public virtual int MaxBytesPerChar
		{
			get
			{
				return 2;
			}
		}
		protected internal bool subMode = true;
		protected internal sbyte[] subBytes = new sbyte[]{(sbyte)'?'};

		public virtual int convert(int wc, sbyte[] dest, int i)
		{
			// A code point above U+FFFF, or a negative wc, yields a b1 that no case matches, so it
			// ends at the final return -1.
			int b1 = wc >> 8;
			// Cases that break and cases that return -1 directly give the same result: -1 with
			// dest untouched.
			switch (b1)
			{

			case 0x00:
				if (wc == '\u00AF')
				{
					dest[i] = (sbyte)SupportClass.Identity(0xA1);
					dest[i + 1] = (sbyte)SupportClass.Identity(0xC2);
					return 0;
				}
				return -1;
			case 0x02:
				if (wc == '\u02CD')
				{
					dest[i] = (sbyte)SupportClass.Identity(0xA1);
					dest[i + 1] = (sbyte)SupportClass.Identity(0xC5);
					return 0;
				}
				break;
			case 0x20:
				if (wc == 0x2027)
				{
					dest[i] = (sbyte)SupportClass.Identity(0xA1);
					dest[i + 1] = (sbyte)'E';
					return 0;
				}
				if (wc == '\u20AC')
				{
					dest[i] = (sbyte)SupportClass.Identity(0xA3);
					dest[i + 1] = (sbyte)SupportClass.Identity(0xE1);
					return 0;
				}
				return -1;
			case 0x22:
				if (wc == '\u2215')
				{
					dest[i] = (sbyte)SupportClass.Identity(0xA2);
					dest[i + 1] = (sbyte)'A';
					return 0;
				}
				if (wc == '\u2295')
				{
					dest[i] = (sbyte)SupportClass.Identity(0xA1);
					dest[i + 1] = (sbyte)SupportClass.Identity(0xF2);
					return 0;
				}
				if (wc == '\u2299')
				{
					dest[i] = (sbyte)SupportClass.Identity(0xA1);
					dest[i + 1] = (sbyte)SupportClass.Identity(0xF3);
					return 0;
				}
				break;
			case 0x25:
				if (wc == '\u2574')
				{
					dest[i] = (sbyte)SupportClass.Identity(0xA1);
					dest[i + 1] = (sbyte)'Z';
					return 0;
				}
				break;
			case 0x26:
				return -1;
			case 0xE0:
			case 0xE1:
			case 0xE2:
			case 0xE3:
			case 0xE4:
			case 0xE5:
			case 0xE6:
			case 0xE7:
			case 0xE8:
			case 0xE9:
			case 0xEA:
			case 0xEB:
			case 0xEC:
			case 0xED:
			case 0xEE:
			case 0xEF:
			case 0xF0:
			case 0xF1:
			case 0xF2:
			case 0xF3:
			case 0xF4:
			case 0xF5:
			case 0xF6:
			{
					int fb = wc - 0xE000;
					// 0x25*157 is 5809 cells, so U+E000..U+F6B0 are encoded and U+F6B1..U+F6FF
					// break out to -1.
					if (fb < 0x25*157)
					{
						int k = fb/157;
						// Each lead byte spans 157 trail values: 63 in 0x40..0x7E, then 94 in
						// 0xA1..0xFE. So l below 0x3F adds 0x40 and the rest add 0x62; for
						// example, l=63 gives 0xA1.
						int l = fb%157;
						// Rows 0-4 map to lead bytes 0xFA..0xFE, rows 5-23 to 0x8E..0xA0 and rows
						// 24-36 to 0x81..0x8D. For example, U+E311 gives fb=785, k=5, l=0, so the
						// bytes are 0x8E 0x40.
						dest[i] = (sbyte)(k + (k < 0x05 ? 0xFA : k < 0x18 ? 0x89 : 0x69));
						dest[i + 1] = (sbyte)(l + (l < 0x3F ? 0x40 : 0x62));
						return 0;
					}
				}
				break;
			case 0xFE:
				if (wc == '\uFE51')
				{
					dest[i] = (sbyte)SupportClass.Identity(0xA1);
					dest[i + 1] = (sbyte)'N';
					return 0;
				}
				if (wc == 0xFE68)
				{
					dest[i] = (sbyte)SupportClass.Identity(0xA2);
					dest[i + 1] = (sbyte)'B';
					return 0;
				}
				break;
			case 0xFF:
				if (wc == '\uFF0F')
				{
					dest[i] = (sbyte)SupportClass.Identity(0xA1);
					dest[i + 1] = (sbyte)SupportClass.Identity(0xFE);
					return 0;
				}
				if (wc == '\uFF3C')
				{
					dest[i] = (sbyte)SupportClass.Identity(0xA2);
					dest[i + 1] = (sbyte)'@';
					return 0;
				}
				if (wc == '\uFF5E')
				{
					dest[i] = (sbyte)SupportClass.Identity(0xA1);
					dest[i + 1] = (sbyte)SupportClass.Identity(0xE3);
					return 0;
				}
				if (wc == '\uFFE0')
				{
					dest[i] = (sbyte)SupportClass.Identity(0xA2);
					dest[i + 1] = (sbyte)'F';
					return 0;
				}
				if (wc == '\uFFE1')
				{
					dest[i] = (sbyte)SupportClass.Identity(0xA2);
					dest[i + 1] = (sbyte)'G';
					return 0;
				}
				if (wc == '\uFFE3')
				{
					dest[i] = (sbyte)SupportClass.Identity(0xA1);
					dest[i + 1] = (sbyte)SupportClass.Identity(0xC3);
					return 0;
				}
				if (wc == '\uFFE5')
				{
					dest[i] = (sbyte)SupportClass.Identity(0xA2);
					dest[i + 1] = (sbyte)'D';
					return 0;
				}
				return -1;
			}
			return -1;
		}
	}
}
