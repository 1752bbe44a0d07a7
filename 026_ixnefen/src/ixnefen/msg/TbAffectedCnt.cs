/*
 * Holds a count, set directly or read from a reader as one 32-bit integer.
 */
using ixnefen.comm;
namespace ixnefen.msg
{
	public class TbAffectedCnt
	{
		public int cnt;
		
		public TbAffectedCnt()
		{
		}
		
		public virtual void  set_Renamed(int cnt)
		{
			this.cnt = cnt;
		}
		
		public virtual void  deserialize(TbStreamDataReader reader)
		{
			cnt = reader.readInt32();
		}
	}
}
