using System;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Net.Http;
using System.Security.Cryptography;
using System.Text;
using FenlaVan.Common.Manager;
using FenlaVan.Core.Document;

namespace FenlaVan.Tests
{
	/// <summary>The web host (FenlaVanWebApi) started from the test output folder, as 017 starts it.</summary>
	public sealed class WebHostFixture : IDisposable
	{
		private readonly Process _Process;

		public WebHostFixture()
		{
			new DbFixture();
			DemoJob.Install();
			BaseUrl = "http://127.0.0.1:" + Big2DBIOManager.GetSetupOption("SitePortNo") + "/";
			_Process = Process.Start(new ProcessStartInfo("dotnet", "FenlaVanWebApi.dll") { WorkingDirectory = AppContext.BaseDirectory, RedirectStandardOutput = true });
			// Redirected output has to be read, or the host can block once the pipe fills.
			_Process.BeginOutputReadLine();
			if (!ProgramFolder.Listens(_Process, new Uri(BaseUrl).Port, 20)) throw new InvalidOperationException("FenlaVanWebApi did not start");
		}

		public string BaseUrl { get; private set; }

		public void Dispose()
		{
			_Process.Kill();
			_Process.WaitForExit();
		}
	}

	/// <summary>A client of the channel: key exchange, then documents as AES(GZip(XML)) with its own key.</summary>
	public sealed class ChannelClient
	{
		private readonly HttpClient _Http;
		/// <summary>
		/// One AES key and IV per client, sent by Handshake. Request encrypts with them, so
		/// Handshake has to come first.
		/// </summary>
		private readonly Aes _Aes = Aes.Create();

		public ChannelClient(string baseUrl)
		{
			// One cookie container per client, so cookies the host sets go back on this client's
			// later calls.
			_Http = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() }) { BaseAddress = new Uri(baseUrl) };
		}

		public string Handshake(string mediaCd)
		{
			RSA rsa = RSA.Create();
			rsa.FromXmlString(Encoding.Unicode.GetString(_Http.GetByteArrayAsync("FenlaVan/KeyXml").Result));
			// Key and IV in Base64 joined by "^|^": 44 + 3 + 24 = 71 bytes for the default 256-bit
			// key. That is within PKCS#1 v1.5's limit of the modulus size less 11 bytes.
			byte[] keys = rsa.Encrypt(Encoding.UTF8.GetBytes(Convert.ToBase64String(_Aes.Key) + "^|^" + Convert.ToBase64String(_Aes.IV)), RSAEncryptionPadding.Pkcs1);
			HttpResponseMessage response = _Http.PostAsync("FenlaVan/Handshake?MediaCd=" + mediaCd, new ByteArrayContent(keys)).Result;
			return response.Content.ReadAsStringAsync().Result;
		}

		public Big2Document Request(Big2Document doc)
		{
			MemoryStream body = new MemoryStream();
			// The body stays open past the CryptoStream. Both streams are disposed, GZip first,
			// before body.ToArray, so the last compressed data and the final AES block are in it.
			using (CryptoStream enc = new CryptoStream(body, _Aes.CreateEncryptor(), CryptoStreamMode.Write, true))
			using (GZipStream zip = new GZipStream(enc, CompressionMode.Compress))
				doc.Save(zip);
			byte[] answer = _Http.PostAsync("FenlaVan/RequestDocument", new ByteArrayContent(body.ToArray())).Result.Content.ReadAsByteArrayAsync().Result;
			Big2Document result = new Big2Document();
			using (CryptoStream dec = new CryptoStream(new MemoryStream(answer), _Aes.CreateDecryptor(), CryptoStreamMode.Read))
			using (GZipStream unzip = new GZipStream(dec, CompressionMode.Decompress))
				result.Load(unzip);
			return result;
		}

		public string InnerProc(string style, string keyValue, string checkValue)
		{
			// Only keyValue is escaped. style and checkValue go into the query as given.
			return _Http.GetStringAsync("FenlaVan/InnerProc?InnerProcStyle=" + style + "&KeyValue=" + Uri.EscapeDataString(keyValue) + "&CheckValue=" + checkValue).Result;
		}
	}
}
