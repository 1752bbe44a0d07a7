using System.Data;
using System.Data.Common;

namespace Brisania.DataAccess.Client
{
	public sealed class BrisaniaRowUpdatedEventArgs : RowUpdatedEventArgs
	{
		public BrisaniaRowUpdatedEventArgs(DataRow row, IDbCommand command, StatementType statementType, DataTableMapping tableMapping)
			: base(row, command, statementType, tableMapping)
		{
		}

		public new BrisaniaCommand Command
		{
			get { return (BrisaniaCommand)base.Command; }
		}
	}
}
