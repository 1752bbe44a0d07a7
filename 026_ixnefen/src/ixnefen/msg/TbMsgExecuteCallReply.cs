/*
 * Reads a call reply. An 8-byte ppid is copied into its preallocated array, then a count-prefixed
 * array of TbOutParam values is deserialized in order.
 */
using ixnefen.msg.common;
using ixnefen.comm;

namespace ixnefen.msg
{
	public class TbMsgExecuteCallReply : TbMsg
	{		
		public int paramDataArrayCnt;
		public TbOutParam[] paramData; // array of TbOutParam

		public sbyte[] ppid = new sbyte[8]; // rawdata to send

		public TbMsgExecuteCallReply()
		{
			msgType = TbMsgType.TbMsgExecuteCall_reply;
			msgBodySize = 0;
		}

		public override void serialize(TbStreamDataWriter writer)
		{
		}

		public override void deserialize(TbStreamDataReader reader)
		{
			reader.readBytes(ppid, 0, 8);

			int arrayCnt1;
			arrayCnt1 = reader.readInt32();
			// Zero or negative counts set paramData to null, so a reply with no output parameters
			// yields null, not an empty array.
			if (arrayCnt1 > 0)
			{
				paramData = new TbOutParam[arrayCnt1];
				for (int arrayIdx1 = 0; arrayIdx1 < arrayCnt1; arrayIdx1++)
				{
					paramData[arrayIdx1] = new TbOutParam();
					paramData[arrayIdx1].deserialize(reader);
				}
			}
			else
			{
				paramData = null;
			}
		}
	}
}
