using System;
using System.Collections.Generic;
using System.Data;
using FenlaVan.Common;
using FenlaVan.Common.Manager;
using FenlaVan.Data.Provider.MariaDB;
using Xunit;

namespace FenlaVan.Tests
{
	/// <summary>005 (MariaDB) loaded by name runs the example job's named SQL read and UpdateTable on MariaDB here.</summary>
	[Collection("Db")]
	public class MariaDBProviderTests
	{
		public MariaDBProviderTests(DbFixture db)
		{
			DemoJob.Install();
		}

		[Fact]
		public void NamedReadAndUpdateTable_RunThroughTheMariaDBProvider()
		{
			// The name "MariaDB" resolves to the MariaDB provider's own type.
			Assert.IsType<Big2DataProviderMariaDB>(Big2DBIOManager.GetDBDataProvider("MariaDB"));
			string itemId = "MDB-" + Guid.NewGuid().ToString("N").Substring(0, 8);
			// No document: the DB object is used here only for its transaction.
			Big2DBObject dbObject = DBObjectHolder.Create(null);
			try
			{
				Big2DBIO dbio = new Big2DBIO("Demo", dbObject);
				// The same environment settings and defaults as the other fixtures: port 3307,
				// database fenlavan.
				string port = Environment.GetEnvironmentVariable("FENLAVAN_DB_PORT") ?? "3307";
				string db = Environment.GetEnvironmentVariable("FENLAVAN_DB_NAME") ?? "fenlavan";
				dbio.SetDBCustom(new Big2DBCustom { ID = "MariaDB", DataProviderPhysicalName = "MariaDB",
					ConnectionString = Big2DBIOManager.GetDBDataProvider("MariaDB").MakeConnectionString("fenlavan", "fenlavan", "127.0.0.1", null, "Port=" + port + ";Initial Catalog=" + db) });

				dbObject.BeginTransaction();
				DataTable t = dbio.GetEmptyTable("DEMOITEM");
				// Values in DEMOITEM's column order: ITEMID, ITEMNAME, AMT.
				t.Rows.Add(itemId, "maria", 3.25m);
				dbio.UpdateTable("DEMOITEM", t);
				dbObject.Commit();

				// a direct query whose argument row has a column the SQL does not name
				DataTable args = new DataTable();
				args.Columns.Add("ITEMID", typeof(string));
				args.Columns.Add("ITEMNAME", typeof(string));
				args.Rows.Add(itemId, "unused");
				t = dbio.ExecuteDirectQuery("SELECT ITEMNAME FROM DEMOITEM WHERE ITEMID = @ITEMID", args);
				Assert.Equal("maria", ((DataRow)Assert.Single(t.Rows))["ITEMNAME"]);

				Dictionary<string, object> key = new Dictionary<string, object> { { "ITEMID", itemId } };
				dbObject.BeginTransaction();
				t = dbio.ExecuteQuery("DEMOITEM", "SelectKey1", key);
				// Convert.ToDecimal compares AMT whatever numeric type the provider returns.
				Assert.Equal(new object[] { "maria", 3.25m }, new object[] { t.Rows[0]["ITEMNAME"], Convert.ToDecimal(t.Rows[0]["AMT"]) });
				t.Rows[0]["AMT"] = 4m;
				// The modified row is written back by its key. At 268 the deleted row is removed.
				dbio.UpdateTable("DEMOITEM", t);
				dbObject.Commit();
				Assert.Equal(4m, Convert.ToDecimal(DemoJob.Scalar("SELECT AMT FROM DEMOITEM WHERE ITEMID = '" + itemId + "'")));

				dbObject.BeginTransaction();
				t.Rows[0].Delete();
				dbio.UpdateTable("DEMOITEM", t);
				dbObject.Commit();
				Assert.Equal(0L, Convert.ToInt64(DemoJob.Scalar("SELECT COUNT(*) FROM DEMOITEM WHERE ITEMID = '" + itemId + "'")));
			}
			finally
			{
				dbObject.Close();
			}
		}
	}
}
