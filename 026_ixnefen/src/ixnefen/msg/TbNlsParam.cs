/*
 * Holds one NLS parameter as an integer id and a string value. The stream gives the id, then a
 * length, then a string of that length.
 */
using IxneFen = ixnefen.comm;

namespace ixnefen.msg
{
	public class TbNlsParam
	{
		/* ids of the NLS parameters */
		public const int NLS_DATE_FMT = 0;
		public const int NLS_TIMESTAMP_FMT = 1;
		public const int NLS_TIMESTAMP_TZ_FMT = 2;
		public const int NLS_TERRITORY = 3;
		public const int NLS_LAGUAGE = 4;
		public const int NLS_SORT = 5;
		public const int NLS_COMP = 6;
		public const int NLS_TIME_ZONE = 7;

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
