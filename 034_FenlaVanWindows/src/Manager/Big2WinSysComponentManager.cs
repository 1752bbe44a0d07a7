using System;
using System.IO;
using FenlaVan.Core;

namespace FenlaVan.Windows.Manager
{
	// 매체의 공통 컴포넌트 (SYSENVMEDIACOMPONENTIMG) 를 실행 폴더에 맞춘다
	public static class Big2WinSysComponentManager
	{
		// 로컬 파일(ExecHomePath/compCode)이 없거나 길이나 해시가 다르면 Download 로 받아 쓴다, 같으면 그대로 둔다
		public static void CheckCommonComponent(string componentKindId, string componentId, string compCode, string imgHash, string imgLen)
		{
			string path = Path.Combine(Big2WinEnvironment.ExecHomePath, compCode);
			byte[] local = Big2Utility.GetByteFromFile(path);
			if (local != null && IsSame(local, imgHash, imgLen)) return;

			byte[] img = Big2WinEnvironment.MCI.Download("CommonComponent", "ComponentKindId=" + componentKindId + ";ComponentId=" + componentId);
			if (!IsSame(img, imgHash, imgLen))
				throw new Big2Exception("Sys-Component", "Hash mismatch [" + componentKindId + "." + componentId + "]");
			Directory.CreateDirectory(Path.GetDirectoryName(path));
			File.WriteAllBytes(path, img);
		}

		private static bool IsSame(byte[] img, string imgHash, string imgLen)
		{
			decimal len;
			if (decimal.TryParse(imgLen, out len) && len != img.Length) return false;
			return string.Equals(Big2Utility.GetHash(img), imgHash, StringComparison.OrdinalIgnoreCase);
		}
	}
}
