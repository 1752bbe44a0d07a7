/*
 * Reads isLastData, then two length-prefixed raw fields, longLoc and data, both decoded by the
 * same rule. A negative length throws, zero skips 4 bytes and yields an empty array, and a
 * positive length reads that many bytes.
 */
using ixnefen.comm;
using ixnefen.err;
using ixnefen.msg.common;


namespace ixnefen.msg
{
	public class TbMsgLongReadReply : TbMsg
	{
		public int isLastData; // int
		public sbyte[] longLoc; // rawdata
		public int longLocLen;
		public sbyte[] data; // rawdata
		public int dataLen;
		public TbMsgLongReadReply()
		{
			msgType = TbMsgType.TbMsgLongRead_reply;
			msgBodySize = 0;
		}

		public override void serialize(TbStreamDataWriter writer)
		{
		}

		public override void deserialize(TbStreamDataReader reader)
		{
			isLastData = reader.readInt32();

			int tmpLen1;
			tmpLen1 = reader.readInt32();
			if (tmpLen1 < 0)
				throw TbError.newSQLException(TbError.INTERNAL_COMM_PROTOCOL_ERROR_INVALID_PROTOCOL, tmpLen1);
			if (tmpLen1 != 0)
			{
				longLoc = new sbyte[tmpLen1];
				reader.readPadBytes(longLoc, 0, tmpLen1);
			}
			else
			{
				reader.moveReadOffset(4);
				this.longLoc = new sbyte[0];
			}

			// tmpLen1 is reused here. data's length prefix comes right after longLoc's bytes, or
			// after the 4 skipped bytes when longLoc was empty.
			tmpLen1 = reader.readInt32();
			if (tmpLen1 < 0)
				throw TbError.newSQLException(TbError.INTERNAL_COMM_PROTOCOL_ERROR_INVALID_PROTOCOL, tmpLen1);
			if (tmpLen1 != 0)
			{
				data = new sbyte[tmpLen1];
				reader.readPadBytes(data, 0, tmpLen1);
			}
			else
			{
				reader.moveReadOffset(4);
				this.data = new sbyte[0];
			}
		}
	}
}
