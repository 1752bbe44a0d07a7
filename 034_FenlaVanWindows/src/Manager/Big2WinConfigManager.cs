using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using Newtonsoft.Json;

namespace FenlaVan.Windows.Manager
{
	// 클라이언트 설정 (UrlString, UserId, Passwd, IsSaveId, IsSavePasswd) : 사용자별 암호화된 JSON 파일
	// 파일 형식: "FVWC1" + salt(16) + nonce(12) + tag(16) + AES-GCM(JSON 객체), 키는 PBKDF2(SHA256) 로 키 문자열에서 유도
	public static class Big2WinConfigManager
	{
		private static readonly byte[] FileMagic = Encoding.ASCII.GetBytes("FVWC1");
		private const int SaltSize = 16, NonceSize = 12, TagSize = 16, KeySize = 32, Iterations = 100000;

		private static string _EncryptionKey = null;

		public static void Init(string encryptionKey)
		{
			if (string.IsNullOrEmpty(encryptionKey)) throw new ArgumentException("encryptionKey");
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
			if (_EncryptionKey == null) throw new InvalidOperationException("Big2WinConfigManager.Init");
			if (!File.Exists(ConfigPath)) return new Dictionary<string, string>();

			byte[] data = File.ReadAllBytes(ConfigPath);
			int head = FileMagic.Length + SaltSize + NonceSize + TagSize;
			if (data.Length < head || !data.AsSpan(0, FileMagic.Length).SequenceEqual(FileMagic))
				throw new InvalidDataException("Not a client config file: " + ConfigPath);

			int pos = FileMagic.Length;
			byte[] salt = data.AsSpan(pos, SaltSize).ToArray(); pos += SaltSize;
			byte[] nonce = data.AsSpan(pos, NonceSize).ToArray(); pos += NonceSize;
			byte[] tag = data.AsSpan(pos, TagSize).ToArray(); pos += TagSize;
			byte[] plain = new byte[data.Length - pos];
			using (AesGcm aes = new AesGcm(Rfc2898DeriveBytes.Pbkdf2(_EncryptionKey, salt, Iterations, HashAlgorithmName.SHA256, KeySize), TagSize))
				aes.Decrypt(nonce, data.AsSpan(pos), tag, plain);
			return JsonConvert.DeserializeObject<Dictionary<string, string>>(Encoding.UTF8.GetString(plain)) ?? new Dictionary<string, string>();
		}
	}
}
