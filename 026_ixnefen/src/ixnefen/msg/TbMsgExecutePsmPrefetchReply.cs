/*
 * Reads a reply that carries output parameters together with result-set data. The order is ppid, a
 * count-prefixed TbOutParam array, four count ints, a count-prefixed TbColumnDesc array, and
 * finally row count, completion flag and chunk size.
 */
using ixnefen.comm;
using ixnefen.msg.common;
namespace ixnefen.msg
{
	public class TbMsgExecutePsmPrefetchReply : TbMsg
	{
		public int paramDataArrayCnt;
		public TbOutParam[] paramData; /* array of TbOutParam */

		public int affectedCnt; /* int */
		public int csrId; /* int */
		public int colCnt; /* int */
		public int hiddenColCnt; /* int */

		public int colMetaArrayCnt;
		public TbColumnDesc[] colMeta; /* array of TbColumnDesc */

		public int rowCnt; /* int */
		public int isFetchCompleted; /* int */
		public int rowChunkSize; /* int */

		public sbyte[] ppid = new sbyte[8]; // rawdata to send

		public TbMsgExecutePsmPrefetchReply()
		{
			msgType = TbMsgType.TbMsgExecutePsmPrefetch_reply;
			msgBodySize = 0;
		}

		public override void serialize(TbStreamDataWriter writer)
		{
		}

		public override void deserialize(TbStreamDataReader reader)
		{
			reader.readBytes(ppid, 0, 8);

			int arrayCnt0;
			arrayCnt0 = reader.readInt32();
			// A count of zero or less gives a null paramData, and reading continues straight to
			// affectedCnt with no bytes skipped.
			if (arrayCnt0 > 0)
			{
				paramData = new TbOutParam[arrayCnt0];
				for (int arrayIdx0 = 0; arrayIdx0 < arrayCnt0; arrayIdx0++)
				{
					paramData[arrayIdx0] = new TbOutParam();
					paramData[arrayIdx0].deserialize(reader);
				}
			}
			else
			{
				paramData = null;
			}
			affectedCnt = reader.readInt32();

			csrId = reader.readInt32();

			colCnt = reader.readInt32();

			hiddenColCnt = reader.readInt32();

			int arrayCnt1;
			arrayCnt1 = reader.readInt32();
			// colMeta's length comes from its own prefix, not from colCnt or hiddenColCnt. A
			// prefix of zero or less leaves it null.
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
			// These last three ints are read in the same order as TbMsgFetchReply reads its whole
			// body.
			rowCnt = reader.readInt32();

			isFetchCompleted = reader.readInt32();

			rowChunkSize = reader.readInt32();
		}
	}
}
