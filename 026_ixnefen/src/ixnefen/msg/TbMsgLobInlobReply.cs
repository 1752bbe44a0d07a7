/*
 * Reads an offset as two ints, offsetHigh then offsetLow, kept separate. serialize writes nothing,
 * and the constructor sets the TbMsgLobInlob_reply type.
 */
using ixnefen.comm;
using ixnefen.msg.common;


namespace ixnefen.msg
{
	public class TbMsgLobInlobReply : TbMsg
	{
		public int offsetHigh; // int
		public int offsetLow; // int
		public TbMsgLobInlobReply()
		{
			msgType = TbMsgType.TbMsgLobInlob_reply;
			msgBodySize = 0;
		}

		public override void serialize(TbStreamDataWriter writer)
		{
		}

		public override void deserialize(TbStreamDataReader reader)
		{
			offsetHigh = reader.readInt32();

			offsetLow = reader.readInt32();
		}
	}
}
