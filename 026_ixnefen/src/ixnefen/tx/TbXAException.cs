using System;

namespace ixnefen.tx
{
	/// <summary>
	/// An XA error; the codes are the X/Open XA return codes.
	/// </summary>
	public class TbXAException : Exception
	{
		public const int XA_RDONLY = 3;
		public const int XAER_RDONLY = XA_RDONLY;
		public const int XAER_NOTA = -4;
		public const int XAER_PROTO = -6;

		private int errorCode;

		public TbXAException(int errorCode, string message) : base(message)
		{
			this.errorCode = errorCode;
		}

		public int ErrorCode
		{
			get
			{
				return errorCode;
			}
		}
	}
}
