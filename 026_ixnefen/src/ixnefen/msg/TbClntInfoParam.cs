using ixnefen.comm;

namespace ixnefen.msg
{
	public class TbClntInfoParam
	{
		/* ids of the client information sent at logon */
		public const int CLNT_SPID = 0;  // process id
		public const int CLNT_SAID = 1;  // application name
		public const int CLNT_PMID = 2;  // program module
		public const int CLNT_TID = 3;   // OS user
		public const int CLNT_CID = 4;   // machine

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
