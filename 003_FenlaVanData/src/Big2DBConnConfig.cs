using System;
using System.Collections.Generic;

using FenlaVan.Core;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace FenlaVan.Data
{
	// DB 연결 설정 (암호화된 JSON 파일, Big2EncryptedFile 형식 "FVDC1")
	public class Big2DBConnConfig
	{
		private const string FileMagic = "FVDC1";

		private string _EncryptionKey = null;
		private Dictionary<string, Big2DBConnConfigItem> _Items = new Dictionary<string, Big2DBConnConfigItem>();

		public Big2DBConnConfig(string encryptionKey)
		{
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
			string json = Big2EncryptedFile.Read(path, FileMagic, _EncryptionKey);

			Dictionary<string, Big2DBConnConfigItem> items = new Dictionary<string, Big2DBConnConfigItem>();
			foreach (JObject o in JArray.Parse(json))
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
			Big2EncryptedFile.Write(path, FileMagic, _EncryptionKey, array.ToString(Formatting.None));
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
