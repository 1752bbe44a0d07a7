using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using FenlaVan.Core;
using FenlaVan.Core.Document;
using FenlaVan.Data;
using Npgsql;
using Xunit;

namespace FenlaVan.Tests
{
	/// <summary>
	/// A folder of its own for the programs of the test output (004, the web host, a service), as a user sets one up:
	/// the output folder's files without its FenlaVan.DBConnConfig.Info and the DB2 client. Big2DBIOManager keeps one
	/// config per process, so a program on another DBMS than the tests' MariaDB runs here, in a process of its own.
	/// </summary>
	public sealed class ProgramFolder : IDisposable
	{
		private readonly List<Process> _Processes = new List<Process>();

		public ProgramFolder(string name)
		{
			FolderPath = Directory.CreateTempSubdirectory("fenlavan-" + name + "-").FullName;
			Copy(AppContext.BaseDirectory, FolderPath);
			// as start.sh lays a program out: the Linux builds of the clients' libraries at the root, where Assembly.LoadFrom finds them
			foreach (string file in Directory.GetFiles(Path.Combine(FolderPath, "runtimes"), "*.dll", SearchOption.AllDirectories))
				if (file.Contains("/unix/lib/") || file.Contains("/linux/lib/")) File.Copy(file, Path.Combine(FolderPath, Path.GetFileName(file)), true);
		}

		public string FolderPath { get; private set; }

		private static void Copy(string from, string to)
		{
			Directory.CreateDirectory(to);
			foreach (string file in Directory.GetFiles(from))
			{
				if (!Path.GetFileName(file).StartsWith("FenlaVan.DBConnConfig.Info"))
					File.Copy(file, Path.Combine(to, Path.GetFileName(file)));
			}
			foreach (string dir in Directory.GetDirectories(from))
			{
				if (Path.GetFileName(dir) != "clidriver")
					Copy(dir, Path.Combine(to, Path.GetFileName(dir)));
			}
		}

		// the build output of a project of the repository (ex. a provider's folder with its client's files): what the folder lacks
		public void AddMissingFilesOf(string projectFolder)
		{
			string root = AppContext.BaseDirectory;
			while (!File.Exists(Path.Combine(root, "FenlaVan.slnx"))) root = Path.GetDirectoryName(root);
			// bin/<Configuration>/net10.0 as the tests' own
			string output = Path.Combine(root, projectFolder, Path.GetRelativePath(Path.Combine(root, "tests", "FenlaVan.Tests"), AppContext.BaseDirectory));
			foreach (string file in Directory.GetFiles(output))
			{
				string target = Path.Combine(FolderPath, Path.GetFileName(file));
				if (!File.Exists(target)) File.Copy(file, target);
			}
		}

		// runs to its end with the answers on standard input; its standard output
		public string Run(string dll, string input)
		{
			ProcessStartInfo start = new ProcessStartInfo("dotnet", dll) { WorkingDirectory = FolderPath, RedirectStandardInput = true, RedirectStandardOutput = true };
			using (Process process = Process.Start(start))
			{
				process.StandardInput.Write(input);
				process.StandardInput.Close();
				string output = process.StandardOutput.ReadToEnd();
				if (!process.WaitForExit(60000)) process.Kill(true);
				return output;
			}
		}

		// started; its output lines go to output
		public Process Start(string dll, StringBuilder output)
		{
			ProcessStartInfo start = new ProcessStartInfo("dotnet", dll) { WorkingDirectory = FolderPath, RedirectStandardOutput = true, RedirectStandardError = true };
			Process process = Process.Start(start);
			DataReceivedEventHandler add = (s, e) => { if (e.Data != null) lock (output) output.AppendLine(e.Data); };
			process.OutputDataReceived += add;
			process.ErrorDataReceived += add;
			process.BeginOutputReadLine();
			process.BeginErrorReadLine();
			lock (_Processes) _Processes.Add(process);
			return process;
		}

		public static bool WaitFor(Func<bool> done, int seconds)
		{
			for (DateTime end = DateTime.Now.AddSeconds(seconds); DateTime.Now < end; Thread.Sleep(200))
			{
				if (done()) return true;
			}
			return done();
		}

		public static int FreePort()
		{
			TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			int port = ((IPEndPoint)listener.LocalEndpoint).Port;
			listener.Stop();
			return port;
		}

		public void Dispose()
		{
			lock (_Processes)
			{
				foreach (Process process in _Processes)
				{
					try { if (!process.HasExited) { process.Kill(true); process.WaitForExit(10000); } } catch (InvalidOperationException) { }
				}
			}
			try { Directory.Delete(FolderPath, true); } catch (IOException) { }
		}
	}

	/// <summary>
	/// The system repository on PostgreSQL (002_FenlaVanCommon/db/postgres/postgres.sh start; .ci/run starts it), and a
	/// program folder whose config 004 writes from a user's answers "Postgres". Settings: FENLAVAN_PG_PORT (5433),
	/// FENLAVAN_PG_NAME (fenlavan); user fenlavan / fenlavan on 127.0.0.1. The web host listens on a free port
	/// (the site value of SitePortNo in that database).
	/// </summary>
	public sealed class PostgresFixture : IDisposable
	{
		public static readonly string Port = Environment.GetEnvironmentVariable("FENLAVAN_PG_PORT") ?? "5433";
		public static readonly string Name = Environment.GetEnvironmentVariable("FENLAVAN_PG_NAME") ?? "fenlavan";
		public static readonly string ConnectionString = "Host=127.0.0.1;Port=" + Port + ";Database=" + Name + ";Username=fenlavan;Password=fenlavan";

		public PostgresFixture()
		{
			try
			{
				Scalar("SELECT 1");
			}
			catch (Exception ex)
			{
				throw new InvalidOperationException("The system repository on PostgreSQL 127.0.0.1:" + Port + " database " + Name +
					" cannot be read: start it with `bash 002_FenlaVanCommon/db/postgres/postgres.sh start`", ex);
			}

			Folder = new ProgramFolder("postgres");
			// 004's questions: DBMS type, data source, connection string, login ID, password
			Config004Output = Folder.Run("FenlaVan.Data.Conn.Config.App.dll", "Postgres\n127.0.0.1:" + Port + "\nDatabase=" + Name + "\nfenlavan\nfenlavan\n");

			WebPort = ProgramFolder.FreePort();
			Scalar("INSERT INTO SYSCFGOPTIONVALUE (JOBID, JOBOPTIONID, ID, OPTIONVALUE) VALUES ('Sys', 'SitePortNo', UUID(), @p) " +
				"ON CONFLICT (JOBID, JOBOPTIONID) DO UPDATE SET OPTIONVALUE = EXCLUDED.OPTIONVALUE", WebPort.ToString());
			BaseUrl = "http://127.0.0.1:" + WebPort + "/";
			WebHost = Folder.Start("FenlaVanWebApi.dll", WebHostOutput);
			bool started = ProgramFolder.WaitFor(() =>
			{
				try { using (new TcpClient("127.0.0.1", WebPort)) return true; }
				catch (SocketException) { return WebHost.HasExited; }
			}, 60);
			if (!started || WebHost.HasExited) throw new InvalidOperationException("FenlaVanWebApi did not start on PostgreSQL: " + WebHostOutput);
		}

		public ProgramFolder Folder { get; private set; }
		public string Config004Output { get; private set; }
		public int WebPort { get; private set; }
		public string BaseUrl { get; private set; }
		public Process WebHost { get; private set; }
		public readonly StringBuilder WebHostOutput = new StringBuilder();

		public static object Scalar(string sql, params object[] values)
		{
			using (NpgsqlConnection conn = new NpgsqlConnection(ConnectionString))
			{
				conn.Open();
				NpgsqlCommand cmd = new NpgsqlCommand(sql, conn);
				for (int i = 0; i < values.Length; i++) cmd.Parameters.AddWithValue(i == 0 ? "p" : "p" + i, values[i]);
				return cmd.ExecuteScalar();
			}
		}

		public void Dispose()
		{
			Folder.Dispose();
		}
	}

	/// <summary>
	/// The Postgres provider (032): loaded by name as 003 loads it, and the web host and the queue service on PostgreSQL,
	/// each in a process of its own with the config 004 wrote.
	/// </summary>
	public class PostgresTests : IClassFixture<PostgresFixture>
	{
		private readonly PostgresFixture _Pg;

		public PostgresTests(PostgresFixture pg)
		{
			_Pg = pg;
		}

		private static object LoginInfo(string column)
		{
			return PostgresFixture.Scalar("SELECT " + column + " FROM SYSCOUSERLOGININFO WHERE COID = 'CO' AND USERID = 'Admin'");
		}

		[Fact]
		public void Provider_LoadsByName_OpensWhat004Wrote_AndReadsWithTheTablesColumnTypes()
		{
			Big2DBDataProvider provider = Big2DBDataProvider.GetDBDataProvider("Postgres");
			Assert.Equal("Postgres", provider.DataProviderName);
			Assert.Equal("Postgres", provider.DbmsTypeCd);
			Assert.Contains("Data Source?", _Pg.Config004Output);

			// as 002 Big2DBIOManager builds it from 004's item: data source 127.0.0.1:<port>, connection string Database=<db>
			using (IDbConnection conn = provider.DbioConnection(provider.MakeConnectionString("fenlavan", "fenlavan", "127.0.0.1:" + PostgresFixture.Port, null, "Database=" + PostgresFixture.Name)))
			{
				conn.Open();
				Big2DBCommandObject cmd = new Big2DBCommandObject(provider, conn, new Big2DBColInfoJob("Sys").GetColInfoTable("SYSJOBOPTION"));
				Assert.Matches("^[0-9]+\\.[0-9]+", provider.Version(cmd));

				// SORTINDEX is NUMERIC: its parameter is one, whatever the caller passes; the names come back as the SQL writes them
				DataTable dt = provider.DbioExecuteQuery("SELECT JOBID, JOBOPTIONID, JOBOPTIONBASICVALUE FROM SYSJOBOPTION WHERE JOBID = @JOBID AND SORTINDEX = @SORTINDEX",
					new Dictionary<string, object> { { "JOBID", "Sys" }, { "SORTINDEX", "2" } }, cmd);
				Assert.Equal("JOBOPTIONID", dt.Columns[1].ColumnName);
				Assert.Equal("SitePortNo", ((DataRow)Assert.Single(dt.Rows))["JOBOPTIONID"]);
				Assert.Equal("5080", dt.Rows[0]["JOBOPTIONBASICVALUE"]);
			}
		}

		[Fact]
		public void WebHost_OnPostgres_LogsIn_ReadingItsNamedSql_AndUpdatesTheLoginRow()
		{
			ChannelClient client = new ChannelClient(_Pg.BaseUrl);
			Assert.StartsWith("{\"CommonComponent\":[", client.Handshake("Windows"));

			Big2Document wrong = client.Request(ChannelTests.LoginDocument("Admin", "wrong"));
			Assert.Equal("Sys-Login", wrong.Header.Result.Code);
			Assert.True(Convert.ToDecimal(LoginInfo("PASSWDERRCNT")) > 0);

			Big2Document login = client.Request(ChannelTests.LoginDocument("Admin", "admin"));
			Assert.True(Big2Utility.IsOK(login), login.Header.Result?.ToString());
			Assert.Equal(new[] { "CO", "Admin" }, new[] { login.Header.CoId, login.Header.UserId });
			Assert.Equal("Y", LoginInfo("LOGINYN"));
			Assert.Equal(0m, Convert.ToDecimal(LoginInfo("PASSWDERRCNT")));
		}

		// the example job Demo and the InnerProc components (030) in the PostgreSQL repository, as DemoJob and
		// 030's store-components.sh put them in MariaDB's
		private static void InstallDemoJob()
		{
			string dir = AppContext.BaseDirectory;
			byte[] component = File.ReadAllBytes(Path.Combine(dir, "FenlaVan.Component.Server.dll"));
			using (NpgsqlConnection conn = new NpgsqlConnection(PostgresFixture.ConnectionString))
			{
				conn.Open();
				NpgsqlCommand cmd = new NpgsqlCommand(@"
CREATE TABLE IF NOT EXISTS DEMOITEM (ITEMID VARCHAR(20) NOT NULL PRIMARY KEY, ITEMNAME VARCHAR(100) NULL, AMT DECIMAL(18,2) NULL);
INSERT INTO SYSJOB (JOBID, ID, LANGKINDCD, STATUSCD) VALUES ('Demo', 'DEMO', 'US-EN', 'RDY') ON CONFLICT DO NOTHING;
INSERT INTO SYSJOBTX (JOBID, TXID, ID, STATUSCD) VALUES ('Demo', 'Grp.Add', 'DEMO-ADD', 'RDY'), ('Demo', 'Grp.Fail', 'DEMO-FAIL', 'RDY') ON CONFLICT DO NOTHING;
INSERT INTO SYSJOBTXMNGGROUP (JOBID, TXMNGGROUPID, ID) VALUES ('Demo', 'Grp', 'DEMO-GRP') ON CONFLICT DO NOTHING;
INSERT INTO SYSJOBIMG (JOBID, OBJKINDCD, OBJID, ID, IMG) VALUES ('Demo', 'TXSERVER', 'DEMO-GRP', UUID(), @dll), ('Demo', 'TXFORMAT', 'DEMO-GRP', UUID(), @format)
  ON CONFLICT (JOBID, OBJKINDCD, OBJID) DO UPDATE SET IMG = EXCLUDED.IMG;
INSERT INTO SYSJOBTABLESQLCMD (JOBID, TABLEID, SQLID, DBMSTYPECD, ID, SQLCMD, ENCRYPTYN) VALUES
  ('Demo', 'DEMOITEM', 'SelectKey0', 'Common', UUID(), 'SELECT ITEMID, ITEMNAME, AMT FROM DEMOITEM', 'N'),
  ('Demo', 'DEMOITEM', 'AdapterInsert', 'Common', UUID(), 'INSERT INTO DEMOITEM (ITEMID, ITEMNAME, AMT) VALUES (@ITEMID, @ITEMNAME, @AMT)', 'N'),
  ('Demo', 'DEMOITEM', 'AdapterUpdate', 'Common', UUID(), 'UPDATE DEMOITEM SET ITEMNAME = @ITEMNAME, AMT = @AMT WHERE ITEMID = @Original_ITEMID', 'N'),
  ('Demo', 'DEMOITEM', 'AdapterDelete', 'Common', UUID(), 'DELETE FROM DEMOITEM WHERE ITEMID = @Original_ITEMID', 'N')
  ON CONFLICT DO NOTHING;
INSERT INTO SYSENVMEDIACOMPONENTIMG (MEDIAKINDCD, COMPONENTKINDID, COMPONENTID, ID, SYSCOMPONENTFILENAME, IMG, IMGHASH, IMGLEN, REGISTDATETIME, LASTUPDATEDATETIME)
SELECT 'Server', 'InnerProc', C, UUID(), 'FenlaVan.Component.Server.dll', @component, @hash, @len, NOW(), NOW()
  FROM (VALUES ('Queue'), ('Reserve'), ('DailyTx'), ('Timer'), ('Large')) AS K(C)
  ON CONFLICT (MEDIAKINDCD, COMPONENTKINDID, COMPONENTID) DO UPDATE SET IMG = EXCLUDED.IMG, IMGHASH = EXCLUDED.IMGHASH, IMGLEN = EXCLUDED.IMGLEN;", conn);
				cmd.Parameters.AddWithValue("dll", File.ReadAllBytes(Path.Combine(dir, "FenlaVan.Job.Demo.Tx.Grp.Server.dll")));
				cmd.Parameters.AddWithValue("format", File.ReadAllBytes(Path.Combine(dir, "DemoGrp.Format.xml")));
				cmd.Parameters.AddWithValue("component", component);
				cmd.Parameters.AddWithValue("hash", Convert.ToHexString(SHA256.HashData(component)));
				cmd.Parameters.AddWithValue("len", (decimal)component.Length);
				cmd.ExecuteNonQuery();
			}
		}

		// a Tx queued as Big2QueueManager.AddQueue writes it: the row and its document
		private static decimal Queue(string txDate, string txId, string itemId)
		{
			using (NpgsqlConnection conn = new NpgsqlConnection(PostgresFixture.ConnectionString))
			{
				conn.Open();
				NpgsqlCommand cmd = new NpgsqlCommand(@"
INSERT INTO SYSOPERQUEUE (TXDATE, SEQNO, ID, COID, USERID, OPERSTATUSCD, SOURCETYPECD, RETRYCNT, REGISTDATETIME)
SELECT @txdate, COALESCE(MAX(SEQNO), 0) + 1, UUID(), 'CO', 'Admin', 'RDY', 'Channel', 0, NOW() FROM SYSOPERQUEUE WHERE TXDATE = @txdate
RETURNING SEQNO", conn);
				cmd.Parameters.AddWithValue("txdate", txDate);
				decimal seqno = (decimal)cmd.ExecuteScalar();
				cmd = new NpgsqlCommand("INSERT INTO SYSOPERQUEUEDOC (TXDATE, SEQNO, BIG2DOC) VALUES (@txdate, @seqno, @doc)", conn);
				cmd.Parameters.AddWithValue("txdate", txDate);
				cmd.Parameters.AddWithValue("seqno", seqno);
				cmd.Parameters.AddWithValue("doc", ChannelTests.DemoDocument(txId, itemId, EnumBig2ProcType.Execute).Save());
				cmd.ExecuteNonQuery();
				return seqno;
			}
		}

		[Fact]
		public void QueueService_OnPostgres_SendsAQueuedTx_ThatTheWebHostRuns()
		{
			InstallDemoJob();
			// the provider's folder gives a program without ASP.NET Core what Npgsql needs besides
			_Pg.Folder.AddMissingFilesOf("032_FenlaVanDataProviderPostgres");
			StringBuilder output = new StringBuilder();
			_Pg.Folder.Start("FenlaVan.Service.Queue.dll", output);
			Assert.True(ProgramFolder.WaitFor(() => { lock (output) return output.ToString().Contains("Host > 127.0.0.1:" + _Pg.WebPort + "/"); }, 60), output.ToString());

			string txDate = DateTime.Now.ToString("yyyyMMdd");
			string itemId = "P" + Guid.NewGuid().ToString("N").Substring(0, 12);
			string failId = "P" + Guid.NewGuid().ToString("N").Substring(0, 12);
			decimal seqno = Queue(txDate, "Grp.Add", itemId);
			decimal failSeqno = Queue(txDate, "Grp.Fail", failId);
			Func<decimal, object> status = s => PostgresFixture.Scalar("SELECT OPERSTATUSCD FROM SYSOPERQUEUE WHERE TXDATE = @p AND SEQNO = @p1", txDate, s);

			Assert.True(ProgramFolder.WaitFor(() => (string)status(seqno) != "RDY" && (string)status(failSeqno) != "RDY", 60), output.ToString());
			Assert.Equal("FIN", status(seqno));
			Assert.Equal(1L, PostgresFixture.Scalar("SELECT COUNT(*) FROM DEMOITEM WHERE ITEMID = @p", itemId));
			// the failing Tx is rolled back
			Assert.Equal("ERR", status(failSeqno));
			Assert.Equal(0L, PostgresFixture.Scalar("SELECT COUNT(*) FROM DEMOITEM WHERE ITEMID = @p", failId));
		}
	}
}
