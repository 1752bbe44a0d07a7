namespace ixnefen.data
{
	/// <summary>
	/// Element type codes of collections; the types the server names by a DataType code carry that code.
	/// </summary>
	public class TbMessageType
	{
		public const int TB_TYPECODE_NUMERIC = DataType.NUMBER;
		public const int TB_TYPECODE_STRING = DataType.VARCHAR;
		public const int TB_TYPECODE_DATE = DataType.DATE;
		public const int TB_TYPECODE_TIMESTAMP = DataType.TIMESTAMP;
		public const int TB_TYPECODE_BLOB = DataType.BLOB;
		public const int TB_TYPECODE_CLOB = DataType.CLOB;
		public const int TB_TYPECODE_ARRAY = 16;
		public const int TB_TYPECODE_TZ_TIMESTAMP = DataType.TIMESTAMP_TZ;
		public const int TB_TYPECODE_INTEGER = DataType.PLS_INT;
		public const int TB_TYPECODE_LONGLONG = DataType.BIN_INT;
		public const int TB_TYPECODE_XMLTYPE = DataType.RECORD;
		public const int TB_TYPECODE_VARRAY = DataType.VARRAY;
		public const int TB_TYPECODE_TABLE = DataType.TABLE;
		public const int TB_TYPECODE_OBJECT = DataType.OBJECT;
		public const int TB_TYPECODE_SHORT = 33;
		public const int TB_TYPECODE_SRV_REF_CURSOR = 34;
		public const int TB_TYPECODE_CLI_REF_CURSOR = 35;
	}
}
