namespace ixnefen.data
{
	/// <summary>
	/// Data type codes of the attributes of a user defined type that are themselves collections or objects.
	/// </summary>
	public class ATTR_TYPE
	{
		public const int ARRAY = TbMessageType.TB_TYPECODE_ARRAY;
		public const int REF = DataType.RECORD;
		public const int VARRAY = DataType.VARRAY;
		public const int TABLE = DataType.TABLE;
		public const int STRUCT = DataType.OBJECT;
	}
}
