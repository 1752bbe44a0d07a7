namespace ixnefen.dpl
{
	/// <summary>
	/// Offsets in a direct path load stream message and the flag of a continued batch update.
	/// </summary>
	public class DPL
	{
		public const int PARTIAL_FLAG_OFFSET = 16;
		public const int INFO_SIZE_OFFSET = 20;

		/* a batch update packet that continues the rows of the packet before */
		public const int CONT_BATCH_UPDATE = 0x08;
	}
}
