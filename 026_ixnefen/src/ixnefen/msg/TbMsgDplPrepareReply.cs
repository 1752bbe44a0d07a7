/*
 * Reads a count-prefixed list of TbColumnDesc, one per column, each deserialized in turn from the
 * same reader.
 */
using ixnefen.comm;
using ixnefen.msg.common;

namespace ixnefen.msg
{
	public class TbMsgDplPrepareReply : TbMsg
	{
		public int colMetaArrayCnt;
		public TbColumnDesc[] colMeta; // array of TbColumnDesc

		public TbMsgDplPrepareReply()
		{
			msgType = TbMsgType.TbMsgDplPrepare_reply;
			msgBodySize = 0;
		}

		public override void serialize(TbStreamDataWriter writer)
		{
		}

		public override void deserialize(TbStreamDataReader reader)
		{
			int arrayCnt1;
			arrayCnt1 = reader.readInt32();
			// A count of zero or less leaves colMeta null rather than an empty array, so callers
			// must handle null.
			if (arrayCnt1 > 0)
			{
				colMeta = new TbColumnDesc[arrayCnt1];
				for (int arrayIdx1 = 0; arrayIdx1 < arrayCnt1; arrayIdx1++)
				{
					colMeta[arrayIdx1] = new TbColumnDesc();
					colMeta[arrayIdx1].deserialize(reader);
				}
			}
			else
			{
				colMeta = null;
			}
		}
	}
}
