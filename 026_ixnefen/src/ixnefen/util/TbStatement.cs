namespace ixnefen.util
{
	/// <summary>
	/// Flags of a batch execution and the counts it reports.
	/// </summary>
	public class TbStatement
	{
		public const int ALLOW_VARIOUS_ARRAY_PARAMS = 0x01;
		public const int ALLOW_DUP_BINDS_ON_PS = 0x02;
		public const int REMOTE_COMMIT_REQ = 0x04;

		/* a row of a batch that was executed, its count unknown */
		public const int EXECUTE_NOBIND = -2;
		public const int OBJECT_STATEMENT = DmiConstants.OBJECT_STATEMENT;
	}
}
