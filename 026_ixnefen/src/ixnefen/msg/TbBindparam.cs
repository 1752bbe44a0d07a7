/*
 * Holds a flag with a byte value, either set directly or deserialized from a reader.
 */
using ixnefen.comm;
namespace ixnefen.msg
{
	public class TbBindparam
	{
		
		public int flag;
		public sbyte[] dataValue;
		public int dataValueLen;
		
		public TbBindparam()
		{
		}
		
		public virtual void  set_Renamed(int flag, sbyte[] dataValue, int dataValueLen)
		{
			this.flag = flag;
			this.dataValue = dataValue;
			this.dataValueLen = dataValueLen;
		}

		public virtual void  deserialize(TbStreamDataReader reader)
		{
			flag = reader.readInt32();
			// dataValueLen is not read here and keeps its previous value.
			dataValue = reader.readRpcolData();
		}
	}
}
