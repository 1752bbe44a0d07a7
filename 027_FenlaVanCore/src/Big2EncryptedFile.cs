using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace FenlaVan.Core
{
	// 암호화된 설정 파일 : magic + salt(16) + nonce(12) + tag(16) + AES-GCM(내용), 키는 PBKDF2(SHA256) 로 키 문자열에서 유도
	// (DB 연결 설정 FenlaVan.DBConnConfig.Info, 클라이언트 설정 FenlaVan.Windows.Config)
	public static class Big2EncryptedFile
	{
		private const int SaltSize = 16, NonceSize = 12, TagSize = 16, KeySize = 32, Iterations = 100000;

		// 키가 틀리거나 파일이 잘못되면 예외
		public static string Read(string path, string magic, string encryptionKey)
		{
			byte[] fileMagic = Encoding.ASCII.GetBytes(magic);
			byte[] data = File.ReadAllBytes(path);
			if (data.Length < fileMagic.Length + SaltSize + NonceSize + TagSize || !data.AsSpan(0, fileMagic.Length).SequenceEqual(fileMagic))
				throw new InvalidDataException("Not a " + magic + " file: " + path);

			int pos = fileMagic.Length;
			byte[] salt = data.AsSpan(pos, SaltSize).ToArray(); pos += SaltSize;
			byte[] nonce = data.AsSpan(pos, NonceSize).ToArray(); pos += NonceSize;
			byte[] tag = data.AsSpan(pos, TagSize).ToArray(); pos += TagSize;
			byte[] plain = new byte[data.Length - pos];
			using (AesGcm aes = new AesGcm(DeriveKey(encryptionKey, salt), TagSize))
				aes.Decrypt(nonce, data.AsSpan(pos), tag, plain);
			return Encoding.UTF8.GetString(plain);
		}

		public static void Write(string path, string magic, string encryptionKey, string content)
		{
			byte[] plain = Encoding.UTF8.GetBytes(content);
			byte[] salt = RandomNumberGenerator.GetBytes(SaltSize);
			byte[] nonce = RandomNumberGenerator.GetBytes(NonceSize);
			byte[] tag = new byte[TagSize];
			byte[] cipher = new byte[plain.Length];
			using (AesGcm aes = new AesGcm(DeriveKey(encryptionKey, salt), TagSize))
				aes.Encrypt(nonce, plain, cipher, tag);

			using (MemoryStream ms = new MemoryStream())
			{
				ms.Write(Encoding.ASCII.GetBytes(magic)); ms.Write(salt); ms.Write(nonce); ms.Write(tag); ms.Write(cipher);
				File.WriteAllBytes(path, ms.ToArray());
			}
		}

		private static byte[] DeriveKey(string encryptionKey, byte[] salt)
		{
			return Rfc2898DeriveBytes.Pbkdf2(encryptionKey, salt, Iterations, HashAlgorithmName.SHA256, KeySize);
		}
	}
}
