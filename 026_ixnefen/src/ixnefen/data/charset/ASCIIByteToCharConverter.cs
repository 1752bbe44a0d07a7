/*
 * Turns bytes into chars one for one: non-negative bytes copy straight across, and negative ones
 * become the first substitution char.
 */
namespace ixnefen.data.charset
{

	public class ASCIIByteToCharConverter
	{
		protected internal bool subMode = true;
		protected internal char[] subChars = new char[]{'?'};

		public ASCIIByteToCharConverter() : base()
		{
		}

		/// <summary>
		/// j and l are exclusive end indices, not lengths; output stops at whichever end is reached
		/// first, and the count of chars written is returned.
		/// </summary>
		public virtual int convert(sbyte[] abyte0, int i, int j, char[] ac, int k, int l)
		{
			int destPos = 0;
			int srcPos = 0;
			destPos = k;
			srcPos = i;
			while (srcPos < j)
			{
				if (destPos >= l)
				{
					break;
				}
				sbyte value = abyte0[srcPos++];
				if (value >= 0)
				{
					ac[destPos++] = (char) value;
				}
				else if (subMode)
				{
					ac[destPos++] = subChars[0];
				}
				else
				{
					ac[destPos++] = subChars[0];
				}
			}
			return destPos - k;
		}
	}
}
