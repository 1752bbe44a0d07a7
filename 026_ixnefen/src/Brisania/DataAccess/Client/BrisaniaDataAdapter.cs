/*
 * Connects Brisania commands and readers to the ADO.NET DbDataAdapter fill and update pipeline.
 * The Fill overloads take one of two paths. Some take a BrisaniaRefCursor, pull its data reader
 * and close it afterwards. Others run the adapter's SelectCommand, opening its connection only if
 * it is closed and closing it again. Either way, the reader goes to the base DbDataAdapter loader.
 * Update walks a row array, picks the insert, delete or update command by row state, raises
 * RowUpdating so handlers can skip rows, stop or fail, binds parameter values from the row,
 * executes the command and accepts the row's changes.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using System.Reflection;
using Brisania.DataAccess.Types;
using ixnefen;

namespace Brisania.DataAccess.Client
{	
	[
	DefaultEvent("RowUpdated"),
	DesignerCategory("Code")
	] 
	public class BrisaniaDataAdapter : DbDataAdapter, IDbDataAdapter{	
		/// <summary>
		/// Command slots read by Fill (select) and Update (delete, insert, update). Each also backs
		/// an explicit IDbDataAdapter property, so both views share one reference.
		/// </summary>
		private BrisaniaCommand selectCmd;
		private BrisaniaCommand deleteCmd;
		private BrisaniaCommand insertCmd;
		private BrisaniaCommand updateCmd;

		private bool identityInsert;
		private bool identityUpdate;
		private bool requery;
		private Hashtable safeMapping;
		private int updateBatchSize;

		private bool isFillSchema;

		//Constructors
		
		public BrisaniaDataAdapter()
		{
			// Tracing calls like this run only when Debug.TRACE is true and leave the adapter's
			// state unchanged.
			if(Debug.TRACE)
				Debug.logMethod(this.GetType().Name, MethodBase.GetCurrentMethod().Name);
		}

		public BrisaniaDataAdapter(BrisaniaCommand selectCommand)
		{
			if(Debug.TRACE)
				Debug.logMethod(this.GetType().Name, MethodBase.GetCurrentMethod().Name, selectCommand);
			// The command reference is stored as given, so later changes made to that command
			// object are seen by Fill.
			this.selectCmd = selectCommand;
		}

		public BrisaniaDataAdapter(string selectCommandText, BrisaniaConnection selectConnection)
		{
			if(Debug.TRACE)
				Debug.logMethod("Start Method ", this.GetType().Name, MethodBase.GetCurrentMethod().Name );
			// The command is built over the caller's connection. Fill opens that connection only
			// while it is in the Closed state and leaves an already open one open.
			this.selectCmd = new BrisaniaCommand(selectCommandText,selectConnection);
		}

		public BrisaniaDataAdapter(string selectCommandText, string selectConnectionString)
		{
			if(Debug.TRACE)
				Debug.logMethod("Start Method ", this.GetType().Name, MethodBase.GetCurrentMethod().Name );

			// The new connection is reachable only through SelectCommand.Connection. Fill opens
			// and closes it around each call while it is in the Closed state.
			BrisaniaConnection brisaniaConnection = new BrisaniaConnection(selectConnectionString);
			this.selectCmd = new BrisaniaCommand(selectCommandText,brisaniaConnection);
		}

		// Properties

		[
		Category("Update"),
		DefaultValue(""),
		Description("")
		]
		public BrisaniaCommand DeleteCommand 
		{
			get { return this.deleteCmd; }
			set { this.deleteCmd = value; }
		}
	
		[
		Category("Update"),
		DefaultValue(false),
		Description("")
		]
		public bool IdentityInsert 
		{
			get 
			{ 
				if(Debug.TRACE)
					Debug.logMethod("Start Property ", this.GetType().Name, MethodBase.GetCurrentMethod().Name );
				return this.identityInsert; 
			}			
			set 
			{ 
				if(Debug.TRACE)
					Debug.logMethod("Start Property ", this.GetType().Name, MethodBase.GetCurrentMethod().Name );
				this.identityInsert = value; 
			}
		}

		[
		Category("Update"),
		DefaultValue(false),
		Description("")
		]
		public bool IdentityUpdate 
		{
			get 
			{ 
				if(Debug.TRACE)
					Debug.logMethod("Start Property ", this.GetType().Name, MethodBase.GetCurrentMethod().Name );
				return this.identityUpdate; 
			}			
			set 
			{ 
				if(Debug.TRACE)
					Debug.logMethod("Start Property ", this.GetType().Name, MethodBase.GetCurrentMethod().Name );
				this.identityUpdate = value; 
			}
		}

		[
		Category("Update"),
		DefaultValue(""),
		Description("")
		]
		public BrisaniaCommand InsertCommand 
		{
			get 
			{ 
				if(Debug.TRACE)
					Debug.logMethod("Start Property ", this.GetType().Name, MethodBase.GetCurrentMethod().Name );
				return this.insertCmd; 
			}			
			set 
			{ 
				if(Debug.TRACE)
					Debug.logMethod("Start Property ", this.GetType().Name, MethodBase.GetCurrentMethod().Name );
				this.insertCmd = value; 
			}
		}

		[
		Category("Fill"),
		DefaultValue(true),
		Description("")
		]
		public bool Requery 
		{
			get 
			{ 
				if(Debug.TRACE)
					Debug.logMethod("Start Property ", this.GetType().Name, MethodBase.GetCurrentMethod().Name );
				return this.requery; 
			}			
			set 
			{ 
				if(Debug.TRACE)
					Debug.logMethod("Start Property ", this.GetType().Name, MethodBase.GetCurrentMethod().Name );
				this.requery = value; 
			}
		}

		[
		Category("Mapping"),
		Description("")
		]
		public Hashtable SafeMapping 
		{
			get 
			{ 
				if(Debug.TRACE)
					Debug.logMethod("Start Property ", this.GetType().Name, MethodBase.GetCurrentMethod().Name );
				return this.safeMapping; 
			}			
		}

		[
		Category("Fill"),
		DefaultValue(""),
		Description("")
		]
		public BrisaniaCommand SelectCommand 
		{
			get { 
				if(Debug.TRACE)
					Debug.logMethod("Start Property ", this.GetType().Name, MethodBase.GetCurrentMethod().Name );
				return this.selectCmd; 
			}
			set 
			{ 
				if(Debug.TRACE)
					Debug.logMethod("Start Property ", this.GetType().Name, MethodBase.GetCurrentMethod().Name );
				this.selectCmd = value; 
			}			
		}

		[DefaultValue(1)]
		public override int UpdateBatchSize {
			get 
			{ 
				if(Debug.TRACE)
					Debug.logMethod("Start Property ", this.GetType().Name, MethodBase.GetCurrentMethod().Name );
				return this.updateBatchSize; 
			}
			set 
			{ 
				if(Debug.TRACE)
					Debug.logMethod("Start Property ", this.GetType().Name, MethodBase.GetCurrentMethod().Name );
				this.updateBatchSize = value; 
			}
		}

		[
		Category("Update"),
		DefaultValue(""),
		Description("")
		]
		public BrisaniaCommand UpdateCommand 
		{
			get { 
				if(Debug.TRACE)
					Debug.logMethod("Start Property ", this.GetType().Name, MethodBase.GetCurrentMethod().Name );
				return this.updateCmd; 
			}
			set 
			{ 
				if(Debug.TRACE)
					Debug.logMethod("Start Property ", this.GetType().Name, MethodBase.GetCurrentMethod().Name );
				this.updateCmd = value; 
			}			
		}

		// IDbDataAdapter Interface
		IDbCommand IDbDataAdapter.UpdateCommand
		{
			get { return this.updateCmd; }
			// The cast throws InvalidCastException for any command that is not a BrisaniaCommand;
			// a null value passes the cast and clears the slot.
			set { this.updateCmd = (BrisaniaCommand) value; }
		}

		IDbCommand IDbDataAdapter.InsertCommand
		{
			get { return this.insertCmd; }
			set { this.insertCmd = (BrisaniaCommand) value; }
		}

		IDbCommand IDbDataAdapter.DeleteCommand
		{
			get { return this.deleteCmd; }
			set { this.deleteCmd = (BrisaniaCommand) value; }
		}

		IDbCommand IDbDataAdapter.SelectCommand
		{
			get { return this.selectCmd; }
			set { this.selectCmd = (BrisaniaCommand) value; }
		}
		
		// Events
		
		static readonly object EventRowUpdating = new object();
		
		/// <summary>
		/// RowUpdated is a field-backed event. RowUpdating is stored in the component's Events list
		/// under the EventRowUpdating key, which is where OnRowUpdating looks its handlers up.
		/// </summary>
		public event BrisaniaRowUpdatedEventHandler RowUpdated;
		
		public event BrisaniaRowUpdatingEventHandler RowUpdating 
		{
			add { Events.AddHandler(BrisaniaDataAdapter.EventRowUpdating, value); }
			remove { Events.RemoveHandler(BrisaniaDataAdapter.EventRowUpdating, value); }
		}

		//
		//  :  System.Data.DbDataAdapter
		//
		
		protected override int AddToBatch( IDbCommand command)
		{
			if(Debug.TRACE)
				Debug.logMethod("Start Method ", this.GetType().Name, MethodBase.GetCurrentMethod().Name );
			return 0;
		}
		
		protected override void ClearBatch()		
		{
			if(Debug.TRACE)
				Debug.logMethod("Start Method ", this.GetType().Name, MethodBase.GetCurrentMethod().Name );		
		}

		/// <summary>
		/// Returns Brisania-specific args so handlers of the Brisania events receive their own args
		/// type.
		/// </summary>
		protected override RowUpdatedEventArgs CreateRowUpdatedEvent(DataRow dataRow, IDbCommand command, StatementType statementType, DataTableMapping tableMapping)
		{			
			if(Debug.TRACE)
				Debug.logMethod("Start Method ", this.GetType().Name, MethodBase.GetCurrentMethod().Name );
			return new BrisaniaRowUpdatedEventArgs( dataRow, command, statementType, tableMapping);
		}

		/// <summary>
		/// Update calls this for every changed row before executing. OnRowUpdating forwards args to
		/// registered handlers only when they are of this Brisania type.
		/// </summary>
		protected override RowUpdatingEventArgs CreateRowUpdatingEvent(DataRow dataRow, IDbCommand command, StatementType statementType, DataTableMapping tableMapping) 
		{
			if(Debug.TRACE)
				Debug.logMethod("Start Method ", this.GetType().Name, MethodBase.GetCurrentMethod().Name );
			return new BrisaniaRowUpdatingEventArgs( dataRow, command, statementType, tableMapping);

		}

		// Dispose
		protected override void Dispose(bool disposing)
		{			
			try 
			{
				base.Dispose(disposing);
			}
			catch 
			{	
			}			
		}

		protected override int ExecuteBatch() {
			if(Debug.TRACE)
				Debug.logMethod(this.GetType().Name, MethodBase.GetCurrentMethod().Name, "Not Implemented");
			return (0);
		}

		// Fill

		public int Fill(DataSet dataSet, BrisaniaRefCursor refCursor)
		{			
			if(Debug.TRACE)
				Debug.logMethod(this.GetType().Name, MethodBase.GetCurrentMethod().Name, dataSet,refCursor);
			// These defaults give a single-table fill. Rows go to the table mapped from the name
			// "Table", loading starts at record 0, and a maxRecords of 0 places no limit on the
			// row count.
			string srcTable      = "Table";
			int startRecord      = 0;
			int maxRecords       = 0;
			int fillReturn       = 0;
			if(dataSet == null)
				throw new ArgumentNullException("DataSet");
			
			if(refCursor == null)
				throw new ArgumentNullException("BrisaniaRefCursor");

			// The reader comes from the cursor rather than from SelectCommand, so no connection is
			// opened or closed here. The finally block closes the reader even when loading throws.
			BrisaniaDataReader brisaniaDataReader = refCursor.GetDataReader();

			try
			{
				// Calls this class's five-argument Fill override, which checks the reader and
				// hands it to the base loader.
				fillReturn = this.Fill(dataSet, srcTable, brisaniaDataReader, startRecord, maxRecords);
			}
			finally
			{
				if (brisaniaDataReader != null)
					brisaniaDataReader.Close();
			}
			
			return fillReturn;
		}
	
		protected override int Fill(DataTable dataTable, IDataReader dataReader)
		{			
			if(Debug.TRACE)
				Debug.logMethod(this.GetType().Name, MethodBase.GetCurrentMethod().Name, dataTable, dataReader);
			// Checking both arguments first means a null gives an ArgumentNullException carrying
			// the argument's name, rather than a failure inside the base loader.
			if(dataTable == null)
				throw new ArgumentNullException("DataTable");

			if(dataReader == null)
				throw new ArgumentNullException("IDataReader");

			// The cast throws InvalidCastException for a reader that is not a BrisaniaDataReader,
			// so only Brisania readers reach the base loader.
			BrisaniaDataReader brisaniaDataReader = (BrisaniaDataReader) dataReader;
				
			return base.Fill(dataTable, dataReader);
		}

		public int Fill(DataTable dataTable, BrisaniaRefCursor refCursor)
		{			
			if(Debug.TRACE)
				Debug.logMethod(this.GetType().Name, MethodBase.GetCurrentMethod().Name, dataTable, refCursor);
			int fillReturn       = 0;
			if(dataTable == null)
				throw new ArgumentNullException("DataTable");
			
			if(refCursor == null)
				throw new ArgumentNullException("BrisaniaRefCursor");

			// Reader ownership is the same as in the DataSet overload: the cursor's reader is
			// closed after loading, whether or not Fill succeeds.
			BrisaniaDataReader brisaniaDataReader = refCursor.GetDataReader();

			try
			{
				fillReturn = this.Fill(dataTable, brisaniaDataReader);
			}
			finally
			{
				if (brisaniaDataReader != null)
					brisaniaDataReader.Close();
			}
			
			return fillReturn;
		}

		public int Fill(DataSet dataSet, string srcTable, BrisaniaRefCursor refCursor)
		{			
			if(Debug.TRACE)
				Debug.logMethod(this.GetType().Name, MethodBase.GetCurrentMethod().Name, dataSet,srcTable,refCursor, "Not Implemented");
			return(0);
		}

		public int Fill(DataSet dataSet, int startRecord, int maxRecords, string srcTable, BrisaniaRefCursor refCursor)
		{			
			if(Debug.TRACE)
				Debug.logMethod(this.GetType().Name, MethodBase.GetCurrentMethod().Name, dataSet,startRecord, maxRecords, srcTable, refCursor, "Not Implemented");
			return(0);
		}

		protected override int Fill(DataTable[] dataTables, int startRecord, int maxRecords, IDbCommand command, CommandBehavior behavior) {
			if(Debug.TRACE)
				Debug.logMethod(this.GetType().Name, MethodBase.GetCurrentMethod().Name, dataTables, startRecord, maxRecords, command,  behavior);
			if(dataTables == null)
				throw new ArgumentNullException("DataTable");
			
			if(command == null)
				throw new ArgumentNullException("IDbCommand");
			
			// The passed command is only checked for null. SelectCommand then replaces it, so the
			// command that runs in this method is always the adapter's SelectCommand.
			command = this.SelectCommand;

			int numFills =0;
			
			BrisaniaCommand brisaniaSelectCmd = (BrisaniaCommand) command;

			// openConnection records whether this call must manage the connection. Only a
			// connection in the Closed state is opened here and closed in finally. For example, a
			// closed connection goes Closed, Open, query, Closed, while one the caller already
			// opened stays open.
			bool openConnection = false;
			if((brisaniaSelectCmd.Connection !=null) && (brisaniaSelectCmd.Connection.connState == ConnectionState.Closed))
			{
				openConnection = true;
			}

			BrisaniaDataReader brisaniaDataReader = null;

			try
			{
				if (openConnection)
				{
					brisaniaSelectCmd.Connection.Open();
				}

				brisaniaDataReader = brisaniaSelectCmd.ExecuteReader();
				// The base loader fills dataTables from the reader's result sets in order,
				// skipping startRecord rows and taking at most maxRecords, with 0 meaning no
				// limit. Its count of rows added becomes the return value.
				numFills = base.Fill(dataTables, brisaniaDataReader, startRecord, maxRecords);
			}
			catch 
			{
				// Rethrows the exception unchanged, keeping its original stack trace; the finally
				// block below still runs.
				throw;
			}
			finally
			{
				if (openConnection)
				{
					brisaniaSelectCmd.Connection.Close();
				}
				if (brisaniaDataReader != null)
					brisaniaDataReader.Close();
			}

			return numFills;
		}
	
		protected override int Fill(DataSet dataSet, int startRecord, int maxRecords, string srcTable, IDbCommand command, CommandBehavior behavior) {
			if(Debug.TRACE)
				Debug.logMethod(this.GetType().Name, MethodBase.GetCurrentMethod().Name, dataSet, startRecord, maxRecords, srcTable, command, behavior);
			if (dataSet == null)
				throw new ArgumentNullException("DataSet");
			
			if(command == null)
				throw new ArgumentNullException("IDbCommand");
			
			// As in the DataTable[] overload, SelectCommand replaces the command argument, and the
			// connection follows the same open-only-if-closed rule.
			command = this.SelectCommand;
			
			int numFills =0;
			
			BrisaniaCommand brisaniaSelectCmd = (BrisaniaCommand) command;

			bool openConnection = false;
			if((brisaniaSelectCmd.Connection !=null) && (brisaniaSelectCmd.Connection.connState == ConnectionState.Closed))
			{
				openConnection = true;
			}

			BrisaniaDataReader brisaniaDataReader = null;

			try
			{
				if (openConnection)
				{
					brisaniaSelectCmd.Connection.Open();
				}

				brisaniaDataReader = brisaniaSelectCmd.ExecuteReader();
				// Routes through this class's five-argument Fill override, which loads rows into
				// the table mapped from srcTable.
				numFills = base.Fill(dataSet, srcTable, brisaniaDataReader, startRecord, maxRecords);
			}
			catch 
			{
				throw;
			}
			finally
			{
				if (openConnection)
				{
					brisaniaSelectCmd.Connection.Close();
				}
				if (brisaniaDataReader != null)
					brisaniaDataReader.Close();
			}

			return numFills;
		}


		protected override int Fill(DataSet dataSet, string srcTableName, IDataReader dataReader, int startRecord, int maxRecords)
		{
			if(Debug.TRACE)
				Debug.logMethod(this.GetType().Name, MethodBase.GetCurrentMethod().Name, dataSet,  srcTableName,  dataReader,  startRecord, maxRecords);
			if(dataSet == null)
				throw new ArgumentNullException("DataSet");

			if(dataReader == null)
				throw new ArgumentNullException("BrisaniaDataReader");

			BrisaniaDataReader brisaniaDataReader = (BrisaniaDataReader) dataReader;

			return base.Fill(dataSet, srcTableName, dataReader, startRecord, maxRecords);
		}
		
		protected override DataTable FillSchema(DataTable dataTable, SchemaType schemaType, IDbCommand command, CommandBehavior behavior)
		{
			if(Debug.TRACE)
				Debug.logMethod(this.GetType().Name, MethodBase.GetCurrentMethod().Name, dataTable, schemaType,  command, behavior );
			if(dataTable == null)
				throw new ArgumentNullException("DataTable");

			if(command == null)
				throw new ArgumentNullException("IDbCommand");

			// Adds only the null checks above; the base class runs the command to build the
			// table's columns according to schemaType.
			return base.FillSchema(dataTable, schemaType, command, behavior);
		}
		
		protected override DataTable[] FillSchema(DataSet dataSet, SchemaType schemaType, IDbCommand command, String srcTable, CommandBehavior behavior)
		{			
			if(Debug.TRACE)
				Debug.logMethod(this.GetType().Name, MethodBase.GetCurrentMethod().Name, dataSet, schemaType, command, srcTable, behavior);
			if(dataSet == null)
				throw new ArgumentNullException("DataSet");
			
			if(command == null)
				throw new ArgumentNullException("IDbCommand");

			return base.FillSchema(dataSet, schemaType, command, srcTable, behavior);
		}
    
		protected override IDataParameter GetBatchedParameter( int commandIdentifier, int parameterIndex)
		{
			if(Debug.TRACE)
				Debug.logMethod("Start Method ", this.GetType().Name, MethodBase.GetCurrentMethod().Name );
			return new BrisaniaParameter();
		}
		
		protected override bool GetBatchedRecordsAffected( int commandIdentifier, out int recordsAffected, out Exception error )		
		{
			if(Debug.TRACE)
				Debug.logMethod("Start Method ", this.GetType().Name, MethodBase.GetCurrentMethod().Name );
		
			recordsAffected = 0;
			error = null;
			return false;
		}
	
		protected override void InitializeBatching()
		{
			if(Debug.TRACE)
				Debug.logMethod("Start Method ", this.GetType().Name, MethodBase.GetCurrentMethod().Name );
		}
	
		protected override void OnRowUpdated(RowUpdatedEventArgs value)		
		{
			if(Debug.TRACE)
				Debug.logMethod("Start Method ", this.GetType().Name, MethodBase.GetCurrentMethod().Name );
		}

		protected override void OnRowUpdating(RowUpdatingEventArgs value)
		{
			if(Debug.TRACE)
				Debug.logMethod("Start Method ", this.GetType().Name, MethodBase.GetCurrentMethod().Name );
			// Handlers are fetched from the Events list by key. They run only if at least one is
			// registered and the args are BrisaniaRowUpdatingEventArgs, which
			// CreateRowUpdatingEvent supplies. A handler can change Status or Command, and Update
			// reads both afterwards.
			BrisaniaRowUpdatingEventHandler handler = (BrisaniaRowUpdatingEventHandler) Events[EventRowUpdating];
			if ((handler != null) && (value is BrisaniaRowUpdatingEventArgs)) {
				handler(this, (BrisaniaRowUpdatingEventArgs) value);
			}
			base.OnRowUpdating(value);
		}

		protected override void TerminateBatching()
		{
			if(Debug.TRACE)
				Debug.logMethod("Start Method ", this.GetType().Name, MethodBase.GetCurrentMethod().Name );
		}

		protected override int Update(DataRow[] dataRows, DataTableMapping tableMapping)		
		{
			if(Debug.TRACE)
				Debug.logMethod(this.GetType().Name, MethodBase.GetCurrentMethod().Name, dataRows,tableMapping);
			StatementType statementType    =  0;
			BrisaniaCommand brisaniaCommand    = null;
			BrisaniaCommand  brisaniaDmlCommand = null;
			int rowsAffected = 0;
			// Each row runs its own command immediately, and rowsAffected sums the ExecuteNonQuery
			// results. For example, two added rows and one modified row, each touching one record,
			// return 3.
			foreach (DataRow dataRow in dataRows) 
			{
				if(dataRow != null)
				{
					// Unchanged and Detached rows need no statement and are skipped before any
					// event is raised. Each other state picks its matching command property and
					// statement type.
					switch (dataRow.RowState) {
						case DataRowState.Unchanged:
						case DataRowState.Detached:
							continue;
	                        
						case DataRowState.Added:
							brisaniaCommand = InsertCommand;
							statementType = StatementType.Insert;
							break;
	                        
						case DataRowState.Deleted:
							brisaniaCommand = DeleteCommand;
							statementType = StatementType.Delete;
							break;
	                        
						case DataRowState.Modified:
							brisaniaCommand = UpdateCommand;
							statementType = StatementType.Update;
							break;
					}
					RowUpdatingEventArgs rowUpdatingEvent = CreateRowUpdatingEvent(dataRow, brisaniaCommand, statementType, tableMapping);                    
					OnRowUpdating(rowUpdatingEvent);
					// Status decides what happens next. ErrorsOccurred throws the event's Errors.
					// SkipCurrentRow leaves this row's changes pending. SkipAllRemainingRows
					// returns the count so far without touching later rows.
					if (rowUpdatingEvent.Status == UpdateStatus.ErrorsOccurred)
						throw rowUpdatingEvent.Errors;
					if (rowUpdatingEvent.Status == UpdateStatus.SkipCurrentRow)
						continue;
					if (rowUpdatingEvent.Status == UpdateStatus.SkipAllRemainingRows)
						return rowsAffected;
					// With no configured command for this state, the command is taken from the
					// event args, where a RowUpdating handler can place one. It is given
					// SelectCommand's connection, and each parameter's type is derived from its
					// current value, with BrisaniaDbType.Object passed as the default.
					if (brisaniaCommand == null) 
					{
						brisaniaDmlCommand = (BrisaniaCommand) rowUpdatingEvent.Command;
						brisaniaDmlCommand.Connection = this.SelectCommand.Connection;
						for (int i = 0; i < brisaniaDmlCommand.Parameters.Count; i++) {
							brisaniaDmlCommand.Parameters[i].BrisaniaDbType = ixnefen.data.DataType.getBrisaniaDbTypeFromValue(brisaniaDmlCommand.Parameters[i].Value, BrisaniaDbType.Object, true);
						}

					}
					else
					{
						// With a configured command, parameters are bound by SourceColumn. Deleted
						// rows read the Original version because a deleted DataRow has no Current
						// values; other rows use each parameter's own SourceVersion.
						brisaniaDmlCommand = brisaniaCommand;
						for (int i = 0; i < brisaniaDmlCommand.Parameters.Count; i++) {
							if(statementType == StatementType.Delete)
								brisaniaDmlCommand.Parameters[i].Value = dataRow[brisaniaDmlCommand.Parameters[i].SourceColumn, DataRowVersion.Original];
							else
								brisaniaDmlCommand.Parameters[i].Value = dataRow[brisaniaDmlCommand.Parameters[i].SourceColumn, brisaniaDmlCommand.Parameters[i].SourceVersion];
						}
					}
					if(brisaniaDmlCommand == null)
					{
						return -1;
					}        
					// AcceptChanges follows a successful execute so the row is not sent again; for
					// a deleted row it removes the row from its table. If ExecuteNonQuery throws,
					// the row keeps its pending state.
					rowsAffected += brisaniaDmlCommand.ExecuteNonQuery();
					dataRow.AcceptChanges();
				}
			}
			return rowsAffected;
		}

	}
}
