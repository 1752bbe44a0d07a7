/*
 * Decodes bytes one to one through the string byteToCharTable, replacing unmapped bytes with
 * subChars[0].
 */
namespace ixnefen.data.charset
{
	public class ByteToCharSingleByte
	{
		protected internal string byteToCharTable;

		public virtual string ByteToCharTable
		{
			get
			{
				return byteToCharTable;
			}
		}

		protected internal bool subMode = true;
		protected internal char[] subChars = new char[]{(char)'?'};

		public ByteToCharSingleByte()
		{
		}

		public ByteToCharSingleByte(string byteToCharTable)
		{
			this.byteToCharTable = byteToCharTable;
		}

		protected internal virtual char getUnicode(int i)
		{
			// Adding 128 maps sbyte -128..127 to 0..255, so entry 0 holds byte 0x80 and entry 128
			// holds byte 0x00; for example, 0xA1 (-95) reads entry 33.
			int j = i + 128;
			return j >= byteToCharTable.Length || j < 0 ? '\uFFFD' : byteToCharTable[j];
		}

		public virtual int convert(sbyte[] abyte0, int i, int j, char[] ac, int k, int l)
		{
			int n = 0;
			int m = 0;

			n = k;
			m = i;
			for (; m < j; m++)
			{
				int ia = abyte0[m];
				char c = getUnicode(ia);
				if (c == 0xFFFD)
				{
					if (subMode)
					{

						c = subChars[0];
					}
					else
					{
						c = subChars[0];
					}
				}
				// A full output buffer stops the loop; the result is the count of chars written.
				if (n >= l)
				{
					break;
				}
				ac[n] = c;
				n++;
			}
			int result = n - k;
			return result;
		}
	}
}
