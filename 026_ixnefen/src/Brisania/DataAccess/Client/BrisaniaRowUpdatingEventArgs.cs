using System.Data;
using System.Data.Common;

namespace Brisania.DataAccess.Client
{
	public sealed class BrisaniaRowUpdatingEventArgs : RowUpdatingEventArgs
	{
		public BrisaniaRowUpdatingEventArgs(DataRow row, IDbCommand command, StatementType statementType, DataTableMapping tableMapping)
			: base(row, command, statementType, tableMapping)
		{
		}

		public new BrisaniaCommand Command
		{
			get { return (BrisaniaCommand)base.Command; }
			set { base.Command = value; }
		}
	}
}
