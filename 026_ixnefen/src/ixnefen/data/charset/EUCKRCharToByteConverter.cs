namespace ixnefen.data.charset
{
	public class EUCKRCharToByteConverter : CharToByteDoubleByte
	{
		public EUCKRCharToByteConverter() : base(51949)
		{
		}
	}
}
