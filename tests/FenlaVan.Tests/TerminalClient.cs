using System;
using System.Data;
using System.IO;
using System.IO.Compression;
using System.Net.Http;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Linq;
using FenlaVan.Core;
using FenlaVan.Core.Document;

namespace FenlaVan.Tests
{
	/// <summary>
	/// A device terminal of the web host's /FenlaVan/Terminal routes: the server keeps its key per type and terminal
	/// (no cookie); documents go as AES(GZip(XML)) with that key, the header naming the terminal.
	/// </summary>
	public sealed class TerminalClient
	{
		// the handshake's DataSet comes in RemotingFormat Binary: a client on this runtime opts in as the host does
		static TerminalClient()
		{
			AppContext.SetSwitch("Switch.System.Data.AllowUnsafeSerializationFormatBinary", true);
		}

		private readonly HttpClient _Http;
		private readonly Aes _Aes = Aes.Create();
		private readonly string _Query;

		public TerminalClient(string baseUrl, string terminalTypeId, string terminalId, string userId)
		{
			_Http = new HttpClient { BaseAddress = new Uri(baseUrl) };
			// Names the terminal on every call: the server finds the AES key by this type and id,
			// so they must match the handshake's.
			_Query = "?TerminalTypeId=" + terminalTypeId + "&TerminalId=" + terminalId;
			TerminalTypeId = terminalTypeId;
			TerminalId = terminalId;
			UserId = userId;
		}

		public string TerminalTypeId { get; private set; }
		public string TerminalId { get; private set; }
		public string UserId { get; private set; }
		// SEQNOMNGYN Y: 1, 2, ... from the handshake and again from the logon
		public int Seqno { get; private set; }
		// TRMLOGIN: given by the logon
		public string SessionId { get; private set; }

		// the public key (RSAKeyValue, UTF-16), then the AES key and IV under it; the answer is the type's components (BinaryFormatter DataSet)
		public DataSet Handshake()
		{
			// The public key comes as UTF-16 XML with Modulus and Exponent in Base64.
			XElement key = XElement.Parse(Encoding.Unicode.GetString(_Http.GetByteArrayAsync("FenlaVan/Terminal/Key").Result));
			RSA rsa = RSA.Create();
			rsa.ImportParameters(new RSAParameters { Modulus = Convert.FromBase64String(key.Element("Modulus").Value), Exponent = Convert.FromBase64String(key.Element("Exponent").Value) });
			// Key and IV go as Base64 joined by "^|^". With the default 32-byte key and 16-byte IV
			// that is 44 + 3 + 24 = 71 bytes, within the 117 that PKCS#1 allows under a 1024-bit
			// key.
			byte[] keys = rsa.Encrypt(Encoding.UTF8.GetBytes(Convert.ToBase64String(_Aes.Key) + "^|^" + Convert.ToBase64String(_Aes.IV)), RSAEncryptionPadding.Pkcs1);
			HttpResponseMessage response = _Http.PostAsync("FenlaVan/Terminal/Handshake" + _Query, new ByteArrayContent(keys)).Result;
			response.EnsureSuccessStatusCode();
			// A new handshake restarts the numbering at 1 and drops any session.
			Seqno = 1;
			SessionId = null;
			return (DataSet)new BinaryFormatter().Deserialize(new MemoryStream(response.Content.ReadAsByteArrayAsync().Result));
		}

		public Big2Document Request(Big2Document doc)
		{
			doc.Header.CoId = "CO";
			doc.Header.UserId = UserId;
			doc.Header.TerminalTypeId = TerminalTypeId;
			doc.Header.TerminalId = TerminalId;
			// Sends the current number and then advances it: 1, then 2, and so on after a
			// handshake or logon.
			doc.Header.TerminalSeqno = Seqno++;
			doc.Header.TerminalSessionId = SessionId;
			doc.Header.MediaType = "Channel";
			doc.Header.ReqType = EnumBig2ReqType.Request;
			doc.Header.TxDateTime = DateTime.Now;
			MemoryStream body = new MemoryStream();
			// Disposal order matters. GZip flushes into the CryptoStream, which then writes the
			// final padded block. The body is read only after both usings end.
			using (CryptoStream enc = new CryptoStream(body, _Aes.CreateEncryptor(), CryptoStreamMode.Write, true))
			using (GZipStream zip = new GZipStream(enc, CompressionMode.Compress))
				doc.Save(zip);
			HttpResponseMessage response = _Http.PostAsync("FenlaVan/Terminal/Request" + _Query, new ByteArrayContent(body.ToArray())).Result;
			response.EnsureSuccessStatusCode();
			Big2Document result = new Big2Document();
			using (CryptoStream dec = new CryptoStream(new MemoryStream(response.Content.ReadAsByteArrayAsync().Result), _Aes.CreateDecryptor(), CryptoStreamMode.Read))
			using (GZipStream unzip = new GZipStream(dec, CompressionMode.Decompress))
				result.Load(unzip);
			// Only a successful Login that returns a session id takes that session and restarts
			// the numbering at 1.
			if (result.Header.DocType == EnumBig2DocType.Login && Big2Utility.IsOK(result) && result.Header.TerminalSessionId != null)
			{
				SessionId = result.Header.TerminalSessionId;
				Seqno = 1;
			}
			return result;
		}

		public Big2Document Logon(string loginId, string passwd)
		{
			return Request(ChannelTests.LoginDocument(loginId, passwd));
		}

		public Big2Document Logoff()
		{
			Big2Document doc = new Big2Document();
			doc.Header.DocType = EnumBig2DocType.Logoff;
			return Request(doc);
		}

		// an inquiry of the example job: Grp.Add's prepare answers the item name it would write
		public Big2Document Inquiry(string itemId)
		{
			return Request(ChannelTests.DemoDocument("Grp.Add", itemId, EnumBig2ProcType.Inquiry));
		}
	}
}
