using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using Brisania.DataAccess.Client;
using Brisania.DataAccess.Types;
using FenlaVan.Common;
using FenlaVan.Common.Manager;
using FenlaVan.Data;
using FenlaVan.Data.Provider.BrisaniaDataAccess;
using Xunit;

namespace FenlaVan.Tests
{
	/// <summary>
	/// The Brisania provider (012) through the program's path: the repository on MariaDB (DbFixture), a job's DBIO pointed at the Brisania
	/// stand-in with Big2DBIO.SetDBCustom, the job's named SQL read from SYSJOBTABLESQLCMD and run by 012 over 026.
	/// </summary>
	[Collection("Db")]
	public class BrisaniaDBIOTests : IClassFixture<BrisaniaStandInFixture>, IDisposable
	{
		private const string Job = "BrisTest";
		private readonly BrisaniaStandInFixture _Bris;
		private string T { get { return _Bris.Table; } }

		public BrisaniaDBIOTests(DbFixture sys, BrisaniaStandInFixture bris)
		{
			_Bris = bris;
			// the job's SQL on the fixture's own table: 'Common' rows (@ becomes : by 012's ConvertCommToNative);
			// a row of the provider's name (DataProviderName, not DbmsTypeCd) is picked over the 'Common' one
			string cols = "ID, AMT, NAME, CREATED";
			string[][] rows =
			{
				new[] { "SelectKey0", "Common", "SELECT " + cols + " FROM " + T },
				new[] { "SelectFrom", "Common", "SELECT " + cols + " FROM " + T + " WHERE ID >= @ID ORDER BY ID" },
				new[] { "AdapterInsert", "Common", "INSERT INTO " + T + " (" + cols + ") VALUES (@ID, @AMT, @NAME, @CREATED)" },
				new[] { "AdapterUpdate", "Common", "UPDATE " + T + " SET ID = @ID, AMT = @AMT, NAME = @NAME, CREATED = @CREATED WHERE ID = @Original_ID" },
				new[] { "AdapterDelete", "Common", "DELETE FROM " + T + " WHERE ID = @Original_ID" },
				new[] { "DoubleAmt", "Common", "UPDATE " + T + " SET AMT = AMT * 2 WHERE AMT IS NOT NULL AND ID >= @ID" },
				new[] { "SumAmt", "Common", "SELECT -1 FROM DUAL" },
				new[] { "SumAmt", "BrisaniaDataAccess", "SELECT SUM(AMT) FROM " + T + " WHERE ID >= :ID" },
				new[] { "Bad", "Common", "SELECT NOSUCHCOLUMN FROM " + T },
			};
			DemoJob.Scalar("REPLACE INTO SYSJOBTABLESQLCMD (JOBID, TABLEID, SQLID, DBMSTYPECD, ID, SQLCMD, ENCRYPTYN) VALUES " +
				string.Join(", ", rows.Select(r => "('" + Job + "', '" + T + "', '" + r[0] + "', '" + r[1] + "', UUID(), '" + r[2] + "', 'N')")));
		}

		public void Dispose()
		{
			DemoJob.Scalar("DELETE FROM SYSJOBTABLESQLCMD WHERE JOBID = '" + Job + "' AND TABLEID = '" + T + "'");
		}

		private static Dictionary<string, object> Id(decimal id)
		{
			return new Dictionary<string, object> { { "ID", id } };
		}

		[Fact]
		public void NamedSql_RunsOnTheStandIn_CommittedInOneTransaction_RolledBackInAnother()
		{
			Assert.IsType<Big2DataProviderBrisaniaDataAccess>(Big2DBIOManager.GetDBDataProvider("BrisaniaDataAccess"));

			DateTime created = new DateTime(2024, 2, 29, 13, 45, 7);
			Big2DBObject dbObject = DBObjectHolder.Create(null);
			try
			{
				Big2DBIO dbio = new Big2DBIO(Job, dbObject);
				dbio.SetDBCustom(new Big2DBCustom { ID = "Brisania", DataProviderPhysicalName = "BrisaniaDataAccess", ConnectionString = _Bris.ConnectionString });

				// 1: AdapterInsert, committed
				dbObject.BeginTransaction();
				DataTable t = dbio.GetEmptyTable(T);
				t.Rows.Add(1, -1234.56m, "Brisania ü", created);
				t.Rows.Add(2, DBNull.Value, DBNull.Value, DBNull.Value);
				t.Rows.Add(3, 1.5m, "three", created);
				dbio.UpdateTable(T, t);
				// the same table again: its rows were written, none is sent twice
				dbio.UpdateTable(T, t);
				dbObject.Commit();
				Assert.Equal(3L, Convert.ToInt64(DemoJob.Scalar("SELECT COUNT(*) FROM " + T)));

				// 2: the named read gives the values back as written; AdapterUpdate, AdapterDelete, ExecuteNonQuery, ExecuteScalar, committed
				dbObject.BeginTransaction();
				t = dbio.ExecuteQuery(T, "SelectFrom", Id(1));
				Assert.Equal(new[] { 1m, 2m, 3m }, t.Rows.Cast<DataRow>().Select(r => Convert.ToDecimal(r["ID"])));
				Assert.Equal(-1234.56m, Convert.ToDecimal(t.Rows[0]["AMT"]));
				Assert.Equal("Brisania ü", t.Rows[0]["NAME"]);
				Assert.Equal(created, t.Rows[0]["CREATED"]);
				Assert.All(new[] { "AMT", "NAME", "CREATED" }, c => Assert.Equal(DBNull.Value, t.Rows[1][c]));
				t.Rows[2]["NAME"] = "THREE";
				t.Rows[1].Delete();
				dbio.UpdateTable(T, t);
				Assert.Equal(2, dbio.ExecuteNonQuery(T, "DoubleAmt", Id(1)));
				Assert.Equal(-2466.12m, Convert.ToDecimal(dbio.ExecuteScalar(T, "SumAmt", Id(1))));
				dbObject.Commit();

				// 3: the same kinds of work, rolled back
				dbObject.BeginTransaction();
				t = dbio.ExecuteQuery(T, "SelectFrom", Id(1));
				t.Rows[0].Delete();
				t.Rows[1]["NAME"] = "rolled back";
				t.Rows.Add(4, 4m, "four", created);
				dbio.UpdateTable(T, t);
				Assert.Equal(2, dbio.ExecuteNonQuery(T, "DoubleAmt", Id(1)));
				dbObject.Rollback();

				t = dbio.ExecuteQuery(T, "SelectFrom", Id(1));
				Assert.Equal(new[] { 1m, 3m }, t.Rows.Cast<DataRow>().Select(r => Convert.ToDecimal(r["ID"])));
				Assert.Equal(new[] { -2469.12m, 3m }, t.Rows.Cast<DataRow>().Select(r => Convert.ToDecimal(r["AMT"])));
				Assert.Equal(new object[] { "Brisania ü", "THREE" }, t.Rows.Cast<DataRow>().Select(r => r["NAME"]));
				// seen by another connection to the database
				Assert.Equal(2L, Convert.ToInt64(DemoJob.Scalar("SELECT COUNT(*) FROM " + T)));

				// a SQL error: 012 rethrows the driver's exception as it is
				BrisaniaException e = Assert.Throws<BrisaniaException>(() => dbio.ExecuteQuery(T, "Bad"));
				Assert.Contains("NOSUCHCOLUMN", e.Message, StringComparison.OrdinalIgnoreCase);
				Assert.Equal(3m, Convert.ToDecimal(dbio.ExecuteScalar(T, "SumAmt", Id(3))));

				// a changed key: AdapterUpdate finds the row by the ID it was read with
				dbObject.BeginTransaction();
				t.Rows[1]["ID"] = 5;
				dbio.UpdateTable(T, t);
				dbObject.Commit();
				Assert.Equal(5L, Convert.ToInt64(DemoJob.Scalar("SELECT MAX(ID) FROM " + T)));

				// the provider's simple update with only the command its rows need
				Big2DataProviderBrisaniaDataAccess provider = new Big2DataProviderBrisaniaDataAccess();
				using (IDbConnection conn = provider.DbioConnection(_Bris.ConnectionString))
				{
					conn.Open();
					DataTable added = t.Clone();
					added.Rows.Add(6, 6m, "six", created);
					provider.DbioUpdateTableDirectSimple("INSERT INTO " + T + " (ID, AMT, NAME, CREATED) VALUES (@ID, @AMT, @NAME, @CREATED)", null, null, new List<string> { "ID", "AMT" }, added, new Big2DBCommandObject(provider, conn));
				}
				Assert.Equal("six", DemoJob.Scalar("SELECT NAME FROM " + T + " WHERE ID = 6"));
			}
			finally
			{
				dbObject.Close();
			}
		}

		// a job's serializable transaction keeps what it read from other writers; a level the server has not is refused
		[Fact]
		public void SerializableTransaction_KeepsWhatItReadFromOtherWriters()
		{
			Big2DBObject dbObject = DBObjectHolder.Create(null);
			try
			{
				Big2DBIO dbio = new Big2DBIO(Job, dbObject);
				dbio.SetDBCustom(new Big2DBCustom { ID = "Brisania", DataProviderPhysicalName = "BrisaniaDataAccess", ConnectionString = _Bris.ConnectionString });
				dbObject.BeginTransaction(IsolationLevel.Serializable);
				dbio.ExecuteQuery(T, "SelectFrom", Id(1));
				Exception e = Assert.ThrowsAny<Exception>(() => DemoJob.Scalar("SET SESSION innodb_lock_wait_timeout = 1; INSERT INTO " + T + " (ID) VALUES (99)"));
				Assert.Contains("Lock wait timeout", e.Message);
				dbObject.Rollback();
			}
			finally
			{
				dbObject.Close();
			}
			using (BrisaniaConnection conn = (BrisaniaConnection)_Bris.Connect())
			{
				Assert.ThrowsAny<Exception>(() => conn.BeginTransaction(IsolationLevel.RepeatableRead));
				Assert.Equal(IsolationLevel.Serializable, conn.BeginTransaction(IsolationLevel.Serializable).IsolationLevel);
			}
		}

		[Fact]
		public void Driver_DecimalParameterRoundsToItsScale_CloneHasItsOwn()
		{
			using (BrisaniaConnection conn = (BrisaniaConnection)_Bris.Connect())
			{
				BrisaniaCommand cmd = conn.CreateCommand();
				cmd.CommandText = "SELECT :a FROM DUAL";
				BrisaniaParameter p = new BrisaniaParameter("a", BrisaniaDbType.Decimal, 0, null, ParameterDirection.Input);
				p.Precision = 5;
				p.Scale = 2;
				cmd.Parameters.Add(p);
				BrisaniaCommand clone = (BrisaniaCommand)((ICloneable)cmd).Clone();
				p.Value = 1.234;
				clone.Parameters[0].Value = 5.678;
				Assert.Equal(1.23m, Convert.ToDecimal(cmd.ExecuteScalar()));
				Assert.Equal(5.68m, Convert.ToDecimal(clone.ExecuteScalar()));
			}
		}

		[Fact]
		public void DriverTypes_NullIsNull_XmlKeepsNull_BinaryTextIsHex()
		{
			Assert.True(BrisaniaIntervalYM.Null.IsNull);
			Assert.True(BrisaniaIntervalDS.Null.IsNull);
			Assert.True(BrisaniaXmlType.Null.IsNull);
			Assert.Equal(new[] { 999999999, -11 }, new[] { BrisaniaIntervalYM.MaxValue.Years, BrisaniaIntervalYM.MinValue.Months });
			foreach (object v in new object[] { BrisaniaBoolean.Null, BrisaniaDecimal.Null })
			{
				XmlSerializer xs = new XmlSerializer(v.GetType());
				StringWriter w = new StringWriter();
				xs.Serialize(w, v);
				Assert.True(((INullable)xs.Deserialize(new StringReader(w.ToString()))).IsNull);
			}
			Assert.Equal("01FF", new BrisaniaBinary(new byte[] { 1, 255 }).ToString());
			Assert.Null(BrisaniaBinary.Null.ToString());
		}
	}
}
