/*
 * Byte-to-char converter that only fixes the base arguments to 1 and false and inherits all
 * conversion.
 */
namespace ixnefen.data.charset
{
	public class UTF16ByteToCharConverter:UnicodeByteToCharConverter
	{
		public UTF16ByteToCharConverter():base(1, false)
		{
		}
	}
}
