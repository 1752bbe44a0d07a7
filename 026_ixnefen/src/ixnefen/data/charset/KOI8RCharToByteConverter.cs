namespace ixnefen.data.charset
{
	public class KOI8RCharToByteConverter : CharToByteDoubleByte
	{
		public KOI8RCharToByteConverter() : base(20866)
		{
		}
	}
}
