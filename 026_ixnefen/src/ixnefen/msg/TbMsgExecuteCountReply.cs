/*
 * Reads the 8-byte ppid, then cntHigh and cntLow as two separate ints. This class does not combine
 * them into one count.
 */
using ixnefen.msg.common;
using ixnefen.comm;

namespace ixnefen.msg
{
	public class TbMsgExecuteCountReply : TbMsg
	{
		public int cntHigh; // int
		public int cntLow; // int

		public sbyte[] ppid = new sbyte[8]; // rawdata to send

		public TbMsgExecuteCountReply()
		{
            msgType = TbMsgType.TbMsgExecuteCount_reply;
			msgBodySize = 0;
		}

		public override void serialize(TbStreamDataWriter writer)
		{
		}

		public override void deserialize(TbStreamDataReader reader)
		{
			reader.readBytes(ppid, 0, 8);

			cntHigh = reader.readInt32();

			cntLow = reader.readInt32();
		}
	}
}
