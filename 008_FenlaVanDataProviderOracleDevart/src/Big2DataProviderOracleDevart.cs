/*
 * Implements the Oracle back end of the Big2DBDataProvider contract on the Devart driver: it
 * builds connections, runs queries and commands, and pushes DataTable changes back through
 * OracleDataAdapter. Every operation casts commandObject.Conn and DbTransaction to the Devart
 * types, so a caller must pass an Oracle connection and transaction from this provider. Named
 * placeholders are scanned out of the SQL text by GetParameterItems or DirectAppendParameter and
 * turned into OracleParameter objects through MakeDbParameter. Column types come either from the
 * Oracle data dictionary (GetColInfoTypes), from the DataTable column types, or from logical type
 * names. SQL written with '@' placeholders is rewritten to Oracle's ':' form before binding.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Xml.Schema;
using System.Threading;

using Devart.Data.Oracle;

using Environment = System.Environment;
using Exception = System.Exception;


namespace FenlaVan.Data.Provider.OracleDevart {
    /// <summary>
    /// Oracle provider on the Devart driver; its members rely on base-class helpers such as
    /// GetType, ConvertType and ConvertEmptyToDBNull for type lookup and value conversion.
    /// </summary>
    public class Big2DataProviderOracleDevart : Big2DBDataProvider
    {

        public Big2DataProviderOracleDevart(){}

		public override string DataProviderName {
			get {
				return "OracleDevart";
			}
		}
		
		public override string DbmsTypeCd {
			get {
				return "Oracle";
			}
		}
		
		/// <summary>
		/// MakeDbParameter strips this prefix from parameter names, and the ':' it returns matches
		/// the placeholder form that GetParameterItems scans for.
		/// </summary>
		public override string ParameterPrefix {
			get {
				return ":";
			}
		}
        
        /// <summary>
        /// Returns a new, unopened OracleConnection after adjusting the connection string; opening
        /// it is left to the caller.
        /// </summary>
        public override IDbConnection DbioConnection(string connectionString)
        {

            // The string is upper-cased only for detecting keys; the original casing is what gets
            // passed to the driver.
            string[] args = connectionString.ToUpper().Split(new string[]{";"}, StringSplitOptions.RemoveEmptyEntries);
            bool hasMinPool = false;

            foreach(string arg  in args)
            {
                // Splits at the first '=' only, so a value that itself contains '=' stays whole.
                // Keys are not trimmed, so " Min Pool Size=2" with a leading space does not count
                // as a match.
                string[] items = arg.ToUpper().Split(new string[]{"="}, 2, StringSplitOptions.None);
                if(items.Length == 2)
                {
                    if(items[0] == "MIN POOL SIZE")
                    {
                        hasMinPool = true;
                    }
                }                
            }

            // For example "User Id=a;Password=b" becomes "User Id=a;Password=b;Min Pool Size=0",
            // while a string that already has "Min Pool Size=5" keeps its own setting.
            if(hasMinPool == false) connectionString += ";Min Pool Size=0";

            // Appends the Devart license key setting to every connection string this method
            // returns.
            connectionString += ";License Key=<DEVART_LICENSE_KEY>";

            Exception lastError = null;
            // Makes at most three construction attempts, 100 ms apart, and only when the driver
            // raises OracleException; any other exception leaves at once, and after the third
            // failure the last OracleException is thrown.
            for (int i = 0 ; i < 3 ; i++) {
                try {
                    return new OracleConnection(connectionString);
                }
                catch (OracleException ex) {
                    lastError = ex;
                    Thread.Sleep(100);
                }
                catch (Exception ex) {
                    throw ex;
                }
            }
            throw lastError;
        }

        /// <summary>
        /// Reads v$version within the caller's transaction and returns the version text from the
        /// banner row that starts with "CORE", or "1.0" if no row matches.
        /// </summary>
        public override string Version(Big2DBCommandObject commandObject)
        {
            DataTable dt = new DataTable("VERSION");
         
            OracleDataAdapter oda = new OracleDataAdapter();
            oda.SelectCommand = new OracleCommand("select * from v$version", (OracleConnection)commandObject.Conn);
            oda.SelectCommand.Transaction = (OracleTransaction)commandObject.DbTransaction;
            oda.Fill(dt);

            string version = "1.0";

            if (dt != null && dt.Rows.Count > 0)
            {
                foreach(DataRow dr in dt.Rows)
                {
                    string strVersion = dr["BANNER"].ToString().Trim();
                    // StartsWith is case-sensitive here, while the replacements below work on the
                    // upper-cased text. For example, "CORE 19.0.0.0.0 Production" becomes
                    // "19.0.0.0.0".
                    if(strVersion.StartsWith("CORE"))
                    {
                        return strVersion.ToUpper().Replace("CORE","").Replace("PRODUCTION","").Trim();
                    }
                }
            }

            return version;
        }

		/// <summary>
		/// Returns the NLS_CHARACTERSET value of the database, or an empty string when the row or
		/// the VALUE column is absent.
		/// </summary>
		public override string CharSet(Big2DBCommandObject commandObject)
		{
			OracleDataAdapter oda = new OracleDataAdapter();
			DataTable dt = new DataTable();
			
			oda.SelectCommand = new OracleCommand("SELECT * FROM NLS_DATABASE_PARAMETERS WHERE PARAMETER = 'NLS_CHARACTERSET'", (OracleConnection)commandObject.Conn);
			oda.SelectCommand.Transaction = (OracleTransaction)commandObject.DbTransaction;
			oda.Fill(dt);
			
			if(dt != null && dt.Rows.Count > 0 && dt.Columns.Contains("VALUE")) return dt.Rows[0]["VALUE"].ToString();
			
			return "";
		}
        
		/// <summary>
		/// Writes all pending changes of dt through three adapter commands that share the caller's
		/// transaction, typing each parameter via the base GetType lookup for its column name.
		/// </summary>
		public override void DbioUpdateTable(
			string insertCommand, string updateCommand, string deleteCommand,
			DataTable dt, Big2DBCommandObject commandObject
		)
        {
            OracleDataAdapter da = new OracleDataAdapter();

            da.InsertCommand = new OracleCommand(insertCommand, (OracleConnection)commandObject.Conn);
            da.InsertCommand.Transaction = (OracleTransaction)commandObject.DbTransaction;
            da.UpdateCommand = new OracleCommand(updateCommand, (OracleConnection)commandObject.Conn);
            da.UpdateCommand.Transaction = (OracleTransaction)commandObject.DbTransaction;
            da.DeleteCommand = new OracleCommand(deleteCommand, (OracleConnection)commandObject.Conn);
            da.DeleteCommand.Transaction = (OracleTransaction)commandObject.DbTransaction;

            InsertAppendParameter(da.InsertCommand, commandObject);
            UpdateAppendParameter(da.UpdateCommand, commandObject);
            DeleteAppendParameter(da.DeleteCommand, commandObject);

            // The adapter picks a command per row by its RowState: Added rows use the insert
            // command, Modified rows the update command and Deleted rows the delete command.
            da.Update(dt);
        }
        
		/// <summary>
		/// Returns the names after each ':' in order, without the colon; a null command gives an
		/// empty list. For "UPDATE T SET A=:A WHERE ID=:Original_ID" the result is ["A",
		/// "Original_ID"]. A name appearing twice is listed twice.
		/// </summary>
		private List<string> GetParameterItems(string cmd)
		{
			List<string> ret = new List<string>();
			if (cmd == null) return ret;
			
			int pos = 0;
            while ((pos = cmd.IndexOf(":", pos)) >= 0)
            {
                // Colons for which IsInsideLiteral reports true are skipped, so they produce no
                // parameter.
                if (IsInsideLiteral(cmd, pos)) { pos++; continue; }
                int sp = pos + 1;
                for (; sp < cmd.Length; sp++)
                {
                    // A name ends at whitespace or at one of ) ' ] } , or at the end of the text.
                    // Other characters such as ';' or '=' become part of the name.
                    if (char.IsWhiteSpace(cmd[sp]) || cmd[sp] == ')' || cmd[sp] == '\'' || cmd[sp] == ']' || cmd[sp] == '}' || cmd[sp] == ',')
                        break;
                }

                string itm = cmd.Substring(pos + 1, sp - pos - 1);
                // A bare ':' followed directly by a terminator yields an empty name, which is
                // dropped.
                if (itm.Length > 0) ret.Add(itm);
                if (sp >= cmd.Length) break;

                pos = sp;
            }
            
            return ret;
        }
        
		/// <summary>
		/// Binds each insert placeholder to the current value of the same-named column.
		/// </summary>
		private void InsertAppendParameter(OracleCommand sql, Big2DBCommandObject commandObject)
        {
            foreach (string k in GetParameterItems(sql.CommandText))
            {
                string name = k;

                Big2DBColInfoType type = GetType(name, commandObject);

                sql.Parameters.Add(MakeDbParameter(":" + k, name, type, null, DataRowVersion.Current));
            }        
        }
        
		private void UpdateAppendParameter(OracleCommand sql, Big2DBCommandObject commandObject)
        {
            foreach (string k in GetParameterItems(sql.CommandText))
            {
                // A placeholder such as ":Original_ID" binds to the Original row version of column
                // "ID", so WHERE clauses match the row as it was loaded, while SET values use
                // Current.
                if (k.StartsWith("Original_"))
                {
                    string name = k.Substring("Original_".Length);

                    Big2DBColInfoType type = GetType(name, commandObject);

                    sql.Parameters.Add(MakeDbParameter(":" + k, name, type, null, DataRowVersion.Original));
                }
                else
                {
                    string name = k;

                    Big2DBColInfoType type = GetType(name, commandObject);

                    sql.Parameters.Add(MakeDbParameter(":" + k, name, type, null, DataRowVersion.Current));
                }
            }        
        }

        private void DeleteAppendParameter(OracleCommand sql, Big2DBCommandObject commandObject)
        {
            foreach (string k in GetParameterItems(sql.CommandText))
            {
                if (k.StartsWith("Original_"))
                {
                    string name = k.Substring("Original_".Length);

                    Big2DBColInfoType type = GetType(name, commandObject);

                    sql.Parameters.Add(MakeDbParameter(":" + k, name, type, null, DataRowVersion.Original));
                }
                else
                {
                    string name = k;

                    Big2DBColInfoType type = GetType(name, commandObject);

                    sql.Parameters.Add(MakeDbParameter(":" + k, name, type, null, DataRowVersion.Current));
                }
            }
        }

		/// <summary>
		/// Binds a value for each placeholder from columnValues. Keys found are converted and typed
		/// through ConvertType, and missing keys are bound as DBNull. A null dictionary adds no
		/// parameters at all.
		/// </summary>
		private void AppendParameter(Dictionary<string, object> columnValues, OracleCommand sql, Big2DBCommandObject commandObject)
		{
			if (columnValues != null)
			{
				foreach(string k in GetParameterItems(sql.CommandText))
				{
					if(columnValues.ContainsKey(k))
					{
						try
						{
							string name, colname;
							Big2DBColInfoType type = ConvertType(k, commandObject, out name, out colname);
							
							// For text types this turns an empty string into DBNull, since Oracle
							// treats '' as NULL anyway.
							object val = ConvertEmptyToDBNull((OracleDbType)type.Type, columnValues[k]);

							// The parameter name comes from the colname returned by ConvertType,
							// not from the key k, so the two can differ.
							sql.Parameters.Add(MakeDbParameter(":" + colname, name, type, val, DataRowVersion.Default));
						}
						catch(Exception ex)
						{
							// Wraps any conversion failure with the offending key and value so the
							// caller can see which column failed.
							throw new Exception("Column Error[" + k + "," + columnValues[k] + "]", ex);
						}
					}
					else
					{
						sql.Parameters.Add(MakeDbParameter(":" + k, null, null, System.DBNull.Value, DataRowVersion.Default));
					}
				}
			}  
		}

        public override IDataReader DbioExecuteReader(string sqlCommand, Dictionary<string, object> columnValues, Big2DBCommandObject commandObject)
        {
            OracleCommand sql = new OracleCommand(sqlCommand, (OracleConnection)commandObject.Conn);
            sql.Transaction = (OracleTransaction)commandObject.DbTransaction;            
            sql.CommandTimeout = commandObject.CommandTimeOut;
            AppendParameter(columnValues, sql, commandObject);
            
            return sql.ExecuteReader();
        }
        
		/// <summary>
		/// Oracle's FOR UPDATE locks the selected rows until the caller's transaction ends;
		/// sqlCommand must therefore be a plain SELECT that can take this suffix.
		/// </summary>
		public override void DbioExecuteQueryForUpdate(DataTable dt, string sqlCommand, Dictionary<string, object> columnValues, Big2DBCommandObject commandObject)
		{
			DbioExecuteQuery(dt, sqlCommand + " FOR UPDATE", columnValues, commandObject);
		}
		
		public override void DbioExecuteQuery(DataTable dt, string sqlCommand, Dictionary<string, object> columnValues, Big2DBCommandObject commandObject)
		{
			try{
				OracleDataAdapter da = new OracleDataAdapter();

				da.SelectCommand = new OracleCommand(sqlCommand, (OracleConnection)commandObject.Conn);
				da.SelectCommand.Transaction = (OracleTransaction)commandObject.DbTransaction;

				AppendParameter(columnValues, da.SelectCommand, commandObject);

				da.SelectCommand.CommandTimeout = commandObject.CommandTimeOut;
				da.Fill(dt);
				da.SelectCommand.Dispose();
			}catch(Exception e){
				// Writes the error to the console and then rethrows it to the caller.
				Console.WriteLine("ERROR:" + e.ToString());
				throw e;
			}
		}

		/// <summary>
		/// Same as DbioExecuteQuery, but without a timeout from commandObject, so the driver's
		/// default command timeout applies.
		/// </summary>
		public override void DbioExecuteQueryJoin(DataTable table, string sqlCommand,
			Dictionary<string, object> columnValues, Big2DBCommandObject commandObject)
		{
			OracleDataAdapter da = new OracleDataAdapter();

			da.SelectCommand = new OracleCommand(sqlCommand, (OracleConnection)commandObject.Conn);
			da.SelectCommand.Transaction = (OracleTransaction)commandObject.DbTransaction;

			AppendParameter(columnValues, da.SelectCommand, commandObject);

			da.Fill(table);
			da.SelectCommand.Dispose();
		}

        public override void DbioExecuteQueryDataSet(DataSet ds, string sqlCommand, Dictionary<string, object> columnValues, Big2DBCommandObject commandObject)
		{
			OracleDataAdapter da = new OracleDataAdapter();

			da.SelectCommand = new OracleCommand(sqlCommand, (OracleConnection)commandObject.Conn);
			da.SelectCommand.Transaction = (OracleTransaction)commandObject.DbTransaction;

			AppendParameter(columnValues, da.SelectCommand, commandObject);

			da.SelectCommand.CommandTimeout = commandObject.CommandTimeOut;
			da.Fill(ds);
			da.SelectCommand.Dispose();
		}

        public override int DbioExecuteNonQuery(string sqlCommand, Dictionary<string, object> columnValues, Big2DBCommandObject commandObject)
        {
            OracleCommand sql = new OracleCommand(sqlCommand, (OracleConnection)commandObject.Conn);
            sql.Transaction = (OracleTransaction)commandObject.DbTransaction;
            sql.CommandTimeout = commandObject.CommandTimeOut;
            AppendParameter(columnValues, sql, commandObject);
            return sql.ExecuteNonQuery();
        }

        public override object DbioExecuteScalar(string sqlCommand, Dictionary<string, object> columnValues, Big2DBCommandObject commandObject)
        {

            OracleCommand sql = new OracleCommand(sqlCommand, (OracleConnection)commandObject.Conn);
            sql.Transaction = (OracleTransaction)commandObject.DbTransaction;            
            sql.CommandTimeout = commandObject.CommandTimeOut;
            AppendParameter(columnValues, sql, commandObject);
            
			return sql.ExecuteScalar();
        }
		
		public override void DbioUpdateTableDirect(
			string insertCommand, string updateCommand, string deleteCommand,
			DataTable dt, Big2DBCommandObject commandObject
		)
        {
            // Owner must be set before GetColInfoTypes runs, because a non-empty Owner switches
            // that lookup to dba_tab_columns filtered by owner.
            commandObject.Owner = Big2DataUtility.GetTableOwnerFromSql(commandObject.TableId, insertCommand, updateCommand, deleteCommand);
            GetColInfoTypes(commandObject);

            OracleDataAdapter da = new OracleDataAdapter();

            da.InsertCommand = new OracleCommand(insertCommand, (OracleConnection)commandObject.Conn);
            da.InsertCommand.Transaction = (OracleTransaction)commandObject.DbTransaction;
            da.UpdateCommand = new OracleCommand(updateCommand, (OracleConnection)commandObject.Conn);
            da.UpdateCommand.Transaction = (OracleTransaction)commandObject.DbTransaction;
            da.DeleteCommand = new OracleCommand(deleteCommand, (OracleConnection)commandObject.Conn);
            da.DeleteCommand.Transaction = (OracleTransaction)commandObject.DbTransaction;

            InsertAppendParameter (da.InsertCommand, commandObject);
            UpdateAppendParameter (da.UpdateCommand, commandObject);
            DeleteAppendParameter (da.DeleteCommand, commandObject);

            da.Update(dt);
        }
        
		/// <summary>
		/// Writes dt with '@'-style SQL. Each parameter's Oracle type comes from the DataTable
		/// column it names: DateTime gives TimeStamp, byte[] gives Blob, and anything else gives
		/// VarChar.
		/// </summary>
		public override void DbioUpdateTableDirectSimple(
			string insertCommand, string updateCommand, string deleteCommand,
			List<string> listNumberTypeColName,
			DataTable dt, Big2DBCommandObject commandObject
		)
        {
        	// Replaces every '@' in the text, including any inside string literals, with ':'.
        	if( insertCommand != null ) insertCommand = insertCommand.Replace("@", ":");
        	if( updateCommand != null ) updateCommand = updateCommand.Replace("@", ":");
        	if( deleteCommand != null ) deleteCommand = deleteCommand.Replace("@", ":");

            OracleDataAdapter da = new OracleDataAdapter();

            da.InsertCommand = new OracleCommand(insertCommand, (OracleConnection)commandObject.Conn);
            da.InsertCommand.Transaction = (OracleTransaction)commandObject.DbTransaction;
            da.UpdateCommand = new OracleCommand(updateCommand, (OracleConnection)commandObject.Conn);
            da.UpdateCommand.Transaction = (OracleTransaction)commandObject.DbTransaction;
            da.DeleteCommand = new OracleCommand(deleteCommand, (OracleConnection)commandObject.Conn);
            da.DeleteCommand.Transaction = (OracleTransaction)commandObject.DbTransaction;
            
			Dictionary<string, bool> listCaseSensitiveNumberType = new Dictionary<string, bool>();
			foreach(string colName in listNumberTypeColName) 
			    if(!listCaseSensitiveNumberType.ContainsKey(colName.ToUpper())) listCaseSensitiveNumberType.Add(colName.ToUpper(), true);

			Dictionary<string, bool> listParameter = new Dictionary<string, bool>();
			
            foreach (string k in GetParameterItems(insertCommand))
            {
            	// dt.Columns[k] must exist for every placeholder, because its DataType is read
            	// directly; the placeholder name is also used as the source column.
            	if(dt.Columns[k].DataType == typeof(DateTime))
            		da.InsertCommand.Parameters.Add(MakeDbParameter(":" + k, k, new Big2DBColInfoType(OracleDbType.TimeStamp, 0, 0, 0), null, DataRowVersion.Current));
            	else if(dt.Columns[k].DataType == typeof(Byte[]))// 16진수 변환 등도 포함하기 때문에 DecimaL일 때에도 String으로 넣기 위함.
            		da.InsertCommand.Parameters.Add(MakeDbParameter(":" + k, k, new Big2DBColInfoType(OracleDbType.Blob, 0, 0, 0), null, DataRowVersion.Current));
            	else if(listParameter.ContainsKey(k))
            		da.InsertCommand.Parameters.Add(MakeDbParameter(":" + k, k, new Big2DBColInfoType(OracleDbType.Number, 0, 0, 0), null, DataRowVersion.Current));
                else
            		da.InsertCommand.Parameters.Add(MakeDbParameter(":" + k, k, new Big2DBColInfoType(OracleDbType.VarChar, 0, 0, 0), null, DataRowVersion.Current));
            }        


            foreach (string k in GetParameterItems(updateCommand))
            {
            	if(dt.Columns[k].DataType == typeof(DateTime))
            		da.UpdateCommand.Parameters.Add(MakeDbParameter(":" + k, k, new Big2DBColInfoType(OracleDbType.TimeStamp, 0, 0, 0), null, DataRowVersion.Current));
            	else if(dt.Columns[k].DataType == typeof(Byte[]))
            		da.UpdateCommand.Parameters.Add(MakeDbParameter(":" + k, k, new Big2DBColInfoType(OracleDbType.Blob, 0, 0, 0), null, DataRowVersion.Current));
            	else if(listParameter.ContainsKey(k))
            		da.UpdateCommand.Parameters.Add(MakeDbParameter(":" + k, k, new Big2DBColInfoType(OracleDbType.Number, 0, 0, 0), null, DataRowVersion.Current));
                else
            		da.UpdateCommand.Parameters.Add(MakeDbParameter(":" + k, k, new Big2DBColInfoType(OracleDbType.VarChar, 0, 0, 0), null, DataRowVersion.Current));
            }        

            // Delete parameters read the Original version, because a deleted row no longer has a
            // Current version.
            foreach (string k in GetParameterItems(deleteCommand))
            {
            	if(dt.Columns[k].DataType == typeof(DateTime))
            		da.DeleteCommand.Parameters.Add(MakeDbParameter(":" + k, k, new Big2DBColInfoType(OracleDbType.TimeStamp, 0, 0, 0), null, DataRowVersion.Original));
            	else if(dt.Columns[k].DataType == typeof(Byte[]))
            		da.DeleteCommand.Parameters.Add(MakeDbParameter(":" + k, k, new Big2DBColInfoType(OracleDbType.Blob, 0, 0, 0), null, DataRowVersion.Original));
            	else if(listParameter.ContainsKey(k))
            		da.DeleteCommand.Parameters.Add(MakeDbParameter(":" + k, k, new Big2DBColInfoType(OracleDbType.Number, 0, 0, 0), null, DataRowVersion.Original));
                else
            		da.DeleteCommand.Parameters.Add(MakeDbParameter(":" + k, k, new Big2DBColInfoType(OracleDbType.VarChar, 0, 0, 0), null, DataRowVersion.Original));
            }

            da.Update(dt);
        }
		
		/// <summary>
		/// Runs the SELECT once per row of tableArgument, binding that row's values by column name.
		/// Each Fill appends to dt, so dt accumulates the results of all argument rows. An argument
		/// table with no rows leaves dt unfilled.
		/// </summary>
		public override void DbioExecuteDirectQuery(DataTable dt, string sqlCommand, DataTable tableArgument, Big2DBCommandObject commandObject)
		{
			if(tableArgument != null) sqlCommand = sqlCommand.Replace("@", ":");
			
			OracleDataAdapter da = new OracleDataAdapter();

			da.SelectCommand = new OracleCommand(sqlCommand, (OracleConnection)commandObject.Conn);
			da.SelectCommand.Transaction = (OracleTransaction)commandObject.DbTransaction;
            da.SelectCommand.CommandTimeout = commandObject.CommandTimeOut;
            
			if(tableArgument != null)
			{
				DirectAppendParameter (da.SelectCommand, sqlCommand, tableArgument);
				foreach(DataRow drArg in tableArgument.Rows)
				{
					foreach(DataColumn dataColumn in tableArgument.Columns)
					{
						// Columns of the argument table that do not appear as placeholders have no
						// parameter, so they are skipped.
						if(da.SelectCommand.Parameters.Contains(dataColumn.ColumnName))
							da.SelectCommand.Parameters[dataColumn.ColumnName].Value = drArg[dataColumn.ColumnName];
					}
				    da.Fill(dt);
				}
				da.SelectCommand.Dispose();
			}
			else
			{
			    da.Fill(dt);
			    da.SelectCommand.Dispose();
			}
		}
		
		/// <summary>
		/// Runs a single '@'-style statement once per row of dt, binding each row's column values
		/// through the adapter's InsertCommand.
		/// </summary>
		public override void DbioExecuteDirectQuerySimple(DataTable dt, string sqlCommand, List<string> listNumberTypeColName, Big2DBCommandObject commandObject)
		{
			sqlCommand = sqlCommand.Replace("@", ":");
			
			OracleDataAdapter da = new OracleDataAdapter();

			da.InsertCommand = new OracleCommand(sqlCommand, (OracleConnection)commandObject.Conn);
			da.InsertCommand.Transaction = (OracleTransaction)commandObject.DbTransaction;
			da.InsertCommand.CommandTimeout = commandObject.CommandTimeOut;
            
			Dictionary<string, bool> listCaseSensitiveNumberType = new Dictionary<string, bool>();
			foreach(string colName in listNumberTypeColName) 
			    if(!listCaseSensitiveNumberType.ContainsKey(colName.ToUpper())) listCaseSensitiveNumberType.Add(colName.ToUpper(), true);

			Dictionary<string, bool> listParameter = new Dictionary<string, bool>();
			
            foreach (string k in GetParameterItems(sqlCommand))
            {
            	if(dt.Columns[k].DataType == typeof(DateTime))
            		da.InsertCommand.Parameters.Add(MakeDbParameter(":" + k, k, new Big2DBColInfoType(OracleDbType.TimeStamp, 0, 0, 0), null, DataRowVersion.Current));
            	else if(dt.Columns[k].DataType == typeof(Byte[]))// 16진수 변환 등도 포함하기 때문에 DecimaL일 때에도 String으로 넣기 위함.
            		da.InsertCommand.Parameters.Add(MakeDbParameter(":" + k, k, new Big2DBColInfoType(OracleDbType.Blob, 0, 0, 0), null, DataRowVersion.Current));
            	else if(listParameter.ContainsKey(k))
            		da.InsertCommand.Parameters.Add(MakeDbParameter(":" + k, k, new Big2DBColInfoType(OracleDbType.Number, 0, 0, 0), null, DataRowVersion.Current));
                else
            		da.InsertCommand.Parameters.Add(MakeDbParameter(":" + k, k, new Big2DBColInfoType(OracleDbType.VarChar, 0, 0, 0), null, DataRowVersion.Current));
            }

			// AcceptChanges clears any pending edits and deletions, and SetAdded then marks every
			// row Added. That makes da.Update execute the insert command exactly once per row.
			dt.AcceptChanges(); foreach(DataRow dr in dt.Rows) dr.SetAdded();
			
		    da.Update(dt);
		}
		
		/// <summary>
		/// Executes sqlCommand as-is, with no parameters, and returns an open reader bound to the
		/// caller's connection.
		/// </summary>
		public override IDataReader DbioExecuteDirectReader(string sqlCommand, Big2DBCommandObject commandObject)
		{
            OracleCommand sql = new OracleCommand(sqlCommand, (OracleConnection)commandObject.Conn);
            sql.Transaction = (OracleTransaction)commandObject.DbTransaction;
            sql.CommandTimeout = commandObject.CommandTimeOut;
            
            return sql.ExecuteReader();
		}
		
		public override void DbioExecuteDirectQueryDataSet(DataSet ds, string sqlCommand, Big2DBCommandObject commandObject)
		{
			OracleDataAdapter da = new OracleDataAdapter();

			da.SelectCommand = new OracleCommand(sqlCommand, (OracleConnection)commandObject.Conn);
			da.SelectCommand.Transaction = (OracleTransaction)commandObject.DbTransaction;

			da.SelectCommand.CommandTimeout = commandObject.CommandTimeOut;
			da.Fill(ds);
			da.SelectCommand.Dispose();
		}
		
		/// <summary>
		/// Adds at most one parameter per column of tableArgument, and only when ":ColumnName"
		/// occurs in the SQL as a complete name. The IndexOf search is case-sensitive, while the
		/// full-name check afterwards ignores case.
		/// </summary>
		private void DirectAppendParameter (OracleCommand sql, string sqlCommand, DataTable tableArgument)
		{
			foreach(DataColumn dataColumn in tableArgument.Columns)
			{
				int pos = sqlCommand.IndexOf (":" + dataColumn.ColumnName); 
				while(pos >= 0) {
                   int sp = pos + 1;
                   
                   for (; sp < sqlCommand.Length; sp++)
                   {
                       if (char.IsWhiteSpace(sqlCommand[sp]) || sqlCommand[sp] == ')' || sqlCommand[sp] == '\'' || sqlCommand[sp] == ']' || sqlCommand[sp] == '}' || sqlCommand[sp] == ',')
                           break;
                   }

                   string colName = sqlCommand.Substring(pos + 1, sp - pos - 1);
                   
					// Rejects a hit that is only a prefix of a longer name. For example, with
					// column "ID" and SQL "…:IDX … :ID", the first hit yields "IDX", so the search
					// resumes after it and then matches ":ID".
					if(dataColumn.ColumnName.ToUpper() != colName.ToUpper()) { pos = sqlCommand.IndexOf (":" + dataColumn.ColumnName, sp); continue; }
                   
					OracleDbType dbType;
					// Maps String to VarChar and DateTime to TimeStamp; every other .NET type,
					// byte[] included, is bound as Number.
					switch(dataColumn.DataType.ToString())
					{
						case "System.String": dbType = OracleDbType.VarChar;
											  break;
						case "System.DateTime": dbType = OracleDbType.TimeStamp;
										      break;
						default: dbType = OracleDbType.Number;
									  break;
					}
                    Devart.Data.Oracle.OracleParameter otherParameter
                    = new Devart.Data.Oracle.OracleParameter(dataColumn.ColumnName, dbType, 0, dataColumn.ColumnName);
                    otherParameter.SourceVersion = DataRowVersion.Default;
					sql.Parameters.Add(otherParameter);	
					break;
				}
			}
		}


        /// <summary>
        /// Binds parameters only when tableArgument has exactly one row. With zero or several rows
        /// the statement runs without parameters, even though '@' has already been rewritten.
        /// </summary>
        public override int DbioExecuteDirectNonQuery(string sqlCommand, DataTable tableArgument, Big2DBCommandObject commandObject)
		{
			if(tableArgument != null) sqlCommand = sqlCommand.Replace("@", ":");
			
            OracleCommand sql = new OracleCommand(sqlCommand, (OracleConnection)commandObject.Conn);
            sql.Transaction = (OracleTransaction)commandObject.DbTransaction;
            sql.CommandTimeout = commandObject.CommandTimeOut;

			if(tableArgument != null && tableArgument.Rows.Count == 1)
			{				
		        DirectAppendParameter(sql, sqlCommand, tableArgument);
                DataRow drArg = tableArgument.Rows[0];
		        foreach(DataColumn dataColumn in tableArgument.Columns)
		        {
			        if(sql.Parameters.Contains(dataColumn.ColumnName))
			            sql.Parameters[dataColumn.ColumnName].Value = drArg[dataColumn.ColumnName];
		        }
				return sql.ExecuteNonQuery();
			}
			else
			{
				return sql.ExecuteNonQuery();
			}
        }

		/// <summary>
		/// Follows the same binding rule as DbioExecuteDirectNonQuery: values are bound only for a
		/// one-row argument table, and the first column of the first result row is returned.
		/// </summary>
		public override object DbioExecuteDirectScalar(string sqlCommand, DataTable tableArgument, Big2DBCommandObject commandObject)
		{
			if(tableArgument != null) sqlCommand = sqlCommand.Replace("@", ":");
			
            OracleCommand sql = new OracleCommand(sqlCommand, (OracleConnection)commandObject.Conn);
            sql.Transaction = (OracleTransaction)commandObject.DbTransaction;            
            sql.CommandTimeout = commandObject.CommandTimeOut;
            
			if(tableArgument != null && tableArgument.Rows.Count == 1)
			{
		        DirectAppendParameter(sql, sqlCommand, tableArgument);
                DataRow drArg = tableArgument.Rows[0];
		        foreach(DataColumn dataColumn in tableArgument.Columns)
		        {
			        if(sql.Parameters.Contains(dataColumn.ColumnName))
			            sql.Parameters[dataColumn.ColumnName].Value = drArg[dataColumn.ColumnName];
		        }
				return sql.ExecuteScalar();
			}
			else
			{
				return sql.ExecuteScalar();
			}
		}
		
		/// <summary>
		/// Builds a column-name-to-type map for commandObject.TableId from the Oracle data
		/// dictionary; an empty TableId returns an empty map without querying.
		/// </summary>
		public override Dictionary<string, Big2DBColInfoType> GetColInfoTypes(Big2DBCommandObject commandObject)
		{
			Dictionary<string, Big2DBColInfoType> dict = new Dictionary<string, Big2DBColInfoType>();
			
			if(String.IsNullOrEmpty(commandObject.TableId))
			{
				return dict;
			}
			
			OracleDataAdapter oda = new OracleDataAdapter();
			DataTable dataTable = new DataTable(commandObject.TableId);
		    
			if(String.IsNullOrEmpty(commandObject.Owner)) 
			{
				// Without an owner the lookup covers only the connected user's own tables through
				// user_tab_columns.
				oda.SelectCommand = new OracleCommand("select * from user_tab_columns where table_name = :table_name", (OracleConnection)commandObject.Conn);
				oda.SelectCommand.Parameters.Add(new Devart.Data.Oracle.OracleParameter("table_name", commandObject.TableId));
			}
			else
			{
				oda.SelectCommand = new OracleCommand("select * from dba_tab_columns where table_name = :table_name and owner = :owner", (OracleConnection)commandObject.Conn);
				oda.SelectCommand.Parameters.Add(new Devart.Data.Oracle.OracleParameter("table_name", commandObject.TableId));
				oda.SelectCommand.Parameters.Add(new Devart.Data.Oracle.OracleParameter("owner", commandObject.Owner));
			}
			oda.SelectCommand.Transaction = (OracleTransaction)commandObject.DbTransaction;
			oda.Fill(dataTable);
		    
			// "NUMBER" -> "DECIMAL"
			// "DATE" -> "TIMESTAMP"
			foreach(DataRow dr in dataTable.Rows)
			{
				// Strips spaces and any size suffix before parsing, so "TIMESTAMP(6)" becomes
				// "TIMESTAMP" and "NUMBER" then goes through the mapping below.
				string strType = ((string)dr["DATA_TYPE"]).Trim().Replace(" ", "");
				int pos = strType.IndexOf("(");
				
				if(pos > 0) strType = strType.Substring(0,pos);
				
				switch(strType.ToLower())
				{
					case "number" : strType = "decimal" ; break;
					case "date" : strType = "timestamp" ; break;
					case "rowid" : strType = "varchar" ; break;
				}
				
				int len = 0; Byte scale = 0; Byte precision = 0;
				
				// Enum.Parse ignores case here, and a type name with no matching OracleDbType
				// member throws ArgumentException. Length, scale and precision are always stored
				// as 0. Keys are COLUMN_NAME exactly as the dictionary view returns them.
				dict.Add((string)dr["COLUMN_NAME"], new Big2DBColInfoType(Enum.Parse(typeof(OracleDbType), strType, true), len, scale, precision));
			}
			
			return dict;
		}
		
		/// <summary>
		/// Turns an empty string into DBNull for the character and CLOB types; every other type and
		/// value goes to the base conversion.
		/// </summary>
		public override object ConvertEmptyToDBNull(object dbType, object value)
		{
			if(dbType is OracleDbType)
			{
				switch((OracleDbType)dbType)
				{
					case OracleDbType.Char : case OracleDbType.Clob :
					case OracleDbType.NChar: 
					case OracleDbType.VarChar : case OracleDbType.NVarChar: 
						         if(value is string && value != null && ((string)value).Length < 1) return DBNull.Value; else return value; 
					default: break;
				}
			}
			return base.ConvertEmptyToDBNull(dbType, value);
		}

		/// <summary>
		/// Strips the leading ':' so that ":Original_ID" becomes "Original_ID". With no type, the
		/// driver infers the type from the value, and no source column or row version is set.
		/// </summary>
		public override object MakeDbParameter(string paraName, string colName, Big2DBColInfoType dbType, object value, DataRowVersion rowVersion)
		{
			if(paraName.StartsWith(ParameterPrefix)) paraName = paraName.Substring(ParameterPrefix.Length);

			if(dbType == null)
				return new Devart.Data.Oracle.OracleParameter(paraName, value);
			else
				return new Devart.Data.Oracle.OracleParameter(paraName, (Devart.Data.Oracle.OracleDbType)dbType.Type, dbType.Length, colName){SourceVersion = rowVersion, Value = value};
		}
		
		/// <summary>
		/// Maps a logical type name, case-insensitively, to an Oracle type: unknown names fall back
		/// to VarChar, and "int", "double" and "decimal" all map to Number. A length that fails to
		/// parse becomes 0 through TryParse.
		/// </summary>
		public override Big2DBColInfoType GetTypeByLogicalDataType (string strLogicalDataType, string strLen, string strPcsnLen)
		{
			OracleDbType dbType = OracleDbType.VarChar;
			
			int len = 0;
			int.TryParse(strLen, out len);
			
			int pcsn = 0;
			int.TryParse(strPcsnLen, out pcsn);
			
			switch(strLogicalDataType.ToLower())
			{
				case "char" : dbType = OracleDbType.Char ; break;
				case "varchar" : dbType = OracleDbType.VarChar; break;
				case "nchar" : dbType = OracleDbType.NChar ; break;
				case "nvarchar" : dbType = OracleDbType.NVarChar; break;
				case "datetime" : dbType = OracleDbType.TimeStamp; break;
				case "decimal" : dbType = OracleDbType.Number; break;
				case "double" : dbType = OracleDbType.Number; break;
				case "number" : dbType = OracleDbType.Number; break;
				case "int" : dbType = OracleDbType.Number; break;
				default: dbType = OracleDbType.VarChar; break;
			}
			
			return new Big2DBColInfoType(dbType, len, 0, 0);
		}
		
		public override string ConvertCommToNative(string commSqlString)
		{
			return commSqlString.Replace("@", ":");
		}
	}
}
