namespace ixnefen.data.charset
{
	public class ISO8859P9CharToByteConverter : CharToByteDoubleByte
	{
		public ISO8859P9CharToByteConverter() : base(28599)
		{
		}
	}
}
