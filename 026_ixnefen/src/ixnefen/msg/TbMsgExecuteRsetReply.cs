/*
 * Reads a result-set execute reply. It takes the 8-byte ppid, then affectedCnt, csrId, colCnt and
 * hiddenColCnt, then a count-prefixed TbColumnDesc array.
 */
using ixnefen.comm;
using ixnefen.msg.common;


namespace ixnefen.msg
{
	public class TbMsgExecuteRsetReply : TbMsg
	{
		public int affectedCnt; // int
		public int csrId; // int
		public int colCnt; // int
		public int hiddenColCnt; // int

		public int colMetaArrayCnt;
		public TbColumnDesc[] colMeta; // array of TbColumnDesc

		public sbyte[] ppid = new sbyte[8]; // rawdata to send

		public TbMsgExecuteRsetReply()
		{
			msgType = TbMsgType.TbMsgExecuteRset_reply;
			msgBodySize = 0;
		}

		public override void serialize(TbStreamDataWriter writer)
		{
		}

		public override void deserialize(TbStreamDataReader reader)
		{
			// ppid is filled in place, so the same 8-byte array object is kept across reads.
			reader.readBytes(ppid, 0, 8);

			affectedCnt = reader.readInt32();

			csrId = reader.readInt32();

			colCnt = reader.readInt32();

			hiddenColCnt = reader.readInt32();

			int arrayCnt1;
			arrayCnt1 = reader.readInt32();
			// The array length comes from its own prefix, not from colCnt. Zero or less leaves
			// colMeta null.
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
