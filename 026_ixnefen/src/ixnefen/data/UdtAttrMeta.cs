using Brisania.DataAccess.Client;
using Brisania.DataAccess.Types;

namespace ixnefen.data
{
	/// <summary>
	/// SYS.ATTR_META_T: an attribute of a user defined type (name, data type, length, precision, scale, OID of its type).
	/// </summary>
	public class UdtAttrMeta : IBrisaniaCustomType
	{
		private string attrName;
		private int typeNo;
		private int length;
		private int precision;
		private int scale;
		private string oid;

		public string getAttrName { get { return attrName; } }
		public int TypeNo { get { return typeNo; } }
		public int Length { get { return length; } }
		public int Precision { get { return precision; } }
		public int Scale { get { return scale; } }
		public string Oid { get { return oid; } }

		public void ToCustomObject(BrisaniaConnection con, nint pUdt)
		{
			TbSQLInput input = con.SqlInput;
			attrName = input.readString();
			typeNo = input.readInt();
			length = input.readInt();
			precision = input.readInt();
			scale = input.readInt();
			oid = input.readString();
		}

		public void FromCustomObject(BrisaniaConnection con, nint pUdt)
		{
			TbSQLOutput output = con.sqlOutput;
			output.write(attrName);
			output.write((decimal)typeNo);
			output.write((decimal)length);
			output.write((decimal)precision);
			output.write((decimal)scale);
			output.write(oid);
		}
	}
}
