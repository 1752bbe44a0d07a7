namespace ixnefen.data.charset
{
	public class MS950CharToByteConverter : CharToByteDoubleByte
	{
		public MS950CharToByteConverter() : base(950)
		{
		}
	}
}
