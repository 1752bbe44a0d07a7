using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using FenlaVan.Common;
using FenlaVan.Common.Manager;
using Xunit;

namespace FenlaVan.Tests
{
	/// <summary>
	/// Big2DBIO on the seeded system repository (002_FenlaVanCommon/db) through the real MySql provider (006).
	/// </summary>
	[Collection("Db")]
	public class SysRepositoryTests
	{
		private readonly DbFixture _Db;

		public SysRepositoryTests(DbFixture db)
		{
			_Db = db;
		}

		private class DBObjectHolder : IBig2Object
		{
			public Big2DBObject DBObject;
			public void SetBig2DBObject(Big2DBObject dbObject) { DBObject = dbObject; }
		}

		private static Big2DBObject NewDBObject()
		{
			DBObjectHolder holder = new DBObjectHolder();
			Big2CommonUtility.CreateBig2DBObject("CO", holder);
			return holder.DBObject;
		}

		private static Dictionary<string, object> Keys(params object[] nameValues)
		{
			Dictionary<string, object> keys = new Dictionary<string, object>();
			for (int i = 0; i < nameValues.Length; i += 2) keys.Add((string)nameValues[i], nameValues[i + 1]);
			return keys;
		}

		[Fact]
		public void NoLicenceIsShipped()
		{
			Assert.Equal("", _Db.LicenseType);
		}

		[Fact]
		public void SetupAndCompanyOptions_AreReadFromTheSeed()
		{
			Assert.Equal("5080", Big2DBIOManager.GetSetupOption("SitePortNo"));
			Assert.Equal("127.0.0.1", Big2DBIOManager.GetSetupOption("SiteName"));
			Assert.Equal("/", Big2DBIOManager.GetSetupOption("SiteUrl"));
			Assert.Equal("", Big2DBIOManager.GetSetupOption("NoSuchOption"));
			// no SYSCOOPTIONVALUE row: the default of SYSJOBOPTION
			Assert.Equal("5", Big2OptionManager.GetCoOption("CO", "MaxPasswdErrCnt"));
		}

		[Fact]
		public void NamedSql_IsReadAndRunThroughTheMySqlProvider()
		{
			Big2DBObject dbObject = NewDBObject();
			try
			{
				Big2DBIO dbio = new Big2DBIO("Sys", dbObject);
				DataTable user = dbio.ExecuteQueryNonTx("SYSCOUSER", "SelectKey2", Keys("COID", "CO", "USERID", "Admin"));
				Assert.Equal("Admin", Assert.Single(user.Rows.Cast<DataRow>())["USERNAME"]);

				DataTable co = dbio.ExecuteQueryUseCacheNonTx("SYSCO", "SelectKey1", Keys("COID", "CO"));
				Assert.Equal("RDY", Assert.Single(co.Rows.Cast<DataRow>())["OPENSTATUSCD"]);

				DataTable components = dbio.ExecuteQueryNonTx("SYSENVMEDIACOMPONENTIMG", "SelectListByMedia", Keys("MEDIAKINDCD", "Server"));
				Assert.False(components.Columns.Contains("IMG"));
				Assert.True(components.Columns.Contains("IMGHASH"));
			}
			finally { dbObject.Close(); }
		}

		[Fact]
		public void SeededAdminPassword_IsTheHashTheLoginCheckCompares()
		{
			Big2DBObject dbObject = NewDBObject();
			try
			{
				DataTable user = dbObject.SysDBIO.ExecuteQueryNonTx("SYSCOUSER", "SelectKey2", Keys("COID", "CO", "USERID", "Admin"));
				string passwd = user.Rows[0]["PASSWD"].ToString();
				// as 001 Big2LoginPasswdCheck.Check: the first 5 characters choose the scheme
				string oldKey = passwd.Substring(0, 5);
				Assert.Equal(passwd, Big2SecurityManager.EncryptPasswordForOld(oldKey, "CO", "Admin", "admin"));
				Assert.NotEqual(passwd, Big2SecurityManager.EncryptPasswordForOld(oldKey, "CO", "Admin", "Admin"));
			}
			finally { dbObject.Close(); }
		}

		[Fact]
		public void UpdateTable_InsertsUpdatesAndDeletesARow()
		{
			Big2DBObject dbObject = NewDBObject();
			try
			{
				Big2DBIO dbio = new Big2DBIO("Sys", dbObject);
				Dictionary<string, object> key = Keys("TXDATE", "20000101", "SEQNO", (decimal)(Environment.ProcessId % 1000000));

				DataTable table = dbio.GetEmptyTable("SYSOPEREXECPROGQUEUE");
				DataRow row = table.NewRow();
				row["TXDATE"] = key["TXDATE"];
				row["SEQNO"] = key["SEQNO"];
				row["ID"] = Guid.NewGuid().ToString();
				row["OPERSTATUSCD"] = "RDY";
				row["COID"] = "CO";
				row["EXECPROGRAM"] = "FenlaVan.Server.Test";
				row["PROCESSHOST"] = "*";
				row["RETRYCNT"] = 0;
				row["REGISTDATETIME"] = Big2CommonUtility.GetSystemDateTime();
				table.Rows.Add(row);
				dbio.UpdateTable("SYSOPEREXECPROGQUEUE", table);

				DataTable read = dbio.ExecuteQueryNonTx("SYSOPEREXECPROGQUEUE", "SelectKey2", key);
				Assert.Equal("RDY", Assert.Single(read.Rows.Cast<DataRow>())["OPERSTATUSCD"]);
				// UpdateTable keeps the hash of the row
				Assert.Equal(24, read.Rows[0]["MODIFYPROTECTHASH"].ToString().Length);

				dbio.BeginTransaction();
				read.Rows[0]["OPERSTATUSCD"] = "FIN";
				read.Rows[0]["ERRMSG"] = "done";
				dbio.UpdateTable("SYSOPEREXECPROGQUEUE", read);
				dbio.Commit();
				read = dbio.ExecuteQueryNonTx("SYSOPEREXECPROGQUEUE", "SelectKey2", key);
				Assert.Equal(new object[] { "FIN", "done" }, new[] { read.Rows[0]["OPERSTATUSCD"], read.Rows[0]["ERRMSG"] });

				read.Rows[0].Delete();
				dbio.UpdateTable("SYSOPEREXECPROGQUEUE", read);
				Assert.Empty(dbio.ExecuteQueryNonTx("SYSOPEREXECPROGQUEUE", "SelectKey2", key).Rows);
			}
			finally { dbObject.Close(); }
		}

		[Fact]
		public void QueueService_ClaimsOnlyReadyUnclaimedRowsOfItsRange()
		{
			Big2DBObject dbObject = NewDBObject();
			Big2DBIO dbio = new Big2DBIO("Sys", dbObject);
			string txDate = "20000102";
			try
			{
				DataTable table = dbio.GetEmptyTable("SYSOPERQUEUE");
				foreach (object[] item in new[] { new object[] { 1m, "RDY", null }, new object[] { 2m, "RDY", "other:1" }, new object[] { 3m, "FIN", null }, new object[] { 12m, "RDY", null } })
				{
					DataRow row = table.NewRow();
					row["TXDATE"] = txDate;
					row["SEQNO"] = item[0];
					row["OPERSTATUSCD"] = item[1];
					row["PROCESSID"] = item[2] ?? (object)DBNull.Value;
					table.Rows.Add(row);
				}
				dbio.UpdateTable("SYSOPERQUEUE", table);

				// as 021 Big2QueueAppender
				Assert.Equal(1m, dbio.ExecuteQueryNonTx("SYSOPERQUEUE", "SelectForMinSeqnoUnProc", Keys("TXDATE", txDate)).Rows[0]["SEQNO"]);
				dbio.ExecuteQueryNonTx("SYSOPERQUEUE", "UpdateForProc", Keys("TXDATE", txDate, "SEQNO__START", 0m, "SEQNO__END", 10m, "PROCESSID", "me:1"));
				DataTable rows = dbio.ExecuteQueryNonTx("SYSOPERQUEUE", "SelectForProc", Keys("TXDATE", txDate, "SEQNO__START", 0m, "SEQNO__END", 10m));
				// 12 lies beyond the range, 2 is another's, 3 is done
				Assert.Equal(new[] { "1 me:1", "2 other:1", "3 " }, rows.Rows.Cast<DataRow>().Select(r => r["SEQNO"] + " " + r["PROCESSID"]));
			}
			finally
			{
				DataTable rows = dbio.ExecuteQueryNonTx("SYSOPERQUEUE", "SelectForUnProcOmitLastDate", Keys("TXDATE", txDate, "SEQNO__START", 0m));
				foreach (DataRow row in rows.Rows) row.Delete();
				dbio.UpdateTable("SYSOPERQUEUE", rows);
				dbObject.Close();
			}
		}

		[Fact]
		public void ReserveService_ClaimsARowOfTheSameTime_RegisteredAfterTheLastItRead()
		{
			Big2DBObject dbObject = NewDBObject();
			Big2DBIO dbio = new Big2DBIO("Sys", dbObject);
			string txDate = "20000103";
			try
			{
				DataTable table = dbio.GetEmptyTable("SYSOPERRESERVQUEUE");
				foreach (decimal seqno in new[] { 1m, 2m })
				{
					DataRow row = table.NewRow();
					row["TXDATE"] = txDate;
					row["SEQNO"] = seqno;
					row["OPERSTATUSCD"] = "RDY";
					row["RESERVDATE"] = txDate;
					row["RESERVHHMMSS"] = "120000";
					table.Rows.Add(row);
				}
				dbio.UpdateTable("SYSOPERRESERVQUEUE", table);

				// as 022 Big2ReserveAppender: its start at the last row it read (1, which ran), its end at that same time
				Dictionary<string, object> keys = Keys("RESERVDATE__START", txDate, "RESERVHHMMSS__START", "120000", "TXDATE__START", txDate, "SEQNO__START", 1m,
					"RESERVDATE__END", txDate, "RESERVHHMMSS__END", "120000", "PROCESSID", "me:1");
				dbio.ExecuteQueryNonTx("SYSOPERRESERVQUEUE", "UpdateForProc", keys);
				DataTable rows = dbio.ExecuteQueryNonTx("SYSOPERRESERVQUEUE", "SelectForProc", keys);
				Assert.Equal(new[] { "2 me:1" }, rows.Rows.Cast<DataRow>().Select(r => r["SEQNO"] + " " + r["PROCESSID"]));
			}
			finally
			{
				DemoJob.Scalar("DELETE FROM SYSOPERRESERVQUEUE WHERE TXDATE = '" + txDate + "'");
				dbObject.Close();
			}
		}

		[Fact]
		public void OperSeqno_CountsFromOneThroughSelectForUpdate()
		{
			Big2DBObject dbObject = NewDBObject();
			try
			{
				string coId = "T" + Guid.NewGuid().ToString("N");
				Assert.Equal(1, Big2OperLastSeqnoManager.GetLastSeqno(coId, "TEST", dbObject));
				Assert.Equal(2, Big2OperLastSeqnoManager.GetLastSeqno(coId, "TEST", dbObject));
			}
			finally { dbObject.Close(); }
		}
	}

	public class DataSetManagerTests
	{
		[Fact]
		public void DataTable_MadeFromItsBinary_HasItsRows()
		{
			DataTable table = new DataTable("T");
			table.Columns.Add("A", typeof(string));
			table.Rows.Add("x");
			table.Rows.Add("y");

			DataTable read = Big2DataSetManager.MakeDataTableFromBinary(Big2DataSetManager.MakeDataTableToBinary(table));
			Assert.Equal("T", read.TableName);
			Assert.Equal(new object[] { "x", "y" }, new[] { read.Rows[0]["A"], read.Rows[1]["A"] });
		}
	}
}
