/*
 * Implements the SQL Server side of a generic data-provider base class. It builds SqlConnection
 * objects and wraps SqlCommand and SqlDataAdapter calls around the connection and transaction
 * carried by a Big2DBCommandObject, so the caller must open that connection, and begin any
 * transaction, before calling. Parameter types come from one of three sources: the base class's
 * ConvertType or GetType, the catalog lookup in GetColInfoTypes, or, for the Direct methods, the
 * CLR types of DataTable columns plus a list of numeric column names. AppendParameter is the
 * shared binder for every dictionary-based call. MakeDbParameter is the single place where typed
 * SqlParameter objects are built from Big2DBColInfoType values.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Data.Common;
using FenlaVan.Data;
using System.Threading;

namespace FenlaVan.Data.Provider.SqlServer
{
    /// <summary>
    /// Everything is stateless per call; each method creates its own command or adapter and relies
    /// only on the command object passed in.
    /// </summary>
    public class Big2DataProviderSqlServer : Big2DBDataProvider
    {
        public Big2DataProviderSqlServer()
        {
        }
        /// <summary>
        /// DataProviderName and DbmsTypeCd both return the same fixed identifier.
        /// </summary>
        public override string DataProviderName
        {
            get { return "SqlServer"; }
        }
        public override string DbmsTypeCd
        {
            get { return "SqlServer"; }
        }
        /// <summary>
        /// Returns a new SqlConnection without opening it; the caller owns it, so the caller must
        /// open and dispose it.
        /// </summary>
        public override IDbConnection DbioConnection(string connectionString)
        {
            bool isSetConnectionTimeOut = false;
            bool isSetPooling = false;
            // Keys are compared upper-cased, and each entry is split on its first '=' only, so
            // values that contain '=' stay whole. For example, "Data Source=x;Pooling=false"
            // yields the keys DATA SOURCE and POOLING, which sets isSetPooling.
            foreach (string keyValue in connectionString.ToUpper().Split(new string[] { ";" }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] keyAndvalue = keyValue.ToUpper().Split(new string[] { "=" }, 2, StringSplitOptions.None);
                if (keyAndvalue.Length == 2)
                {
                    // Trim lets " Connection Timeout " match, but only the exact key spelled
                    // CONNECTION TIMEOUT, in any case, counts as already set.
                    if (keyAndvalue[0].Trim() == "CONNECTION TIMEOUT")
                        isSetConnectionTimeOut = true;
                    if (keyAndvalue[0].Trim() == "POOLING")
                        isSetPooling = true;
                }
            }
            // When the caller gave no timeout, a default of 3 seconds is appended, so a connection
            // that cannot be opened fails fast.
            if (!isSetConnectionTimeOut)
                connectionString += ";Connection Timeout=3";
            // Holds the most recent SqlException so it can be rethrown once all attempts are used
            // up.
            SqlException saveException = null;
            // Allows up to three attempts with a 100 ms pause after each SqlException; any other
            // exception leaves the loop at once.
            for (int i = 0; i < 3; i++)
            {
                try
                {
                    // The setting is appended only when i is 1, and because it is appended to the
                    // string itself, the third attempt keeps it. A caller's own Pooling value is
                    // never overridden.
                    if (i == 1 && !isSetPooling) //无连接池重试
                        connectionString += ";Pooling=false";
                    return new SqlConnection(connectionString);
                }
                catch (SqlException e)
                {
                    saveException = e;
                    Thread.Sleep(100);
                }
                catch (Exception e)
                {
                    throw e;
                }
            }
            throw saveException;
        }

        public override string Version(Big2DBCommandObject commandObject)
        {
            DataTable tblVersion = new DataTable("VERSION");
            new SqlDataAdapter()
            {
                SelectCommand = new SqlCommand(
                  "SELECT @@VERSION  VERSION",
                  (SqlConnection)commandObject.Conn, (SqlTransaction)commandObject.DbTransaction)
            }
            .Fill(tblVersion);
            string version = "";
            if (tblVersion != null && tblVersion.Rows.Count > 0)
            {
                version = tblVersion.Rows[0]["VERSION"].ToString();
                int idx = version.IndexOf(" - ");
                if (idx >= 0)
                {
                    // Adding 3 skips the separator " - " itself before the leading spaces are
                    // trimmed.
                    version = version.Substring(idx + 3).Trim();
                    idx = version.IndexOf(" ");
                    if (idx >= 0)
                        version = version.Substring(0, idx);
                }
            }
            return version;
        }

        /// <summary>
        /// Returns a fixed string without querying the server.
        /// </summary>
        public override string CharSet(Big2DBCommandObject commandObject)
        {
            return "...";
        }

        /// <summary>
        /// Builds host, then "\instance" when extName is set, then ",port" when port is set. For
        /// example, ("db1", "5000", "INST") gives "db1\INST,5000", and ("db1", "", "") gives just
        /// "db1".
        /// </summary>
        public override string MakeDataSourceStringForConnection(string host, string port, string extName)
        {
            //SqlServer serverName\instanceName,port
            return host + (string.IsNullOrEmpty(extName) ? "" : "\\" + extName) + (string.IsNullOrEmpty(port) ? "" : "," + port);
        }

        public override void DbioUpdateTable(string insertCommand, string updateCommand, string deleteCommand,
            System.Data.DataTable dt, Big2DBCommandObject commandObject)
        {
            SqlDataAdapter da = new SqlDataAdapter();
            da.InsertCommand = new SqlCommand(insertCommand, (SqlConnection)commandObject.Conn, (SqlTransaction)commandObject.DbTransaction);
            da.UpdateCommand = new SqlCommand(updateCommand, (SqlConnection)commandObject.Conn, (SqlTransaction)commandObject.DbTransaction);
            da.DeleteCommand = new SqlCommand(deleteCommand, (SqlConnection)commandObject.Conn, (SqlTransaction)commandObject.DbTransaction);

            string colName;
            string parameterName;
            Big2DBColInfoType colType;
            foreach (DataColumn dc in dt.Columns)
            {
                // A null result from GetType means the column name alone gives no type, so the
                // insert text is searched for an extended placeholder instead.
                colType = GetType(dc.ColumnName, commandObject);
                if (colType != null)
                {
                    // Insert and update get the same @column parameters; SourceColumn with
                    // DataRowVersion.Current makes the adapter read each row's edited value.
                    da.InsertCommand.Parameters.Add(MakeDbParameter("@" + dc.ColumnName, dc.ColumnName, colType, null, DataRowVersion.Current));
                    da.UpdateCommand.Parameters.Add(MakeDbParameter("@" + dc.ColumnName, dc.ColumnName, colType, null, DataRowVersion.Current));
                    continue;
                }
                else
                {
                    // Handles placeholders of the form "@COLUMN__..." in the insert text.
                    // textparts[0] is the text from '@' up to the next semicolon or whitespace,
                    // and Substring(1) drops the '@' before ConvertType splits it into a column
                    // name and a parameter name.
                    int idx = insertCommand.IndexOf("@" + dc.ColumnName + "__");
                    if (idx >= 0)
                    {
                        string[] textparts = insertCommand.Substring(idx).Split(new char[] { ';', ' ', '\t', '\n', '\r' }, 2, StringSplitOptions.RemoveEmptyEntries);
                        colType = this.ConvertType(textparts[0].Substring(1), commandObject, out colName, out parameterName);

                        // The parameter is named by the parsed parameterName but sources its value
                        // from colName, so the placeholder text and the DataTable column can
                        // differ.
                        da.InsertCommand.Parameters.Add(MakeDbParameter("@" + parameterName, colName, colType, null, DataRowVersion.Current));
                        da.UpdateCommand.Parameters.Add(MakeDbParameter("@" + parameterName, colName, colType, null, DataRowVersion.Current));
                        continue;
                    }
                }
            }

            // Parameters with this prefix carry the row's Original version, so update and delete
            // match rows by the values they had when they were loaded.
            string prefix = "@Original_";
            // The scan runs only when the prefix appears past the first character, which holds for
            // any UPDATE statement that uses it.
            if (updateCommand.IndexOf(prefix) > 0)
            {
                // Tokens are split on whitespace and semicolons, so "WHERE ID = @Original_ID"
                // yields the parameter "@Original_ID", and ConvertType receives "ID".
                foreach (string s in updateCommand.Split(new char[] { ';', ' ', '\t', '\n', '\r' }, 
                    StringSplitOptions.RemoveEmptyEntries))
                {
                    if (s.StartsWith(prefix))
                    {
                        string _colName = s.Substring(prefix.Length);
                        colType = this.ConvertType(_colName, commandObject, out colName, out parameterName);
                        da.UpdateCommand.Parameters.Add(MakeDbParameter(s, colName, colType, null, DataRowVersion.Original));
                    }
                }
            }
            if (deleteCommand.IndexOf(prefix) > 0)
            {
                foreach (string s in deleteCommand.Split(new char[] { ';', ' ', '\t', '\n', '\r' }, 
                    StringSplitOptions.RemoveEmptyEntries))
                {
                    if (s.StartsWith(prefix))
                    {
                        string _colName = s.Substring(prefix.Length);
                        colType = this.ConvertType(_colName, commandObject, out colName, out parameterName);
                        da.DeleteCommand.Parameters.Add(MakeDbParameter(s, colName, colType, null, DataRowVersion.Original));
                    }
                }
            }
            // Rows whose state is Unchanged are skipped. Each statement runs inside
            // commandObject.DbTransaction when one is set.
            da.Update(dt);
        }

        /// <summary>
        /// For each dictionary entry, ConvertType resolves the SQL type, the source column and the
        /// parameter name. The value passes through ConvertEmptyToDBNull before being bound as "@"
        /// plus the parameter name. A null dictionary adds nothing, and the call to
        /// MakeEmptyParameter is also skipped.
        /// </summary>
        private void AppendParameter(Dictionary<string, object> columnValues, SqlCommand sql, Big2DBCommandObject commandObject)
        {
            if (columnValues != null)
            {
                foreach (var item in columnValues)
                {
                    try
                    {
                        string colName, parameterName;
                        Big2DBColInfoType colType = ConvertType(item.Key, commandObject, out colName, out parameterName);
                        // The cast requires colType.Type to hold a SqlDbType; any other value
                        // throws here, and the catch below wraps it.
                        object value = ConvertEmptyToDBNull((SqlDbType)colType.Type, item.Value);
                        sql.Parameters.Add(MakeDbParameter("@" + parameterName, colName, colType, value, DataRowVersion.Default));
                    }
                    catch (Exception e)
                    {
                        // The message includes the key, the value (empty when the value is null)
                        // and the full text of the inner exception, so a failing column can be
                        // identified.
                        throw new Exception("Column Error[" + item.Key + "," + item.Value?.ToString() + "] :" + e.ToString());
                    }
                }
                MakeEmptyParameter(sql, columnValues);
            }
        }

        /// <summary>
        /// The reader is returned open on the shared connection; the caller must close it.
        /// </summary>
        public override IDataReader DbioExecuteReader(string sqlCommand, Dictionary<string, object> columnValues,
                                                      Big2DBCommandObject commandObject)
        {
            SqlCommand sql = new SqlCommand(sqlCommand, (SqlConnection)commandObject.Conn, (SqlTransaction)commandObject.DbTransaction);
            sql.CommandTimeout = commandObject.CommandTimeOut;

            AppendParameter(columnValues, sql, commandObject);

            return sql.ExecuteReader();
        }

        public override void DbioExecuteQueryForUpdate(System.Data.DataTable dt, string sqlCommand,
            Dictionary<string, object> columnValues, Big2DBCommandObject commandObject)
        {
            // The search runs on an upper-cased copy so "where" and "Where" also match, and the
            // index is then applied to the original text.
            string upperSql = sqlCommand.ToUpper();
            int idxFrom = upperSql.IndexOf("WHERE");
            int idxFromSecond = -1;
            // The second search starts after the first match; 5 is the length of "WHERE".
            if (idxFrom > 0)
                idxFromSecond = upperSql.IndexOf("WHERE", idxFrom + 5);
            if (idxFrom > 0 && idxFromSecond < 0)  //只有一个WHERE
                DbioExecuteQuery(dt, sqlCommand.Substring(0, idxFrom) + " WITH (ROWLOCK,UPDLOCK) " +
                    sqlCommand.Substring(idxFrom), columnValues, commandObject);
            else
                DbioExecuteQuery(dt, MakeSqlStringForUpdate(commandObject.TableId, columnValues) + sqlCommand,
                    columnValues, commandObject);
        }

        /// <summary>
        /// Fill appends into dt, so rows that dt already holds are kept, and rows are merged when
        /// dt has a primary key.
        /// </summary>
        public override void DbioExecuteQuery(System.Data.DataTable dt, string sqlCommand,
            Dictionary<string, object> columnValues, Big2DBCommandObject commandObject)
        {
            SqlDataAdapter da = new SqlDataAdapter();
            da.SelectCommand = new SqlCommand(sqlCommand, (SqlConnection)commandObject.Conn, (SqlTransaction)commandObject.DbTransaction);
            AppendParameter(columnValues, da.SelectCommand, commandObject);
            da.SelectCommand.CommandTimeout = commandObject.CommandTimeOut;
            da.Fill(dt);
        }

        /// <summary>
        /// Uses the same steps as DbioExecuteQuery; only the order of setting the timeout and the
        /// parameters differs, and that order has no effect.
        /// </summary>
        public override void DbioExecuteQueryJoin(DataTable table, string sqlCommand, Dictionary<string, object> columnValues, 
            Big2DBCommandObject commandObject)
        {
            SqlDataAdapter da = new SqlDataAdapter();
            da.SelectCommand = new SqlCommand(sqlCommand, (SqlConnection)commandObject.Conn, (SqlTransaction)commandObject.DbTransaction);
            da.SelectCommand.CommandTimeout = commandObject.CommandTimeOut;
            AppendParameter(columnValues, da.SelectCommand, commandObject);
            da.Fill(table);
        }

        /// <summary>
        /// Fill creates or fills one table per result set, named Table, Table1 and so on unless ds
        /// already has mappings for them.
        /// </summary>
        public override void DbioExecuteQueryDataSet(DataSet ds, string sqlCommand, Dictionary<string, object> columnValues, 
            Big2DBCommandObject commandObject)
        {
            SqlDataAdapter da = new SqlDataAdapter();
            da.SelectCommand = new SqlCommand(sqlCommand, (SqlConnection)commandObject.Conn, (SqlTransaction)commandObject.DbTransaction);
            AppendParameter(columnValues, da.SelectCommand, commandObject);
            da.SelectCommand.CommandTimeout = commandObject.CommandTimeOut;
            da.Fill(ds);
        }

        /// <summary>
        /// Returns the count of affected rows reported by SQL Server, which is -1 for statements
        /// that report none.
        /// </summary>
        public override int DbioExecuteNonQuery(string sqlCommand, Dictionary<string, object> columnValues,
            Big2DBCommandObject commandObject)
        {
            SqlCommand sql = new SqlCommand(sqlCommand, (SqlConnection)commandObject.Conn, (SqlTransaction)commandObject.DbTransaction);
            sql.CommandTimeout = commandObject.CommandTimeOut;
            AppendParameter(columnValues, sql, commandObject);
            return sql.ExecuteNonQuery();
        }

        /// <summary>
        /// Returns the first column of the first row, or null when there are no rows.
        /// </summary>
        public override object DbioExecuteScalar(string sqlCommand, Dictionary<string, object> columnValues,
                                                 Big2DBCommandObject commandObject)
        {
            SqlCommand sql = new SqlCommand(sqlCommand, (SqlConnection)commandObject.Conn, (SqlTransaction)commandObject.DbTransaction);
            sql.CommandTimeout = commandObject.CommandTimeOut;
            AppendParameter(columnValues, sql, commandObject);
            return sql.ExecuteScalar();
        }

        #region 直接执行sql语句加载数据表案例

        //直接执行sql语句加载数据表
        public override void DbioUpdateTableDirect(string insertCommand, string updateCommand, string deleteCommand, System.Data.DataTable dt,
            Big2DBCommandObject commandObject)
        {
            // Column types come from a single catalog lookup for commandObject.TableId instead of
            // per-column resolution. If TableId is empty, the map is empty and no parameters are
            // bound.
            Dictionary<string, Big2DBColInfoType> columnNameAndInfoType = GetColInfoTypes(commandObject);
            SqlDataAdapter da = new SqlDataAdapter();
            da.InsertCommand = new SqlCommand(insertCommand, (SqlConnection)commandObject.Conn, (SqlTransaction)commandObject.DbTransaction);
            da.UpdateCommand = new SqlCommand(updateCommand, (SqlConnection)commandObject.Conn, (SqlTransaction)commandObject.DbTransaction);
            da.DeleteCommand = new SqlCommand(deleteCommand, (SqlConnection)commandObject.Conn, (SqlTransaction)commandObject.DbTransaction);
            Big2DBColInfoType colType;
            foreach (DataColumn dc in dt.Columns)
            {
                // The lookup is an ordinal, case-sensitive dictionary match, so DataTable column
                // names must match the catalog names exactly; columns without a match get no
                // parameter.
                if (columnNameAndInfoType.ContainsKey(dc.ColumnName))
                {
                    colType = columnNameAndInfoType[dc.ColumnName];
                    da.InsertCommand.Parameters.Add(MakeDbParameter("@" + dc.ColumnName, dc.ColumnName, colType, null, DataRowVersion.Current));
                    da.UpdateCommand.Parameters.Add(MakeDbParameter("@" + dc.ColumnName, dc.ColumnName, colType, null, DataRowVersion.Current));
                }
            }
            string prefix = "@Original_";
            if (updateCommand.IndexOf(prefix) > 0)
            {
                foreach (string s in updateCommand.Split(new char[] { ';', ' ', '\t', '\n', '\r' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    if (s.StartsWith(prefix))
                    {
                        string _colName = s.Substring(prefix.Length);
                        // The name after the prefix must be a catalog column for the
                        // original-value parameter to be bound.
                        if (columnNameAndInfoType.ContainsKey(_colName))
                        {
                            colType = columnNameAndInfoType[_colName];
                            da.UpdateCommand.Parameters.Add(MakeDbParameter(s, _colName, colType, null, DataRowVersion.Original));
                        }
                    }
                }
            }
            if (deleteCommand.IndexOf(prefix) > 0)
            {
                foreach (string s in deleteCommand.Split(new char[] { ';', ' ', '\t', '\n', '\r' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    if (s.StartsWith(prefix))
                    {
                        string _colName = s.Substring(prefix.Length);
                        if (columnNameAndInfoType.ContainsKey(_colName))
                        {
                            colType = columnNameAndInfoType[_colName];
                            da.DeleteCommand.Parameters.Add(MakeDbParameter(s, _colName, colType, null, DataRowVersion.Original));
                        }
                    }
                }
            }
            da.Update(dt);
        }

        //直接执行sql语句加载数据表, Parameter的类型从dt中的值中直接猜测并生成
        public override void DbioUpdateTableDirectSimple(string insertCommand, string updateCommand, string deleteCommand,
            List<string> listNumberTypeColName, System.Data.DataTable dt, Big2DBCommandObject commandObject)
        {
            // Parameter types are inferred from the DataTable: DateTime columns map to DateTime
            // and byte[] columns map to VarBinary. Any other column maps to Decimal when it is
            // flagged as numeric and to VarChar otherwise, always with size 0. Each parameter name
            // found in a statement must also be a column of dt.
            SqlDataAdapter da = new SqlDataAdapter();
            da.InsertCommand = new SqlCommand(insertCommand, (SqlConnection)commandObject.Conn, (SqlTransaction)commandObject.DbTransaction);
            da.UpdateCommand = new SqlCommand(updateCommand, (SqlConnection)commandObject.Conn, (SqlTransaction)commandObject.DbTransaction);
            da.DeleteCommand = new SqlCommand(deleteCommand, (SqlConnection)commandObject.Conn, (SqlTransaction)commandObject.DbTransaction);
            Dictionary<string, bool> columnTypes;
            // The returned map is keyed by the parameter names found in the statement; its value
            // is true when that name counts as numeric through listNumberTypeColName.
            columnTypes = GetParameterNameAndIsNumberType(insertCommand, listNumberTypeColName);
            foreach (var kv in columnTypes)
            {
                if (dt.Columns[kv.Key].DataType == typeof(DateTime))
                    da.InsertCommand.Parameters.Add(new SqlParameter(ParameterPrefix + kv.Key, SqlDbType.DateTime, 0, ParameterDirection.Input, 0, 0, kv.Key, DataRowVersion.Current, false, null, "", "", ""));
                else if (dt.Columns[kv.Key].DataType == typeof(byte[]))
                    da.InsertCommand.Parameters.Add(new SqlParameter(ParameterPrefix + kv.Key, SqlDbType.VarBinary, 0, ParameterDirection.Input, 0, 0, kv.Key, DataRowVersion.Current, false, null, "", "", ""));
                else
                    da.InsertCommand.Parameters.Add(new SqlParameter(ParameterPrefix + kv.Key, kv.Value ? SqlDbType.Decimal : SqlDbType.VarChar, 0, ParameterDirection.Input, 0, 0, kv.Key, DataRowVersion.Current, false, null, "", "", ""));
            }
            columnTypes = GetParameterNameAndIsNumberType(updateCommand, listNumberTypeColName);
            foreach (var kv in columnTypes)
            {
                if (dt.Columns[kv.Key].DataType == typeof(DateTime))
                    da.UpdateCommand.Parameters.Add(new SqlParameter(ParameterPrefix + kv.Key, SqlDbType.DateTime, 0, ParameterDirection.Input, 0, 0, kv.Key, DataRowVersion.Current, false, null, "", "", ""));
                else if (dt.Columns[kv.Key].DataType == typeof(byte[]))
                    da.UpdateCommand.Parameters.Add(new SqlParameter(ParameterPrefix + kv.Key, SqlDbType.VarBinary, 0, ParameterDirection.Input, 0, 0, kv.Key, DataRowVersion.Current, false, null, "", "", ""));
                else
                    da.UpdateCommand.Parameters.Add(new SqlParameter(ParameterPrefix + kv.Key, kv.Value ? SqlDbType.Decimal : SqlDbType.VarChar, 0, ParameterDirection.Input, 0, 0, kv.Key, DataRowVersion.Current, false, null, "", "", ""));
            }
            // The delete parameters read the Original version, so the row is matched as it was
            // loaded rather than as it was edited.
            columnTypes = GetParameterNameAndIsNumberType(deleteCommand, listNumberTypeColName);
            foreach (var kv in columnTypes)
            {
                if (dt.Columns[kv.Key].DataType == typeof(DateTime))
                    da.DeleteCommand.Parameters.Add(new SqlParameter(ParameterPrefix + kv.Key, SqlDbType.DateTime, 0, ParameterDirection.Input, 0, 0, kv.Key, DataRowVersion.Original, false, null, "", "", ""));
                else if (dt.Columns[kv.Key].DataType == typeof(byte[]))
                    da.DeleteCommand.Parameters.Add(new SqlParameter(ParameterPrefix + kv.Key, SqlDbType.VarBinary, 0, ParameterDirection.Input, 0, 0, kv.Key, DataRowVersion.Original, false, null, "", "", ""));
                else
                    da.DeleteCommand.Parameters.Add(new SqlParameter(ParameterPrefix + kv.Key, kv.Value ? SqlDbType.Decimal : SqlDbType.VarChar, 0, ParameterDirection.Input, 0, 0, kv.Key, DataRowVersion.Original, false, null, "", "", ""));
            }
            da.Update(dt);
        }

        //直接执行sql语句加载数据表
        //tableArgument 为传入的参数  (调用方法：此表中可以包含多行，会进行多次查询)
        public override void DbioExecuteDirectQuery(System.Data.DataTable dt, string sqlCommand, System.Data.DataTable tableArgument,
                        Big2DBCommandObject commandObject)
        {
            // The SQL is run once for each row of tableArgument, and each result is appended to
            // dt. For example, two argument rows with ID 1 and 2 load the rows for both IDs. A
            // null tableArgument runs the query once with no parameters, and an argument table
            // with zero rows runs nothing.
            SqlDataAdapter da = new SqlDataAdapter();
            da.SelectCommand = new SqlCommand(sqlCommand, (SqlConnection)commandObject.Conn, (SqlTransaction)commandObject.DbTransaction);
            da.SelectCommand.CommandTimeout = commandObject.CommandTimeOut;
            if (tableArgument != null)
            {
                // Parameters are declared once and reused; only their values change from row to
                // row.
                DirectAppendParameter(da.SelectCommand, sqlCommand, tableArgument);
                foreach (DataRow r in tableArgument.Rows)
                {
                    // Columns with no matching parameter are skipped, and DBNull values pass
                    // through unchanged.
                    foreach (DataColumn c in tableArgument.Columns)
                        if (da.SelectCommand.Parameters.Contains("@" + c.ColumnName))
                            ((SqlParameter)da.SelectCommand.Parameters["@" + c.ColumnName]).Value = r[c.ColumnName];

                    da.Fill(dt);
                }
            }
            else
                da.Fill(dt);
        }

        //直接执行sql语句加载数据表, Parameter的类型从dt中的值中直接猜测并生成
        public override void DbioExecuteDirectQuerySimple(DataTable dt, string sqlCommand, List<string> listNumberTypeColName,
            Big2DBCommandObject commandObject)
        {
            // Uses sqlCommand as the adapter's InsertCommand so that da.Update runs it once per
            // row, with parameter types inferred the same way as in DbioUpdateTableDirectSimple.
            SqlDataAdapter da = new SqlDataAdapter();
            da.InsertCommand = new SqlCommand(sqlCommand, (SqlConnection)commandObject.Conn, (SqlTransaction)commandObject.DbTransaction);
            da.InsertCommand.CommandTimeout = commandObject.CommandTimeOut;
            Dictionary<string, bool> columnTypes;
            columnTypes = GetParameterNameAndIsNumberType(sqlCommand, listNumberTypeColName);
            foreach (var kv in columnTypes)
            {
                if (dt.Columns[kv.Key].DataType == typeof(DateTime))
                    da.InsertCommand.Parameters.Add(new SqlParameter(ParameterPrefix + kv.Key, SqlDbType.DateTime, 0, ParameterDirection.Input, 0, 0, kv.Key, DataRowVersion.Current, false, null, "", "", ""));
                else if (dt.Columns[kv.Key].DataType == typeof(byte[]))
                    da.InsertCommand.Parameters.Add(new SqlParameter(ParameterPrefix + kv.Key, SqlDbType.VarBinary, 0, ParameterDirection.Input, 0, 0, kv.Key, DataRowVersion.Current, false, null, "", "", ""));
                else
                    da.InsertCommand.Parameters.Add(new SqlParameter(ParameterPrefix + kv.Key, kv.Value ? SqlDbType.Decimal : SqlDbType.VarChar, 0, ParameterDirection.Input, 0, 0, kv.Key, DataRowVersion.Current, false, null, "", "", ""));
            }
            // AcceptChanges clears every pending state first, which removes rows marked Deleted,
            // so the loop below only sees live rows.
            dt.AcceptChanges();
            // Marking each row Added makes da.Update execute the statement for every row, using
            // that row's current values.
            foreach (var r in dt.Rows)
                ((DataRow)r).SetAdded();
            da.Update(dt);
        }

        //tableArgument是DataTable, 把sqlCommand里面使用@colums替换
        private void DirectAppendParameter(SqlCommand sql, string sqlCommand, System.Data.DataTable tableArgument)
        {
            foreach (DataColumn dc in tableArgument.Columns)
            {
                int idx = sqlCommand.IndexOf("@" + dc.ColumnName);
                if (idx >= 0)
                {
                    SqlDbType kt;
                    // The switch compares full type names such as "System.String", not short
                    // names.
                    switch (dc.DataType.ToString())
                    {
                        case "System.String":
                            kt = SqlDbType.VarChar;
                            break;
                        case "System.DateTime":
                            kt = SqlDbType.DateTime;
                            break;
                        default:
                            kt = SqlDbType.Decimal;
                            break;
                    }
                    sql.Parameters.Add(new SqlParameter("@" + dc.ColumnName, kt, 0, ParameterDirection.Input, 0, 0, dc.ColumnName, DataRowVersion.Default, false, null, "", "", ""));
                }
            }
        }

        /// <summary>
        /// Parameters are bound only when tableArgument has exactly one row. A null table, an empty
        /// table or a table with several rows runs the statement once with no parameters.
        /// </summary>
        public override int DbioExecuteDirectNonQuery(string sqlCommand, System.Data.DataTable tableArgument,
            Big2DBCommandObject commandObject)
        {
            SqlCommand sql;
            sql = new SqlCommand(sqlCommand, (SqlConnection)commandObject.Conn, (SqlTransaction)commandObject.DbTransaction);
            sql.CommandTimeout = commandObject.CommandTimeOut;
            if (tableArgument != null && tableArgument.Rows.Count == 1)
            {
                DirectAppendParameter(sql, sqlCommand, tableArgument);
                DataRow r = tableArgument.Rows[0];
                foreach (DataColumn c in tableArgument.Columns)
                    if (sql.Parameters.Contains("@" + c.ColumnName))
                        sql.Parameters["@" + c.ColumnName].Value = r[c.ColumnName];

                return sql.ExecuteNonQuery();
            }
            return sql.ExecuteNonQuery();
        }

        /// <summary>
        /// Follows the same single-row rule as DbioExecuteDirectNonQuery and returns the first
        /// column of the first row, or null.
        /// </summary>
        public override object DbioExecuteDirectScalar(string sqlCommand, DataTable tableArgument, Big2DBCommandObject commandObject)
        {
            SqlCommand sql;
            sql = new SqlCommand(sqlCommand, (SqlConnection)commandObject.Conn, (SqlTransaction)commandObject.DbTransaction);
            sql.CommandTimeout = commandObject.CommandTimeOut;
            if (tableArgument != null && tableArgument.Rows.Count == 1)
            {
                DirectAppendParameter(sql, sqlCommand, tableArgument);
                DataRow r = tableArgument.Rows[0];
                foreach (DataColumn c in tableArgument.Columns)
                    if (sql.Parameters.Contains("@" + c.ColumnName))
                        sql.Parameters["@" + c.ColumnName].Value = r[c.ColumnName];

                return sql.ExecuteScalar();
            }
            return sql.ExecuteScalar();
        }

        /// <summary>
        /// Runs the text with no parameters; the open reader must be closed by the caller.
        /// </summary>
        public override IDataReader DbioExecuteDirectReader(string sqlCommand, Big2DBCommandObject commandObject)
        {
            return new SqlCommand(sqlCommand, (SqlConnection)commandObject.Conn, (SqlTransaction)commandObject.DbTransaction)
            {
                CommandTimeout = commandObject.CommandTimeOut,
            }.ExecuteReader();
        }

        /// <summary>
        /// Runs the text with no parameters and fills ds with one table per result set.
        /// </summary>
        public override void DbioExecuteDirectQueryDataSet(DataSet ds, string sqlCommand, Big2DBCommandObject commandObject)
        {
            SqlDataAdapter da = new SqlDataAdapter()
            {
                SelectCommand = new SqlCommand(sqlCommand, (SqlConnection)commandObject.Conn, (SqlTransaction)commandObject.DbTransaction)
            };
            da.SelectCommand.CommandTimeout = commandObject.CommandTimeOut;
            da.Fill(ds);
        }
        #endregion

        /// <summary>
        /// Maps each column of the object named TableId to its SqlDbType, using the compatibility
        /// catalog views ordered by column id. An empty TableId returns an empty map without
        /// querying. Length, precision and scale are all recorded as 0.
        /// </summary>
        public override Dictionary<string, Big2DBColInfoType> GetColInfoTypes(Big2DBCommandObject commandObject)
        {
            Dictionary<string, Big2DBColInfoType> colInfoTypes = new Dictionary<string, Big2DBColInfoType>();
            if (string.IsNullOrEmpty(commandObject.TableId))
                return colInfoTypes;

            SqlDataAdapter da = new SqlDataAdapter();
            DataTable dt = new DataTable(commandObject.TableId);
            da.SelectCommand = new SqlCommand(@"
SELECT  

	TBLOBJ.name			TABLENAME
	,schema_name(TBLOBJ.uid)	OWNER
	,COL.name			COLNAME
	,COL.colid			SORTINDEX
	,TY.name			DATATYPE
	,COL.prec			LEN
	,COL.scale			PCSNLEN
	,CASE  
	    WHEN  COL.isnullable = 0 
		THEN  'N'
		ELSE  'Y'
	 END		   		NULLABLEYN

FROM  [sys].[sysobjects]   TBLOBJ

INNER JOIN [sys].[syscolumns]  COL
  ON  COL.id = TBLOBJ.id 

LEFT OUTER  JOIN [sys].[systypes]  TY
  ON  TY.xusertype = COL.xtype 

WHERE 

	TBLOBJ.name 		= @TableId  
  
ORDER BY  TBLOBJ.name	, COL.colid  ", (SqlConnection)commandObject.Conn, (SqlTransaction)commandObject.DbTransaction);
            da.SelectCommand.Parameters.AddWithValue("@TableId", commandObject.TableId);
            da.Fill(dt);
            foreach (DataRow r in dt.Rows)
            {
                // Type names are cut at the first '(' or space, so only the base name is passed to
                // Enum.Parse.
                string datatype = ((string)r["DATATYPE"]).Trim();
                int pos = datatype.IndexOf("(");
                if (pos > 0)
                    datatype = datatype.Substring(0, pos);
                pos = datatype.IndexOf(" ");
                if (pos > 0)
                    datatype = datatype.Substring(0, pos);
                // SqlDbType has no Numeric member, and numeric is equivalent to decimal in SQL
                // Server.
                if (datatype.ToLower() == "numeric")
                    datatype = "decimal";
                // Enum.Parse ignores case, so "nvarchar" becomes NVarChar; a name with no matching
                // member throws ArgumentException. Add throws when the same column name comes back
                // twice, as happens when two objects share TableId.
                colInfoTypes.Add((string)r["COLNAME"], new Big2DBColInfoType(Enum.Parse(typeof(SqlDbType), datatype, true),
                    0, 0, 0));
            }
            return colInfoTypes;
        }

        /// <summary>
        /// Character and XML types keep the value as given, so an empty string stays an empty
        /// string; every other type, and any dbType that is not a SqlDbType, is handled by the base
        /// implementation.
        /// </summary>
        public override object ConvertEmptyToDBNull(object dbType, object value)
        {
            if (dbType is SqlDbType)
            {
                switch ((SqlDbType)dbType)
                {
                    case SqlDbType.Char:
                    case SqlDbType.NChar:
                    case SqlDbType.NText:
                    case SqlDbType.NVarChar:
                    case SqlDbType.Text:
                    case SqlDbType.VarChar:
                    case SqlDbType.Xml:
                        return value;
                }
            }
            return base.ConvertEmptyToDBNull(dbType, value);
        }

        /// <summary>
        /// Without type information the SqlParameter infers its type from the value. Otherwise the
        /// full constructor sets size, precision, scale, source column and row version, which is
        /// what lets DataAdapter.Update pull values from each row.
        /// </summary>
        public override object MakeDbParameter(string paraName, string colName, Big2DBColInfoType dbType, object value,
            DataRowVersion rowVersion)
        {
            if (dbType == null)
                return new SqlParameter(paraName, value);
            return new SqlParameter(paraName, (SqlDbType)dbType.Type, dbType.Length, ParameterDirection.Input,
                dbType.Precision, dbType.Scale, colName, rowVersion, false, value, "", "", "");
        }

        /// <summary>
        /// Maps a logical type name case-insensitively to a SqlDbType: decimal, double, number and
        /// int all map to Decimal, and unknown names map to VarChar. strLen is parsed into the
        /// length, and text that does not parse gives 0. For example, ("NVARCHAR", "50", "") gives
        /// NVarChar with length 50.
        /// </summary>
        public override Big2DBColInfoType GetTypeByLogicalDataType(string strLogicalDataType, string strLen, string strPcsnLen)
        {
            SqlDbType sqlDbType;
            int.TryParse(strLen, out int length);
            int.TryParse(strPcsnLen, out int precision);
            switch (strLogicalDataType.ToLower())
            {
                case "char":
                    sqlDbType = SqlDbType.Char;
                    break;
                case "varchar":
                    sqlDbType = SqlDbType.VarChar;
                    break;
                case "nchar":
                    sqlDbType = SqlDbType.NChar;
                    break;
                case "nvarchar":
                    sqlDbType = SqlDbType.NVarChar;
                    break;
                case "datetime":
                    sqlDbType = SqlDbType.DateTime;
                    break;
                case "decimal":
                case "double":
                case "number":
                case "int":
                    sqlDbType = SqlDbType.Decimal;
                    break;
                default:
                    sqlDbType = SqlDbType.VarChar;
                    break;
            }
            return new Big2DBColInfoType(sqlDbType, length, 0, 0);
        }
    }
}
