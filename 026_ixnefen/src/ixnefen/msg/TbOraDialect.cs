namespace ixnefen.msg
{
	/// <summary>
	/// Request types of the messages the communication layer writes itself
	/// (their bodies are laid out as those of the TbMsgSend method named beside them)
	/// and the flags of a bound value.
	/// </summary>
	public class TbOraDialect
	{
		public const int TB_TX_EXEC_PPID = 5;           // EXECUTE
		public const int TB_TX_EXEC_SQL = 7;            // PREPARE_EXECUTE
		public const int MTYPE_PUT_DATA = 54;           // PUT_DATA
		public const int MTYPE_DPL_LOAD_STREAM = 57;    // DPL_LOAD_STREAM
		public const int TB_TX_EXEC_PROC_UDT_SQL = 184; // PREPARE_EXECUTE_UDT
		public const int TB_TX_EXEC_PROC_UDT = 185;     // EXECUTE_UDT

		/* XA request: prepare (see TbMsgXARequest) */
		public const int TX_PREPARE = TbMsgXARequest.PREPARE;

		/* low byte of the flags of a bound value (the direction 1, 2, 4 or 8 otherwise) */
		public const int MSG_NO_ACTION_AT_ALL = 0x00;
		public const int MSG_NO_LIST_SIZE = 0x10;
	}
}
