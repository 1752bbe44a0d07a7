/*
 * Holds one integer vip, read as one integer from the stream or set by set_Renamed.
 */
using IxneFen = ixnefen.comm;

namespace ixnefen.msg
{
	public class TbVipList
	{
		public int vip;

		public TbVipList()
		{
		}

		public virtual void set_Renamed(int vip)
		{
			this.vip = vip;
		}

		public virtual void deserialize(IxneFen.TbStreamDataReader reader)
		{
			vip = reader.readInt32();
		}
	}
}
