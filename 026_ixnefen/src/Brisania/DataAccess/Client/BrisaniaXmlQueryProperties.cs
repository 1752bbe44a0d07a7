namespace Brisania.DataAccess.Client
{
	/// <summary>
	/// How the rows of a query are turned into XML.
	/// </summary>
	public sealed class BrisaniaXmlQueryProperties : System.ICloneable
	{
		private int maxRows = -1;
		private string rootTag = "ROWSET";
		private string rowTag = "ROW";

		public int MaxRows
		{
			get { return maxRows; }
			set { maxRows = value; }
		}

		public string RootTag
		{
			get { return rootTag; }
			set { rootTag = value; }
		}

		public string RowTag
		{
			get { return rowTag; }
			set { rowTag = value; }
		}

		public object Clone()
		{
			return MemberwiseClone();
		}
	}
}
