namespace ixnefen.data.charset
{
	public class KOI8RByteToCharConverter : ByteToCharSingleByte
	{
		private static readonly string table = CodePageTable.buildSingleByte(20866);

		public KOI8RByteToCharConverter() : base(table)
		{
		}
	}
}
