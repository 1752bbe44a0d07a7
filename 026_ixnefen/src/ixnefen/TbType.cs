namespace ixnefen
{
	/// <summary>
	/// Kinds of the types declared in packages (their DataType codes).
	/// </summary>
	public enum TbType
	{
		OBJ_RECORD_TYPE = data.DataType.RECORD,
		OBJ_VARRAY_UDT_TYPE = data.DataType.VARRAY,
		OBJ_TABLE_TYPE = data.DataType.TABLE
	}
}
