using System;
using System.Data;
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
			// Falls back to 3307 when FENLAVAN_DB_PORT is unset.
			Environment.SetEnvironmentVariable("FENLAVAN_TEST_DB_PORT", Environment.GetEnvironmentVariable("FENLAVAN_DB_PORT") ?? "3307");
			// Port 0 lets the server take a free port. ConnectionString reads it back from
			// Server.Port.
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
			// Built anew on every read, from the server's port and FENLAVAN_DB_NAME (default
			// "fenlavan").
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
			// The table is dropped through the server, so this has to happen before
			// Server.Dispose.
			using (IDbConnection conn = Connect())
				Execute(conn, "DROP TABLE IF EXISTS " + Table);
			Server.Dispose();
		}
	}
}
