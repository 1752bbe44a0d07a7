using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Globalization;

using Npgsql;
using NpgsqlTypes;

namespace FenlaVan.Data.Provider.Postgres
{
    /// <summary>
    /// The Npgsql implementation of Big2DBDataProvider.
    /// </summary>
    public class Big2DataProviderPostgres : Big2DBDataProvider
    {
        public Big2DataProviderPostgres()
        {
        }

        public override string DataProviderName
        {
            get { return "Postgres"; }
        }

        public override string DbmsTypeCd
        {
            get { return "Postgres"; }
        }

        /// <summary>
        /// The connection is only constructed here and is not opened.
        /// </summary>
        public override IDbConnection DbioConnection(String connectionString)
        {
            NpgsqlConnection conn = new NpgsqlConnection(connectionString);
            return conn;
        }

        /// <summary>
        /// Data Source : 127.0.0.1:5432 (004 의 형식) 또는 127.0.0.1,5432 --> Host=..;Port=..
        /// </summary>
        public override string MakeDataSourceForConnection(string dataSource)
        {
            String k_Host = dataSource.Trim();
            String k_Port = null;

            int i = k_Host.LastIndexOfAny(new char[] { ':', ',' });
            if (i > 0 && k_Host.IndexOf(':') == k_Host.LastIndexOf(':'))
            {
                k_Port = k_Host.Substring(i + 1).Trim();
                k_Host = k_Host.Substring(0, i).Trim();
            }

            // A trailing separator such as "db:" leaves the port empty, so only "Host=db" is
            // written.
            return "Host=" + k_Host + (String.IsNullOrEmpty(k_Port) ? "" : ";Port=" + k_Port);
        }

        public override String Version(Big2DBCommandObject commandObject)
        {
            DataTable k_dtVersion = new DataTable("VERSION");

            new NpgsqlDataAdapter { SelectCommand = new NpgsqlCommand("SHOW server_version", (NpgsqlConnection)commandObject.Conn, (NpgsqlTransaction)commandObject.DbTransaction) }.Fill(k_dtVersion);

            // The result stays empty when the query returns no row.
            String k_Version = "";
            if (k_dtVersion != null && k_dtVersion.Rows.Count > 0)
            {
                // ex : 15.18 (Debian 15.18-0+deb12u1)
                k_Version = k_dtVersion.Rows[0][0].ToString().Trim().Split(' ')[0];
            }

            return k_Version;
        }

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
            NpgsqlDataAdapter sqlDA = new NpgsqlDataAdapter();
            sqlDA.InsertCommand = new NpgsqlCommand(insertCommand, (NpgsqlConnection)commandObject.Conn, (NpgsqlTransaction)commandObject.DbTransaction);
            sqlDA.UpdateCommand = new NpgsqlCommand(updateCommand, (NpgsqlConnection)commandObject.Conn, (NpgsqlTransaction)commandObject.DbTransaction);
            sqlDA.DeleteCommand = new NpgsqlCommand(deleteCommand, (NpgsqlConnection)commandObject.Conn, (NpgsqlTransaction)commandObject.DbTransaction);

            String k_strColName;
            String k_strParaName;
            Big2DBColInfoType k_dbType;

            foreach (DataColumn dc in dt.Columns)
            {
                // GetType gives null for a name it cannot type. Such a column is bound only when
                // the insert SQL carries a typed "@NAME__..." parameter for it.
                k_dbType = GetType(dc.ColumnName, commandObject);

                if (k_dbType != null)
                {
                    sqlDA.InsertCommand.Parameters.Add((NpgsqlParameter)MakeDbParameter("@" + dc.ColumnName, dc.ColumnName, k_dbType, null, DataRowVersion.Current));
                    sqlDA.UpdateCommand.Parameters.Add((NpgsqlParameter)MakeDbParameter("@" + dc.ColumnName, dc.ColumnName, k_dbType, null, DataRowVersion.Current));
                }
                else
                {
                    // 동적 생성 columns,  ex ) @WNDW_ID__DATATYPE:VARCHAR
                    int pos = insertCommand.IndexOf("@" + dc.ColumnName + "__");
                    if (pos >= 0)
                    {
                        // pos를 가지고 type을 추출하고 스트링을 잘라 Create해서 할당
                        string[] split = insertCommand.Substring(pos).Split(new char[] { ';', ' ', '\t', '\n', '\r', ',', ')' }, 2, StringSplitOptions.RemoveEmptyEntries);
                        // The split with limit 2 cuts the text at the first separator, and
                        // Substring(1) drops the "@". The out names from ConvertType name the
                        // parameter and its source column.
                        k_dbType = ConvertType(split[0].Substring(1), commandObject, out k_strColName, out k_strParaName);

                        sqlDA.InsertCommand.Parameters.Add((NpgsqlParameter)MakeDbParameter("@" + k_strParaName, k_strColName, k_dbType, null, DataRowVersion.Current));
                        sqlDA.UpdateCommand.Parameters.Add((NpgsqlParameter)MakeDbParameter("@" + k_strParaName, k_strColName, k_dbType, null, DataRowVersion.Current));
                    }
                }
            }

            // Delete, Update 문에 대하여 @Original_... 칼럼 Parameter 처리
            String k_Original_Paramter = "@Original_";

            if (updateCommand.IndexOf(k_Original_Paramter) > 0)
            {
                // Only tokens that follow whitespace, a comma, ';' or ')' start with "@Original_".
                // For example, "COL=@Original_COL" or "(@Original_COL" is not bound here. The
                // Contains check binds a name used twice only once.
                String[] sqlSplitOriginal = updateCommand.Split(new char[] { ';', ' ', '\t', '\n', '\r', ',', ')' }, StringSplitOptions.RemoveEmptyEntries);
                for (int i = 0; i < sqlSplitOriginal.Length; i++)
                {
                    if (sqlSplitOriginal[i].StartsWith(k_Original_Paramter) && !sqlDA.UpdateCommand.Parameters.Contains(sqlSplitOriginal[i]))
                    {
                        string k_strOriginalCol = sqlSplitOriginal[i].Substring(k_Original_Paramter.Length);
                        k_dbType = ConvertType(k_strOriginalCol, commandObject, out k_strColName, out k_strParaName);
                        // Bound to the original row version, so the WHERE clause matches the row
                        // as it was read, not as edited.
                        sqlDA.UpdateCommand.Parameters.Add((NpgsqlParameter)MakeDbParameter(sqlSplitOriginal[i], k_strColName, k_dbType, null, DataRowVersion.Original));
                    }
                }
            }

            if (deleteCommand.IndexOf(k_Original_Paramter) > 0)
            {
                String[] sqlSplitOriginal = deleteCommand.Split(new char[] { ';', ' ', '\t', '\n', '\r', ',', ')' }, StringSplitOptions.RemoveEmptyEntries);
                for (int i = 0; i < sqlSplitOriginal.Length; i++)
                {
                    if (sqlSplitOriginal[i].StartsWith(k_Original_Paramter) && !sqlDA.DeleteCommand.Parameters.Contains(sqlSplitOriginal[i]))
                    {
                        string k_strOriginalCol = sqlSplitOriginal[i].Substring(k_Original_Paramter.Length);
                        k_dbType = ConvertType(k_strOriginalCol, commandObject, out k_strColName, out k_strParaName);
                        sqlDA.DeleteCommand.Parameters.Add((NpgsqlParameter)MakeDbParameter(sqlSplitOriginal[i], k_strColName, k_dbType, null, DataRowVersion.Original));
                    }
                }
            }

            // The handler runs after the adapter copies a row's values into the parameters and
            // before the command executes.
            sqlDA.RowUpdating += FitParameterValues;
            sqlDA.Update(dt);
        }

        /// <summary>
        /// Every entry becomes a parameter. A failure on any entry is rethrown as "Column
        /// Error[key,value]".
        /// </summary>
        private void AppendParameter(Dictionary<String, Object> columnValues, NpgsqlCommand sql, Big2DBCommandObject commandObject)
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
                        // When ConvertType gives no type, ConvertEmptyToDBNull receives null as
                        // the type.
                        Object k_value = ConvertEmptyToDBNull(k_dbType == null ? null : k_dbType.Type, c.Value);
                        sql.Parameters.Add((NpgsqlParameter)MakeDbParameter("@" + k_strParaName, k_strColName, k_dbType, k_value, DataRowVersion.Default));
                    }
                    catch
                    {
                        throw new Exception("Column Error[" + c.Key + "," + c.Value + "]");
                    }
                }

                MakeEmptyParameter(sql, columnValues);
            }
        }

        public override IDataReader DbioExecuteReader(string sqlCommand, Dictionary<String, Object> columnValues, Big2DBCommandObject commandObject)
        {
            NpgsqlCommand sql = new NpgsqlCommand(sqlCommand, (NpgsqlConnection)commandObject.Conn, (NpgsqlTransaction)commandObject.DbTransaction);
            sql.CommandTimeout = commandObject.CommandTimeOut;
            AppendParameter(columnValues, sql, commandObject);
            return sql.ExecuteReader();
        }

        public override void DbioExecuteQueryForUpdate(DataTable dt, string sqlCommand, Dictionary<String, Object> columnValues, Big2DBCommandObject commandObject)
        {
            // The newline keeps FOR UPDATE out of a trailing "--" comment in sqlCommand. The
            // selected rows stay locked until the transaction ends.
            DbioExecuteQuery(dt, sqlCommand + "\n FOR UPDATE", columnValues, commandObject);
        }

        public override void DbioExecuteQuery(DataTable dt, string sqlCommand, Dictionary<String, Object> columnValues, Big2DBCommandObject commandObject)
        {
            NpgsqlDataAdapter sqlDA = new NpgsqlDataAdapter();
            sqlDA.SelectCommand = new NpgsqlCommand(sqlCommand, (NpgsqlConnection)commandObject.Conn, (NpgsqlTransaction)commandObject.DbTransaction);
            AppendParameter(columnValues, sqlDA.SelectCommand, commandObject);
            sqlDA.SelectCommand.CommandTimeout = commandObject.CommandTimeOut;
            sqlDA.Fill(dt);
            UpperColumnNames(dt);
        }

        public override void DbioExecuteQueryJoin(DataTable table, String sqlCommand, Dictionary<String, Object> columnValues, Big2DBCommandObject commandObject)
        {
            NpgsqlDataAdapter sqlDA = new NpgsqlDataAdapter();
            sqlDA.SelectCommand = new NpgsqlCommand(sqlCommand, (NpgsqlConnection)commandObject.Conn, (NpgsqlTransaction)commandObject.DbTransaction);
            sqlDA.SelectCommand.CommandTimeout = commandObject.CommandTimeOut;

            AppendParameter(columnValues, sqlDA.SelectCommand, commandObject);
            sqlDA.Fill(table);
            UpperColumnNames(table);
        }

        public override void DbioExecuteQueryDataSet(DataSet ds, string sqlCommand, Dictionary<String, Object> columnValues, Big2DBCommandObject commandObject)
        {
            NpgsqlDataAdapter sqlDA = new NpgsqlDataAdapter();
            sqlDA.SelectCommand = new NpgsqlCommand(sqlCommand, (NpgsqlConnection)commandObject.Conn, (NpgsqlTransaction)commandObject.DbTransaction);

            AppendParameter(columnValues, sqlDA.SelectCommand, commandObject);
            sqlDA.SelectCommand.CommandTimeout = commandObject.CommandTimeOut;
            sqlDA.Fill(ds);
            UpperColumnNames(ds);
        }

        public override int DbioExecuteNonQuery(string sqlCommand, Dictionary<String, Object> columnValues, Big2DBCommandObject commandObject)
        {
            NpgsqlCommand sql = new NpgsqlCommand(sqlCommand, (NpgsqlConnection)commandObject.Conn, (NpgsqlTransaction)commandObject.DbTransaction);
            sql.CommandTimeout = commandObject.CommandTimeOut;
            AppendParameter(columnValues, sql, commandObject);
            return sql.ExecuteNonQuery();
        }

        public override Object DbioExecuteScalar(string sqlCommand, Dictionary<String, Object> columnValues, Big2DBCommandObject commandObject)
        {
            NpgsqlCommand sql = new NpgsqlCommand(sqlCommand, (NpgsqlConnection)commandObject.Conn, (NpgsqlTransaction)commandObject.DbTransaction);
            sql.CommandTimeout = commandObject.CommandTimeOut;
            AppendParameter(columnValues, sql, commandObject);
            return sql.ExecuteScalar();
        }

        public override void DbioUpdateTableDirect(String insertCommand, String updateCommand, String deleteCommand, DataTable dt, Big2DBCommandObject commandObject)
        {
            // Column types are read once per call for commandObject.TableId. The dictionary
            // ignores case, and DataTable columns absent from it get no parameter.
            Dictionary<String, Big2DBColInfoType> k_dbType = GetColInfoTypes(commandObject);

            NpgsqlDataAdapter sqlDA = new NpgsqlDataAdapter();
            sqlDA.InsertCommand = new NpgsqlCommand(insertCommand, (NpgsqlConnection)commandObject.Conn, (NpgsqlTransaction)commandObject.DbTransaction);
            sqlDA.UpdateCommand = new NpgsqlCommand(updateCommand, (NpgsqlConnection)commandObject.Conn, (NpgsqlTransaction)commandObject.DbTransaction);
            sqlDA.DeleteCommand = new NpgsqlCommand(deleteCommand, (NpgsqlConnection)commandObject.Conn, (NpgsqlTransaction)commandObject.DbTransaction);

            Big2DBColInfoType k_colInfoType;
            foreach (DataColumn dc in dt.Columns)
            {
                if (k_dbType.ContainsKey(dc.ColumnName))
                {
                    k_colInfoType = k_dbType[dc.ColumnName];

                    sqlDA.InsertCommand.Parameters.Add((NpgsqlParameter)MakeDbParameter("@" + dc.ColumnName, dc.ColumnName, k_colInfoType, null, DataRowVersion.Current));
                    sqlDA.UpdateCommand.Parameters.Add((NpgsqlParameter)MakeDbParameter("@" + dc.ColumnName, dc.ColumnName, k_colInfoType, null, DataRowVersion.Current));
                }
            }

            // Delete, Update 문에 대하여 @Original_... 칼럼 Parameter 처리
            String k_Original_Paramter = "@Original_";

            if (updateCommand.IndexOf(k_Original_Paramter) > 0)
            {
                String[] sqlSplitOriginal = updateCommand.Split(new char[] { ';', ' ', '\t', '\n', '\r', ',', ')' }, StringSplitOptions.RemoveEmptyEntries);
                for (int i = 0; i < sqlSplitOriginal.Length; i++)
                {
                    if (sqlSplitOriginal[i].StartsWith(k_Original_Paramter) && !sqlDA.UpdateCommand.Parameters.Contains(sqlSplitOriginal[i]))
                    {
                        string k_strOriginalCol = sqlSplitOriginal[i].Substring(k_Original_Paramter.Length);
                        if (k_dbType.ContainsKey(k_strOriginalCol))
                        {
                            k_colInfoType = k_dbType[k_strOriginalCol];

                            // The source column is the bare name after "@Original_", so it must
                            // equal the DataTable column name.
                            sqlDA.UpdateCommand.Parameters.Add((NpgsqlParameter)MakeDbParameter(sqlSplitOriginal[i], k_strOriginalCol, k_colInfoType, null, DataRowVersion.Original));
                        }
                    }
                }
            }

            if (deleteCommand.IndexOf(k_Original_Paramter) > 0)
            {
                String[] sqlSplitOriginal = deleteCommand.Split(new char[] { ';', ' ', '\t', '\n', '\r', ',', ')' }, StringSplitOptions.RemoveEmptyEntries);
                for (int i = 0; i < sqlSplitOriginal.Length; i++)
                {
                    if (sqlSplitOriginal[i].StartsWith(k_Original_Paramter) && !sqlDA.DeleteCommand.Parameters.Contains(sqlSplitOriginal[i]))
                    {
                        string k_strOriginalCol = sqlSplitOriginal[i].Substring(k_Original_Paramter.Length);
                        if (k_dbType.ContainsKey(k_strOriginalCol))
                        {
                            k_colInfoType = k_dbType[k_strOriginalCol];
                            sqlDA.DeleteCommand.Parameters.Add((NpgsqlParameter)MakeDbParameter(sqlSplitOriginal[i], k_strOriginalCol, k_colInfoType, null, DataRowVersion.Original));
                        }
                    }
                }
            }

            sqlDA.RowUpdating += FitParameterValues;
            sqlDA.Update(dt);
        }

        /// <summary>
        /// DataTable 칼럼의 .NET 타입으로 Parameter 생성 : DateTime, Byte[], 숫자 칼럼(listNumberTypeColName), 그외 문자
        /// </summary>
        private NpgsqlParameter MakeSimpleParameter(String colName, DataTable dt, Boolean isNumber, DataRowVersion rowVersion)
        {
            NpgsqlDbType k_type;
            if (dt.Columns[colName].DataType == typeof(DateTime))
                k_type = NpgsqlDbType.Timestamp;
            else if (dt.Columns[colName].DataType == typeof(Byte[]))
                k_type = NpgsqlDbType.Bytea;
            else
                k_type = isNumber ? NpgsqlDbType.Numeric : NpgsqlDbType.Varchar;

            // Size 0 sets no length limit on the value.
            return new NpgsqlParameter(ParameterPrefix + colName, k_type, 0, colName) { SourceVersion = rowVersion };
        }

        public override void DbioUpdateTableDirectSimple(String insertCommand, String updateCommand, String deleteCommand, List<String> listNumberTypeColName, DataTable dt, Big2DBCommandObject commandObject)
        {
            NpgsqlDataAdapter sqlDA = new NpgsqlDataAdapter();
            sqlDA.InsertCommand = new NpgsqlCommand(insertCommand, (NpgsqlConnection)commandObject.Conn, (NpgsqlTransaction)commandObject.DbTransaction);
            sqlDA.UpdateCommand = new NpgsqlCommand(updateCommand, (NpgsqlConnection)commandObject.Conn, (NpgsqlTransaction)commandObject.DbTransaction);
            sqlDA.DeleteCommand = new NpgsqlCommand(deleteCommand, (NpgsqlConnection)commandObject.Conn, (NpgsqlTransaction)commandObject.DbTransaction);

            foreach (KeyValuePair<String, Boolean> k_item in GetParameterNameAndIsNumberType(insertCommand, listNumberTypeColName))
            {
                sqlDA.InsertCommand.Parameters.Add(MakeSimpleParameter(k_item.Key, dt, k_item.Value, DataRowVersion.Current));
            }

            foreach (KeyValuePair<String, Boolean> k_item in GetParameterNameAndIsNumberType(updateCommand, listNumberTypeColName))
            {
                sqlDA.UpdateCommand.Parameters.Add(MakeSimpleParameter(k_item.Key, dt, k_item.Value, DataRowVersion.Current));
            }

            foreach (KeyValuePair<String, Boolean> k_item in GetParameterNameAndIsNumberType(deleteCommand, listNumberTypeColName))
            {
                // Delete binds original values, so rows are matched as they were read.
                sqlDA.DeleteCommand.Parameters.Add(MakeSimpleParameter(k_item.Key, dt, k_item.Value, DataRowVersion.Original));
            }

            sqlDA.RowUpdating += FitParameterValues;
            sqlDA.Update(dt);
        }

        public override void DbioExecuteDirectQuery(DataTable dt, string sqlCommand, DataTable tableArgument, Big2DBCommandObject commandObject)
        {
            NpgsqlDataAdapter sqlDA = new NpgsqlDataAdapter();
            sqlDA.SelectCommand = new NpgsqlCommand(sqlCommand, (NpgsqlConnection)commandObject.Conn, (NpgsqlTransaction)commandObject.DbTransaction);
            sqlDA.SelectCommand.CommandTimeout = commandObject.CommandTimeOut;
            if (tableArgument != null)
            {
                DirectAppendParameter(sqlDA.SelectCommand, sqlCommand, tableArgument);
                // The select runs once per argument row, and each Fill appends to dt. With no
                // argument rows, dt is filled with nothing.
                foreach (DataRow dr in tableArgument.Rows)
                {
                    foreach (DataColumn dc in tableArgument.Columns)
                    {
                        if (sqlDA.SelectCommand.Parameters.Contains("@" + dc.ColumnName))
                            sqlDA.SelectCommand.Parameters["@" + dc.ColumnName].Value = dr[dc.ColumnName];
                    }
                    // Values are set directly here, with no RowUpdating event, so they are fitted
                    // by hand.
                    FitParameterValues(sqlDA.SelectCommand);
                    sqlDA.Fill(dt);
                }
            }
            else
            {
                sqlDA.Fill(dt);
            }
            UpperColumnNames(dt);
        }

        public override void DbioExecuteDirectQuerySimple(DataTable dt, string sqlCommand, List<String> listNumberTypeColName, Big2DBCommandObject commandObject)
        {
            NpgsqlDataAdapter sqlDA = new NpgsqlDataAdapter();
            sqlDA.InsertCommand = new NpgsqlCommand(sqlCommand, (NpgsqlConnection)commandObject.Conn, (NpgsqlTransaction)commandObject.DbTransaction);
            sqlDA.InsertCommand.CommandTimeout = commandObject.CommandTimeOut;

            foreach (KeyValuePair<String, Boolean> k_item in GetParameterNameAndIsNumberType(sqlCommand, listNumberTypeColName))
            {
                sqlDA.InsertCommand.Parameters.Add(MakeSimpleParameter(k_item.Key, dt, k_item.Value, DataRowVersion.Current));
            }

            // AcceptChanges drops rows marked Deleted and makes the rest Unchanged. SetAdded
            // throws on any other state, so this order is required. Every row is then inserted
            // once through sqlCommand.
            dt.AcceptChanges();
            foreach (Object o in dt.Rows)
            {
                ((DataRow)o).SetAdded();
            }
            sqlDA.RowUpdating += FitParameterValues;
            sqlDA.Update(dt);
        }

        /// <summary>
        /// DirectConnection interface - 파라미터를 Bind시켜준다
        /// </summary>
        /// <param name="sql"></param>
        /// <param name="sqlCommand"></param>
        /// <param name="tableArgument"></param>
        private void DirectAppendParameter(NpgsqlCommand sql, String sqlCommand, DataTable tableArgument)
        {
            foreach (DataColumn dc in tableArgument.Columns)
            {
                // This is a plain substring test, so column ID is also bound when only "@IDX"
                // occurs in the SQL.
                int iPos = sqlCommand.IndexOf("@" + dc.ColumnName);
                if (iPos >= 0)
                {
                    NpgsqlDbType dbType;

                    switch (dc.DataType.ToString())
                    {
                        case "System.String":
                            dbType = NpgsqlDbType.Varchar;
                            break;
                        case "System.DateTime":
                            dbType = NpgsqlDbType.Timestamp;
                            break;
                        case "System.Boolean":
                            dbType = NpgsqlDbType.Boolean;
                            break;
                        // Every other .NET type, integers included, is sent as numeric.
                        default:
                            dbType = NpgsqlDbType.Numeric;
                            break;
                    }

                    sql.Parameters.Add(new NpgsqlParameter("@" + dc.ColumnName, dbType, 0, dc.ColumnName) { SourceVersion = DataRowVersion.Default });
                }
            }
        }

        public override Int32 DbioExecuteDirectNonQuery(string sqlCommand, DataTable tableArgument, Big2DBCommandObject commandObject)
        {
            NpgsqlCommand sql = new NpgsqlCommand(sqlCommand, (NpgsqlConnection)commandObject.Conn, (NpgsqlTransaction)commandObject.DbTransaction);
            sql.CommandTimeout = commandObject.CommandTimeOut;
            // Parameters are bound only for exactly one argument row. With zero or several rows
            // the statement runs without parameters.
            if (tableArgument != null && tableArgument.Rows.Count == 1)
            {
                DirectAppendParameter(sql, sqlCommand, tableArgument);

                DataRow dr = tableArgument.Rows[0];

                foreach (DataColumn dc in tableArgument.Columns)
                {
                    if (sql.Parameters.Contains("@" + dc.ColumnName))
                        sql.Parameters["@" + dc.ColumnName].Value = dr[dc.ColumnName];
                }
                FitParameterValues(sql);

                return sql.ExecuteNonQuery();
            }
            else
            {
                return sql.ExecuteNonQuery();
            }
        }

        public override Object DbioExecuteDirectScalar(string sqlCommand, DataTable tableArgument, Big2DBCommandObject commandObject)
        {
            NpgsqlCommand sql = new NpgsqlCommand(sqlCommand, (NpgsqlConnection)commandObject.Conn, (NpgsqlTransaction)commandObject.DbTransaction);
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
                FitParameterValues(sql);

                return sql.ExecuteScalar();
            }
            else
            {
                return sql.ExecuteScalar();
            }
        }

        public override IDataReader DbioExecuteDirectReader(string sqlCommand, Big2DBCommandObject commandObject)
        {
            NpgsqlCommand sql = new NpgsqlCommand(sqlCommand, (NpgsqlConnection)(commandObject.Conn), (NpgsqlTransaction)(commandObject.DbTransaction));
            sql.CommandTimeout = commandObject.CommandTimeOut;
            return sql.ExecuteReader();
        }

        public override void DbioExecuteDirectQueryDataSet(DataSet ds, string sqlCommand, Big2DBCommandObject commandObject)
        {
            NpgsqlDataAdapter pgDA = new NpgsqlDataAdapter()
            {
                SelectCommand = new NpgsqlCommand(sqlCommand, (NpgsqlConnection)commandObject.Conn, (NpgsqlTransaction)commandObject.DbTransaction)
            };
            pgDA.SelectCommand.CommandTimeout = commandObject.CommandTimeOut;
            pgDA.Fill(ds);
            UpperColumnNames(ds);
        }
        #endregion

        #region [ PostgreSQL ]

        /// <summary>
        /// PostgreSQL 은 따옴표 없는 이름을 소문자로 돌려준다 : 소문자로만 된 칼럼 이름은 SQL 에 적힌 대로(대문자) 바꾼다
        /// </summary>
        private static void UpperColumnNames(DataTable dt)
        {
            foreach (DataColumn dc in dt.Columns)
            {
                String k_upper = dc.ColumnName.ToUpperInvariant();
                // Only all-lowercase names change. For example, "id" becomes "ID", while a quoted
                // alias such as "MyCol" and names without letters are kept.
                if (dc.ColumnName != k_upper && dc.ColumnName == dc.ColumnName.ToLowerInvariant())
                {
                    dc.ColumnName = k_upper;
                }
            }
        }

        private static void UpperColumnNames(DataSet ds)
        {
            foreach (DataTable dt in ds.Tables)
            {
                UpperColumnNames(dt);
            }
        }

        /// <summary>
        /// PostgreSQL 은 타입 변환을 하지 않으므로 Parameter 값을 칼럼 타입에 맞춘다 (ex : 숫자 칼럼에 "1", 문자 칼럼에 1)
        /// </summary>
        private static Object FitValue(NpgsqlDbType dbType, Object value)
        {
            // Null and DBNull pass through unchanged for every type.
            if (value == null || value is DBNull)
            {
                return value;
            }

            // A value that cannot be converted is returned as it came, and Npgsql then reports the
            // mismatch at execution. OverflowException is not caught, so 99999 for Smallint throws
            // here.
            try
            {
                switch (dbType)
                {
                    case NpgsqlDbType.Varchar:
                    case NpgsqlDbType.Char:
                    case NpgsqlDbType.Text:
                        if (value is DateTime)
                            return ((DateTime)value).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
                        return (value is String) ? value : Convert.ToString(value, CultureInfo.InvariantCulture);
                    case NpgsqlDbType.Numeric:
                    case NpgsqlDbType.Money:
                        // A blank string for a number becomes NULL. For example, "  " becomes
                        // DBNull and "12.5" becomes 12.5m.
                        if (value is String && ((String)value).Trim().Length < 1)
                            return DBNull.Value;
                        return (value is Decimal) ? value : Convert.ToDecimal(value, CultureInfo.InvariantCulture);
                    case NpgsqlDbType.Smallint:
                        return (value is Int16) ? value : Convert.ToInt16(value, CultureInfo.InvariantCulture);
                    case NpgsqlDbType.Integer:
                        return (value is Int32) ? value : Convert.ToInt32(value, CultureInfo.InvariantCulture);
                    case NpgsqlDbType.Bigint:
                        return (value is Int64) ? value : Convert.ToInt64(value, CultureInfo.InvariantCulture);
                    case NpgsqlDbType.Real:
                        return (value is Single) ? value : Convert.ToSingle(value, CultureInfo.InvariantCulture);
                    case NpgsqlDbType.Double:
                        return (value is Double) ? value : Convert.ToDouble(value, CultureInfo.InvariantCulture);
                    case NpgsqlDbType.Timestamp:
                    case NpgsqlDbType.Date:
                        if (value is String && ((String)value).Trim().Length < 1)
                            return DBNull.Value;
                        DateTime k_dt = (value is DateTime) ? (DateTime)value : Convert.ToDateTime(value, CultureInfo.InvariantCulture);
                        // timestamp without time zone 에는 Kind 가 Utc 인 값을 쓸 수 없다 : 값 그대로 쓴다
                        return (k_dt.Kind == DateTimeKind.Utc) ? DateTime.SpecifyKind(k_dt, DateTimeKind.Unspecified) : k_dt;
                    case NpgsqlDbType.Bytea:
                        // A string for bytea is sent as its UTF-8 bytes, so "가" becomes 3 bytes.
                        // Boolean, uuid, time and tz types are not handled and pass through
                        // unchanged.
                        return (value is String) ? Encoding.UTF8.GetBytes((String)value) : value;
                }
            }
            catch (FormatException)
            {
            }
            catch (InvalidCastException)
            {
            }

            return value;
        }

        private static void FitParameterValues(NpgsqlCommand sql)
        {
            foreach (NpgsqlParameter p in sql.Parameters)
            {
                Object k_value = FitValue(p.NpgsqlDbType, p.Value);
                // Values are only reassigned when FitValue produced a new object. Unchanged
                // parameters are left untouched.
                if (!Object.ReferenceEquals(k_value, p.Value))
                {
                    p.Value = k_value;
                }
            }
        }

        // DataAdapter.Update : 행의 값이 Parameter 에 들어간 뒤 실행 전에 호출된다
        private static void FitParameterValues(Object sender, NpgsqlRowUpdatingEventArgs e)
        {
            if (e.Command != null)
            {
                FitParameterValues((NpgsqlCommand)e.Command);
            }
        }

        #endregion

        public override Dictionary<String, Big2DBColInfoType> GetColInfoTypes(Big2DBCommandObject commandObject)
        {
            Dictionary<String, Big2DBColInfoType> k_dictionaryDBType = new Dictionary<String, Big2DBColInfoType>(StringComparer.OrdinalIgnoreCase);
            // With no TableId the result is empty, so DbioUpdateTableDirect binds no column
            // parameters at all.
            if (String.IsNullOrEmpty(commandObject.TableId))
            {
                return k_dictionaryDBType;
            }

            NpgsqlDataAdapter sqlDA = new NpgsqlDataAdapter();
            DataTable sqlDT = new DataTable(commandObject.TableId);
            sqlDA.SelectCommand = new NpgsqlCommand(@"
SELECT

	COL.TABLE_NAME                  AS TABLENAME
	,COL.TABLE_SCHEMA               AS OWNER
	,COL.COLUMN_NAME                AS COLNAME
	,COL.ORDINAL_POSITION           AS SORTINDEX
	,COL.DATA_TYPE                  AS DATATYPE
	,CASE
	    WHEN  COL.NUMERIC_PRECISION IS NULL
		THEN   COL.CHARACTER_MAXIMUM_LENGTH
		ELSE   COL.NUMERIC_PRECISION
	 END                            AS LEN
	,COL.NUMERIC_SCALE              AS PCSNLEN


	,CASE
	    WHEN  COL.IS_NULLABLE = 'YES'
		THEN  'Y'
		ELSE  'N'
	 END                            AS NULLABLEYN

FROM  information_schema.columns  COL

WHERE

	COL.TABLE_NAME::TEXT IN ( @TABLE_NAME, LOWER(@TABLE_NAME) )
 AND COL.TABLE_SCHEMA::TEXT = current_schema()

ORDER BY  COL.TABLE_NAME	, COL.ORDINAL_POSITION  ",
(NpgsqlConnection)commandObject.Conn, (NpgsqlTransaction)commandObject.DbTransaction);
            // The query compares both the name as given and its lowercase form. For example,
            // "ZONE" finds a table created unquoted as zone, and the search stays within
            // current_schema().
            sqlDA.SelectCommand.Parameters.Add(new NpgsqlParameter("@TABLE_NAME", NpgsqlDbType.Text) { Value = commandObject.TableId });
            sqlDA.Fill(sqlDT);

            foreach (DataRow dr in sqlDT.Rows)
            {
                // ex : character varying, timestamp without time zone
                string typeName = ((String)dr["DATATYPE"]).Trim();

                Int32 len = 0;
                Byte precision = 0;
                Byte scale = 0;

                // Every column gets length, precision and scale 0. Keys are upper-cased, though
                // lookups ignore case anyway.
                k_dictionaryDBType[((String)dr["COLNAME"]).ToUpperInvariant()] = new Big2DBColInfoType(ConvertNameToType(typeName), len, precision, scale);
            }

            return k_dictionaryDBType;
        }

        /// <summary>
        /// 데이터 타입 이름으로 Type 정보를 구한다 
        /// </summary>
        /// <param name="typeName">데이터 타입 이름 (information_schema.columns.data_type)</param>
        /// <returns></returns>
        private NpgsqlDbType ConvertNameToType(String typeName)
        {
            switch (typeName.ToLower())
            {
                case "character":
                case "char":
                    return NpgsqlDbType.Char;
                case "character varying":
                case "varchar":
                    return NpgsqlDbType.Varchar;
                case "text":
                    return NpgsqlDbType.Text;
                case "numeric":
                case "decimal":
                    return NpgsqlDbType.Numeric;
                case "smallint":
                    return NpgsqlDbType.Smallint;
                case "integer":
                    return NpgsqlDbType.Integer;
                case "bigint":
                    return NpgsqlDbType.Bigint;
                case "real":
                    return NpgsqlDbType.Real;
                case "double precision":
                    return NpgsqlDbType.Double;
                case "money":
                    return NpgsqlDbType.Money;
                case "boolean":
                    return NpgsqlDbType.Boolean;
                case "date":
                    return NpgsqlDbType.Date;
                case "time without time zone":
                    return NpgsqlDbType.Time;
                case "time with time zone":
                    return NpgsqlDbType.TimeTz;
                case "timestamp without time zone":
                    return NpgsqlDbType.Timestamp;
                case "timestamp with time zone":
                    return NpgsqlDbType.TimestampTz;
                case "bytea":
                    return NpgsqlDbType.Bytea;
                case "uuid":
                    return NpgsqlDbType.Uuid;
                // Any other name, such as json or an array type, is treated as text.
                default:
                    return NpgsqlDbType.Text;
            }
        }

        public override Object ConvertEmptyToDBNull(Object dbType, Object value)
        {
            if (dbType is NpgsqlDbType)
            {
                NpgsqlDbType ePg = (NpgsqlDbType)dbType;
                if ((ePg == NpgsqlDbType.Varchar) || (ePg == NpgsqlDbType.Char) || (ePg == NpgsqlDbType.Text))
                {
                    // Text types keep "" as an empty string instead of NULL.
                    return value;
                }
                else if (ePg == NpgsqlDbType.Bytea)
                {
                    // An empty string for bytea becomes an empty byte array. Types that are not
                    // NpgsqlDbType, null included, go to the base rule.
                    return (value is String && ((String)value).Length < 1) ? new Byte[0] : value;
                }
            }

            return base.ConvertEmptyToDBNull(dbType, value);
        }

        public override Object MakeDbParameter(String paraName, String colName, Big2DBColInfoType dbType, Object value, DataRowVersion rowVersion)
        {
            if (dbType == null)
            {
                if (value is Byte[])
                {
                    // Without a column type, a byte array is sent as bytea sized to its length.
                    // Any other value lets Npgsql infer the type.
                    return new NpgsqlParameter(paraName, NpgsqlDbType.Bytea, ((Byte[])value).Length, colName) { SourceVersion = rowVersion, Value = value };
                }
                else
                {
                    return new NpgsqlParameter(paraName, value) { SourceColumn = colName, SourceVersion = rowVersion };
                }
            }
            else
            {
                NpgsqlDbType k_type = (NpgsqlDbType)dbType.Type;
                // A typed parameter gets its value fitted now. A null value stays null and is
                // filled later from the row.
                return new NpgsqlParameter(paraName, k_type, dbType.Length, colName) { SourceVersion = rowVersion, Value = FitValue(k_type, value) };
            }
        }

        public override Big2DBColInfoType GetTypeByLogicalDataType(String strLogicalDataType, String strLen, String strPcsnLen)
        {
            NpgsqlDbType type;

            Int32 len;
            // A length or precision that does not parse becomes 0. For example, "number", "10",
            // "2" gives Numeric with length 10.
            Int32.TryParse(strLen, out len);
            Int32 precision;
            Int32.TryParse(strPcsnLen, out precision);

            switch (strLogicalDataType.ToLower())
            {
                case "char":
                case "nchar":
                case "varchar":
                case "nvarchar":
                    type = NpgsqlDbType.Varchar;
                    break;
                case "datetime":
                    type = NpgsqlDbType.Timestamp;
                    break;
                case "blob":
                case "image":
                case "longblob":
                case "tinyblob":
                case "mediumblob":
                    type = NpgsqlDbType.Bytea;
                    break;
                case "decimal":
                case "double":
                case "number":
                case "int":
                    // int is sent as numeric too, so FitValue turns an int value into decimal.
                    type = NpgsqlDbType.Numeric;
                    break;
                default:
                    // An unknown logical type is sent as varchar.
                    type = NpgsqlDbType.Varchar;
                    break;
            }

            return new Big2DBColInfoType(type, len, 0, 0);
        }
    }
}
