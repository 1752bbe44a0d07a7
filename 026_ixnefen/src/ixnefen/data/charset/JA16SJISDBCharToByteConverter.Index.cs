namespace ixnefen.data.charset
{
	public partial class JA16SJISDBCharToByteConverter
	{
		private static readonly new short[] index1;
		private static readonly new string[] index2;

		static JA16SJISDBCharToByteConverter()
		{
			int maxBytes;
			CodePageTable.buildCharToByte(932, out index1, out index2, out maxBytes);
		}
	}
}
