/*
 * Decodes UTF-8 bytes in abyte0[i..j) into UTF-16 chars written at ac[k..l) and returns how many
 * chars were written. Sequences of one to three bytes give one char, a four-byte sequence gives a
 * surrogate pair, and a bad lead or continuation byte gives subChars[0]. Decoding stops early when
 * a sequence is cut off at j, with its bytes copied into savedBytes, or when the next char would
 * pass l.
 */
using System;

namespace ixnefen.data.charset
{
	public class UTF8ByteToCharConverter
	{
		protected internal bool subMode;
		protected internal char[] subChars = new char[]{'?'};
		private sbyte[] savedBytes;
		public UTF8ByteToCharConverter()
		{
            savedBytes = new sbyte[5];
		}
		public virtual int convert(sbyte[] abyte0, int i, int j, char[] ac, int k, int l)
		{
			int i1 = 0;
			int j1 = 0;
			int k1 = 0;
			char[] ac1 = new char[]{'\0', '\0'};
			int l1 = 0;
			if (k1 != 0)
			{
				sbyte[] abyte1 = new sbyte[j - i + k1];
				for (int i2 = 0; i2 < k1; i2++)
					abyte1[i2] = savedBytes[i2];
				Array.Copy((Array) abyte0, i, (Array) abyte1, k1, j - i);
				abyte0 = abyte1;
				i = 0;
				j = abyte1.Length;
				l1 = -k1;
				k1 = 0;
			}
			i1 = k;
			j1 = i;
			while (j1 < j)
			{
				int j2 = j1;
				// Masking with 255 turns the signed byte into 0..255 before the bit tests.
				int l2 = abyte0[(j1)++] & 255;
				sbyte byte0;
				if ((l2 & 128) == 0)
				{
					ac1[0] = (char) l2;
					byte0 = (sbyte) 1;
				}
				else if ((l2 & 224) == 192)
				{
					if (j1 >= j)
					{
						k1 = 1;
						savedBytes[0] = (sbyte) l2;
						break;
					}
					int k2 = abyte0[(j1)++] & 255;
					if ((k2 & 192) != 128)
					{
						j1 += l1;
						ac1[0] = subChars[0];
						byte0 = (sbyte) 1;
					}
					else
					{
						// For example, C3 A9 gives (3 << 6) | 41 = 233, which is é.
						ac1[0] = (char) (((l2 & 31) << 6) | ((k2 & 63)));
						byte0 = (sbyte) 1;
					}
				}
				else if ((l2 & 240) == 224)
				{
					if (j1 + 1 >= j)
					{
						savedBytes[0] = (sbyte) l2;
						if (j1 >= j)
							k1 = 1;
						else
						{
							k1 = 2;
							savedBytes[1] = abyte0[(j1)++];
						}
						break;
					}
					int l3 = abyte0[(j1)++] & 255;
					int i3 = abyte0[(j1)++] & 255;
					if ((l3 & 192) != 128 || (i3 & 192) != 128)
					{
						j1 += l1;
						ac1[0] = subChars[0];
						byte0 = (sbyte) 1;
					}
					else
					{
						ac1[0] = (char) (((l2 & 15) << 12) | (((l3 & 63)) << 6) | ((i3 & 63)));
						byte0 = (sbyte) 1;
					}
				}
				else if ((l2 & 248) == 240)
				{
					if (j1 + 2 >= j)
					{
						savedBytes[0] = (sbyte) l2;
						if (j1 >= j)
							k1 = 1;
						else if (j1 + 1 >= j)
						{
							k1 = 2;
							savedBytes[1] = abyte0[(j1)++];
						}
						else
						{
							k1 = 3;
							savedBytes[1] = abyte0[(j1)++];
							savedBytes[2] = abyte0[(j1)++];
						}
						break;
					}
					int j3 = abyte0[(j1)++] & 255;
					int k3 = abyte0[(j1)++] & 255;
					int l4 = abyte0[(j1)++] & 255;
					if ((j3 & 192) != 128 || (k3 & 192) != 128 || (l4 & 192) != 128)
					{
						j1 += l1;
						ac1[0] = subChars[0];
						byte0 = (sbyte) 1;
					}
					else
					{
						// For example, F0 9F 98 80 gives 0x1F600; subtracting 65536 leaves 62976,
						// so the pair is 55296+61 and 56320+512, that is D83D DE00.
						int i4 = ((7 & l2) << 18) | ((63 & j3) << 12) | ((63 & k3) << 6) | ((63 & l4));
						ac1[0] = (char) (((i4 - 65536) / 1024) + 55296);
						ac1[1] = (char) (((i4 - 65536) % 1024) + 56320);
						byte0 = (sbyte) 2;
					}
				}
				else
				{
					j1 += l1;
					ac1[0] = subChars[0];
					byte0 = (sbyte) 1;
				}
				// When the output has no room, j1 goes back to the start of this sequence, so a
				// surrogate pair is never split.
				if (i1 + byte0 > l)
				{
					j1 = j2;
					j1 += l1;
					break;
				}
				for (int j4 = 0; j4 < byte0; j4++)
					ac[i1 + j4] = ac1[j4];
				i1 += byte0;
			}
			j1 += l1;
			return i1 - k;
		}
	}
}
