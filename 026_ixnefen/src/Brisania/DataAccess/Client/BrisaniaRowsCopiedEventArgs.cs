using System;

namespace Brisania.DataAccess.Client
{
	/// <summary>
	/// Raised after a number of rows of a bulk copy; setting Abort stops the copy.
	/// </summary>
	public class BrisaniaRowsCopiedEventArgs : EventArgs
	{
		private readonly long rowsCopied;
		private bool abort;

		public BrisaniaRowsCopiedEventArgs(long rowsCopied)
		{
			this.rowsCopied = rowsCopied;
		}

		public long RowsCopied
		{
			get { return rowsCopied; }
		}

		public bool Abort
		{
			get { return abort; }
			set { abort = value; }
		}
	}
}
