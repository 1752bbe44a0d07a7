using System;
using System.IO;
using FenlaVan.Common;
using FenlaVan.Common.Manager;
using FenlaVan.Core.Document;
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

		/// <summary>
		/// Runs once for all tests of the "Db" collection.
		/// </summary>
		public DbFixture()
		{
			string port = Environment.GetEnvironmentVariable("FENLAVAN_DB_PORT") ?? "3307";
			string dbName = Environment.GetEnvironmentVariable("FENLAVAN_DB_NAME") ?? "fenlavan";

			// as 004 writes it: the answers MySql, 127.0.0.1, "Initial Catalog=<db>;Port=<port>", user, password
			SaveConfig(Path.GetDirectoryName(typeof(Big2DBIOManager).Assembly.Location), "MySql", "127.0.0.1", "Initial Catalog=" + dbName + ";Port=" + port);

			// the first call the channel makes (001 Big2Channel): it opens the repository
			try
			{
				Big2DBIOManager.GetLicenseItem("LICENSETYPECD");
			}
			catch (Exception ex)
			{
				// Rethrown with the port, database and start command, so a test run without the
				// server says how to start it.
				throw new InvalidOperationException("The system repository on 127.0.0.1:" + port + " database " + dbName +
					" cannot be read: start it with `bash .ci/mariadb.sh start`", ex);
			}
		}

		// FenlaVan.DBConnConfig.Info in the folder, as 004 writes it: one item copied to the _OPER and _SYSJOB items
		public static void SaveConfig(string folder, string dataProvider, string dataSource, string connectionString)
		{
			Big2DBConnConfig config = new Big2DBConnConfig(ConfigKey);
			// The three items get the same settings.
			foreach (string name in new[] { "FENLAVAN_2ND", "FENLAVAN_2ND_OPER", "FENLAVAN_2ND_SYSJOB" })
			{
				config.AddItem(new Big2DBConnConfigItem(config, name)
				{
					DataProvider = dataProvider,
					DataSource = dataSource,
					ConnectionString = connectionString,
					UserID = "fenlavan",
					Password = "fenlavan"
				});
			}
			config.SaveToJsonFileWithEncrypt(Path.Combine(folder, "FenlaVan.DBConnConfig.Info"));
		}
	}

	/// <summary>Takes the Big2DBObject that Big2CommonUtility.CreateBig2DBObject hands on, as job code's objects take it.</summary>
	public class DBObjectHolder : IBig2Object
	{
		public Big2DBObject DBObject;
		public void SetBig2DBObject(Big2DBObject dbObject) { DBObject = dbObject; }

		// of the company CO, or of the document's company and user
		public static Big2DBObject Create(Big2Document doc)
		{
			DBObjectHolder holder = new DBObjectHolder();
			// Without a document the object is made for company CO alone.
			if (doc == null) Big2CommonUtility.CreateBig2DBObject("CO", holder);
			else Big2CommonUtility.CreateBig2DBObject(doc, holder);
			return holder.DBObject;
		}
	}

	/// <summary>
	/// Tests in this collection share one DbFixture and do not run in parallel with each other.
	/// </summary>
	[CollectionDefinition("Db")]
	public class DbCollection : ICollectionFixture<DbFixture>
	{
	}
}
