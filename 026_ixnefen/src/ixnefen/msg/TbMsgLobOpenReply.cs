/*
 * Reads lobType, then a length-prefixed raw locator into slobLoc. A negative length is rejected
 * with an invalid-protocol SQL exception.
 */
using ixnefen.comm;
using ixnefen.err;
using ixnefen.msg.common;


namespace ixnefen.msg
{
	public class TbMsgLobOpenReply : TbMsg
	{
		public int lobType; // int
		public sbyte[] slobLoc; // rawdata
		public int slobLocLen;
		public TbMsgLobOpenReply()
		{
			msgType = TbMsgType.TbMsgLobOpen_reply;
			msgBodySize = 0;
		}

		public override void serialize(TbStreamDataWriter writer)
		{
		}

		public override void deserialize(TbStreamDataReader reader)
		{
			lobType = reader.readInt32();

			int tmpLen1;
			tmpLen1 = reader.readInt32();
			if (tmpLen1 < 0)
				throw TbError.newSQLException(TbError.INTERNAL_COMM_PROTOCOL_ERROR_INVALID_PROTOCOL, tmpLen1);
			// A length of 0 skips 4 bytes and stores an empty array. A positive length such as 16
			// allocates 16 bytes and reads them through readPadBytes.
			if (tmpLen1 != 0)
			{
				slobLoc = new sbyte[tmpLen1];
				reader.readPadBytes(slobLoc, 0, tmpLen1);
			}
			else
			{
				reader.moveReadOffset(4);
				this.slobLoc = new sbyte[0];
			}
		}
	}
}
