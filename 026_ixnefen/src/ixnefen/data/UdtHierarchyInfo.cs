using Brisania.DataAccess.Client;
using Brisania.DataAccess.Types;

namespace ixnefen.data
{
	/// <summary>
	/// SYS.HIERARCHY_INFO_T: a type of the hierarchy, the indexes (1 based) of its attributes
	/// in the attribute list of the UDT_META and its properties.
	/// </summary>
	public class UdtHierarchyInfo : IBrisaniaCustomType
	{
		private UdtInfo udtId;
		private TbArray attrIdxArr;
		private byte[] properties;

		public UdtInfo getUdtId() { return udtId; }
		public TbArray getAttrIdxArr() { return attrIdxArr; }
		public byte[] getProperties() { return properties; }

		public void ToCustomObject(BrisaniaConnection con, nint pUdt)
		{
			TbSQLInput input = con.SqlInput;
			udtId = (UdtInfo)input.readObject();
			attrIdxArr = input.readArray();
			properties = input.readBytes();
		}

		public void FromCustomObject(BrisaniaConnection con, nint pUdt)
		{
			TbSQLOutput output = con.sqlOutput;
			output.write(udtId);
			output.write(attrIdxArr);
			output.write(properties);
		}
	}
}
