/*
 * Holds one bind parameter's type and placeholder name. deserialize reads the int type, then an
 * int length that is passed to readDBDecodedPadString for the name.
 */
using ixnefen.comm;

namespace ixnefen.msg
{
	public class TbBindParamDesc
	{
		public int type; // int
		public string placeHolderName; // PADSTRING

		public virtual void set_Renamed(int type, string placeHolderName)
		{

			this.type = type;

			this.placeHolderName = placeHolderName;
		}

		public virtual void deserialize(TbStreamDataReader reader)
		{
			type = reader.readInt32();

			int tmpLen;
			tmpLen = reader.readInt32();
			placeHolderName = reader.readDBDecodedPadString(tmpLen);
		}
	}
}
