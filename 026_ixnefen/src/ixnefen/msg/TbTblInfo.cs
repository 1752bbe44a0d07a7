/*
 * Holds two integers, gtid and then tabletNo. They are read from the stream in that order or set
 * together by set_Renamed.
 */
using IxneFen = ixnefen.comm;

namespace ixnefen.msg
{
	public class TbTblInfo
	{
		public int gtid;
		public int tabletNo;

		public TbTblInfo()
		{
		}

		public virtual void set_Renamed(int gtid, int tabletNo)
		{
			this.gtid = gtid;
			this.tabletNo = tabletNo;
		}

		public virtual void deserialize(IxneFen.TbStreamDataReader reader)
		{
			gtid = reader.readInt32();
			tabletNo = reader.readInt32();
		}
	}
}
