/*
 * Holds index statistics read in fixed order: two ints, then two 8-byte raw fields copied into
 * preallocated arrays, then blevel.
 */
using ixnefen.comm;

namespace ixnefen.msg
{
	public class TbIdxInfo
	{
		public int blkcnt; // int
		public int leafblkcnt; // int
		public sbyte[] distinctkey = new sbyte[8]; // rawdata to send
		public sbyte[] clufac = new sbyte[8]; // rawdata to send
		public int blevel; // int

		public virtual void set_Renamed(int blkcnt, int leafblkcnt, sbyte[] distinctkey, sbyte[] clufac, int blevel)
		{

			this.blkcnt = blkcnt;

			this.leafblkcnt = leafblkcnt;

			this.distinctkey = distinctkey;

			this.clufac = clufac;

			this.blevel = blevel;
		}

		public virtual void deserialize(TbStreamDataReader reader)
		{
			blkcnt = reader.readInt32();

			leafblkcnt = reader.readInt32();

			// distinctkey and clufac stay as raw bytes, and this class does not turn them into
			// numbers.
			reader.readBytes(distinctkey, 0, 8);

			reader.readBytes(clufac, 0, 8);

			blevel = reader.readInt32();
		}
	}
}
