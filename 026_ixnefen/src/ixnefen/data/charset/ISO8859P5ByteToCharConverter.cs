namespace ixnefen.data.charset
{
	public class ISO8859P5ByteToCharConverter : ByteToCharSingleByte
	{
		private static readonly string table = CodePageTable.buildSingleByte(28595);

		public ISO8859P5ByteToCharConverter() : base(table)
		{
		}
	}
}
