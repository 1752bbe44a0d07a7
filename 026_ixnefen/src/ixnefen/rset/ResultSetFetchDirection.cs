namespace ixnefen.rset
{
	public class ResultSetFetchDirection
	{
		public const int FETCH_FORWARD = 1000;
		public const int FETCH_REVERSE = 1001;
		public const int FETCH_UNKNOWN = 1002;
	}
}
