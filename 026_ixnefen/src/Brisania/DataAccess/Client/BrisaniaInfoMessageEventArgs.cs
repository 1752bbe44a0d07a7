/*
 * Holds message details for handlers; Errors constructs a new collection on every read.
 */
using System;

namespace Brisania.DataAccess.Client
{
	public sealed class BrisaniaInfoMessageEventArgs : EventArgs
	{
		public BrisaniaErrorCollection Errors
		{
			get { return new BrisaniaErrorCollection(); }
		}
		public string Message { get; }
		public string Source { get; }
	}
}
