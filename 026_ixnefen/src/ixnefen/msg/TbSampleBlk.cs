/*
 * Holds a byte chunk, read as a length followed by that many bytes. A zero length calls
 * moveReadOffset(4) and yields an empty array instead of null.
 */
using IxneFen = ixnefen.comm;

namespace ixnefen.msg
{
	public class TbSampleBlk
	{
		public sbyte[] chunk = null;
		public int chunkLen;

		public TbSampleBlk()
		{
		}

		public virtual void set_Renamed(sbyte[] chunk, int chunkLen)
		{
			this.chunk = chunk;
			this.chunkLen = chunkLen;
		}

		public virtual void deserialize(IxneFen.TbStreamDataReader reader)
		{
			int tmpChunkLen = reader.readInt32();
			if (tmpChunkLen != 0)
			{
				chunk = new sbyte[tmpChunkLen];
				reader.readPadBytes(chunk, 0, tmpChunkLen);
			}
			else
			{
				reader.moveReadOffset(4);
				chunk = new sbyte[0];
			}
		}
	}
}
