namespace ixnefen.data.charset
{
	public class ISO8859P5CharToByteConverter : CharToByteDoubleByte
	{
		public ISO8859P5CharToByteConverter() : base(28595)
		{
		}
	}
}
