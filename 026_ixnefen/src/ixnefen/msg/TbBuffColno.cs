/*
 * Wraps one segment column number, which is either read as a single int or set directly through
 * set_Renamed.
 */
using ixnefen.comm;

namespace ixnefen.msg
{
	public class TbBuffColno
	{
		public int sgmtColno; // int

		public virtual void set_Renamed(int sgmtColno)
		{

			this.sgmtColno = sgmtColno;
		}

		public virtual void deserialize(TbStreamDataReader reader)
		{
			sgmtColno = reader.readInt32();
		}
	}
}
