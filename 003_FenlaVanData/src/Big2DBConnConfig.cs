using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace FenlaVan.Data
{
	// DB 연결 설정 (암호화된 JSON 파일)
	// 파일 형식: "FVDC1" + salt(16) + nonce(12) + tag(16) + AES-GCM(JSON), 키는 PBKDF2(SHA256) 로 키 문자열에서 유도
	public class Big2DBConnConfig
	{
		private static readonly byte[] FileMagic = Encoding.ASCII.GetBytes("FVDC1");
		private const int SaltSize = 16, NonceSize = 12, TagSize = 16, KeySize = 32, Iterations = 100000;

		private string _EncryptionKey = null;
		private Dictionary<string, Big2DBConnConfigItem> _Items = new Dictionary<string, Big2DBConnConfigItem>();

		public Big2DBConnConfig(string encryptionKey)
		{
			if (string.IsNullOrEmpty(encryptionKey)) throw new ArgumentException("encryptionKey");
			_EncryptionKey = encryptionKey;
		}

		// 없으면 null
		public Big2DBConnConfigItem GetItem(string dbName)
		{
			Big2DBConnConfigItem item;
			return dbName != null && _Items.TryGetValue(dbName, out item) ? item : null;
		}

		public void AddItem(Big2DBConnConfigItem item)
		{
			_Items[item.DBName] = item;
		}

		// 키가 틀리거나 파일이 잘못되면 예외
		public void LoadFromJsonFileWithEncrypt(string path)
		{
			byte[] data = File.ReadAllBytes(path);
			int head = FileMagic.Length + SaltSize + NonceSize + TagSize;
			if (data.Length < head || !data.AsSpan(0, FileMagic.Length).SequenceEqual(FileMagic))
				throw new InvalidDataException("Not a DB connection config file: " + path);

			int pos = FileMagic.Length;
			byte[] salt = data.AsSpan(pos, SaltSize).ToArray(); pos += SaltSize;
			byte[] nonce = data.AsSpan(pos, NonceSize).ToArray(); pos += NonceSize;
			byte[] tag = data.AsSpan(pos, TagSize).ToArray(); pos += TagSize;
			byte[] plain = new byte[data.Length - pos];
			using (AesGcm aes = new AesGcm(DeriveKey(salt), TagSize))
				aes.Decrypt(nonce, data.AsSpan(pos), tag, plain);

			Dictionary<string, Big2DBConnConfigItem> items = new Dictionary<string, Big2DBConnConfigItem>();
			foreach (JObject o in JArray.Parse(Encoding.UTF8.GetString(plain)))
			{
				Big2DBConnConfigItem item = new Big2DBConnConfigItem(this, (string)o["DBName"]);
				item.DataProvider = (string)o["DataProvider"];
				item.DataSource = (string)o["DataSource"];
				item.ConnectionString = (string)o["ConnectionString"];
				item.UserID = (string)o["UserID"];
				item.Password = (string)o["Password"];
				items[item.DBName] = item;
			}
			_Items = items;
		}

		public void SaveToJsonFileWithEncrypt(string path)
		{
			JArray array = new JArray();
			foreach (Big2DBConnConfigItem item in _Items.Values)
			{
				array.Add(new JObject(new JProperty("DBName", item.DBName), new JProperty("DataProvider", item.DataProvider),
					new JProperty("DataSource", item.DataSource), new JProperty("ConnectionString", item.ConnectionString),
					new JProperty("UserID", item.UserID), new JProperty("Password", item.Password)));
			}
			byte[] plain = Encoding.UTF8.GetBytes(array.ToString(Formatting.None));

			byte[] salt = RandomNumberGenerator.GetBytes(SaltSize);
			byte[] nonce = RandomNumberGenerator.GetBytes(NonceSize);
			byte[] tag = new byte[TagSize];
			byte[] cipher = new byte[plain.Length];
			using (AesGcm aes = new AesGcm(DeriveKey(salt), TagSize))
				aes.Encrypt(nonce, plain, cipher, tag);

			using (MemoryStream ms = new MemoryStream())
			{
				ms.Write(FileMagic); ms.Write(salt); ms.Write(nonce); ms.Write(tag); ms.Write(cipher);
				File.WriteAllBytes(path, ms.ToArray());
			}
		}

		private byte[] DeriveKey(byte[] salt)
		{
			return Rfc2898DeriveBytes.Pbkdf2(_EncryptionKey, salt, Iterations, HashAlgorithmName.SHA256, KeySize);
		}
	}

	public class Big2DBConnConfigItem
	{
		public Big2DBConnConfigItem(Big2DBConnConfig owner, string dbName)
		{
			this.Owner = owner;
			this.DBName = dbName;
		}

		public Big2DBConnConfig Owner { get; private set; }
		public string DBName { get; private set; }
		public string DataProvider { get; set; }
		public string DataSource { get; set; }
		// 추가 연결 문자열
		public string ConnectionString { get; set; }
		public string UserID { get; set; }
		public string Password { get; set; }
	}
}
