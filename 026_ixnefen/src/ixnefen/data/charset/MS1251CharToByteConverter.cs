namespace ixnefen.data.charset
{
	public class MS1251CharToByteConverter : CharToByteDoubleByte
	{
		public MS1251CharToByteConverter() : base(1251)
		{
		}
	}
}
