/*
 * Holds a single integer idxGtid, read as one integer from the stream or set by set_Renamed.
 */
using IxneFen = ixnefen.comm;

namespace ixnefen.msg
{
	public class TbUniqChkIdx
	{
		public int idxGtid;

		public TbUniqChkIdx()
		{
		}

		public virtual void set_Renamed(int idxGtid)
		{
			this.idxGtid = idxGtid;
		}

		public virtual void deserialize(IxneFen.TbStreamDataReader reader)
		{
			idxGtid = reader.readInt32();
		}
	}
}
