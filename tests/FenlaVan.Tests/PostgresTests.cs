using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Threading;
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
			// A new, uniquely named folder under the system's temp folder.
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
				// StartsWith leaves out every file whose name begins with the config's name.
				if (!Path.GetFileName(file).StartsWith("FenlaVan.DBConnConfig.Info"))
					File.Copy(file, Path.Combine(to, Path.GetFileName(file)));
			}
			foreach (string dir in Directory.GetDirectories(from))
			{
				if (Path.GetFileName(dir) != "clidriver")
					Copy(dir, Path.Combine(to, Path.GetFileName(dir)));
			}
		}

		// runs to its end with the answers on standard input; its standard output
		public string Run(string dll, string input)
		{
			ProcessStartInfo start = new ProcessStartInfo("dotnet", dll) { WorkingDirectory = FolderPath, RedirectStandardInput = true, RedirectStandardOutput = true };
			using (Process process = Process.Start(start))
			{
				// The answers are written and standard input is closed, so the program reads end
				// of input past the last answer.
				process.StandardInput.Write(input);
				process.StandardInput.Close();
				// Read to its end before waiting, so the program cannot block on a full output
				// pipe.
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
			// Standard output and error go into one builder. The null that ends each stream is
			// skipped.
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
			// Polls every 200 ms. After the deadline, one last check decides the result.
			for (DateTime end = DateTime.Now.AddSeconds(seconds); DateTime.Now < end; Thread.Sleep(200))
			{
				if (done()) return true;
			}
			return done();
		}

		// whether the process listens on the port of 127.0.0.1 within the seconds (false when it exits first)
		public static bool Listens(Process process, int port, int seconds)
		{
			return WaitFor(() =>
			{
				// A refused connection ends the wait only if the process has exited. The final
				// check then turns that into false.
				try { using (new TcpClient("127.0.0.1", port)) return true; }
				catch (SocketException) { return process.HasExited; }
			}, seconds) && !process.HasExited;
		}

		public void Dispose()
		{
			lock (_Processes)
			{
				foreach (Process process in _Processes)
				{
					// A process already gone is skipped. Others get up to 10 seconds to end after
					// Kill.
					try { if (!process.HasExited) { process.Kill(true); process.WaitForExit(10000); } } catch (InvalidOperationException) { }
				}
			}
			// The folder is removed when possible. An IOException leaves it in place.
			try { Directory.Delete(FolderPath, true); } catch (IOException) { }
		}
	}

	/// <summary>
	/// The system repository on PostgreSQL (002_FenlaVanCommon/db/postgres/postgres.sh start; .ci/run starts it), and a
	/// program folder whose config 004 writes from a user's answers "Postgres". Settings: FENLAVAN_PG_PORT (5433),
	/// FENLAVAN_PG_NAME (fenlavan); user fenlavan / fenlavan on 127.0.0.1.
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
				// Tried first, so a missing server fails with how to start it.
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
		}

		public ProgramFolder Folder { get; private set; }
		public string Config004Output { get; private set; }

		public static object Scalar(string sql)
		{
			using (NpgsqlConnection conn = new NpgsqlConnection(ConnectionString))
			{
				conn.Open();
				return new NpgsqlCommand(sql, conn).ExecuteScalar();
			}
		}

		public void Dispose()
		{
			Folder.Dispose();
		}
	}

	/// <summary>
	/// The Postgres provider (032): loaded by name as 003 loads it, on the connection 004 writes for PostgreSQL.
	/// </summary>
	public class PostgresTests : IClassFixture<PostgresFixture>
	{
		private readonly PostgresFixture _Pg;

		public PostgresTests(PostgresFixture pg)
		{
			_Pg = pg;
		}

		[Fact]
		public void Provider_LoadsByName_OpensWhat004Wrote_AndReadsWithTheTablesColumnTypes()
		{
			Big2DBDataProvider provider = Big2DBDataProvider.GetDBDataProvider("Postgres");
			Assert.Equal("Postgres", provider.DataProviderName);
			Assert.Equal("Postgres", provider.DbmsTypeCd);
			// 004's prompt for the data source shows it ran and read the answers.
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

				// a Boolean argument of a direct scalar is bound as a boolean
				DataTable args = new DataTable();
				args.Columns.Add("FLAG", typeof(bool));
				args.Rows.Add(true);
				// PostgreSQL's CASE WHEN needs a boolean. The Boolean column of the argument row
				// gives one.
				Assert.Equal(1, Convert.ToInt32(provider.DbioExecuteDirectScalar("SELECT CASE WHEN @FLAG THEN 1 ELSE 0 END", args, cmd)));
			}
		}
	}
}
