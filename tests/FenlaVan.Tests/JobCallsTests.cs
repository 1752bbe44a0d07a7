using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using FenlaVan.Common;
using FenlaVan.Common.Manager;
using FenlaVan.Core;
using FenlaVan.Core.Document;
using Xunit;

namespace FenlaVan.Tests
{
	/// <summary>
	/// The example job's Tx group Calls (tests/ExampleJob/DemoCalls.cs): each Tx calls FenlaVan.Common for one area of
	/// the work the framework does for job code, run through Big2TransactionManager on the test database.
	/// </summary>
	[Collection("Db")]
	public class JobCallsTests
	{
		/// <summary>
		/// The DbFixture parameter ties the test to the Db collection. xunit makes a new instance
		/// for every test, so Install runs before each one.
		/// </summary>
		public JobCallsTests(DbFixture db)
		{
			DemoJob.Install();
		}

		private static string NewId(string prefix)
		{
			// The first 8 hex digits of the GUID's "N" form, so "SEQ" gives "SEQ-" and 8 hex
			// digits. Rows of different runs on the shared database do not collide.
			return prefix + "-" + Guid.NewGuid().ToString("N").Substring(0, 8);
		}

		// Pre then Exec in one DB object's transaction, committed when OK, then the log row: as 001 Big2Channel.PerformPreExec
		private static Big2Document Run(string txId, string userId, string itemId, string itemName = null, decimal amt = 12.5m, string langKindCd = "US-EN")
		{
			// Taken before the document is built, so the log row's span covers Pre and Exec.
			DateTime startTime = DateTime.Now;
			Big2Document doc = new Big2Document();
			doc.Header.CoId = "CO";
			doc.Header.UserId = userId;
			doc.Header.LangKindCd = langKindCd;
			doc.Header.DocGuid = Guid.NewGuid().ToString();
			doc.Header.DocType = EnumBig2DocType.Simple;
			// The document starts as Pre and is switched to Exec only after Pre is OK.
			doc.Header.ProcType = EnumBig2ProcType.Pre;
			doc.Header.ReqType = EnumBig2ReqType.Request;
			doc.Header.MediaType = "Channel";
			Big2Tx tx = new Big2Tx(doc, "1") { Control = new Big2TxControl(doc) { JobId = "Demo", TxId = txId } };
			DataSet ds = new DataSet();
			DataTable dt = ds.Tables.Add("Default");
			dt.Columns.Add("ITEMID");
			dt.Columns.Add("ITEMNAME");
			dt.Columns.Add("AMT", typeof(decimal));
			// The single row of the Default table the Tx reads. A null itemName becomes "item "
			// plus the id.
			dt.Rows.Add(itemId, itemName ?? "item " + itemId, amt);
			tx.Data = ds;
			doc.Body.DocTypeNode = new Big2Simple(doc) { Tx = tx };

			Big2DBObject dbObject = DBObjectHolder.Create(doc);
			try
			{
				dbObject.BeginTransaction();
				Big2TransactionManager.Prepare(doc, dbObject);
				// A Pre that is not OK returns here. Nothing is committed, Close still runs, and
				// no log row is added.
				if (!Big2Utility.IsOK(doc)) return doc;
				// Cleared so Exec's result is judged on its own, not on what Pre left in the
				// header.
				doc.Header.Result = null;
				doc.Header.ProcType = EnumBig2ProcType.Exec;
				Big2TransactionManager.Execute(doc, dbObject);
				// Only an OK Exec commits. Otherwise the transaction reaches Close uncommitted.
				if (Big2Utility.IsOK(doc)) dbObject.Commit();
			}
			finally
			{
				dbObject.Close();
			}
			// logged whatever the Exec's result, as PerformPreExec and PerformExec do
			Big2LogManager.AddLog(doc, startTime);
			return doc;
		}

		private static Dictionary<string, string> Results(Big2Document doc)
		{
			// The header's Result is the assertion message, so a failing Tx shows its error.
			Assert.True(Big2Utility.IsOK(doc), doc.Header.Result?.ToString());
			// The Tx's Result table as KEY to VALUE. A KEY twice throws. A VALUE that is not a
			// string comes out null.
			return doc.Body.Simple.Tx.Data.Tables["Result"].Rows.Cast<DataRow>().ToDictionary(r => (string)r["KEY"], r => r["VALUE"] as string);
		}

		private static object Scalar(string sql)
		{
			return DemoJob.Scalar(sql);
		}

		[Fact]
		public void Sequences_CountUp_AndTheDailyOnesRestartOnANewTxDate()
		{
			// Both sequence tables are emptied for CO, so the first draw of each number is 1.
			Scalar("DELETE FROM SYSOPERSEQNO WHERE COID = 'CO' AND OBJKINDCD = 'DEMO'; DELETE FROM BIG2SYSCOSEQNO WHERE COID = 'CO' AND JOBID = 'Demo'");
			string itemId = NewId("SEQ");
			Dictionary<string, string> first = Results(Run("Calls.Seq", "Admin", itemId));
			Dictionary<string, string> second = Results(Run("Calls.Seq", "Admin", itemId));
			Assert.Equal(new[] { "1", "1", "1" }, new[] { first["OPER"], first["DAILY"], first["SUB"] });
			Assert.Equal(new[] { "2", "2", "2" }, new[] { second["OPER"], second["DAILY"], second["SUB"] });

			// the last numbers were drawn on an earlier day: the daily ones start again, the sub number goes on
			Scalar("UPDATE SYSOPERSEQNO SET TXDATE = '20000101' WHERE COID = 'CO' AND OBJKINDCD = 'DEMO'; UPDATE BIG2SYSCOSEQNO SET TXDATE = '20000101' WHERE COID = 'CO' AND JOBID = 'Demo'");
			// After the dates were moved back, OPER and DAILY restart at 1 while SUB goes on from
			// 2 to 3.
			Dictionary<string, string> nextDay = Results(Run("Calls.Seq", "Admin", itemId));
			Assert.Equal(new[] { "1", "1", "3" }, new[] { nextDay["OPER"], nextDay["DAILY"], nextDay["SUB"] });
			// The DD row of ITEM carries today's date again, with its last number at 2.
			Assert.Equal(DateTime.Now.ToString("yyyyMMdd") + "/2", Scalar("SELECT CONCAT(TXDATE, '/', LASTSEQNO) FROM BIG2SYSCOSEQNO WHERE COID = 'CO' AND JOBID = 'Demo' AND JOBOBJKINDID = 'ITEM' AND JOBSEQNOTYPECD = 'DD'"));
		}

		[Fact]
		public void EditHistory_ListsTheChangedColumns()
		{
			string itemId = NewId("EDIT");
			// The item is added first as "old name", so Calls.Edit has a row to change.
			Assert.True(Big2Utility.IsOK(Run("Grp.Add", "DemoUser", itemId, "old name")));
			Dictionary<string, string> result = Results(Run("Calls.Edit", "DemoUser", itemId, "new name", 20m));

			// EDITHIS is "TXDATE-SEQNO", the key of the edit history row and its detail rows.
			string[] his = result["EDITHIS"].Split('-');
			string where = " WHERE COID = 'CO' AND TXDATE = '" + his[0] + "' AND SEQNO = " + his[1];
			Assert.Equal("Demo/Calls.Edit/DemoUser/Demo User", Scalar("SELECT CONCAT(JOBID, '/', TXID, '/', USERID, '/', USERNAME) FROM BIG2SYSCOEDITHIS" + where));
			// 12.50 is Run's default 12.5m as DEMOITEM stores it. 20 is the new amount.
			Assert.Equal("ITEM/" + itemId + "/UPD/Item name : Prepared old name -> new name, Amount : 12.50 -> 20/N",
				Scalar("SELECT CONCAT(ROOTJOBOBJKINDID, '/', ROOTOBJID, '/', EDITKINDCD, '/', EDITCONTENT, '/', IMGUSEYN) FROM BIG2SYSCOEDITHISDETAIL" + where + " AND DETAILSEQNO = 0"));
			Assert.Equal("new name", Scalar("SELECT ITEMNAME FROM DEMOITEM WHERE ITEMID = '" + itemId + "'"));

			string[] operHis = result["OPEREDITHIS"].Split('-');
			// In this run the operation history's SEQNO is the edit history's plus one.
			Assert.Equal(decimal.Parse(his[1]) + 1, decimal.Parse(operHis[1]));
			Assert.Equal("DEMOITEM/" + itemId + "/edited by Calls.Edit", Scalar("SELECT CONCAT(OBJKINDCD, '/', OBJID, '/', EDITCONTENT) FROM SYSOPEREDITHISDETAIL WHERE COID = 'CO' AND TXDATE = '" + operHis[0] + "' AND SEQNO = " + operHis[1]));
		}

		[Fact]
		public void Logs_ARowPerTx_AndTheEventsAtOrAboveTheCompanysLevel()
		{
			string itemId = NewId("LOG");
			Big2Document first = Run("Calls.Log", "Admin", itemId);
			Big2Document second = Run("Calls.Log", "Admin", itemId);
			Assert.True(Big2Utility.IsOK(first) && Big2Utility.IsOK(second));
			// One SYSOPERLOG row per run, found by the document's DocGuid.
			string[] rows = new[] { first, second }.Select(doc => (string)Scalar(
				"SELECT CONCAT(JOBID, '/', TXID, '/', USERID, '/', PROCTYPECD, '/', SOURCETYPECD, '/', RESULTSTATUSCD, '/', SEQNO) FROM SYSOPERLOG WHERE ORIGNDOCGUID = '" + doc.Header.DocGuid + "'")).ToArray();
			Assert.Equal(2L, Convert.ToInt64(Scalar("SELECT COUNT(*) FROM SYSOPERLOG WHERE ORIGNDOCGUID IN ('" + first.Header.DocGuid + "', '" + second.Header.DocGuid + "')")));
			string prefix = "Demo/Calls.Log/Admin/" + EnumBig2ProcType.Exec + "/Channel/SUC/";
			Assert.StartsWith(prefix, rows[0]);
			// Two runs in a row: the second log row's SEQNO is the first's plus one.
			Assert.Equal(decimal.Parse(rows[0].Substring(prefix.Length)) + 1, decimal.Parse(rows[1].Substring(prefix.Length)));
			// a Tx that fails is logged too, with its error
			Big2Document failed = Run("Grp.Fail", "Admin", itemId);
			// A Tx that is not OK is logged with ERR and its error code.
			Assert.Equal("Demo/Grp.Fail/ERR/Demo-Fail", Scalar("SELECT CONCAT(JOBID, '/', TXID, '/', RESULTSTATUSCD, '/', ERRCD) FROM SYSOPERLOG WHERE ORIGNDOCGUID = '" + failed.Header.DocGuid + "'"));

			// EventLevelCD of CO is Warning: the Error event is written (twice, once per run), the Caution one is not
			Assert.Equal("Error:2", Scalar("SELECT CONCAT(GROUP_CONCAT(DISTINCT EVENTLEVELCD), ':', COUNT(*)) FROM SYSOPEREVENTLOG WHERE KEYWORDSTR = '" + itemId + "'"));
			// Image rows are joined to their event on TXDATE and SEQNO. MIN picks one of the two
			// runs' rows.
			Assert.Equal("error event of " + itemId, Scalar("SELECT MIN(i.ADDCONTENT) FROM SYSOPEREVENTLOG e JOIN SYSOPEREVENTLOGIMG i ON i.TXDATE = e.TXDATE AND i.SEQNO = e.SEQNO WHERE e.KEYWORDSTR = '" + itemId + "'"));
		}

		[Fact]
		public void Roles_PermitThroughTheDepartment_AndDenyWithoutAPermittingRole()
		{
			// DemoUser's role comes through the department: P for the item, D for DemoOther.
			Dictionary<string, string> demoUser = Results(Run("Calls.Roles", "DemoUser", NewId("ROLE")));
			Assert.Equal(new[] { "DEMO-ALL", "P", "D" }, new[] { demoUser["ROLES"], demoUser["AUTH"], demoUser["AUTH_DemoOther"] });
			Dictionary<string, string> admin = Results(Run("Calls.Roles", "Admin", NewId("ROLE")));
			// Admin holds no permitting role, so it is denied.
			Assert.Equal(new[] { "Admin", "D" }, new[] { admin["ROLES"], admin["AUTH"] });
		}

		[Fact]
		public void LookUps_OfUsersDepartmentsLanguagesJobsOptionsAndConstants()
		{
			string itemId = NewId("INFO");
			// The request asks for KO-KR while the company's language is US-EN.
			Dictionary<string, string> r = Results(Run("Calls.Info", "DemoUser", itemId, langKindCd: "KO-KR"));
			Assert.Equal(new[] { "Demo User", "DEMO-D", "Demo dept", "Demo position", "DEMO-D,DEMO-D2" },
				new[] { r["USERNAME"], r["DEPTID"], r["DEPTNAME"], r["CLASSPOSINAME"], r["DEPTIDS"] });
			// a user that does not exist: no name, no table, the company's language, no departments, the job's constant
			Assert.Equal(new[] { "", "null", "US-EN", "", "100" }, new[] { r["NOUSER_NAME"], r["NOUSER_TABLE"], r["NOUSER_LANG"], r["NOUSER_DEPTIDS"], r["NOUSER_CONST"] });
			Assert.Equal(new[] { "US-EN", "KO-KR", "ITEMNAME in KO-KR", "US-EN", "Demo job", "Item " + itemId + " failed", "Add item" },
				new[] { r["COLANG"], r["USERJOBLANG"], r["COLNAME"], r["JOBLANG"], r["JOBNAME"], r["JOBMSG"], r["TXNAME"] });
			// An option set at system, job and object level each returns its own value. One set
			// nowhere returns "".
			Assert.Equal(new[] { "5", "7", "9", "" }, new[] { r["OPT_SYS"], r["OPT_JOB"], r["OPT_OBJ"], r["OPT_NONE"] });
			Assert.Equal(new[] { "150", "Number" }, new[] { r["CONST"], r["CONSTKIND"] });
			Assert.Equal("300", Scalar("SELECT CONSTVALUE FROM SYSCOJOBCONST WHERE COID = 'CO' AND JOBID = 'Demo' AND JOBCONSTID = 'MaxAmt' AND OBJKINDCD = 'UserId' AND OBJID = 'DemoUser'"));
		}

		[Fact]
		public void QueueAndReserve_RegisterTheTxWithItsDocument()
		{
			string itemId = NewId("QUE");
			Big2Document doc = Run("Calls.Queue", "Admin", itemId);
			Dictionary<string, string> r = Results(doc);
			string today = DateTime.Now.ToString("yyyyMMdd");
			// Queue rows are keyed by today's TXDATE and the SEQNO the Tx returned.
			string where = " WHERE TXDATE = '" + today + "' AND SEQNO = ";
			Assert.Equal("CO/Admin/Demo/Grp.Add/RDY/JobTx/0/" + doc.Header.DocGuid,
				Scalar("SELECT CONCAT(COID, '/', USERID, '/', JOBID, '/', TXID, '/', OPERSTATUSCD, '/', SOURCETYPECD, '/', RETRYCNT, '/', ORIGNDOCGUID) FROM SYSOPERQUEUE" + where + r["QUEUE"]));
			Assert.Contains(itemId + "-Q", (string)Scalar("SELECT BIG2DOC FROM SYSOPERQUEUEDOC" + where + r["QUEUE"]));
			// The reservation is dated 20991231 235959, far ahead of any test run.
			Assert.Equal("CO/Admin/Demo/Grp.Add/RDY/20991231/235959/Channel/" + doc.Header.DocGuid,
				Scalar("SELECT CONCAT(COID, '/', USERID, '/', JOBID, '/', TXID, '/', OPERSTATUSCD, '/', RESERVDATE, '/', RESERVHHMMSS, '/', SOURCETYPECD, '/', ORIGNDOCGUID) FROM SYSOPERRESERVQUEUE" + where + r["RESERVE"]));
			Assert.Contains(itemId + "-Q", (string)Scalar("SELECT BIG2DOC FROM SYSOPERRESERVQUEUEDOC" + where + r["RESERVE"]));
		}

		[Fact]
		public void NestedCalls_RunInTheCallersTransaction_ExceptInNewTransaction()
		{
			string itemId = NewId("NST");
			Dictionary<string, string> r = Results(Run("Calls.Nested", "Admin", itemId));
			// The same-transaction call sees the caller's transaction ("same") and a count of 1.
			Assert.Equal(new[] { "same", "1", "Demo:Calls.Nested:" + itemId, "1.0" }, new[] { r["SAME"], r["COUNT"], r["MODULE"], r["MODULE_NOARGS"] });
			Assert.Equal(2L, Convert.ToInt64(Scalar("SELECT COUNT(*) FROM DEMOITEM WHERE ITEMID IN ('" + itemId + "-S', '" + itemId + "-N')")));

			// the caller fails: its own and the same-transaction rows roll back, the new transaction's row stays
			string failId = NewId("NST");
			Big2Document failed = Run("Calls.Nested", "Admin", failId, "fail");
			// The caller's failure carries its own item id as the error's arguments.
			Assert.Equal(new[] { "Demo-Fail", failId }, new[] { failed.Header.Result.Code, failed.Header.Result.Arguments });
			Assert.Equal(0L, Convert.ToInt64(Scalar("SELECT COUNT(*) FROM DEMOITEM WHERE ITEMID = '" + failId + "-S'")));
			Assert.Equal("new", Scalar("SELECT ITEMNAME FROM DEMOITEM WHERE ITEMID = '" + failId + "-N'"));
		}

		[Fact]
		public void DataSetConversions_RoundTripTheTxData()
		{
			string itemId = NewId("JSN");
			Dictionary<string, string> r = Results(Run("Calls.Json", "Admin", itemId, "json item", 7.25m));
			Assert.Equal(new[] { "Default:json item", "Default:7.25:Decimal", itemId }, new[] { r["JSON"], r["BASE64"], r["BINARY"] });
		}
	}
}
