/*
 * Char-to-byte converter that only fixes the base arguments to 1 and false and inherits all
 * conversion.
 */
namespace ixnefen.data.charset
{
	public class UTF16CharToByteConverter:UnicodeCharToByteConverter
	{
		public UTF16CharToByteConverter():base(1, false)
		{
		}
	}
}
