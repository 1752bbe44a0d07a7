using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using FenlaVan.Channel;
using FenlaVan.Common;
using FenlaVan.Common.Manager;
using FenlaVan.Core;
using FenlaVan.Core.Document;
using FenlaVan.Service.ExecProgQueue;
using FenlaVan.Service.Queue;
using Xunit;

namespace FenlaVan.Tests
{
	/// <summary>
	/// The InnerProc server components (030) stored by 030_FenlaVanComponentServer/store-components.sh, run through
	/// Big2Channel.InnerProc as the web host runs them for the services, on the example job Demo; and FenlaVan.Server.Batch (031).
	/// </summary>
	public class ComponentFixture
	{
		public ComponentFixture()
		{
			new DbFixture();
			DemoJob.Install();
			string root = AppContext.BaseDirectory;
			while (!File.Exists(Path.Combine(root, "FenlaVan.slnx"))) root = Path.GetDirectoryName(root);
			ProcessStartInfo start = new ProcessStartInfo("bash") { RedirectStandardError = true };
			start.ArgumentList.Add(Path.Combine(root, "030_FenlaVanComponentServer", "store-components.sh"));
			start.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "FenlaVan.Component.Server.dll"));
			using (Process store = Process.Start(start))
			{
				string error = store.StandardError.ReadToEnd();
				store.WaitForExit();
				if (store.ExitCode != 0) throw new InvalidOperationException("store-components.sh: " + error);
			}
		}
	}

	[Collection("Db")]
	public class ComponentTests : IClassFixture<ComponentFixture>, IClassFixture<WebHostFixture>
	{
		private readonly WebHostFixture _Host;

		public ComponentTests(ComponentFixture components, WebHostFixture host)
		{
			_Host = host;
		}

		// as the services send it: "key=value;..." and its check value
		private static string InnerProc(string style, string keyValue, string checkValue = null)
		{
			Dictionary<string, string> keyValues = keyValue.Split(';').ToDictionary(p => p.Substring(0, p.IndexOf('=')), p => p.Substring(p.IndexOf('=') + 1));
			return Big2Channel.InnerProc(style, keyValues, checkValue ?? Big2InnerProcManager.GetInnerProcCheckValue(keyValue));
		}

		private static string NewItemId()
		{
			return "C" + Guid.NewGuid().ToString("N").Substring(0, 12);
		}

		private static long ItemCount(string itemId)
		{
			return Convert.ToInt64(DemoJob.Scalar("SELECT COUNT(*) FROM DEMOITEM WHERE ITEMID = '" + itemId + "'"));
		}

		private static object Status(string table, string where)
		{
			return DemoJob.Scalar("SELECT OPERSTATUSCD FROM " + table + " WHERE " + where);
		}

		// a Demo Tx queued as job code queues it (Big2JobObject.RegistQueue -> Big2QueueManager.AddQueue): "TxDate=..;Seqno=.."
		private static string Queue(string txId, string itemId)
		{
			Big2DBObject dbObject = DBObjectHolder.Create(null);
			try
			{
				string seqno = Big2QueueManager.AddQueue(ChannelTests.DemoDocument(txId, itemId, EnumBig2ProcType.Execute), dbObject.SysDBIO);
				return "TxDate=" + Big2CommonUtility.GetSystemDateTime().ToString("yyyyMMdd") + ";Seqno=" + seqno;
			}
			finally { dbObject.Close(); }
		}

		private static string QueueRow(string keyValue)
		{
			string[] parts = keyValue.Split(';');
			return "TXDATE = '" + parts[0].Substring(7) + "' AND SEQNO = " + parts[1].Substring(6);
		}

		[Fact]
		public void Queue_RunsTheStoredTxOnce_AndTheRowLeavesRdy()
		{
			string itemId = NewItemId();
			string keyValue = Queue("Grp.Add", itemId);
			Assert.Equal("RDY", Status("SYSOPERQUEUE", QueueRow(keyValue)));

			// through the web host, as the queue service sends it
			Uri site = new Uri(_Host.BaseUrl);
			Assert.Equal("OK", Big2InnerProcManager.HttpRequest("Queue", site.Host, site.Port, Big2DBIOManager.GetSetupOption("SiteUrl"), keyValue));
			Assert.Equal("FIN", Status("SYSOPERQUEUE", QueueRow(keyValue)));
			Assert.Equal(1, ItemCount(itemId));

			// sent again: nothing runs
			Assert.Equal("OK", InnerProc("Queue", keyValue));
			Assert.Equal("FIN", Status("SYSOPERQUEUE", QueueRow(keyValue)));
			Assert.Equal(1, ItemCount(itemId));

			// a web host on a site under a path (site values SiteUrl "/fv/", SitePortNo 5196), as the services call it
			DemoJob.Scalar("INSERT INTO SYSCFGOPTIONVALUE (JOBID, JOBOPTIONID, ID, OPTIONVALUE) VALUES ('Sys', 'SiteUrl', UUID(), '/fv/'), ('Sys', 'SitePortNo', UUID(), '5196')");
			Process fv = Process.Start(new ProcessStartInfo("dotnet", "FenlaVanWebApi.dll") { WorkingDirectory = AppContext.BaseDirectory, RedirectStandardOutput = true });
			try
			{
				fv.BeginOutputReadLine();
				Assert.True(ProgramFolder.Listens(fv, 5196, 20));
				Assert.Equal("OK", Big2InnerProcManager.HttpRequest("Queue", site.Host, 5196, "/fv/", keyValue));
				Assert.Equal("OK", Big2InnerProcManager.HttpRequest("Queue", site.Host, 5196, "fv", keyValue));
			}
			finally
			{
				DemoJob.Scalar("DELETE FROM SYSCFGOPTIONVALUE WHERE JOBID = 'Sys' AND JOBOPTIONID IN ('SiteUrl', 'SitePortNo')");
				fv.Kill();
				fv.WaitForExit();
			}
		}

		[Fact]
		public void Queue_AFailingTx_IsRolledBack_AndItsRowEndsErr()
		{
			string itemId = NewItemId();
			string keyValue = Queue("Grp.Fail", itemId);

			Assert.Equal("Demo-Fail", Assert.Throws<Big2Exception>(() => InnerProc("Queue", keyValue)).Code);
			Assert.Equal("ERR", Status("SYSOPERQUEUE", QueueRow(keyValue)));
			Assert.Equal(0, ItemCount(itemId));
		}

		[Fact]
		public void QueueAndExecProgQueueRemovers_EndTheirLoopOnStop()
		{
			Big2QueueRemover queue = new Big2QueueRemover(new Big2QueueDistributor());
			Big2ExecProgQueueRemover execProg = new Big2ExecProgQueueRemover(new Big2ExecProgQueueDistributor());
			Thread queueThread = new Thread(() => queue.Start(false));
			Thread execProgThread = new Thread(() => execProg.Start(false));
			queueThread.Start();
			execProgThread.Start();
			Thread.Sleep(500);

			queue.Stop();
			execProg.Stop();
			Assert.True(queueThread.Join(5000));
			Assert.True(execProgThread.Join(5000));
		}

		[Fact]
		public void Reserve_RunsTheReservedTxOnce_AndTheRowLeavesRdy()
		{
			string itemId = NewItemId();
			Big2DBObject dbObject = DBObjectHolder.Create(null);
			string keyValue;
			try
			{
				// as Big2JobObject.RegistReserve writes it
				Big2DBIO dbio = dbObject.SysDBIO;
				DataTable queue = dbio.GetEmptyTable("SYSOPERRESERVQUEUE");
				DataRow row = queue.NewRow();
				row["TXDATE"] = Big2CommonUtility.GetSystemDateTime().ToString("yyyyMMdd");
				row["SEQNO"] = (decimal)Big2OperLastSeqnoManager.GetLastSeqno("RESERVEQUEUE", dbio);
				row["OPERSTATUSCD"] = "RDY";
				row["RESERVDATE"] = row["TXDATE"];
				row["RESERVHHMMSS"] = Big2CommonUtility.GetSystemDateTime().ToString("HHmmss");
				queue.Rows.Add(row);
				DataTable doc = dbio.GetEmptyTable("SYSOPERRESERVQUEUEDOC");
				doc.Rows.Add(row["TXDATE"], row["SEQNO"], ChannelTests.DemoDocument("Grp.Add", itemId, EnumBig2ProcType.Execute).Save());
				dbio.UpdateTable("SYSOPERRESERVQUEUE", queue);
				dbio.UpdateTable("SYSOPERRESERVQUEUEDOC", doc);
				keyValue = "TxDate=" + row["TXDATE"] + ";Seqno=" + row["SEQNO"];
			}
			finally { dbObject.Close(); }

			Assert.Equal("OK", InnerProc("Reserve", keyValue));
			Assert.Equal("OK", InnerProc("Reserve", keyValue));
			Assert.Equal("FIN", Status("SYSOPERRESERVQUEUE", QueueRow(keyValue)));
			Assert.Equal(1, ItemCount(itemId));
		}

		[Fact]
		public void DailyTx_RunsTheTxOfTheDay_AndMarksItsRowOnce()
		{
			// the row 018 writes before it sends; Grp.Add gets no ITEMID from a daily run, so the Tx fails on DEMOITEM
			string txDate = Guid.NewGuid().ToString("N").Substring(0, 8);
			DemoJob.Scalar("INSERT INTO SYSOPERJOBDAILYTX (COID, JOBID, DAILYTXID, TXDATE, ID, OPERSTATUSCD) VALUES ('CO', 'Demo', 'Grp.Add', '" + txDate + "', UUID(), 'RDY')");
			string keyValue = "CoId=CO;JobId=Demo;DailyTxId=Grp.Add;TxDate=" + txDate;
			string row = "COID = 'CO' AND JOBID = 'Demo' AND DAILYTXID = 'Grp.Add' AND TXDATE = '" + txDate + "'";

			Assert.Equal("Service-Error", Assert.Throws<Big2Exception>(() => InnerProc("DailyTx", keyValue)).Code);
			Assert.Equal("ERR", Status("SYSOPERJOBDAILYTX", row));

			Assert.Equal("OK", InnerProc("DailyTx", keyValue));
			Assert.Equal("ERR", Status("SYSOPERJOBDAILYTX", row));
		}

		[Fact]
		public void Timer_RunsTheTxOfADefinedTimerOnly()
		{
			Assert.Equal("Sys-NotFoundInnerProcRow", Assert.Throws<Big2Exception>(() => InnerProc("Timer", "JobId=Demo;TimerId=Grp.None")).Code);

			DemoJob.Scalar("REPLACE INTO SYSJOBTIMER (JOBID, TIMERID, ID, INTERVALSEC) VALUES ('Demo', 'Grp.Fail', UUID(), 86400)");
			try
			{
				// the Tx runs (and fails on DEMOITEM: a timer gives it no ITEMID)
				Assert.Equal("Service-Error", Assert.Throws<Big2Exception>(() => InnerProc("Timer", "JobId=Demo;TimerId=Grp.Fail")).Code);
			}
			finally { DemoJob.Scalar("DELETE FROM SYSJOBTIMER WHERE JOBID = 'Demo'"); }
		}

		// a large proc as Big2LargeJobTx.Regist stores it: one Tx per (txId, itemId, ERRCONTPROCYN)
		private static string Large(params string[][] txes)
		{
			Big2DBObject dbObject = DBObjectHolder.Create(null);
			try
			{
				Big2DBIO dbio = dbObject.SysDBIO;
				string txDate = Big2CommonUtility.GetSystemDateTime().ToString("yyyyMMdd");
				decimal seqno = Big2OperLastSeqnoManager.GetLastSeqno("CO", "LARGE", dbObject);
				DataTable large = dbio.GetEmptyTable("SYSOPERLARGE");
				DataRow row = large.NewRow();
				row["COID"] = "CO";
				row["TXDATE"] = txDate;
				row["SEQNO"] = seqno;
				row["OPERSTATUSCD"] = "RDY";
				row["TXCNT"] = txes.Length;
				large.Rows.Add(row);
				DataTable largeTx = dbio.GetEmptyTable("SYSOPERLARGETX");
				for (int i = 0; i < txes.Length; i++)
				{
					DataRow txRow = largeTx.NewRow();
					txRow["COID"] = "CO";
					txRow["TXDATE"] = txDate;
					txRow["SEQNO"] = seqno;
					txRow["TXSEQNO"] = i + 1;
					txRow["OPERSTATUSCD"] = "RDY";
					txRow["ERRCONTPROCYN"] = txes[i][2];
					txRow["BIG2DOC"] = ChannelTests.DemoDocument(txes[i][0], txes[i][1], EnumBig2ProcType.Execute).Save();
					largeTx.Rows.Add(txRow);
				}
				dbio.UpdateTable("SYSOPERLARGE", large);
				dbio.UpdateTable("SYSOPERLARGETX", largeTx);
				return "CoId=CO;TxDate=" + txDate + ";Seqno=" + seqno + ";ThreadNo=0";
			}
			finally { dbObject.Close(); }
		}

		private static object LargeStatus(string keyValue, int txSeqno = 0)
		{
			string[] parts = keyValue.Split(';');
			string where = "COID = 'CO' AND TXDATE = '" + parts[1].Substring(7) + "' AND SEQNO = " + parts[2].Substring(6);
			return txSeqno == 0 ? Status("SYSOPERLARGE", where) : Status("SYSOPERLARGETX", where + " AND TXSEQNO = " + txSeqno);
		}

		[Fact]
		public void Large_RunsEachTxOnce_ContinuesPastAnErrorItMay_AndEndsFin()
		{
			string a = NewItemId(), b = NewItemId(), c = NewItemId();
			string keyValue = Large(new[] { "Grp.Add", a, "N" }, new[] { "Grp.Fail", b, "Y" }, new[] { "Grp.Add", c, "N" });

			// as 014 LargeHttpRequest sends them
			Assert.Equal("OK", InnerProc("Large", "Proc=Large;" + keyValue + ";Status=PRS"));
			Assert.Equal("PRS", LargeStatus(keyValue));
			for (int txSeqno = 1; txSeqno <= 2; txSeqno++)
				Assert.Equal("OK", InnerProc("Large", "Proc=LargeTx;" + keyValue + ";TxSeqno=" + txSeqno));
			// a thread that ends while Tx 3 waits does not end the large
			Assert.Equal("Sys-IsNotLargeThreadPrsForFin", Assert.Throws<Big2Exception>(() => InnerProc("Large", "Proc=Large;" + keyValue + ";Status=FIN")).Code);
			Assert.Equal("OK", InnerProc("Large", "Proc=LargeTx;" + keyValue + ";TxSeqno=3"));
			Assert.Equal("OK", InnerProc("Large", "Proc=LargeTx;" + keyValue + ";TxSeqno=1"));
			Assert.Equal("OK", InnerProc("Large", "Proc=Large;" + keyValue + ";Status=FIN"));

			Assert.Equal(new object[] { "FIN", "FIN", "ERR", "FIN" }, new[] { LargeStatus(keyValue), LargeStatus(keyValue, 1), LargeStatus(keyValue, 2), LargeStatus(keyValue, 3) });
			Assert.Equal(new long[] { 1, 0, 1 }, new[] { ItemCount(a), ItemCount(b), ItemCount(c) });
		}

		[Fact]
		public void Large_AFailingTx_AnswersItsCode_AndEndsTheLargeErr()
		{
			string a = NewItemId(), b = NewItemId();
			string keyValue = Large(new[] { "Grp.Fail", a, "N" }, new[] { "Grp.Add", b, "N" });

			Assert.Equal("OK", InnerProc("Large", "Proc=Large;" + keyValue + ";Status=PRS"));
			Assert.Equal("Demo-Fail", Assert.Throws<Big2Exception>(() => InnerProc("Large", "Proc=LargeTx;" + keyValue + ";TxSeqno=1")).Code);
			// the other thread's next Tx stops that thread (014 stops on any answer but "OK")
			Assert.Equal("Sys-LargeTx-TxStop-Succ-Async", Assert.Throws<Big2Exception>(() => InnerProc("Large", "Proc=LargeTx;" + keyValue + ";TxSeqno=2")).Code);
			Assert.Equal(new object[] { "ERR", "ERR", "RDY" }, new[] { LargeStatus(keyValue), LargeStatus(keyValue, 1), LargeStatus(keyValue, 2) });
		}

		// a batch Tx registered as job code registers it (Big2JobTxObject.RegistBatchJobTx -> Big2BatchJobTxManager), run by FenlaVan.Server.Batch
		private static void Batch(string txId, string itemId, out string batchRow, out string queueRow)
		{
			Big2Document doc = ChannelTests.DemoDocument(txId, itemId, EnumBig2ProcType.Execute);
			doc.Header.DocGuid = Guid.NewGuid().ToString();
			Big2DBObject dbObject = DBObjectHolder.Create(doc);
			try
			{
				Big2BatchJobTxManager.RegistBatchJobTx(doc.Body.Simple.Tx, new Big2DBIO("Demo", dbObject));
			}
			finally { dbObject.Close(); }

			string arg = DemoJob.Scalar("SELECT ARG FROM SYSOPEREXECPROGQUEUE WHERE ORIGNDOCGUID = '" + doc.Header.DocGuid + "'").ToString();
			string[] args = arg.Split(' ');
			batchRow = "COID = '" + args[0] + "' AND TXDATE = '" + args[1] + "' AND SEQNO = " + args[2];
			queueRow = "ORIGNDOCGUID = '" + doc.Header.DocGuid + "'";
			FenlaVan.Server.Batch.Program.Main(new[] { args[1], DemoJob.Scalar("SELECT SEQNO FROM SYSOPEREXECPROGQUEUE WHERE " + queueRow).ToString() });
		}

		[Fact]
		public void Batch_RunsTheBatchTx_AndEndsItsRows()
		{
			string itemId = NewItemId();
			string batchRow, queueRow;
			Batch("Grp.Add", itemId, out batchRow, out queueRow);

			Assert.Equal("FIN", Status("SYSOPERBATCH", batchRow));
			Assert.Equal("FIN", Status("SYSOPEREXECPROGQUEUE", queueRow));
			Assert.Equal(1, ItemCount(itemId));
		}

		[Fact]
		public void Batch_AFailingTx_IsRolledBack_AndEndsItsRowsErr()
		{
			string itemId = NewItemId();
			string batchRow, queueRow;
			Batch("Grp.Fail", itemId, out batchRow, out queueRow);

			Assert.Equal("ERR", Status("SYSOPERBATCH", batchRow));
			Assert.Equal("ERR", Status("SYSOPEREXECPROGQUEUE", queueRow));
			Assert.Equal("Demo-Fail", DemoJob.Scalar("SELECT ERRCD FROM SYSOPEREXECPROGQUEUE WHERE " + queueRow));
			Assert.Equal(0, ItemCount(itemId));
		}
	}
}
