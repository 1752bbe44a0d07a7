using System;
using System.Data;
using System.IO;
using FenlaVan.Core;
using FenlaVan.Core.Document;
using FenlaVan.Windows;
using FenlaVan.Windows.Manager;
using MySql.Data.MySqlClient;
using Xunit;

namespace FenlaVan.Tests
{
	/// <summary>FenlaVan.Windows (034) against the running web host, as 023 App.Application_Startup calls it.</summary>
	[Collection("Db")]
	public class WindowsClientTests : IClassFixture<WebHostFixture>
	{
		private readonly WebHostFixture _Host;

		public WindowsClientTests(WebHostFixture host)
		{
			_Host = host;
		}

		// App: "/UrlString:" gives Big2WinEnvironment.Init(uri.Host, uri.Port.ToString(), "/"), then the login document from id and token
		private Big2Document AppLogin(string id, string token)
		{
			Uri uri = new Uri(_Host.BaseUrl);
			// Base path "/", as App passes it.
			Big2WinEnvironment.Init(uri.Host, uri.Port.ToString(), "/");

			var docLogin = new Big2Document();
			// Header and body are built onto the document, as App builds them.
			docLogin.Header = new Big2Header(docLogin);
			docLogin.Header.ProcType = EnumBig2ProcType.INFO;
			docLogin.Header.ReqType = EnumBig2ReqType.Request;
			docLogin.Header.DocType = EnumBig2DocType.LOGIN;
			docLogin.Body = new Big2Body(docLogin);
			var login = new Big2Login(docLogin);
			DataSet dsLogin = new DataSet();
			DataTable dtLogin = new DataTable("Default");
			dsLogin.Tables.Add(dtLogin);
			dtLogin.Columns.Add(new DataColumn("LOGINID"));
			dtLogin.Columns.Add(new DataColumn("PASSWD"));
			// One row in column order: LOGINID, then PASSWD.
			dtLogin.Rows.Add(new[] { id, token });
			login.Data = dsLogin;
			docLogin.Body.DocTypeNode = login;
			return Big2WinEnvironment.MCI.Login(docLogin);
		}

		// the one "Main" component of the client's media
		private static void StoreMainComponent(string componentId, string fileName, byte[] img)
		{
			using (MySqlConnection conn = new MySqlConnection(DemoJob.ConnectionString))
			{
				conn.Open();
				// Delete, then insert, so the media has exactly one Main component.
				MySqlCommand cmd = new MySqlCommand(@"DELETE FROM SYSENVMEDIACOMPONENTIMG WHERE MEDIAKINDCD = @media AND COMPONENTKINDID = 'Main';
INSERT INTO SYSENVMEDIACOMPONENTIMG (MEDIAKINDCD, COMPONENTKINDID, COMPONENTID, ID, SYSCOMPONENTFILENAME, IMGHASH, IMGLEN, IMG)
VALUES (@media, 'Main', @id, UUID(), @file, @hash, @len, @img)", conn);
				cmd.Parameters.AddWithValue("@media", Big2WinMCI.MediaCd);
				cmd.Parameters.AddWithValue("@id", componentId);
				cmd.Parameters.AddWithValue("@file", fileName);
				// The same GetHash the assertion below compares against.
				cmd.Parameters.AddWithValue("@hash", Big2Utility.GetHash(img));
				cmd.Parameters.AddWithValue("@len", img.Length);
				cmd.Parameters.AddWithValue("@img", img);
				cmd.ExecuteNonQuery();
			}
		}

		[Fact]
		public void Login_WithIdAndToken_LogsIn_AndTheMainComponentIsFetchedWhenItDiffers_AndLeftWhenItMatches()
		{
			// "T" plus 8 hex characters, new per run. The cleanup below deletes by it.
			string componentId = "T" + Guid.NewGuid().ToString("N").Substring(0, 8);
			string fileName = "FenlaVan.Component.Win.Main." + componentId + ".dll";
			byte[] img = Guid.NewGuid().ToByteArray();
			StoreMainComponent(componentId, fileName, img);
			string path = Path.Combine(Big2WinEnvironment.ExecHomePath, fileName);
			try
			{
				Big2Document doc = AppLogin("Admin", "admin");
				Assert.True(Big2Utility.IsOK(doc), doc.Header.Result?.ToString());
				Assert.Equal("Admin", doc.Header.UserId);

				DataRow dr = Big2WinEnvironment.GetComponentInfo("Main");
				Assert.NotNull(dr);
				Assert.Equal(new[] { "Main", componentId, fileName, Big2Utility.GetHash(img), img.Length.ToString() },
					new[] { dr["COMPONENTKINDID"].ToString(), dr["COMPONENTID"].ToString(), dr["SYSCOMPONENTFILENAME"].ToString(), dr["IMGHASH"].ToString(), dr["IMGLEN"].ToString() });
				Action check = () => Big2WinSysComponentManager.CheckCommonComponent(dr["COMPONENTKINDID"].ToString(), dr["COMPONENTID"].ToString(),
					dr["SYSCOMPONENTFILENAME"].ToString(), dr["IMGHASH"].ToString(), dr["IMGLEN"].ToString());

				check();	// missing: fetched
				Assert.Equal(img, File.ReadAllBytes(path));
				// Three bytes that differ in both length and hash.
				File.WriteAllBytes(path, new byte[] { 1, 2, 3 });
				check();	// differs: fetched again
				Assert.Equal(img, File.ReadAllBytes(path));
				// An old timestamp that survives only if the matching file is left unwritten.
				DateTime stamp = new DateTime(2001, 1, 1, 0, 0, 0, DateTimeKind.Utc);
				File.SetLastWriteTimeUtc(path, stamp);
				check();	// matches: left
				Assert.Equal(stamp, File.GetLastWriteTimeUtc(path));
			}
			finally
			{
				File.Delete(path);
				// Removes the file and the row even when an assert failed.
				DemoJob.Scalar("DELETE FROM SYSENVMEDIACOMPONENTIMG WHERE MEDIAKINDCD = '" + Big2WinMCI.MediaCd + "' AND COMPONENTID = '" + componentId + "'");
			}
		}

		// WindowsMainConfig keeps the URL it connected to; App reads it back after the dialog and connects to it
		[Fact]
		public void TheUrlTheConfigDialogKeeps_IsTheOneAppReads()
		{
			Big2WinConfigManager.Init("CONFIG_KEY_PLACEHOLDER");
			try
			{
				var config = Big2WinConfigManager.Load();
				config["UrlString"] = new Uri(_Host.BaseUrl).ToString();
				Big2WinConfigManager.Save(config);
				Uri uri = new Uri(Big2WinConfigManager.Load()["UrlString"]);
				Big2WinEnvironment.Init(uri.Host, uri.Port.ToString(), uri.AbsolutePath);
				// Holds only when BaseUrl is already in the form Uri.ToString gives, such as with
				// its trailing slash.
				Assert.Equal(_Host.BaseUrl, uri.ToString());
			}
			finally
			{
				File.Delete(Big2WinConfigManager.ConfigPath);
			}
		}
	}
}
