/*
 * Holds a single integer type, read as one integer from the stream or set by set_Renamed.
 */
using IxneFen = ixnefen.comm;

namespace ixnefen.msg
{
	public class TbUdfArgMeta
	{
		public int type;

		public TbUdfArgMeta()
		{
		}

		public virtual void set_Renamed(int type)
		{
			this.type = type;
		}

		public virtual void deserialize(IxneFen.TbStreamDataReader reader)
		{
			type = reader.readInt32();
		}
	}
}
