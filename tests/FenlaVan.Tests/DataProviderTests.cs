using System;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using FenlaVan.Data;
using Xunit;

namespace FenlaVan.Tests
{
	public class DataProviderTests
	{
		// the DB2 client's native library lies in clidriver/lib of the output folder (a host sets LD_LIBRARY_PATH there)
		static DataProviderTests()
		{
			// Only names starting with "libdb2" are redirected; IntPtr.Zero leaves every other
			// library to the default search.
			NativeLibrary.SetDllImportResolver(typeof(IBM.Data.Db2.DB2Connection).Assembly, (name, assembly, path) =>
				name.StartsWith("libdb2") ? NativeLibrary.Load(Path.Combine(AppContext.BaseDirectory, "clidriver", "lib", "libdb2.so")) : IntPtr.Zero);
		}

		[Theory]
		[InlineData("MariaDB", "MySql.Data.MySqlClient.MySqlConnection")]
		[InlineData("MySql", "MySql.Data.MySqlClient.MySqlConnection")]
		[InlineData("Oracle", "Oracle.ManagedDataAccess.Client.OracleConnection")]
		[InlineData("OracleDevart", "Devart.Data.Oracle.OracleConnection")]
		[InlineData("SqlServer", "System.Data.SqlClient.SqlConnection")]
		[InlineData("Sybase", "AdoNetCore.AseClient.AseConnection")]
		[InlineData("Brisania", "System.Data.Odbc.OdbcConnection")]
		[InlineData("DB2AS400", "IBM.Data.Db2.DB2Connection")]
		[InlineData("BrisaniaDataAccess", "Brisania.DataAccess.Client.BrisaniaConnection")]
		public void Provider_LoadsByNameFromTheFolderOfFenlaVanData_AndBuildsItsConnection(string name, string connectionType)
		{
			Big2DBDataProvider provider = Big2DBDataProvider.GetDBDataProvider(name);

			Assert.Equal(name, provider.DataProviderName);
			// Each provider lives in its own assembly named after it, in the folder of
			// FenlaVan.Data.
			Assert.Equal("FenlaVan.Data.Provider." + name, provider.GetType().Assembly.GetName().Name);
			Assert.Equal(Path.GetDirectoryName(typeof(Big2DBDataProvider).Assembly.Location), Path.GetDirectoryName(provider.GetType().Assembly.Location));
			// A second lookup by the same name returns the cached instance.
			Assert.Same(provider, Big2DBDataProvider.GetDBDataProvider(name));

			// as 002 Big2DBIOManager builds it
			string connectionString = name == "DB2AS400" ? provider.MakeConnectionString("fenla", "s3cret", "127.0.0.1:1", null, "Database=FENLAVAN")
				: provider.MakeConnectionString("fenla", "s3cret", "127.0.0.1", null, null);
			Assert.Contains("User ID=fenla", connectionString);
			Assert.Contains("Password=s3cret", connectionString);
			Assert.Contains("127.0.0.1", connectionString);
			using (IDbConnection connection = provider.DbioConnection(connectionString))
			{
				Assert.Equal(connectionType, connection.GetType().FullName);
				// Building the connection does not open it, so this needs no server.
				Assert.Equal(ConnectionState.Closed, connection.State);
			}
		}

		[Fact]
		public void MySql_KeepsBlobValues_AndMakesAnEmptyBlobOfAnEmptyString()
		{
			Big2DBDataProvider provider = Big2DBDataProvider.GetDBDataProvider("MySql");
			byte[] blob = { 1, 2, 3 };
			// Byte arrays pass through as the same instance.
			Assert.Same(blob, provider.ConvertEmptyToDBNull(MySql.Data.MySqlClient.MySqlDbType.LongBlob, blob));
			// For a blob type an empty string becomes an empty byte array.
			Assert.Empty((byte[])provider.ConvertEmptyToDBNull(MySql.Data.MySqlClient.MySqlDbType.Blob, ""));
		}

		// no server of these kinds runs here: the provider reaches its client's open, which fails with the client's own
		// connection error (the Devart stand-in, whose licence check no key passes, with its licence error)
		[Theory]
		[InlineData("Oracle", "User ID=fenla;Password=s3cret;Data Source=127.0.0.1:1/ORCL", "ORA-")]
		[InlineData("OracleDevart", "User ID=fenla;Password=s3cret;Data Source=127.0.0.1:1/ORCL", "license key")]
		[InlineData("SqlServer", "User ID=fenla;Password=s3cret;Data Source=127.0.0.1,1;Initial Catalog=FENLAVAN", "Could not open a connection to SQL Server")]
		[InlineData("Sybase", "User ID=fenla;Password=s3cret;Data Source=127.0.0.1:1;Initial Catalog=FENLAVAN", "[FreeTDS]")]
		[InlineData("Brisania", "User ID=fenla;Password=s3cret;Data Source=127.0.0.1,1,FENLAVAN", "[unixODBC]")]
		[InlineData("DB2AS400", "User ID=fenla;Password=s3cret;Server=127.0.0.1:1;Database=FENLAVAN", "SQL30081N")]
		public void Provider_WithoutItsServer_FailsInItsClientsOpen(string name, string connectionString, string clientError)
		{
			Big2DBDataProvider provider = Big2DBDataProvider.GetDBDataProvider(name);
			using (IDbConnection connection = provider.DbioConnection(connectionString))
			{
				// Record.Exception captures the failure so its type and message can be checked.
				DbException error = Assert.IsAssignableFrom<DbException>(Record.Exception(() => connection.Open()));
				Assert.Contains(clientError, error.Message);
			}
		}
	}
}
