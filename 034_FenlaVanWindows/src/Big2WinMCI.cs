using System;
using System.Data;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Net.Http;
using System.Security.Cryptography;
using System.Text;
using FenlaVan.Core;
using FenlaVan.Core.Document;
using Newtonsoft.Json;

namespace FenlaVan.Windows
{
	// 웹 호스트의 채널 : 키 교환(RSA 로 AES 키 전달), 문서는 AES(GZip(XML)), 세션은 쿠키
	public class Big2WinMCI
	{
		// 핸드쉐이크 때 알리는 매체 (SYSENVMEDIACOMPONENTIMG.MEDIAKINDCD)
		internal const string MediaCd = "Windows";

		private readonly HttpClient _Http;
		private readonly Aes _Aes = Aes.Create();

		internal Big2WinMCI(string baseUrl)
		{
			_Http = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() }) { BaseAddress = new Uri(baseUrl) };
			LoginStyleName = "Default";
		}

		// 로그인 화면 컴포넌트 FenlaVan.Component.Win.Login.<LoginStyleName>
		public string LoginStyleName { get; private set; }

		// 핸드쉐이크의 답 : 매체의 공통 컴포넌트 목록 (테이블 CommonComponent)
		internal DataSet CommonComponent { get; private set; }

		internal void Handshake()
		{
			RSA rsa = RSA.Create();
			rsa.FromXmlString(Encoding.Unicode.GetString(Send(HttpMethod.Get, "FenlaVan/KeyXml", null)));
			byte[] keys = rsa.Encrypt(Encoding.UTF8.GetBytes(Convert.ToBase64String(_Aes.Key) + "^|^" + Convert.ToBase64String(_Aes.IV)), RSAEncryptionPadding.Pkcs1);
			CommonComponent = JsonConvert.DeserializeObject<DataSet>(Encoding.UTF8.GetString(Send(HttpMethod.Post, "FenlaVan/Handshake?MediaCd=" + MediaCd, keys)));
		}

		// 결과는 답 문서의 Header.Result (Big2Utility.IsOK)
		public Big2Document Login(Big2Document doc)
		{
			return RequestDocument(doc);
		}

		internal Big2Document RequestDocument(Big2Document doc)
		{
			MemoryStream body = new MemoryStream();
			using (CryptoStream enc = new CryptoStream(body, _Aes.CreateEncryptor(), CryptoStreamMode.Write, true))
			using (GZipStream zip = new GZipStream(enc, CompressionMode.Compress))
				doc.Save(zip);
			Big2Document result = new Big2Document();
			using (CryptoStream dec = new CryptoStream(new MemoryStream(Send(HttpMethod.Post, "FenlaVan/RequestDocument", body.ToArray())), _Aes.CreateDecryptor(), CryptoStreamMode.Read))
			using (GZipStream unzip = new GZipStream(dec, CompressionMode.Decompress))
				result.Load(unzip);
			return result;
		}

		// keyValue : "키=값;키=값"
		internal byte[] Download(string downloadStyle, string keyValue)
		{
			return Send(HttpMethod.Get, "FenlaVan/Download?DownloadStyle=" + downloadStyle + "&KeyValue=" + Uri.EscapeDataString(keyValue), null);
		}

		private byte[] Send(HttpMethod method, string url, byte[] body)
		{
			HttpRequestMessage request = new HttpRequestMessage(method, url);
			if (body != null) request.Content = new ByteArrayContent(body);
			using (HttpResponseMessage response = _Http.Send(request))
			{
				if (!response.IsSuccessStatusCode)
					throw new Big2Exception("Sys-Channel", url + " [" + (int)response.StatusCode + "]");
				return response.Content.ReadAsByteArrayAsync().Result;
			}
		}
	}
}
