namespace ixnefen.data.charset
{
	public class MS1252CharToByteConverter : CharToByteDoubleByte
	{
		public MS1252CharToByteConverter() : base(1252)
		{
		}
	}
}
