using ixnefen.dbconst;

namespace ixnefen.msg
{
	/// <summary>
	/// The 16 byte message header, big endian: int32 message type, int32 body length,
	/// int64 (written 0 by the client). Requests composed by hand use the codes below.
	/// </summary>
	public class TbMsgHeader
	{
		public const int HDR_SIZE = DBConst.TBMSG_HDR_SIZE;
		/// <summary>
		/// The fields sit back to back: type at 0..3, body length at 4..7 and the eight byte field
		/// at 8..15. Together they fill the 16 byte header.
		/// </summary>
		public const int HDR_MSG_TYPE_OFFSET = 0;
		public const int HDR_DATA_SIZE_OFFSET = 4;
		public const int HDR_DATA_SIZE_SIZE = 4;
		public const int HDR_QPS_SIZE_OFFSET = 8;
		public const int HDR_QPS_SIZE_SIZE = 8;

		/* batch update: the body of PREPARE_BATCHUPDATE (sql, 5 ints, flag + value for each value) */
		public const int TB_TX_EXEC_BIND = 31;
		/* batch update 2: sql, 6 ints, the meta of each parameter, the values without padding */
		public const int TB_TX_EXEC_BATCH_UPDATE_2 = 32;
	}
}
