/*
 * Generates insert, update and delete commands for a BrisaniaDataAdapter by building on
 * DbCommandBuilder, which creates the SQL from the schema of the adapter's select command. Each
 * Get*Command method calls the base generator, casts the result to BrisaniaCommand and attaches a
 * connection, either the one saved by the constructor or the one on the current select command.
 * GetSchemaTable marks one remembered column as unique and key before the base class uses the
 * schema. That column name is set by the row-updating handler that SetRowUpdatingHandler attaches,
 * and it is set before the base RowUpdatingHandler runs. Parameter names and placeholders are a
 * colon followed by a name or ordinal, and most members log their call when ixnefen.Debug.TRACE is
 * on.
 */
using System;
using System.Data;
using System.Data.Common;
using System.ComponentModel;
using System.Reflection;

namespace Brisania.DataAccess.Client
{
	[DesignerCategory("Code")]
	public class BrisaniaCommandBuilder : DbCommandBuilder 
	{
		
		private BrisaniaDataAdapter dataAdapter;
		/// <summary>
		/// Connection from the adapter's select command, taken at construction; it stays null with
		/// the parameterless constructor, and then each Get*Command reads the select command's
		/// connection instead.
		/// </summary>
		private BrisaniaConnection	conn;
		private string quotePrefix, quoteSuffix;
		private string schemaSeparator, catalogSeparator;
		private bool  caseSensitive;
		private CatalogLocation catalogLocation;
		/// <summary>
		/// Name of a unique column, set by findUniqueCol on every RowUpdating event and read by
		/// GetSchemaTable; it is null until the first event.
		/// </summary>
		private string uniqueColName;
		
		public BrisaniaCommandBuilder() : base() 
		{
			if(ixnefen.Debug.TRACE)
			{
				ixnefen.Debug.logMethod(GetType().Name,
					MethodBase.GetCurrentMethod().Name);
			}

		}

		/// <summary>
		/// Requires da and da.SelectCommand to be non-null, since the connection is read from them
		/// before anything else. The base DataAdapter setter then hooks this builder to the adapter
		/// through SetRowUpdatingHandler.
		/// </summary>
		public BrisaniaCommandBuilder(BrisaniaDataAdapter da) 
		{
			if(ixnefen.Debug.TRACE)
			{
				ixnefen.Debug.logMethod(GetType().Name,
					MethodBase.GetCurrentMethod().Name, da);
			}
			conn = da.SelectCommand.Connection;
			DataAdapter = da;
		}

		[Description("")]
		[DefaultValue(true)]
		public bool CaseSensitive  
		{
			get 
			{
				if(ixnefen.Debug.TRACE)
				{
					ixnefen.Debug.logMethod(GetType().Name,
						MethodBase.GetCurrentMethod().Name, caseSensitive,
						"Not Implemented.");
				}
				return caseSensitive;
			}
			set 
			{
				if(ixnefen.Debug.TRACE)
				{
					ixnefen.Debug.logMethod(GetType().Name,
						MethodBase.GetCurrentMethod().Name, value,
						"Not Implemented.");
				}
				caseSensitive = value; 
			}
		}

		public override CatalogLocation CatalogLocation 
		{
			get 
			{
				if(ixnefen.Debug.TRACE)
				{
					ixnefen.Debug.logMethod(GetType().Name,
						MethodBase.GetCurrentMethod().Name, catalogLocation,
						"Not Implemented.");
				}
				return catalogLocation;
			}
			set 
			{
				if(ixnefen.Debug.TRACE)
				{
					ixnefen.Debug.logMethod(GetType().Name,
						MethodBase.GetCurrentMethod().Name, value,
						"Not Implemented.");
				}
				catalogLocation = value; 
			}
		}

		public override string CatalogSeparator 
		{
			get 
			{
				if(ixnefen.Debug.TRACE)
				{
					ixnefen.Debug.logMethod(GetType().Name,
						MethodBase.GetCurrentMethod().Name, catalogSeparator,
						"Not Implemented.");
				}
				return catalogSeparator;
			}
			set 
			{
				if(ixnefen.Debug.TRACE)
				{
					ixnefen.Debug.logMethod("Start Property ", GetType().Name,
						MethodBase.GetCurrentMethod().Name, value,
						"Not Implemented.");
				}
				catalogSeparator = value; 
			}
		}

		[DefaultValue("")]
		[Description("")]
		public new BrisaniaDataAdapter DataAdapter 
		{
			get 
			{
				if(ixnefen.Debug.TRACE)
				{
					ixnefen.Debug.logMethod(GetType().Name,
						MethodBase.GetCurrentMethod().Name, base.DataAdapter);
				}
				return (BrisaniaDataAdapter)base.DataAdapter; 
			}
			set 
			{
				if(ixnefen.Debug.TRACE)
				{
					ixnefen.Debug.logMethod(GetType().Name,
						MethodBase.GetCurrentMethod().Name, value);
				}
				base.DataAdapter = value;
			}
		}

		public override string QuotePrefix 
		{
			get 
			{
				if(ixnefen.Debug.TRACE)
				{
					ixnefen.Debug.logMethod(GetType().Name,
						MethodBase.GetCurrentMethod().Name, quotePrefix,
						"Not Implemented.");
				}
				// A null prefix is read as an empty string, so callers joining it to identifiers
				// never get null.
				return quotePrefix == null ? string.Empty : quotePrefix;
			}
			set 
			{
				if(ixnefen.Debug.TRACE)
				{
					ixnefen.Debug.logMethod(GetType().Name,
						MethodBase.GetCurrentMethod().Name, value,
						"Not Implemented.");
				}
				quotePrefix = value; 
			}
		}

		public override string QuoteSuffix 
		{
			get 
			{
				if(ixnefen.Debug.TRACE)
				{
					ixnefen.Debug.logMethod(GetType().Name,
						MethodBase.GetCurrentMethod().Name, quoteSuffix,
						"Not Implemented.");
				}
				// A null suffix is read as an empty string, the same as QuotePrefix.
				return quoteSuffix == null ? string.Empty : quoteSuffix;
			}
			set 
			{
				if(ixnefen.Debug.TRACE)
				{
					ixnefen.Debug.logMethod(GetType().Name,
						MethodBase.GetCurrentMethod().Name, value,
						"Not Implemented.");
				}
				quoteSuffix = value; 
			}
		}

		[DefaultValue(".")]
		public override string SchemaSeparator 
		{
			get 
			{
				if(ixnefen.Debug.TRACE)
				{
					ixnefen.Debug.logMethod(GetType().Name,
						MethodBase.GetCurrentMethod().Name, schemaSeparator,
						"Not Implemented.");
				}
				return schemaSeparator;
			}
			set 
			{
				if(ixnefen.Debug.TRACE)
				{
					ixnefen.Debug.logMethod(GetType().Name,
						MethodBase.GetCurrentMethod().Name, value,
						"Not Implemented.");
				}
				schemaSeparator = value; 
			}
		}
		
		public static void DeriveParameters(BrisaniaCommand command) 
		{
			if(ixnefen.Debug.TRACE)
			{
				ixnefen.Debug.logMethod(MethodBase.GetCurrentMethod().DeclaringType.Name,
					MethodBase.GetCurrentMethod().Name, command,
					"Not Implemented.");
			}


		}

		protected override void ApplyParameterInfo(DbParameter parameter, DataRow row, StatementType statementType, bool whereClause) 
		{
			if(ixnefen.Debug.TRACE)
			{
				ixnefen.Debug.logMethod(GetType().Name,
					MethodBase.GetCurrentMethod().Name, parameter, row,
					statementType, whereClause);
			}
		}

		protected override void Dispose(bool disposing) 
		{}
		
		/// <summary>
		/// The base class builds the command text and parameters from the select schema; the result
		/// is cast and given a connection here.
		/// </summary>
		public new BrisaniaCommand GetDeleteCommand() 
		{
			if(ixnefen.Debug.TRACE)
			{
				ixnefen.Debug.logMethod(GetType().Name,
					MethodBase.GetCurrentMethod().Name);
			}
			BrisaniaCommand cmd = new  BrisaniaCommand();

			cmd = (BrisaniaCommand)base.GetDeleteCommand();
			// Uses the saved connection first and falls back to the select command's, so a builder
			// made without an adapter still returns a usable command.
			cmd.Connection = conn ?? GetSelectCommand().Connection;
			return cmd;
		}

		/// <summary>
		/// opt is passed to the base as its flag for using column names as parameter names.
		/// </summary>
		public new BrisaniaCommand GetDeleteCommand(bool opt) 
		{
			if(ixnefen.Debug.TRACE)
			{
				ixnefen.Debug.logMethod(GetType().Name,
					MethodBase.GetCurrentMethod().Name, opt);
			}
			BrisaniaCommand cmd = new BrisaniaCommand();

			cmd = (BrisaniaCommand)base.GetDeleteCommand(opt);
			cmd.Connection = conn ?? GetSelectCommand().Connection;
			return cmd; 
		}

		public new BrisaniaCommand GetInsertCommand()
		{
			if(ixnefen.Debug.TRACE)
			{
				ixnefen.Debug.logMethod(GetType().Name,
					MethodBase.GetCurrentMethod().Name);
			}
			BrisaniaCommand cmd = new  BrisaniaCommand();

			cmd = (BrisaniaCommand)base.GetInsertCommand();
			cmd.Connection = conn ?? GetSelectCommand().Connection;
			return cmd; 
		}

		public new BrisaniaCommand GetInsertCommand(bool opt) 
		{
			if(ixnefen.Debug.TRACE)
			{
				ixnefen.Debug.logMethod(GetType().Name,
					MethodBase.GetCurrentMethod().Name, opt);
			}
			BrisaniaCommand cmd = new BrisaniaCommand();

			cmd = (BrisaniaCommand)base.GetInsertCommand(opt);
			cmd.Connection = conn ?? GetSelectCommand().Connection;
			return cmd; 
		}

		/// <summary>
		/// Example: the column name "ID" gives ":ID".
		/// </summary>
		protected override string GetParameterName(string parameterName) 
		{
			if(ixnefen.Debug.TRACE)
			{
				ixnefen.Debug.logMethod(GetType().Name,
					MethodBase.GetCurrentMethod().Name, parameterName);
			}
			return ":" + parameterName; 
		}

		/// <summary>
		/// Example: ordinal 3 gives ":3", the same text as GetParameterPlaceholder, so names in the
		/// SQL match the parameters.
		/// </summary>
		protected override string GetParameterName(int parameterOrdinal) 
		{
			if(ixnefen.Debug.TRACE)
			{
				ixnefen.Debug.logMethod(GetType().Name,
					MethodBase.GetCurrentMethod().Name, parameterOrdinal);
			}
			return ":" + parameterOrdinal; 
		}

		protected override string GetParameterPlaceholder(int parameterOrdinal) 
		{
			if(ixnefen.Debug.TRACE)
			{
				ixnefen.Debug.logMethod(GetType().Name,
					MethodBase.GetCurrentMethod().Name, parameterOrdinal);
			}
			return ":" + parameterOrdinal; 
		}

		/// <summary>
		/// Runs the source command for schema only, then marks the column named by uniqueColName so
		/// the base class can build WHERE clauses on it.
		/// </summary>
		protected override DataTable GetSchemaTable(DbCommand srcCommand) 
		{
			if(ixnefen.Debug.TRACE)
			{
				ixnefen.Debug.logMethod(GetType().Name,
					MethodBase.GetCurrentMethod().Name, srcCommand);
			}
			DataTable schemaTable;
			// SchemaOnly returns column metadata without data rows; the reader is disposed before
			// the schema rows are edited.
			using (IDataReader reader = ((BrisaniaCommand)srcCommand).ExecuteReader(CommandBehavior.SchemaOnly))
			{
				schemaTable = reader.GetSchemaTable();
			}

			foreach(DataRow dr in schemaTable.Rows)
			{
				// Compares as objects, so a null uniqueColName matches no row and nothing is
				// marked.
				if(dr["ColumnName"].Equals(uniqueColName))
				{
					dr["IsUnique"] = true;
					dr["IsKey"] = true;
				}
			}

			// Commits the edits so the returned rows carry no pending changes.
			schemaTable.AcceptChanges();

			return schemaTable; 
		}

		/// <summary>
		/// Returns the select command of the dataAdapter field if set, else of the DataAdapter
		/// property; with neither set this throws NullReferenceException.
		/// </summary>
		public BrisaniaCommand GetSelectCommand() 
		{
			if(ixnefen.Debug.TRACE)
			{
				ixnefen.Debug.logMethod(GetType().Name,
					MethodBase.GetCurrentMethod().Name);
			}
			BrisaniaCommand cmd = new BrisaniaCommand();

			return  (dataAdapter ?? DataAdapter).SelectCommand; 
		}

		public new BrisaniaCommand GetUpdateCommand() 
		{
			if(ixnefen.Debug.TRACE)
			{
				ixnefen.Debug.logMethod(GetType().Name,
					MethodBase.GetCurrentMethod().Name);
			}
			BrisaniaCommand cmd = new BrisaniaCommand();

			cmd = (BrisaniaCommand)base.GetUpdateCommand();
			cmd.Connection = conn ?? GetSelectCommand().Connection;
			return cmd; 
		}

		public new BrisaniaCommand GetUpdateCommand(bool opt) 
		{
			if(ixnefen.Debug.TRACE)
			{
				ixnefen.Debug.logMethod(GetType().Name,
					MethodBase.GetCurrentMethod().Name);
			}
			BrisaniaCommand cmd = new BrisaniaCommand();

			cmd = (BrisaniaCommand)base.GetUpdateCommand(opt);
			cmd.Connection = conn ?? GetSelectCommand().Connection;
			return cmd; 
		}
		
		/// <summary>
		/// The base passes a command to reuse, or null; for null a new command copies the
		/// connection, timeout and transaction of the select command, so generated statements run
		/// in the same transaction.
		/// </summary>
		protected override DbCommand InitializeCommand(DbCommand command) 
		{
			if(ixnefen.Debug.TRACE)
			{
				ixnefen.Debug.logMethod(GetType().Name,
					MethodBase.GetCurrentMethod().Name, command);
			}
			if (command == null)
			{
				BrisaniaCommand select = GetSelectCommand();
				command = new BrisaniaCommand();
				command.Connection = select.Connection;
				command.CommandTimeout = select.CommandTimeout;
				command.Transaction = select.Transaction;
			}
			return command; 
		}

		public override string QuoteIdentifier(string unquotedIdentifier) 
		{
			if(ixnefen.Debug.TRACE)
			{
				ixnefen.Debug.logMethod(GetType().Name,
					MethodBase.GetCurrentMethod().Name, unquotedIdentifier);
			}
			return null; 
		}

		public override void RefreshSchema() 
		{
			if(ixnefen.Debug.TRACE)
			{
				ixnefen.Debug.logMethod(GetType().Name,
					MethodBase.GetCurrentMethod().Name);
			}
		}

		/// <summary>
		/// Casts the adapter, so only a BrisaniaDataAdapter can be attached, and subscribes the
		/// private handler that runs findUniqueCol before the base logic.
		/// </summary>
		protected override void SetRowUpdatingHandler(DbDataAdapter adapter) 
		{
			if(ixnefen.Debug.TRACE)
			{
				ixnefen.Debug.logMethod(GetType().Name,
					MethodBase.GetCurrentMethod().Name, adapter);
			}
			((BrisaniaDataAdapter)adapter).RowUpdating += new BrisaniaRowUpdatingEventHandler(BrisaniaRowUpdatingHandler);
		}

		private void BrisaniaRowUpdatingHandler(object sender, BrisaniaRowUpdatingEventArgs ruevent)
		{
			// Must run first: the base handler may build commands, and GetSchemaTable reads
			// uniqueColName while it does so.
			findUniqueCol(ruevent.Row);
			RowUpdatingHandler(ruevent);
		}

		/// <summary>
		/// Scans every column of the row's table, so the last unique column wins. Example: if A and
		/// C are unique, the result is "C". If no column is unique, the earlier value is kept.
		/// </summary>
		private void findUniqueCol(DataRow row)
		{
			foreach( DataColumn dc in row.Table.Columns )
				if(dc.Unique)
				{
					uniqueColName = dc.ColumnName;
				}
		}

		public override string UnquoteIdentifier(string quotedIdentifier) 
		{
			if(ixnefen.Debug.TRACE)
			{
				ixnefen.Debug.logMethod(GetType().Name,
					MethodBase.GetCurrentMethod().Name);
			}
			return null; 
		}

	}
}
