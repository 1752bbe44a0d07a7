using Brisania.DataAccess.Client;
using Brisania.DataAccess.Types;

namespace ixnefen.data
{
	/// <summary>
	/// SYS.UDT_META_T: the meta data of a user defined type: its attributes and the types of its hierarchy.
	/// </summary>
	public class UdtMeta : IBrisaniaCustomType
	{
		private int attrCnt;
		private UdtInfo udtId;
		private TbArray attrMetaArr;
		private TbArray hierarchyInfoArr;
		private int hierarchyCnt;
		private int flags;

		public int getElemOrAttrCnt() { return attrCnt; }
		public UdtInfo getUdtId() { return udtId; }
		public TbArray getAttrMetaArr() { return attrMetaArr; }
		public TbArray getHierarchyInfoArr() { return hierarchyInfoArr; }
		public int getHierarchyCnt() { return hierarchyCnt; }

		public void ToCustomObject(BrisaniaConnection con, nint pUdt)
		{
			TbSQLInput input = con.SqlInput;
			attrCnt = input.readInt();
			udtId = (UdtInfo)input.readObject();
			attrMetaArr = input.readArray();
			hierarchyInfoArr = input.readArray();
			hierarchyCnt = input.readInt();
			flags = input.readInt();
		}

		public void FromCustomObject(BrisaniaConnection con, nint pUdt)
		{
			TbSQLOutput output = con.sqlOutput;
			output.write((decimal)attrCnt);
			output.write(udtId);
			output.write(attrMetaArr);
			output.write(hierarchyInfoArr);
			output.write((decimal)hierarchyCnt);
			output.write((decimal)flags);
		}
	}
}
