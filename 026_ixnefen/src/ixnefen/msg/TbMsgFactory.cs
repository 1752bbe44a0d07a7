/*
 * Maps a message type code to a fresh reply object of the matching class, whose fields stay at
 * their defaults until deserialize runs on it. Any code not listed in the switch raises an SQL
 * exception built by TbError, carrying the invalid-protocol code and the offending type.
 */
using ixnefen.err;
using ixnefen.msg.common;

namespace ixnefen.msg
{
	public class TbMsgFactory
	{
		/// <summary>
		/// A new instance is made on every call, so no reply object is shared between messages. A
		/// new reply type needs its own case here, or it falls into the default branch and throws.
		/// </summary>
		public static TbMsg createMessage(int msgType)
		{
			switch (msgType)
			{
				case TbMsgType.TbMsgConnect_reply:
					return new TbMsgConnectReply();
				case TbMsgType.TbMsgSessInfo_reply:
					return new TbMsgSessInfoReply();
				case TbMsgType.TbMsgExecuteRset_reply:
					return new TbMsgExecuteRsetReply();
				case TbMsgType.TbMsgExecutePrefetch_reply:
					return new TbMsgExecutePrefetchReply();
				case TbMsgType.TbMsgExecuteCount_reply:
					return new TbMsgExecuteCountReply();
				case TbMsgType.TbMsgExecuteCall_reply:
					return new TbMsgExecuteCallReply();
				case TbMsgType.TbMsgExecutePsm_reply:
					return new TbMsgExecutePsmReply();
				case TbMsgType.TbMsgExecuteNeedData_reply:
					return new TbMsgExecuteNeedDataReply();
				case TbMsgType.TbMsgFetch_reply:
					return new TbMsgFetchReply();
				case TbMsgType.TbMsgBatchUpdate_reply:
					return new TbMsgBatchUpdateReply();
				case TbMsgType.TbMsgLobLength_reply:
					return new TbMsgLobLengthReply();
				case TbMsgType.TbMsgLobRead_reply:
					return new TbMsgLobReadReply();
				case TbMsgType.TbMsgLobTrunc_reply:
					return new TbMsgLobTruncReply();
				case TbMsgType.TbMsgLobWrite_reply:
					return new TbMsgLobWriteReply();
				case TbMsgType.TbMsgLobCreateTemp_reply:
					return new TbMsgLobCreateTempReply();
				case TbMsgType.TbMsgLobOpen_reply:
					return new TbMsgLobOpenReply();
				case TbMsgType.TbMsgLobClose_reply:
					return new TbMsgLobCloseReply();
				case TbMsgType.TbMsgLobInstr_reply:
					return new TbMsgLobInstrReply();
				case TbMsgType.TbMsgLobInlob_reply:
					return new TbMsgLobInlobReply();
				case TbMsgType.TbMsgLongRead_reply:
					return new TbMsgLongReadReply();
				case TbMsgType.TbMsgDplPrepare_reply:
					return new TbMsgDplPrepareReply();
				case TbMsgType.TbMsgDplLoadStream_reply:
					return new TbMsgDplLoadStreamReply();
				case TbMsgType.TbMsgOK_reply:
					return new TbMsgOkReply();
				// TbMsgEreply is both the type constant and the class name of the error reply.
				case TbMsgType.TbMsgEreply:
					return new TbMsgEreply();
				case TbMsgType.TbMsgExecutePsmPrefetch_reply:
					return new TbMsgExecutePsmPrefetchReply();
				case TbMsgType.TbMsgExecuteUdtPsm_reply:
					return new TbMsgExecuteUdtPsmReply();
				// Unknown codes are not skipped; msgType is passed into the exception so the bad
				// value can be reported.
				default:
					throw TbError.newSQLException(TbError.INTERNAL_COMM_PROTOCOL_ERROR_INVALID_PROTOCOL, msgType);
			}
		}
	}
}
