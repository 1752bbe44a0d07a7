/*
 * Reads an error reply: one flag int, then the error stack through the inherited
 * readErrorStackInfo. serialize writes nothing.
 */
using ixnefen.msg.common;
using ixnefen.comm;

namespace ixnefen.msg
{
	public class TbMsgEreply : TbMsgError
	{
		public int flag; // int
		public sbyte[] errorStack;
		public int errorStackLen;

		public TbMsgEreply()
		{
			msgType = TbMsgType.TbMsgEreply;
			msgBodySize = 0;
		}

		public override void serialize(TbStreamDataWriter writer)
		{
		}

		public override void deserialize(TbStreamDataReader reader)
		{
			flag = reader.readInt32();
			readErrorStackInfo(reader);
		}
	}
}
