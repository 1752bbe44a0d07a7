namespace ixnefen.util
{
	/// <summary>
	/// The counts an execution returns when no rows were counted.
	/// </summary>
	public class DmiConstants
	{
		/* query, DDL: no count */
		public const int UNINIT_UPDATECNT = -1;
		/* PSM block or call */
		public const int OBJECT_STATEMENT = 1;
	}
}
