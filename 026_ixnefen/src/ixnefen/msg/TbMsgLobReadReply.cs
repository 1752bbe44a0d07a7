/*
 * Reads one length-prefixed chunk of raw bytes into data. A negative length throws an
 * invalid-protocol SQL exception.
 */
using ixnefen.comm;
using ixnefen.err;
using ixnefen.msg.common;


namespace ixnefen.msg
{
	public class TbMsgLobReadReply : TbMsg
	{
		public sbyte[] data; // rawdata
		public int dataLen;
		public TbMsgLobReadReply()
		{
			msgType = TbMsgType.TbMsgLobRead_reply;
			msgBodySize = 0;
		}

		public override void serialize(TbStreamDataWriter writer)
		{
		}

		public override void deserialize(TbStreamDataReader reader)
		{
			int tmpLen1;
			tmpLen1 = reader.readInt32();
			if (tmpLen1 < 0)
				throw TbError.newSQLException(TbError.INTERNAL_COMM_PROTOCOL_ERROR_INVALID_PROTOCOL, tmpLen1);
			// A zero length moves the read offset by 4 and leaves data as an empty array, never
			// null.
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
