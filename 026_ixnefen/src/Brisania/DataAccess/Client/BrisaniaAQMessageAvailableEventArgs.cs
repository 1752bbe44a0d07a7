using System;

namespace Brisania.DataAccess.Client
{
	/// <summary>
	/// Raised when a message is available in a queue.
	/// </summary>
	public class BrisaniaAQMessageAvailableEventArgs : EventArgs
	{
		private readonly string queueName;

		public BrisaniaAQMessageAvailableEventArgs(string queueName)
		{
			this.queueName = queueName;
		}

		public string QueueName
		{
			get { return queueName; }
		}
	}
}
