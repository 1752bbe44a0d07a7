using ixnefen.comm;

namespace ixnefen.msg
{
	public class TbClntInfoParam
	{
		public int clntParamId; // int
		public string clntParamVal; // PADSTRING

		public virtual void set_Renamed(int clntParamId, string clntParamVal)
		{

			this.clntParamId = clntParamId;

			this.clntParamVal = clntParamVal;
		}

		public virtual void deserialize(TbStreamDataReader reader)
		{
			clntParamId = reader.readInt32();

			int tmpLen;
			tmpLen = reader.readInt32();
			clntParamVal = reader.readDBDecodedPadString(tmpLen);
		}
	}
}
