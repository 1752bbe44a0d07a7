using System;
using System.IO;
using FenlaVan.Common.Manager;
using FenlaVan.Data;
using Xunit;

namespace FenlaVan.Tests
{
	/// <summary>
	/// The system repository on MariaDB (bash .ci/mariadb.sh start): writes FenlaVan.DBConnConfig.Info beside
	/// FenlaVan.Common.dll as 004 (FenlaVan.Data.Conn.Config.App) writes it, then opens Big2DBIOManager on it.
	/// Settings: FENLAVAN_DB_PORT (3307), FENLAVAN_DB_NAME (fenlavan); user fenlavan / fenlavan on 127.0.0.1.
	/// </summary>
	public class DbFixture
	{
		// the key 002 Big2DBIOManager and 004 read and write the file with
		public const string ConfigKey = "YOUR_DBCONNCONFIG_ENCRYPTION_KEY";

		public DbFixture()
		{
			string port = Environment.GetEnvironmentVariable("FENLAVAN_DB_PORT") ?? "3307";
			string dbName = Environment.GetEnvironmentVariable("FENLAVAN_DB_NAME") ?? "fenlavan";

			// as 004 writes it: the answers MySql, 127.0.0.1, "Initial Catalog=<db>;Port=<port>", user, password,
			// copied to the _OPER and _SYSJOB items
			Big2DBConnConfig config = new Big2DBConnConfig(ConfigKey);
			foreach (string name in new[] { "FENLAVAN_2ND", "FENLAVAN_2ND_OPER", "FENLAVAN_2ND_SYSJOB" })
			{
				config.AddItem(new Big2DBConnConfigItem(config, name)
				{
					DataProvider = "MySql",
					DataSource = "127.0.0.1",
					ConnectionString = "Initial Catalog=" + dbName + ";Port=" + port,
					UserID = "fenlavan",
					Password = "fenlavan"
				});
			}
			config.SaveToJsonFileWithEncrypt(Path.Combine(Path.GetDirectoryName(typeof(Big2DBIOManager).Assembly.Location), "FenlaVan.DBConnConfig.Info"));

			// the first call the channel makes (001 Big2Channel): it opens the repository
			try
			{
				LicenseType = Big2DBIOManager.GetLicenseItem("LICENSETYPECD");
			}
			catch (Exception ex)
			{
				throw new InvalidOperationException("The system repository on 127.0.0.1:" + port + " database " + dbName +
					" cannot be read: start it with `bash .ci/mariadb.sh start`", ex);
			}
		}

		public string LicenseType { get; private set; }
	}

	[CollectionDefinition("Db")]
	public class DbCollection : ICollectionFixture<DbFixture>
	{
	}
}
