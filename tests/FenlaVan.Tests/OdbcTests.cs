using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Odbc;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using FenlaVan.Data;
using Xunit;

namespace FenlaVan.Tests
{
	/// <summary>
	/// MariaDB through unixODBC and Debian's MariaDB ODBC driver (odbc-mariadb, driver name FENLAVAN_ODBC_DRIVER,
	/// "MariaDB Unicode"): a database of its own, &lt;FENLAVAN_DB_NAME&gt;_odbc on the tests' server (FENLAVAN_DB_PORT),
	/// made with the mariadb client from 002_FenlaVanCommon/db as .ci/mariadb.sh makes it, so that a service started
	/// on it runs on nothing the other tests use.
	/// </summary>
	public sealed class OdbcFixture : IDisposable
	{
		public static readonly string Port = Environment.GetEnvironmentVariable("FENLAVAN_DB_PORT") ?? "3307";
		public static readonly string Name = (Environment.GetEnvironmentVariable("FENLAVAN_DB_NAME") ?? "fenlavan") + "_odbc";
		public static readonly string Driver = Environment.GetEnvironmentVariable("FENLAVAN_ODBC_DRIVER") ?? "MariaDB Unicode";
		// the site value of SitePortNo the service has to read (nothing listens there)
		public const string SitePortNo = "5197";

		public OdbcFixture()
		{
			string root = AppContext.BaseDirectory;
			while (!File.Exists(Path.Combine(root, "FenlaVan.slnx"))) root = Path.GetDirectoryName(root);
			Client("DROP DATABASE IF EXISTS `" + Name + "`; CREATE DATABASE `" + Name + "` CHARACTER SET utf8mb4;", null);
			StringBuilder sql = new StringBuilder();
			foreach (string file in Directory.GetFiles(Path.Combine(root, "002_FenlaVanCommon", "db"), "*.sql").OrderBy(f => f, StringComparer.Ordinal))
				sql.AppendLine(File.ReadAllText(file));
			sql.AppendLine("INSERT INTO SYSCFGOPTIONVALUE (JOBID, JOBOPTIONID, ID, OPTIONVALUE) VALUES ('Sys', 'SitePortNo', UUID(), '" + SitePortNo + "'), " +
				"('Sys', 'OdbcDriverForMySql', UUID(), '" + Driver + "');");
			Client(sql.ToString(), Name);
		}

		// the mariadb client on 127.0.0.1 as the user fenlavan
		private static void Client(string sql, string database)
		{
			ProcessStartInfo start = new ProcessStartInfo("mariadb") { RedirectStandardInput = true, RedirectStandardError = true };
			foreach (string arg in new[] { "-h", "127.0.0.1", "-P", Port, "-u", "fenlavan", "-pfenlavan" }) start.ArgumentList.Add(arg);
			if (database != null) start.ArgumentList.Add(database);
			using (Process client = Process.Start(start))
			{
				client.StandardInput.Write(sql);
				client.StandardInput.Close();
				string error = client.StandardError.ReadToEnd();
				client.WaitForExit();
				if (client.ExitCode != 0) throw new InvalidOperationException("mariadb on 127.0.0.1:" + Port + " (start it with `bash .ci/mariadb.sh start`): " + error);
			}
		}

		public void Dispose()
		{
			Client("DROP DATABASE IF EXISTS `" + Name + "`;", null);
		}
	}

	/// <summary>
	/// The ODBC provider (033) for a DataProvider Odbc.For&lt;X&gt;: made as 003 makes it (GetDBDataProviderForOdbc), and a
	/// service started on MariaDB through it, as a user configures one, reading its options; and the Brisania provider
	/// (011), an ODBC one too, on the same driver.
	/// </summary>
	public class OdbcTests : IClassFixture<OdbcFixture>
	{
		private static Big2DBDataProvider Provider()
		{
			// as 002 Big2DBIOManager.GetDBDataProvider("Odbc.ForMySql") asks for it: the MySql provider's parameter mark
			return Big2DBDataProvider.GetDBDataProviderForOdbc("MySql", "@", OdbcFixture.Driver);
		}

		[Fact]
		public void Provider_BindsNamedParametersAsOdbcs_WithTheTablesColumnTypes()
		{
			Big2DBDataProvider provider = Provider();
			Assert.Equal("Odbc.ForMySql", provider.DataProviderName);
			Assert.Equal("MySql", provider.DbmsTypeCd);
			Assert.Equal("FenlaVan.Data.Provider.Odbc", provider.GetType().Assembly.GetName().Name);

			using (IDbConnection conn = provider.DbioConnection(provider.MakeConnectionString("fenlavan", "fenlavan", "127.0.0.1:" + OdbcFixture.Port, null, "Initial Catalog=" + OdbcFixture.Name)))
			{
				Assert.Equal("System.Data.Odbc.OdbcConnection", conn.GetType().FullName);
				conn.Open();
				Big2DBCommandObject cmd = new Big2DBCommandObject(provider, conn, new Big2DBColInfoJob("Sys").GetColInfoTable("SYSJOBOPTION"));
				Assert.Matches("^[0-9]+\\.[0-9]+", provider.Version(cmd));

				// @JOBID twice, an '@' in a literal that is no parameter
				DataTable dt = provider.DbioExecuteQuery("SELECT JOBOPTIONID, JOBOPTIONBASICVALUE, 'a@b' AS AT FROM SYSJOBOPTION WHERE JOBID = @JOBID AND SORTINDEX = @SORTINDEX AND JOBID = @JOBID",
					new Dictionary<string, object> { { "JOBID", "Sys" }, { "SORTINDEX", 2m } }, cmd);
				Assert.Equal("SitePortNo", ((DataRow)Assert.Single(dt.Rows))["JOBOPTIONID"]);
				Assert.Equal("5080", dt.Rows[0]["JOBOPTIONBASICVALUE"]);
				Assert.Equal("a@b", dt.Rows[0]["AT"]);
			}
		}

		// the Brisania provider (011), made as 003 makes it, over the same driver: its ':' parameters go as ODBC's '?';
		// the column types it reads from user_tab_columns, here a view on MariaDB's own catalog (LONGTEXT no OdbcType's name)
		[Fact]
		public void BrisaniaProvider_BindsItsColonParametersAsOdbcs()
		{
			Big2DBDataProvider provider = Big2DBDataProvider.GetDBDataProvider("Brisania");
			using (OdbcConnection conn = new OdbcConnection("Driver={" + OdbcFixture.Driver + "};Server=127.0.0.1;Port=" + OdbcFixture.Port + ";Database=" + OdbcFixture.Name + ";Uid=fenlavan;Pwd=fenlavan"))
			{
				conn.Open();
				new OdbcCommand("CREATE TABLE BRISODBC (ID INT, NAME VARCHAR(20), NOTE LONGTEXT)", conn).ExecuteNonQuery();
				new OdbcCommand("CREATE VIEW user_tab_columns AS SELECT TABLE_NAME, COLUMN_NAME, DATA_TYPE FROM information_schema.COLUMNS WHERE TABLE_SCHEMA = DATABASE()", conn).ExecuteNonQuery();
				Big2DBCommandObject cmd = new Big2DBCommandObject(provider, conn, new Big2DBColInfoJob("Brisania").GetColInfoTable("BRISODBC"));

				DataTable t = new DataTable();
				t.Columns.Add("ID", typeof(int));
				t.Columns.Add("NAME", typeof(string));
				t.Rows.Add(1, "one");
				provider.DbioUpdateTable("INSERT INTO BRISODBC (ID, NAME) VALUES (:ID, :NAME)", "UPDATE BRISODBC SET NAME = :NAME WHERE ID = :Original_ID", "DELETE FROM BRISODBC WHERE ID = :Original_ID", t, cmd);
				Assert.Equal("one", provider.DbioExecuteScalar("SELECT NAME FROM BRISODBC WHERE ID = :ID", new Dictionary<string, object> { { "ID", 1 } }, cmd));
				// a ':' in a literal is no parameter
				Assert.Equal("one 12:30", provider.DbioExecuteScalar("SELECT CONCAT(NAME, ' 12:30') FROM BRISODBC WHERE ID = :ID", new Dictionary<string, object> { { "ID", 1 } }, cmd));
				// the simple update with only the command its rows need
				t.Rows.Add(2, "two");
				provider.DbioUpdateTableDirectSimple("INSERT INTO BRISODBC (ID, NAME) VALUES (@ID, @NAME)", null, null, new List<string> { "ID" }, t, cmd);
				using (IDataReader reader = provider.DbioExecuteReader("SELECT NAME FROM BRISODBC WHERE ID = :ID", new Dictionary<string, object> { { "ID", 2 } }, cmd))
				{
					Assert.True(reader.Read());
					Assert.Equal("two", reader.GetString(0));
				}

				// a table argument whose columns are not in the order of the SQL's parameters, one of them used twice
				DataTable arg = new DataTable();
				arg.Columns.Add("ID", typeof(int));
				arg.Columns.Add("NAME", typeof(string));
				arg.Rows.Add(1, "one");
				Assert.Equal(1L, Convert.ToInt64(provider.DbioExecuteDirectScalar("SELECT COUNT(*) FROM BRISODBC WHERE NAME = @NAME AND ID = @ID AND ID <= @ID", arg, cmd)));
				arg.Rows.Add(2, "two");
				DataTable rows = new DataTable();
				provider.DbioExecuteDirectQuery(rows, "SELECT ID FROM BRISODBC WHERE NAME = @NAME AND ID = @ID AND ID <= @ID", arg, cmd);
				Assert.Equal(new[] { 1, 2 }, rows.Rows.Cast<DataRow>().Select(r => Convert.ToInt32(r["ID"])));
				arg.Rows.RemoveAt(1);
				Assert.Equal(1, provider.DbioExecuteDirectNonQuery("DELETE FROM BRISODBC WHERE NAME = @NAME AND ID = @ID AND ID <= @ID", arg, cmd));
			}
		}

		[Fact]
		public void QueueService_OnMariaDBThroughOdbc_StartsAndReadsItsOptions()
		{
			using (ProgramFolder folder = new ProgramFolder("odbc"))
			{
				// the config a user writes for the repository through ODBC: the first connection names its driver
				// (the options, OdbcDriverForMySql among them, are read through it)
				DbFixture.SaveConfig(folder.FolderPath, "Odbc.ForMySql", "127.0.0.1:" + OdbcFixture.Port, "Driver={" + OdbcFixture.Driver + "};Initial Catalog=" + OdbcFixture.Name);

				StringBuilder output = new StringBuilder();
				folder.Start("FenlaVan.Service.Queue.dll", output);
				// Big2QueueInfo: SiteName:SitePortNo SiteUrl, the site value of the port over the default 5080
				Assert.True(ProgramFolder.WaitFor(() => { lock (output) return output.ToString().Contains("Host > 127.0.0.1:" + OdbcFixture.SitePortNo + "/"); }, 60), output.ToString());
				lock (output) Assert.DoesNotContain("Exception", output.ToString());
			}
		}
	}
}
