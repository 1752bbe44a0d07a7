/*
 * Reads the 8-byte ppid, then a count-prefixed array of TbOutParamAssArray entries, each
 * deserialized from the same reader in stream order.
 */
using ixnefen.comm;
using ixnefen.msg.common;


namespace ixnefen.msg
{
	public class TbMsgExecuteUdtPsmReply : TbMsg
	{
		public int paramDataArrayCnt;
		public TbOutParamAssArray[] paramData; // array of TbOutParamAssArray

		public sbyte[] ppid = new sbyte[8]; // rawdata to send

		public TbMsgExecuteUdtPsmReply() : base()
		{
			msgType = TbMsgType.TbMsgExecuteUdtPsm_reply;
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
			// When the count is zero or negative, paramData is set to null instead of an empty
			// array.
			if (arrayCnt1 > 0)
			{
				paramData = new TbOutParamAssArray[arrayCnt1];
				for (int arrayIdx1 = 0; arrayIdx1 < arrayCnt1; arrayIdx1++)
				{
					paramData[arrayIdx1] = new TbOutParamAssArray();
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
