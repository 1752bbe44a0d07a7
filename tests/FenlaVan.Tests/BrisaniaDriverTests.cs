using System;
using System.Data;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using BrisaniaServerStandIn;
using FenlaVan.Data.Provider.BrisaniaDataAccess;
using Xunit;

namespace FenlaVan.Tests
{
	/// <summary>
	/// The Brisania stand-in server (stubs/brisania-server) on a free loopback port, running the SQL on MariaDB:
	/// the repository's MariaDB (.ci/mariadb.sh: FENLAVAN_DB_PORT 3307, FENLAVAN_DB_NAME fenlavan, user fenlavan).
	/// </summary>
	public class BrisaniaStandInFixture : IDisposable
	{
		/* a table of this fixture's own, so that runs side by side do not meet */
		public readonly string Table = "brisania_t" + Guid.NewGuid().ToString("N").Substring(0, 8);

		public BrisaniaStandInFixture()
		{
			Environment.SetEnvironmentVariable("FENLAVAN_TEST_DB_PORT", Environment.GetEnvironmentVariable("FENLAVAN_DB_PORT") ?? "3307");
			Server = new StandInServer(0);

			using (IDbConnection conn = Connect())
			{
				Execute(conn, "DROP TABLE IF EXISTS " + Table);
				Execute(conn, "CREATE TABLE " + Table + " (ID NUMBER(10) PRIMARY KEY, AMT NUMBER(12,2), NAME VARCHAR2(40), CREATED DATE)");
			}
		}

		public StandInServer Server { get; private set; }

		/// <summary>The connection string as the program builds it: 012's MakeConnectionString from "host,port,database".</summary>
		public string ConnectionString
		{
			get { return new Big2DataProviderBrisaniaDataAccess().MakeConnectionString("fenlavan", "fenlavan", "127.0.0.1," + Server.Port + "," + (Environment.GetEnvironmentVariable("FENLAVAN_DB_NAME") ?? "fenlavan"), null, "Pooling=false"); }
		}

		public IDbConnection Connect()
		{
			IDbConnection conn = new Big2DataProviderBrisaniaDataAccess().DbioConnection(ConnectionString);
			conn.Open();
			return conn;
		}

		public static int Execute(IDbConnection conn, string sql)
		{
			using (IDbCommand cmd = conn.CreateCommand())
			{
				cmd.CommandText = sql;
				return cmd.ExecuteNonQuery();
			}
		}

		public void Dispose()
		{
			using (IDbConnection conn = Connect())
				Execute(conn, "DROP TABLE IF EXISTS " + Table);
			Server.Dispose();
		}
	}

	/// <summary>The driver (026) on the stand-in, with its trace on (TDPNET_LOG_LVL=TRACE): the Db collection, as the trace is the process's.</summary>
	[Collection("Db")]
	public class BrisaniaDriverTests : IClassFixture<BrisaniaStandInFixture>
	{
		private readonly BrisaniaStandInFixture _Bris;

		public BrisaniaDriverTests(BrisaniaStandInFixture bris)
		{
			_Bris = bris;
		}

		[Fact]
		public void Trace_ToTheCallersWriter_WithoutALogPath_LogsConnectionsSideBySide()
		{
			MemoryStream log = new MemoryStream();
			ixnefen.Debug.LogWriter = new StreamWriter(log);
			ixnefen.Debug.TRACE = true;
			try
			{
				Parallel.For(0, 8, i =>
				{
					using (IDbConnection conn = _Bris.Connect())
						for (int j = 0; j < 100; j++)
							BrisaniaStandInFixture.Execute(conn, "SELECT * FROM " + _Bris.Table);
				});
			}
			finally
			{
				ixnefen.Debug.TRACE = false;
				ixnefen.Debug.LogWriter = null;
			}
			string text = Encoding.UTF8.GetString(log.ToArray());
			Assert.Equal(8, Regex.Matches(text, @"\] IxneFen\.createStream \(CONNECTED TO 127\.0\.0\.1:").Count);
			Assert.Equal(8 * 100, Regex.Matches(text, @"\] TbResultSetFactory\.buildResultSet\(\) returns ").Count);
		}
	}
}
