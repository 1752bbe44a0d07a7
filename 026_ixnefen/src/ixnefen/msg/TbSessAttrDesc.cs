/*
 * Holds one session attribute as an integer key and a string. The stream gives the key, then the
 * string length, and readDBDecodedPadString reads the string at that length.
 */
using IxneFen = ixnefen.comm;

namespace ixnefen.msg
{
	public class TbSessAttrDesc
	{
		public int key;
		public string value_Renamed;

		public TbSessAttrDesc()
		{
		}

		public virtual void set_Renamed(int key, string value_Renamed)
		{
			this.key = key;
			this.value_Renamed = value_Renamed;
		}

		public virtual void deserialize(IxneFen.TbStreamDataReader reader)
		{
			key = reader.readInt32();
			// readhere : vlen
			int vlen = reader.readInt32();
			value_Renamed = reader.readDBDecodedPadString(vlen);
		}
	}
}
