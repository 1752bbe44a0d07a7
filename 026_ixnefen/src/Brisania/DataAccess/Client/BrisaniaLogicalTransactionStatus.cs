/*
 * Marked obsolete with a message that points callers to the BrisaniaLogicalTransaction class and
 * property.
 */
using System;

namespace Brisania.DataAccess.Client
{
	[Obsolete("Use BrisaniaConnection.BrisaniaLogicalTransaction property and BrisaniaLogicalTransaction class.")]
	public class BrisaniaLogicalTransactionStatus
	{
		public bool Committed { get; }
		public bool UserCallCompleted { get; }
	}
}
