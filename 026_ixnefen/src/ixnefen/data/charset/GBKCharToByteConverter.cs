namespace ixnefen.data.charset
{
	public class GBKCharToByteConverter : CharToByteDoubleByte
	{
		public GBKCharToByteConverter() : base(936)
		{
		}
	}
}
