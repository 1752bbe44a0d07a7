/*
 * Reads a batch update reply. It takes the executed count, then a count-prefixed array of
 * TbAffectedCnt entries deserialized one by one, then the inherited error stack through
 * readErrorStackInfo.
 */
using ixnefen.comm;
using ixnefen.msg.common;


namespace ixnefen.msg
{
	public class TbMsgBatchUpdateReply : TbMsgError
	{
		public int executedCnt; /* int */

		public int affectedCntArrayCnt;
		public TbAffectedCnt[] affectedCnt; /* array of TbAffectedCnt*/

		public sbyte[] errorStack;
		public int errorStackLen;

		public TbMsgBatchUpdateReply(): base()
		{
			msgType = TbMsgType.TbMsgBatchUpdate_reply;
			msgBodySize = 0;
		}

		public override void serialize(TbStreamDataWriter writer)
		{
		}

		public override void deserialize(TbStreamDataReader reader)
		{
			executedCnt = reader.readInt32();
			int arrayCnt1;
			arrayCnt1 = reader.readInt32();
			// A count of zero or less leaves affectedCnt null, so an empty result has no array at
			// all.
			if (arrayCnt1 > 0)
			{
				affectedCnt = new TbAffectedCnt[arrayCnt1];
				for (int arrayIdx1 = 0; arrayIdx1 < arrayCnt1; arrayIdx1++)
				{
					affectedCnt[arrayIdx1] = new TbAffectedCnt();
					affectedCnt[arrayIdx1].deserialize(reader);
				}
			}
			else
			{
				affectedCnt = null;
			}
			readErrorStackInfo(reader);
		}
	}
}
