/*
 * Holds an 8-byte raw value. deserialize copies exactly 8 bytes into the preallocated ptr array.
 */
using ixnefen.comm;

namespace ixnefen.msg
{
	public class TbGppChunkPtr
	{
		public sbyte[] ptr = new sbyte[8]; // rawdata to send

		public virtual void set_Renamed(sbyte[] ptr)
		{
			this.ptr = ptr;
		}

		public virtual void deserialize(TbStreamDataReader reader)
		{
			reader.readBytes(ptr, 0, 8);
		}
	}
}
