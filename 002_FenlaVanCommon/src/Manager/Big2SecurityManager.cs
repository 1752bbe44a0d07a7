/*
 * Wraps the cryptography used for a request/response exchange and for stored values. Data
 * encrypted with the public half of a lazily created RSA key pair is decrypted by
 * GetSymmetricAlgorithm into an AES key and IV. That cipher then carries Big2Document payloads,
 * which are gzip-compressed before encryption and decrypted before decompression. A second group
 * derives fixed AES and TripleDES data ciphers from a constant seed and pairs them with a
 * repeating XOR key; a "BIG2:" prefix on a value selects the AES cipher, and its absence selects
 * TripleDES. Password hashes and licence codes are built from the same pieces with MD5.
 */
using FenlaVan.Core;
using FenlaVan.Core.Document;
using FenlaVan.Data;
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.IO;
using System.IO.Compression;

namespace FenlaVan.Common.Manager
{
    /// <summary>보안 매니저 클래스</summary>
    static public class Big2SecurityManager
    {
        /// <summary>키 교환용 알고리즘</summary>
        static AsymmetricAlgorithm KeyExchangeAlgorithm
        {
            get
            {
                // The key pair is made on first use and kept in a static field for the life of the
                // process. The public key handed out by the two export methods and the private key
                // used by GetSymmetricAlgorithm therefore match only within one process. After a
                // restart a new pair is created, and earlier ciphertexts no longer decrypt.
                if (_KeyExchangeAlgorithm == null)
                {
                    _KeyExchangeAlgorithm = RSA.Create();
                }
                return _KeyExchangeAlgorithm;
            }
        }
        static AsymmetricAlgorithm _KeyExchangeAlgorithm = null;

        /// <summary>키 교환용 Public Key를 제공합니다.</summary>
        static public void GetKeyExchangeAlgorithm(Stream outStream)
        {
            // ExportParameters(false) exports only the public Modulus and Exponent, so P, Q, DP,
            // DQ, InverseQ and D come back null.
            var param = ((RSA)KeyExchangeAlgorithm).ExportParameters(false);

            // Null format arguments become empty text, so the private elements are written as
            // empty tags. The XML is encoded as UTF-16 (Encoding.Unicode), and a reader must
            // decode it the same way.
            var buff = System.Text.Encoding.Unicode.GetBytes(string.Format("<RSAKeyValue><Modulus>{0}</Modulus><Exponent>{1}</Exponent><P>{2}</P><Q>{3}</Q><DP>{4}</DP><DQ>{5}</DQ><InverseQ>{6}</InverseQ><D>{7}</D></RSAKeyValue>",
                param.Modulus == null ? null : Convert.ToBase64String(param.Modulus),
				param.Exponent == null ? null : Convert.ToBase64String(param.Exponent),
				param.P == null ? null : Convert.ToBase64String(param.P),
				param.Q == null ? null : Convert.ToBase64String(param.Q),
				param.DP == null ? null : Convert.ToBase64String(param.DP),
				param.DQ == null ? null : Convert.ToBase64String(param.DQ),
				param.InverseQ == null ? null : Convert.ToBase64String(param.InverseQ),
				param.D == null ? null : Convert.ToBase64String(param.D)));

            // Only the bytes are written; outStream is neither flushed nor closed here.
            outStream.Write(buff, 0, buff.Length);
        }

        /// <summary>키 교환용 Public Key를 제공합니다.</summary>
        static public void GetKeyExchangeAlgorithmXml(Stream outStream)
        {
            var key = ((RSA)KeyExchangeAlgorithm).ExportParameters(false);
            // ToXmlString(false) produces the standard public-only RSAKeyValue document, also
            // encoded as UTF-16.
            var buff = System.Text.Encoding.Unicode.GetBytes(((RSA)KeyExchangeAlgorithm).ToXmlString(false));

            outStream.Write(buff, 0, buff.Length);
        }

        /// <summary>분석된 키 정보에서 대칭 키를 구합니다.</summary>
        /// <param name="inStream">inStream.</param>
        static public SymmetricAlgorithm GetSymmetricAlgorithm(Stream inStream)
        {
            using (var inMem = new System.IO.MemoryStream())
            {
                // The RSA decrypt needs the whole ciphertext at once, so inStream is read from its
                // current position to the end in 1000-byte chunks.
                var buffer = new byte[1000];

                while (true)
                {
                    var readBytes = inStream.Read(buffer, 0, buffer.Length);

                    // A Read result of 0 marks the end of the stream and ends the loop.
                    if (readBytes <= 0)
                        break;

                    inMem.Write(buffer, 0, readBytes);
                }

                return GetSymmetricAlgorithm(inMem.ToArray());
            }
        }

        /// <summary>분석된 키 정보에서 대칭 키를 구합니다.</summary>
        /// <param name="encryptedData">분석된 KeyData.</param>
        static public SymmetricAlgorithm GetSymmetricAlgorithm(byte[] encryptedData)
        {
            // Decrypts with the private key and PKCS#1 v1.5 padding. The ciphertext must have been
            // produced with the public key exported by this same process.
            var buffer = ((RSA)KeyExchangeAlgorithm).Decrypt(encryptedData, RSAEncryptionPadding.Pkcs1);
            // The plaintext is UTF-8 text of the form base64Key^|^base64IV. Empty pieces are
            // dropped, so a leading, trailing or doubled separator still yields two entries.
            var keyinfos = Encoding.UTF8.GetString(buffer).Split(new string[] { "^|^" }, StringSplitOptions.RemoveEmptyEntries);

            // Any count other than exactly two pieces, for example a missing separator or a third
            // part, fails with Big2Exception "Sys-KeyHandshake".
            if (keyinfos.Length != 2)
                throw new Big2Exception("Sys-KeyHandshake");

            // Convert.FromBase64String throws FormatException if either piece is not valid base64.
            var key = Convert.FromBase64String(keyinfos[0]);
            var iv = Convert.FromBase64String(keyinfos[1]);

            var symAlg = Aes.Create();

            // The AES Key setter accepts only 16, 24 or 32 bytes, and the IV setter only 16 bytes;
            // other lengths throw CryptographicException.
            symAlg.Key = key;
            symAlg.IV = iv;

            return symAlg;
        }

        /// <summary>키와 IV를 파라미터로 받아서 SymmetricAlgorithm 객체를 구합니다.</summary>
        /// <param name="key">key.</param>
        /// <param name="iv">iv.</param>
        static public SymmetricAlgorithm GetSymmetricAlgorithm(byte[] key, byte[] iv)
        {
            // Follows the same size rules as the decrypted-handshake overload, but takes key and
            // IV directly from the caller.
            var symAlg = Aes.Create();

            symAlg.Key = key;
            symAlg.IV = iv;

            return symAlg;
        }

        /// <summary>암호화 합니다.</summary>
        static public void Encode(Stream inStream, Stream outStream, SymmetricAlgorithm symAlg)
        {
            // Data is compressed first and encrypted second, the order that Decode and
            // GetRequestDocument undo. Disposing the GZipStream flushes the gzip trailer into the
            // CryptoStream, and disposing the CryptoStream then writes the final padded block.
            // Without both disposals the output would be truncated. Disposal also closes
            // outStream.
            using (CryptoStream encStream = new CryptoStream(outStream, symAlg.CreateEncryptor(), CryptoStreamMode.Write))
            {
                using (GZipStream compStream = new GZipStream(encStream, CompressionMode.Compress))
                {
                    var buffer = new byte[1000];

                    while (true)
                    {
                        // inStream is consumed from its current position until Read returns 0.
                        var readBytes = inStream.Read(buffer, 0, buffer.Length);

                        if (readBytes <= 0)
                            break;

                        compStream.Write(buffer, 0, readBytes);
                    }
                }
            }
        }

        /// <summary>복화 합니다.</summary>
        static public void Decode(Stream inStream, Stream outStream, SymmetricAlgorithm symAlg)
        {
            // Reverses Encode: bytes are decrypted as they are pulled and then decompressed, so
            // symAlg must carry the key and IV used to encode. Disposing the wrappers also closes
            // inStream.
            using (CryptoStream encStream = new CryptoStream(inStream, symAlg.CreateDecryptor(), CryptoStreamMode.Read))
            {
                using (GZipStream compStream = new GZipStream(encStream, CompressionMode.Decompress))
                {
                    var buffer = new byte[1000];

                    while (true)
                    {
                        // Each read from compStream drives both the decryption and the
                        // decompression underneath it.
                        var readBytes = compStream.Read(buffer, 0, buffer.Length);

                        if (readBytes <= 0)
                            break;

                        outStream.Write(buffer, 0, readBytes);
                    }
                }
            }
        }

        /// <summary>Stream을 압축합니다.</summary>
        static public void Compress(Stream inStream, Stream outStream)
        {
            // Plain gzip with no encryption. Disposing compStream writes the gzip trailer and
            // closes outStream.
            using (GZipStream compStream = new GZipStream(outStream, CompressionMode.Compress))
            {
                var buffer = new byte[1000];

                while (true)
                {
                    var readBytes = inStream.Read(buffer, 0, buffer.Length);

                    if (readBytes <= 0)
                        break;

                    compStream.Write(buffer, 0, readBytes);
                }
            }
        }

        /// <summary>Stream을 압축을 해제합니다.</summary>
        static public void Decompress(Stream inStream, Stream outStream)
        {
            // Inverse of Compress; inStream is closed when compStream is disposed.
            using (GZipStream compStream = new GZipStream(inStream, CompressionMode.Decompress))
            {
                var buffer = new byte[1000];

                while (true)
                {
                    var readBytes = compStream.Read(buffer, 0, buffer.Length);

                    if (readBytes <= 0)
                        break;

                    outStream.Write(buffer, 0, readBytes);
                }
            }
        }

        /// <summary>
        /// 조회 요청에 해당하는 입력 Document를 만듭니다.
        /// </summary>
        /// <param name="inStream">inStream.</param>
        /// <param name="symAlg">symAlg.</param>
        static public Big2Document GetRequestDocument(Stream inStream, SymmetricAlgorithm symAlg)
        {
            Big2Document doc = new Big2Document();

            // Uses the same layering as Decode: the request is decrypted, then decompressed, and
            // Big2Document.Load reads straight from the decompressed stream.
            using (CryptoStream cstream = new CryptoStream(inStream, symAlg.CreateDecryptor(), CryptoStreamMode.Read))
            {
                using (GZipStream encStream = new GZipStream(cstream, CompressionMode.Decompress))
                {
                    doc.Load(encStream);
                }
            }

            return doc;
        }

        /// <summary>
        /// ResponseDocument를 설정합니다.
        /// </summary>
        static public void SetResponseDocument(Stream outStream, SymmetricAlgorithm symAlg, Big2Document orgDoc)
        {
            // Mirror of GetRequestDocument: Save writes into gzip, which feeds the encryptor. The
            // same key and IV read it back through Decode-style layering.
            using (CryptoStream encStream = new CryptoStream(outStream, symAlg.CreateEncryptor(), CryptoStreamMode.Write))
            {
                using (GZipStream compStream = new GZipStream(encStream, CompressionMode.Compress))
                {
                    // Save must finish inside the using blocks, because their disposal writes the
                    // gzip trailer and the final cipher block.
                    orgDoc.Save(compStream);
                }
            }
        }

        /// <summary>세션키용 비밀번호를 생성합니다.</summary>
        /// <param name="password">password.</param>
        public static string EncryptPasswordForOld(string encTypeCd, string coId, string userID, string password)
        {
            // encTypeCd selects the hashing scheme, and each prefixed scheme returns a result that
            // starts with that same prefix.
            if (encTypeCd == "BIG2:")
            {
                return EncryptPassword(coId, userID, password);
            }
            else if (encTypeCd == "BIG1:")
            {
                return EncryptPasswordForOld(coId, userID, password);
            }
            else if (encTypeCd == "BIG3:")
            {
                // "BIG3:" maps to the variant that runs through the TripleDES data cipher.
                return EncryptPasswordForOldBig2(coId, userID, password);
            }
            else
            {
                // Any other code, including null, hashes the output of SymmetricEncrypt(password,
                // key); that output already starts with "BIG2:", but the returned hash has no
                // prefix.
                string str = Big2SecurityManager.SymmetricEncrypt(password, coId + "PASSWORD_KEY_SALT_PLACEHOLDER" + userID);

                var hashEngine = MD5.Create();
                // MD5 yields 16 bytes, so the base64 result is 24 characters.
                return Convert.ToBase64String(hashEngine.ComputeHash(Encoding.Default.GetBytes(str)));
            }
        }

        /// <summary>세션키용 비밀번호를 생성합니다.</summary>
        /// <param name="password">password.</param>
        public static string EncryptPassword(string coId, string userID, string password)
        {
            string key = coId + "PASSWORD_KEY_SALT_PLACEHOLDER" + userID;
            // The longer of the two strings is the data and the shorter is the XOR key. For
            // example, a 6-character password against a 20-character key encrypts the key text
            // using the password as the XOR key; when lengths are equal, the key text is the data.
            // An empty password therefore gives an empty XOR key, and the modulo in
            // SymmetricEncrypt throws DivideByZeroException.
            string str = password.Length > key.Length ? Big2SecurityManager.SymmetricEncrypt(password, key) : Big2SecurityManager.SymmetricEncrypt(key, password);

            var hashEngine = MD5.Create();
            // str already begins with "BIG2:" from SymmetricEncrypt(string, string). The hash salt
            // is appended, the Encoding.Default bytes are hashed with MD5, and the result is
            // "BIG2:" plus 24 base64 characters.
            return "BIG2:" + Convert.ToBase64String(hashEngine.ComputeHash(Encoding.Default.GetBytes(str + "PASSWORD_HASH_SALT_PLACEHOLDER")));
        }

        /// <summary>세션키용 비밀번호를 생성합니다.</summary>
        /// <param name="password">password.</param>
        public static string EncryptPasswordForOldBig2(string coId, string userID, string password)
        {
            string key = coId + "PASSWORD_KEY_SALT_PLACEHOLDER" + userID;
            // Uses the same length rule as EncryptPassword, but through the TripleDES cipher,
            // whose string output carries no prefix.
            string str = password.Length > key.Length ? Big2SecurityManager.SymmetricEncryptForOld(password, key) : Big2SecurityManager.SymmetricEncryptForOld(key, password);

            var hashEngine = MD5.Create();
            // Salting and hashing match EncryptPassword; only the cipher and the "BIG3:" marker
            // differ.
            return "BIG3:" + Convert.ToBase64String(hashEngine.ComputeHash(Encoding.Default.GetBytes(str + "PASSWORD_HASH_SALT_PLACEHOLDER")));
        }

        /// <summary>세션키용 비밀번호를 생성합니다.</summary>
        /// <param name="password">password.</param>
        public static string EncryptPasswordForOld(string coId, string userID, string password)
        {
            // In the "BIG1:" form the password is always the data and the key string is always the
            // XOR key, and no hash salt is appended.
            string str = Big2SecurityManager.SymmetricEncryptForOld(password, coId + "PASSWORD_KEY_SALT_PLACEHOLDER" + userID);

            var hashEngine = MD5.Create();
            return "BIG1:" + Convert.ToBase64String(hashEngine.ComputeHash(Encoding.Default.GetBytes(str)));
        }

        #region [ 데이타 암 / 복 호 화 알고리즘 ]

        /// <summary>
        /// Cache for the AES data cipher, filled by MakeSymmetricAlgorithm on first access through
        /// DataEncAlgorithm.
        /// </summary>
        static private SymmetricAlgorithm _DataEncAlgorithm = null;

        /// <summary>
        /// 데이타 암/복 호화를 위한 사이퍼
        /// </summary>
        static private SymmetricAlgorithm DataEncAlgorithm
        {
            get
            {
                if (_DataEncAlgorithm == null)
                {
                    MakeSymmetricAlgorithm();
                }
                return _DataEncAlgorithm;
            }
        }

        /// <summary>
        /// Builds the fixed AES data cipher. The same seed and tables always yield the same key and
        /// IV, so values encrypted in one process decrypt in another. Calling it again replaces the
        /// cached instance with an equivalent one.
        /// </summary>
        static public void MakeSymmetricAlgorithm()
        {
            var str = "DATA_KEY_SEED_PLACEHOLDER";

            var symAlg = Aes.Create();

            // GenerateKey is used only to obtain arrays of the right length (a 32-byte key by
            // default and a 16-byte IV); every byte is overwritten below.
            symAlg.GenerateKey();

            byte[] Key = symAlg.Key;
            byte[] IV = symAlg.IV;

            uint[] tableKey = new uint[] { 0x0f, 0x03, 0x08, 0x0a, 0x01, 0x06, 0x0b, 0x0c, 0x04, 0x00, 0x0d, 0x0e, 0x02, 0x07, 0x05, 0x09 };
            uint[] tableIV = new uint[] { 0x06, 0x0c, 0x04, 0x0f, 0x01, 0x0e, 0x02, 0x07, 0x05, 0x09, 0x0d, 0x08, 0x0, 0x03, 0x0b, 0x0a };

            // Encoding.Default is the ANSI code page on .NET Framework and UTF-8 on .NET Core,
            // which affects the result only if the seed contains non-ASCII characters.
            var bytes = Encoding.Default.GetBytes(str);

            // Where the seed reaches, the seed byte mod 16 picks the table entry; past the end of
            // the seed, the position mod 16 picks it. For example, with a 10-byte seed, Key[12]
            // takes tableKey[12] and Key[20] takes tableKey[4].
            for (int i = 0; i < Key.Length; i++)
            {
                if (bytes.Length > i)
                {
                    Key[i] = Convert.ToByte(tableKey[bytes[i] % 16]);
                }
                else
                {
                    Key[i] = Convert.ToByte(tableKey[i % 16]);
                }
            }
            // The Key getter returns a copy, so the edited array takes effect only when it is
            // assigned back. The same applies to IV below.
            symAlg.Key = Key;

            // The IV uses the same rule with its own table.
            for (int i = 0; i < IV.Length; i++)
            {
                if (bytes.Length > i)
                {
                    IV[i] = Convert.ToByte(tableIV[bytes[i] % 16]);
                }
                else
                {
                    IV[i] = Convert.ToByte(tableIV[i % 16]);
                }
            }

            symAlg.IV = IV;

            _DataEncAlgorithm = symAlg;
        }

        /// <summary>
        /// Cache for the TripleDES data cipher used by the ForOld methods and by unprefixed values.
        /// </summary>
        static private SymmetricAlgorithm _DataEncAlgorithmForOld = null;

        /// <summary>
        /// 데이타 암/복 호화를 위한 사이퍼
        /// </summary>
        static private SymmetricAlgorithm DataEncAlgorithmForOld
        {
            get
            {
                if (_DataEncAlgorithmForOld == null)
                {
                    MakeSymmetricAlgorithmForOld();
                }
                return _DataEncAlgorithmForOld;
            }
        }

        /// <summary>
        /// TripleDES counterpart of MakeSymmetricAlgorithm, using the same seed, tables and
        /// derivation rule.
        /// </summary>
        static public void MakeSymmetricAlgorithmForOld()
        {
            var str = "DATA_KEY_SEED_PLACEHOLDER";

            var symAlg = new TripleDESCryptoServiceProvider();

            // TripleDES defaults to a 24-byte key and an 8-byte IV, so only the first 24 and 8
            // positions of the rule are used.
            symAlg.GenerateKey();

            byte[] Key = symAlg.Key;
            byte[] IV = symAlg.IV;

            uint[] tableKey = new uint[] { 0x0f, 0x03, 0x08, 0x0a, 0x01, 0x06, 0x0b, 0x0c, 0x04, 0x00, 0x0d, 0x0e, 0x02, 0x07, 0x05, 0x09 };
            uint[] tableIV = new uint[] { 0x06, 0x0c, 0x04, 0x0f, 0x01, 0x0e, 0x02, 0x07, 0x05, 0x09, 0x0d, 0x08, 0x0, 0x03, 0x0b, 0x0a };

            var bytes = Encoding.Default.GetBytes(str);

            for (int i = 0; i < Key.Length; i++)
            {
                if (bytes.Length > i)
                {
                    Key[i] = Convert.ToByte(tableKey[bytes[i] % 16]);
                }
                else
                {
                    Key[i] = Convert.ToByte(tableKey[i % 16]);
                }
            }
            symAlg.Key = Key;

            for (int i = 0; i < IV.Length; i++)
            {
                if (bytes.Length > i)
                {
                    IV[i] = Convert.ToByte(tableIV[bytes[i] % 16]);
                }
                else
                {
                    IV[i] = Convert.ToByte(tableIV[i % 16]);
                }
            }

            symAlg.IV = IV;

            _DataEncAlgorithmForOld = symAlg;
        }

        /// <summary>파라미터로 받아서 데이타를 복호화 합니다.</summary>
        /// <param name="value">value.</param>
        /// <param name="coId">coId.</param>
        /// <param name="jobId">jobId.</param>
        /// <param name="keyWeight">keyWeight.</param>
        static public string SymmetricDecrypt(string value, string coId, string jobId, string keyWeight)
        {
            // "BIG2:" is 5 characters and is stripped before base64 decoding. Prefixed values go
            // through the AES cipher and anything else through TripleDES; both branches read the
            // result as UTF-8, matching SymmetricEncrypt(string, coId, jobId, keyWeight).
            if (value.StartsWith("BIG2:"))
            {
                var validBytes = Convert.FromBase64String(value.Substring(5));

                var bBytes = SymmetricDecrypt(validBytes, coId, jobId, keyWeight);

                return Encoding.UTF8.GetString(bBytes);
            }
            else
            {
                var validBytes = Convert.FromBase64String(value);

                var bBytes = SymmetricDecryptForOld(validBytes, coId, jobId, keyWeight);

                return Encoding.UTF8.GetString(bBytes);
            }
        }

        /// <summary>파라미터로 받아서 데이타를 복호화 합니다.</summary>
        /// <param name="encData">encData.</param>
        /// <param name="coId">coId.</param>
        /// <param name="jobId">jobId.</param>
        /// <param name="keyWeight">keyWeight.</param>
        static public byte[] SymmetricDecrypt(byte[] encData, string coId, string jobId, string keyWeight)
        {
            // The XOR key is the Encoding.Default bytes of coId + _SymmetricKeyWeight + jobId +
            // keyWeight, so the same four strings used to encrypt must be supplied here.
            var AA = SymmetricDecrypt(encData, Encoding.Default.GetBytes(coId + _SymmetricKeyWeight + jobId + keyWeight));

            return AA;
        }

        /// <summary>파라미터로 받아서 데이타를 복호화 합니다.</summary>
        /// <param name="encData">encData.</param>
        /// <param name="coId">coId.</param>
        /// <param name="jobId">jobId.</param>
        /// <param name="keyWeight">keyWeight.</param>
        static public byte[] SymmetricDecryptForOld(byte[] encData, string coId, string jobId, string keyWeight)
        {
            var AA = SymmetricDecryptForOld(encData, Encoding.Default.GetBytes(coId + _SymmetricKeyWeight + jobId + keyWeight));

            return AA;
        }

        /// <summary>암호화된 데이타와 키를 파라미터로 받아서 데이타를 복호화 합니다.</summary>
        static public string SymmetricDecrypt(string encData, string key)
        {
            // Unlike the four-argument overload, this one decodes the result with
            // Encoding.Default, matching SymmetricEncrypt(string, string). The unprefixed branch
            // matches SymmetricEncryptForOld(string, string), whose output has no prefix.
            if (encData.StartsWith("BIG2:"))
            {
                var BB = Encoding.Default.GetString(SymmetricDecrypt(Convert.FromBase64String(encData.Substring(5)), Encoding.Default.GetBytes(key)));
                return BB;
            }
            else
            {
                var BB = Encoding.Default.GetString(SymmetricDecryptForOld(Convert.FromBase64String(encData), Encoding.Default.GetBytes(key)));
                return BB;
            }
        }

        /// <summary>암호화된 데이타와 키를 파라미터로 받아서 데이타를 복호화 합니다.</summary>
        static public byte[] SymmetricDecrypt(byte[] encData, byte[] key)
        {
            using (MemoryStream mem = new MemoryStream())
            {
                using (MemoryStream memInStream = new MemoryStream(encData))
                {
                    // Everything is decrypted into mem first, and the XOR is applied afterwards.
                    // This reverses SymmetricEncrypt, which XORs before encrypting.
                    using (var encStream = new CryptoStream(memInStream, DataEncAlgorithm.CreateDecryptor(), CryptoStreamMode.Read))
                    {
                        var buffer = new byte[1000];

                        while (true)
                        {
                            var readBytes = encStream.Read(buffer, 0, buffer.Length);

                            if (readBytes <= 0)
                                break;

                            mem.Write(buffer, 0, readBytes);
                        }
                    }
                }

                var returnBuff = mem.ToArray();

                for (int i = 0; i < returnBuff.Length; i++)
                {
                    // The XOR key repeats: with a 3-byte key, byte 0 uses key[0], byte 4 uses
                    // key[1] and byte 5 uses key[2]. XOR is its own inverse, so this loop removes
                    // the mask added on encryption. An empty key with non-empty data throws
                    // DivideByZeroException.
                    int itmp = i % key.Length;
                    returnBuff[i] = (byte)(returnBuff[i] ^ key[itmp]);
                }

                return returnBuff;
            }
        }

        /// <summary>암호화된 데이타와 키를 파라미터로 받아서 데이타를 복호화 합니다.</summary>
        static public byte[] SymmetricDecryptForOld(byte[] encData, byte[] key)
        {
            using (MemoryStream mem = new MemoryStream())
            {
                using (MemoryStream memInStream = new MemoryStream(encData))
                {
                    // Identical to the AES version except that the TripleDES data cipher decrypts.
                    using (var encStream = new CryptoStream(memInStream, DataEncAlgorithmForOld.CreateDecryptor(), CryptoStreamMode.Read))
                    {
                        var buffer = new byte[1000];

                        while (true)
                        {
                            var readBytes = encStream.Read(buffer, 0, buffer.Length);

                            if (readBytes <= 0)
                                break;

                            mem.Write(buffer, 0, readBytes);
                        }
                    }
                }

                var returnBuff = mem.ToArray();

                for (int i = 0; i < returnBuff.Length; i++)
                {
                    int itmp = i % key.Length;
                    returnBuff[i] = (byte)(returnBuff[i] ^ key[itmp]);
                }

                return returnBuff;
            }
        }
        
        /// <summary>파라미터로 받아서 데이타를 암호화 합니다.</summary>
        /// <param name="value">value.</param>
        /// <param name="coId">coId.</param>
        /// <param name="jobId">jobId.</param>
        /// <param name="keyWeight">keyWeight.</param>
        static public string SymmetricEncrypt(string value, string coId, string jobId, string keyWeight)
        {
            // The text is encoded as UTF-8 and must be read back with the four-argument
            // SymmetricDecrypt.
            var buff = Encoding.UTF8.GetBytes(value);
            var b = SymmetricEncrypt(buff, coId, jobId, keyWeight);

            // For example, 5 bytes of text pad to one 16-byte AES block, which base64 turns into
            // 24 characters after the "BIG2:" prefix.
            return "BIG2:" + Convert.ToBase64String(b);
        }

        /// <summary>파라미터로 받아서 데이타를 암호화 합니다.</summary>
        /// <param name="buff">buff.</param>
        /// <param name="coId">coId.</param>
        /// <param name="jobId">jobId.</param>
        /// <param name="keyWeight">keyWeight.</param>
        static private byte[] SymmetricEncrypt(byte[] buff, string coId, string jobId, string keyWeight)
        {
            var AA = SymmetricEncrypt(buff, Encoding.Default.GetBytes(coId + _SymmetricKeyWeight + jobId + keyWeight));

            return AA;
        }

        /// <summary>데이타와 키를 파라미터로 받아서 데이타를 암호화 합니다.</summary>
        static public string SymmetricEncrypt(string encData, string key)
        {
            // Encoding.Default is used for both data and key; this pairs with
            // SymmetricDecrypt(string, string).
            var BB = Convert.ToBase64String(SymmetricEncrypt(Encoding.Default.GetBytes(encData), Encoding.Default.GetBytes(key)));

            return "BIG2:" + BB;
        }

        /// <summary>데이타와 키를 파라미터로 받아서 데이타를 암호화 합니다.</summary>
        static public byte[] SymmetricEncrypt(byte[] buff, byte[] key)
        {
            // The mask is applied in place, so the caller's array is changed; the callers in this
            // class pass arrays freshly created by GetBytes.
            for (int i = 0; i < buff.Length; i++)
            {
                int itmp = i % key.Length;
                buff[i] = (byte)(buff[i] ^ key[itmp]);
            }

            using (MemoryStream mem = new MemoryStream())
            {
                // Disposing the CryptoStream writes the final padded block before mem.ToArray
                // reads it. The output length is a multiple of 16: for example, 16 input bytes
                // produce 32.
                using (var encStream = new CryptoStream(mem, DataEncAlgorithm.CreateEncryptor(), CryptoStreamMode.Write))
                {
                    encStream.Write(buff, 0, buff.Length);
                }

                return mem.ToArray();
            }
        }

        /// <summary>데이타와 키를 파라미터로 받아서 데이타를 암호화 합니다.</summary>
        static public string SymmetricEncryptForOld(string buff, string key)
        {
            // The output has no prefix, which is how SymmetricDecrypt(string, string) recognises
            // this format.
            return Convert.ToBase64String(SymmetricEncryptForOld(Encoding.Default.GetBytes(buff), Encoding.Default.GetBytes(key)));
        }

        /// <summary>데이타와 키를 파라미터로 받아서 데이타를 암호화 합니다.</summary>
        static public byte[] SymmetricEncryptForOld(byte[] buff, string key)
        {
            return SymmetricEncryptForOld(buff, Encoding.Default.GetBytes(key));
        }

        /// <summary>데이타와 키를 파라미터로 받아서 데이타를 암호화 합니다.</summary>
        static public byte[] SymmetricEncryptForOld(byte[] buff, byte[] key)
        {
            // This overload also masks the caller's array in place.
            for (int i = 0; i < buff.Length; i++)
            {
                int itmp = i % key.Length;
                buff[i] = (byte)(buff[i] ^ key[itmp]);
            }

            using (MemoryStream mem = new MemoryStream())
            {
                // TripleDES blocks are 8 bytes, so the output length is a multiple of 8.
                using (var encStream = new CryptoStream(mem, DataEncAlgorithmForOld.CreateEncryptor(), CryptoStreamMode.Write))
                {
                    encStream.Write(buff, 0, buff.Length);
                }
                return mem.ToArray();
            }
        }
        #endregion



        #region [ Big2+ 라이센스 관리 ]

        /// <summary>
        /// Forms part of every data XOR key built from coId, jobId and keyWeight; changing it makes
        /// existing encrypted values unreadable.
        /// </summary>
        static string _SymmetricKeyWeight = "SYMMETRIC_KEY_WEIGHT_PLACEHOLDER";

        /// <summary>
        /// Recomputes the licence code for keyData and compares it with licenceKey. MakeLicence
        /// runs identical steps, so CheckLicence(d, MakeLicence(encKey)) is true when d is the text
        /// that encKey decrypts to.
        /// </summary>
        static public bool CheckLicence(string keyData, string licenceKey)
        {
            var orgKey = Encoding.UTF8.GetBytes("LICENCE_ORG_KEY_PLACEHOLDER");
            var realKey = Encoding.UTF8.GetBytes("Ver.2" + keyData + "LICENCE_KEY_SALT_PLACEHOLDER");

            uint[] tableXor = new uint[] { 0x0B, 0x0A, 0x06, 0x0C, 0x0E, 0x02, 0x07, 0x08, 0x00, 0x0F, 0x01, 0x05, 0x04, 0x0D, 0x09, 0x03 };

            // Masks each byte of the salted input. Within orgKey's length, the mask is tableXor
            // indexed by orgKey[i] mod 16; beyond it, the mask is tableXor[i mod 16].
            for (int i = 0; i < realKey.Length; i++)
            {
                if (orgKey.Length > i)
                {
                    var tko = tableXor[orgKey[i] % 16];
                    realKey[i] = (byte)(realKey[i] ^ Convert.ToByte(tko));
                }
                else
                {
                    realKey[i] = (byte)(realKey[i] ^ Convert.ToByte(tableXor[i % 16]));
                }
            }

            var str = "LICENCE_KEY_SEED_PLACEHOLDER";

            // A separate AES cipher with its own seed and tables, built by the same rule as
            // MakeSymmetricAlgorithm but not cached.
            var symAlg = Aes.Create();

            symAlg.GenerateKey();

            byte[] Key = symAlg.Key;
            byte[] IV = symAlg.IV;

            var ss = Encoding.Default.GetBytes(str);

            uint[] tableKey = new uint[] { 0x08, 0x00, 0x01, 0x05, 0x09, 0x0a, 0x06, 0x0b, 0x0c, 0x04, 0x0f, 0x0d, 0x0e, 0x02, 0x07, 0x03 };
            uint[] tableIV = new uint[] { 0x0b, 0x0c, 0x04, 0x0f, 0x01, 0x05, 0x09, 0x0d, 0x0e, 0x02, 0x07, 0x08, 0x00, 0x0a, 0x06, 0x03 };

            for (int i = 0; i < Key.Length; i++)
            {
                if (ss.Length > i)
                {
                    Key[i] = Convert.ToByte(tableKey[ss[i] % 16]);
                }
                else
                {
                    Key[i] = Convert.ToByte(tableKey[i % 16]);
                }
            }
            symAlg.Key = Key;

            for (int i = 0; i < IV.Length; i++)
            {
                if (ss.Length > i)
                {
                    IV[i] = Convert.ToByte(tableIV[ss[i] % 16]);
                }
                else
                {
                    IV[i] = Convert.ToByte(tableIV[i % 16]);
                }
            }

            symAlg.IV = IV;

            using (MemoryStream mem = new MemoryStream())
            {
                // Key and IV are passed explicitly, so the encryptor uses the derived values.
                using (var encStream = new CryptoStream(mem, symAlg.CreateEncryptor(Key, IV), CryptoStreamMode.Write))
                {
                    var buff = realKey;

                    encStream.Write(buff, 0, buff.Length);
                }
                realKey = mem.ToArray();
            }

            var hashEngine = MD5.Create();
            // MD5 of the encrypted bytes gives 16 bytes.
            var result = hashEngine.ComputeHash(realKey);

            var sBuilder = new StringBuilder();
            int nn = 0;

            // Loop through each byte of the hashed data 
            // and format each one as a hexadecimal string.
            foreach (byte b in result)
            {
                // A dash goes before every even-indexed byte except the first, so the 16 bytes
                // form 8 groups of 4 hex digits, 39 characters in all.
                if (nn != 0 && (0 == (nn % 2))) sBuilder.Append("-");
                sBuilder.AppendFormat("{0:X2}", b);
                nn++;
            }

            var xx = sBuilder.ToString();

            // The comparison is ordinal and case-sensitive; the code emits uppercase hex, so a
            // lowercase licenceKey fails.
            if (licenceKey != xx)
                return false;
            else
                return true;
        }

        static public string MakeLicence(string encKey)
        {
            // encKey is decrypted with company "CO", job "Sys" and a fixed weight. As in the
            // four-argument SymmetricDecrypt, a "BIG2:" prefix selects AES and anything else
            // selects TripleDES.
            var d = SymmetricDecrypt(encKey, "CO", "Sys", "LICENCE_KEY_WEIGHT_PLACEHOLDER");

            var orgKey = Encoding.UTF8.GetBytes("LICENCE_ORG_KEY_PLACEHOLDER");
            // From here on the steps match CheckLicence exactly, so its output is the value that
            // CheckLicence accepts for d.
            var realKey = Encoding.UTF8.GetBytes("Ver.2" + d + "LICENCE_KEY_SALT_PLACEHOLDER");

            uint[] tableXor = new uint[] { 0x0B, 0x0A, 0x06, 0x0C, 0x0E, 0x02, 0x07, 0x08, 0x00, 0x0F, 0x01, 0x05, 0x04, 0x0D, 0x09, 0x03 };

            for (int i = 0; i < realKey.Length; i++)
            {
                if (orgKey.Length > i)
                {
                    var tko = tableXor[orgKey[i] % 16];
                    realKey[i] = (byte)(realKey[i] ^ Convert.ToByte(tko));
                }
                else
                {
                    realKey[i] = (byte)(realKey[i] ^ Convert.ToByte(tableXor[i % 16]));
                }
            }

            var str = "LICENCE_KEY_SEED_PLACEHOLDER";

            var symAlg = Aes.Create();

            symAlg.GenerateKey();

            byte[] Key = symAlg.Key;
            byte[] IV = symAlg.IV;

            var ss = Encoding.Default.GetBytes(str);

            uint[] tableKey = new uint[] { 0x08, 0x00, 0x01, 0x05, 0x09, 0x0a, 0x06, 0x0b, 0x0c, 0x04, 0x0f, 0x0d, 0x0e, 0x02, 0x07, 0x03 };
            uint[] tableIV = new uint[] { 0x0b, 0x0c, 0x04, 0x0f, 0x01, 0x05, 0x09, 0x0d, 0x0e, 0x02, 0x07, 0x08, 0x00, 0x0a, 0x06, 0x03 };

            for (int i = 0; i < Key.Length; i++)
            {
                if (ss.Length > i)
                {
                    Key[i] = Convert.ToByte(tableKey[ss[i] % 16]);
                }
                else
                {
                    Key[i] = Convert.ToByte(tableKey[i % 16]);
                }
            }
            symAlg.Key = Key;

            for (int i = 0; i < IV.Length; i++)
            {
                if (ss.Length > i)
                {
                    IV[i] = Convert.ToByte(tableIV[ss[i] % 16]);
                }
                else
                {
                    IV[i] = Convert.ToByte(tableIV[i % 16]);
                }
            }

            symAlg.IV = IV;

            using (MemoryStream mem = new MemoryStream())
            {
                using (var encStream = new CryptoStream(mem, symAlg.CreateEncryptor(Key, IV), CryptoStreamMode.Write))
                {
                    var buff = realKey;

                    encStream.Write(buff, 0, buff.Length);
                }
                realKey = mem.ToArray();
            }

            var hashEngine = MD5.Create();
            var result = hashEngine.ComputeHash(realKey);

            var sBuilder = new StringBuilder();
            int nn = 0;

            // Loop through each byte of the hashed data 
            // and format each one as a hexadecimal string.
            foreach (byte b in result)
            {
                if (nn != 0 && (0 == (nn % 2))) sBuilder.Append("-");
                sBuilder.AppendFormat("{0:X2}", b);
                nn++;
            }

            var xx = sBuilder.ToString();

            // Returns the 39-character formatted hash; calling ToString on a string returns the
            // same string.
            return xx.ToString();
        }

        #endregion
    }
}
