namespace ixnefen.data.charset
{
	public class MS949ByteToCharConverter : ByteToCharDoubleByte
	{
		private static readonly short[] table1;
		private static readonly string[] table2;

		static MS949ByteToCharConverter()
		{
			CodePageTable.buildByteToChar(949, out table1, out table2);
		}

		public MS949ByteToCharConverter()
		{
			index1 = table1;
			index2 = table2;
			start = 0;
			end = 255;
		}
	}
}
