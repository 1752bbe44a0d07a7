/*
 * Constructor passes this class's index1 and index2 values to the double-byte base converter.
 */
namespace ixnefen.data.charset
{
	public partial class JA16SJISDBCharToByteConverter : CharToByteDoubleByte
	{
		public JA16SJISDBCharToByteConverter()
		{
			base.index1 = index1;
			base.index2 = index2;
		}
	}
}
