namespace ixnefen.data.charset
{
	public class ISO8859P9ByteToCharConverter : ByteToCharSingleByte
	{
		private static readonly string table = CodePageTable.buildSingleByte(28599);

		public ISO8859P9ByteToCharConverter() : base(table)
		{
		}
	}
}
