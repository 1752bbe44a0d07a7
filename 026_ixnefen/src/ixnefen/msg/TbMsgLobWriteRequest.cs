namespace ixnefen.msg
{
	/// <summary>
	/// Position of a LOB_WRITE packet in a write that is split over several packets.
	/// </summary>
	public class TbMsgLobWriteRequest
	{
		public const int FIRST_REQ = 0x1;
		public const int LAST_REQ = 0x2;
	}
}
