/*
 * Encodes one Unicode code point as a two-byte sequence with the same contract as
 * Big5ExtCharToByteConverter.convert: it returns 0 after writing dest[i] and dest[i+1], or -1 with
 * nothing written. It has all of that converter's mappings except U+00AF, plus the same
 * private-use formula. Beyond those it maps further ranges by fixed offsets, maps one
 * 29-code-point range through the BIG5_2003_2CHARSET_PAGE25 table, and lists many scattered code
 * points one by one, filling lead rows such as 0xC6, 0xC7 and 0xF9. It keeps no per-call state, so
 * calls are independent.
 */
namespace ixnefen.data.charset
{
	public class Big5_2003CharToByteConverter
	{
		/// <summary>
		/// Needs two writable slots at dest[i] and dest[i+1]; the return value is a status, never a
		/// byte count.
		/// </summary>
		public int convert(int wc, sbyte[] dest, int i)
		{
			// The high byte picks the case; a wc above U+FFFF or a negative wc matches none and
			// returns -1.
			int b1 = wc >> 8;
			switch (b1)
			{

			// In the 0x00 row only U+00A8 is mapped, to 0xC6D8.
			case 0x00:
				if (wc == '\u00A8')
				{
					dest[i] = (sbyte)SupportClass.Identity(0xC6);
					dest[i + 1] = (sbyte)SupportClass.Identity(0xD8);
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
			// Rows 0x04, 0x26 and 0x53 return -1 at once, the same result a break would give.
			case 0x04:
				return -1;
			case 0x20:
				// U+2015 is mapped only by this converter, at 0xA156.
				if (wc == 0x2015)
				{
					dest[i] = (sbyte)SupportClass.Identity(0xA1);
					dest[i + 1] = (sbyte)SupportClass.Identity(0x56);
					return 0;
				}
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
			case 0x21:
				// Ten consecutive code points map by offset: U+2170 - 0x20BB = 0xB5, so
				// U+2170..U+2179 become 0xC6B5..0xC6BE.
				if (wc >= '\u2170' && wc <= '\u2179')
				{
					dest[i] = (sbyte)SupportClass.Identity(0xC6);
					dest[i + 1] = (sbyte)(wc - 0x20BB);
					return 0;
				}
				break;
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
				return -1;
			case 0x24:
				// b1 being 0x24 already guarantees wc >= U+2400, so U+2400..U+241F map to
				// 0xA3C0..0xA3DF (0x2400 - 0x2340 = 0xC0). U+2421 below then takes the next cell,
				// 0xA3E0.
				if (wc <= '\u241F')
				{
					dest[i] = (sbyte)SupportClass.Identity(0xA3);
					dest[i + 1] = (sbyte)(wc - 0x2340);
					return 0;
				}
				if (wc == '\u2421')
				{
					dest[i] = (sbyte)SupportClass.Identity(0xA3);
					dest[i + 1] = (sbyte)SupportClass.Identity(0xE0);
					return 0;
				}
				// These two offset ranges fill 0xC6A1..0xC6B4 without a gap. U+2460 - 0x23BF =
				// 0xA1 runs through U+2469 at 0xAA, then U+2474 - 0x23C9 = 0xAB runs through
				// U+247D at 0xB4.
				if (wc >= '\u2460' && wc <= '\u2469')
				{
					dest[i] = (sbyte)SupportClass.Identity(0xC6);
					dest[i + 1] = (sbyte)(wc - 0x23BF);
					return 0;
				}
				if (wc >= '\u2474' && wc <= '\u247D')
				{
					dest[i] = (sbyte)SupportClass.Identity(0xC6);
					dest[i + 1] = (sbyte)(wc - 0x23C9);
					return 0;
				}
				break;
			case 0x25:
				// Four single code points take 0xA2A4..0xA2A7, but not in code-point order: U+253F
				// gets 0xA6 and U+2525 gets 0xA7.
				if (wc == '\u2501')
				{
					dest[i] = (sbyte)SupportClass.Identity(0xA2);
					dest[i + 1] = (sbyte)SupportClass.Identity(0xA4);
					return 0;
				}
				if (wc == '\u251D')
				{
					dest[i] = (sbyte)SupportClass.Identity(0xA2);
					dest[i + 1] = (sbyte)SupportClass.Identity(0xA5);
					return 0;
				}
				if (wc == '\u2525')
				{
					dest[i] = (sbyte)SupportClass.Identity(0xA2);
					dest[i + 1] = (sbyte)SupportClass.Identity(0xA7);
					return 0;
				}
				if (wc == '\u253F')
				{
					dest[i] = (sbyte)SupportClass.Identity(0xA2);
					dest[i + 1] = (sbyte)SupportClass.Identity(0xA6);
					return 0;
				}
				// The 29 code points U+2550..U+256C index the 29-entry table from 0; for example,
				// U+2550 reads entry 0. The table supplies only the trail byte under lead byte
				// 0xF9.
				if (wc >= '\u2550' && wc <= '\u256C')
				{
					dest[i] = (sbyte)SupportClass.Identity(0xF9);
					dest[i + 1] = (sbyte)BIG5_2003_2CHARSET_PAGE25[wc - 0x2550];
					return 0;
				}
				if (wc == '\u2574')
				{
					dest[i] = (sbyte)SupportClass.Identity(0xA1);
					dest[i + 1] = (sbyte)'Z';
					return 0;
				}
				// U+2593 takes the last cell of the 0xF9 row, 0xF9FE.
				if (wc == '\u2593')
				{
					dest[i] = (sbyte)SupportClass.Identity(0xF9);
					dest[i + 1] = (sbyte)SupportClass.Identity(0xFE);
					return 0;
				}
				break;
			case 0x26:
				return -1;
			case 0x27:
				// U+273D fills 0xC6E6, between the cells for U+FF3D and U+3041.
				if (wc == '\u273D')
				{
					dest[i] = (sbyte)SupportClass.Identity(0xC6);
					dest[i + 1] = (sbyte)SupportClass.Identity(0xE6);
					return 0;
				}
				break;
			case 0x2F:
				// These 25 code points are not consecutive, so each is listed by itself. Their
				// trail bytes still rise by one in code-point order, from 0xBF for U+2F02 to 0xD7
				// for U+2FAA.
				if (wc == '\u2F02')
				{
					dest[i] = (sbyte)SupportClass.Identity(0xC6);
					dest[i + 1] = (sbyte)SupportClass.Identity(0xBF);
					return 0;
				}
				if (wc == '\u2F03')
				{
					dest[i] = (sbyte)SupportClass.Identity(0xC6);
					dest[i + 1] = (sbyte)SupportClass.Identity(0xC0);
					return 0;
				}
				if (wc == '\u2F05')
				{
					dest[i] = (sbyte)SupportClass.Identity(0xC6);
					dest[i + 1] = (sbyte)SupportClass.Identity(0xC1);
					return 0;
				}
				if (wc == '\u2F07')
				{
					dest[i] = (sbyte)SupportClass.Identity(0xC6);
					dest[i + 1] = (sbyte)SupportClass.Identity(0xC2);
					return 0;
				}
				if (wc == '\u2F0C')
				{
					dest[i] = (sbyte)SupportClass.Identity(0xC6);
					dest[i + 1] = (sbyte)SupportClass.Identity(0xC3);
					return 0;
				}
				if (wc == '\u2F0D')
				{
					dest[i] = (sbyte)SupportClass.Identity(0xC6);
					dest[i + 1] = (sbyte)SupportClass.Identity(0xC4);
					return 0;
				}
				if (wc == '\u2F0E')
				{
					dest[i] = (sbyte)SupportClass.Identity(0xC6);
					dest[i + 1] = (sbyte)SupportClass.Identity(0xC5);
					return 0;
				}
				if (wc == '\u2F13')
				{
					dest[i] = (sbyte)SupportClass.Identity(0xC6);
					dest[i + 1] = (sbyte)SupportClass.Identity(0xC6);
					return 0;
				}
				if (wc == '\u2F16')
				{
					dest[i] = (sbyte)SupportClass.Identity(0xC6);
					dest[i + 1] = (sbyte)SupportClass.Identity(0xC7);
					return 0;
				}
				if (wc == '\u2F19')
				{
					dest[i] = (sbyte)SupportClass.Identity(0xC6);
					dest[i + 1] = (sbyte)SupportClass.Identity(0xC8);
					return 0;
				}
				if (wc == '\u2F1B')
				{
					dest[i] = (sbyte)SupportClass.Identity(0xC6);
					dest[i + 1] = (sbyte)SupportClass.Identity(0xC9);
					return 0;
				}
				if (wc == '\u2F22')
				{
					dest[i] = (sbyte)SupportClass.Identity(0xC6);
					dest[i + 1] = (sbyte)SupportClass.Identity(0xCA);
					return 0;
				}
				if (wc == '\u2F27')
				{
					dest[i] = (sbyte)SupportClass.Identity(0xC6);
					dest[i + 1] = (sbyte)SupportClass.Identity(0xCB);
					return 0;
				}
				if (wc == '\u2F2E')
				{
					dest[i] = (sbyte)SupportClass.Identity(0xC6);
					dest[i + 1] = (sbyte)SupportClass.Identity(0xCC);
					return 0;
				}
				if (wc == '\u2F33')
				{
					dest[i] = (sbyte)SupportClass.Identity(0xC6);
					dest[i + 1] = (sbyte)SupportClass.Identity(0xCD);
					return 0;
				}
				if (wc == '\u2F34')
				{
					dest[i] = (sbyte)SupportClass.Identity(0xC6);
					dest[i + 1] = (sbyte)SupportClass.Identity(0xCE);
					return 0;
				}
				if (wc == '\u2F35')
				{
					dest[i] = (sbyte)SupportClass.Identity(0xC6);
					dest[i + 1] = (sbyte)SupportClass.Identity(0xCF);
					return 0;
				}
				if (wc == '\u2F39')
				{
					dest[i] = (sbyte)SupportClass.Identity(0xC6);
					dest[i + 1] = (sbyte)SupportClass.Identity(0xD0);
					return 0;
				}
				if (wc == '\u2F3A')
				{
					dest[i] = (sbyte)SupportClass.Identity(0xC6);
					dest[i + 1] = (sbyte)SupportClass.Identity(0xD1);
					return 0;
				}
				if (wc == '\u2F41')
				{
					dest[i] = (sbyte)SupportClass.Identity(0xC6);
					dest[i + 1] = (sbyte)SupportClass.Identity(0xD2);
					return 0;
				}
				if (wc == '\u2F46')
				{
					dest[i] = (sbyte)SupportClass.Identity(0xC6);
					dest[i + 1] = (sbyte)SupportClass.Identity(0xD3);
					return 0;
				}
				if (wc == '\u2F67')
				{
					dest[i] = (sbyte)SupportClass.Identity(0xC6);
					dest[i + 1] = (sbyte)SupportClass.Identity(0xD4);
					return 0;
				}
				if (wc == '\u2F68')
				{
					dest[i] = (sbyte)SupportClass.Identity(0xC6);
					dest[i + 1] = (sbyte)SupportClass.Identity(0xD5);
					return 0;
				}
				if (wc == '\u2FA1')
				{
					dest[i] = (sbyte)SupportClass.Identity(0xC6);
					dest[i + 1] = (sbyte)SupportClass.Identity(0xD6);
					return 0;
				}
				if (wc == '\u2FAA')
				{
					dest[i] = (sbyte)SupportClass.Identity(0xC6);
					dest[i + 1] = (sbyte)SupportClass.Identity(0xD7);
					return 0;
				}
				break;
			case 0x30:
				// U+3005 - 0x2F25 = 0xE0, so U+3005..U+3007 become 0xC6E0..0xC6E2.
				if (wc >= '\u3005' && wc <= '\u3007')
				{
					dest[i] = (sbyte)SupportClass.Identity(0xC6);
					dest[i + 1] = (sbyte)(wc - 0x2F25);
					return 0;
				}
				// U+3038 - 0x2F6C = 0xCC, so U+3038..U+303A become 0xA2CC..0xA2CE.
				if (wc >= '\u3038' && wc <= '\u303A')
				{
					dest[i] = (sbyte)SupportClass.Identity(0xA2);
					dest[i + 1] = (sbyte)(wc - 0x2F6C);
					return 0;
				}
				if (wc >= '\u3041' && wc <= '\u3093')
				{
					// The range splits where row 0xC6 runs out: U+3058 - 0x2F5A = 0xFE is its last
					// cell. U+3059 moves to row 0xC7 at 0x3059 - 0x3019 = 0x40, and U+3093 ends at
					// 0xC77A.
					if (wc < '\u3059')
					{
						dest[i] = (sbyte)SupportClass.Identity(0xC6);
						dest[i + 1] = (sbyte)(wc - 0x2F5A);
					}
					else
					{
						dest[i] = (sbyte)SupportClass.Identity(0xC7);
						dest[i + 1] = (sbyte)(wc - 0x3019);
					}
					return 0;
				}
				if (wc == '\u309D')
				{
					dest[i] = (sbyte)SupportClass.Identity(0xC6);
					dest[i + 1] = (sbyte)SupportClass.Identity(0xDC);
					return 0; // 0xC6DC 309D
				}
				if (wc == '\u309E')
				{
					dest[i] = (sbyte)SupportClass.Identity(0xC6);
					dest[i + 1] = (sbyte)SupportClass.Identity(0xDD);
					return 0; // 0xC6DD 309E
				}
				if (wc >= '\u30A1' && wc <= '\u30F6')
				{
					dest[i] = (sbyte)SupportClass.Identity(0xC7);
					// Continues row 0xC7 from 0x7B: U+30A1..U+30A4 subtract 0x3026 to reach
					// 0x7B..0x7E. The offset then shrinks by 0x22 to skip trail bytes 0x7F..0xA0,
					// so U+30A5 lands on 0xA1 and U+30F6 on 0xF2.
					dest[i + 1] = (sbyte)(wc - (wc < '\u30A5' ? 0x3026 : 0x3004));
					return 0;
				}
				if (wc == '\u30FC')
				{
					dest[i] = (sbyte)SupportClass.Identity(0xC6);
					dest[i + 1] = (sbyte)SupportClass.Identity(0xE3);
					return 0; // 0xC6E3 30FC -
				}
				if (wc == '\u30FD')
				{
					dest[i] = (sbyte)SupportClass.Identity(0xC6);
					dest[i + 1] = (sbyte)SupportClass.Identity(0xDA);
					return 0; // 0xC6DA 30FD , unicode 2.0
				}
				if (wc == '\u30FE')
				{
					dest[i] = (sbyte)SupportClass.Identity(0xC6);
					dest[i + 1] = (sbyte)SupportClass.Identity(0xDB);
					return 0; // 0xC6DB 30FE . unicode 2.0
				}
				break;
			case 0x53:
				return -1;
			case 0x58:
				// Seven single code points spread over rows 0x58..0x92 fill 0xF9D6..0xF9DC, each
				// listed under its own high-byte case.
				if (wc == '\u58BB')
				{
					dest[i] = (sbyte)SupportClass.Identity(0xF9);
					dest[i + 1] = (sbyte)SupportClass.Identity(0xD9);
					return 0;
				}
				break;
			case 0x5A:
				if (wc == '\u5AFA')
				{
					dest[i] = (sbyte)SupportClass.Identity(0xF9);
					dest[i + 1] = (sbyte)SupportClass.Identity(0xDC);
					return 0;
				}
				break;
			case 0x5F:
				if (wc == '\u5F5E')
				{
					// U+5F5E maps to 0xC255, the only target in lead row 0xC2.
					dest[i] = (sbyte)SupportClass.Identity(0xC2);
					dest[i + 1] = (sbyte)SupportClass.Identity(0x55);
					return 0;
				}
				break;
			case 0x60:
				if (wc == '\u6052')
				{
					dest[i] = (sbyte)SupportClass.Identity(0xF9);
					dest[i + 1] = (sbyte)SupportClass.Identity(0xDA);
					return 0;
				}
				break;
			case 0x78:
				if (wc == '\u7881')
				{
					dest[i] = (sbyte)SupportClass.Identity(0xF9);
					dest[i + 1] = (sbyte)SupportClass.Identity(0xD6);
					return 0;
				}
				break;
			case 0x7C:
				if (wc == '\u7CA7')
				{
					dest[i] = (sbyte)SupportClass.Identity(0xF9);
					dest[i + 1] = (sbyte)SupportClass.Identity(0xDB);
					return 0;
				}
				break;
			case 0x88:
				if (wc == '\u88CF')
				{
					dest[i] = (sbyte)SupportClass.Identity(0xF9);
					dest[i + 1] = (sbyte)SupportClass.Identity(0xD8);
					return 0;
				}
				break;
			case 0x92:
				if (wc == '\u92B9')
				{
					dest[i] = (sbyte)SupportClass.Identity(0xF9);
					dest[i + 1] = (sbyte)SupportClass.Identity(0xD7);
					return 0;
				}
				break;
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
					// Same private-use formula as Big5ExtCharToByteConverter: 0x25*157 = 5809
					// cells cover U+E000..U+F6B0. For example, U+E000 gives k=0, l=0 and bytes
					// 0xFA 0x40, while U+F6B1..U+F6FF break to -1.
					int fb = wc - 0xE000;
					if (fb < 0x25*157)
					{
						int k = fb/157;
						int l = fb%157;
						dest[i] = (sbyte)(k + (k < 0x05 ? 0xFA : k < 0x18 ? 0x89 : 0x69));
						dest[i + 1] = (sbyte)(l + (l < 0x3F ? 0x40 : 0x62));
						return 0;
					}
				}
				break;
			case 0xFE:
				// U+FE51 and U+FE68 map as in the other converter, to 0xA14E and 0xA242.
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
				if (wc == '\uFF3B')
				{
					dest[i] = (sbyte)SupportClass.Identity(0xC6);
					dest[i + 1] = (sbyte)SupportClass.Identity(0xE4);
					return 0; // 0xC6E4 FF3B [
				}
				if (wc == '\uFF3C')
				{
					dest[i] = (sbyte)SupportClass.Identity(0xA2);
					dest[i + 1] = (sbyte)'@';
					return 0;
				}
				// U+FF3D and U+FF3E take row 0xC6 cells 0xE5 and 0xD9, while U+FF3C just above
				// keeps 0xA240 as in the other converter.
				if (wc == '\uFF3D')
				{
					dest[i] = (sbyte)SupportClass.Identity(0xC6);
					dest[i + 1] = (sbyte)SupportClass.Identity(0xE5);
					return 0;
				}
				if (wc == '\uFF3E')
				{
					dest[i] = (sbyte)SupportClass.Identity(0xC6);
					dest[i + 1] = (sbyte)SupportClass.Identity(0xD9);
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
				// Any other code point in U+FF00..U+FFFF is unmapped.
				return -1;
			}
			return -1;
		}

		/// <summary>
		/// Holds the trail bytes for lead 0xF9, one per code point U+2550..U+256C in order. Its 29
		/// entries must keep matching that range's length.
		/// </summary>
		private static readonly char[] BIG5_2003_2CHARSET_PAGE25 = new char[] {'\u00f9', '\u00f8', '\u00e6', '\u00ef', '\u00dd', '\u00e8', '\u00f1', '\u00df', '\u00ec', '\u00f5', '\u00e3', '\u00ee', '\u00f7', '\u00e5', '\u00e9', '\u00f2', '\u00e0', '\u00eb', '\u00f4', '\u00e2', '\u00e7', '\u00f0', '\u00de', '\u00ed', '\u00f6', '\u00e4', '\u00ea', '\u00f3', '\u00e1'};
	}
}
