namespace FenlaVan.Windows
{
	// 로그인 화면 컴포넌트 (FenlaVan.Component.Win.Login.<LoginStyleName>.WindowsLogin) : 저장된 사용자 정보를 받는다
	public interface IBig2WinLogin
	{
		void SetUserInfo(string urlString, string userId, string passwd, bool isSaveId, bool isSavePasswd);
	}
}
