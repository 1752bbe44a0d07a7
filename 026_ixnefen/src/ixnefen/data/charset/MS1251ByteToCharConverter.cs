namespace ixnefen.data.charset
{
	public class MS1251ByteToCharConverter : ByteToCharSingleByte
	{
		private static readonly string table = CodePageTable.buildSingleByte(1251);

		public MS1251ByteToCharConverter() : base(table)
		{
		}
	}
}
