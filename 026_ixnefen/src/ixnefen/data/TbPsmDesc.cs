namespace ixnefen.data
{
	/// <summary>
	/// An argument of a stored procedure: its name and data type number (from ALL_ARGUMENTS).
	/// </summary>
	public class TbPsmDesc
	{
		private string psmArgName;
		private int psmDataType;

		public string PsmArgName
		{
			get
			{
				return psmArgName;
			}
			set
			{
				psmArgName = value;
			}
		}

		public int PsmDataType
		{
			get
			{
				return psmDataType;
			}
			set
			{
				psmDataType = value;
			}
		}
	}
}
