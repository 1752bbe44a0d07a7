using System;
using System.Collections.Generic;
using System.Text;
using System.Data;

using System.Data.Odbc;

namespace FenlaVan.Data.Provider.Odbc
{
    /// <summary>
    /// ODBC 로 연결하는 DB (DataProvider 이름 Odbc.For&lt;DBMS&gt;) : Big2DBDataProvider.GetDBDataProviderForOdbc 가 만들고
    /// SetOdbcInfo 로 DBMS 타입코드, SQL 의 Parameter 표시(@, :), ODBC Driver 이름(Setup Option OdbcDriverFor&lt;DBMS&gt;)을 준다.
    /// SQL 의 Parameter(@COL)는 나오는 순서대로 ODBC 의 ? 로 바꾸어 Bind 한다.
    /// </summary>
    public class Big2DataProviderOdbc : Big2DBDataProvider
    {
        private String _DbmsTypeCd = null;
        private String _ParameterPrefix = "@";
        private String _DriverName = "";

        public Big2DataProviderOdbc()
        {
        }

        public override string DataProviderName
        {
            get { return String.IsNullOrEmpty(_DbmsTypeCd) ? "Odbc" : "Odbc.For" + _DbmsTypeCd; }
        }

        public override string DbmsTypeCd
        {
            get { return String.IsNullOrEmpty(_DbmsTypeCd) ? "Odbc" : _DbmsTypeCd; }
        }

        public override string ParameterPrefix
        {
            get { return _ParameterPrefix; }
        }

        public override void SetOdbcInfo(string strDbmsTypeCd, string strParameterPrefix, string strDriverName)
        {
            _DbmsTypeCd = strDbmsTypeCd;
            _ParameterPrefix = String.IsNullOrEmpty(strParameterPrefix) ? "@" : strParameterPrefix;
            _DriverName = strDriverName == null ? "" : strDriverName.Trim();
        }

        /// <summary>
        /// 연결 문자열(User ID=..;Password=..;Data Source=host[:port];추가 연결 문자열)을 ODBC 의 것으로 바꾼다.
        /// Driver 는 연결 문자열에 Driver= 가 없으면 SetOdbcInfo 의 Driver 이름
        /// </summary>
        public override IDbConnection DbioConnection(String connectionString)
        {
            StringBuilder sb = new StringBuilder();
            Boolean k_hasDriver = false;

            foreach (String s in connectionString.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                String[] arrKeyVal = s.Split(new char[] { '=' }, 2);
                if (arrKeyVal.Length != 2 || arrKeyVal[0].Trim().Length < 1)
                    continue;

                String k_key = arrKeyVal[0].Trim();
                String k_value = arrKeyVal[1].Trim();

                switch (k_key.ToUpper())
                {
                    case "USER ID":
                        sb.Append("UID=" + k_value + ";");
                        break;
                    case "PASSWORD":
                        sb.Append("PWD=" + k_value + ";");
                        break;
                    case "DATA SOURCE":
                        // ex : 127.0.0.1, 127.0.0.1:3306
                        int i = k_value.LastIndexOf(':');
                        if (i > 0)
                        {
                            sb.Append("SERVER=" + k_value.Substring(0, i).Trim() + ";PORT=" + k_value.Substring(i + 1).Trim() + ";");
                        }
                        else
                        {
                            sb.Append("SERVER=" + k_value + ";");
                        }
                        break;
                    case "INITIAL CATALOG":
                        sb.Append("DATABASE=" + k_value + ";");
                        break;
                    case "DRIVER":
                        k_hasDriver = true;
                        sb.Insert(0, "DRIVER=" + (k_value.StartsWith("{") ? k_value : "{" + k_value + "}") + ";");
                        break;
                    default:
                        sb.Append(k_key + "=" + k_value + ";");
                        break;
                }
            }

            if (!k_hasDriver)
            {
                sb.Insert(0, "DRIVER=" + (_DriverName.StartsWith("{") ? _DriverName : "{" + _DriverName + "}") + ";");
            }

            OdbcConnection conn = new OdbcConnection(sb.ToString());
            return conn;
        }

        public override String Version(Big2DBCommandObject commandObject)
        {
            // SQLGetInfo(SQL_DBMS_VER)
            return ((OdbcConnection)commandObject.Conn).ServerVersion;
        }

        public override String CharSet(Big2DBCommandObject commandObject)
        {
            return "...";
        }

        #region [ DataProvider Specified Method Override]

        /// <summary>
        /// SQL 의 Parameter (ParameterPrefix + 이름) 를 나오는 순서대로 : 문자열 상수와 주석 안은 제외
        /// </summary>
        private List<KeyValuePair<int, String>> GetParameterItems(String cmd)
        {
            List<KeyValuePair<int, String>> items = new List<KeyValuePair<int, String>>();
            if (String.IsNullOrEmpty(cmd))
                return items;

            Char k_prefix = ParameterPrefix[0];
            int idx = 0;
            while (idx < cmd.Length)
            {
                Char c = cmd[idx];
                if (c == '\'' || c == '"' || c == '`')
                {
                    int e = cmd.IndexOf(c, idx + 1);
                    idx = (e < 0) ? cmd.Length : e + 1;
                }
                else if (c == '-' && idx + 1 < cmd.Length && cmd[idx + 1] == '-')
                {
                    int e = cmd.IndexOf('\n', idx);
                    idx = (e < 0) ? cmd.Length : e + 1;
                }
                else if (c == '/' && idx + 1 < cmd.Length && cmd[idx + 1] == '*')
                {
                    int e = cmd.IndexOf("*/", idx + 2);
                    idx = (e < 0) ? cmd.Length : e + 2;
                }
                else if (c == k_prefix && (idx == 0 || cmd[idx - 1] != k_prefix) && idx + 1 < cmd.Length && (Char.IsLetter(cmd[idx + 1]) || cmd[idx + 1] == '_'))
                {
                    int e = idx + 1;
                    while (e < cmd.Length && (Char.IsLetterOrDigit(cmd[e]) || cmd[e] == '_'))
                        e++;
                    items.Add(new KeyValuePair<int, String>(idx, cmd.Substring(idx + 1, e - idx - 1)));
                    idx = e;
                }
                else
                {
                    idx++;
                }
            }
            return items;
        }

        /// <summary>
        /// ODBC 는 이름 있는 Parameter 를 모르므로 '?' 로 바꾼다 (Parameter 는 GetParameterItems 의 순서로 Bind)
        /// </summary>
        private String GetOdbcCommandString(String cmd)
        {
            List<KeyValuePair<int, String>> items = GetParameterItems(cmd);
            if (items.Count < 1)
                return cmd;

            StringBuilder sb = new StringBuilder();
            int idx = 0;
            foreach (KeyValuePair<int, String> item in items)
            {
                sb.Append(cmd.Substring(idx, item.Key - idx));
                sb.Append("?");
                idx = item.Key + 1 + item.Value.Length;
            }
            sb.Append(cmd.Substring(idx));
            return sb.ToString();
        }

        private OdbcCommand NewCommand(String sqlCommand, Big2DBCommandObject commandObject)
        {
            OdbcCommand sql = new OdbcCommand(sqlCommand, (OdbcConnection)commandObject.Conn);
            sql.Transaction = (OdbcTransaction)commandObject.DbTransaction;
            sql.CommandTimeout = commandObject.CommandTimeOut;
            return sql;
        }

        /// <summary>
        /// DataAdapter 용 Parameter : @COL 은 현재 값, @Original_COL 은 원래 값 (colInfoTypes 가 없으면 Dictionary, Table 의 칼럼 정보)
        /// </summary>
        private void AdapterAppendParameter(OdbcCommand sql, Dictionary<String, Big2DBColInfoType> colInfoTypes, Big2DBCommandObject commandObject)
        {
            String k_Original_Paramter = "Original_";

            foreach (KeyValuePair<int, String> item in GetParameterItems(sql.CommandText))
            {
                String k_strParaName = item.Value;
                DataRowVersion k_version = DataRowVersion.Current;
                if (k_strParaName.StartsWith(k_Original_Paramter))
                {
                    k_strParaName = k_strParaName.Substring(k_Original_Paramter.Length);
                    k_version = DataRowVersion.Original;
                }

                String k_strColName;
                Big2DBColInfoType k_dbType;
                if (colInfoTypes != null)
                {
                    k_strColName = k_strParaName;
                    colInfoTypes.TryGetValue(k_strColName, out k_dbType);
                }
                else
                {
                    String k_strName;
                    k_dbType = ConvertType(k_strParaName, commandObject, out k_strColName, out k_strName);
                }

                sql.Parameters.Add((OdbcParameter)MakeDbParameter(ParameterPrefix + item.Value, k_strColName, k_dbType, null, k_version));
            }
            sql.CommandText = GetOdbcCommandString(sql.CommandText);
        }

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
            OdbcDataAdapter sqlDA = new OdbcDataAdapter();
            sqlDA.InsertCommand = NewCommand(insertCommand, commandObject);
            sqlDA.UpdateCommand = NewCommand(updateCommand, commandObject);
            sqlDA.DeleteCommand = NewCommand(deleteCommand, commandObject);

            AdapterAppendParameter(sqlDA.InsertCommand, null, commandObject);
            AdapterAppendParameter(sqlDA.UpdateCommand, null, commandObject);
            AdapterAppendParameter(sqlDA.DeleteCommand, null, commandObject);

            sqlDA.Update(dt);
        }

        private void AppendParameter(Dictionary<String, Object> columnValues, OdbcCommand sql, Big2DBCommandObject commandObject)
        {
            foreach (KeyValuePair<int, String> item in GetParameterItems(sql.CommandText))
            {
                if (columnValues != null && columnValues.ContainsKey(item.Value))
                {
                    Object k_value = columnValues[item.Value];
                    try
                    {
                        String k_strColName;
                        String k_strParaName;
                        Big2DBColInfoType k_dbType = ConvertType(item.Value, commandObject, out k_strColName, out k_strParaName);
                        k_value = ConvertEmptyToDBNull(k_dbType == null ? null : k_dbType.Type, k_value);
                        sql.Parameters.Add((OdbcParameter)MakeDbParameter(ParameterPrefix + k_strParaName, k_strColName, k_dbType, k_value ?? DBNull.Value, DataRowVersion.Default));
                    }
                    catch
                    {
                        throw new Exception("Column Error[" + item.Value + "," + k_value + "]");
                    }
                }
                else
                {
                    sql.Parameters.Add((OdbcParameter)MakeDbParameter(ParameterPrefix + item.Value, null, null, DBNull.Value, DataRowVersion.Default));
                }
            }
            sql.CommandText = GetOdbcCommandString(sql.CommandText);
        }

        public override IDataReader DbioExecuteReader(string sqlCommand, Dictionary<String, Object> columnValues, Big2DBCommandObject commandObject)
        {
            OdbcCommand sql = NewCommand(sqlCommand, commandObject);
            AppendParameter(columnValues, sql, commandObject);
            return sql.ExecuteReader();
        }

        public override void DbioExecuteQueryForUpdate(DataTable dt, string sqlCommand, Dictionary<String, Object> columnValues, Big2DBCommandObject commandObject)
        {
            DbioExecuteQuery(dt, sqlCommand + "\n FOR UPDATE", columnValues, commandObject);
        }

        public override void DbioExecuteQuery(DataTable dt, string sqlCommand, Dictionary<String, Object> columnValues, Big2DBCommandObject commandObject)
        {
            OdbcDataAdapter sqlDA = new OdbcDataAdapter();
            sqlDA.SelectCommand = NewCommand(sqlCommand, commandObject);
            AppendParameter(columnValues, sqlDA.SelectCommand, commandObject);
            sqlDA.Fill(dt);
        }

        public override void DbioExecuteQueryJoin(DataTable table, String sqlCommand, Dictionary<String, Object> columnValues, Big2DBCommandObject commandObject)
        {
            OdbcDataAdapter sqlDA = new OdbcDataAdapter();
            sqlDA.SelectCommand = NewCommand(sqlCommand, commandObject);
            AppendParameter(columnValues, sqlDA.SelectCommand, commandObject);
            sqlDA.Fill(table);
        }

        public override void DbioExecuteQueryDataSet(DataSet ds, string sqlCommand, Dictionary<String, Object> columnValues, Big2DBCommandObject commandObject)
        {
            OdbcDataAdapter sqlDA = new OdbcDataAdapter();
            sqlDA.SelectCommand = NewCommand(sqlCommand, commandObject);
            AppendParameter(columnValues, sqlDA.SelectCommand, commandObject);
            sqlDA.Fill(ds);
        }

        public override int DbioExecuteNonQuery(string sqlCommand, Dictionary<String, Object> columnValues, Big2DBCommandObject commandObject)
        {
            OdbcCommand sql = NewCommand(sqlCommand, commandObject);
            AppendParameter(columnValues, sql, commandObject);
            return sql.ExecuteNonQuery();
        }

        public override Object DbioExecuteScalar(string sqlCommand, Dictionary<String, Object> columnValues, Big2DBCommandObject commandObject)
        {
            OdbcCommand sql = NewCommand(sqlCommand, commandObject);
            AppendParameter(columnValues, sql, commandObject);
            return sql.ExecuteScalar();
        }

        public override void DbioUpdateTableDirect(String insertCommand, String updateCommand, String deleteCommand, DataTable dt, Big2DBCommandObject commandObject)
        {
            Dictionary<String, Big2DBColInfoType> k_dbType = GetColInfoTypes(commandObject);

            OdbcDataAdapter sqlDA = new OdbcDataAdapter();
            sqlDA.InsertCommand = NewCommand(insertCommand, commandObject);
            sqlDA.UpdateCommand = NewCommand(updateCommand, commandObject);
            sqlDA.DeleteCommand = NewCommand(deleteCommand, commandObject);

            AdapterAppendParameter(sqlDA.InsertCommand, k_dbType, commandObject);
            AdapterAppendParameter(sqlDA.UpdateCommand, k_dbType, commandObject);
            AdapterAppendParameter(sqlDA.DeleteCommand, k_dbType, commandObject);

            sqlDA.Update(dt);
        }

        /// <summary>
        /// DataTable 칼럼의 .NET 타입으로 Parameter 추가 : DateTime, Byte[], 숫자 칼럼(listNumberTypeColName), 그외 문자
        /// </summary>
        private void SimpleAppendParameter(OdbcCommand sql, DataTable dt, List<String> listNumberTypeColName, DataRowVersion rowVersion)
        {
            Dictionary<String, Boolean> k_isNumber = GetParameterNameAndIsNumberType(sql.CommandText, listNumberTypeColName);

            foreach (KeyValuePair<int, String> item in GetParameterItems(sql.CommandText))
            {
                OdbcType k_type;
                if (dt.Columns[item.Value].DataType == typeof(DateTime))
                    k_type = OdbcType.DateTime;
                else if (dt.Columns[item.Value].DataType == typeof(Byte[]))
                    k_type = OdbcType.VarBinary;
                else
                    k_type = (k_isNumber.ContainsKey(item.Value) && k_isNumber[item.Value]) ? OdbcType.Decimal : OdbcType.VarChar;

                sql.Parameters.Add(new OdbcParameter(item.Value, k_type, 0, item.Value) { SourceVersion = rowVersion });
            }
            sql.CommandText = GetOdbcCommandString(sql.CommandText);
        }

        public override void DbioUpdateTableDirectSimple(String insertCommand, String updateCommand, String deleteCommand, List<String> listNumberTypeColName, DataTable dt, Big2DBCommandObject commandObject)
        {
            OdbcDataAdapter sqlDA = new OdbcDataAdapter();
            sqlDA.InsertCommand = NewCommand(insertCommand, commandObject);
            sqlDA.UpdateCommand = NewCommand(updateCommand, commandObject);
            sqlDA.DeleteCommand = NewCommand(deleteCommand, commandObject);

            SimpleAppendParameter(sqlDA.InsertCommand, dt, listNumberTypeColName, DataRowVersion.Current);
            SimpleAppendParameter(sqlDA.UpdateCommand, dt, listNumberTypeColName, DataRowVersion.Current);
            SimpleAppendParameter(sqlDA.DeleteCommand, dt, listNumberTypeColName, DataRowVersion.Original);

            sqlDA.Update(dt);
        }

        public override void DbioExecuteDirectQuery(DataTable dt, string sqlCommand, DataTable tableArgument, Big2DBCommandObject commandObject)
        {
            OdbcDataAdapter sqlDA = new OdbcDataAdapter();
            sqlDA.SelectCommand = NewCommand(sqlCommand, commandObject);
            if (tableArgument != null)
            {
                List<String> k_items = DirectAppendParameter(sqlDA.SelectCommand, tableArgument);
                foreach (DataRow dr in tableArgument.Rows)
                {
                    DirectSetParameterValue(sqlDA.SelectCommand, k_items, dr);
                    sqlDA.Fill(dt);
                }
            }
            else
            {
                sqlDA.Fill(dt);
            }
        }

        public override void DbioExecuteDirectQuerySimple(DataTable dt, string sqlCommand, List<String> listNumberTypeColName, Big2DBCommandObject commandObject)
        {
            OdbcDataAdapter sqlDA = new OdbcDataAdapter();
            sqlDA.InsertCommand = NewCommand(sqlCommand, commandObject);
            SimpleAppendParameter(sqlDA.InsertCommand, dt, listNumberTypeColName, DataRowVersion.Current);

            dt.AcceptChanges();
            foreach (Object o in dt.Rows)
            {
                ((DataRow)o).SetAdded();
            }
            sqlDA.Update(dt);
        }

        /// <summary>
        /// DirectConnection interface - 파라미터를 Bind시켜준다 (tableArgument 의 칼럼인 Parameter, 나오는 순서대로)
        /// </summary>
        private List<String> DirectAppendParameter(OdbcCommand sql, DataTable tableArgument)
        {
            List<String> k_items = new List<String>();
            foreach (KeyValuePair<int, String> item in GetParameterItems(sql.CommandText))
            {
                DataColumn dc = tableArgument.Columns[item.Value];
                OdbcType dbType = OdbcType.VarChar;
                if (dc != null)
                {
                    switch (dc.DataType.ToString())
                    {
                        case "System.String":
                            dbType = OdbcType.VarChar;
                            break;
                        case "System.DateTime":
                            dbType = OdbcType.DateTime;
                            break;
                        default:
                            dbType = OdbcType.Decimal;
                            break;
                    }
                }

                sql.Parameters.Add(new OdbcParameter(item.Value, dbType, 0, item.Value) { SourceVersion = DataRowVersion.Default });
                k_items.Add(item.Value);
            }
            sql.CommandText = GetOdbcCommandString(sql.CommandText);
            return k_items;
        }

        private void DirectSetParameterValue(OdbcCommand sql, List<String> items, DataRow dr)
        {
            for (int i = 0; i < items.Count; i++)
            {
                sql.Parameters[i].Value = dr.Table.Columns.Contains(items[i]) ? dr[items[i]] : DBNull.Value;
            }
        }

        public override Int32 DbioExecuteDirectNonQuery(string sqlCommand, DataTable tableArgument, Big2DBCommandObject commandObject)
        {
            OdbcCommand sql = NewCommand(sqlCommand, commandObject);
            if (tableArgument != null && tableArgument.Rows.Count == 1)
            {
                DirectSetParameterValue(sql, DirectAppendParameter(sql, tableArgument), tableArgument.Rows[0]);
            }
            return sql.ExecuteNonQuery();
        }

        public override Object DbioExecuteDirectScalar(string sqlCommand, DataTable tableArgument, Big2DBCommandObject commandObject)
        {
            OdbcCommand sql = NewCommand(sqlCommand, commandObject);
            if (tableArgument != null && tableArgument.Rows.Count == 1)
            {
                DirectSetParameterValue(sql, DirectAppendParameter(sql, tableArgument), tableArgument.Rows[0]);
            }
            return sql.ExecuteScalar();
        }

        public override IDataReader DbioExecuteDirectReader(string sqlCommand, Big2DBCommandObject commandObject)
        {
            OdbcCommand sql = NewCommand(sqlCommand, commandObject);
            return sql.ExecuteReader();
        }

        public override void DbioExecuteDirectQueryDataSet(DataSet ds, string sqlCommand, Big2DBCommandObject commandObject)
        {
            OdbcDataAdapter odbcDA = new OdbcDataAdapter()
            {
                SelectCommand = NewCommand(sqlCommand, commandObject)
            };
            odbcDA.Fill(ds);
        }
        #endregion

        /// <summary>
        /// 칼럼 유형 : 테이블을 빈 결과로 조회해 ODBC Driver 가 알려주는 칼럼 정보 (DBMS 와 무관)
        /// </summary>
        public override Dictionary<String, Big2DBColInfoType> GetColInfoTypes(Big2DBCommandObject commandObject)
        {
            Dictionary<String, Big2DBColInfoType> k_dictionaryDBType = new Dictionary<String, Big2DBColInfoType>(StringComparer.OrdinalIgnoreCase);
            if (String.IsNullOrEmpty(commandObject.TableId))
            {
                return k_dictionaryDBType;
            }

            String k_table = (String.IsNullOrEmpty(commandObject.Owner) ? "" : commandObject.Owner + ".") + commandObject.TableId;
            OdbcCommand sql = NewCommand("SELECT * FROM " + k_table + " WHERE 1 = 0", commandObject);

            DataTable sqlDT;
            using (OdbcDataReader reader = sql.ExecuteReader(CommandBehavior.SchemaOnly))
            {
                sqlDT = reader.GetSchemaTable();
            }

            foreach (DataRow dr in sqlDT.Rows)
            {
                Int32 len = 0;
                Byte precision = 0;
                Byte scale = 0;

                k_dictionaryDBType[(String)dr["ColumnName"]] = new Big2DBColInfoType((OdbcType)Convert.ToInt32(dr["ProviderType"]), len, precision, scale);
            }

            return k_dictionaryDBType;
        }

        public override Object ConvertEmptyToDBNull(Object dbType, Object value)
        {
            if (dbType is OdbcType)
            {
                switch ((OdbcType)dbType)
                {
                    case OdbcType.Char:
                    case OdbcType.NChar:
                    case OdbcType.VarChar:
                    case OdbcType.NVarChar:
                    case OdbcType.Text:
                    case OdbcType.NText:
                        return value;
                    case OdbcType.Binary:
                    case OdbcType.VarBinary:
                    case OdbcType.Image:
                        return (value is String && ((String)value).Length < 1) ? new Byte[0] : value;
                }
            }

            return base.ConvertEmptyToDBNull(dbType, value);
        }

        public override Object MakeDbParameter(String paraName, String colName, Big2DBColInfoType dbType, Object value, DataRowVersion rowVersion)
        {
            if (paraName.StartsWith(ParameterPrefix))
                paraName = paraName.Substring(ParameterPrefix.Length);

            if (dbType == null)
            {
                if (value is Byte[])
                {
                    return new OdbcParameter(paraName, OdbcType.VarBinary, ((Byte[])value).Length, colName) { SourceVersion = rowVersion, Value = value };
                }
                else
                {
                    return new OdbcParameter(paraName, value) { SourceColumn = colName, SourceVersion = rowVersion };
                }
            }
            else
            {
                return new OdbcParameter(paraName, (OdbcType)dbType.Type, dbType.Length, colName) { SourceVersion = rowVersion, Value = value };
            }
        }

        public override Big2DBColInfoType GetTypeByLogicalDataType(String strLogicalDataType, String strLen, String strPcsnLen)
        {
            OdbcType type;

            Int32 len;
            Int32.TryParse(strLen, out len);
            Int32 precision;
            Int32.TryParse(strPcsnLen, out precision);

            switch (strLogicalDataType.ToLower())
            {
                case "char":
                    type = OdbcType.Char;
                    break;
                case "varchar":
                    type = OdbcType.VarChar;
                    break;
                case "nchar":
                    type = OdbcType.NChar;
                    break;
                case "nvarchar":
                    type = OdbcType.NVarChar;
                    break;
                case "datetime":
                    type = OdbcType.DateTime;
                    break;
                case "blob":
                case "image":
                case "longblob":
                case "tinyblob":
                case "mediumblob":
                    type = OdbcType.VarBinary;
                    break;
                case "decimal":
                case "double":
                case "number":
                case "int":
                    type = OdbcType.Decimal;
                    break;
                default:
                    type = OdbcType.VarChar;
                    break;
            }

            return new Big2DBColInfoType(type, len, 0, 0);
        }

        public override string ConvertCommToNative(string commSqlString)
        {
            // Common SQL 은 @ 로 적혀 있다
            return (ParameterPrefix == "@") ? commSqlString : commSqlString.Replace("@", ParameterPrefix);
        }
    }
}
