/*
 * Implements the DB2/AS400 flavour of the data provider on IBM.Data.Db2: it builds connections,
 * connection strings, commands, parameters and column type maps for the operations the base
 * provider declares. Each execute method wraps the SQL in a DB2Command bound to the connection and
 * transaction held by commandObject, applies its CommandTimeOut, and binds parameters. Those come
 * either from a name/value dictionary (AppendParameter, through the base ConvertType lookup) or
 * from the columns of an argument DataTable (DirectAppendParameter). The update methods give a
 * DB2DataAdapter three commands whose parameters map DataTable columns to current values and
 * @Original_ placeholders to original values. Column types come from the SYSIBM.COLUMNS catalog or
 * from logical type names.
 */
using FenlaVan.Data;
using IBM.Data.Db2;
using System;
using System.Collections.Generic;
using System.Data;

namespace FenlaVan.Data.Provider.DB2AS400
{
    /// <summary>
    /// DB2/AS400ý9 DataProvider.
    /// ConnectionString,Typeý9 Property, BindaParameterý9 Method.
    /// Executeß25 Adaptor DbioExecuteQuery, Readerý9 DbioExecuteReader, Adaptor ExecuteNonQueryý9 DbioExecuteNonQuery
    /// Scallar ExecuteScalarý9 DbioExecuteScalar Methodie.
    /// </summary>
    public class Big2DataProviderDB2AS400 : Big2DBDataProvider
    {
        /// <summary>
        /// Holds no state of its own; every method works only on its arguments and on the
        /// connection, transaction and table id carried by commandObject.
        /// </summary>
        public Big2DataProviderDB2AS400()
        {
        }

        #region Define

        /// <summary>
        /// DataProvider ®ˇß119.
        /// </summary>
        public override string DataProviderName { get { return "DB2AS400"; } }

        /// <summary>
        /// DBMS ˆèˆ·ö·ˆüá0.
        /// </summary>
        public override string DbmsTypeCd { get { return "DB2AS400"; } }

        #endregion

        #region Connection

        /// <summary>
        /// DB2/AS400åùü«Connectioniï«ý109 ħ◊ý90.
        /// </summary>
        /// <param name="connectionString">Connectionõ²ý90.</param>
        /// <returns>IDbConnection</returns>
        public override IDbConnection DbioConnection(string connectionString)
        {
            // The connection is only constructed and returned unopened; the caller opens it and
            // disposes it.
            return new DB2Connection(connectionString);
        }

        #endregion

        #region commandObject Setting

        /// <summary>
        /// DB2/AS400Ó·ˆˆõÓ·ˆåÓ·ˆŸÓ·ˆŒÓ·ˆŒÓ·ˆü.
        /// </summary>
        public override string Version(Big2DBCommandObject commandObject)
        {
            // Fixed value; commandObject is not consulted.
            return "1.0";
        }

        /// <summary>
        /// DB2/AS400ˇîåÓ·ˆüá0.
        /// </summary>
        public override string CharSet(Big2DBCommandObject commandObject)
        {
            // Fixed value; commandObject is not consulted.
            return "DEF";
        }

        // IBM.Data.Db2 (Net.IBM.Data.Db2-lnx) names the host:port "Server"
        public override string MakeDataSourceForConnection(string dataSource)
        {
            // Example: dataSource "dbhost:50000" yields "Server=dbhost:50000", which
            // MakeConnectionString then follows with " ;".
            return "Server=" + dataSource;
        }

        /// <summary>
        /// DB2/AS400åùü«ConnectionStringø¸ˆÈØ¨.
        /// </summary>
        /// <param name="userID">ID</param>
        /// <param name="passwd">Passwd</param>
        /// <param name="dataSource">ˆ·áÉˆø°û"I1\IP_DB1".</param>
        /// <param name="dbmsName"></param>
        /// <param name="addConnectionString">[;TrustedConnection=Yes;]</param>
        /// <returns>ConnectionString</returns>
        public override string MakeConnectionString(string userID, string passwd, string dataSource, string dbmsName = null, string addConnectionString = null)
        {
            // Records whether the caller's extra settings already name a database, so that a
            // Database= entry built from dbmsName is not added a second time.
            bool isDBDefined = false;
            // The scan matters only when both a dbmsName and extra settings are given; in every
            // other case isDBDefined stays false and dbmsName alone decides whether Database= is
            // appended.
            if (!string.IsNullOrEmpty(dbmsName) && !string.IsNullOrEmpty(addConnectionString))
            {
                foreach (var connectionString in addConnectionString.Split(new string[] { ";" }, StringSplitOptions.RemoveEmptyEntries))
                {
                    // Splitting on every '=' means only exact key=value pairs give two parts; a
                    // pair such as "Database=A=B" gives three parts and is not counted.
                    var cons = connectionString.Split(new string[] { "=" }, StringSplitOptions.None);
                    if (cons.Length == 2)
                    {
                        // The key is upper-cased before the comparison, so "database" and
                        // "DataBase" both match; the key is not trimmed, so a leading space stops
                        // the match.
                        if (cons[0].ToUpper() == "DATABASE")
                        {
                            isDBDefined = true;
                            break;
                        }
                    }
                }
            }

            // Worked example: dataSource "h:50000", dbmsName "LIB", no extra settings gives the
            // user part, ";", the password part, ";Server=h:50000 ;Database=LIB ;". With
            // addConnectionString "Database=X" the tail becomes "Server=h:50000 ;Database=X ;" and
            // LIB is left out. The user and password parts are whatever MakeUserIDForConnection
            // and MakePasswdForConnection return.
            return MakeUserIDForConnection(userID)
                 + ";" + MakePasswdForConnection(passwd)
                 + ";" + MakeDataSourceForConnection(dataSource) + " ;"
                 + (string.IsNullOrEmpty(addConnectionString) ? "" : addConnectionString + " ;")
                 + (isDBDefined ? "" : string.IsNullOrEmpty(dbmsName) ? "" : MakeDatabaseForConnection(dbmsName) + " ;");
        }

        /// <summary>
        /// DB2/AS400bàÑDatabase=<DBMS-Name>ˆè.
        /// </summary>
        /// <param name="dbmsName">DBMS£ ß97</param>
        /// <returns>AS/400ˇè</returns>
        public override string MakeDatabaseForConnection(string dbmsName)
        {
            // dbmsName is inserted exactly as given, with no quoting or escaping.
            return "Database=" + dbmsName;
        }

        #endregion

        #region Update

        /// <summary>
        /// DB2/AS400 DataAdapterüá0InsertCommand, UpdateCommand, DeleteCommandß24Methodie.
        /// </summary>
        /// <param name="insertCommand">InsertCommand</param>
        /// <param name="updateCommand">UpdateCommand</param>
        /// <param name="deleteCommand">DeleteCommand</param>
        /// <param name="dt">ˆ·ˆ·ö¯¢‰ðòñ©é˙áÉˆø¶≤ òñ¯9.</param>
        public override void DbioUpdateTable(string insertCommand, string updateCommand, string deleteCommand, DataTable dt, Big2DBCommandObject commandObject)
        {
            // DB2/AS400 DataAdapterø©
            var dataAdapter = new DB2DataAdapter();

            // InsertCommand • ºüö
            dataAdapter.InsertCommand = new DB2Command(insertCommand, (DB2Connection)commandObject.Conn, (DB2Transaction)commandObject.DbTransaction);
            // UpdateCommand • ºüö
            dataAdapter.UpdateCommand = new DB2Command(updateCommand, (DB2Connection)commandObject.Conn, (DB2Transaction)commandObject.DbTransaction);
            // DeleteCommand • ºüö
            dataAdapter.DeleteCommand = new DB2Command(deleteCommand, (DB2Connection)commandObject.Conn, (DB2Transaction)commandObject.DbTransaction);

            // Each DataTable column gets a current-value parameter on both the insert and the
            // update command when GetType returns a type for it. Otherwise the insert SQL is
            // searched for a decorated placeholder "@COLUMN__suffix", and ConvertType derives the
            // column and parameter names from that token. Original-value parameters are then added
            // for every @Original_ word in the update and delete SQL.
            string paraName; string colName; Big2DBColInfoType dbType;
            // DataTablené˜∂ý9 InsertPareameter, UpdatePart Addí’Å6
            foreach (System.Data.DataColumn col in dt.Columns)
            {
                // GetType is the base lookup by column name; a null result sends the column to the
                // placeholder search in the else branch.
                dbType = GetType(col.ColumnName, commandObject);
                if (dbType != null)
                {
                    // The parameter is named @ plus the column name and uses the column as its
                    // source, so the adapter reads each row's Current value. The insert and update
                    // SQL must therefore spell these placeholders as @ColumnName.
                    dataAdapter.InsertCommand.Parameters.Add(MakeDbParameter("@" + col.ColumnName, col.ColumnName, dbType, null, System.Data.DataRowVersion.Current));
                    dataAdapter.UpdateCommand.Parameters.Add(MakeDbParameter("@" + col.ColumnName, col.ColumnName, dbType, null, System.Data.DataRowVersion.Current));
                }
                else
                {
                    // DB2/AS400 Primary columnie "@COLUMN__xxx" Format Nullable("?") Shortcutø¸Declice
                    // DB2/AS400  named parameter "@NORRIVAN__xxx" idßê named parameter@colñóßÜÚÅùü«DataColumnø¡™ïOßô ¯å DataTableié初’Å
                    var ix = insertCommand.IndexOf("@" + col.ColumnName + "__");
                    // When no decorated placeholder is found either, the column gets no parameter
                    // on any command.
                    if (ix >= 0)
                    {
                        // Takes the text from the placeholder up to the next semicolon or
                        // whitespace character; e.g. "VALUES (@AMT__N ,@B)" gives the token
                        // "@AMT__N".
                        var tmps = insertCommand.Substring(ix).Split(new char[] { ';', ' ', '\t', '\n', '\r' }, 2, StringSplitOptions.RemoveEmptyEntries);
                        // The leading @ is dropped before ConvertType, which returns the type and
                        // splits the token into colName and paraName through its out parameters.
                        dbType = ConvertType(tmps[0].Substring(1), commandObject, out colName, out paraName);
                        // The update command receives the parameter under the name derived from
                        // the insert SQL, so both statements must use the same decorated
                        // placeholder.
                        dataAdapter.InsertCommand.Parameters.Add(MakeDbParameter("@" + paraName, colName, dbType, null, System.Data.DataRowVersion.Current));
                        dataAdapter.UpdateCommand.Parameters.Add(MakeDbParameter("@" + paraName, colName, dbType, null, System.Data.DataRowVersion.Current));
                    }
                }
            }

            // UpdateCommand, DeleteCommandré@Original_XXXiẠÌöñóß9Column nameie®ˇßˆ 6ßΩ:: Add6
            var searchStr = "@Original_";
            // The SQL is searched only when the prefix occurs after position 0. It is then cut
            // into words on semicolons and whitespace, and each word that starts with @Original_
            // becomes a parameter.
            if (updateCommand.IndexOf(searchStr) > 0)
            {
                // Commas and parentheses are not separators, so a placeholder must be followed by
                // whitespace or a semicolon to come out as a clean word. Example: "WHERE ID =
                // @Original_ID AND V = @Original_V" yields the words @Original_ID and @Original_V,
                // with the column names "ID" and "V".
                var updateCommandLines = updateCommand.Split(new char[] { ';', ' ', '\t', '\n', '\r' }, StringSplitOptions.RemoveEmptyEntries);
                foreach (var updateCommandWord in updateCommandLines)
                {
                    if (updateCommandWord.StartsWith(searchStr))
                    {
                        // The whole word stays the parameter name; only the text after the prefix
                        // goes to ConvertType.
                        var colName2 = updateCommandWord.Substring(searchStr.Length);
                        dbType = ConvertType(colName2, commandObject, out colName, out paraName);
                        // DataRowVersion.Original makes the adapter bind the value as it was
                        // loaded, before any edits, so the WHERE clause matches the row still
                        // stored in the database.
                        dataAdapter.UpdateCommand.Parameters.Add(MakeDbParameter(updateCommandWord, colName, dbType, null, System.Data.DataRowVersion.Original));
                    }
                }
            }

            // DeleteCommand深 ‹∂ˆˆ
            if (deleteCommand.IndexOf(searchStr) > 0)
            {
                // Same word parsing as for the update SQL, applied to the delete SQL.
                var deleteCommandLines = deleteCommand.Split(new char[] { ';', ' ', '\t', '\n', '\r' }, StringSplitOptions.RemoveEmptyEntries);
                foreach (var deleteCommandWord in deleteCommandLines)
                {
                    if (deleteCommandWord.StartsWith(searchStr))
                    {
                        var colName2 = deleteCommandWord.Substring(searchStr.Length);
                        dbType = ConvertType(colName2, commandObject, out colName, out paraName);
                        dataAdapter.DeleteCommand.Parameters.Add(MakeDbParameter(deleteCommandWord, colName, dbType, null, System.Data.DataRowVersion.Original));
                    }
                }
            }

            // The adapter runs InsertCommand, UpdateCommand or DeleteCommand for each row
            // according to its RowState; unchanged rows issue no SQL.
            dataAdapter.Update(dt);
        }

        #endregion

        #region parameter append

        /// <summary>
        /// Dictionary<string, object>  => Big2DBColInfoTypee Convert Method columnName@Type Conversion.
        /// ßÍ ò≤Convert Method Implementation.
        /// </summary>
        /// <param name="columnValues">Named Parameter name, valueDictionary</param>
        /// <param name="sql">DB2Command</param>
        private void AppendParameter(Dictionary<string, object> columnValues, DB2Command sql, Big2DBCommandObject commandObject)
        {
            // A null dictionary adds nothing, and the command then runs without parameters.
            if (columnValues != null)
            {
                foreach (var kv in columnValues)
                {
                    try
                    {
                        // ConvertType maps the dictionary key to a column type and, through its
                        // out parameters, to the column and parameter names. The parameter is
                        // named @ plus paraName, which need not equal the key.
                        Big2DBColInfoType dbtype = ConvertType(kv.Key, commandObject, out string colName, out string paraName);
                        // The type is cast to DB2Type before ConvertEmptyToDBNull, which leaves
                        // character values untouched and hands every other type to the base
                        // conversion.
                        object dbvalue = ConvertEmptyToDBNull((DB2Type)dbtype.Type, kv.Value);
                        sql.Parameters.Add(MakeDbParameter("@" + paraName, colName, dbtype, dbvalue, System.Data.DataRowVersion.Default));
                    }
                    catch
                    {
                        // Any failure during lookup, conversion or adding surfaces as this
                        // exception naming the key and value; the original exception is not
                        // attached as the inner exception.
                        throw new Exception("Column Error[" + kv.Key + "," + kv.Value + "]");
                    }
                }
                
                MakeEmptyParameter(sql, columnValues);
            }
        }

        #endregion

        #region Execute

        #region Execute Reader

        /// <summary>
        /// DbioExecuteReader to execute accesses a DBMS to acquire DataReader segue.
        /// </summary>
        /// <param name="sqlCommand">DML string</param>
        /// <param name="columnValues">Named Parameter name, valueDictionary</param>
        /// <returns>DataReader</returns>
        public override IDataReader DbioExecuteReader(string sqlCommand, Dictionary<string, object> columnValues, Big2DBCommandObject commandObject)
        {
            // The command shares the connection and transaction of commandObject; the returned
            // reader keeps that connection in use until the caller closes it.
            var cmd = new DB2Command(sqlCommand, (DB2Connection)commandObject.Conn, (DB2Transaction)commandObject.DbTransaction);
            cmd.CommandTimeout = commandObject.CommandTimeOut;
            AppendParameter(columnValues, cmd, commandObject);
            return cmd.ExecuteReader();
        }

        #endregion

        #region ExecuteQuery

        /// <summary>
        /// DbioExecuteQueryForUpdate are accessed and execute the DBMS follows.
        /// 1. A system field appended Shortcutø¸Update conditionßê SQLStringE Construction(MakeSqlStringForUpdate)ié
        /// 2. Execute¶ı Add SqlStringø≤˛DbioExecuteQuery high outside containment method.
        /// </summary>
        /// <param name="dt">Execution results to retrieve DataTable esîQuery Table ÇÅ^</param>
        /// <param name="sqlCommand">SQL statements</param>
        /// <param name="columnValues">can be entered the parameterDictionary</param>
        public override void DbioExecuteQueryForUpdate(DataTable dt, string sqlCommand, Dictionary<string, object> columnValues, Big2DBCommandObject commandObject)
        {
            // The text produced by MakeSqlStringForUpdate is placed directly in front of
            // sqlCommand with no separator added here. The same columnValues bind the parameters
            // of both parts.
            DbioExecuteQuery(dt, MakeSqlStringForUpdate(commandObject.TableId, columnValues) + sqlCommand, columnValues, commandObject);
        }

        /// <summary>
        /// DbioExecuteQuery are accessed and executed DMBS iö∆Query.
        /// </summary>
        /// <param name="dt">ßΩ Query Table IQuery resultsie¢ˆˆ 6ıç°DataTable</param>
        /// <param name="sqlCommand">SQL statements</param>
        /// <param name="columnValues">can be entered the parameterDictionary</param>
        public override void DbioExecuteQuery(DataTable dt, string sqlCommand, Dictionary<string, object> columnValues, Big2DBCommandObject commandObject)
        {
            // Execution results to retrieve ò±Query TableýQueryªπ Ç çº©
            var dataAdapter = new DB2DataAdapter();
            // Fill appends the result rows to dt and creates any columns it lacks; rows already in
            // dt are kept.
            dataAdapter.SelectCommand = new DB2Command(sqlCommand, (DB2Connection)commandObject.Conn, (DB2Transaction)commandObject.DbTransaction);

            AppendParameter(columnValues, dataAdapter.SelectCommand, commandObject);
            // Setting the timeout after AppendParameter has the same effect as before it, since
            // only the value at Fill time counts.
            dataAdapter.SelectCommand.CommandTimeout = commandObject.CommandTimeOut;
            dataAdapter.Fill(dt);
        }

        /// <summary>
        /// DbioExecuteQueryJoin are accessed and executed DMBS a JOIN Query.
        /// </summary>
        /// <param name="table">Results of execution Query received DataTable YQueryªπ Ç çº©</param>
        /// <param name="sqlCommand">Join iQuery SQL statements</param>
        /// <param name="columnValues">can be entered the parameterDictionary</param>
        public override void DbioExecuteQueryJoin(DataTable table, string sqlCommand, Dictionary<string, object> columnValues, Big2DBCommandObject commandObject)
        {
            // Execution results to retrieve Query Table Y Query Ç Ç æºÑQueryªπ Ç çº©
            var dataAdapter = new DB2DataAdapter();
            // Same flow as DbioExecuteQuery; the join SQL runs as given and its result columns
            // fill table.
            dataAdapter.SelectCommand = new DB2Command(sqlCommand, (DB2Connection)commandObject.Conn, (DB2Transaction)commandObject.DbTransaction);
            dataAdapter.SelectCommand.CommandTimeout = commandObject.CommandTimeOut;
            AppendParameter(columnValues, dataAdapter.SelectCommand, commandObject);
            dataAdapter.Fill(table);
        }

        /// <summary>
        /// DbioExecuteQueryDataSet are accessed and executed DMBS a JOIN Query.
        /// </summary>
        /// <param name="ds">Results of execution Query received DataSet YQueryªπ Ç çº©</param>
        /// <param name="sqlCommand">Join iQuery SQL statements</param>
        /// <param name="columnValues">can be entered the parameterDictionary</param>
        public override void DbioExecuteQueryDataSet(DataSet ds, string sqlCommand, Dictionary<string, object> columnValues, Big2DBCommandObject commandObject)
        {
            // Execution results to retrieve Query Table Y Query Ç Ç æºÑQueryªπ Ç çº©
            var dataAdapter = new DB2DataAdapter();
            // Fill on a DataSet creates one DataTable for each result set the SQL returns.
            dataAdapter.SelectCommand = new DB2Command(sqlCommand, (DB2Connection)commandObject.Conn, (DB2Transaction)commandObject.DbTransaction);
            AppendParameter(columnValues, dataAdapter.SelectCommand, commandObject);
            dataAdapter.SelectCommand.CommandTimeout = commandObject.CommandTimeOut;
            dataAdapter.Fill(ds);
        }

        #endregion

        #region Execute NonQuery

        /// <summary>
        /// DbioExecuteNonQuery´Ó°DB2© Execute¢·ˆü. @param listNumberType = true; % insert/update/delete text ¢ÆüÉˆˆˆ 3⁄4ÆüÉˆˆˆ¶ı AdaptorÉˆˆˆ ð˙ °DB2Parameter.DB2Type.Decimal Update
        /// </summary>
        /// <param name="sqlCommand">DML string</param>
        /// <param name="columnValues">Named Parameter name, valueDictionary</param>
        /// <returns>Integer =yI@{DB2ŒŒØ¶• Returns -1 }</returns>
        public override int DbioExecuteNonQuery(string sqlCommand, Dictionary<string, object> columnValues, Big2DBCommandObject commandObject)
        {
            // Binds parameters the same way as the reader path; nothing is read back except the
            // affected-row count.
            var myCmd = new DB2Command(sqlCommand, (DB2Connection)commandObject.Conn, (DB2Transaction)commandObject.DbTransaction);
            myCmd.CommandTimeout = commandObject.CommandTimeOut;
            AppendParameter(columnValues, myCmd, commandObject);
            return myCmd.ExecuteNonQuery();
        }

        #endregion

        #region Execute Scalar

        /// <summary>
        /// DbioExecuteScalar are accessed and executed DMBS ÜScallar values. (Single row, single column)
        /// </summary>
        /// <param name="sqlCommand">DML string</param>
        /// <param name="columnValues">Named Parameter name, valueDictionary</param>
        /// <returns>object</returns>
        public override object DbioExecuteScalar(string sqlCommand, Dictionary<string, object> columnValues, Big2DBCommandObject commandObject)
        {
            // ExecuteScalar returns the first column of the first row, or null when the query
            // returns no rows.
            var myCmd = new DB2Command(sqlCommand, (DB2Connection)commandObject.Conn, (DB2Transaction)commandObject.DbTransaction);
            myCmd.CommandTimeout = commandObject.CommandTimeOut;
            AppendParameter(columnValues, myCmd, commandObject);
            return myCmd.ExecuteScalar();
        }

        #endregion

        #endregion

        #region Direct Access Methods

        /// <summary>
        /// DB2/AS400 DataAdapterüá0InsertCommand, UpdateCommand, DeleteCommandß24Methodie.
        /// </summary>
        /// <param name="insertCommand">INSERT SQL statement</param>
        /// <param name="updateCommand">UPDATE SQL statement</param>
        /// <param name="deleteCommand">DELETE SQL statement</param>
        /// <param name="dt">í§ÄÉˆö·ö¯¢‰ ¯•à©é˙áÉˆø¶≤ òñ¯.</param>
        public override void DbioUpdateTableDirect(string insertCommand, string updateCommand, string deleteCommand, DataTable dt, Big2DBCommandObject commandObject)
        {
            // The types come from a single catalog query for commandObject.TableId instead of
            // per-column lookups. An empty TableId gives an empty map, in which case no parameters
            // are added at all.
            var colInfos = GetColInfoTypes(commandObject);

            // DB2/AS400 DataAdapterø©
            var dataAdapter = new DB2DataAdapter();

            // InsertCommand • ºüö
            dataAdapter.InsertCommand = new DB2Command(insertCommand, (DB2Connection)commandObject.Conn, (DB2Transaction)commandObject.DbTransaction);
            // UpdateCommand • ºüö
            dataAdapter.UpdateCommand = new DB2Command(updateCommand, (DB2Connection)commandObject.Conn, (DB2Transaction)commandObject.DbTransaction);
            // DeleteCommand • ºüö
            dataAdapter.DeleteCommand = new DB2Command(deleteCommand, (DB2Connection)commandObject.Conn, (DB2Transaction)commandObject.DbTransaction);

            Big2DBColInfoType dbType;
            // DataTablené˜∂ý9 InsertPareameter, UpdatePart Addí’Å6
            foreach (System.Data.DataColumn col in dt.Columns)
            {
                // The dictionary uses the default case-sensitive comparer, so a DataTable column
                // whose name differs in case from the catalog name gets no parameter.
                if (colInfos.ContainsKey(col.ColumnName))
                {
                    dbType = colInfos[col.ColumnName];
                    dataAdapter.InsertCommand.Parameters.Add(MakeDbParameter("@" + col.ColumnName, col.ColumnName, dbType, null, System.Data.DataRowVersion.Current));
                    dataAdapter.UpdateCommand.Parameters.Add(MakeDbParameter("@" + col.ColumnName, col.ColumnName, dbType, null, System.Data.DataRowVersion.Current));
                }
            }

            // UpdateCommand, DeleteCommandré@Original_XXXiẠÌöñóß9Column nameie®ˇßˆ 6ßΩ:: Add6
            var searchStr = "@Original_";
            if (updateCommand.IndexOf(searchStr) > 0)
            {
                var updateCommandLines = updateCommand.Split(new char[] { ';', ' ', '\t', '\n', '\r' }, StringSplitOptions.RemoveEmptyEntries);
                foreach (var updateCommandWord in updateCommandLines)
                {
                    if (updateCommandWord.StartsWith(searchStr))
                    {
                        var colName2 = updateCommandWord.Substring(searchStr.Length);
                        // An @Original_ word whose column is not in the catalog map is skipped
                        // rather than resolved through ConvertType; the source column is the bare
                        // name after the prefix.
                        if (colInfos.ContainsKey(colName2))
                        {
                            dbType = colInfos[colName2];
                            dataAdapter.UpdateCommand.Parameters.Add(MakeDbParameter(updateCommandWord, colName2, dbType, null, System.Data.DataRowVersion.Original));
                        }
                    }
                }
            }

            // DeleteCommand深 ‹∂ˆˆ
            if (deleteCommand.IndexOf(searchStr) > 0)
            {
                var deleteCommandLines = deleteCommand.Split(new char[] { ';', ' ', '\t', '\n', '\r' }, StringSplitOptions.RemoveEmptyEntries);
                foreach (var deleteCommandWord in deleteCommandLines)
                {
                    if (deleteCommandWord.StartsWith(searchStr))
                    {
                        var colName2 = deleteCommandWord.Substring(searchStr.Length);
                        if (colInfos.ContainsKey(colName2))
                        {
                            dbType = colInfos[colName2];
                            dataAdapter.DeleteCommand.Parameters.Add(MakeDbParameter(deleteCommandWord, colName2, dbType, null, System.Data.DataRowVersion.Original));
                        }
                    }
                }
            }

            // Same per-row dispatch by RowState as in DbioUpdateTable.
            dataAdapter.Update(dt);
        }

        /// <summary>
        /// DB2/AS400 DataAdapterüá0InsertCommand, UpdateCommand, DeleteCommandß24Methodie.
        /// @Parameters to set insert/update/delcommand Type={NUMERIC, DECIMAL, INTEGER, SMALLINT, FLOAT, REAL, DOUBLE, BIGINT} @param listNumberType = true;
        /// </summary>
        /// <param name="insertCommand">INSERT SQL statement</param>
        /// <param name="updateCommand">UPDATE SQL statement</param>
        /// <param name="deleteCommand">DELETE SQL statement</param>
        /// <param name="dt">í§ÄÉˆö·ö¯¢‰ ¯•à©é˙áÉˆø¶≤ òñ¯.</param>
        /// <param name="listNumberTypeColName">Number Type Column Name List.
        /// Type = {NUMERIC, DECIMAL, INTEGER, SMALLINT, FLOAT, REAL, DOUBLE, BIGINT})</param>
        public override void DbioUpdateTableDirectSimple(string insertCommand, string updateCommand, string deleteCommand, List<string> listNumberTypeColName, DataTable dt, Big2DBCommandObject commandObject)
        {
            // DB2/AS400 DataAdapterø©
            var dataAdapter = new DB2DataAdapter();

            // InsertCommand • ºüö
            dataAdapter.InsertCommand = new DB2Command(insertCommand, (DB2Connection)commandObject.Conn, (DB2Transaction)commandObject.DbTransaction);
            // UpdateCommand • ºüö
            dataAdapter.UpdateCommand = new DB2Command(updateCommand, (DB2Connection)commandObject.Conn, (DB2Transaction)commandObject.DbTransaction);
            // DeleteCommand • ºüö
            dataAdapter.DeleteCommand = new DB2Command(deleteCommand, (DB2Connection)commandObject.Conn, (DB2Transaction)commandObject.DbTransaction);

            // GetParameterNameAndIsNumberType yields name/flag pairs for each statement. A true
            // flag binds Decimal and a false one binds VarChar, with zero size, precision and
            // scale.
            foreach (var p in GetParameterNameAndIsNumberType(insertCommand, listNumberTypeColName))
            {
                // The parameter name is ParameterPrefix plus the key, and the key itself is the
                // source column, so the key must equal a DataTable column name for the adapter to
                // supply the value.
                dataAdapter.InsertCommand.Parameters.Add(new DB2Parameter(
                    ParameterPrefix + p.Key, p.Value ? DB2Type.Decimal : DB2Type.VarChar, 0, ParameterDirection.Input, false, 0, 0,
                    p.Key, DataRowVersion.Current, null));
            }
            foreach (var p in GetParameterNameAndIsNumberType(updateCommand, listNumberTypeColName))
            {
                dataAdapter.UpdateCommand.Parameters.Add(new DB2Parameter(
                    ParameterPrefix + p.Key, p.Value ? DB2Type.Decimal : DB2Type.VarChar, 0, ParameterDirection.Input, false, 0, 0,
                    p.Key, DataRowVersion.Current, null));
            }
            // Delete parameters read the Original version because a deleted row has no Current
            // version to read.
            foreach (var p in GetParameterNameAndIsNumberType(deleteCommand, listNumberTypeColName))
            {
                dataAdapter.DeleteCommand.Parameters.Add(new DB2Parameter(
                    ParameterPrefix + p.Key, p.Value ? DB2Type.Decimal : DB2Type.VarChar, 0, ParameterDirection.Input, false, 0, 0,
                    p.Key, DataRowVersion.Original, null));
            }

            dataAdapter.Update(dt);
        }

        /// <summary>
        /// DB2/AS400 execute a query outside the DMBS to MyCheck No. Execution results are DataTable and the WorkTable segue.
        /// Parameter To WorkTable strInput} Next, WorkTable columnName® @Search¶ı ß24 SQL Condition Á¯è.
        /// </summary>
        /// <param name="dt">Table execute the query results stored</param>
        /// <param name="sqlCommand">SQL Qury statements</param>
        /// <param name="tableArgument">Parameter values, one query per row.</param>
        public override void DbioExecuteDirectQuery(System.Data.DataTable dt, string sqlCommand, System.Data.DataTable tableArgument, Big2DBCommandObject commandObject)
        {
            // Execution results to retrieve ò±Query TableýQueryªπ Ç çº©
            var dataAdapter = new DB2DataAdapter();
            dataAdapter.SelectCommand = new DB2Command(sqlCommand, (DB2Connection)commandObject.Conn, (DB2Transaction)commandObject.DbTransaction);
            dataAdapter.SelectCommand.CommandTimeout = commandObject.CommandTimeOut;
            // Without an argument table the SQL runs once, with no parameters.
            if (tableArgument != null)
            {
                // Parameters are declared once from the argument column types. Each argument row
                // then overwrites their values and triggers its own Fill, so dt accumulates the
                // results of every row; e.g. three argument rows mean three executions appended to
                // dt.
                DirectAppendParameter(dataAdapter.SelectCommand, sqlCommand, tableArgument);
                foreach (DataRow row in tableArgument.Rows)
                {
                    foreach (DataColumn col in tableArgument.Columns)
                    {
                        // Argument columns whose @name does not appear in the SQL got no parameter
                        // and are ignored here.
                        if (dataAdapter.SelectCommand.Parameters.Contains("@" + col.ColumnName))
                            dataAdapter.SelectCommand.Parameters["@" + col.ColumnName].Value = row[col.ColumnName];
                    }
                    dataAdapter.Fill(dt);
                }
            }
            else
            {
                dataAdapter.Fill(dt);
            }
        }

        /// <summary>
        /// Although it goes through a data adapter, this writes rather than reads. sqlCommand
        /// becomes the insert command and every row of dt is forced into the Added state, so Update
        /// executes the statement once per row with that row's values.
        /// </summary>
        public override void DbioExecuteDirectQuerySimple(System.Data.DataTable dt, string sqlCommand, List<string> listNumberTypeColName, Big2DBCommandObject commandObject)
        {
            var dataAdapter = new DB2DataAdapter();
            dataAdapter.InsertCommand = new DB2Command(sqlCommand, (DB2Connection)commandObject.Conn, (DB2Transaction)commandObject.DbTransaction);
            dataAdapter.InsertCommand.CommandTimeout = commandObject.CommandTimeOut;

            foreach (var p in GetParameterNameAndIsNumberType(sqlCommand, listNumberTypeColName))
            {
                dataAdapter.InsertCommand.Parameters.Add(new DB2Parameter(
                    ParameterPrefix + p.Key, p.Value ? DB2Type.Decimal : DB2Type.VarChar, 0, ParameterDirection.Input, false, 0, 0,
                    p.Key, DataRowVersion.Current, null));
            }

            // AcceptChanges first makes every row Unchanged and drops deleted rows, which SetAdded
            // requires; calling SetAdded on an Added or Modified row throws.
            dt.AcceptChanges();
            foreach (var row in dt.Rows)
            {
                ((DataRow)row).SetAdded();
            }

            // After a successful Update the adapter accepts the changes, so the rows end up
            // Unchanged again.
            dataAdapter.Update(dt);
        }

        private void DirectAppendParameter(DB2Command sql, string sqlCommand, DataTable tableArgument)
        {
            foreach (DataColumn col in tableArgument.Columns)
            {
                // A plain substring test, so column ID is also matched when the SQL contains only
                // @IDX.
                var ix = sqlCommand.IndexOf("@" + col.ColumnName);
                if (ix >= 0)
                {
                    DB2Type dbType;
                    // The DB2 type follows the column's .NET type: String maps to VarChar,
                    // DateTime to DateTime, and every other type to Decimal.
                    switch (col.DataType.ToString())
                    {
                        case "System.String":
                            dbType = DB2Type.VarChar;
                            break;
                        case "System.DateTime":
                            dbType = DB2Type.DateTime;
                            break;
                        default:
                            dbType = DB2Type.Decimal;
                            break;
                    }
                    // Size, precision and scale are zero, and the parameter is marked as input and
                    // non-nullable.
                    sql.Parameters.Add(new DB2Parameter("@" + col.ColumnName, dbType, 0, ParameterDirection.Input, false, 0, 0, col.ColumnName, DataRowVersion.Default, null));
                }
            }
        }

        /// <summary>
        /// DbioExecuteDirectNonQuery´Ó°DB2© Execute¢·ˆü.
        /// </summary>
        /// <param name="sqlCommand">DML string</param>
        /// <param name="tableArgument">CAST Value of parameter  ja One row has muck</param>
        /// <returns>executed result count =yI@{DB2ŒŒØ¶• Returns -1 }</returns>
        public override int DbioExecuteDirectNonQuery(string sqlCommand, DataTable tableArgument, Big2DBCommandObject commandObject)
        {
            var myCmd = new DB2Command(sqlCommand, (DB2Connection)commandObject.Conn, (DB2Transaction)commandObject.DbTransaction);
            myCmd.CommandTimeout = commandObject.CommandTimeOut;
            // Parameters are bound only when the argument table has exactly one row; with a null
            // table, zero rows or several rows the SQL runs without parameters.
            if (tableArgument != null && tableArgument.Rows.Count == 1)
            {
                DirectAppendParameter(myCmd, sqlCommand, tableArgument);
                var row = tableArgument.Rows[0];
                foreach (DataColumn col in tableArgument.Columns)
                {
                    if (myCmd.Parameters.Contains("@" + col.ColumnName))
                        myCmd.Parameters["@" + col.ColumnName].Value = row[col.ColumnName];
                }
                return myCmd.ExecuteNonQuery();
            }
            return myCmd.ExecuteNonQuery();
        }

        /// <summary>
        /// DbioExecuteDirectScalar are accessed and executed DMBS ÜScallar values. (Single row, single column)
        /// </summary>
        /// <param name="sqlCommand">DML string</param>
        /// <param name="tableArgument">CAST Value of parameter  ja One row has muck</param>
        /// <returns>object</returns>
        public override object DbioExecuteDirectScalar(string sqlCommand, DataTable tableArgument, Big2DBCommandObject commandObject)
        {
            var myCmd = new DB2Command(sqlCommand, (DB2Connection)commandObject.Conn, (DB2Transaction)commandObject.DbTransaction);
            myCmd.CommandTimeout = commandObject.CommandTimeOut;
            // Same one-row rule as DbioExecuteDirectNonQuery.
            if (tableArgument != null && tableArgument.Rows.Count == 1)
            {
                DirectAppendParameter(myCmd, sqlCommand, tableArgument);
                var row = tableArgument.Rows[0];
                foreach (DataColumn col in tableArgument.Columns)
                {
                    if (myCmd.Parameters.Contains("@" + col.ColumnName))
                        myCmd.Parameters["@" + col.ColumnName].Value = row[col.ColumnName];
                }
                return myCmd.ExecuteScalar();
            }
            return myCmd.ExecuteScalar();
        }

        /// <summary>
        /// Runs the SQL exactly as given, with no parameters; the reader keeps the connection busy
        /// until it is closed.
        /// </summary>
        public override IDataReader DbioExecuteDirectReader(string sqlCommand, Big2DBCommandObject commandObject)
        {
            var cmd = new DB2Command(sqlCommand, (DB2Connection)commandObject.Conn, (DB2Transaction)commandObject.DbTransaction);
            cmd.CommandTimeout = commandObject.CommandTimeOut;
            return cmd.ExecuteReader();
        }

        /// <summary>
        /// Parameterless counterpart of DbioExecuteQueryDataSet; each result set becomes its own
        /// table in ds.
        /// </summary>
        public override void DbioExecuteDirectQueryDataSet(DataSet ds, string sqlCommand, Big2DBCommandObject commandObject)
        {
            var dataAdapter = new DB2DataAdapter();
            dataAdapter.SelectCommand = new DB2Command(sqlCommand, (DB2Connection)commandObject.Conn, (DB2Transaction)commandObject.DbTransaction);
            dataAdapter.SelectCommand.CommandTimeout = commandObject.CommandTimeOut;
            dataAdapter.Fill(ds);
        }

        #endregion

        #region ColInfo Utilities

        /// <summary>
        /// DB2/AS400åùü«©é˙áÉˆø?àÛ Type÷ˆ  kyÉˆˆ6˚àÛÉˆˆ9 󲧉 Methodie.
        /// </summary>
        /// <param name="commandObject">DbioºÁ ÅÈ¶” Set áÉˆÖˊ</param>
        /// <returns>®ˇß119 ˆèˆ·öˆé˙áÉˆö.</returns>
        public override Dictionary<string, Big2DBColInfoType> GetColInfoTypes(Big2DBCommandObject commandObject)
        {
            // ˆ 69 dictionary áÉˆö°Autoŕ™Índictionaryø¸á÷
            Dictionary<string, Big2DBColInfoType> typeDic = new Dictionary<string, Big2DBColInfoType>();
            // Without a table id the catalog is not queried, and callers get an empty map.
            if (string.IsNullOrEmpty(commandObject.TableId))
                return typeDic;

            var dataAdapter = new DB2DataAdapter();
            DataTable dt = new DataTable(commandObject.TableId);
            // The filter is on TBNAME alone, with TableId passed as a parameter. If the same
            // column name comes back in two rows, the Add at the end of the loop throws.
            dataAdapter.SelectCommand = new DB2Command("SELECT * FROM SYSIBM.COLUMNS WHERE TBNAME = @TBNAME", (DB2Connection)commandObject.Conn, (DB2Transaction)commandObject.DbTransaction);
            dataAdapter.SelectCommand.Parameters.Add(new DB2Parameter("@TBNAME", commandObject.TableId));
            dataAdapter.Fill(dt);

            foreach (DataRow workdr in dt.Rows)
            {
                // Normalises the catalog type text: it is trimmed, inner spaces are removed and
                // anything from the first parenthesis on is cut. E.g. "DECIMAL (9, 2)" becomes
                // "DECIMAL", and "numeric" in any case becomes "decimal" before ParseCatalogType
                // resolves the DB2Type.
                string coltype = ((string)workdr["COLTYPE"]).Trim().Replace(" ", "");
                int ix = coltype.IndexOf("(");
                if (ix > 0) coltype = coltype.Substring(0, ix);
                if (coltype.ToLower() == "numeric")
                    coltype = "decimal";
                // Length, precision and scale are recorded as zero for every column, so catalog
                // sizes are not carried into the parameters.
                int length = 0;
                byte prec = 0; byte scale = 0;
                typeDic.Add((string)workdr["COLUMN_NAME"], new Big2DBColInfoType(ParseCatalogType<DB2Type>(coltype), length, prec, scale));
            }

            return typeDic;
        }

        public override object ConvertEmptyToDBNull(object dbType, object value)
        {
            // Character types return the value unchanged, so an empty string stays an empty
            // string; any other type, including a dbType that is not a DB2Type, goes to the base
            // conversion.
            if (dbType is DB2Type)
            {
                var type = (DB2Type)dbType;
                switch (type)
                {
                    case DB2Type.Char:
                    case DB2Type.VarChar:
                    case DB2Type.LongVarChar:
                    case DB2Type.NChar:
                    case DB2Type.NVarChar:
                        return value;
                    default:
                        break;
                }
            }
            return base.ConvertEmptyToDBNull(dbType, value);
        }

        public override object MakeDbParameter(string paraName, string colName, Big2DBColInfoType dbType, object value, DataRowVersion rowVersion)
        {
            // Without type information the parameter is built from name and value only, so the
            // driver infers the type. colName and rowVersion are not applied, which means a data
            // adapter has no source column to read.
            if (dbType == null)
            {
                return new DB2Parameter(paraName, value);
            }
            // Typed form: input direction, not nullable, with length, precision and scale from
            // dbType; colName and rowVersion tell a data adapter which row value to bind.
            return new DB2Parameter(paraName, (DB2Type)dbType.Type, dbType.Length, ParameterDirection.Input, false, dbType.Precision, dbType.Scale, colName, rowVersion, value);
        }

        /// <summary>
        /// DB2/AS400åùü«Query Using dataTable¾ áù[Bind] ˜é˙Logical Data Type¶ıDbBio Data Type ;¢Í¶≤ ‡◊ñ≤.
        /// </summary>
        /// <param name="strLogicalDataType">strLogicalDataType</param>
        /// <param name="strLen">Query Using dataTableié^ Column Data Lengthie º</param>
        /// <param name="strPcsnLen">Query Using dataTable(Integer.Ten collector devices) ié^Column Data Precision( ö¶ı Àû) Length</param>
        /// <returns>Big2DBColInfoType object</returns>
        public override Big2DBColInfoType GetTypeByLogicalDataType(string strLogicalDataType, string strLen, string strPcsnLen)
        {
            DB2Type dbType;
            // TryParse sets its out value to 0 when the text is null or not a number, so an
            // unusable length becomes 0.
            int.TryParse(strLen, out int length);
            int.TryParse(strPcsnLen, out int precision);

            // The name match is case-insensitive. Every numeric name maps to Decimal and any
            // unknown name falls back to VarChar. Example: ("Number", "10", "2") yields Decimal
            // with length 10 and with precision and scale 0.
            switch (strLogicalDataType.ToLower())
            {
                case "char":
                    dbType = DB2Type.Char;
                    break;
                case "varchar":
                    dbType = DB2Type.VarChar;
                    break;
                case "nchar":
                    dbType = DB2Type.NChar;
                    break;
                case "nvarchar":
                    dbType = DB2Type.NVarChar;
                    break;
                case "datetime":
                    dbType = DB2Type.DateTime;
                    break;
                case "decimal":
                case "double":
                case "number":
                case "int":
                    dbType = DB2Type.Decimal;
                    break;
                default:
                    dbType = DB2Type.VarChar;
                    break;
            }
            return new Big2DBColInfoType(dbType, length, 0, 0);
        }

        #endregion
    }
}
