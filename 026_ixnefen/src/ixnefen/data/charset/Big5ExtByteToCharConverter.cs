/*
 * Holds only substitution defaults: subMode set true, replacement character '?'.
 */
namespace ixnefen.data.charset
{
	public class Big5ExtByteToCharConverter
	{
		protected internal bool subMode = true;
		protected internal char[] subChars = new char[]{(char)'?'};
	}
}
