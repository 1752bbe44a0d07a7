using System;

namespace Brisania.DataAccess.Client
{
	/// <summary>
	/// Raised after a number of rows of a bulk copy.
	/// </summary>
	public class BrisaniaRowsCopiedEventArgs : EventArgs
	{
	}
}
