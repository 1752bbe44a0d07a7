/*
 * An exception carrying an error code and message that can be chained to further exceptions
 * through nextException. Message returns ToString, which joins the messages of this exception and
 * every chained one, separated by newlines.
 */
using System;

using ixnefen.err;  
namespace ixnefen.err
{
	///////////////////////////////////////////////////////////////////////////////
	//
	//		Inherited From System.Exception
	//
	///////////////////////////////////////////////////////////////////////////////
	public class TbOdpException : Exception
	{
		private TbOdpException nextException;
		private int errorCode;
		private string errorMessage;

#pragma warning disable 108
		/// <summary>
		/// The base Exception is built without a message; the Message override supplies the text
		/// from errorMessage instead.
		/// </summary>
		public TbOdpException(int errCode, string msg)
#pragma warning restore 108
		{
			if (Debug.TRACE)
			{
				Debug.logMethod(GetType().Name, System.Reflection.MethodBase.GetCurrentMethod().Name, errCode, msg);
			}

			ErrorCode = errCode;
			ErrorMessage = msg;
			nextException = null;
		}
		public int ErrorCode
		{
			get { return errorCode; }
			set { errorCode = value; }
		}
		public string ErrorMessage
		{
			get { return errorMessage; }
			set
			{
				errorMessage = value;
			}
		}
		public void setNextException(TbOdpException ex)
		{
			nextException = ex;
		}
		public TbOdpException getNextException()
		{
			return nextException;
		}
		/// <summary>
		/// Walks the chain in order. For example, messages "A" then "B" give "A",
		/// Environment.NewLine, "B"; a null message adds only the separator.
		/// </summary>
		public override string ToString()
		{
			string msg = errorMessage;
			TbOdpException e = nextException;
			while (e != null)
			{
				msg += Environment.NewLine
						+ e.ErrorMessage;
				e = e.getNextException();
			}
			return msg;
		}
		public override string Message
		{
			get
			{
				return ToString();
			}
		}
	}
}
