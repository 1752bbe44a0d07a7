using System;
using System.IO;
using MySql.Data.MySqlClient;

namespace FenlaVan.Tests
{
	/// <summary>
	/// The example job "Demo" (tests/ExampleJob, user content): its Tx group DLL and format in SYSJOBIMG,
	/// its transactions, and its table DEMOITEM with the SQL that saves it; the Tx group Calls and module Util with the
	/// rows they read (languages, messages, options, constants, departments, users and roles).
	/// </summary>
	public static class DemoJob
	{
		/// <summary>
		/// Set only after the script succeeds, under the lock in Install.
		/// </summary>
		private static bool _IsInstalled;

		public static string ConnectionString
		{
			get
			{
				// The same defaults as DbFixture: port 3307 and database fenlavan.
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
			// Serialises installs from test classes running in parallel; the flag checked inside
			// the lock makes the script run once per process.
			lock (typeof(DemoJob))
			{
				if (_IsInstalled) return;
				string dir = AppContext.BaseDirectory;
				using (MySqlConnection conn = new MySqlConnection(ConnectionString))
				{
					conn.Open();
					// The DELETE clears UserId values of MaxAmt that Calls.Info wrote, so lookups
					// start from the company and department values. One DLL image serves three
					// rows: the Tx server of Grp, the Tx server of Calls and the module file of
					// Util.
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
  ('Demo', 'DEMOITEM', 'AdapterDelete', 'Common', UUID(), 'DELETE FROM DEMOITEM WHERE ITEMID = @Original_ITEMID', 'N'),
  ('Demo', 'DEMOITEM', 'SelectKey1', 'Common', UUID(), 'SELECT ITEMID, ITEMNAME, AMT FROM DEMOITEM WHERE ITEMID = @ITEMID', 'N');
-- Tx group Calls (DemoCalls: each Tx calls FenlaVan.Common for one area) and module Util (DemoUtil), both in the same DLL
REPLACE INTO SYSJOBTX (JOBID, TXID, ID, STATUSCD) VALUES ('Demo', 'Calls.Seq', 'DEMO-CALLS-SEQ', 'RDY'), ('Demo', 'Calls.Edit', 'DEMO-CALLS-EDIT', 'RDY'),
  ('Demo', 'Calls.Log', 'DEMO-CALLS-LOG', 'RDY'), ('Demo', 'Calls.Roles', 'DEMO-CALLS-ROLES', 'RDY'), ('Demo', 'Calls.Info', 'DEMO-CALLS-INFO', 'RDY'),
  ('Demo', 'Calls.Queue', 'DEMO-CALLS-QUEUE', 'RDY'), ('Demo', 'Calls.Nested', 'DEMO-CALLS-NESTED', 'RDY'), ('Demo', 'Calls.Json', 'DEMO-CALLS-JSON', 'RDY');
REPLACE INTO SYSJOBTXMNGGROUP (JOBID, TXMNGGROUPID, ID) VALUES ('Demo', 'Calls', 'DEMO-CALLS');
REPLACE INTO SYSJOBFILE (JOBID, JOBFILEKINDCD, JOBFILEID, ID, FILENAME) VALUES ('Demo', 'MOD', 'Util', 'DEMO-UTIL', 'FenlaVan.Job.Demo.Tx.Grp.Server.dll');
REPLACE INTO SYSJOBIMG (JOBID, OBJKINDCD, OBJID, ID, IMG) VALUES ('Demo', 'TXSERVER', 'DEMO-CALLS', UUID(), @dll), ('Demo', 'TXFORMAT', 'DEMO-CALLS', UUID(), @callsFormat),
  ('Demo', 'JOBFILE', 'DEMO-UTIL', UUID(), @dll);
-- languages, names and messages of the job
REPLACE INTO SYSJOBLANG (JOBID, LANGKINDCD, ID) VALUES ('Demo', 'US-EN', UUID()), ('Demo', 'KO-KR', UUID());
REPLACE INTO SYSJOBTABLECOL (JOBID, TABLEID, COLID, ID, COLNAME, SORTINDEX) VALUES ('Demo', 'DEMOITEM', 'ITEMNAME', 'DEMO-ITEMNAME', 'Item name', 2);
REPLACE INTO SYSJOBSTRCONST (JOBID, STRCONSTTYPECD, STRCONSTID, ID, STATUSCD) VALUES ('Demo', 'Error', 'Fail', 'DEMO-MSG-FAIL', 'RDY');
REPLACE INTO SYSJOBLANGVALUE (JOBID, TABLEID, DATAROWID, LANGKINDCD, COLID, ID, VALUESTR) VALUES
  ('Demo', 'SYSJOB', 'DEMO', 'US-EN', 'JOBNAME', UUID(), 'Demo job'),
  ('Demo', 'SYSJOBTABLECOL', 'DEMO-ITEMNAME', 'KO-KR', 'COLNAME', UUID(), 'ITEMNAME in KO-KR'),
  ('Demo', 'SYSJOBSTRCONST', 'DEMO-MSG-FAIL', 'US-EN', 'STRCONSTNAME', UUID(), 'Item {0} failed');
-- options and constants: company and object values over the defaults; the user value of MaxAmt is written by Calls.Info
REPLACE INTO SYSCOOPTIONVALUE (COID, JOBID, JOBOPTIONID, ID, OPTIONVALUE) VALUES ('CO', 'Demo', 'DemoOpt', UUID(), '7');
REPLACE INTO BIG2SYSCOOPTIONVALUE (COID, JOBID, JOBOBJKINDID, OBJID, JOBOPTIONID, ID, OPTIONVALUE) VALUES ('CO', 'Demo', 'ITEM', 'X', 'DemoOpt', UUID(), '9');
REPLACE INTO SYSJOBCONST (JOBID, JOBCONSTID, ID, CONSTVALUE, VALUETYPEKINDCD, STATUSCD) VALUES ('Demo', 'MaxAmt', 'DEMO-MAXAMT', '100', 'Number', 'RDY');
REPLACE INTO SYSCOJOBCONST (COID, JOBID, JOBCONSTID, OBJKINDCD, OBJID, ID, CONSTVALUE) VALUES ('CO', 'Demo', 'MaxAmt', 'DeptId', 'DEMO-D', UUID(), '150');
DELETE FROM SYSCOJOBCONST WHERE COID = 'CO' AND JOBID = 'Demo' AND OBJKINDCD = 'UserId';
-- users of the job: DemoUser has the role DEMO-ALL (PP on Demo) through its department, DemoOther has DEMO-NONE (PD) of its own
REPLACE INTO SYSCODEPT (COID, DEPTID, ID, DEPTNAME, UPPERDEPTID, STATUSCD, OPENSTATUSCD, ROLEINHERITYN) VALUES
  ('CO', 'DEMO-D', UUID(), 'Demo dept', '', 'RDY', 'RDY', 'Y'), ('CO', 'DEMO-D2', UUID(), 'Demo dept 2', 'DEMO-D', 'RDY', 'RDY', 'Y');
REPLACE INTO SYSCOCLASSPOSI (COID, CLASSPOSIID, ID, CLASSPOSINAME, STATUSCD) VALUES ('CO', 'DEMO-P', UUID(), 'Demo position', 'RDY');
REPLACE INTO SYSCOUSER (COID, USERID, ID, USERNAME, PASSWD, STATUSCD, OPENSTATUSCD, DEPTID, CLASSPOSIID, LANGKINDCD, ROLEINHERITYN) VALUES
  ('CO', 'DemoUser', UUID(), 'Demo User', '', 'RDY', 'RDY', 'DEMO-D', 'DEMO-P', 'US-EN', 'Y'),
  ('CO', 'DemoOther', UUID(), 'Demo Other', '', 'RDY', 'RDY', '', '', 'US-EN', 'N');
REPLACE INTO SYSCOUSERDEPTCLASSPOSI (COID, USERID, DEPTID, CLASSPOSIID, ID) VALUES ('CO', 'DemoUser', 'DEMO-D2', 'DEMO-P', UUID());
REPLACE INTO SYSCOROLE (COID, ROLEID, ID, ROLENAME, JOBID, ACLCD, STATUSCD) VALUES
  ('CO', 'DEMO-ALL', UUID(), 'Demo: every Tx', 'Demo', 'PP', 'RDY'), ('CO', 'DEMO-NONE', UUID(), 'Demo: no Tx', 'Demo', 'PD', 'RDY');
REPLACE INTO SYSCODEPTOWNROLE (COID, DEPTID, ROLEID, ID, ROLEKINDCD, INHERITYN) VALUES ('CO', 'DEMO-D', 'DEMO-ALL', UUID(), 'Add', 'Y');
REPLACE INTO SYSCOUSEROWNROLE (COID, USERID, ROLEID, ID, ROLEKINDCD) VALUES ('CO', 'DemoOther', 'DEMO-NONE', UUID(), 'Add');", conn);
					// The DLL and both formats are read from the test output folder, so they must
					// be copied there.
					cmd.Parameters.AddWithValue("@dll", File.ReadAllBytes(Path.Combine(dir, "FenlaVan.Job.Demo.Tx.Grp.Server.dll")));
					cmd.Parameters.AddWithValue("@format", File.ReadAllBytes(Path.Combine(dir, "DemoGrp.Format.xml")));
					cmd.Parameters.AddWithValue("@callsFormat", File.ReadAllBytes(Path.Combine(dir, "DemoCalls.Format.xml")));
					cmd.ExecuteNonQuery();
				}
				// A failed script leaves the flag false, so the next caller runs it again.
				_IsInstalled = true;
			}
		}
	}
}
