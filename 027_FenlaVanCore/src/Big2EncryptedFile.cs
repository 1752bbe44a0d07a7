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
			byte[] data = File.ReadAllBytes(path);
			int pos = magic.Length;
			if (data.Length < pos + SaltSize + NonceSize + TagSize || Encoding.ASCII.GetString(data, 0, pos) != magic)
				throw new InvalidDataException("Not a " + magic + " file: " + path);

			byte[] salt = Part(data, ref pos, SaltSize);
			byte[] nonce = Part(data, ref pos, NonceSize);
			byte[] tag = Part(data, ref pos, TagSize);
			byte[] cipher = Part(data, ref pos, data.Length - pos);
			byte[] plain = new byte[cipher.Length];
			using (AesGcm aes = new AesGcm(DeriveKey(encryptionKey, salt), TagSize))
				aes.Decrypt(nonce, cipher, tag, plain);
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
				foreach (byte[] part in new byte[][] { Encoding.ASCII.GetBytes(magic), salt, nonce, tag, cipher })
					ms.Write(part, 0, part.Length);
				File.WriteAllBytes(path, ms.ToArray());
			}
		}

		private static byte[] Part(byte[] data, ref int pos, int length)
		{
			byte[] part = new byte[length];
			Array.Copy(data, pos, part, 0, length);
			pos += length;
			return part;
		}

		private static byte[] DeriveKey(string encryptionKey, byte[] salt)
		{
			return Rfc2898DeriveBytes.Pbkdf2(encryptionKey, salt, Iterations, HashAlgorithmName.SHA256, KeySize);
		}
	}
}
