/*
 * Implements the Oracle version of the Big2DBDataProvider operations with the ODP.NET managed
 * client: creating connections, reading the server version and character set, running queries,
 * readers, scalars and non-queries, and writing DataTable changes back through OracleDataAdapter.
 * Every command is built on the connection and transaction carried by the Big2DBCommandObject
 * passed in, so the caller decides the transaction scope. Parameters are found by scanning the SQL
 * text for ':'-prefixed placeholders with GetParameterItems. Their types come from database column
 * metadata (GetType, ConvertType, GetColInfoTypes), from the .NET types of the DataTable's
 * columns, or from an argument DataTable. Several of the Direct and Simple entry points rewrite
 * '@' placeholders to ':' before they scan or bind.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Oracle.ManagedDataAccess.Client;

using System.Xml.Schema;
using System.Xml.Serialization;
using FenlaVan.Data;

namespace FenlaVan.Data.Provider.Oracle
{
    /// <summary>
    /// Big2DataProviderOracle の概要です。
    /// </summary>
    public class Big2DataProviderOracle : Big2DBDataProvider
    {
        /// <summary>
        /// デフォルトコンストラクタ
        /// </summary>
        public Big2DataProviderOracle()
        {
        }

        /// <summary>
        /// DataProviderName
        /// </summary>
        public override string DataProviderName
        {
            get
            {
                // Fixed name this provider reports for itself; DbmsTypeCd returns the same text.
                return "Oracle";
            }
        }

        /// <summary>
        /// DBMSTypeCd
        /// </summary>
        public override string DbmsTypeCd
        {
            get
            {
                return "Oracle";
            }
        }

        /// <summary>
        /// ParameterPrefix
        /// </summary>
        public override string ParameterPrefix
        {
            get
            {
                // Colon is Oracle's bind-variable marker. GetParameterItems searches for it and
                // MakeDbParameter strips it from parameter names, so changing it changes both how
                // placeholders are found and how parameters are named.
                return ":";
            }
        }

        /// <summary>
        /// DbプロバイダーのConnectionを返す。
        /// </summary>
        /// <param name="connectionString"></param>
        /// <returns></returns>
        public override IDbConnection DbioConnection(string connectionString)
        {
            // The connection string is checked for an explicit Min Pool Size. When none is found,
            // Min Pool Size=0 is appended so the pool holds no minimum number of idle connections.
            bool isDefinedMinPoolSize = false;
            foreach (string paramItem in connectionString.ToUpper().Split(new string[] { ";" }, StringSplitOptions.RemoveEmptyEntries))
            {
                // Each ';'-separated item is split on its first '=' only, so a value that contains
                // '=' stays whole. The key must equal MIN POOL SIZE exactly after upper-casing,
                // with no spaces around it.
                string[] paramItems = paramItem.ToUpper().Split(new string[] { "=" }, 2, StringSplitOptions.None);
                if (paramItems.Length == 2 && paramItems[0]== "MIN POOL SIZE")
                {
                    isDefinedMinPoolSize = true;
                }
            }
            // Example: "User Id=u;Data Source=db" has no such key, so it becomes "User Id=u;Data
            // Source=db;Min Pool Size=0".
            if (isDefinedMinPoolSize == false)
            {
                connectionString += ";Min Pool Size=0";
            }

            IDbConnection cn;
            OracleException ex = null;
            // Up to three attempts are made to construct the OracleConnection, with a 100 ms wait
            // after each OracleException. The connection is returned unopened, and when all three
            // attempts fail the last exception is rethrown.
            for (int i = 0; i < 3; i++)
            {
                try
                {
                    cn = new OracleConnection(connectionString);
                    return cn;
                }
                catch (OracleException _ex)
                {
                    ex = _ex;
                    System.Threading.Thread.Sleep(100);
                }
            }
            throw ex;
        }

        /// <summary>
        /// バージョンを取得
        /// </summary>
        /// <param name="commandObject"></param>
        /// <returns></returns>
        public override string Version(Big2DBCommandObject commandObject)
        {
            DataTable dt = new DataTable("VERSION");
            OracleDataAdapter adapter = new OracleDataAdapter();
            // Reads v$version inside the caller's transaction so the query runs on the same
            // session as the rest of the work.
            adapter.SelectCommand = new OracleCommand("select * from v$version", (OracleConnection)commandObject.Conn);
            adapter.SelectCommand.Transaction = (OracleTransaction)commandObject.DbTransaction;
            adapter.Fill(dt);

            string val = "1.0";
            if (dt != null && dt.Rows.Count > 0)
            {
                foreach (DataRow row in dt.Rows)
                {
                    string v = row["BANNER"].ToString().Trim();
                    // Only a banner that starts with upper-case CORE qualifies, because StartsWith
                    // is case-sensitive. The words CORE and PRODUCTION are removed, so "CORE
                    // 19.0.0.0.0 Production" becomes "19.0.0.0.0". When no row qualifies, or the
                    // view returns nothing, the fixed text 1.0 is returned.
                    if (v.StartsWith("CORE"))
                    {
                        return v.ToUpper().Replace("CORE", "").Replace("PRODUCTION", "").Trim();
                    }
                }
            }

            return val;
        }

        /// <summary>
        /// キャラクタセットを返す
        /// </summary>
        /// <param name="commandObject"></param>
        /// <returns></returns>
        public override string CharSet(Big2DBCommandObject commandObject)
        {
            OracleDataAdapter adapter = new OracleDataAdapter();
            DataTable dt = new DataTable();
            // Reads the database character set from NLS_DATABASE_PARAMETERS. The VALUE of the
            // first row is returned, or an empty string when there is no row or no VALUE column.
            adapter.SelectCommand = new OracleCommand("SELECT * FROM NLS_DATABASE_PARAMETERS WHERE PARAMETER = 'NLS_CHARACTERSET'", (OracleConnection)commandObject.Conn);
            adapter.SelectCommand.Transaction = (OracleTransaction)commandObject.DbTransaction;
            adapter.Fill(dt);

            if (dt != null && dt.Rows.Count > 0)
            {
                if (dt.Columns.Contains("VALUE"))
                {
                    return dt.Rows[0]["VALUE"].ToString();
                }
            }
            return "";
        }

        /// <summary>
        /// DataTableの内容をデータベースに反映する。
        /// </summary>
        /// <param name="insertCommand"></param>
        /// <param name="updateCommand"></param>
        /// <param name="deleteCommand"></param>
        /// <param name="dt"></param>
        /// <param name="commandObject"></param>
        public override void DbioUpdateTable(string insertCommand, string updateCommand, string deleteCommand, DataTable dt, Big2DBCommandObject commandObject)
        {
            OracleDataAdapter dataAdapter = new OracleDataAdapter();
            // All three commands share the caller's connection and transaction, so every row
            // change that Update applies stays inside that transaction.
            dataAdapter.InsertCommand = new OracleCommand(insertCommand, (OracleConnection)commandObject.Conn);
            dataAdapter.InsertCommand.Transaction = (OracleTransaction)commandObject.DbTransaction;
            dataAdapter.UpdateCommand = new OracleCommand(updateCommand, (OracleConnection)commandObject.Conn);
            dataAdapter.UpdateCommand.Transaction = (OracleTransaction)commandObject.DbTransaction;
            dataAdapter.DeleteCommand = new OracleCommand(deleteCommand, (OracleConnection)commandObject.Conn);
            dataAdapter.DeleteCommand.Transaction = (OracleTransaction)commandObject.DbTransaction;

            // Parameters come from the placeholders in each command's text. They bind to DataTable
            // columns by source-column name, which is how OracleDataAdapter.Update feeds each
            // changed row's values into them.
            InsertAppendParameter(dataAdapter.InsertCommand, commandObject);
            UpdateAppendParameter(dataAdapter.UpdateCommand, commandObject);
            DeleteAppendParameter(dataAdapter.DeleteCommand, commandObject);

            // Update runs InsertCommand, UpdateCommand or DeleteCommand once for each Added,
            // Modified or Deleted row of dt; Unchanged rows are skipped.
            dataAdapter.Update(dt);
        }

        /// <summary>
        /// Returns the placeholder names in the command text, in order and without the ':' prefix.
        /// For example, "UPDATE T SET A = :A, B = :B WHERE ID = :Original_ID" gives A, B,
        /// Original_ID. A null command gives an empty list.
        /// </summary>
        private List<String> GetParameterItems(string cmd)
        {
            int idxFirst = 0;
            List<string> parameterItems = new List<string>();
            if (cmd == null) return parameterItems;
            // Each ':' found is a candidate. When IsInsideLiteral reports that the position is
            // inside quoted text, the search resumes one character later.
            while ((idxFirst = cmd.IndexOf(ParameterPrefix, idxFirst)) >= 0)
            {
                if (IsInsideLiteral(cmd, idxFirst))
                {
                    idxFirst++;
                    continue;
                }
                int idxEndRegion = idxFirst + 1;
                // The name runs from the character after ':' to the first whitespace, ')', quote,
                // ']', '}' or ',', or to the end of the text. Other punctuation, such as ';' or
                // '(', stays part of the name.
                for (; idxEndRegion < cmd.Length; idxEndRegion++)
                {
                    if (Char.IsWhiteSpace(cmd[idxEndRegion]) || cmd[idxEndRegion] == ')' || cmd[idxEndRegion] == '\'' || cmd[idxEndRegion] == ']' || cmd[idxEndRegion] == '}' || cmd[idxEndRegion] == ',') break;
                }
                string strParameterName = cmd.Substring(idxFirst + 1, idxEndRegion - idxFirst - 1);
                // A bare ':' followed at once by a stop character gives an empty name and is
                // dropped. Repeated placeholders are not merged, so ":A ... :A" gives A twice.
                if (strParameterName.Length > 0)
                    parameterItems.Add(strParameterName);
                // Reaching the end of the text ends the scan. Otherwise the scan resumes at the
                // stop character, which can't be ':', so no placeholder is skipped.
                if (idxEndRegion >= cmd.Length) break;
                idxFirst = idxEndRegion;
            }
            return parameterItems;
        }


        /// <summary>
        /// Each insert placeholder binds to the DataTable column of the same name and reads its
        /// Current value. The type comes from GetType for that column name, looked up through
        /// commandObject.
        /// </summary>
        private void InsertAppendParameter(OracleCommand sql, Big2DBCommandObject commandObject)
        {
            List<String> parameterItems = GetParameterItems(sql.CommandText);
            foreach (string parameterItem in parameterItems)
            {
                string columnName = parameterItem;
                Big2DBColInfoType dbType = GetType(columnName, commandObject);
                sql.Parameters.Add(MakeDbParameter(ParameterPrefix + parameterItem, columnName, dbType, null, DataRowVersion.Current));
            }
        }
        private void UpdateAppendParameter(OracleCommand sql, Big2DBCommandObject commandObject)
        {
            List<String> parameterItems = GetParameterItems(sql.CommandText);
            foreach (string parameterItem in parameterItems)
            {
                // A placeholder prefixed Original_ binds to the column named after the prefix and
                // reads the row's Original value, so ":Original_ID" reads ID as it was before
                // editing, which lets the WHERE clause match the stored row. Every other
                // placeholder reads the Current value.
                if (parameterItem.StartsWith("Original_"))
                {
                    string columnName = parameterItem.Substring("Original_".Length);
                    Big2DBColInfoType dbType = GetType(columnName, commandObject);
                    sql.Parameters.Add(MakeDbParameter(ParameterPrefix + parameterItem, columnName, dbType, null, DataRowVersion.Original));
                }
                else
                {
                    string columnName = parameterItem;
                    Big2DBColInfoType dbType = GetType(columnName, commandObject);
                    sql.Parameters.Add(MakeDbParameter(ParameterPrefix + parameterItem, columnName, dbType, null, DataRowVersion.Current));
                }
            }
        }
        private void DeleteAppendParameter(OracleCommand sql, Big2DBCommandObject commandObject)
        {
            List<String> parameterItems = GetParameterItems(sql.CommandText);
            foreach (string parameterItem in parameterItems)
            {
                // Delete placeholders follow the same Original_ rule as the update builder: the
                // prefix is cut off to get the column name, and the Original version is read.
                if (parameterItem.StartsWith("Original_"))
                {
                    string columnName = parameterItem.Substring("Original_".Length);
                    Big2DBColInfoType dbType = GetType(columnName, commandObject);
                    sql.Parameters.Add(MakeDbParameter(ParameterPrefix + parameterItem, columnName, dbType, null, DataRowVersion.Original));
                }
                else
                {
                    string columnName = parameterItem;
                    Big2DBColInfoType dbType = GetType(columnName, commandObject);
                    sql.Parameters.Add(MakeDbParameter(ParameterPrefix + parameterItem, columnName, dbType, null, DataRowVersion.Current));
                }
            }
        }
        /// <summary>
        /// Builds the parameters for the query-style entry points from a name-to-value map. When
        /// columnValues is null, no parameters are added and the SQL must run without binds.
        /// </summary>
        private void AppendParameter(Dictionary<string, object> columnValues, OracleCommand sql, Big2DBCommandObject commandObject)
        {
            if (columnValues != null)
            {
                // BindByName stays at its ODP.NET default here, so binding is by position and the
                // parameters line up with placeholders in the order GetParameterItems returned
                // them.
                List<string> parameterItems = GetParameterItems(sql.CommandText);
                foreach (string parameterItem in parameterItems)
                {
                    if (columnValues.ContainsKey(parameterItem))
                    {
                        try
                        {
                            string realColumnName, realParameterName;
                            // ConvertType gives the type and also the column name and parameter
                            // name actually used. The value then passes through
                            // ConvertEmptyToDBNull, so an empty string for a character type is
                            // sent as NULL.
                            Big2DBColInfoType dbType = ConvertType(parameterItem, commandObject, out realColumnName, out realParameterName);

                            object value = ConvertEmptyToDBNull(dbType.Type, columnValues[parameterItem]);
                            sql.Parameters.Add(MakeDbParameter(ParameterPrefix + realParameterName, realColumnName, dbType, value, DataRowVersion.Default));
                        }
                        catch (Exception ex)
                        {
                            // Any failure while typing or converting is wrapped with the
                            // placeholder name and the supplied value, for example Column
                            // Error[AMOUNT,abc], and the original exception is kept as
                            // InnerException.
                            throw new Exception("Column Error[" + parameterItem + "," + columnValues[parameterItem]?.ToString() + "]", ex);
                        }
                    }
                    else
                    {
                        // A placeholder with no entry in the map is still bound, untyped and set
                        // to DBNull, so every placeholder found gets a bind, with NULL where no
                        // value was supplied.
                        sql.Parameters.Add(MakeDbParameter(ParameterPrefix + parameterItem, null, null, DBNull.Value, DataRowVersion.Default));
                    }
                }
            }
        }
        private void DirectAppendParameter(OracleCommand sql, string sqlCommand, DataTable tableArgument)
        {
            // Binding by name lets the one parameter added per column serve every occurrence of
            // that placeholder in the SQL.
            sql.BindByName = true;
            foreach (DataColumn c in tableArgument.Columns)
            {
                // Placeholders are matched as whole names. Take column ID and SQL "... ID2 = :ID2
                // AND X = :ID": the first hit reads ID2 up to its stop character and does not
                // match, the search resumes after it, and the hit on :ID matches.
                int idxFirst = sqlCommand.IndexOf(":" + c.ColumnName);
                while (idxFirst >= 0)
                {
                    int idxEndName = idxFirst + 1;
                    for (; idxEndName < sqlCommand.Length; idxEndName++)
                    {
                        if (Char.IsWhiteSpace(sqlCommand[idxEndName]) || sqlCommand[idxEndName] == ')' || sqlCommand[idxEndName] == '\'' || sqlCommand[idxEndName] == ']' || sqlCommand[idxEndName] == '}' || sqlCommand[idxEndName] == ',') break;
                    }
                    string strParameterName = sqlCommand.Substring(idxFirst + 1, idxEndName - idxFirst - 1);

                    if (c.ColumnName.ToUpper() == strParameterName.ToUpper())
                    {
                        OracleDbType type;
                        // The type is chosen from the column's .NET type name: String binds as
                        // Varchar2, DateTime as TimeStamp, and any other type, such as Int32 or
                        // Double, as Decimal.
                        switch (c.DataType.ToString())
                        {
                            case "System.String":
                                type = OracleDbType.Varchar2;
                                break;
                            case "System.DateTime":
                                type = OracleDbType.TimeStamp;
                                break;
                            default:
                                type = OracleDbType.Decimal;
                                break;
                        }
                        // The parameter is named after the column and has no value yet; the
                        // callers copy row values into it by that name.
                        OracleParameter p = new OracleParameter(c.ColumnName, type, 0, c.ColumnName);
                        p.SourceVersion = DataRowVersion.Default;
                        sql.Parameters.Add(p);
                        // Stopping at the first whole-name match adds each column at most once.
                        break;
                    }
                    idxFirst = sqlCommand.IndexOf(":" + c.ColumnName, idxEndName);
                }
            }
        }

        /// <summary>
        /// DataReaderを返す。
        /// </summary>
        /// <param name="sqlCommand"></param>
        /// <param name="columnValues"></param>
        /// <param name="commandObject"></param>
        /// <returns></returns>
        public override IDataReader DbioExecuteReader(string sqlCommand, Dictionary<string, object> columnValues, Big2DBCommandObject commandObject)
        {
            // The returned reader stays tied to this command and the caller's connection. The
            // caller owns it and has to close it.
            OracleCommand sql = new OracleCommand(sqlCommand, (OracleConnection)commandObject.Conn);
            sql.Transaction = (OracleTransaction)commandObject.DbTransaction;
            sql.CommandTimeout = commandObject.CommandTimeOut;
            AppendParameter(columnValues, sql, commandObject);
            return sql.ExecuteReader();
        }

        /// <summary>
        /// クエリを実行する。
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="sqlCommand"></param>
        /// <param name="columnValues"></param>
        /// <param name="commandObject"></param>
        public override void DbioExecuteQueryForUpdate(DataTable dt, string sqlCommand, Dictionary<string, object> columnValues, Big2DBCommandObject commandObject)
        {
            // The clause is appended to the end of the text, so sqlCommand must be a SELECT that
            // can take FOR UPDATE as its last clause. The row locks last until the caller's
            // transaction ends.
            DbioExecuteQuery(dt, sqlCommand + " FOR UPDATE", columnValues, commandObject);
        }

        /// <summary>
        /// クエリを実行する。
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="sqlCommand"></param>
        /// <param name="columnValues"></param>
        /// <param name="commandObject"></param>
        public override void DbioExecuteQuery(DataTable dt, string sqlCommand, Dictionary<string, object> columnValues, Big2DBCommandObject commandObject)
        {
            try
            {
                OracleDataAdapter da = new OracleDataAdapter();
                da.SelectCommand = new OracleCommand(sqlCommand, (OracleConnection)commandObject.Conn);
                da.SelectCommand.Transaction = (OracleTransaction)commandObject.DbTransaction;
                // The parameters are added before the timeout and LONG settings. These set only
                // properties of the command and don't depend on each other.
                AppendParameter(columnValues, da.SelectCommand, commandObject);
                da.SelectCommand.CommandTimeout = commandObject.CommandTimeOut;
                // A value of -1 makes ODP.NET fetch LONG and LONG RAW columns in full while
                // filling, instead of an initial slice.
                da.SelectCommand.InitialLONGFetchSize = -1;
                // Fill adds to any rows already in dt, merging by primary key when dt has one, so
                // a caller that wants only this result passes an empty table.
                da.Fill(dt);
                da.SelectCommand.Dispose();
            }
            catch (Exception ex)
            {
                // The error is written to the console and then rethrown to the caller.
                Console.WriteLine("ERROR:" + ex.ToString());
                throw ex;
            }
        }

        /// <summary>
        /// クエリを実行する。
        /// </summary>
        /// <param name="table"></param>
        /// <param name="sqlCommand"></param>
        /// <param name="columnValues"></param>
        /// <param name="commandObject"></param>
        public override void DbioExecuteQueryJoin(DataTable table, string sqlCommand, Dictionary<string, object> columnValues, Big2DBCommandObject commandObject)
        {
            // Fills table the same way as DbioExecuteQuery, but exceptions reach the caller
            // directly with no console output.
            OracleDataAdapter da = new OracleDataAdapter();
            da.SelectCommand = new OracleCommand(sqlCommand, (OracleConnection)commandObject.Conn);
            da.SelectCommand.Transaction = (OracleTransaction)commandObject.DbTransaction;
            da.SelectCommand.InitialLONGFetchSize = -1;
            AppendParameter(columnValues, da.SelectCommand, commandObject);
            da.Fill(table);
            da.SelectCommand.Dispose();
        }

        /// <summary>
        /// クエリを実行し、結果をDataSetに格納する。
        /// </summary>
        /// <param name="ds"></param>
        /// <param name="sqlCommand"></param>
        /// <param name="columnValues"></param>
        /// <param name="commandObject"></param>
        public override void DbioExecuteQueryDataSet(DataSet ds, string sqlCommand, Dictionary<string, object> columnValues, Big2DBCommandObject commandObject)
        {
            OracleDataAdapter da = new OracleDataAdapter();
            da.SelectCommand = new OracleCommand(sqlCommand, (OracleConnection)commandObject.Conn);
            da.SelectCommand.Transaction = (OracleTransaction)commandObject.DbTransaction;
            da.SelectCommand.InitialLONGFetchSize = -1;
            AppendParameter(columnValues, da.SelectCommand, commandObject);
            da.SelectCommand.CommandTimeout = commandObject.CommandTimeOut;
            // Filling a DataSet puts each result set into its own table, and names new tables
            // Table, Table1 and so on when they don't exist yet.
            da.Fill(ds);
            da.SelectCommand.Dispose();
        }

        /// <summary>
        /// NonQueryを実行する。
        /// </summary>
        /// <param name="sqlCommand"></param>
        /// <param name="columnValues"></param>
        /// <param name="commandObject"></param>
        /// <returns></returns>
        public override int DbioExecuteNonQuery(string sqlCommand, Dictionary<string, object> columnValues, Big2DBCommandObject commandObject)
        {
            OracleCommand sql = new OracleCommand(sqlCommand, (OracleConnection)commandObject.Conn);
            sql.Transaction = (OracleTransaction)commandObject.DbTransaction;
            sql.CommandTimeout = commandObject.CommandTimeOut;
            AppendParameter(columnValues, sql, commandObject);
            // Returns the row count that ExecuteNonQuery reports for the statement.
            return sql.ExecuteNonQuery();
        }

        /// <summary>
        /// スカラーを実行する。
        /// </summary>
        /// <param name="sqlCommand"></param>
        /// <param name="columnValues"></param>
        /// <param name="commandObject"></param>
        /// <returns></returns>
        public override object DbioExecuteScalar(string sqlCommand, Dictionary<string, object> columnValues, Big2DBCommandObject commandObject)
        {
            OracleCommand sql = new OracleCommand(sqlCommand, (OracleConnection)commandObject.Conn);
            sql.Transaction = (OracleTransaction)commandObject.DbTransaction;
            sql.CommandTimeout = commandObject.CommandTimeOut;
            AppendParameter(columnValues, sql, commandObject);
            // ExecuteScalar returns the first column of the first row, or null when the query
            // returns no rows.
            return sql.ExecuteScalar();
        }

        /// <summary>
        /// SQL文を直接記述して、DataTableの更新を行う。
        /// </summary>
        /// <param name="insertCommand"></param>
        /// <param name="updateCommand"></param>
        /// <param name="deleteCommand"></param>
        /// <param name="dt"></param>
        /// <param name="commandObject"></param>
        public override void DbioUpdateTableDirect(string insertCommand, string updateCommand, string deleteCommand, DataTable dt, Big2DBCommandObject commandObject)
        {
            // The owner is taken from the SQL before GetColInfoTypes runs. With an owner found,
            // that lookup reads dba_tab_columns filtered by owner instead of user_tab_columns.
            commandObject.Owner = Big2DataUtility.GetTableOwnerFromSql(commandObject.TableId, insertCommand, updateCommand, deleteCommand);
            GetColInfoTypes(commandObject);

            OracleDataAdapter dataAdapter = new OracleDataAdapter();
            dataAdapter.InsertCommand = new OracleCommand(insertCommand, (OracleConnection)commandObject.Conn);
            dataAdapter.InsertCommand.Transaction = (OracleTransaction)commandObject.DbTransaction;
            dataAdapter.UpdateCommand = new OracleCommand(updateCommand, (OracleConnection)commandObject.Conn);
            dataAdapter.UpdateCommand.Transaction = (OracleTransaction)commandObject.DbTransaction;
            dataAdapter.DeleteCommand = new OracleCommand(deleteCommand, (OracleConnection)commandObject.Conn);
            dataAdapter.DeleteCommand.Transaction = (OracleTransaction)commandObject.DbTransaction;

            // The rest matches DbioUpdateTable: three commands on the caller's transaction,
            // parameters from placeholders with the Original_ rule, then one Update pass over dt.
            InsertAppendParameter(dataAdapter.InsertCommand, commandObject);
            UpdateAppendParameter(dataAdapter.UpdateCommand, commandObject);
            DeleteAppendParameter(dataAdapter.DeleteCommand, commandObject);

            dataAdapter.Update(dt);
        }

        /// <summary>
        /// テーブル更新
        /// </summary>
        /// <param name="insertCommand"></param>
        /// <param name="updateCommand"></param>
        /// <param name="deleteCommand"></param>
        /// <param name="listNumberTypeColName"></param>
        /// <param name="dt"></param>
        /// <param name="commandObject"></param>
        public override void DbioUpdateTableDirectSimple(string insertCommand, string updateCommand, string deleteCommand, List<string> listNumberTypeColName, DataTable dt, Big2DBCommandObject commandObject)
        {

            // Every '@' is rewritten to ':', including any inside string literals, so SQL written
            // with '@name' placeholders binds here. A null command stays null and gives no
            // parameters.
            if (insertCommand != null)
                insertCommand = insertCommand.Replace("@", ":");

            if (updateCommand != null)
                updateCommand = updateCommand.Replace("@", ":");

            if (deleteCommand != null)
                deleteCommand = deleteCommand.Replace("@", ":");



            OracleDataAdapter dataAdapter = new OracleDataAdapter();
            dataAdapter.InsertCommand = new OracleCommand(insertCommand, (OracleConnection)commandObject.Conn);
            dataAdapter.InsertCommand.Transaction = (OracleTransaction)commandObject.DbTransaction;
            dataAdapter.UpdateCommand = new OracleCommand(updateCommand, (OracleConnection)commandObject.Conn);
            dataAdapter.UpdateCommand.Transaction = (OracleTransaction)commandObject.DbTransaction;
            dataAdapter.DeleteCommand = new OracleCommand(deleteCommand, (OracleConnection)commandObject.Conn);
            dataAdapter.DeleteCommand.Transaction = (OracleTransaction)commandObject.DbTransaction;

            var dicNumberTypeColName = new Dictionary<string, bool>();
            foreach (var col in listNumberTypeColName)
            {
                if (dicNumberTypeColName.ContainsKey(col.ToUpper()) == false)
                {
                    dicNumberTypeColName.Add(col.ToUpper(), true);
                }
            }

            var dicDecimalDigits = new Dictionary<string, bool>();

            // Insert parameters are typed from dt's own column types, not from database metadata:
            // DateTime binds as TimeStamp and byte[] as Blob. Each placeholder must name a column
            // of dt, because its DataType is read directly.
            foreach (var parameterItem in GetParameterItems(insertCommand))
            {
                if (dt.Columns[parameterItem].DataType == typeof(DateTime))
                {
                    dataAdapter.InsertCommand.Parameters.Add(MakeDbParameter(":" + parameterItem, parameterItem, new Big2DBColInfoType(OracleDbType.TimeStamp, 0, 0, 0), null, DataRowVersion.Current));
                }
                else if (dt.Columns[parameterItem].DataType == typeof(byte[]))
                {
                    dataAdapter.InsertCommand.Parameters.Add(MakeDbParameter(":" + parameterItem, parameterItem, new Big2DBColInfoType(OracleDbType.Blob, 0, 0, 0), null, DataRowVersion.Current));
                }
                else if (dicDecimalDigits.ContainsKey(parameterItem))
                {
                    dataAdapter.InsertCommand.Parameters.Add(MakeDbParameter(":" + parameterItem, parameterItem, new Big2DBColInfoType(OracleDbType.Decimal, 0, 0, 0), null, DataRowVersion.Current));
                }
                else
                {
                    dataAdapter.InsertCommand.Parameters.Add(MakeDbParameter(":" + parameterItem, parameterItem, new Big2DBColInfoType(OracleDbType.Varchar2, 0, 0, 0), null, DataRowVersion.Current));
                }
            }

            // Update placeholders read Current values. No Original_ prefix is recognised here, so
            // ":Original_ID" refers to a column literally named Original_ID.
            foreach (var parameterItem in GetParameterItems(updateCommand))
            {
                if (dt.Columns[parameterItem].DataType == typeof(DateTime))
                {
                    dataAdapter.UpdateCommand.Parameters.Add(MakeDbParameter(":" + parameterItem, parameterItem, new Big2DBColInfoType(OracleDbType.TimeStamp, 0, 0, 0), null, DataRowVersion.Current));
                }
                else if (dt.Columns[parameterItem].DataType == typeof(byte[]))
                {
                    dataAdapter.UpdateCommand.Parameters.Add(MakeDbParameter(":" + parameterItem, parameterItem, new Big2DBColInfoType(OracleDbType.Blob, 0, 0, 0), null, DataRowVersion.Current));
                }
                else if (dicDecimalDigits.ContainsKey(parameterItem))
                {
                    dataAdapter.UpdateCommand.Parameters.Add(MakeDbParameter(":" + parameterItem, parameterItem, new Big2DBColInfoType(OracleDbType.Decimal, 0, 0, 0), null, DataRowVersion.Current));
                }
                else
                {
                    dataAdapter.UpdateCommand.Parameters.Add(MakeDbParameter(":" + parameterItem, parameterItem, new Big2DBColInfoType(OracleDbType.Varchar2, 0, 0, 0), null, DataRowVersion.Current));
                }
            }

            // Delete placeholders read the Original version, which holds the values the deleted
            // row had when it was loaded or last accepted.
            foreach (var parameterItem in GetParameterItems(deleteCommand))
            {
                if (dt.Columns[parameterItem].DataType == typeof(DateTime))
                {
                    dataAdapter.DeleteCommand.Parameters.Add(MakeDbParameter(":" + parameterItem, parameterItem, new Big2DBColInfoType(OracleDbType.TimeStamp, 0, 0, 0), null, DataRowVersion.Original));
                }
                else if (dt.Columns[parameterItem].DataType == typeof(byte[]))
                {
                    dataAdapter.DeleteCommand.Parameters.Add(MakeDbParameter(":" + parameterItem, parameterItem, new Big2DBColInfoType(OracleDbType.Blob, 0, 0, 0), null, DataRowVersion.Original));
                }
                else if (dicDecimalDigits.ContainsKey(parameterItem))
                {
                    dataAdapter.DeleteCommand.Parameters.Add(MakeDbParameter(":" + parameterItem, parameterItem, new Big2DBColInfoType(OracleDbType.Decimal, 0, 0, 0), null, DataRowVersion.Original));
                }
                else
                {
                    dataAdapter.DeleteCommand.Parameters.Add(MakeDbParameter(":" + parameterItem, parameterItem, new Big2DBColInfoType(OracleDbType.Varchar2, 0, 0, 0), null, DataRowVersion.Original));
                }
            }



            // One Update pass runs the matching command for each Added, Modified or Deleted row of
            // dt.
            dataAdapter.Update(dt);
        }


        /// <summary>
        /// SQL文を直接記述して、クエリを実行する。
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="sqlCommand"></param>
        /// <param name="tableArgument"></param>
        /// <param name="commandObject"></param>
        public override void DbioExecuteDirectQuery(DataTable dt, string sqlCommand, DataTable tableArgument, Big2DBCommandObject commandObject)
        {
            // The '@' rewrite happens only when arguments are supplied. Without tableArgument the
            // SQL runs exactly as given, with no binds.
            if (tableArgument != null)
                sqlCommand = sqlCommand.Replace("@", ":");

            OracleDataAdapter da = new OracleDataAdapter();
            da.SelectCommand = new OracleCommand(sqlCommand, (OracleConnection)commandObject.Conn);
            da.SelectCommand.Transaction = (OracleTransaction)commandObject.DbTransaction;
            da.SelectCommand.CommandTimeout = commandObject.CommandTimeOut;
            da.SelectCommand.InitialLONGFetchSize = -1;
            if (tableArgument != null)
            {
                // The parameters are created once. Then, for each argument row, values are copied
                // in by column name and Fill runs again, so dt collects the results of every row.
                // For example, two argument rows with ID 1 and 2 fill dt with the rows for both.
                // An argument table with no rows runs no query.
                DirectAppendParameter(da.SelectCommand, sqlCommand, tableArgument);
                foreach (DataRow row in tableArgument.Rows)
                {
                    foreach (DataColumn col in tableArgument.Columns)
                    {
                        if (da.SelectCommand.Parameters.Contains(col.ColumnName))
                            da.SelectCommand.Parameters[col.ColumnName].Value = row[col.ColumnName];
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
        /// SQL文を直接記述して、クエリを実行する。
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="sqlCommand"></param>
        /// <param name="listNumberTypeColName"></param>
        /// <param name="commandObject"></param>
        public override void DbioExecuteDirectQuerySimple(DataTable dt, string sqlCommand, List<string> listNumberTypeColName, Big2DBCommandObject commandObject)
        {

            // sqlCommand is set as the adapter's InsertCommand and runs once per row of dt through
            // Update, with each placeholder bound to the Current value of the dt column of the
            // same name.
            sqlCommand = sqlCommand.Replace("@", ":");
            OracleDataAdapter dataAdapter = new OracleDataAdapter();
            dataAdapter.InsertCommand = new OracleCommand(sqlCommand, (OracleConnection)commandObject.Conn);
            dataAdapter.InsertCommand.Transaction = (OracleTransaction)commandObject.DbTransaction;
            dataAdapter.InsertCommand.CommandTimeout = commandObject.CommandTimeOut;
            var dicNumberTypeColName = new Dictionary<string, bool>();
            foreach (var col in listNumberTypeColName)
            {
                if (dicNumberTypeColName.ContainsKey(col.ToUpper()) == false)
                {
                    dicNumberTypeColName.Add(col.ToUpper(), true);
                }
            }

            var dicDecimalDigits = new Dictionary<string, bool>();

            // Types follow the same rule as the simple table update: DateTime columns bind as
            // TimeStamp and byte[] columns as Blob. Each placeholder must name a column of dt.
            foreach (var parameterItem in GetParameterItems(sqlCommand))
            {
                if (dt.Columns[parameterItem].DataType == typeof(DateTime))
                {
                    dataAdapter.InsertCommand.Parameters.Add(MakeDbParameter(":" + parameterItem, parameterItem, new Big2DBColInfoType(OracleDbType.TimeStamp, 0, 0, 0), null, DataRowVersion.Current));
                }
                else if (dt.Columns[parameterItem].DataType == typeof(byte[]))
                {
                    dataAdapter.InsertCommand.Parameters.Add(MakeDbParameter(":" + parameterItem, parameterItem, new Big2DBColInfoType(OracleDbType.Blob, 0, 0, 0), null, DataRowVersion.Current));
                }
                else if (dicDecimalDigits.ContainsKey(parameterItem))
                {
                    dataAdapter.InsertCommand.Parameters.Add(MakeDbParameter(":" + parameterItem, parameterItem, new Big2DBColInfoType(OracleDbType.Decimal, 0, 0, 0), null, DataRowVersion.Current));
                }
                else
                {
                    dataAdapter.InsertCommand.Parameters.Add(MakeDbParameter(":" + parameterItem, parameterItem, new Big2DBColInfoType(OracleDbType.Varchar2, 0, 0, 0), null, DataRowVersion.Current));
                }
            }
            // AcceptChanges first clears pending state, which removes rows marked Deleted.
            // SetAdded then marks every remaining row as Added, so Update runs the command for all
            // of them whatever their earlier state.
            dt.AcceptChanges();
            foreach (var row in dt.Rows)
            {
                ((DataRow)row).SetAdded();
            }

            // Update leaves the rows Unchanged once the command has run for each of them.
            dataAdapter.Update(dt);
        }

        /// <summary>
        /// SQL文を直接記述して、DataReaderを返す。
        /// </summary>
        /// <param name="sqlCommand"></param>
        /// <param name="commandObject"></param>
        /// <returns></returns>
        public override IDataReader DbioExecuteDirectReader(string sqlCommand, Big2DBCommandObject commandObject)
        {
            OracleCommand sql = new OracleCommand(sqlCommand, (OracleConnection)commandObject.Conn);
            sql.Transaction = (OracleTransaction)commandObject.DbTransaction;
            sql.CommandTimeout = commandObject.CommandTimeOut;
            // The SQL runs as given, with no parameters and no '@' rewrite. The caller owns the
            // returned reader and has to close it.
            return sql.ExecuteReader();
        }

        /// <summary>
        /// SQL文を直接記述して、クエリを実行し、結果をDataSetに格納する。
        /// </summary>
        /// <param name="ds"></param>
        /// <param name="sqlCommand"></param>
        /// <param name="commandObject"></param>
        public override void DbioExecuteDirectQueryDataSet(DataSet ds, string sqlCommand, Big2DBCommandObject commandObject)
        {
            OracleDataAdapter da = new OracleDataAdapter();
            da.SelectCommand = new OracleCommand(sqlCommand, (OracleConnection)commandObject.Conn);
            da.SelectCommand.Transaction = (OracleTransaction)commandObject.DbTransaction;
            da.SelectCommand.CommandTimeout = commandObject.CommandTimeOut;
            da.SelectCommand.InitialLONGFetchSize = -1;
            // The SQL runs as given, with no parameters or '@' rewrite. Each result set fills its
            // own table in ds.
            da.Fill(ds);
            da.SelectCommand.Dispose();
        }

        /// <summary>
        /// SQL文を直接記述して、NonQueryを実行する。
        /// </summary>
        /// <param name="sqlCommand"></param>
        /// <param name="tableArgument"></param>
        /// <param name="commandObject"></param>
        /// <returns></returns>
        public override int DbioExecuteDirectNonQuery(string sqlCommand, DataTable tableArgument, Big2DBCommandObject commandObject)
        {
            // '@' is rewritten to ':' only when an argument table is given.
            if (tableArgument != null)
                sqlCommand = sqlCommand.Replace("@", ":");

            OracleCommand sql = new OracleCommand(sqlCommand, (OracleConnection)commandObject.Conn);
            sql.Transaction = (OracleTransaction)commandObject.DbTransaction;
            sql.CommandTimeout = commandObject.CommandTimeOut;
            // Parameters are bound only when tableArgument holds exactly one row. With zero or
            // several rows, or no argument table, the statement runs with no binds.
            if (tableArgument != null && tableArgument.Rows.Count == 1)
            {
                DirectAppendParameter(sql, sqlCommand, tableArgument);
                DataRow row = tableArgument.Rows[0];
                foreach (DataColumn col in tableArgument.Columns)
                {
                    if (sql.Parameters.Contains(col.ColumnName))
                        sql.Parameters[col.ColumnName].Value = row[col.ColumnName];
                }
                // Returns the row count that ExecuteNonQuery reports.
                return sql.ExecuteNonQuery();
            }
            else
            {
                return sql.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// SQL文を直接記述して、スカラーを実行する。
        /// </summary>
        /// <param name="sqlCommand"></param>
        /// <param name="tableArgument"></param>
        /// <param name="commandObject"></param>
        /// <returns></returns>
        public override object DbioExecuteDirectScalar(string sqlCommand, DataTable tableArgument, Big2DBCommandObject commandObject)
        {
            if (tableArgument != null)
                sqlCommand = sqlCommand.Replace("@", ":");

            OracleCommand sql = new OracleCommand(sqlCommand, (OracleConnection)commandObject.Conn);
            sql.Transaction = (OracleTransaction)commandObject.DbTransaction;
            sql.CommandTimeout = commandObject.CommandTimeOut;
            // Same rule as DbioExecuteDirectNonQuery: binds happen only for exactly one argument
            // row, and otherwise the statement runs with no binds.
            if (tableArgument != null && tableArgument.Rows.Count == 1)
            {
                DirectAppendParameter(sql, sqlCommand, tableArgument);
                DataRow row = tableArgument.Rows[0];
                foreach (DataColumn col in tableArgument.Columns)
                {
                    if (sql.Parameters.Contains(col.ColumnName))
                        sql.Parameters[col.ColumnName].Value = row[col.ColumnName];
                }
                // Returns the first column of the first row, or null when there are no rows.
                return sql.ExecuteScalar();
            }
            else
            {
                return sql.ExecuteScalar();
            }
        }

        /// <summary>
        /// カラムタイプを取得する
        /// </summary>
        /// <param name="commandObject"></param>
        /// <returns></returns>
        public override Dictionary<string, Big2DBColInfoType> GetColInfoTypes(Big2DBCommandObject commandObject)
        {
            Dictionary<string, Big2DBColInfoType> colInfoTypes = new Dictionary<string, Big2DBColInfoType>();
            // With no table id, an empty map is returned and no query is run.
            if (string.IsNullOrEmpty(commandObject.TableId))
            {
                return colInfoTypes;
            }

            OracleDataAdapter da = new OracleDataAdapter();
            DataTable table = new DataTable(commandObject.TableId);
            // Without an owner the lookup reads user_tab_columns, which covers only the connected
            // schema. With an owner it reads dba_tab_columns filtered by that owner. Either way
            // TABLE_NAME is compared exactly, so TableId must match the case stored in the data
            // dictionary.
            if (string.IsNullOrEmpty(commandObject.Owner))
            {
                da.SelectCommand = new OracleCommand("select * from user_tab_columns where table_name = :tableName", (OracleConnection)commandObject.Conn);
                da.SelectCommand.BindByName = true;
                da.SelectCommand.Parameters.Add(new OracleParameter("tableName", commandObject.TableId));
            }
            else
            {
                da.SelectCommand = new OracleCommand("select * from dba_tab_columns where table_name = :tableName and owner = :owner", (OracleConnection)commandObject.Conn);
                da.SelectCommand.BindByName = true;
                da.SelectCommand.Parameters.Add(new OracleParameter("tableName", commandObject.TableId));
                da.SelectCommand.Parameters.Add(new OracleParameter("owner", commandObject.Owner));
            }
            da.SelectCommand.Transaction = (OracleTransaction)commandObject.DbTransaction;
            da.Fill(table);
            foreach (DataRow row in table.Rows)
            {
                // DATA_TYPE is normalised before parsing: spaces are removed and any part from '('
                // on is cut. For example, "TIMESTAMP(6) WITH TIME ZONE" becomes
                // "TIMESTAMP(6)WITHTIMEZONE" and then "TIMESTAMP".
                string strType = ((string)row["DATA_TYPE"]).Trim().Replace(" ", "");
                int parenIndex = strType.IndexOf("(");
                if (parenIndex > 0)
                {
                    strType = strType.Substring(0, parenIndex);
                }
                // Oracle type names with no OracleDbType member of the same name are renamed:
                // NUMBER and FLOAT become decimal, DATE becomes timestamp, ROWID becomes varchar2.
                switch (strType.ToLower())
                {
                    case "number": strType = "decimal"; break;
                    case "date": strType = "timestamp"; break;
                    case "float": strType = "decimal"; break;
                    case "rowid": strType = "varchar2"; break;
                }

                // The parse ignores case, so "VARCHAR2" gives OracleDbType.Varchar2. A type name
                // with no matching member makes Enum.Parse throw ArgumentException.
                OracleDbType type = (OracleDbType)Enum.Parse(typeof(OracleDbType), strType, true);
                int length = 0;
                byte prec = 0;
                byte start = 0;
                // Each entry is keyed by COLUMN_NAME as stored in the dictionary view and carries
                // only the type; length and the two byte values are 0.
                colInfoTypes.Add((string)row["COLUMN_NAME"], new Big2DBColInfoType(type, length, prec, start));
            }
            return colInfoTypes;
        }

        /// <summary>
        /// 引数が空の場合にDBNullへ変換する
        /// </summary>
        /// <param name="dbType"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public override object ConvertEmptyToDBNull(object dbType, object value)
        {
            // For character types (Char, Clob, Varchar2, NChar, NVarchar2) an empty string becomes
            // DBNull and every other value is returned unchanged. Other types, and types that are
            // not OracleDbType, go to the base implementation.
            if (dbType is OracleDbType)
            {
                switch ((OracleDbType)dbType)
                {
                    case OracleDbType.Char:
                    case OracleDbType.Clob:
                    case OracleDbType.Varchar2:
                    case OracleDbType.NChar:
                    case OracleDbType.NVarchar2:
                        if (value is string && value != null && ((string)value).Length < 1)
                        {
                            return DBNull.Value;
                        }
                        else
                        {
                            return value;
                        }
                    default:
                        break;
                }
            }
            return base.ConvertEmptyToDBNull(dbType, value);
        }

        public override object MakeDbParameter(string paraName, string colName, Big2DBColInfoType dbType, object value, DataRowVersion rowVersion)
        {
            // A leading ':' is removed, so ":ID" and "ID" give the same parameter name.
            if (paraName.StartsWith(ParameterPrefix))
                paraName = paraName.Substring(ParameterPrefix.Length);
            // With no type information, the parameter's type is left for ODP.NET to infer from the
            // value.
            if (dbType == null)
                return new OracleParameter(paraName, value);
            // The typed form uses dbType.Length as the size, colName as the source column that
            // DataAdapter.Update reads, and rowVersion to choose Current or Original values.
            return new OracleParameter(paraName, (OracleDbType)dbType.Type, dbType.Length, colName) { SourceVersion = rowVersion, Value = value };
        }

        /// <summary>
        /// 各DBタイプと論理データタイプを関連付ける。
        /// </summary>
        /// <param name="strLogicalDataType"></param>
        /// <param name="strLen"></param>
        /// <param name="strPcsnLen"></param>
        /// <returns></returns>
        public override Big2DBColInfoType GetTypeByLogicalDataType(string strLogicalDataType, string strLen, string strPcsnLen)
        {

            // Length text that is null or not a number leaves intLen at 0, because TryParse sets
            // its out value to 0 when it fails.
            int intLen, intPcsnLen;
            int.TryParse(strLen, out intLen);
            int.TryParse(strPcsnLen, out intPcsnLen);
            OracleDbType type = OracleDbType.Varchar2;
            // The logical type is matched without regard to case, and unknown names fall back to
            // Varchar2. For example, ("int", "10", "") gives Decimal with length 10, and ("text",
            // "20", "") gives Varchar2 with length 20.
            switch (strLogicalDataType.ToLower())
            {
                case "char": type = OracleDbType.Char; break;
                case "varchar": type = OracleDbType.Varchar2; break;
                case "nchar": type = OracleDbType.NChar; break;
                case "nvarchar": type = OracleDbType.NVarchar2; break;
                case "datetime": type = OracleDbType.TimeStamp; break;
                case "decimal":
                case "double":
                case "number":
                case "int":
                    type = OracleDbType.Decimal;
                    break;
                default: type = OracleDbType.Varchar2; break;
            }

            return new Big2DBColInfoType(type, intLen, 0, 0);
        }

        public override string ConvertCommToNative(string commSqlString)
        {
            // Every '@' becomes ':', so "WHERE ID = @ID" becomes "WHERE ID = :ID"; an '@' inside a
            // string literal is rewritten too.
            return commSqlString.Replace("@", ":");
        }
    }
}
