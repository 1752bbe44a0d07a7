using System;
using System.Data;
using FenlaVan.Core;
using FenlaVan.Core.Document;
using MySql.Data.MySqlClient;
using Xunit;

namespace FenlaVan.Tests
{
	/// <summary>The terminal types of 04-terminals.sql given the example job's role DEMO-ALL, then the web host.</summary>
	public sealed class TerminalHostFixture : IDisposable
	{
		public TerminalHostFixture()
		{
			new DbFixture();
			DemoJob.Install();
			using (MySqlConnection conn = new MySqlConnection(DemoJob.ConnectionString))
			{
				conn.Open();
				// REPLACE lets the fixture run again over an existing database. It gives all three
				// terminal types the example job's role.
				new MySqlCommand(@"REPLACE INTO SYSCONFTERMINALTYPEOWNROLE (TERMINALTYPEID, ROLEID, ID, ROLEKINDCD) VALUES
  ('TermNoLogin', 'DEMO-ALL', UUID(), 'Add'), ('TermUserLogin', 'DEMO-ALL', UUID(), 'Add'), ('TermTrmLogin', 'DEMO-ALL', UUID(), 'Add');", conn).ExecuteNonQuery();
			}
			Host = new WebHostFixture();
		}

		public WebHostFixture Host { get; private set; }

		public void Dispose()
		{
			Host.Dispose();
		}
	}

	/// <summary>Device terminals of each kind through the running web host (001 Big2Terminal).</summary>
	[Collection("Db")]
	public class TerminalTests : IClassFixture<TerminalHostFixture>
	{
		private readonly WebHostFixture _Host;

		public TerminalTests(TerminalHostFixture fixture)
		{
			_Host = fixture.Host;
		}

		private static string NewItemId()
		{
			// "T" plus 12 hex characters, new on each call, so each inquiry expects its own item
			// name.
			return "T" + Guid.NewGuid().ToString("N").Substring(0, 12);
		}

		private static void AssertPrepared(Big2Document answer, string itemId)
		{
			Assert.True(Big2Utility.IsOK(answer), answer.Header.Result?.ToString());
			Assert.Equal("Prepared item " + itemId, answer.Body.Simple.Tx.Data.Tables["Default"].Rows[0]["ITEMNAME"]);
		}

		[Fact]
		public void NoLoginTerminal_HandsOverItsKey_RunsAnInquiryAsItsUser_AndRefusesALogoff()
		{
			TerminalClient terminal = new TerminalClient(_Host.BaseUrl, "TermNoLogin", "T01", "Guest");
			Assert.Equal("CommonComponent", terminal.Handshake().Tables[0].TableName);
			// NOLOGIN and TRMLOGIN inquiries go to Big2TerminalSession.Prepare, which does not call Big2Channel.CheckLicense
			string itemId = NewItemId();
			AssertPrepared(terminal.Inquiry(itemId), itemId);

			// a document other than Simple (Big2TerminalSession.Check lets Logoff through) is answered with the terminal's error
			Big2Document logoff = terminal.Logoff();
			// Code and arguments are compared as strings.
			Assert.Equal(new[] { "Sys-Terminal", "DocType[Logoff] is Error" }, new[] { logoff.Header.Result.Code, logoff.Header.Result.Arguments });
		}

		[Fact]
		public void UserLoginTerminal_LogsAUserOn_ItsInquiryMeetsTheLicenceCheck_AndLogsOff()
		{
			TerminalClient terminal = new TerminalClient(_Host.BaseUrl, "TermUserLogin", "T01", "Admin");
			terminal.Handshake();
			Big2Document logon = terminal.Logon("Admin", "admin");
			Assert.True(Big2Utility.IsOK(logon), logon.Header.Result?.ToString());
			Assert.Equal("Y", DemoJob.Scalar("SELECT LOGINYN FROM SYSCOUSERLOGININFO WHERE COID = 'CO' AND USERID = 'Admin'"));

			// in the user's session, through Big2Channel.PerformPre: a job other than Sys answers the licence check
			Assert.Equal("Sys-SysLicense", terminal.Inquiry(NewItemId()).Header.Result.Code);

			Assert.True(Big2Utility.IsOK(terminal.Logoff()));
			Assert.Equal("N", DemoJob.Scalar("SELECT LOGINYN FROM SYSCOUSERLOGININFO WHERE COID = 'CO' AND USERID = 'Admin'"));
		}

		[Fact]
		public void TrmLoginTerminal_LogsOnWithItsPassword_RunsAnInquiry_LogsOff_AndIsThenRefused()
		{
			TerminalClient terminal = new TerminalClient(_Host.BaseUrl, "TermTrmLogin", "T01", "Guest");
			terminal.Handshake();
			// Before its logon, a TRMLOGIN terminal is refused.
			Assert.Equal("Sys-Terminal", terminal.Inquiry(NewItemId()).Header.Result.Code);

			// The login id is empty: this terminal logs on with its password alone.
			Big2Document logon = terminal.Logon("", "terminal");
			Assert.True(Big2Utility.IsOK(logon), logon.Header.Result?.ToString());
			// The session the client now holds is the one stored for this terminal as logged in.
			Assert.Equal(logon.Header.TerminalSessionId, DemoJob.Scalar("SELECT LOGINSESSIONID FROM SYSCONFTERMINALLOGININFO WHERE TERMINALTYPEID = 'TermTrmLogin' AND TERMINALID = 'T01' AND LOGINYN = 'Y'"));
			string itemId = NewItemId();
			AssertPrepared(terminal.Inquiry(itemId), itemId);

			Assert.True(Big2Utility.IsOK(terminal.Logoff()));
			Assert.Equal("N", DemoJob.Scalar("SELECT LOGINYN FROM SYSCONFTERMINALLOGININFO WHERE TERMINALTYPEID = 'TermTrmLogin' AND TERMINALID = 'T01'"));
			Big2Document after = terminal.Inquiry(NewItemId());
			// The message has two spaces, as the server writes it.
			Assert.Equal(new[] { "Sys-Terminal", "Not Login  Error" }, new[] { after.Header.Result.Code, after.Header.Result.Arguments });
		}

		[Fact]
		public void ATerminalCalledFromOutsideItsIpMask_IsRefused()
		{
			// The handshake for FAR01 succeeds, and only the request after it is refused for the
			// address.
			TerminalClient terminal = new TerminalClient(_Host.BaseUrl, "TermNoLogin", "FAR01", "Guest");
			terminal.Handshake();
			Big2Document answer = terminal.Inquiry(NewItemId());
			Assert.Equal(new[] { "Sys-Terminal", "Terminal Ip Address Error" }, new[] { answer.Header.Result.Code, answer.Header.Result.Arguments });
		}
	}
}
