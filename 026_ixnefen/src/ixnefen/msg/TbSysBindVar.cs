/*
 * Decodes a bind value from the stream, in this order: a type, a length-prefixed byte array, and a
 * length-prefixed string.
 */
using IxneFen = ixnefen.comm;

namespace ixnefen.msg
{
	public class TbSysBindVar
	{
		public int type;
		public sbyte[] dtv = null;
		public int dtvLen;
		public string literal;

		public TbSysBindVar()
		{
		}

		public virtual void set_Renamed(int type, sbyte[] dtv, int dtvLen, string literal)
		{
			this.type = type;
			this.dtv = dtv;
			this.dtvLen = dtvLen;
			this.literal = literal;
		}

		public virtual void deserialize(IxneFen.TbStreamDataReader reader)
		{
			// readhere : type
			type = reader.readInt32();
			// readhere : dtvLen
			int tmpDtvLen = reader.readInt32();
			// A zero length calls moveReadOffset(4) and leaves dtv as an empty array, so callers
			// can test its Length instead of checking for null.
			if (tmpDtvLen != 0)
			{
				dtv = new sbyte[tmpDtvLen];
				reader.readPadBytes(dtv, 0, tmpDtvLen);
			}
			else
			{
				reader.moveReadOffset(4);
				dtv = new sbyte[0];
			}
			// readhere : literal.length
			int literalLen = reader.readInt32();
			literal = reader.readDBDecodedPadString(literalLen);
		}
	}
}
