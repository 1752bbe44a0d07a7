/*
 * Holds one column expression string, read as an int length followed by readDBDecodedPadString of
 * that length.
 */
using ixnefen.comm;
namespace ixnefen.msg
{
	public class TbColExpList
	{
		public string colExp; // PADSTRING

		public virtual void set_Renamed(string colExp)
		{

			this.colExp = colExp;
		}

		public virtual void deserialize(TbStreamDataReader reader)
		{
			int tmpLen;
			tmpLen = reader.readInt32();
			colExp = reader.readDBDecodedPadString(tmpLen);
		}
	}
}
