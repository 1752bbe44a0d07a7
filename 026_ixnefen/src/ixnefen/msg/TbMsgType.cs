namespace ixnefen.msg
{
	/// <summary>
	/// Message types of the replies the server sends (the first int32 of the message header).
	/// The request types are the ones TbMsgSend writes.
	/// </summary>
	public class TbMsgType
	{
		public const int TbMsgSessInfo_reply = 2;

		public const int TbMsgConnect_reply = 1000;
		public const int TbMsgOK_reply = 1001;
		public const int TbMsgEreply = 1002;
		public const int TbMsgExecuteRset_reply = 1003;
		public const int TbMsgExecutePrefetch_reply = 1004;
		public const int TbMsgExecuteCount_reply = 1005;
		public const int TbMsgExecuteCall_reply = 1006;
		public const int TbMsgExecutePsm_reply = 1007;
		public const int TbMsgExecuteNeedData_reply = 1008;
		public const int TbMsgFetch_reply = 1009;
		public const int TbMsgBatchUpdate_reply = 1010;
		public const int TbMsgLobLength_reply = 1011;
		public const int TbMsgLobRead_reply = 1012;
		public const int TbMsgLobTrunc_reply = 1013;
		public const int TbMsgLobWrite_reply = 1014;
		public const int TbMsgLobCreateTemp_reply = 1015;
		public const int TbMsgLongRead_reply = 1016;
		public const int TbMsgDplPrepare_reply = 1017;
		public const int TbMsgDplLoadStream_reply = 1018;
		public const int TbMsgExecutePsmPrefetch_reply = 1019;
		public const int TbMsgExecuteUdtPsm_reply = 1020;
		public const int TbMsgLobClose_reply = 1021;
		public const int TbMsgLobInlob_reply = 1022;
		public const int TbMsgLobInstr_reply = 1023;
		public const int TbMsgLobOpen_reply = 1024;

		/* sent without a body: the server has nothing more to say about the request */
		public const int TbMsgClientSync = 1030;
	}
}
