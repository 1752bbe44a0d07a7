/*
 * Reads a length as two ints, lenHigh then lenLow, which are left uncombined. The constructor tags
 * the message TbMsgLobLength_reply with a zero body size.
 */
using ixnefen.comm;
using ixnefen.msg.common;


namespace ixnefen.msg
{
	public class TbMsgLobLengthReply : TbMsg
	{
		public int lenHigh; // int
		public int lenLow; // int
		public TbMsgLobLengthReply()
		{
			msgType = TbMsgType.TbMsgLobLength_reply;
			msgBodySize = 0;
		}

		public override void serialize(TbStreamDataWriter writer)
		{
		}

		public override void deserialize(TbStreamDataReader reader)
		{
			lenHigh = reader.readInt32();

			lenLow = reader.readInt32();
		}
	}
}
