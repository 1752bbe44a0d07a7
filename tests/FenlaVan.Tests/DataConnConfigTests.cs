using System;
using System.Diagnostics;
using System.IO;
using FenlaVan.Data;
using Xunit;

namespace FenlaVan.Tests
{
	public class DataConnConfigTests
	{
		// the key 002 Big2DBIOManager reads the file with
		private const string RuntimeKey = "YOUR_DBCONNCONFIG_ENCRYPTION_KEY";

		[Fact]
		public void ConfigApp_WritesAFileTheRuntimeKeyReads()
		{
			// A new temp folder is the app's working directory, and the file it writes is read
			// from there.
			string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"))).FullName;
			try
			{
				// DOTNET_HOST_PATH names the dotnet running the tests; plain "dotnet" from PATH is
				// the fallback.
				ProcessStartInfo psi = new ProcessStartInfo(Environment.GetEnvironmentVariable("DOTNET_HOST_PATH") ?? "dotnet")
				{ WorkingDirectory = dir, RedirectStandardInput = true, RedirectStandardOutput = true, UseShellExecute = false };
				psi.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "FenlaVan.Data.Conn.Config.App.dll"));
				using (Process app = Process.Start(psi))
				{
					// DBMS type, then defaults for data source, connection string, login and password
					app.StandardInput.Write("MySql\n\n\n\n\n");
					// Closing input means the app cannot wait for answers that never come.
					app.StandardInput.Close();
					// Draining output before waiting keeps a full pipe from blocking the app.
					app.StandardOutput.ReadToEnd();
					Assert.True(app.WaitForExit(60000));
					Assert.Equal(0, app.ExitCode);
				}

				Big2DBConnConfig config = new Big2DBConnConfig(RuntimeKey);
				config.LoadFromJsonFileWithEncrypt(Path.Combine(dir, "FenlaVan.DBConnConfig.Info"));
				Assert.Equal("MySql", config.GetItem("FENLAVAN_2ND").DataProvider);
				Assert.Equal("127.0.0.1", config.GetItem("FENLAVAN_2ND_SYSJOB").DataSource);
			}
			finally { Directory.Delete(dir, true); }
		}
	}
}
