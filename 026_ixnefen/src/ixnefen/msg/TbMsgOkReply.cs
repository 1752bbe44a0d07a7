/*
 * Reads the OK reply body: an int length, then the warning text from readDBDecodedPadString,
 * stored in warningMsg.
 */
using ixnefen.comm;
using ixnefen.msg.common;

namespace ixnefen.msg
{
	public class TbMsgOkReply : TbMsg
	{
		public string warningMsg; // padstring

		public TbMsgOkReply()
		{
			msgType = TbMsgType.TbMsgOK_reply;
			msgBodySize = 0;
		}

		public override void serialize(TbStreamDataWriter writer)
		{
		}

		public override void deserialize(TbStreamDataReader reader)
		{
			int tmpLen = reader.readInt32();
			warningMsg = reader.readDBDecodedPadString(tmpLen);
		}
	}
}
