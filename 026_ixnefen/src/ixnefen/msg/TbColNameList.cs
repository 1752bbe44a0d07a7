/*
 * Holds one column name string, read as an int length followed by readDBDecodedPadString of that
 * length.
 */
using ixnefen.comm;

namespace ixnefen.msg
{
	public class TbColNameList
	{
		public string colName; // PADSTRING

		public virtual void set_Renamed(string colName)
		{

			this.colName = colName;
		}

		public virtual void deserialize(TbStreamDataReader reader)
		{
			int tmpLen;
			tmpLen = reader.readInt32();
			colName = reader.readDBDecodedPadString(tmpLen);
		}
	}
}
