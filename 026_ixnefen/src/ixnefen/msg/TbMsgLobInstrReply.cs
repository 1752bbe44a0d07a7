/*
 * Reads an offset as two ints, offsetHigh then offsetLow, kept separate. serialize writes nothing,
 * and the constructor sets the TbMsgLobInstr_reply type.
 */
using ixnefen.msg.common;
using ixnefen.comm;

namespace ixnefen.msg
{
	public class TbMsgLobInstrReply : TbMsg
	{
		public int offsetHigh; // int
		public int offsetLow; // int

		public TbMsgLobInstrReply()
		{
			msgType = TbMsgType.TbMsgLobInstr_reply;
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
