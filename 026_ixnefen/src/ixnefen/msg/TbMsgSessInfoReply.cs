/*
 * Decodes a session-info reply from the stream: two integers, then a count, then that many NLS
 * parameter records, which TbNlsParam decodes one after another.
 */
using IxneFen = ixnefen.comm;

namespace ixnefen.msg
{
	public class TbMsgSessInfoReply : common.TbMsg
	{
		/* positions in nlsData: the server lists the NLS parameters in the order of their ids */
		public const int NLS_DATE_FMT = TbNlsParam.NLS_DATE_FMT;
		public const int NLS_TIMESTAMP_FMT = TbNlsParam.NLS_TIMESTAMP_FMT;

		public int sessionId;
		public int serialNo;
		public int nlsDataArrayCnt;
		public TbNlsParam[] nlsData = null;

		public TbMsgSessInfoReply()
		{
			// Message type 2 marks this reply, and the body size starts at zero.
			msgType = 2;
			msgBodySize = 0;
		}

		public override void serialize(IxneFen.TbStreamDataWriter writer)
		{
		}

		public override void deserialize(IxneFen.TbStreamDataReader reader)
		{
			sessionId = reader.readInt32();
			serialNo = reader.readInt32();
			// readhere : nlsDataArrayCnt
			int tmpCnt = reader.readInt32();
			// A count of 3 reads three records back to back. A count of zero or below leaves
			// nlsData null rather than an empty array.
			if (tmpCnt > 0)
			{
				nlsData = new TbNlsParam[tmpCnt];
				for (int i = 0; i < tmpCnt; i++)
				{
					nlsData[i] = new TbNlsParam();
					nlsData[i].deserialize(reader);
				}
			}
			else
			{
				nlsData = null;
			}
		}
	}
}
