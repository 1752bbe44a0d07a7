namespace ixnefen.msg
{
	/// <summary>
	/// Values of the authentication request (AUTH_REQ_WITH_VER).
	/// </summary>
	public class TbMsgAuthRequest
	{
		/* protocol major version of the first authentication phase (the server must speak 2 or later) */
		public const int PHASE_ONE = 2;
		/* the time zone among the NLS parameters is a region name */
		public const int TIMEZONE_RGN_ID = 1;
	}
}
