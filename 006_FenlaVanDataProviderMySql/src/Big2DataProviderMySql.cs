/*
 * Implements a MySQL data provider on top of Big2DBDataProvider, using MySql Connector commands
 * and adapters to read data, run statements and write DataTable changes back. Every command is
 * built on the Conn and DbTransaction carried by the Big2DBCommandObject, so the caller owns the
 * connection and any transaction, and the casts require both to be MySql objects. The Dbio methods
 * bind named values from a dictionary through AppendParameter. The Direct methods bind values from
 * the rows of an argument DataTable through DirectAppendParameter. The update methods give a
 * MySqlDataAdapter insert, update and delete commands whose parameters are built by
 * MakeDbParameter or directly from column types, then call Update once. Column types come either
 * from information_schema through GetColInfoTypes and ConvertNameToType, or from the DataTable's
 * own column types.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;

using MySql.Data.MySqlClient;

namespace FenlaVan.Data.Provider.MySql
{
    /// <summary>
    /// Keeps no fields of its own. Each call reads the connection, transaction, timeout and table
    /// id from the Big2DBCommandObject it is given, so one instance can serve several connections.
    /// </summary>
    public class Big2DataProviderMySql : Big2DBDataProvider
    {
        public Big2DataProviderMySql()
        {
        }

        /// <summary>
        /// Both the provider name and the DBMS type code return the same fixed text, MySql.
        /// </summary>
        public override string DataProviderName
        {
            get { return "MySql"; }
        }

        public override string DbmsTypeCd
        {
            get { return "MySql"; }
        }

        /// <summary>
        /// Creates the connection but does not open it. The caller opens and disposes it, and must
        /// later pass this same object as Conn, because every other method casts Conn to
        /// MySqlConnection.
        /// </summary>
        public override IDbConnection DbioConnection(String connectionString)
        {
            MySqlConnection conn = new MySqlConnection(connectionString);
            return conn;
        }

        /// <summary>
        /// Runs SELECT VERSION() on the caller's connection and transaction. It returns the first
        /// cell of the first row as text, or an empty string when the result has no rows.
        /// </summary>
        public override String Version(Big2DBCommandObject commandObject)
        {
            DataTable k_dtVersion = new DataTable("VERSION");

            new MySqlDataAdapter { SelectCommand = new MySqlCommand("SELECT VERSION()", (MySqlConnection)commandObject.Conn, (MySqlTransaction)commandObject.DbTransaction) }.Fill(k_dtVersion);

            String k_Version = "";
            if (k_dtVersion != null && k_dtVersion.Rows.Count > 0)
            {
                k_Version = k_dtVersion.Rows[0][0].ToString();
            }

            return k_Version;
        }

        /// <summary>
        /// Returns a fixed string without querying the server.
        /// </summary>
        public override String CharSet(Big2DBCommandObject commandObject)
        {
            return "...";
        }

        #region [ DataProvider Specified Method Override]

        /// <summary>
        /// DataTable을 Update 처리하는 루틴
        /// </summary>
        /// <param name="insertCommand"></param>
        /// <param name="updateCommand"></param>
        /// <param name="deleteCommand"></param>
        /// <param name="dt"></param>
        /// <param name="commandObject"></param>
        public override void DbioUpdateTable(String insertCommand, String updateCommand, String deleteCommand, DataTable dt, Big2DBCommandObject commandObject)
        {
            // All three adapter commands share the caller's connection and transaction, so the
            // final Update runs inside that transaction. The adapter picks a command for each row
            // by its RowState: Added rows use InsertCommand, Modified rows use UpdateCommand and
            // Deleted rows use DeleteCommand.
            MySqlDataAdapter sqlDA = new MySqlDataAdapter();
            sqlDA.InsertCommand = new MySqlCommand(insertCommand, (MySqlConnection)commandObject.Conn, (MySqlTransaction)commandObject.DbTransaction);
            sqlDA.UpdateCommand = new MySqlCommand(updateCommand, (MySqlConnection)commandObject.Conn, (MySqlTransaction)commandObject.DbTransaction);
            sqlDA.DeleteCommand = new MySqlCommand(deleteCommand, (MySqlConnection)commandObject.Conn, (MySqlTransaction)commandObject.DbTransaction);

	        String k_strColName;
            String k_strParaName;
            Big2DBColInfoType k_dbType;

            // Each DataTable column that GetType resolves gets a Current-version parameter named
            // "@" plus the column name on both the insert and update commands. The value is left
            // null, so the adapter copies it from the row at update time. A column with no type
            // and no typed placeholder in the insert text gets no parameter.
            foreach (DataColumn dc in dt.Columns)
            {
                k_dbType = GetType(dc.ColumnName, commandObject);

                if (k_dbType != null)
                {
                    sqlDA.InsertCommand.Parameters.Add((MySqlParameter)MakeDbParameter("@" + dc.ColumnName, dc.ColumnName, k_dbType, null, DataRowVersion.Current));
                    sqlDA.UpdateCommand.Parameters.Add((MySqlParameter)MakeDbParameter("@" + dc.ColumnName, dc.ColumnName, k_dbType, null, DataRowVersion.Current));
                }
                else
                {
                    // 동적 생성 columns,  ex ) @WNDW_ID__DATATYPE:VARCHAR
                    int pos = insertCommand.IndexOf("@" + dc.ColumnName + "__");
                    // Only the first occurrence in the insert text is used. The split has a count
                    // of 2, so split[0] is the token from '@' up to the next ';' or whitespace.
                    // For column AMT and text "VALUES ( @AMT__X , ...", split[0] is "@AMT__X" and
                    // Substring(1) passes "AMT__X" to ConvertType.
                    if (pos >= 0)
                    {
                        // pos를 가지고 type을 추출하고 스트링을 잘라 Create해서 할당
                        string[] split = insertCommand.Substring(pos).Split(new char[] { ';', ' ', '\t', '\n', '\r' }, 2, StringSplitOptions.RemoveEmptyEntries);
                        // The parameter name and SourceColumn come from ConvertType's out values,
                        // not from dc.ColumnName. The placeholder's resolved name therefore
                        // decides both how the SQL matches the parameter and which row column
                        // supplies the value.
                        k_dbType = ConvertType(split[0].Substring(1), commandObject, out k_strColName, out k_strParaName);

                        sqlDA.InsertCommand.Parameters.Add((MySqlParameter)MakeDbParameter("@" + k_strParaName, k_strColName, k_dbType, null, DataRowVersion.Current));
                        sqlDA.UpdateCommand.Parameters.Add((MySqlParameter)MakeDbParameter("@" + k_strParaName, k_strColName, k_dbType, null, DataRowVersion.Current));
                    }
                }
            }

            // Delete, Update 문에 대하여 @Original_... 칼럼 Parameter 처리
            String k_Original_Paramter = "@Original_";

            // The update text is split only on ';' and whitespace. A marker must therefore be
            // followed by one of those characters to form its own token, because "@Original_ID,"
            // keeps its comma. Each matching token gets a parameter named by the full token and
            // bound to the row's Original version, so the WHERE clause compares with the values as
            // they were read.
            if (updateCommand.IndexOf(k_Original_Paramter) > 0)
            {
                String[] sqlSplitOriginal = updateCommand.Split(new char[] { ';', ' ', '\t', '\n', '\r' }, StringSplitOptions.RemoveEmptyEntries);
                for (int i = 0; i < sqlSplitOriginal.Length; i++)
                {
                    if (sqlSplitOriginal[i].StartsWith(k_Original_Paramter))
                    {
                        // For the token "@Original_ID", the text after the prefix is "ID".
                        // ConvertType resolves it to the type and source column, while the
                        // parameter keeps the full token as its name.
                        string k_strOriginalCol = sqlSplitOriginal[i].Substring(k_Original_Paramter.Length);
                        k_dbType = ConvertType(k_strOriginalCol, commandObject, out k_strColName, out k_strParaName);
                        sqlDA.UpdateCommand.Parameters.Add((MySqlParameter)MakeDbParameter(sqlSplitOriginal[i], k_strColName, k_dbType, null, DataRowVersion.Original));
                    }
                }
            }

            // Deleted rows no longer have a Current version, so the delete command's markers are
            // bound to DataRowVersion.Original in the same way as the update markers.
            if (deleteCommand.IndexOf(k_Original_Paramter) > 0)
            {
                String[] sqlSplitOriginal = deleteCommand.Split(new char[] { ';', ' ', '\t', '\n', '\r' }, StringSplitOptions.RemoveEmptyEntries);
                for (int i = 0; i < sqlSplitOriginal.Length; i++)
                {
                    if (sqlSplitOriginal[i].StartsWith(k_Original_Paramter))
                    {
                        string k_strOriginalCol = sqlSplitOriginal[i].Substring(k_Original_Paramter.Length);
                        k_dbType = ConvertType(k_strOriginalCol, commandObject, out k_strColName, out k_strParaName);
                        sqlDA.DeleteCommand.Parameters.Add((MySqlParameter)MakeDbParameter(sqlSplitOriginal[i], k_strColName, k_dbType, null, DataRowVersion.Original));
                    }
                }
            }
            // Update sends each changed row with its own command execution and accepts the changes
            // on each row that succeeds. If an update or delete affects zero rows, DbDataAdapter
            // raises a DBConcurrencyException.
            sqlDA.Update(dt);
        }

        /// <summary>
        /// A null dictionary adds nothing. Otherwise each entry becomes an input parameter named
        /// "@" plus the parameter name from ConvertType. Its value is first passed through
        /// ConvertEmptyToDBNull with the resolved MySqlDbType. A failure on any entry is rethrown
        /// as a plain Exception holding the key and value, with no inner exception.
        /// </summary>
        private void AppendParameter(Dictionary<String, Object> columnValues, MySqlCommand sql, Big2DBCommandObject commandObject)
        {
            if (columnValues != null)
            {
                foreach (KeyValuePair<String, Object> c in columnValues)
                {
                    try
                    {
                        String k_strColName;
                        String k_strParaName;
                        Big2DBColInfoType k_dbType = ConvertType(c.Key, commandObject, out k_strColName, out k_strParaName);
                        // The Type is cast back to MySqlDbType and then boxed, so the "is
                        // MySqlDbType" test in ConvertEmptyToDBNull matches and the MySql-specific
                        // rules apply.
                        Object k_value = ConvertEmptyToDBNull((MySqlDbType)k_dbType.Type, c.Value);
                        sql.Parameters.Add((MySqlParameter)MakeDbParameter("@" + k_strParaName, k_strColName, k_dbType, k_value, DataRowVersion.Default));
                    }
                    catch
                    {
                        throw new Exception("Column Error[" + c.Key + "," + c.Value + "]");
                    }
                }

                // Runs once, after every entry has been added, and receives the command together
                // with the whole dictionary.
                MakeEmptyParameter(sql, columnValues);
            }
        }

        /// <summary>
        /// The returned reader keeps the connection busy until it is closed. MySql Connector allows
        /// one open reader per connection, so the caller must close it before running another
        /// command on the same Conn.
        /// </summary>
        public override IDataReader DbioExecuteReader(string sqlCommand, Dictionary<String, Object> columnValues, Big2DBCommandObject commandObject)
        {
            MySqlCommand sql = new MySqlCommand(sqlCommand, (MySqlConnection)commandObject.Conn, (MySqlTransaction)commandObject.DbTransaction);
            sql.CommandTimeout = commandObject.CommandTimeOut;
            AppendParameter(columnValues, sql, commandObject);
            return sql.ExecuteReader();
        }

        /// <summary>
        /// Prepends the text produced by MakeSqlStringForUpdate for commandObject.TableId to the
        /// caller's SQL. The combined text is then run through DbioExecuteQuery with the same
        /// dictionary, so both parts share one parameter set.
        /// </summary>
        public override void DbioExecuteQueryForUpdate(DataTable dt, string sqlCommand, Dictionary<String, Object> columnValues, Big2DBCommandObject commandObject)
        {
            DbioExecuteQuery(dt, MakeSqlStringForUpdate(commandObject.TableId, columnValues) + sqlCommand, columnValues, commandObject);
        }            

        /// <summary>
        /// Fill adds rows to the caller's table and does not clear it first. Columns are created
        /// from the result schema when the table lacks them.
        /// </summary>
        public override void DbioExecuteQuery(DataTable dt, string sqlCommand, Dictionary<String, Object> columnValues, Big2DBCommandObject commandObject)
        {
            MySqlDataAdapter sqlDA = new MySqlDataAdapter();
            sqlDA.SelectCommand = new MySqlCommand(sqlCommand, (MySqlConnection)commandObject.Conn, (MySqlTransaction)commandObject.DbTransaction);
            AppendParameter(columnValues, sqlDA.SelectCommand, commandObject);
            sqlDA.SelectCommand.CommandTimeout = commandObject.CommandTimeOut;
            sqlDA.Fill(dt);
        }

        /// <summary>
        /// Performs the same steps as DbioExecuteQuery. Setting the timeout before the parameters
        /// instead of after makes no difference to the result.
        /// </summary>
        public override void DbioExecuteQueryJoin(DataTable table, String sqlCommand, Dictionary<String, Object> columnValues, Big2DBCommandObject commandObject)
        {
            MySqlDataAdapter sqlDA = new MySqlDataAdapter();
            sqlDA.SelectCommand = new MySqlCommand(sqlCommand, (MySqlConnection)commandObject.Conn, (MySqlTransaction)commandObject.DbTransaction);
            sqlDA.SelectCommand.CommandTimeout = commandObject.CommandTimeOut;

            AppendParameter(columnValues, sqlDA.SelectCommand, commandObject);
            sqlDA.Fill(table);
        }

        /// <summary>
        /// Filling a DataSet creates one table per result set, named Table, Table1 and so on, so a
        /// multi-statement command yields several tables.
        /// </summary>
        public override void DbioExecuteQueryDataSet(DataSet ds, string sqlCommand, Dictionary<String, Object> columnValues, Big2DBCommandObject commandObject)
        {
            MySqlDataAdapter sqlDA = new MySqlDataAdapter();
            sqlDA.SelectCommand = new MySqlCommand(sqlCommand, (MySqlConnection)commandObject.Conn, (MySqlTransaction)commandObject.DbTransaction);

            AppendParameter(columnValues, sqlDA.SelectCommand, commandObject);
            sqlDA.SelectCommand.CommandTimeout = commandObject.CommandTimeOut;
            sqlDA.Fill(ds);
        }

        /// <summary>
        /// Returns the row count that ExecuteNonQuery reports for the statement.
        /// </summary>
        public override int DbioExecuteNonQuery(string sqlCommand, Dictionary<String, Object> columnValues, Big2DBCommandObject commandObject)
        {
            MySqlCommand sql = new MySqlCommand(sqlCommand, (MySqlConnection)commandObject.Conn, (MySqlTransaction)commandObject.DbTransaction);
            sql.CommandTimeout = commandObject.CommandTimeOut;
            AppendParameter(columnValues, sql, commandObject);
            return sql.ExecuteNonQuery();
        }

        /// <summary>
        /// ExecuteScalar returns the first column of the first row. It returns null when no row
        /// comes back and DBNull when the cell is SQL NULL.
        /// </summary>
        public override Object DbioExecuteScalar(string sqlCommand, Dictionary<String, Object> columnValues, Big2DBCommandObject commandObject)
        {
            MySqlCommand sql = new MySqlCommand(sqlCommand, (MySqlConnection)commandObject.Conn, (MySqlTransaction)commandObject.DbTransaction);
            sql.CommandTimeout = commandObject.CommandTimeOut;
            AppendParameter(columnValues, sql, commandObject);
            return sql.ExecuteScalar();
        }

        /// <summary>
        /// Works like DbioUpdateTable, but all types come from a single GetColInfoTypes lookup of
        /// commandObject.TableId instead of resolving each column. Columns missing from that map
        /// get no parameter. An empty TableId yields an empty map, so no column parameters are
        /// added at all.
        /// </summary>
        public override void DbioUpdateTableDirect(String insertCommand, String updateCommand, String deleteCommand, DataTable dt, Big2DBCommandObject commandObject)
        {
	        Dictionary<String, Big2DBColInfoType> k_dbType = GetColInfoTypes(commandObject);

            MySqlDataAdapter sqlDA = new MySqlDataAdapter();
            sqlDA.InsertCommand = new MySqlCommand(insertCommand, (MySqlConnection)commandObject.Conn, (MySqlTransaction)commandObject.DbTransaction);
            sqlDA.UpdateCommand = new MySqlCommand(updateCommand, (MySqlConnection)commandObject.Conn, (MySqlTransaction)commandObject.DbTransaction);
            sqlDA.DeleteCommand = new MySqlCommand(deleteCommand, (MySqlConnection)commandObject.Conn, (MySqlTransaction)commandObject.DbTransaction);

            Big2DBColInfoType k_colInfoType;
            foreach (DataColumn dc in dt.Columns)
            {
                if (k_dbType.ContainsKey(dc.ColumnName))
                {
                    k_colInfoType = k_dbType[dc.ColumnName];

                    sqlDA.InsertCommand.Parameters.Add((MySqlParameter)MakeDbParameter("@" + dc.ColumnName, dc.ColumnName, k_colInfoType, null, DataRowVersion.Current));
                    sqlDA.UpdateCommand.Parameters.Add((MySqlParameter)MakeDbParameter("@" + dc.ColumnName, dc.ColumnName, k_colInfoType, null, DataRowVersion.Current));
                }
            }

            // Delete, Update 문에 대하여 @Original_... 칼럼 Parameter 처리
            String k_Original_Paramter = "@Original_";

            // The text after @Original_ is used directly as both the map key and SourceColumn. It
            // must match the information_schema column name exactly, because the dictionary uses
            // the default case-sensitive comparer. Unknown names are skipped without any error.
            if (updateCommand.IndexOf(k_Original_Paramter) > 0)
            {
                String[] sqlSplitOriginal = updateCommand.Split(new char[] { ';', ' ', '\t', '\n', '\r' }, StringSplitOptions.RemoveEmptyEntries);
                for (int i = 0; i < sqlSplitOriginal.Length; i++)
                {
                    if (sqlSplitOriginal[i].StartsWith(k_Original_Paramter))
                    {
                        string k_strOriginalCol = sqlSplitOriginal[i].Substring(k_Original_Paramter.Length);
                        if (k_dbType.ContainsKey(k_strOriginalCol))
                        {
                            k_colInfoType = k_dbType[k_strOriginalCol];

                            sqlDA.UpdateCommand.Parameters.Add((MySqlParameter)MakeDbParameter(sqlSplitOriginal[i], k_strOriginalCol, k_colInfoType, null, DataRowVersion.Original));
                        }
                    }
                }
            }

            if (deleteCommand.IndexOf(k_Original_Paramter) > 0)
            {
                String[] sqlSplitOriginal = deleteCommand.Split(new char[] { ';', ' ', '\t', '\n', '\r' }, StringSplitOptions.RemoveEmptyEntries);
                for (int i = 0; i < sqlSplitOriginal.Length; i++)
                {
                    if (sqlSplitOriginal[i].StartsWith(k_Original_Paramter))
                    {
                        string k_strOriginalCol = sqlSplitOriginal[i].Substring(k_Original_Paramter.Length);
                        if (k_dbType.ContainsKey(k_strOriginalCol))
                        {
                            k_colInfoType = k_dbType[k_strOriginalCol];
                            sqlDA.DeleteCommand.Parameters.Add((MySqlParameter)MakeDbParameter(sqlSplitOriginal[i], k_strOriginalCol, k_colInfoType, null, DataRowVersion.Original));
                        }
                    }
                }
            }

            sqlDA.Update(dt);
        }

        /// <summary>
        /// Does not query the schema. For each name returned by GetParameterNameAndIsNumberType,
        /// the parameter type is chosen from the DataTable column: DateTime maps to DateTime,
        /// byte[] maps to VarBinary, and any other type maps to Decimal when the pair's flag is
        /// true or VarChar when it is false. Every name must be a column of dt, because
        /// dt.Columns[name] returns null for unknown names and reading DataType would then throw.
        /// </summary>
        public override void DbioUpdateTableDirectSimple(String insertCommand, String updateCommand, String deleteCommand, List<String> listNumberTypeColName, DataTable dt, Big2DBCommandObject commandObject)
        {
            MySqlDataAdapter sqlDA = new MySqlDataAdapter();
            sqlDA.InsertCommand = new MySqlCommand(insertCommand, (MySqlConnection)commandObject.Conn, (MySqlTransaction)commandObject.DbTransaction);
            sqlDA.UpdateCommand = new MySqlCommand(updateCommand, (MySqlConnection)commandObject.Conn, (MySqlTransaction)commandObject.DbTransaction);
            sqlDA.DeleteCommand = new MySqlCommand(deleteCommand, (MySqlConnection)commandObject.Conn, (MySqlTransaction)commandObject.DbTransaction);

            foreach (KeyValuePair<String, Boolean> k_item in GetParameterNameAndIsNumberType(insertCommand, listNumberTypeColName))
            {
                // For example, a string column whose flag is true gets a Decimal parameter named
                // ParameterPrefix plus the column name, with size 0. The row value is then
                // converted to that type when the command runs.
                if (dt.Columns[k_item.Key].DataType == typeof(DateTime))
                {
                    sqlDA.InsertCommand.Parameters.Add(new MySqlParameter(ParameterPrefix + k_item.Key, MySqlDbType.DateTime, 0, ParameterDirection.Input, false, 0, 0, k_item.Key, DataRowVersion.Current, null));
                }
                else if (dt.Columns[k_item.Key].DataType == typeof(Byte[]))
                {
                    sqlDA.InsertCommand.Parameters.Add(new MySqlParameter(ParameterPrefix + k_item.Key, MySqlDbType.VarBinary, 0, ParameterDirection.Input, false, 0, 0, k_item.Key, DataRowVersion.Current, null));
                }
                else
                {
                    sqlDA.InsertCommand.Parameters.Add(new MySqlParameter(ParameterPrefix + k_item.Key, k_item.Value ? MySqlDbType.Decimal : MySqlDbType.VarChar, 0, ParameterDirection.Input, false, 0, 0, k_item.Key, DataRowVersion.Current, null));
                }
            }

            foreach (KeyValuePair<String, Boolean> k_item in GetParameterNameAndIsNumberType(updateCommand, listNumberTypeColName))
            {
                if (dt.Columns[k_item.Key].DataType == typeof(DateTime))
                {
                    sqlDA.UpdateCommand.Parameters.Add(new MySqlParameter(ParameterPrefix + k_item.Key, MySqlDbType.DateTime, 0, ParameterDirection.Input, false, 0, 0, k_item.Key, DataRowVersion.Current, null));
                }
                else if (dt.Columns[k_item.Key].DataType == typeof(Byte[]))
                {
                    sqlDA.UpdateCommand.Parameters.Add(new MySqlParameter(ParameterPrefix + k_item.Key, MySqlDbType.VarBinary, 0, ParameterDirection.Input, false, 0, 0, k_item.Key, DataRowVersion.Current, null));
                }
                else
                {
                    sqlDA.UpdateCommand.Parameters.Add(new MySqlParameter(ParameterPrefix + k_item.Key, k_item.Value ? MySqlDbType.Decimal : MySqlDbType.VarChar, 0, ParameterDirection.Input, false, 0, 0, k_item.Key, DataRowVersion.Current, null));
                }
            }

            // Delete parameters read DataRowVersion.Original, because a deleted row's Current
            // values can no longer be read.
            foreach (KeyValuePair<String, Boolean> k_item in GetParameterNameAndIsNumberType(deleteCommand, listNumberTypeColName))
            {
                if (dt.Columns[k_item.Key].DataType == typeof(DateTime))
                {
                    sqlDA.DeleteCommand.Parameters.Add(new MySqlParameter(ParameterPrefix + k_item.Key, MySqlDbType.DateTime, 0, ParameterDirection.Input, false, 0, 0, k_item.Key, DataRowVersion.Original, null));
                }
                else if (dt.Columns[k_item.Key].DataType == typeof(Byte[]))
                {
                    sqlDA.DeleteCommand.Parameters.Add(new MySqlParameter(ParameterPrefix + k_item.Key, MySqlDbType.VarBinary, 0, ParameterDirection.Input, false, 0, 0, k_item.Key, DataRowVersion.Original, null));
                }
                else
                {
                    sqlDA.DeleteCommand.Parameters.Add(new MySqlParameter(ParameterPrefix + k_item.Key, k_item.Value ? MySqlDbType.Decimal : MySqlDbType.VarChar, 0, ParameterDirection.Input, false, 0, 0, k_item.Key, DataRowVersion.Original, null));
                }
            }

            sqlDA.Update(dt);
        }

        /// <summary>
        /// When an argument table is given, the parameters are declared once from its column types.
        /// Then, for each argument row, their values are set and Fill runs, so dt collects the
        /// results of every row. An argument table with no rows runs no query. A null argument
        /// table runs the SQL once without parameters.
        /// </summary>
        public override void DbioExecuteDirectQuery(DataTable dt, string sqlCommand, DataTable tableArgument, Big2DBCommandObject commandObject)
        {
            MySqlDataAdapter sqlDA = new MySqlDataAdapter();
            sqlDA.SelectCommand = new MySqlCommand(sqlCommand, (MySqlConnection)commandObject.Conn, (MySqlTransaction)commandObject.DbTransaction);
	        sqlDA.SelectCommand.CommandTimeout = commandObject.CommandTimeOut;
            if (tableArgument != null)
            {
                DirectAppendParameter(sqlDA.SelectCommand, sqlCommand, tableArgument);
                foreach (DataRow dr in tableArgument.Rows)
                {
                    foreach (DataColumn dc in tableArgument.Columns)
                    {
                        // DirectAppendParameter creates parameters only for columns whose marker
                        // appears in the SQL, so this Contains check skips the other argument
                        // columns.
                        if (sqlDA.SelectCommand.Parameters.Contains("@" + dc.ColumnName))
                            sqlDA.SelectCommand.Parameters["@" + dc.ColumnName].Value = dr[dc.ColumnName];
                    }
                    sqlDA.Fill(dt);
                }
            }
            else
            {
                sqlDA.Fill(dt);
            }
        }            

        /// <summary>
        /// Runs sqlCommand once for every row of dt by using it as an adapter insert command. The
        /// parameter types are chosen in the same way as in DbioUpdateTableDirectSimple.
        /// </summary>
        public override void DbioExecuteDirectQuerySimple(DataTable dt, string sqlCommand, List<String> listNumberTypeColName, Big2DBCommandObject commandObject)
        {
            MySqlDataAdapter sqlDA = new MySqlDataAdapter();
            sqlDA.InsertCommand = new MySqlCommand(sqlCommand, (MySqlConnection)commandObject.Conn, (MySqlTransaction)commandObject.DbTransaction);
            sqlDA.InsertCommand.CommandTimeout = commandObject.CommandTimeOut;

            foreach (KeyValuePair<String, Boolean> k_item in GetParameterNameAndIsNumberType(sqlCommand, listNumberTypeColName))
            {
                if (dt.Columns[k_item.Key].DataType == typeof(DateTime))
                {
                    sqlDA.InsertCommand.Parameters.Add(new MySqlParameter(ParameterPrefix + k_item.Key, MySqlDbType.DateTime, 0, ParameterDirection.Input, false, 0, 0, k_item.Key, DataRowVersion.Current, null));
                }
                else if (dt.Columns[k_item.Key].DataType == typeof(Byte[]))
                {
                    sqlDA.InsertCommand.Parameters.Add(new MySqlParameter(ParameterPrefix + k_item.Key, MySqlDbType.VarBinary, 0, ParameterDirection.Input, false, 0, 0, k_item.Key, DataRowVersion.Current, null));
                }
                else
                {
                    sqlDA.InsertCommand.Parameters.Add(new MySqlParameter(ParameterPrefix + k_item.Key, k_item.Value ? MySqlDbType.Decimal : MySqlDbType.VarChar, 0, ParameterDirection.Input, false, 0, 0, k_item.Key, DataRowVersion.Current, null));
                }
            }

            // AcceptChanges first sets every row to Unchanged, which SetAdded requires; rows that
            // were in the Deleted state are removed for good at this step. Marking each remaining
            // row Added then makes Update send every row to InsertCommand, whatever its earlier
            // state.
            dt.AcceptChanges();
            foreach (Object o in dt.Rows)
            {
                ((DataRow)o).SetAdded();
            }
            sqlDA.Update(dt);
        }

        /// <summary>
        /// DirectConnection interface - 파라미터를 Bind시켜준다
        /// </summary>
        /// <param name="sql"></param>
        /// <param name="sqlCommand"></param>
        /// <param name="tableArgument"></param>
        private void DirectAppendParameter(MySqlCommand sql, String sqlCommand, DataTable tableArgument)
        {
            // The check is a plain substring search, so a column named ID also matches text
            // containing "@ID_NO". In that case a parameter "@ID" is still added. Parameters are
            // declared without values, and the callers assign the values from a row afterwards.
            foreach (DataColumn dc in tableArgument.Columns)
            {
                int iPos = sqlCommand.IndexOf("@" + dc.ColumnName);
                if (iPos >= 0)
                {
                    MySqlDbType dbType;

                    // The type choice is based on the CLR type's full name. For example, an Int32
                    // column gives "System.Int32", which falls to the default branch and becomes
                    // Decimal, as do every other non-string and non-DateTime type.
                    switch (dc.DataType.ToString())
                    {
                        case "System.String":
                            dbType = MySqlDbType.String;
                            break;
                        case "System.DateTime":
                            dbType = MySqlDbType.DateTime;
                            break;
                        default:
                            dbType = MySqlDbType.Decimal;
                            break;
                    }

                    sql.Parameters.Add(new MySqlParameter("@" + dc.ColumnName, dbType, 0, ParameterDirection.Input, false, 0, 0, dc.ColumnName, DataRowVersion.Default, null));
                }
            }
        }

        /// <summary>
        /// Values are bound only when the argument table has exactly one row. With a null table, no
        /// rows or several rows, the SQL runs with no parameters at all.
        /// </summary>
        public override Int32 DbioExecuteDirectNonQuery(string sqlCommand, DataTable tableArgument, Big2DBCommandObject commandObject)
        {
            MySqlCommand sql = new MySqlCommand(sqlCommand, (MySqlConnection)commandObject.Conn, (MySqlTransaction)commandObject.DbTransaction);
            sql.CommandTimeout = commandObject.CommandTimeOut;
            if (tableArgument != null && tableArgument.Rows.Count == 1)
            {
                DirectAppendParameter(sql, sqlCommand, tableArgument);

                DataRow dr = tableArgument.Rows[0];

                foreach (DataColumn dc in tableArgument.Columns)
                {
                    if (sql.Parameters.Contains("@" + dc.ColumnName))
                        sql.Parameters["@" + dc.ColumnName].Value = dr[dc.ColumnName];
                }

                return sql.ExecuteNonQuery();
            }
            else
            {
                return sql.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Follows the same one-row rule as DbioExecuteDirectNonQuery. Any other argument table
        /// runs the scalar query without parameters.
        /// </summary>
        public override Object DbioExecuteDirectScalar(string sqlCommand, DataTable tableArgument, Big2DBCommandObject commandObject)
        {
            MySqlCommand sql = new MySqlCommand(sqlCommand, (MySqlConnection)commandObject.Conn, (MySqlTransaction)commandObject.DbTransaction);
            sql.CommandTimeout = commandObject.CommandTimeOut;
	        if (tableArgument != null && tableArgument.Rows.Count == 1)
	        {
		        DirectAppendParameter(sql, sqlCommand, tableArgument);

		        DataRow dr = tableArgument.Rows[0];

		        foreach( DataColumn dc in tableArgument.Columns)
		        {
			        if (sql.Parameters.Contains("@" + dc.ColumnName))
				        sql.Parameters["@" + dc.ColumnName].Value = dr[dc.ColumnName];
		        }

                return sql.ExecuteScalar();
	        }
	        else
	        {
                return sql.ExecuteScalar();
	        }
        }

        /// <summary>
        /// Takes no parameters. The open-reader rule for the connection applies as it does for
        /// DbioExecuteReader.
        /// </summary>
        public override IDataReader DbioExecuteDirectReader(string sqlCommand, Big2DBCommandObject commandObject)
        {
            MySqlCommand sql = new MySqlCommand(sqlCommand, (MySqlConnection)(commandObject.Conn), (MySqlTransaction)(commandObject.DbTransaction));
            sql.CommandTimeout = commandObject.CommandTimeOut;
            return sql.ExecuteReader();
        }

        public override void DbioExecuteDirectQueryDataSet(DataSet ds, string sqlCommand, Big2DBCommandObject commandObject)
        {
            MySqlDataAdapter mysqlDA = new MySqlDataAdapter()
            {
                SelectCommand = new MySqlCommand(sqlCommand, (MySqlConnection)commandObject.Conn, (MySqlTransaction)commandObject.DbTransaction)
            };
            mysqlDA.SelectCommand.CommandTimeout = commandObject.CommandTimeOut;
            mysqlDA.Fill(ds);
        }
        #endregion

        /// <summary>
        /// Builds a map from column name to type information for commandObject.TableId. The table
        /// is looked up only in the current schema returned by DATABASE(). An empty TableId returns
        /// an empty map without querying.
        /// </summary>
        public override Dictionary<String, Big2DBColInfoType> GetColInfoTypes(Big2DBCommandObject commandObject)
        {
            Dictionary<String, Big2DBColInfoType> k_dictionaryDBType = new Dictionary<String, Big2DBColInfoType>();
	        if(String.IsNullOrEmpty(commandObject.TableId))
            {
		        return k_dictionaryDBType;
	        }

            MySqlDataAdapter sqlDA = new MySqlDataAdapter();
            DataTable sqlDT = new DataTable(commandObject.TableId);
            sqlDA.SelectCommand = new MySqlCommand(@"
SELECT  

	COL.TABLE_NAME   		TABLENAME
	,COL.TABLE_SCHEMA        'OWNER'
	,COL.COLUMN_NAME			COLNAME
	,COL.ORDINAL_POSITION		SORTINDEX
	,COL.DATA_TYPE              		DATATYPE
	,CASE  
	    WHEN  COL.NUMERIC_PRECISION IS NULL
		THEN   COL.CHARACTER_MAXIMUM_LENGTH
		ELSE   COL.NUMERIC_PRECISION
	 END		   		                    LEN
	,COL.NUMERIC_SCALE            PCSNLEN


	,CASE  
	    WHEN  COL.IS_NULLABLE = 'YES' 
		THEN  'Y'
		ELSE  'N'
	 END		   		NULLABLEYN

FROM  information_schema.columns  COL

WHERE 

	COL.TABLE_NAME 		= @TABLE_NAME  
 AND COL.TABLE_SCHEMA = DATABASE()

ORDER BY  COL.TABLE_NAME	, COL.ORDINAL_POSITION  ",
(MySqlConnection)commandObject.Conn, (MySqlTransaction)commandObject.DbTransaction);
            sqlDA.SelectCommand.Parameters.AddWithValue("@TABLE_NAME", commandObject.TableId);
            sqlDA.Fill(sqlDT);

            // The parsing also accepts forms such as "char(12)" or "int unsigned" by cutting at
            // the first '(' and then at the first space. For example, "int unsigned" becomes
            // "int". Because the test is i > 0, a leading '(' or space is never cut.
            foreach (DataRow dr in sqlDT.Rows)
            {
                // ex : CHAR(12)    
                string typeName = ((String)dr["DATATYPE"]).Trim();
                int i = typeName.IndexOf("(");
                if (i > 0) typeName = typeName.Substring(0, i);
                i = typeName.IndexOf(" ");
                if (i > 0) typeName = typeName.Substring(0, i);
                
                // Each entry gets length, precision and scale of 0. MakeDbParameter therefore
                // builds non-blob parameters from this map with size 0 and lets the driver use the
                // value's own size.
                Int32 len = 0;
                Byte precision = 0;
                Byte scale = 0;

                // Dictionary.Add throws on a duplicate key. Within one table of one schema,
                // information_schema lists each column name once.
                k_dictionaryDBType.Add((String)dr["COLNAME"], new Big2DBColInfoType(ConvertNameToType(typeName), len, precision, scale));
            }

            return k_dictionaryDBType;
        }

        /// <summary>
        /// 데이터 타입 이름으로 Type 정보를 구한다 
        /// </summary>
        /// <param name="typeName">데이터 타입 이름</param>
        /// <returns></returns>
        private MySqlDbType ConvertNameToType(String typeName)
        {
            // The match ignores case because of ToUpper. Any name not listed falls to String.
            // BOOL, BOOLEAN and TINYINT all become Byte, while BLOB and IMAGE become LongBlob.
            switch (typeName.ToUpper())
            {
                case "CHAR":
                    return MySqlDbType.String;
                case "VARCHAR":
                    return MySqlDbType.VarChar;
                case "DATE":
                    return MySqlDbType.Date;
                case "DATETIME":
                    return MySqlDbType.DateTime;
                case "NUMERIC":
                case "DECIMAL":
                case "DEC":
                case "FIXED":
                    return MySqlDbType.Decimal;
                case "YEAR":
                    return MySqlDbType.Year;
                case "TIME":
                    return MySqlDbType.Time;
                case "TIMESTAMP":
                    return MySqlDbType.Timestamp;
                case "SET":
                    return MySqlDbType.Set;
                case "ENUM":
                    return MySqlDbType.Enum;
                case "BIT":
                    return MySqlDbType.Bit;
                case "TINYINT":
                    return MySqlDbType.Byte;
                case "BOOL":
                case "BOOLEAN":
                    return MySqlDbType.Byte;
                case "SMALLINT":
                    return MySqlDbType.Int16;
                case "MEDIUMINT":
                    return MySqlDbType.Int24;
                case "INTEGER":
                case "INT":
                    return MySqlDbType.Int32;
                case "SERIAL":
                    return MySqlDbType.UInt64;
                case "BIGINT":
                    return MySqlDbType.Int64;
                case "FLOAT":
                    return MySqlDbType.Float;
                case "DOUBLE":
                    return MySqlDbType.Double;
                case "REAL":
                    return MySqlDbType.Double;
                case "TEXT":
                    return MySqlDbType.Text;
                case "BLOB":
                    return MySqlDbType.LongBlob;
                case "IMAGE":
                    return MySqlDbType.LongBlob;
                case "LONGBLOB":
                    return MySqlDbType.LongBlob;
                case "LONGTEXT":
                    return MySqlDbType.LongText;
                case "MEDIUMBLOB":
                    return MySqlDbType.MediumBlob;
                case "MEDIUMTEXT":
                    return MySqlDbType.MediumText;
                case "TINYBLOB":
                    return MySqlDbType.TinyBlob;
                case "TINYTEXT":
                    return MySqlDbType.TinyText;
                case "BINARY":
                    return MySqlDbType.Binary;
                case "VARBINARY":
                    return MySqlDbType.VarBinary;
                default:
                    return MySqlDbType.String;
            }
        }

        /// <summary>
        /// String and Text types keep the value unchanged, so an empty string stays an empty
        /// string. For the four blob types, an empty string becomes a zero-length byte array. Every
        /// other type, and any dbType that is not a MySqlDbType, is handled by the base class.
        /// </summary>
        public override Object ConvertEmptyToDBNull(Object dbType, Object value)
        {
            if (dbType is MySqlDbType)
            {
                MySqlDbType eMySql = (MySqlDbType)dbType;
                if ((eMySql == MySqlDbType.VarString) || (eMySql == MySqlDbType.VarChar) || (eMySql == MySqlDbType.String))
                {
                    return value;
                }
                else if (eMySql == MySqlDbType.Text)
                {
                    return value;
                }
                else if ((eMySql == MySqlDbType.Blob) || (eMySql == MySqlDbType.TinyBlob) || (eMySql == MySqlDbType.MediumBlob) || (eMySql == MySqlDbType.LongBlob))
                {
                    return (value is String && ((String)value).Length < 1) ? System.Text.Encoding.Default.GetBytes("") : value;
                }
            }

            return base.ConvertEmptyToDBNull(dbType, value);
        }

        /// <summary>
        /// Has three paths. With no type, a byte[] value gets a LongBlob parameter sized to its
        /// length, and any other value lets MySqlParameter infer the type. Blob and LongBlob with a
        /// null or DBNull value get a typed parameter with no size; adapter commands use this path
        /// because they pass a null value. Any other Blob or LongBlob value is cast to byte[], so a
        /// string value throws InvalidCastException.
        /// </summary>
        public override Object MakeDbParameter(String paraName, String colName, Big2DBColInfoType dbType, Object value, DataRowVersion rowVersion)
        {
            if (dbType == null)
            {
                if (value is Byte[])
                {
                    return new MySqlParameter(paraName, MySqlDbType.LongBlob, ((Byte[])value).Length, ParameterDirection.Input, false, 0, 0, colName, rowVersion, value);
                }
                else
                {
                    return new MySqlParameter(paraName, value) { SourceColumn = colName, SourceVersion = rowVersion };
                }
            }
            else if ((MySqlDbType)dbType.Type == MySqlDbType.Blob || (MySqlDbType)dbType.Type == MySqlDbType.LongBlob)
            {
                if (value == null || value is DBNull)
                {
                    return new MySqlParameter(paraName, (MySqlDbType)dbType.Type) { SourceColumn = colName, SourceVersion = rowVersion, Value = value };
                }
                return new MySqlParameter(paraName, (MySqlDbType)dbType.Type, ((Byte[])value).Length, ParameterDirection.Input, false, dbType.Precision, dbType.Scale, colName, rowVersion, value);
            }
            else
            {
                // MediumBlob and TinyBlob reach this branch and take their size from dbType.Length
                // instead of from the value.
                return new MySqlParameter(paraName, (MySqlDbType)dbType.Type, dbType.Length, ParameterDirection.Input, false, dbType.Precision, dbType.Scale, colName, rowVersion, value);
            }
        }

        /// <summary>
        /// Maps a logical type name, ignoring case, to a MySqlDbType. A strLen that is empty or not
        /// a number gives a length of 0, because TryParse sets 0 on failure. For example,
        /// ("NUMBER", "10", "2") returns Decimal with length 10, precision 0 and scale 0. Unknown
        /// names become VarChar.
        /// </summary>
        public override Big2DBColInfoType GetTypeByLogicalDataType(String strLogicalDataType, String strLen, String strPcsnLen)
        {
            MySqlDbType type;
            
            Int32 len;
            Int32.TryParse(strLen, out len);
            Int32 precision;
            Int32.TryParse(strPcsnLen, out precision);

            switch (strLogicalDataType.ToLower())
            { 
                case "char":
                    type = MySqlDbType.String;
                    break;
                case "varchar":
                    type = MySqlDbType.VarChar;
                    break;
                case "nchar":
                    type = MySqlDbType.VarString;
                    break;
                case "nvarchar":
                    type = MySqlDbType.VarChar;
                    break;
                case "datetime":
                    type = MySqlDbType.DateTime;
                    break;
                case "blob":
                case "image":
                case "longblob":
                case "tinyblob":
                case "mediumblob":
                    type = MySqlDbType.LongBlob;
                    break;
                case "decimal":
                case "double":
                case "number":
                case "int":
                    type = MySqlDbType.Decimal;
                    break;
                default:
                    type = MySqlDbType.VarChar;
                    break;
            }

            return new Big2DBColInfoType(type, len, 0, 0);
        }
    }
}
