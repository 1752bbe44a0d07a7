using ixnefen.dbconst;

namespace ixnefen.msg
{
	/// <summary>
	/// Request types of the messages the communication layer writes itself
	/// (their bodies are laid out as those of the TbMsgSend method named beside them)
	/// and the flags of a bound value.
	/// </summary>
	public class TbOraDialect
	{
		/// <summary>
		/// These alias the DBConst codes, so a hand-written request always carries the same type
		/// code as the one its TbMsgSend method sends.
		/// </summary>
		public const int TB_TX_EXEC_PPID = DBConst.TBMSG_EXECUTE;
		public const int TB_TX_EXEC_SQL = DBConst.TBMSG_PREPARE_EXECUTE;
		public const int MTYPE_PUT_DATA = DBConst.TBMSG_PUT_DATA;
		public const int MTYPE_DPL_LOAD_STREAM = DBConst.TBMSG_DPL_LOAD_STREAM;
		public const int TB_TX_EXEC_PROC_UDT_SQL = DBConst.TBMSG_PREPARE_EXECUTE_UDT;
		public const int TB_TX_EXEC_PROC_UDT = DBConst.TBMSG_EXECUTE_UDT;

		/* XA request: prepare (see TbMsgXARequest) */
		public const int TX_PREPARE = TbMsgXARequest.PREPARE;

		/* low byte of the flags of a bound value (the direction 1, 2, 4 or 8 otherwise) */
		public const int MSG_NO_ACTION_AT_ALL = 0x00;
		/// <summary>
		/// 0x10 lies above the direction bits 1 to 8, so it never collides with a direction in the
		/// low byte.
		/// </summary>
		public const int MSG_NO_LIST_SIZE = 0x10;
	}
}
