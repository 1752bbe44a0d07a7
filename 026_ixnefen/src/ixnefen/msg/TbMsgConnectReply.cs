/*
 * Decodes the server's connect reply in fixed order. It reads protocol numbers, charset, two
 * server flags, version ints and two length-prefixed product strings, then four more ints.
 * serialize writes nothing.
 */
using ixnefen.comm;
using ixnefen.msg.common;

namespace ixnefen.msg
{
	public class TbMsgConnectReply : TbMsg
	{
		public int protocolMajor; // int
		public int protocolMinor; // int
		public int charset; // int
		public int svrIsBigendian; // int
		public int svrIsNanobase; // int
		public int TBMajor; // int
		public int TBMinor; // int

		public string TBProductName; // PADSTRING
		public string TBProductVersion; // PADSTRING

		public int mthrPid; // int
		public int cps; // int
		public int ncharset; // int
		public int flags; // int

		public TbMsgConnectReply()
		{
			msgType = TbMsgType.TbMsgConnect_reply;
			msgBodySize = 0;
		}

		public override void serialize(TbStreamDataWriter writer)
		{
		}
		public override void deserialize(TbStreamDataReader reader)
		{
			protocolMajor = reader.readInt32();
			protocolMinor = reader.readInt32();

			charset = reader.readInt32();

			// svrIsBigendian and svrIsNanobase are kept as raw ints, and this class does no
			// conversion to booleans.
			svrIsBigendian = reader.readInt32();
			svrIsNanobase = reader.readInt32();

			TBMajor = reader.readInt32();
			TBMinor = reader.readInt32();
			int tmpLen;
			// tmpLen is reused because each string is preceded by its own int length, read just
			// before it.
			tmpLen = reader.readInt32();
			TBProductName = reader.readDBDecodedPadString(tmpLen);
			tmpLen = reader.readInt32();
			TBProductVersion = reader.readDBDecodedPadString(tmpLen);

			mthrPid = reader.readInt32();

			cps = reader.readInt32();

			ncharset = reader.readInt32();

			flags = reader.readInt32();
		}
	}
}
