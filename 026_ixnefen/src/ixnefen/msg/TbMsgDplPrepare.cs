namespace ixnefen.msg
{
	/// <summary>
	/// Flags of the direct path load prepare request.
	/// </summary>
	public class TbMsgDplPrepare
	{
		public const int LOG_FLAG_NOLOGGING = 0;
		public const int LOG_FLAG_LOGGING = 1;
		public const int NON_PARALLEL = 0;
		public const int PARALLEL_FLAG = 1;
	}
}
