using System;
using System.IO;
using MySql.Data.MySqlClient;

namespace FenlaVan.Tests
{
	/// <summary>
	/// The example job "Demo" (tests/ExampleJob, user content): its Tx group DLL and format in SYSJOBIMG,
	/// its transactions, and its table DEMOITEM with the SQL that saves it.
	/// </summary>
	public static class DemoJob
	{
		private static bool _IsInstalled;

		public static string ConnectionString
		{
			get
			{
				return "Server=127.0.0.1;Port=" + (Environment.GetEnvironmentVariable("FENLAVAN_DB_PORT") ?? "3307") +
					";Database=" + (Environment.GetEnvironmentVariable("FENLAVAN_DB_NAME") ?? "fenlavan") + ";Uid=fenlavan;Pwd=fenlavan";
			}
		}

		public static object Scalar(string sql)
		{
			using (MySqlConnection conn = new MySqlConnection(ConnectionString))
			{
				conn.Open();
				return new MySqlCommand(sql, conn).ExecuteScalar();
			}
		}

		public static void Install()
		{
			lock (typeof(DemoJob))
			{
				if (_IsInstalled) return;
				string dir = AppContext.BaseDirectory;
				using (MySqlConnection conn = new MySqlConnection(ConnectionString))
				{
					conn.Open();
					MySqlCommand cmd = new MySqlCommand(@"
CREATE TABLE IF NOT EXISTS DEMOITEM (ITEMID VARCHAR(20) NOT NULL PRIMARY KEY, ITEMNAME VARCHAR(100) NULL, AMT DECIMAL(18,2) NULL);
REPLACE INTO SYSJOB (JOBID, ID, LANGKINDCD, STATUSCD) VALUES ('Demo', 'DEMO', 'US-EN', 'RDY');
REPLACE INTO SYSJOBTX (JOBID, TXID, ID, STATUSCD) VALUES ('Demo', 'Grp.Add', 'DEMO-ADD', 'RDY'), ('Demo', 'Grp.Fail', 'DEMO-FAIL', 'RDY');
REPLACE INTO SYSJOBLANGVALUE (JOBID, TABLEID, DATAROWID, LANGKINDCD, COLID, ID, VALUESTR) VALUES
  ('Demo', 'SYSJOBTX', 'DEMO-ADD', 'US-EN', 'TXNAME', UUID(), 'Add item'), ('Demo', 'SYSJOBTX', 'DEMO-FAIL', 'US-EN', 'TXNAME', UUID(), 'Add item and fail');
REPLACE INTO SYSJOBTXMNGGROUP (JOBID, TXMNGGROUPID, ID) VALUES ('Demo', 'Grp', 'DEMO-GRP');
REPLACE INTO SYSJOBIMG (JOBID, OBJKINDCD, OBJID, ID, IMG) VALUES ('Demo', 'TXSERVER', 'DEMO-GRP', UUID(), @dll), ('Demo', 'TXFORMAT', 'DEMO-GRP', UUID(), @format);
REPLACE INTO SYSJOBTABLESQLCMD (JOBID, TABLEID, SQLID, DBMSTYPECD, ID, SQLCMD, ENCRYPTYN) VALUES
  ('Demo', 'DEMOITEM', 'SelectKey0', 'Common', UUID(), 'SELECT ITEMID, ITEMNAME, AMT FROM DEMOITEM', 'N'),
  ('Demo', 'DEMOITEM', 'AdapterInsert', 'Common', UUID(), 'INSERT INTO DEMOITEM (ITEMID, ITEMNAME, AMT) VALUES (@ITEMID, @ITEMNAME, @AMT)', 'N'),
  ('Demo', 'DEMOITEM', 'AdapterUpdate', 'Common', UUID(), 'UPDATE DEMOITEM SET ITEMNAME = @ITEMNAME, AMT = @AMT WHERE ITEMID = @Original_ITEMID', 'N'),
  ('Demo', 'DEMOITEM', 'AdapterDelete', 'Common', UUID(), 'DELETE FROM DEMOITEM WHERE ITEMID = @Original_ITEMID', 'N');", conn);
					cmd.Parameters.AddWithValue("@dll", File.ReadAllBytes(Path.Combine(dir, "FenlaVan.Job.Demo.Tx.Grp.Server.dll")));
					cmd.Parameters.AddWithValue("@format", File.ReadAllBytes(Path.Combine(dir, "DemoGrp.Format.xml")));
					cmd.ExecuteNonQuery();
				}
				_IsInstalled = true;
			}
		}
	}
}
