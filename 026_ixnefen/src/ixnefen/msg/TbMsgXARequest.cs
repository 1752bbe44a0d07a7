namespace ixnefen.msg
{
	/// <summary>
	/// The request of an XA message (its first int).
	/// </summary>
	public class TbMsgXARequest
	{
		public const int START = 1;
		public const int END = 2;
		public const int PREPARE = 3;
		public const int COMMIT = 4;
		public const int ROLLBACK = 5;
	}
}
