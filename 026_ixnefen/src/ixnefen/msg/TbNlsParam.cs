using IxneFen = ixnefen.comm;

namespace ixnefen.msg
{
	public class TbNlsParam
	{
		public int nlsParamId;
		public string nlsParamVal;

		public TbNlsParam()
		{
		}

		public virtual void set_Renamed(int nlsParamId, string nlsParamVal)
		{
			this.nlsParamId = nlsParamId;
			this.nlsParamVal = nlsParamVal;
		}

		public virtual void deserialize(IxneFen.TbStreamDataReader reader)
		{
			nlsParamId = reader.readInt32();
			// readhere : nlsParamVal
			int nlsParamValLen = reader.readInt32();
			nlsParamVal = reader.readDBDecodedPadString(nlsParamValLen);
		}
	}
}
