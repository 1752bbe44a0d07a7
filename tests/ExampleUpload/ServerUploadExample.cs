using System.IO;
using System.Security.Cryptography;
using FenlaVan.Common;
using FenlaVan.Common.Manager;
using FenlaVan.Core;

namespace FenlaVan.Component.Server.Upload.Example
{
	// Example upload style "Example": /FenlaVan/Upload?UploadStyle=Example&KeyValue=FileGroupId=..;FilePath=..
	// The body is the file as Big2SecurityManager.Encode writes it with the session key (AES over GZip). It lands in the
	// company's upload temp store (UploadTempDir / Big2OperTempStoreManager.GetTempFileName), where GetFileHash and
	// MoveFileTempToStore take it.
	public class ServerUploadExample : Big2ComponentUploadObject
	{
		public override void UploadMain()
		{
			// the channel hands the key of the handshake as SymmetricAlgorithm
			if (SessionItems == null || !SessionItems.ContainsKey("SymmetricAlgorithm"))
				throw new Big2Exception("Sys-Channel", "No session key");
			if (!SessionItems.ContainsKey("LoginOnYn") || SessionItems["LoginOnYn"].ToString() != "Y")
				throw new Big2Exception("Sys-Channel", "User not login  Error");

			string coId = SessionItems["CoId"].ToString();
			string userId = SessionItems["UserId"].ToString();
			string dir = Big2OptionManager.GetCoOption(coId, "UploadTempDir", DBIO);
			Directory.CreateDirectory(dir);
			string path = dir + "/" + Big2OperTempStoreManager.GetTempFileName(Big2CommonUtility.GetSystemDateTime().ToString("yyyyMMdd"), coId, userId, KeyValues["FileGroupId"], KeyValues["FilePath"]);
			using (FileStream file = File.Create(path))
			{
				Big2SecurityManager.Decode(InStream, file, (SymmetricAlgorithm)SessionItems["SymmetricAlgorithm"]);
			}
		}
	}
}
