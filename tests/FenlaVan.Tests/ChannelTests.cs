using System;
using System.Data;
using FenlaVan.Common;
using FenlaVan.Common.Manager;
using FenlaVan.Core;
using FenlaVan.Core.Document;
using Xunit;

namespace FenlaVan.Tests
{
	/// <summary>The channel through the running web host, and the example job's Tx behind the licence check.</summary>
	[Collection("Db")]
	public class ChannelTests : IClassFixture<WebHostFixture>
	{
		private readonly WebHostFixture _Host;

		public ChannelTests(WebHostFixture host)
		{
			_Host = host;
		}

		public static Big2Document LoginDocument(string id, string passwd)
		{
			// as 023 App.Application_Startup builds it
			Big2Document doc = new Big2Document();
			doc.Header.ProcType = EnumBig2ProcType.INFO;
			doc.Header.ReqType = EnumBig2ReqType.Request;
			doc.Header.DocType = EnumBig2DocType.LOGIN;
			DataSet ds = new DataSet();
			DataTable dt = ds.Tables.Add("Default");
			dt.Columns.Add("LOGINID");
			dt.Columns.Add("PASSWD");
			dt.Rows.Add(id, passwd);
			doc.Body.DocTypeNode = new Big2Login(doc) { Data = ds };
			return doc;
		}

		public static Big2Document DemoDocument(string txId, string itemId, EnumBig2ProcType procType)
		{
			Big2Document doc = new Big2Document();
			doc.Header.CoId = "CO";
			doc.Header.UserId = "Admin";
			doc.Header.DocType = EnumBig2DocType.Simple;
			doc.Header.ProcType = procType;
			doc.Header.ReqType = EnumBig2ReqType.Request;
			doc.Header.MediaType = "Channel";
			Big2Tx tx = new Big2Tx(doc, "1");
			tx.Control = new Big2TxControl(doc) { JobId = "Demo", TxId = txId };
			DataSet ds = new DataSet();
			DataTable dt = ds.Tables.Add("Default");
			dt.Columns.Add("ITEMID");
			dt.Columns.Add("ITEMNAME");
			dt.Columns.Add("AMT", typeof(decimal));
			dt.Rows.Add(itemId, "item " + itemId, 12.5m);
			tx.Data = ds;
			doc.Body.DocTypeNode = new Big2Simple(doc) { Tx = tx };
			return doc;
		}

		private static object LoginInfo(string column)
		{
			return DemoJob.Scalar("SELECT " + column + " FROM SYSCOUSERLOGININFO WHERE COID = 'CO' AND USERID = 'Admin'");
		}

		[Fact]
		public void Client_ExchangesKeys_LogsIn_IsRefusedANonSysJobByTheLicence_AndLogsOff()
		{
			ChannelClient client = new ChannelClient(_Host.BaseUrl);
			// Must come before any Request, because it sends the AES key that Request encrypts
			// with.
			Assert.StartsWith("{\"CommonComponent\":[", client.Handshake("Windows"));

			Big2Document login = client.Request(LoginDocument("Admin", "admin"));
			Assert.True(Big2Utility.IsOK(login), login.Header.Result?.ToString());
			Assert.Equal(new[] { "CO", "Admin" }, new[] { login.Header.CoId, login.Header.UserId });
			Assert.Equal("Y", LoginInfo("LOGINYN"));

			// A fresh item id per run, so runs never share a row.
			Big2Document demo = client.Request(DemoDocument("Grp.Add", "LIC-" + Guid.NewGuid().ToString("N").Substring(0, 8), EnumBig2ProcType.PreExec));
			Assert.Equal("Sys-SysLicense", demo.Header.Result.Code);

			Big2Document logoff = new Big2Document();
			logoff.Header.CoId = "CO";
			logoff.Header.UserId = "Admin";
			logoff.Header.DocType = EnumBig2DocType.Logoff;
			Assert.True(Big2Utility.IsOK(client.Request(logoff)));
			Assert.Equal("N", LoginInfo("LOGINYN"));
			// a Sys job passes the licence check and meets the ended session
			Big2Document sysDoc = DemoDocument("NoSuch.Tx", "x", EnumBig2ProcType.Pre);
			sysDoc.Body.Simple.Tx.Control.JobId = "Sys";
			Assert.Equal("Sys-Channel", client.Request(sysDoc).Header.Result.Code);
		}

		[Fact]
		public void WrongPassword_IsRefusedWithTheCodesOwnError_AndCountsTheError()
		{
			ChannelClient client = new ChannelClient(_Host.BaseUrl);
			client.Handshake("Windows");
			// A null count is taken as 0.
			decimal before = Convert.ToDecimal(LoginInfo("PASSWDERRCNT") ?? 0m);
			Big2Document login = client.Request(LoginDocument("Admin", "wrong"));
			Assert.Equal("Sys-Login", login.Header.Result.Code);
			Assert.Equal(before + 1, Convert.ToDecimal(LoginInfo("PASSWDERRCNT")));
			Assert.True(Big2Utility.IsOK(client.Request(LoginDocument("Admin", "admin"))));
			// A successful login sets the count back to 0.
			Assert.Equal(0m, Convert.ToDecimal(LoginInfo("PASSWDERRCNT")));
		}

		[Fact]
		public void InnerProc_WithAWrongCheckValue_IsRefused()
		{
			ChannelClient client = new ChannelClient(_Host.BaseUrl);
			// "0000" is not the check value of this key value, so the host refuses it.
			Assert.Equal("Sys-InnerProcCheckValue", client.InnerProc("Queue", "CoId=CO;TxDate=20260101;Seqno=1", "0000"));
		}

		// Pre then Exec of one document in the DB object's transaction, as 001 Big2Channel.PerformPreExec runs it past the licence check
		private static Big2Document PreExec(Big2Document doc)
		{
			Big2DBObject dbObject = DBObjectHolder.Create(doc);
			try
			{
				dbObject.BeginTransaction();
				// Prepare and Execute share one transaction. It is committed only when Execute
				// ends OK and is otherwise closed without a commit, so a failing Tx leaves no row.
				Big2TransactionManager.Prepare(doc, dbObject);
				if (!Big2Utility.IsOK(doc)) return doc;
				// Cleared so that only Execute's own result decides the commit.
				doc.Header.Result = null;
				doc.Header.ProcType = EnumBig2ProcType.Exec;
				Big2TransactionManager.Execute(doc, dbObject);
				if (Big2Utility.IsOK(doc)) dbObject.Commit();
				return doc;
			}
			finally
			{
				dbObject.Close();
			}
		}

		[Fact]
		public void BehindTheLicenceCheck_TheExampleJobsTxRuns_AndWritesItsRow()
		{
			string itemId = "ADD-" + Guid.NewGuid().ToString("N").Substring(0, 8);
			Big2Document doc = PreExec(DemoDocument("Grp.Add", itemId, EnumBig2ProcType.Pre));
			Assert.True(Big2Utility.IsOK(doc), doc.Header.Result?.ToString());
			// Grp.Add writes its name as "Prepared item " followed by the id.
			Assert.Equal("Prepared item " + itemId, DemoJob.Scalar("SELECT ITEMNAME FROM DEMOITEM WHERE ITEMID = '" + itemId + "'"));
		}

		[Fact]
		public void ATxThatThrowsBig2Exception_ComesBackAsTheDocumentsError_AndWritesNothing()
		{
			string itemId = "FAIL-" + Guid.NewGuid().ToString("N").Substring(0, 8);
			Big2Document doc = PreExec(DemoDocument("Grp.Fail", itemId, EnumBig2ProcType.Pre));
			// The code and argument of the Tx's Big2Exception reach the document's result as
			// thrown.
			Assert.Equal(new[] { "Demo-Fail", itemId }, new[] { doc.Header.Result.Code, doc.Header.Result.Arguments });
			Assert.Equal(0L, Convert.ToInt64(DemoJob.Scalar("SELECT COUNT(*) FROM DEMOITEM WHERE ITEMID = '" + itemId + "'")));
		}
	}
}
