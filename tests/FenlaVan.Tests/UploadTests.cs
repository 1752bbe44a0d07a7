using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Security.Cryptography;
using System.Text;
using FenlaVan.Common.Manager;
using FenlaVan.Core;
using FenlaVan.Core.Document;
using MySql.Data.MySqlClient;
using Xunit;

namespace FenlaVan.Tests
{
	/// <summary>
	/// The example upload component (tests/ExampleUpload, style "Example") stored as the server component Upload.Example,
	/// an image stored as the common component Common.&lt;id&gt; of the media Windows, then the web host.
	/// </summary>
	public sealed class UploadHostFixture : IDisposable
	{
		public UploadHostFixture()
		{
			new DbFixture();
			// "U" plus 12 hex characters, new per fixture, so the common component does not clash
			// with earlier runs.
			ComponentId = "U" + Guid.NewGuid().ToString("N").Substring(0, 12);
			Image = Guid.NewGuid().ToByteArray();
			using (MySqlConnection conn = new MySqlConnection(DemoJob.ConnectionString))
			{
				conn.Open();
				// REPLACE stores both rows in one statement and lets the fixture run again.
				MySqlCommand cmd = new MySqlCommand(@"REPLACE INTO SYSENVMEDIACOMPONENTIMG (MEDIAKINDCD, COMPONENTKINDID, COMPONENTID, ID, SYSCOMPONENTFILENAME, IMGLEN, IMG) VALUES
  ('Server', 'Upload', 'Example', UUID(), 'FenlaVan.Component.Server.Upload.Example.dll', @dllLen, @dll),
  ('Windows', 'Common', @id, UUID(), @id, @imgLen, @img)", conn);
				byte[] dll = File.ReadAllBytes(Path.Combine(AppContext.BaseDirectory, "FenlaVan.Component.Server.Upload.Example.dll"));
				cmd.Parameters.AddWithValue("@dll", dll);
				cmd.Parameters.AddWithValue("@dllLen", dll.Length);
				cmd.Parameters.AddWithValue("@id", ComponentId);
				cmd.Parameters.AddWithValue("@img", Image);
				cmd.Parameters.AddWithValue("@imgLen", Image.Length);
				cmd.ExecuteNonQuery();
			}
			Host = new WebHostFixture();
		}

		public WebHostFixture Host { get; private set; }
		public string ComponentId { get; private set; }
		public byte[] Image { get; private set; }

		public void Dispose()
		{
			Host.Dispose();
		}
	}

	/// <summary>Downloads and uploads of a logged-in client through the running web host (001 Big2Channel.Download / Upload).</summary>
	[Collection("Db")]
	public class UploadTests : IClassFixture<UploadHostFixture>
	{
		private readonly UploadHostFixture _Fixture;
		private readonly HttpClient _Http;
		private readonly Aes _Aes = Aes.Create();

		public UploadTests(UploadHostFixture fixture)
		{
			_Fixture = fixture;
			// The cookie container carries the session set by the handshake. Without it a client
			// holds no key on the server.
			_Http = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() }) { BaseAddress = new Uri(fixture.Host.BaseUrl) };
		}

		// as ChannelClient: the key under the server's RSA key, then the login document as AES(GZip(XML)), in one cookie session
		private void LogIn()
		{
			RSA rsa = RSA.Create();
			rsa.FromXmlString(Encoding.Unicode.GetString(_Http.GetByteArrayAsync("FenlaVan/KeyXml").Result));
			// Same key format as TerminalClient: Base64 key and IV joined by "^|^", under PKCS#1.
			byte[] keys = rsa.Encrypt(Encoding.UTF8.GetBytes(Convert.ToBase64String(_Aes.Key) + "^|^" + Convert.ToBase64String(_Aes.IV)), RSAEncryptionPadding.Pkcs1);
			string components = _Http.PostAsync("FenlaVan/Handshake?MediaCd=Windows", new ByteArrayContent(keys)).Result.Content.ReadAsStringAsync().Result;
			// The handshake answers the media's components as JSON text, and the fixture's image
			// must be among them.
			Assert.Contains("\"COMPONENTID\":\"" + _Fixture.ComponentId + "\"", components);

			MemoryStream body = new MemoryStream();
			Big2SecurityManager.Encode(new MemoryStream(Encoding.UTF8.GetBytes(ChannelTests.LoginDocument("Admin", "admin").ToXmlString())), body, _Aes);
			byte[] answer = _Http.PostAsync("FenlaVan/RequestDocument", new ByteArrayContent(body.ToArray())).Result.Content.ReadAsByteArrayAsync().Result;
			Big2Document login = Big2SecurityManager.GetRequestDocument(new MemoryStream(answer), _Aes);
			Assert.True(Big2Utility.IsOK(login), login.Header.Result?.ToString());
		}

		private HttpResponseMessage Upload(HttpClient http, string fileGroupId, string filePath, byte[] file)
		{
			MemoryStream body = new MemoryStream();
			Big2SecurityManager.Encode(new MemoryStream(file), body, _Aes);
			// KeyValue holds name=value pairs split by ";", escaped as a whole.
			return http.PostAsync("FenlaVan/Upload?UploadStyle=Example&KeyValue=" + Uri.EscapeDataString("FileGroupId=" + fileGroupId + ";FilePath=" + filePath), new ByteArrayContent(body.ToArray())).Result;
		}

		private static string StoredHash(string fileGroupId, string filePath)
		{
			long length;
			// Throws Big2Exception with Sys-FileNotFound when nothing was stored.
			return Big2OperTempStoreManager.GetFileHash("CO", "Admin", fileGroupId, filePath, out length);
		}

		[Fact]
		public void LoggedInClient_DownloadsTheCommonComponentStoredForItsMedia_AClientWithoutAHandshakeNoComponent()
		{
			LogIn();
			byte[] img = _Http.GetByteArrayAsync("FenlaVan/Download?DownloadStyle=CommonComponent&KeyValue=" + Uri.EscapeDataString("ComponentKindId=Common;ComponentId=" + _Fixture.ComponentId)).Result;
			Assert.Equal(_Fixture.Image, img);
			HttpClient stranger = new HttpClient { BaseAddress = _Http.BaseAddress };
			// This client shares the address but not the cookies, so it has no handshake and the
			// server answers 500.
			Assert.Equal(HttpStatusCode.InternalServerError, stranger.GetAsync("FenlaVan/Download?DownloadStyle=CommonComponent&KeyValue=" + Uri.EscapeDataString("ComponentKindId=Upload;ComponentId=Example")).Result.StatusCode);
		}

		[Fact]
		public void LoggedInClient_UploadsAFile_WhichTheExampleUploadComponentStoresInTheTempStore()
		{
			LogIn();
			string fileGroupId = Guid.NewGuid().ToString("N");
			byte[] file = Encoding.UTF8.GetBytes("uploaded " + fileGroupId);
			Assert.Equal(HttpStatusCode.OK, Upload(_Http, fileGroupId, "a/b.txt", file).StatusCode);
			// The stored hash is Base64 of MD5: 16 bytes give 24 characters.
			Assert.Equal(Convert.ToBase64String(MD5.HashData(file)), StoredHash(fileGroupId, "a/b.txt"));
		}

		[Fact]
		public void AnUploadWithNoSessionKey_IsRefused_AndStoresNothing()
		{
			string fileGroupId = Guid.NewGuid().ToString("N");
			HttpClient stranger = new HttpClient { BaseAddress = _Http.BaseAddress };
			Assert.Equal(HttpStatusCode.InternalServerError, Upload(stranger, fileGroupId, "a/b.txt", new byte[] { 1, 2, 3 }).StatusCode);
			// The refused upload leaves no file to hash.
			Assert.Equal("Sys-FileNotFound", Assert.Throws<Big2Exception>(() => StoredHash(fileGroupId, "a/b.txt")).Code);
		}
	}
}
