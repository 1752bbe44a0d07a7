using System;
using System.Collections.Generic;
using System.IO;
using FenlaVan.Core;
using Newtonsoft.Json;

namespace FenlaVan.Windows.Manager
{
	// 클라이언트 설정 (UrlString, UserId, Passwd, IsSaveId, IsSavePasswd) : 사용자별 암호화된 JSON 파일
	// (Big2EncryptedFile 형식 "FVWC1", 내용은 JSON 객체)
	public static class Big2WinConfigManager
	{
		private const string FileMagic = "FVWC1";

		private static string _EncryptionKey = null;

		public static void Init(string encryptionKey)
		{
			_EncryptionKey = encryptionKey;
		}

		// %LOCALAPPDATA%/FenlaVan/FenlaVan.Windows.Config
		internal static string ConfigPath
		{
			get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "FenlaVan", "FenlaVan.Windows.Config"); }
		}

		// 파일이 없으면 빈 설정, 키가 틀리거나 파일이 잘못되면 예외
		public static Dictionary<string, string> Load()
		{
			if (!File.Exists(ConfigPath)) return new Dictionary<string, string>();

			return JsonConvert.DeserializeObject<Dictionary<string, string>>(Big2EncryptedFile.Read(ConfigPath, FileMagic, _EncryptionKey)) ?? new Dictionary<string, string>();
		}

		// WindowsMainConfig 가 고른 UrlString 을 App 이 읽는 이 파일에 둔다
		public static void Save(Dictionary<string, string> config)
		{
			Directory.CreateDirectory(Path.GetDirectoryName(ConfigPath));
			Big2EncryptedFile.Write(ConfigPath, FileMagic, _EncryptionKey, JsonConvert.SerializeObject(config));
		}
	}
}
