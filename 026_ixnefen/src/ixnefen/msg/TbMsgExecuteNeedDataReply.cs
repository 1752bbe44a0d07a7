/*
 * Reads two ints in order, paramIndex then csrId. The constructor tags the message as
 * TbMsgExecuteNeedData_reply with a zero body size.
 */
using ixnefen.comm;
using ixnefen.msg.common;


namespace ixnefen.msg
{
	public class TbMsgExecuteNeedDataReply : TbMsg
	{
		public int paramIndex; // int
		public int csrId; // int

		public TbMsgExecuteNeedDataReply()
		{
			msgType = TbMsgType.TbMsgExecuteNeedData_reply;
			msgBodySize = 0;
		}

		public override void serialize(TbStreamDataWriter writer)
		{
		}

		public override void deserialize(TbStreamDataReader reader)
		{
			paramIndex = reader.readInt32();
			csrId = reader.readInt32();
		}
	}
}
