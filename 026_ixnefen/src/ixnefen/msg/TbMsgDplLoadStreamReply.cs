/*
 * Reads the Dpl load-stream reply. It takes rowCnt, returnCode and a dummy int in that order, then
 * the inherited error stack through readErrorStackInfo.
 */
using ixnefen.msg.common;
using ixnefen.comm;

namespace ixnefen.msg
{
	public class TbMsgDplLoadStreamReply : TbMsgError
	{
		public int rowCnt; // int
		public int returnCode; // int
		public int dummy; // int
		public byte[] errorStack;
		public int errorStackLen;

		public TbMsgDplLoadStreamReply()
            : base()
		{
			msgType = TbMsgType.TbMsgDplLoadStream_reply;
			msgBodySize = 0;
		}

		public override void serialize(TbStreamDataWriter writer)
		{
		}

		public override void deserialize(TbStreamDataReader reader)
		{
			rowCnt = reader.readInt32();

			returnCode = reader.readInt32();

			// dummy must still be read to step past its slot before the error stack.
			dummy = reader.readInt32();
			readErrorStackInfo(reader);
		}
	}
}
