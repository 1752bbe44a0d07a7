/*
 * Describes one result column. deserialize reads a length-prefixed name, then five ints in fixed
 * order: dataType, precision, scale, etcMeta and maxSize.
 */
using ixnefen.comm;

namespace ixnefen.msg
{
	public class TbColumnDesc
	{
		public string name; // PADSTRING
		public int dataType; // int
		public int precision; // int
		public int scale; // int
		public int etcMeta; // int
		public int maxSize; // int

		public virtual void set_Renamed(string name, int dataType, int precision, int scale, int etcMeta, int maxSize)
		{

			this.name = name;

			this.dataType = dataType;

			this.precision = precision;

			this.scale = scale;

			this.etcMeta = etcMeta;

			this.maxSize = maxSize;
		}

		public virtual void deserialize(TbStreamDataReader reader)
		{
			int tmpLen;
			tmpLen = reader.readInt32();
			name = reader.readDBDecodedPadString(tmpLen);
			// Each read advances the reader, so reordering these assignments would shift every
			// later field out of place.
			dataType = reader.readInt32();

			precision = reader.readInt32();

			scale = reader.readInt32();

			etcMeta = reader.readInt32();

			maxSize = reader.readInt32();
		}
	}
}
