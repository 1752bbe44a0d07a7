using System;
using System.Data;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using FenlaVan.Core.Document;
using Newtonsoft.Json;

namespace FenlaVan.Core
{
	public static class Big2Utility
	{
		public const string OKCode = "00000000";
		public const string ServiceErrorCode = "Service-Error";

		public static void SetOK(Big2Document doc)
		{
			doc.Header.Result = new Big2Result(doc) { Code = OKCode };
		}

		// Big2Exception 은 그 코드로, 그 밖의 예외는 Service-Error 로 결과를 설정
		public static void SetError(Big2Document doc, Exception ex)
		{
			Big2Result result = new Big2Result(doc);
			Big2Exception big2Ex = ex as Big2Exception;
			result.Code = big2Ex != null ? big2Ex.Code : ServiceErrorCode;
			result.Arguments = big2Ex != null ? big2Ex.Arguments : null;
			result.Message = ex.Message;
			doc.Header.Result = result;
		}

		public static bool IsOK(Big2Document doc)
		{
			return doc.Header != null && doc.Header.Result != null && doc.Header.Result.Code == OKCode;
		}

		public static void MakeJsonFromDataSet(Stream outStream, DataSet ds)
		{
			StreamWriter writer = new StreamWriter(outStream, new UTF8Encoding(false));
			writer.Write(JsonConvert.SerializeObject(ds));
			writer.Flush();
		}

		// 내부 호출 검증값 : 보내는 쪽과 받는 쪽이 같은 값을 계산 (URL 에 그대로 실리므로 16진수)
		public static string GetHash(byte[] source)
		{
			return Convert.ToHexString(SHA256.HashData(source));
		}

		public static byte[] GetByteFromFile(string path)
		{
			return File.Exists(path) ? File.ReadAllBytes(path) : null;
		}

		// "거래그룹.하위거래" 또는 다른 업무의 거래 "업무ID.거래그룹.하위거래"
		public static bool ParseTryTxId(string txId, out string txGroupId, out string subTxId, out string callSubTxId, out string callJobId)
		{
			txGroupId = subTxId = callSubTxId = callJobId = null;
			if (string.IsNullOrEmpty(txId)) return false;
			string[] parts = txId.Split('.');
			foreach (string part in parts)
				if (part.Length == 0) return false;
			if (parts.Length == 2)
			{
				txGroupId = parts[0];
				subTxId = parts[1];
				return true;
			}
			if (parts.Length == 3)
			{
				callJobId = txGroupId = parts[0];
				subTxId = parts[1];
				callSubTxId = parts[2];
				return true;
			}
			return false;
		}
	}
}
