namespace ixnefen.data.charset
{
	public partial class MS949CharToByteConverter
	{
		private static readonly new short[] index1;
		private static readonly new string[] index2;

		static MS949CharToByteConverter()
		{
			int maxBytes;
			CodePageTable.buildCharToByte(949, out index1, out index2, out maxBytes);
		}
	}
}
