/*
 * Reads a fetch reply as three ints in order: rowCnt, isFetchCompleted and rowChunkSize.
 * isFetchCompleted stays an int rather than a bool.
 */
using ixnefen.msg.common;
using ixnefen.comm;

namespace ixnefen.msg
{
	public class TbMsgFetchReply : TbMsg
	{
		public int rowCnt; // int
		public int isFetchCompleted; // int
		public int rowChunkSize; // int

		public TbMsgFetchReply()
		{
			msgType = TbMsgType.TbMsgFetch_reply;
			msgBodySize = 0;
		}

		public override void serialize(TbStreamDataWriter writer)
		{
		}

		public override void deserialize(TbStreamDataReader reader)
		{
			rowCnt = reader.readInt32();

			isFetchCompleted = reader.readInt32();

			rowChunkSize = reader.readInt32();
		}
	}
}
