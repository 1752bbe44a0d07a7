/*
 * Copies this class's index1 and index2 tables into the base converter's fields when constructed.
 */
namespace ixnefen.data.charset
{
	public partial class MS949CharToByteConverter : CharToByteDoubleByte
	{
		public MS949CharToByteConverter() : base()
		{
			// These assignments run only after base() has finished.
			base.index1 = index1;
			base.index2 = index2;
		}
	}
}
