namespace ixnefen.data.charset
{
	public class MS1252ByteToCharConverter : ByteToCharSingleByte
	{
		private static readonly string table = CodePageTable.buildSingleByte(1252);

		public MS1252ByteToCharConverter() : base(table)
		{
		}
	}
}
