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
		public SysRepositoryTests(DbFixture db)
		{
		}

		/// <summary>
		/// Takes name, value pairs: ("COID", "CO") gives {COID: CO}. An odd count throws on the
		/// missing value, and a repeated name throws in Add.
		/// </summary>
		private static Dictionary<string, object> Keys(params object[] nameValues)
		{
			Dictionary<string, object> keys = new Dictionary<string, object>();
			for (int i = 0; i < nameValues.Length; i += 2) keys.Add((string)nameValues[i], nameValues[i + 1]);
			return keys;
		}

		[Fact]
		public void NamedSql_IsReadAndRunThroughTheMySqlProvider()
		{
			Big2DBObject dbObject = DBObjectHolder.Create(null);
			try
			{
				Big2DBIO dbio = new Big2DBIO("Sys", dbObject);
				DataTable user = dbio.ExecuteQueryNonTx("SYSCOUSER", "SelectKey2", Keys("COID", "CO", "USERID", "Admin"));
				Assert.Equal("Admin", Assert.Single(user.Rows.Cast<DataRow>())["USERNAME"]);

				DataTable co = dbio.ExecuteQueryUseCacheNonTx("SYSCO", "SelectKey1", Keys("COID", "CO"));
				Assert.Equal("RDY", Assert.Single(co.Rows.Cast<DataRow>())["OPENSTATUSCD"]);

				DataTable components = dbio.ExecuteQueryNonTx("SYSENVMEDIACOMPONENTIMG", "SelectListByMedia", Keys("MEDIAKINDCD", "Server"));
				// The list by media gives the image's hash, never its bytes.
				Assert.False(components.Columns.Contains("IMG"));
				Assert.True(components.Columns.Contains("IMGHASH"));
			}
			finally { dbObject.Close(); }
		}

		[Fact]
		public void UpdateTable_InsertsUpdatesAndDeletesARow()
		{
			Big2DBObject dbObject = DBObjectHolder.Create(null);
			try
			{
				Big2DBIO dbio = new Big2DBIO("Sys", dbObject);
				// The fixed date and a SEQNO from the process id (1234567 gives 234567) keep one
				// run's row apart from another's.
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

				// The change is committed before the non-transactional read that checks it.
				dbio.BeginTransaction();
				read.Rows[0]["OPERSTATUSCD"] = "FIN";
				read.Rows[0]["ERRMSG"] = "done";
				dbio.UpdateTable("SYSOPEREXECPROGQUEUE", read);
				dbio.Commit();
				read = dbio.ExecuteQueryNonTx("SYSOPEREXECPROGQUEUE", "SelectKey2", key);
				Assert.Equal(new object[] { "FIN", "done" }, new[] { read.Rows[0]["OPERSTATUSCD"], read.Rows[0]["ERRMSG"] });

				// Delete only marks the row; UpdateTable then removes it from the database.
				read.Rows[0].Delete();
				dbio.UpdateTable("SYSOPEREXECPROGQUEUE", read);
				Assert.Empty(dbio.ExecuteQueryNonTx("SYSOPEREXECPROGQUEUE", "SelectKey2", key).Rows);
			}
			finally { dbObject.Close(); }
		}

		[Fact]
		public void ReserveService_ClaimsARowOfTheSameTime_RegisteredAfterTheLastItRead()
		{
			Big2DBObject dbObject = DBObjectHolder.Create(null);
			Big2DBIO dbio = new Big2DBIO("Sys", dbObject);
			string txDate = "20000103";
			try
			{
				DataTable table = dbio.GetEmptyTable("SYSOPERRESERVQUEUE");
				// Two rows at the same reserve date and time, differing only in SEQNO.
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
				// Row 1 is the start point itself and is not claimed; row 2 has the same time but
				// a later SEQNO, so only it gets the process id.
				Assert.Equal(new[] { "2 me:1" }, rows.Rows.Cast<DataRow>().Select(r => r["SEQNO"] + " " + r["PROCESSID"]));
			}
			finally
			{
				// Deletes both rows by date, however far the test got.
				DemoJob.Scalar("DELETE FROM SYSOPERRESERVQUEUE WHERE TXDATE = '" + txDate + "'");
				dbObject.Close();
			}
		}
	}
}
