using System.Data.Common;

namespace Brisania.DataAccess.Client
{
	/// <summary>
	/// Builds connection strings for BrisaniaConnection (see TbSQLParser for the keywords).
	/// </summary>
	public sealed class BrisaniaConnectionStringBuilder : DbConnectionStringBuilder
	{
		public BrisaniaConnectionStringBuilder()
		{
		}

		public BrisaniaConnectionStringBuilder(string connectionString)
		{
			ConnectionString = connectionString;
		}
	}
}
