namespace ixnefen.msg
{
	/// <summary>
	/// The reply types as the communication layer (IxneFenType4) names them.
	/// </summary>
	public class MTYPE
	{
		public const int CONNECT_REPLY = TbMsgType.TbMsgConnect_reply;
		public const int SESS_INFO_REPLY = TbMsgType.TbMsgSessInfo_reply;
		public const int OK_REPLY = TbMsgType.TbMsgOK_reply;
		public const int EREPLY = TbMsgType.TbMsgEreply;
		public const int CLIENT_SYNC = TbMsgType.TbMsgClientSync;

		public const int EXECUTE_RSET_REPLY = TbMsgType.TbMsgExecuteRset_reply;
		public const int EXECUTE_FETCH_COUNT_REPLY = TbMsgType.TbMsgExecuteCount_reply;
		public const int EXECUTE_NEED_DATA_REPLY = TbMsgType.TbMsgExecuteNeedData_reply;
		public const int EXECUTE_FETCH_PL_REPLY = TbMsgType.TbMsgExecutePrefetch_reply;
		public const int EXECUTE_FETCH_PL_FETCH_REPLY = TbMsgType.TbMsgExecutePsmPrefetch_reply;
		public const int EXECUTE_PL_REPLY = TbMsgType.TbMsgExecutePsm_reply;
		public const int ORA_PL_REPLY = TbMsgType.TbMsgExecuteCall_reply;
		public const int EXECUTE_UDT_PL_REPLY = TbMsgType.TbMsgExecuteUdtPsm_reply;

		/* replies to a direct execution (EXECDIR) */
		public const int EXECUTE_DIRECT_FETCH_REPLY = TbMsgType.TbMsgExecutePrefetch_reply;
		public const int EXECUTE_DIRECT_PL_REPLY = TbMsgType.TbMsgExecutePsm_reply;
		public const int EXECUTE_DIRECT_NONPL_REPLY = TbMsgType.TbMsgExecuteCall_reply;

		public const int FETCH_REPLY = TbMsgType.TbMsgFetch_reply;
		public const int BATCH_UPDATE_REPLY = TbMsgType.TbMsgBatchUpdate_reply;

		public const int LOB_LENGTH_REPLY = TbMsgType.TbMsgLobLength_reply;
		public const int LOB_READ_REPLY = TbMsgType.TbMsgLobRead_reply;
		public const int LOB_TRUNC_REPLY = TbMsgType.TbMsgLobTrunc_reply;
		public const int LOB_WRITE_REPLY = TbMsgType.TbMsgLobWrite_reply;
		public const int LOB_CREATE_TEMP_REPLY = TbMsgType.TbMsgLobCreateTemp_reply;
		public const int LOB_CLOSE_REPLY = TbMsgType.TbMsgLobClose_reply;
		public const int LOB_INLOB_REPLY = TbMsgType.TbMsgLobInlob_reply;
		public const int LOB_INSTR_REPLY = TbMsgType.TbMsgLobInstr_reply;
		public const int LOB_OPEN_REPLY = TbMsgType.TbMsgLobOpen_reply;
		public const int LONG_READ_REPLY = TbMsgType.TbMsgLongRead_reply;

		public const int DPL_PREPARE_REPLY = TbMsgType.TbMsgDplPrepare_reply;
		public const int DPL_LOAD_STREAM_REPLY = TbMsgType.TbMsgDplLoadStream_reply;
	}
}
