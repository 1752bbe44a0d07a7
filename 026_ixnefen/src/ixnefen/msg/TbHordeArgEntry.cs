/*
 * Stores one key/value string pair. Each string is read as an int length followed by
 * readDBDecodedPadString, key first and then value, with tmpLen reused for both.
 */
using ixnefen.comm;
namespace ixnefen.msg
{
	public class TbHordeArgEntry
	{
		public string key; // PADSTRING
		public string value_Renamed; // PADSTRING

		public virtual void set_Renamed(string key, string value_Renamed)
		{

			this.key = key;

			this.value_Renamed = value_Renamed;
		}

		public virtual void deserialize(TbStreamDataReader reader)
		{
			int tmpLen;
			tmpLen = reader.readInt32();
			key = reader.readDBDecodedPadString(tmpLen);
			tmpLen = reader.readInt32();
			value_Renamed = reader.readDBDecodedPadString(tmpLen);
		}
	}
}
