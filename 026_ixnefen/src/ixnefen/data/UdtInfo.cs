using Brisania.DataAccess.Client;
using Brisania.DataAccess.Types;

namespace ixnefen.data
{
	/// <summary>
	/// SYS.UDT_INFO_T: which user defined type (schema, name, package, OID, data type, object id, version, properties).
	/// </summary>
	public class UdtInfo : IBrisaniaCustomType
	{
		private string schemaName;
		private string udtName;
		private string packageName;
		private string oid;
		private int typeNo;
		private int tobjID;
		private int versionNo;
		private byte[] properties;

		public string getSchemaName() { return schemaName; }
		public string getUdtName() { return udtName; }
		public string getOid() { return oid; }
		public int getTypeNo() { return typeNo; }
		public int getTobjID() { return tobjID; }
		public int getVersionNo() { return versionNo; }
		public byte[] getProperties() { return properties; }

		public void ToCustomObject(BrisaniaConnection con, nint pUdt)
		{
			TbSQLInput input = con.SqlInput;
			schemaName = input.readString();
			udtName = input.readString();
			packageName = input.readString();
			oid = input.readString();
			typeNo = input.readInt();
			tobjID = input.readInt();
			versionNo = input.readInt();
			properties = input.readBytes();
		}

		public void FromCustomObject(BrisaniaConnection con, nint pUdt)
		{
			TbSQLOutput output = con.sqlOutput;
			output.write(schemaName);
			output.write(udtName);
			output.write(packageName);
			output.write(oid);
			output.write((decimal)typeNo);
			output.write((decimal)tobjID);
			output.write((decimal)versionNo);
			output.write(properties);
		}
	}
}
