/*
 * Decodes a record made of three integers (rthId, rbaSeqno, rbaBlkno) followed by a
 * length-prefixed byte array stored in logblks.
 */
using IxneFen = ixnefen.comm;

namespace ixnefen.msg
{
	public class TbThreadLog
	{
		public int rthId;
		public int rbaSeqno;
		public int rbaBlkno;
		public sbyte[] logblks = null;
		public int logblksLen;

		public TbThreadLog()
		{
		}

		public virtual void set_Renamed(int rthId, int rbaSeqno, int rbaBlkno, sbyte[] logblks, int logblksLen)
		{
			this.rthId = rthId;
			this.rbaSeqno = rbaSeqno;
			this.rbaBlkno = rbaBlkno;
			this.logblks = logblks;
			this.logblksLen = logblksLen;
		}

		public virtual void deserialize(IxneFen.TbStreamDataReader reader)
		{
			rthId = reader.readInt32();
			rbaSeqno = reader.readInt32();
			rbaBlkno = reader.readInt32();
			// readhere : logblks.length
			int tmpLogblksLen = reader.readInt32();
			// A length of 4096 allocates 4096 bytes and reads them through readPadBytes. A length
			// of zero calls moveReadOffset(4) and stores an empty array instead.
			if (tmpLogblksLen != 0)
			{
				logblks = new sbyte[tmpLogblksLen];
				reader.readPadBytes(logblks, 0, tmpLogblksLen);
			}
			else
			{
				reader.moveReadOffset(4);
				logblks = new sbyte[0];
			}
		}
	}
}
