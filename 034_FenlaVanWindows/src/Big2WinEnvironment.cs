using System;
using System.Data;
using System.IO;

namespace FenlaVan.Windows
{
	// 클라이언트 실행 환경 : 서버 채널(MCI)과 실행 폴더
	public static class Big2WinEnvironment
	{
		public static Big2WinMCI MCI { get; private set; }

		// 프로그램 폴더 : 로그인 컴포넌트가 있고 공통 컴포넌트를 내려받는 곳
		public static string ExecHomePath
		{
			get { return Path.TrimEndingDirectorySeparator(AppContext.BaseDirectory); }
		}

		// 서버(http://host:port/path)와 키를 교환한다 : 서버에 닿지 않으면 예외
		public static void Init(string host, string port, string path)
		{
			string root = (path ?? "").Trim('/');
			Big2WinMCI mci = new Big2WinMCI("http://" + host + ":" + port + "/" + (root.Length > 0 ? root + "/" : ""));
			mci.Handshake();
			MCI = mci;
		}

		// 핸드쉐이크 목록에서 COMPONENTKINDID 의 행 (없으면 null)
		public static DataRow GetComponentInfo(string componentKindId)
		{
			DataTable dt = MCI == null || MCI.CommonComponent == null ? null : MCI.CommonComponent.Tables["CommonComponent"];
			if (dt == null || !dt.Columns.Contains("COMPONENTKINDID")) return null;
			foreach (DataRow dr in dt.Rows)
				if (dr["COMPONENTKINDID"].ToString() == componentKindId) return dr;
			return null;
		}
	}
}
