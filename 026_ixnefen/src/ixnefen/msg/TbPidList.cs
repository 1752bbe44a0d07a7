/*
 * Holds one integer pid, set directly by set_Renamed or read as one integer from the stream.
 */
using IxneFen = ixnefen.comm;

namespace ixnefen.msg
{
	public class TbPidList
	{
		public int pid;

		public TbPidList()
		{
		}

		public virtual void set_Renamed(int pid)
		{
			this.pid = pid;
		}

		public virtual void deserialize(IxneFen.TbStreamDataReader reader)
		{
			pid = reader.readInt32();
		}
	}
}
