/*
 * Implements the MariaDB data access layer on the MySql.Data client, behind the Big2DBDataProvider
 * contract. Every command is built on the connection and transaction carried by the
 * Big2DBCommandObject, so the caller must open the connection and start any transaction before
 * calling in. Queries fill a DataTable or DataSet through a MySqlDataAdapter, and saves call
 * adapter.Update, which runs the insert, update or delete command for each changed row. Parameter
 * types come from three places: column metadata read from information_schema, the base class
 * helpers GetType and ConvertType, or the .NET column type plus a caller-supplied list of numeric
 * names. Named values from a dictionary pass through AppendParameter, and values from an argument
 * table pass through DirectAppendParameter.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using MySql.Data;
using MySql.Data.MySqlClient;

namespace FenlaVan.Data.Provider.MariaDB
{
    /// <summary>
    /// Holds no state of its own, so one instance can serve several command objects. Everything a
    /// call needs comes from the Big2DBCommandObject argument.
    /// </summary>
    public class Big2DataProviderMariaDB : Big2DBDataProvider
    {
        #region Constructor

        public Big2DataProviderMariaDB()
        {
        }

        #endregion

        #region Getters & Setters

        /// <summary>
        /// Fixed provider name reported for this back end.
        /// </summary>
        public override string DataProviderName
        {
            get
            {
                return "MariaDB";
            }
        }

        /// <summary>
        /// DBMS type code reported for this back end, with the same text as DataProviderName.
        /// </summary>
        public override string DbmsTypeCd
        {
            get
            {
                return "MariaDB";
            }
        }

        #endregion

        #region public override IDbConnection DbioConnection(string connectionString)

        /// <summary>
        /// Creates the connection but does not open it. The caller owns the connection's lifetime
        /// and then passes it back in through Big2DBCommandObject.Conn.
        /// </summary>
        public override IDbConnection DbioConnection(string connectionString)
        {
            MySqlConnection conn = new MySqlConnection(connectionString);

            return conn;
        }

        #endregion

        #region public override string Version

        /// <summary>
        /// to get the version.
        /// </summary>
        /// <returns></returns>
        public override string Version(Big2DBCommandObject commandObject)
        {
            // Runs SELECT VERSION() on the caller's connection and inside its transaction, if
            // there is one.
            DataTable dt = new DataTable("VERSION");
            new MySqlDataAdapter { SelectCommand = new MySqlCommand("SELECT VERSION()", (MySqlConnection)commandObject.Conn, (MySqlTransaction)commandObject.DbTransaction) }.Fill(dt);
            string version = "";
            // Returns the first cell of the first row as text, or an empty string when no row
            // comes back.
            if (dt != null && dt.Rows.Count > 0)
            {
                version = dt.Rows[0][0].ToString();
            }
            return version;
        }

        #endregion

        #region public override string CharSet

        /// <summary>
        /// To get the charset.
        /// </summary>
        /// <returns></returns>
        public override string CharSet(Big2DBCommandObject commandObject)
        {
            return "...";
        }

        #endregion

        #region public override void DbioUpdateTable(string insertCommand, string updateCommand, string deleteCommand, DataTable dt)

        /// <summary>
        /// To save it to a DB.
        /// </summary>
        /// <param name="insertCommand"></param>
        /// <param name="updateCommand"></param>
        /// <param name="deleteCommand"></param>
        /// <param name="dt"></param>
        public override void DbioUpdateTable(string insertCommand, string updateCommand, string deleteCommand, DataTable dt, Big2DBCommandObject commandObject)
        {
            // Each of the three commands is bound to the same connection and transaction, so rows
            // saved by Update commit or roll back together with the caller's other work.
            MySqlDataAdapter adapter = new MySqlDataAdapter();
            adapter.InsertCommand = new MySqlCommand(insertCommand, (MySqlConnection)commandObject.Conn, (MySqlTransaction)commandObject.DbTransaction);
            adapter.UpdateCommand = new MySqlCommand(updateCommand, (MySqlConnection)commandObject.Conn, (MySqlTransaction)commandObject.DbTransaction);
            adapter.DeleteCommand = new MySqlCommand(deleteCommand, (MySqlConnection)commandObject.Conn, (MySqlTransaction)commandObject.DbTransaction);

            #region for InsertCommand and UpdateCommand Parameter

            String parameterShortName;
            String parameterName;
            Big2DBColInfoType dbtype;

            // Every DataTable column gets a parameter named "@" plus the column name on both the
            // insert and update commands. Each one reads the Current row version, so the new
            // values are written.
            foreach (DataColumn wColumn in dt.Columns)
            {
                // A non-null type means the column is known under its own name; otherwise the
                // column may only appear in the SQL under an alias suffix.
                dbtype = GetType(wColumn.ColumnName, commandObject);
                if (dbtype != null)
                {
                    adapter.InsertCommand.Parameters.Add((MySqlParameter)MakeDbParameter("@" + wColumn.ColumnName, wColumn.ColumnName, dbtype, null, DataRowVersion.Current));
                    adapter.UpdateCommand.Parameters.Add((MySqlParameter)MakeDbParameter("@" + wColumn.ColumnName, wColumn.ColumnName, dbtype, null, DataRowVersion.Current));
                }
                else // OOO__ColumnName
                {
                    // The column is looked for as "@<column>__" inside the insert text. If it is
                    // not found there, the column gets no parameter at all.
                    int aliasPos = insertCommand.IndexOf("@" + wColumn.ColumnName + "__");
                    if (aliasPos >= 0)
                    {
                        // Takes the text from the alias onward and cuts it at the first semicolon
                        // or whitespace. For example, "@NAME__X, ..." yields the token
                        // "@NAME__X,"; the limit of 2 keeps the rest of the text as a single
                        // unread piece.
                        String[] strAliasName = insertCommand.Substring(aliasPos).Split(new char[] { ';', ' ', '\t', '\n', '\r' }, 2, StringSplitOptions.RemoveEmptyEntries);
                        // The leading "@" is dropped before ConvertType, which supplies the
                        // parameter name and the source column name used for the alias.
                        dbtype = ConvertType(strAliasName[0].Substring(1), commandObject, out parameterShortName, out parameterName);
                        adapter.InsertCommand.Parameters.Add((MySqlParameter)MakeDbParameter("@" + parameterName, parameterShortName, dbtype, null, DataRowVersion.Current));
                        adapter.UpdateCommand.Parameters.Add((MySqlParameter)MakeDbParameter("@" + parameterName, parameterShortName, dbtype, null, DataRowVersion.Current));
                    }
                }
            }
            #endregion

            // Parameters named "@Original_<column>" are bound to the row's Original version, so
            // WHERE clauses match the values the row had before it was edited. A match found at
            // index zero of the command text is not counted.
            String parameterHeader = "@Original_";
            // for UpdateCommand parameter
            if (updateCommand.IndexOf(parameterHeader) > 0)
            {
                // Splitting on semicolons and whitespace only means each @Original_ name must be
                // followed by one of those characters to be read as a clean token.
                String[] parameters = updateCommand.Split(new char[] { ';', ' ', '\t', '\n', '\r' }, StringSplitOptions.RemoveEmptyEntries);
                foreach (String parameter in parameters)
                {
                    if (parameter.StartsWith(parameterHeader))
                    {
                        // For example, "@Original_ID" gives "ID", which is then passed to
                        // ConvertType to get the type and the source column.
                        String strColumn = parameter.Substring(parameterHeader.Length);
                        dbtype = ConvertType(strColumn, commandObject, out parameterShortName, out parameterName);
                        // The token itself is kept as the parameter name, so it matches the
                        // placeholder text exactly.
                        adapter.UpdateCommand.Parameters.Add((MySqlParameter)MakeDbParameter(parameter, parameterShortName, dbtype, null, DataRowVersion.Original));
                    }
                }
            }
            // For DeleteCommand parameter
            if (deleteCommand.IndexOf(parameterHeader) > 0)
            {
                // Same scan as for the update command. Deleted rows only have an Original version,
                // which is why every parameter here reads Original.
                String[] parameters = deleteCommand.Split(new char[] { ';', ' ', '\t', '\n', '\r' }, StringSplitOptions.RemoveEmptyEntries);
                foreach (String parameter in parameters)
                {
                    if (parameter.StartsWith(parameterHeader))
                    {
                        String strColumn = parameter.Substring(parameterHeader.Length);
                        dbtype = ConvertType(strColumn, commandObject, out parameterShortName, out parameterName);
                        // The delete command gets only the @Original_ parameters. No
                        // Current-version parameters are added to it.
                        adapter.DeleteCommand.Parameters.Add((MySqlParameter)MakeDbParameter(parameter, parameterShortName, dbtype, null, DataRowVersion.Original));
                    }
                }
            }

            // The adapter picks the insert, update or delete command from each row's RowState.
            // Unchanged rows are skipped.
            adapter.Update(dt);
        }

        #endregion

        #region private void AppendParameter(Dictionary<String, Object> dic, MySqlCommand wCommand)

        /// <summary>
        /// To insert some parameters into our query.
        /// </summary>
        /// <param name="columnValues"></param>
        /// <param name="sql"></param>
        private void AppendParameter(Dictionary<String, Object> columnValues, MySqlCommand sql, Big2DBCommandObject commandObject)
        {
            // A null dictionary adds no parameters, and the command runs with whatever literal SQL
            // it has.
            if (columnValues != null)
            {
                foreach (KeyValuePair<String, Object> pair in columnValues)
                {
                    try
                    {
                        String parameterShortName;
                        String parameterName;
                        // ConvertType maps the dictionary key to a type, a parameter name and a
                        // source column.
                        Big2DBColInfoType dbtype = ConvertType(pair.Key, commandObject, out parameterShortName, out parameterName);

                        // For string types the value passes through unchanged; other types go to
                        // the base conversion (see ConvertEmptyToDBNull below).
                        Object value = ConvertEmptyToDBNull((MySqlDbType)dbtype.Type, pair.Value);

                        // DataRowVersion.Default is used because these parameters carry a fixed
                        // value and are not bound to rows.
                        sql.Parameters.Add((MySqlParameter)MakeDbParameter("@" + parameterName, parameterShortName, dbtype, value, DataRowVersion.Default));
                    }
                    catch
                    {
                        // Any failure while converting or adding is replaced by this exception
                        // naming the key and value, so the original exception and its stack trace
                        // are not kept.
                        throw new Exception("Column Error[" + pair.Key + "," + (pair.Value?.ToString()) + "]");
                    }
                }
                // Called once after all keys are added, with the same dictionary, so it sees the
                // whole set of values.
                MakeEmptyParameter(sql, columnValues);
            }
        }

        #endregion

        #region public override IDataReader DbioExecuteReader(string sqlCommand, Dictionary<String, Object> columnValues)

        public override IDataReader DbioExecuteReader(string sqlCommand, Dictionary<String, Object> columnValues, Big2DBCommandObject commandObject)
        {
            // Uses the command object's timeout, in seconds as ADO.NET defines it.
            MySqlCommand sql = new MySqlCommand(sqlCommand, (MySqlConnection)commandObject.Conn, (MySqlTransaction)commandObject.DbTransaction);
            sql.CommandTimeout = commandObject.CommandTimeOut;
            // Parameters are appended before execution, so every placeholder in the SQL must come
            // from the dictionary.
            AppendParameter(columnValues, sql, commandObject);

            // Returns an open reader. MySQL connections allow one open reader at a time, so the
            // caller must close it before running another command on this connection.
            return sql.ExecuteReader();
        }

        #endregion

        #region public override void DbioExecuteQueryForUpdate(DataTable dt, string sqlCommand, Dictionary<String, Object> columnValues)

        public override void DbioExecuteQueryForUpdate(DataTable dt, string sqlCommand, Dictionary<String, Object> columnValues, Big2DBCommandObject commandObject)
        {
            // Prepends the text built by MakeSqlStringForUpdate for the command object's TableId
            // to the caller's SQL, then runs the whole string as an ordinary query with the same
            // dictionary.
            DbioExecuteQuery(dt, MakeSqlStringForUpdate(commandObject.TableId, columnValues) + sqlCommand, columnValues, commandObject);
        }

        #endregion

        #region public override void DbioExecuteQuery(DataTable dt, string sqlCommand, Dictionary<String, Object> columnValues)

        public override void DbioExecuteQuery(DataTable dt, string sqlCommand, Dictionary<String, Object> columnValues, Big2DBCommandObject commandObject)
        {
            MySqlDataAdapter adapter = new MySqlDataAdapter();
            adapter.SelectCommand = new MySqlCommand(sqlCommand, (MySqlConnection)commandObject.Conn, (MySqlTransaction)commandObject.DbTransaction);
            AppendParameter(columnValues, adapter.SelectCommand, commandObject);
            adapter.SelectCommand.CommandTimeout = commandObject.CommandTimeOut;
            // Fill appends rows to dt. Existing rows are not cleared first, and rows are merged
            // only where dt has a primary key.
            adapter.Fill(dt);
        }

        #endregion

        #region public override void DbioExecuteQueryJoin(DataTable table, string sqlCommand, Dictionary<String, Object> columnValues)

        public override void DbioExecuteQueryJoin(DataTable table, string sqlCommand, Dictionary<String, Object> columnValues, Big2DBCommandObject commandObject)
        {
            MySqlDataAdapter adapter = new MySqlDataAdapter();
            adapter.SelectCommand = new MySqlCommand(sqlCommand, (MySqlConnection)commandObject.Conn, (MySqlTransaction)commandObject.DbTransaction);
            adapter.SelectCommand.CommandTimeout = commandObject.CommandTimeOut;
            AppendParameter(columnValues, adapter.SelectCommand, commandObject);
            // Same flow as DbioExecuteQuery, filling the given table.
            adapter.Fill(table);
        }

        #endregion

        #region public override void DbioExecuteQueryDataSet(DataSet ds, string sqlCommand, Dictionary<String, Object> columnValues)

        public override void DbioExecuteQueryDataSet(DataSet ds, string sqlCommand, Dictionary<String, Object> columnValues, Big2DBCommandObject commandObject)
        {
            MySqlDataAdapter adapter = new MySqlDataAdapter();
            adapter.SelectCommand = new MySqlCommand(sqlCommand, (MySqlConnection)commandObject.Conn, (MySqlTransaction)commandObject.DbTransaction);
            AppendParameter(columnValues, adapter.SelectCommand, commandObject);
            adapter.SelectCommand.CommandTimeout = commandObject.CommandTimeOut;
            // Fill on a DataSet creates or fills one table for each result set the SQL returns.
            adapter.Fill(ds);
        }

        #endregion

        #region public override int DbioExecuteNonQuery(string sqlCommand, Dictionary<String, Object> columnValues)

        public override int DbioExecuteNonQuery(string sqlCommand, Dictionary<String, Object> columnValues, Big2DBCommandObject commandObject)
        {
            MySqlCommand sql = new MySqlCommand(sqlCommand, (MySqlConnection)commandObject.Conn, (MySqlTransaction)commandObject.DbTransaction);
            sql.CommandTimeout = commandObject.CommandTimeOut;
            AppendParameter(columnValues, sql, commandObject);

            // Returns the affected-row count reported by the server.
            return sql.ExecuteNonQuery();
        }

        #endregion

        #region public override Object DbioExecuteScalar(string sqlCommand, Dictionary<String, Object> columnValues)

        public override Object DbioExecuteScalar(string sqlCommand, Dictionary<String, Object> columnValues, Big2DBCommandObject commandObject)
        {
            MySqlCommand sql = new MySqlCommand(sqlCommand, (MySqlConnection)commandObject.Conn, (MySqlTransaction)commandObject.DbTransaction);
            sql.CommandTimeout = commandObject.CommandTimeOut;
            AppendParameter(columnValues, sql, commandObject);

            // Returns the first column of the first row, or null when there is no row.
            return sql.ExecuteScalar();
        }

        #endregion

        #region public override void DbioUpdateTableDirect(string insertCommand, string updateCommand, string deleteCommand, DataTable dt)

        /// <summary>
        /// To save it to a DB.
        /// </summary>
        /// <param name="insertCommand"></param>
        /// <param name="updateCommand"></param>
        /// <param name="deleteCommand"></param>
        /// <param name="dt"></param>
        public override void DbioUpdateTableDirect(string insertCommand, string updateCommand, string deleteCommand, DataTable dt, Big2DBCommandObject commandObject)
        {
            // To find column infos.
            Dictionary<String, Big2DBColInfoType> wColInfoList = GetColInfoTypes(commandObject);

            // Unlike DbioUpdateTable, types come only from the table's information_schema metadata
            // (GetColInfoTypes). A column missing from it, or differing in case, since the
            // dictionary lookup is case-sensitive, gets no parameter.
            MySqlDataAdapter adapter = new MySqlDataAdapter();
            adapter.InsertCommand = new MySqlCommand(insertCommand, (MySqlConnection)commandObject.Conn, (MySqlTransaction)commandObject.DbTransaction);
            adapter.UpdateCommand = new MySqlCommand(updateCommand, (MySqlConnection)commandObject.Conn, (MySqlTransaction)commandObject.DbTransaction);
            adapter.DeleteCommand = new MySqlCommand(deleteCommand, (MySqlConnection)commandObject.Conn, (MySqlTransaction)commandObject.DbTransaction);

            #region for InsertCommand and UpdateCommand Parameter

            Big2DBColInfoType DbType;

            foreach (DataColumn wColumn in dt.Columns)
            {
                // Only DataTable columns found among the real table columns become insert and
                // update parameters. Extra computed columns are left out.
                if (wColInfoList.ContainsKey(wColumn.ColumnName))
                {
                    DbType = wColInfoList[wColumn.ColumnName];
                    adapter.InsertCommand.Parameters.Add((MySqlParameter)MakeDbParameter("@" + wColumn.ColumnName, wColumn.ColumnName, DbType, null, DataRowVersion.Current));
                    adapter.UpdateCommand.Parameters.Add((MySqlParameter)MakeDbParameter("@" + wColumn.ColumnName, wColumn.ColumnName, DbType, null, DataRowVersion.Current));
                }
            }

            #endregion

            // Parameters named "@Original_<column>" bind to the Original row version so WHERE
            // clauses match the values before the edit. A match at index zero of the command text
            // is not counted.
            String parameterHeader = "@Original_";
            // for UpdateCommand parameter
            if (updateCommand.IndexOf(parameterHeader) > 0)
            {
                String[] parameters = updateCommand.Split(new char[] { ';', ' ', '\t', '\n', '\r' }, StringSplitOptions.RemoveEmptyEntries);
                foreach (String parameter in parameters)
                {
                    if (parameter.StartsWith(parameterHeader))
                    {
                        String wColname = parameter.Substring(parameterHeader.Length);
                        // The name after the prefix must be a real column name. Otherwise that
                        // placeholder gets no parameter and the command will fail when it runs.
                        if (wColInfoList.ContainsKey(wColname))
                        {
                            DbType = wColInfoList[wColname];
                            adapter.UpdateCommand.Parameters.Add((MySqlParameter)MakeDbParameter(parameter, wColname, DbType, null, DataRowVersion.Original));
                        }
                    }
                }
            }
            // For DeleteCommand parameter
            if (deleteCommand.IndexOf(parameterHeader) > 0)
            {
                String[] parameters = deleteCommand.Split(new char[] { ';', ' ', '\t', '\n', '\r' }, StringSplitOptions.RemoveEmptyEntries);
                foreach (String parameter in parameters)
                {
                    if (parameter.StartsWith(parameterHeader))
                    {
                        String wColname = parameter.Substring(parameterHeader.Length);
                        if (wColInfoList.ContainsKey(wColname))
                        {
                            DbType = wColInfoList[wColname];
                            adapter.DeleteCommand.Parameters.Add((MySqlParameter)MakeDbParameter(parameter, wColname, DbType, null, DataRowVersion.Original));
                        }
                    }
                }
            }

            // Runs the insert, update or delete command for each row according to its RowState.
            adapter.Update(dt);
        }

        #endregion

        #region public override void DbioUpdateTableDirectSimple(string insertCommand, string updateCommand, string deleteCommand, List<String> listNumberTypeColName, DataTable dt)

        /// <summary>
        /// To save it to a DB without column info and inspect.
        /// precheck Is number type is C#, float, double, decimal, byte, sbyte, long, ulong, int, uint, short, ushort
        /// </summary>
        /// <param name="insertCommand"></param>
        /// <param name="updateCommand"></param>
        /// <param name="deleteCommand"></param>
        /// <param name="listNumberTypeColName"></param>
        /// <param name="dt"></param>
        public override void DbioUpdateTableDirectSimple(string insertCommand, string updateCommand, string deleteCommand, List<String> listNumberTypeColName, DataTable dt, Big2DBCommandObject commandObject)
        {
            // Types here are chosen without any metadata query: DateTime and byte[] columns follow
            // their .NET type, names in listNumberTypeColName become Decimal, and everything else
            // becomes VarChar.
            MySqlDataAdapter adapter = new MySqlDataAdapter();
            adapter.InsertCommand = new MySqlCommand(insertCommand, (MySqlConnection)commandObject.Conn, (MySqlTransaction)commandObject.DbTransaction);
            adapter.UpdateCommand = new MySqlCommand(updateCommand, (MySqlConnection)commandObject.Conn, (MySqlTransaction)commandObject.DbTransaction);
            adapter.DeleteCommand = new MySqlCommand(deleteCommand, (MySqlConnection)commandObject.Conn, (MySqlTransaction)commandObject.DbTransaction);

            String parameterName;
            Boolean isNumber;
            #region for InsertCommand and UpdateCommand Parameter

            // GetParameterNameAndIsNumberType returns the parameter names in the SQL, each paired
            // with whether it is in the numeric list. Each name must also be a column of dt; the
            // name lookup returns null for an unknown column, so the DataType read then throws.
            foreach (KeyValuePair<string, Boolean> nameIsNumberType in GetParameterNameAndIsNumberType(insertCommand, listNumberTypeColName))
            {
                parameterName = nameIsNumberType.Key;
                isNumber = nameIsNumberType.Value;

                // DateTime is checked before the numeric flag, so a DateTime column listed as
                // numeric is still sent as DateTime.
                if (dt.Columns[parameterName].DataType == typeof(DateTime))
                {
                    adapter.InsertCommand.Parameters.Add(new MySqlParameter(ParameterPrefix + parameterName, MySqlDbType.DateTime, 0, ParameterDirection.Input, false, 0, 0, parameterName, DataRowVersion.Current, null));
                }
                else if (dt.Columns[parameterName].DataType == typeof(Byte[]))
                {
                    adapter.InsertCommand.Parameters.Add(new MySqlParameter(ParameterPrefix + parameterName, MySqlDbType.VarBinary, 0, ParameterDirection.Input, false, 0, 0, parameterName, DataRowVersion.Current, null));
                }
                else
                {
                    // For example, "PRICE" in the number list becomes Decimal, while "NAME"
                    // becomes VarChar with size 0, leaving sizing to the value.
                    adapter.InsertCommand.Parameters.Add(new MySqlParameter(ParameterPrefix + parameterName, (isNumber) ? MySqlDbType.Decimal : MySqlDbType.VarChar, 0, ParameterDirection.Input, false, 0, 0, parameterName, DataRowVersion.Current, null));
                }
            }

            // Update parameters all read the Current version, including any in the WHERE clause.
            // Because no Original binding is made here, a key column must keep its value for an
            // update to match its row.
            foreach (KeyValuePair<string, Boolean> nameIsNumberType in GetParameterNameAndIsNumberType(updateCommand, listNumberTypeColName))
            {
                parameterName = nameIsNumberType.Key;
                isNumber = nameIsNumberType.Value;

                if (dt.Columns[parameterName].DataType == typeof(DateTime))
                {
                    adapter.UpdateCommand.Parameters.Add(new MySqlParameter(ParameterPrefix + parameterName, MySqlDbType.DateTime, 0, ParameterDirection.Input, false, 0, 0, parameterName, DataRowVersion.Current, null));
                }
                else if (dt.Columns[parameterName].DataType == typeof(Byte[]))
                {
                    adapter.UpdateCommand.Parameters.Add(new MySqlParameter(ParameterPrefix + parameterName, MySqlDbType.VarBinary, 0, ParameterDirection.Input, false, 0, 0, parameterName, DataRowVersion.Current, null));
                }
                else
                {
                    adapter.UpdateCommand.Parameters.Add(new MySqlParameter(ParameterPrefix + parameterName, (isNumber) ? MySqlDbType.Decimal : MySqlDbType.VarChar, 0, ParameterDirection.Input, false, 0, 0, parameterName, DataRowVersion.Current, null));
                }
            }
            // For DeleteCommand parameter
            foreach (KeyValuePair<string, Boolean> nameIsNumberType in GetParameterNameAndIsNumberType(deleteCommand, listNumberTypeColName))
            {
                // Delete parameters read the Original version, the only version a deleted row
                // still holds.
                parameterName = nameIsNumberType.Key;
                isNumber = nameIsNumberType.Value;

                if (dt.Columns[parameterName].DataType == typeof(DateTime))
                {
                    // Same type choice as for insert and update.
                    adapter.DeleteCommand.Parameters.Add(new MySqlParameter(ParameterPrefix + parameterName, MySqlDbType.DateTime, 0, ParameterDirection.Input, false, 0, 0, parameterName, DataRowVersion.Original, null));
                }
                else if (dt.Columns[parameterName].DataType == typeof(Byte[]))
                {
                    adapter.DeleteCommand.Parameters.Add(new MySqlParameter(ParameterPrefix + parameterName, MySqlDbType.VarBinary, 0, ParameterDirection.Input, false, 0, 0, parameterName, DataRowVersion.Original, null));
                }
                else
                {
                    adapter.DeleteCommand.Parameters.Add(new MySqlParameter(ParameterPrefix + parameterName, (isNumber) ? MySqlDbType.Decimal : MySqlDbType.VarChar, 0, ParameterDirection.Input, false, 0, 0, parameterName, DataRowVersion.Original, null));
                }
            }

            #endregion

            // Runs each changed row through the command that matches its RowState.
            adapter.Update(dt);
        }

        #endregion

        #region public override void DbioExecuteDirectQuery(DataTable dt, string sqlCommand, DataTable tableArgument)

        public override void DbioExecuteDirectQuery(DataTable dt, string sqlCommand, DataTable tableArgument, Big2DBCommandObject commandObject)
        {
            // Runs the same SELECT once per row of tableArgument, each time with that row's values
            // as parameters.
            MySqlDataAdapter al = new MySqlDataAdapter();
            al.SelectCommand = new MySqlCommand(sqlCommand, (MySqlConnection)commandObject.Conn, (MySqlTransaction)commandObject.DbTransaction);
            al.SelectCommand.CommandTimeout = commandObject.CommandTimeOut;
            #region SQL Parmater ... To insert tableArgument , @column1
            // With a null argument table the query runs once, without parameters.
            if (tableArgument != null)
            {
                // Parameters are created once; only their values change between rows.
                DirectAppendParameter(al.SelectCommand, sqlCommand, tableArgument);
                foreach (DataRow wRow in tableArgument.Rows)
                {
                    foreach (DataColumn wColumn in tableArgument.Columns)
                    {
                        if (al.SelectCommand.Parameters.Contains("@" + wColumn.ColumnName))
                            ((MySqlParameter)al.SelectCommand.Parameters["@" + wColumn.ColumnName]).Value = wRow[wColumn.ColumnName];
                    }
                    // Each row's results are appended into dt, so dt ends up with the combined
                    // results of every run. With an argument table that has no rows, Fill is never
                    // called and dt is left as it was.
                    al.Fill(dt);
                }
            }
            else
            {
                // Without arguments the SQL must contain no placeholders.
                al.Fill(dt);
            }
            #endregion
        }

        #endregion

        #region public override void DbioExecuteDirectQuerySimple(DataTable dt, string sqlCommand, List<String> listNumberTypeColName)

        /// <summary>
        /// To execute and save a DataTable to a DB without column info and inspect.
        /// </summary>
        /// <param name="dt">dataTable</param>
        /// <param name="sqlCommand">insert sql command</param>
        /// <param name="listNumberTypeColName">sql command's parameter name</param>
        public override void DbioExecuteDirectQuerySimple(DataTable dt, string sqlCommand, List<String> listNumberTypeColName, Big2DBCommandObject commandObject)
        {
            MySqlDataAdapter adapter = new MySqlDataAdapter();
            adapter.InsertCommand = new MySqlCommand(sqlCommand, (MySqlConnection)commandObject.Conn, (MySqlTransaction)commandObject.DbTransaction);
            adapter.InsertCommand.CommandTimeout = commandObject.CommandTimeOut;
            #region for InsertCommand and UpdateCommand Parameter

            String parameterName;
            Boolean isNumber;
            // Same type choice as DbioUpdateTableDirectSimple: DateTime, then byte[], then Decimal
            // or VarChar from the numeric list.
            foreach (KeyValuePair<string, Boolean> nameIsNumberType in GetParameterNameAndIsNumberType(sqlCommand, listNumberTypeColName))
            {
                parameterName = nameIsNumberType.Key;
                isNumber = nameIsNumberType.Value;

                // Each parameter name must be a column of dt; otherwise the name lookup returns
                // null and reading DataType throws.
                if (dt.Columns[parameterName].DataType == typeof(DateTime))
                {
                    adapter.InsertCommand.Parameters.Add(new MySqlParameter(ParameterPrefix + parameterName, MySqlDbType.DateTime, 0, ParameterDirection.Input, false, 0, 0, parameterName, DataRowVersion.Current, null));
                }
                else if (dt.Columns[parameterName].DataType == typeof(Byte[]))
                {
                    adapter.InsertCommand.Parameters.Add(new MySqlParameter(ParameterPrefix + parameterName, MySqlDbType.VarBinary, 0, ParameterDirection.Input, false, 0, 0, parameterName, DataRowVersion.Current, null));
                }
                else
                {
                    adapter.InsertCommand.Parameters.Add(new MySqlParameter(ParameterPrefix + parameterName, (isNumber) ? MySqlDbType.Decimal : MySqlDbType.VarChar, 0, ParameterDirection.Input, false, 0, 0, parameterName, DataRowVersion.Current, null));
                }
            }

            #endregion

            // AcceptChanges must come first because SetAdded works only on Unchanged rows. As a
            // side effect, rows already marked Deleted are removed here and are not inserted.
            dt.AcceptChanges();

            foreach (DataRow wRow in dt.Rows)
            {
                // Marking every row Added makes Update run the insert command for every row,
                // whatever its state was before the call.
                wRow.SetAdded();
            }

            // Only InsertCommand is set, which is enough because every remaining row is Added.
            adapter.Update(dt);
        }

        #endregion

        #region private void DirectAppendParameter(MySqlCommand sql, string sqlCommand, DataTable tableArgument)

        private void DirectAppendParameter(MySqlCommand sql, string sqlCommand, DataTable tableArgument)
        {
            // Adds one parameter for each argument column whose "@" name occurs in the SQL. Values
            // are filled in later by the caller.
            foreach (DataColumn wColumn in tableArgument.Columns)
            {
                // The test is a plain substring match, so a column "ID" also matches text such as
                // "@IDX".
                int aliasPos = sqlCommand.IndexOf("@" + wColumn.ColumnName);
                if (aliasPos >= 0)
                {
                    MySqlDbType dbType;
                    // Switches on the full .NET type name of the column.
                    switch (wColumn.DataType.ToString())
                    {
                        case "System.String":
                            dbType = MySqlDbType.String;
                            break;
                        case "System.DateTime":
                            dbType = MySqlDbType.DateTime;
                            break;
                        default:
                            // Every type other than string and DateTime, for example Int32,
                            // Boolean or byte[], is sent as Decimal.
                            dbType = MySqlDbType.Decimal;
                            break;
                    }
                    // Default row version and size 0: these parameters hold fixed values set by
                    // the caller.
                    sql.Parameters.Add(new MySqlParameter("@" + wColumn.ColumnName, dbType, 0, ParameterDirection.Input, false, 0, 0, wColumn.ColumnName, DataRowVersion.Default, null));
                }
            }
        }

        #endregion

        #region public override int DbioExecuteDirectNonQuery(string sqlCommand, DataTable tableArgument)

        /// <summary>
        /// To execute a sql command without column info
        /// </summary>
        /// <param name="sqlCommand"></param>
        /// <returns></returns>
        public override int DbioExecuteDirectNonQuery(string sqlCommand, DataTable tableArgument, Big2DBCommandObject commandObject)
        {
            MySqlCommand sql = new MySqlCommand(sqlCommand, (MySqlConnection)commandObject.Conn, (MySqlTransaction)commandObject.DbTransaction);
            sql.CommandTimeout = commandObject.CommandTimeOut;
            // Parameters are bound only when the argument table has exactly one row. With zero or
            // several rows, or none given, the SQL runs without parameters and must not contain
            // placeholders.
            if (tableArgument != null && tableArgument.Rows.Count == 1)
            {
                DirectAppendParameter(sql, sqlCommand, tableArgument);
                DataRow wRow = tableArgument.Rows[0];
                foreach (DataColumn wColumn in tableArgument.Columns)
                {
                    if (sql.Parameters.Contains("@" + wColumn.ColumnName))
                        ((MySqlParameter)sql.Parameters["@" + wColumn.ColumnName]).Value = wRow[wColumn.ColumnName];
                }
                // Returns the affected-row count for the single bound row.
                return sql.ExecuteNonQuery();
            }
            else
            {
                // Runs the SQL as written, with no parameters.
                return sql.ExecuteNonQuery();
            }
        }

        #endregion

        #region public override Object DbioExecuteDirectScalar(string sqlCommand, DataTable tableArgument)

        /// <summary>
        /// To execute a sql command without column info
        /// </summary>
        /// <param name="sqlCommand"></param>
        /// <returns></returns>
        public override Object DbioExecuteDirectScalar(string sqlCommand, DataTable tableArgument, Big2DBCommandObject commandObject)
        {
            MySqlCommand sql = new MySqlCommand(sqlCommand, (MySqlConnection)commandObject.Conn, (MySqlTransaction)commandObject.DbTransaction);
            sql.CommandTimeout = commandObject.CommandTimeOut;
            // Same rule as DbioExecuteDirectNonQuery: values are bound only from a table with
            // exactly one row.
            if (tableArgument != null && tableArgument.Rows.Count == 1)
            {
                DirectAppendParameter(sql, sqlCommand, tableArgument);
                DataRow wRow = tableArgument.Rows[0];
                foreach (DataColumn wColumn in tableArgument.Columns)
                {
                    if (sql.Parameters.Contains("@" + wColumn.ColumnName))
                        ((MySqlParameter)sql.Parameters["@" + wColumn.ColumnName]).Value = wRow[wColumn.ColumnName];
                }

                return sql.ExecuteScalar();
            }
            else
            {
                // Without a single argument row, runs with no parameters and returns the first
                // cell or null.
                return sql.ExecuteScalar();
            }
        }

        #endregion

        #region public override IDataReader DbioExecuteDirectReader(string sqlCommand)

        /// <summary>
        /// To execute a sql command and return a data reader.
        /// 
        /// </summary>
        /// <param name="sqlCommand"></param>
        /// <returns></returns>
        public override IDataReader DbioExecuteDirectReader(string sqlCommand, Big2DBCommandObject commandObject)
        {
            MySqlCommand command = new MySqlCommand(sqlCommand, (MySqlConnection)commandObject.Conn, (MySqlTransaction)commandObject.DbTransaction);
            command.CommandTimeout = commandObject.CommandTimeOut;
            // Runs raw SQL with no parameters. The caller must close the returned reader before
            // using the connection again.
            return command.ExecuteReader();
        }

        #endregion

        #region public override void DbioExecuteDirectQueryDataSet(DataSet ds, string sqlCommand)

        public override void DbioExecuteDirectQueryDataSet(DataSet ds, string sqlCommand, Big2DBCommandObject commandObject)
        {
            // Raw SQL with no parameters, filled into the DataSet one table per result set.
            MySqlDataAdapter adapter = new MySqlDataAdapter { SelectCommand = new MySqlCommand(sqlCommand, (MySqlConnection)commandObject.Conn, (MySqlTransaction)commandObject.DbTransaction) };
            adapter.SelectCommand.CommandTimeout = commandObject.CommandTimeOut;
            adapter.Fill(ds);
        }

        #endregion

        #region public override Dictionary<String, Big2DBColInfoType> GetColInfoTypes(Big2DBCommandObject commandObject)

        /// <summary>
        /// To find the type by column name.
        /// </summary>
        /// <param name="commandObject"></param>
        /// <returns></returns>
        public override Dictionary<String, Big2DBColInfoType> GetColInfoTypes(Big2DBCommandObject commandObject)
        {
            Dictionary<String, Big2DBColInfoType> ColInfos = new Dictionary<String, Big2DBColInfoType>();
            // An empty or null TableId gives an empty dictionary. In that case
            // DbioUpdateTableDirect binds no column parameters.
            if (String.IsNullOrEmpty(commandObject.TableId))
                return ColInfos;

            MySqlDataAdapter wAdapter = new MySqlDataAdapter();
            DataTable wTable = new DataTable(commandObject.TableId);
            // Reads the columns of the table in the current schema (DATABASE()), in ordinal order.
            // Only COLNAME and DATATYPE are used from each row.
            wAdapter.SelectCommand = new MySqlCommand(
            @"
SELECT  

	TBLOBJ.TABLE_NAME   		TABLENAME
	,TBLOBJ.TABLE_SCHEMA        'OWNER'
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

FROM  information_schema.tables   TBLOBJ

INNER JOIN information_schema.columns  COL
  ON  COL.TABLE_NAME = TBLOBJ.TABLE_NAME 
 AND  COL.TABLE_SCHEMA = TBLOBJ.TABLE_SCHEMA

WHERE 

	TBLOBJ.TABLE_NAME 		= @TableId  
 AND TBLOBJ.TABLE_SCHEMA = DATABASE()
  
ORDER BY  TBLOBJ.TABLE_NAME	, COL.ORDINAL_POSITION  ", (MySqlConnection)commandObject.Conn, (MySqlTransaction)commandObject.DbTransaction);
            // The table name is bound as a parameter, not pasted into the SQL text.
            wAdapter.SelectCommand.Parameters.AddWithValue("@TableId", commandObject.TableId);
            wAdapter.Fill(wTable);

            foreach (DataRow wRow in wTable.Rows)
            {
                // DATATYPE is cast straight to String, so a NULL in that column would throw here.
                String wType = ((String)wRow["DATATYPE"]).Trim();
                // Strips a length or precision suffix, for example "decimal(10,2)" becomes
                // "decimal".
                int wIdx = wType.IndexOf("(");
                if (wIdx > 0)
                    wType = wType.Substring(0, wIdx);
                // Strips modifiers after the first space, for example "int unsigned" becomes
                // "int".
                wIdx = wType.IndexOf(" ");
                if (wIdx > 0)
                    wType = wType.Substring(0, wIdx);
                // Each entry has length, precision and scale of zero, so parameters made from it
                // carry only the type.
                int wLength = 0;
                byte wPrecision = 0;
                byte wScale = 0;
                // Keys use the server's column-name case, and Dictionary.Add would throw if the
                // same name came back twice.
                ColInfos.Add((String)wRow["COLNAME"], new Big2DBColInfoType(ConvertNameToType(wType), wLength, wPrecision, wScale));
            }

            return ColInfos;
        }

        #endregion

        #region private MySqlDbType ConvertNameToType(string typeName)

        private MySqlDbType ConvertNameToType(string typeName)
        {
            // Matching is case-insensitive because the name is upper-cased first.
            switch (typeName.ToUpper())
            {
                // Strings:
                case "CHAR": return MySqlDbType.String;
                case "VARCHAR": return MySqlDbType.VarChar;
                // Date format:
                case "DATE": return MySqlDbType.Date;
                case "DATETIME": return MySqlDbType.DateTime;
                // Numeric types:
                case "NUMERIC":
                case "DECIMAL":
                case "DEC":
                case "FIXED":
                    return MySqlDbType.Decimal;
                case "YEAR": return MySqlDbType.Year;
                case "TIME": return MySqlDbType.Time;
                case "TIMESTAMP": return MySqlDbType.Timestamp;
                case "SET": return MySqlDbType.Set;
                case "ENUM": return MySqlDbType.Enum;
                case "BIT": return MySqlDbType.Bit;
                case "TINYINT": return MySqlDbType.Byte;
                case "BOOL":
                case "BOOLEAN":
                    // Boolean types map to the same one-byte type as TINYINT.
                    return MySqlDbType.Byte;
                case "SMALLINT": return MySqlDbType.Int16;
                case "MEDIUMINT": return MySqlDbType.Int24;
                case "INTEGER":
                case "INT":
                    return MySqlDbType.Int32;
                case "SERIAL": return MySqlDbType.UInt64;
                case "BIGINT": return MySqlDbType.Int64;
                case "FLOAT": return MySqlDbType.Float;
                case "DOUBLE":
                case "REAL":
                    return MySqlDbType.Double;
                case "TEXT": return MySqlDbType.Text;
                case "BLOB": return MySqlDbType.Blob;
                case "LONGBLOB": return MySqlDbType.LongBlob;
                case "LONGTEXT": return MySqlDbType.LongText;
                case "MEDIUMBLOB": return MySqlDbType.MediumBlob;
                case "MEDIUMTEXT": return MySqlDbType.MediumText;
                case "TINYBLOB": return MySqlDbType.TinyBlob;
                case "TINYTEXT": return MySqlDbType.TinyText;
                case "BINARY": return MySqlDbType.Binary;
                case "VARBINARY": return MySqlDbType.VarBinary;
                // Any name not listed, for example "json", falls back to String.
                default:
                    return MySqlDbType.String;
            }
        }

        #endregion


        #region values

        public override object ConvertEmptyToDBNull(Object dbType, object value)
        {
            // A dbType that is not a MySqlDbType skips the string check and goes straight to the
            // base conversion.
            if (dbType is MySqlDbType)
            {
                MySqlDbType postgresDbType = (MySqlDbType)dbType;
                // For the four string types the value is returned unchanged, so an empty string is
                // sent as an empty string.
                if (postgresDbType == MySqlDbType.VarString || postgresDbType == MySqlDbType.VarChar || postgresDbType == MySqlDbType.String || postgresDbType == MySqlDbType.Text)
                    return value;
            }

            // Every other type goes to the base class rule for empty values.
            return base.ConvertEmptyToDBNull(dbType, value);
        }

        #endregion

        #region public override Object MakeDbParameter(String ParaName, String colName, DBColumnInfoType dbType, Object value, DataRowVersion RowVersion)

        public override Object MakeDbParameter(String paraName, String colName, Big2DBColInfoType dbType, Object value, DataRowVersion rowVersion)
        {
            // Without type information the parameter gets only a name and a value, with no source
            // column or row version, so it cannot take values from rows during an adapter Update.
            if (dbType == null)
                return new MySqlParameter(paraName, value);
            // Builds an input parameter bound to colName at the given row version. Length,
            // precision and scale are copied from the type info.
            return new MySqlParameter(paraName, (MySqlDbType)dbType.Type, dbType.Length,
                ParameterDirection.Input,
                false,
                dbType.Precision,
                dbType.Scale,
                colName,
                rowVersion,
                value);
        }

        #endregion

        #region LogicalDataTypeNo

        public override Big2DBColInfoType GetTypeByLogicalDataType(String strLogicalDataType, String strLen, String strPcsnLen)
        {
            MySqlDbType iDataType;
            int iLen = 0;
            int iPcsnLen = 0;
            // A failed parse leaves zero: TryParse sets its out value to 0 on failure, so a blank
            // or non-numeric strLen gives length 0.
            int.TryParse(strLen, out iLen);
            int.TryParse(strPcsnLen, out iPcsnLen);

            // Case-insensitive match on the logical type name.
            switch (strLogicalDataType.ToLower())
            {
                case "char": iDataType = MySqlDbType.String; break;
                case "varchar": iDataType = MySqlDbType.VarChar; break;
                case "nchar": iDataType = MySqlDbType.VarString; break;
                case "nvarchar": iDataType = MySqlDbType.VarChar; break;
                case "datetime": iDataType = MySqlDbType.DateTime; break;
                case "decimal":
                case "double":
                case "number":
                case "int":
                    iDataType = MySqlDbType.Decimal; break;
                // Unknown logical names become VarChar.
                default: iDataType = MySqlDbType.VarChar; break;
            }
            // Only the parsed length reaches the result, and precision and scale are always 0. For
            // example, ("number", "10", "2") gives Decimal with length 10 and precision 0.
            return new Big2DBColInfoType(iDataType, iLen, 0, 0);
        }

        #endregion
    }
}
