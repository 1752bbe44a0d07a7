namespace ixnefen.data.charset
{
	public class GBKByteToCharConverter : ByteToCharDoubleByte
	{
		private static readonly short[] table1;
		private static readonly string[] table2;

		static GBKByteToCharConverter()
		{
			CodePageTable.buildByteToChar(936, out table1, out table2);
		}

		public GBKByteToCharConverter()
		{
			index1 = table1;
			index2 = table2;
			start = 0;
			end = 255;
		}
	}
}
