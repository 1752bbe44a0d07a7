using System;

namespace Brisania.DataAccess.Client
{
	/// <summary>
	/// Raised when a message is available in a queue.
	/// </summary>
	public class BrisaniaAQMessageAvailableEventArgs : EventArgs
	{
	}
}
