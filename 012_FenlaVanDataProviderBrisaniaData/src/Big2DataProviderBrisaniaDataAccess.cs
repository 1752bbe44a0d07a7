/*
 * Maps the provider operations of Big2DBDataProvider onto the Brisania client library: it builds
 * connections, commands and data adapters, binds named parameters, and runs readers, fills,
 * non-queries, scalars and DataTable updates. Every command is created on commandObject.Conn,
 * enlisted in commandObject.DbTransaction, and set to bind parameters by name with
 * InitialLONGFetchSize at -1. Parameter names come from scanning the SQL text for the ':' prefix,
 * and are then typed either from column metadata through GetType, ConvertType and GetColInfoTypes,
 * or from DataTable column types in the Direct methods. Several Direct methods first rewrite '@'
 * placeholders to ':' so that the scanner, which only looks for ParameterPrefix, can find them.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Text;
using Brisania.DataAccess.Client;
using FenlaVan.Data;

namespace FenlaVan.Data.Provider.BrisaniaDataAccess
{
    /// <summary>
    /// The class holds no fields; everything a call needs, including connection, transaction,
    /// timeout, table id and owner, comes from the Big2DBCommandObject argument, so one instance
    /// can serve many calls.
    /// </summary>
    public class Big2DataProviderBrisaniaDataAccess : Big2DBDataProvider
    {
        public Big2DataProviderBrisaniaDataAccess()
        {
        }

        #region Implementation

        public override string DataProviderName
        {
            get { return "BrisaniaDataAccess"; }
        }

        public override string DbmsTypeCd
        {
            get
            {
                return "Brisania";
            }
        }

        /// <summary>
        /// The scanner GetParameterItems, the prefix stripping in MakeDbParameter and
        /// DirectAppendParameter all build on this value, while the '@' rewrites elsewhere
        /// hard-code ':' and would not follow a change here.
        /// </summary>
        public override string ParameterPrefix
        {
            get { return ":"; }            
        }

        /// <summary>
        /// Returns an unopened connection. A string that already contains INSTANCE= (any case) is
        /// passed through untouched; otherwise only a DATA SOURCE item is rewritten. Example: "Data
        /// Source=srv,1521,db;User Id=u" becomes "Data
        /// Source=(INSTANCE=(HOST=srv)(PORT=1521)(DB_NAME=db));User Id=u;".
        /// </summary>
        public override IDbConnection DbioConnection(string connectionString)
        {
            string cs = connectionString;

            if (connectionString.ToUpper().IndexOf("INSTANCE=") < 0)
            {
                StringBuilder sb = new StringBuilder();
                // Empty entries are dropped, so ";;" collapses and every kept item gets a trailing
                // ';' in the rebuilt string.
                foreach (string item in connectionString.Split(new string[] { ";" }, StringSplitOptions.RemoveEmptyEntries))
                {
                    // The limit of 2 keeps any further '=' inside the value; the key must be
                    // exactly "DATA SOURCE" ignoring case, so spaces around '=' or "DataSource"
                    // leave the item unchanged.
                    string[] splitItem = item.Split(new string[] { "=" }, 2, StringSplitOptions.None);
                    if (splitItem.Length == 2 && splitItem[0].ToUpper() == "DATA SOURCE")
                    {
                        sb.Append(MakeDataSourceForConnection(splitItem[1]) + ";");
                    }
                    else
                    {
                        sb.Append(item + ";");
                    }
                }
                cs = sb.ToString();
            }

            IDbConnection cn = new BrisaniaConnection(cs);

            return cn;
        }
        public override string Version(Big2DBCommandObject commandObject)
        {
            return "1.0";
        }

        public override string CharSet(Big2DBCommandObject commandObject)
        {
            return "...";
        }

        /// <summary>
        /// Reads a comma-separated "host,port,database" value into an INSTANCE descriptor; parts
        /// beyond the third are ignored and missing parts are left out. Empty entries are removed
        /// before positions are counted, so "srv,,db" yields (HOST=srv)(PORT=db), and an empty
        /// input yields "Data Source=(INSTANCE=)".
        /// </summary>
        public override string MakeDataSourceForConnection(string dataSource)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("Data Source=(INSTANCE=");

            string[] dataSourceSplit = dataSource.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);

            // server name
            if (dataSourceSplit.Length > 0)
            {
                sb.Append("(HOST=" + dataSourceSplit[0] + ")");
            }

            // port number
            if (dataSourceSplit.Length > 1)
            {
                sb.Append("(PORT=" + dataSourceSplit[1] + ")");
            }

            // data source
            if (dataSourceSplit.Length > 2)
            {
                sb.Append("(DB_NAME=" + dataSourceSplit[2] + ")");
            }

            sb.Append(")");
            return sb.ToString();
        }

        /// <summary>
        /// Applies the inserted, modified and deleted rows of dt through one adapter whose three
        /// commands share the caller's connection and transaction. Parameter types are looked up
        /// through the inherited GetType; unlike DbioUpdateTableDirect, this method does not set
        /// commandObject.Owner or call GetColInfoTypes first.
        /// </summary>
        public override void DbioUpdateTable(string insertCommand, string updateCommand, string deleteCommand, DataTable dt, Big2DBCommandObject commandObject)
        {
            BrisaniaDataAdapter adapter = new BrisaniaDataAdapter();
            adapter.InsertCommand = new BrisaniaCommand(insertCommand, (BrisaniaConnection)commandObject.Conn);

            adapter.InsertCommand.Transaction = (BrisaniaTransaction)commandObject.DbTransaction;
            adapter.InsertCommand.BindByName = true;
            adapter.InsertCommand.InitialLONGFetchSize = -1;

            adapter.UpdateCommand = new BrisaniaCommand(updateCommand, (BrisaniaConnection)commandObject.Conn);

            adapter.UpdateCommand.Transaction = (BrisaniaTransaction)commandObject.DbTransaction;
            adapter.UpdateCommand.BindByName = true;
            adapter.UpdateCommand.InitialLONGFetchSize = -1;

            adapter.DeleteCommand = new BrisaniaCommand(deleteCommand, (BrisaniaConnection)commandObject.Conn);

            adapter.DeleteCommand.Transaction = (BrisaniaTransaction)commandObject.DbTransaction;
            adapter.DeleteCommand.BindByName = true;
            adapter.DeleteCommand.InitialLONGFetchSize = -1;

            // Binding must follow command creation because each helper scans the CommandText
            // already set on its command.
            InsertAppendParameter(adapter.InsertCommand, commandObject);
            UpdateAppendParameter(adapter.UpdateCommand, commandObject);
            DeleteAppendParameter(adapter.DeleteCommand, commandObject);

            // The adapter chooses the insert, update or delete command per row from its RowState
            // and reads each parameter from the row column named as its source, in the version
            // given.
            adapter.Update(dt);
        }

        /// <summary>
        /// Returns every name that follows ParameterPrefix, in order of appearance and with
        /// duplicates kept. A name runs until whitespace, ')', a single quote, ']', '}' or ',' or
        /// the end of text. Example: "SET A=:A, B=:B WHERE K=:Original_K" gives A, B, Original_K.
        /// Quotes are not tracked, so '10:30' in a literal also gives "30". Null text gives an
        /// empty list.
        /// </summary>
        private List<string> GetParameterItems(string cmd)
        {
            int pos = 0;
            List<string> list = new List<string>();
            if (cmd == null)
            {
                return list;
            }

            while ((pos = cmd.IndexOf(ParameterPrefix, pos)) >= 0)
            {
                int pos2 = pos + 1;

                for (; pos2 < cmd.Length; pos2++)
                {
                    // Any other character, including ';', '(' or a second ':', stays part of the
                    // name, so ":A;" yields "A;".
                    if (Char.IsWhiteSpace(cmd[pos2]) || cmd[pos2] == ')' || cmd[pos2] == '\'' || cmd[pos2] == ']' || cmd[pos2] == '}' || cmd[pos2] == ',')
                    {
                        break;
                    }
                }

                string p = cmd.Substring(pos + 1, pos2 - pos - 1);

                // A bare prefix followed directly by a terminator produces an empty name, which is
                // skipped.
                if (p.Length > 0)
                {
                    list.Add(p);
                }

                if (pos2 >= cmd.Length)
                {
                    break;
                }

                // Resuming at the terminator is enough, since none of the terminators is ':'.
                pos = pos2;
            }

            return list;
        }

        /// <summary>
        /// Binds every placeholder of an insert to the row column of the same name in its Current
        /// version; the value is left null so the adapter supplies it per row.
        /// </summary>
        private void InsertAppendParameter(BrisaniaCommand sql, Big2DBCommandObject commandObject)
        {
            foreach (string para in GetParameterItems(sql.CommandText))
            {
                string orgColumnName = para;

                Big2DBColInfoType dbType = GetType(orgColumnName, commandObject);

                sql.Parameters.Add(MakeDbParameter(ParameterPrefix + para, orgColumnName, dbType, null, DataRowVersion.Current));
            }
        }

        /// <summary>
        /// A placeholder starting with "Original_" (case-sensitive) binds the column named by the
        /// rest, in its Original version, so the WHERE clause can match the row as it was loaded;
        /// example ":Original_ID" reads column ID as loaded, while ":ID" reads its edited value.
        /// </summary>
        private void UpdateAppendParameter(BrisaniaCommand sql, Big2DBCommandObject commandObject)
        {
            foreach (string para in GetParameterItems(sql.CommandText))
            {
                if (para.StartsWith("Original_"))
                {
                    string orgColumnName = para.Substring("Original_".Length);

                    Big2DBColInfoType dbType = GetType(orgColumnName, commandObject);
                    sql.Parameters.Add(MakeDbParameter(ParameterPrefix + para, orgColumnName, dbType, null, DataRowVersion.Original));
                }
                else
                {
                    string orgColumnName = para;

                    Big2DBColInfoType dbType = GetType(orgColumnName, commandObject);
                    sql.Parameters.Add(MakeDbParameter(ParameterPrefix + para, orgColumnName, dbType, null, DataRowVersion.Current));
                }
            }
        }

        /// <summary>
        /// Same mapping as UpdateAppendParameter: "Original_" names bind Original values, any other
        /// name binds Current.
        /// </summary>
        private void DeleteAppendParameter(BrisaniaCommand sql, Big2DBCommandObject commandObject)
        {
            foreach (string para in GetParameterItems(sql.CommandText))
            {
                if (para.StartsWith("Original_"))
                {
                    string orgColumnName = para.Substring("Original_".Length);

                    Big2DBColInfoType dbType = GetType(orgColumnName, commandObject);
                    sql.Parameters.Add(MakeDbParameter(ParameterPrefix + para, orgColumnName, dbType, null, DataRowVersion.Original));
                }
                else
                {
                    string orgColumnName = para;

                    Big2DBColInfoType dbType = GetType(orgColumnName, commandObject);
                    sql.Parameters.Add(MakeDbParameter(ParameterPrefix + para, orgColumnName, dbType, null, DataRowVersion.Current));
                }
            }
        }

        /// <summary>
        /// Binds ad hoc commands from a name-to-value dictionary. A placeholder whose name is a key
        /// gets a typed parameter from ConvertType with its value passed through
        /// ConvertEmptyToDBNull; any other placeholder gets an untyped DBNull parameter. A null
        /// dictionary adds nothing, leaving the placeholders unbound. Key matching follows the
        /// dictionary's own comparer.
        /// </summary>
        private void AppendParameter(Dictionary<string, object> columnValues, BrisaniaCommand sql, Big2DBCommandObject commandObject)
        {
            if (columnValues != null)
            {
                foreach (string para in GetParameterItems(sql.CommandText))
                {
                    if (columnValues.ContainsKey(para))
                    {
                        try
                        {
                            string orgColumnName;
                            string shortColumnName;
                            // ConvertType also returns the parameter name actually used below
                            // (shortColumnName) and the source column name, so the parameter name
                            // can differ from the placeholder text.
                            Big2DBColInfoType dbType = ConvertType(para, commandObject, out orgColumnName, out shortColumnName);
                            object converedValue = ConvertEmptyToDBNull(((BrisaniaDbType)dbType.Type), columnValues[para]);

                            sql.Parameters.Add(MakeDbParameter(
                                ParameterPrefix + shortColumnName,
                                orgColumnName,
                                dbType,
                                converedValue,
                                DataRowVersion.Default));

                            // Skips the DBNull fallback after a successful bind.
                            continue;
                        }
                        catch (Exception e)
                        {
                            // Any failure in typing or conversion is rethrown with the placeholder
                            // name and the value, the value shown empty when it is null, and the
                            // original exception as inner.
                            throw new Exception("Column Error[" + para + "," + columnValues[para]?.ToString() + "]", e);
                        }
                    }

                    sql.Parameters.Add(MakeDbParameter(
                        ParameterPrefix + para,
                        null,
                        null,
                        DBNull.Value,
                        DataRowVersion.Default));
                }
            }
        }

        /// <summary>
        /// The reader is returned open on the caller's connection; the command is not disposed
        /// here.
        /// </summary>
        public override IDataReader DbioExecuteReader(string sqlCommand, Dictionary<string, object> columnValues, Big2DBCommandObject commandObject)
        {
            BrisaniaCommand sql = new BrisaniaCommand(sqlCommand, (BrisaniaConnection)commandObject.Conn);

            sql.Transaction = (BrisaniaTransaction)commandObject.DbTransaction;
            sql.CommandTimeout = commandObject.CommandTimeOut;
            sql.BindByName = true;
            sql.InitialLONGFetchSize = -1;

            AppendParameter(columnValues, sql, commandObject);

            return sql.ExecuteReader();
        }

        /// <summary>
        /// The clause is appended as is, so sqlCommand must be a bare query text that still accepts
        /// FOR UPDATE at its end, with no trailing semicolon.
        /// </summary>
        public override void DbioExecuteQueryForUpdate(DataTable dt, string sqlCommand, Dictionary<string, object> columnValues, Big2DBCommandObject commandObject)
        {
            DbioExecuteQuery(dt, sqlCommand + " FOR UPDATE", columnValues, commandObject);
        }

        /// <summary>
        /// Fill appends the result rows to dt, so existing rows are kept. Parameters are bound
        /// before the timeout and binding mode are set; all of these are in place before Fill runs.
        /// Errors are written to the console and then rethrown.
        /// </summary>
        public override void DbioExecuteQuery(DataTable dt, string sqlCommand, Dictionary<string, object> columnValues, Big2DBCommandObject commandObject)
        {
            try
            {
                BrisaniaDataAdapter adapter = new BrisaniaDataAdapter();
                adapter.SelectCommand = new BrisaniaCommand(sqlCommand, (BrisaniaConnection)commandObject.Conn);
                adapter.SelectCommand.Transaction = (BrisaniaTransaction)commandObject.DbTransaction;
                AppendParameter(columnValues, adapter.SelectCommand, commandObject);
                adapter.SelectCommand.CommandTimeout = commandObject.CommandTimeOut;
                adapter.SelectCommand.BindByName = true;
                adapter.SelectCommand.InitialLONGFetchSize = -1;
                adapter.Fill(dt);
                adapter.SelectCommand.Dispose();
            }
            catch (Exception exc)
            {
                Console.WriteLine("ERROR:" + exc.ToString());
                throw exc;
            }
        }

        /// <summary>
        /// Same as DbioExecuteQuery except that CommandTimeout is left at the command's default and
        /// errors are not written to the console.
        /// </summary>
        public override void DbioExecuteQueryJoin(DataTable table, string sqlCommand, Dictionary<string, object> columnValues, Big2DBCommandObject commandObject)
        {
            BrisaniaDataAdapter adapter = new BrisaniaDataAdapter();
            adapter.SelectCommand = new BrisaniaCommand(sqlCommand, (BrisaniaConnection)commandObject.Conn);
            adapter.SelectCommand.Transaction = (BrisaniaTransaction)commandObject.DbTransaction;
            adapter.SelectCommand.BindByName = true;
            adapter.SelectCommand.InitialLONGFetchSize = -1;

            AppendParameter(columnValues, adapter.SelectCommand, commandObject);

            adapter.Fill(table);
            adapter.SelectCommand.Dispose();
        }

        /// <summary>
        /// Fills the whole DataSet from one command, so a command returning several result sets can
        /// fill several tables.
        /// </summary>
        public override void DbioExecuteQueryDataSet(DataSet ds, string sqlCommand, Dictionary<string, object> columnValues, Big2DBCommandObject commandObject)
        {
            BrisaniaDataAdapter adapter = new BrisaniaDataAdapter();
            adapter.SelectCommand = new BrisaniaCommand(sqlCommand, (BrisaniaConnection)commandObject.Conn);
            adapter.SelectCommand.Transaction = (BrisaniaTransaction)commandObject.DbTransaction;
            adapter.SelectCommand.BindByName = true;
            adapter.SelectCommand.InitialLONGFetchSize = -1;

            AppendParameter(columnValues, adapter.SelectCommand, commandObject);

            adapter.SelectCommand.CommandTimeout = commandObject.CommandTimeOut;
            adapter.Fill(ds);
            adapter.SelectCommand.Dispose();
        }

        /// <summary>
        /// Returns the count that ExecuteNonQuery reports for the command.
        /// </summary>
        public override int DbioExecuteNonQuery(string sqlCommand, Dictionary<string, object> columnValues, Big2DBCommandObject commandObject) {
            BrisaniaCommand sql = new BrisaniaCommand(sqlCommand, (BrisaniaConnection)commandObject.Conn);
            sql.Transaction = (BrisaniaTransaction)commandObject.DbTransaction;
            sql.CommandTimeout = commandObject.CommandTimeOut;
            sql.BindByName = true;
            sql.InitialLONGFetchSize = -1;

            AppendParameter(columnValues, sql, commandObject);

            return sql.ExecuteNonQuery();
        }

        public override object DbioExecuteScalar(string sqlCommand, Dictionary<string, object> columnValues, Big2DBCommandObject commandObject) {
            BrisaniaCommand sql = new BrisaniaCommand(sqlCommand, (BrisaniaConnection)commandObject.Conn);
            sql.Transaction = (BrisaniaTransaction)commandObject.DbTransaction;
            sql.CommandTimeout = commandObject.CommandTimeOut;
            sql.BindByName = true;
            sql.InitialLONGFetchSize = -1;

            AppendParameter(columnValues, sql, commandObject);

            return sql.ExecuteScalar();
        }

        /// <summary>
        /// Owner is taken from the SQL texts before GetColInfoTypes runs, because GetColInfoTypes
        /// reads commandObject.Owner to choose between the owner-filtered and the current-user
        /// column catalog. The rest matches DbioUpdateTable.
        /// </summary>
        public override void DbioUpdateTableDirect(string insertCommand, string updateCommand, string deleteCommand, DataTable dt, Big2DBCommandObject commandObject)
        {
            commandObject.Owner = Big2DataUtility.GetTableOwnerFromSql(commandObject.TableId, insertCommand, updateCommand, deleteCommand);
            GetColInfoTypes(commandObject);

            BrisaniaDataAdapter adapter = new BrisaniaDataAdapter();
            adapter.InsertCommand = new BrisaniaCommand(insertCommand, (BrisaniaConnection)commandObject.Conn);

            adapter.InsertCommand.Transaction = (BrisaniaTransaction)commandObject.DbTransaction;
            adapter.InsertCommand.BindByName = true;
            adapter.InsertCommand.InitialLONGFetchSize = -1;

            adapter.UpdateCommand = new BrisaniaCommand(updateCommand, (BrisaniaConnection)commandObject.Conn);
            adapter.UpdateCommand.Transaction = (BrisaniaTransaction)commandObject.DbTransaction;
            adapter.UpdateCommand.BindByName = true;
            adapter.UpdateCommand.InitialLONGFetchSize = -1;

            adapter.DeleteCommand = new BrisaniaCommand(deleteCommand, (BrisaniaConnection)commandObject.Conn);

            adapter.DeleteCommand.Transaction = (BrisaniaTransaction)commandObject.DbTransaction;
            adapter.DeleteCommand.BindByName = true;
            adapter.DeleteCommand.InitialLONGFetchSize = -1;

            InsertAppendParameter(adapter.InsertCommand, commandObject);
            UpdateAppendParameter(adapter.UpdateCommand, commandObject);
            DeleteAppendParameter(adapter.DeleteCommand, commandObject);

            adapter.Update(dt);
        }

        /// <summary>
        /// Updates without column metadata: types come from the DataTable column types (DateTime to
        /// TimeStamp, byte[] to Blob, otherwise Varchar2 in these loops). Every '@' in the texts
        /// becomes ':', including any inside literals. Each placeholder must name a column of dt,
        /// since dt.Columns[para] is null for an unknown name and reading DataType then throws.
        /// </summary>
        public override void DbioUpdateTableDirectSimple(string insertCommand, string updateCommand, string deleteCommand,
            List<string> listNumberTypeColName, DataTable dt, Big2DBCommandObject commandObject)
        {
            // A null command text is left null; GetParameterItems then returns no names, so that
            // command gets no parameters.
            if (insertCommand != null)
            {
                insertCommand = insertCommand.Replace("@", ":");
            }

            if (updateCommand != null)
            {
                updateCommand = updateCommand.Replace("@", ":");
            }

            if (deleteCommand != null)
            {
                deleteCommand = deleteCommand.Replace("@", ":");
            }

            BrisaniaDataAdapter adapter = new BrisaniaDataAdapter();
            adapter.InsertCommand = new BrisaniaCommand(insertCommand, (BrisaniaConnection)commandObject.Conn);

            adapter.InsertCommand.Transaction = (BrisaniaTransaction)commandObject.DbTransaction;
            adapter.InsertCommand.BindByName = true;
            adapter.InsertCommand.InitialLONGFetchSize = -1;

            adapter.UpdateCommand = new BrisaniaCommand(updateCommand, (BrisaniaConnection)commandObject.Conn);

            adapter.UpdateCommand.Transaction = (BrisaniaTransaction)commandObject.DbTransaction;
            adapter.UpdateCommand.BindByName = true;
            adapter.UpdateCommand.InitialLONGFetchSize = -1;

            adapter.DeleteCommand = new BrisaniaCommand(deleteCommand, (BrisaniaConnection)commandObject.Conn);

            adapter.DeleteCommand.Transaction = (BrisaniaTransaction)commandObject.DbTransaction;
            adapter.DeleteCommand.BindByName = true;
            adapter.DeleteCommand.InitialLONGFetchSize = -1;

            Dictionary<string, bool> dicNumColNames = new Dictionary<string, bool>();

            // listNumberTypeColName is enumerated, so it must not be null; names are upper-cased
            // and duplicates ignored.
            foreach (string colName in listNumberTypeColName)
            {
                if (!dicNumColNames.ContainsKey(colName.ToUpper()))
                {
                    dicNumColNames.Add(colName.ToUpper(), true);
                }
            }

            Dictionary<string, bool> integerColNames = new Dictionary<string, bool>();

            foreach (string para in GetParameterItems(insertCommand))
            {
                if (dt.Columns[para].DataType == typeof(DateTime))
                {
                    adapter.InsertCommand.Parameters.Add(MakeDbParameter(ParameterPrefix + para, para, new Big2DBColInfoType(BrisaniaDbType.TimeStamp, 0, (byte)0, (byte)0), null, DataRowVersion.Current));
                }
                else if (dt.Columns[para].DataType == typeof(byte[]))
                {
                    adapter.InsertCommand.Parameters.Add(MakeDbParameter(ParameterPrefix + para, para, new Big2DBColInfoType(BrisaniaDbType.Blob, 0, (byte)0, (byte)0), null, DataRowVersion.Current));
                }
                else if (integerColNames.ContainsKey(para))
                {
                    adapter.InsertCommand.Parameters.Add(MakeDbParameter(ParameterPrefix + para, para, new Big2DBColInfoType(BrisaniaDbType.Decimal, 0, (byte)0, (byte)0), null, DataRowVersion.Current));
                }
                else
                {
                    adapter.InsertCommand.Parameters.Add(MakeDbParameter(ParameterPrefix + para, para, new Big2DBColInfoType(BrisaniaDbType.Varchar2, 0, (byte)0, (byte)0), null, DataRowVersion.Current));
                }
            }

            foreach (string para in GetParameterItems(updateCommand))
            {
                if (dt.Columns[para].DataType == typeof(DateTime))
                {
                    adapter.UpdateCommand.Parameters.Add(MakeDbParameter(ParameterPrefix + para, para, new Big2DBColInfoType(BrisaniaDbType.TimeStamp, 0, (byte)0, (byte)0), null, DataRowVersion.Current));
                }
                else if (dt.Columns[para].DataType == typeof(byte[]))
                {
                    adapter.UpdateCommand.Parameters.Add(MakeDbParameter(ParameterPrefix + para, para, new Big2DBColInfoType(BrisaniaDbType.Blob, 0, (byte)0, (byte)0), null, DataRowVersion.Current));
                }
                else if (integerColNames.ContainsKey(para))
                {
                    adapter.UpdateCommand.Parameters.Add(MakeDbParameter(ParameterPrefix + para, para, new Big2DBColInfoType(BrisaniaDbType.Decimal, 0, (byte)0, (byte)0), null, DataRowVersion.Current));
                }
                else
                {
                    adapter.UpdateCommand.Parameters.Add(MakeDbParameter(ParameterPrefix + para, para, new Big2DBColInfoType(BrisaniaDbType.Varchar2, 0, (byte)0, (byte)0), null, DataRowVersion.Current));
                }
            }

            // Delete parameters read Original values because a deleted row no longer has a Current
            // version.
            foreach (string para in GetParameterItems(deleteCommand))
            {
                if (dt.Columns[para].DataType == typeof(DateTime))
                {
                    adapter.DeleteCommand.Parameters.Add(MakeDbParameter(ParameterPrefix + para, para, new Big2DBColInfoType(BrisaniaDbType.TimeStamp, 0, (byte)0, (byte)0), null, DataRowVersion.Original));
                }
                else if (dt.Columns[para].DataType == typeof(byte[]))
                {
                    adapter.DeleteCommand.Parameters.Add(MakeDbParameter(ParameterPrefix + para, para, new Big2DBColInfoType(BrisaniaDbType.Blob, 0, (byte)0, (byte)0), null, DataRowVersion.Original));
                }
                else if (integerColNames.ContainsKey(para))
                {
                    adapter.DeleteCommand.Parameters.Add(MakeDbParameter(ParameterPrefix + para, para, new Big2DBColInfoType(BrisaniaDbType.Decimal, 0, (byte)0, (byte)0), null, DataRowVersion.Original));
                }
                else
                {
                    adapter.DeleteCommand.Parameters.Add(MakeDbParameter(ParameterPrefix + para, para, new Big2DBColInfoType(BrisaniaDbType.Varchar2, 0, (byte)0, (byte)0), null, DataRowVersion.Original));
                }
            }

            adapter.Update(dt);
        }

        /// <summary>
        /// With a tableArgument, '@' becomes ':', parameters are declared from its columns, and the
        /// query runs once per argument row, appending every result to dt; zero argument rows means
        /// no Fill at all. Without one, the text runs unchanged and unparameterized.
        /// </summary>
        public override void DbioExecuteDirectQuery(DataTable dt, string sqlCommand, DataTable tableArgument, Big2DBCommandObject commandObject)
        {
            if (tableArgument != null)
            {
                sqlCommand = sqlCommand.Replace("@", ":");
            }

            BrisaniaDataAdapter adapter = new BrisaniaDataAdapter();
            adapter.SelectCommand = new BrisaniaCommand(sqlCommand, (BrisaniaConnection)commandObject.Conn);
            adapter.SelectCommand.Transaction = (BrisaniaTransaction)commandObject.DbTransaction;
            adapter.SelectCommand.CommandTimeout = commandObject.CommandTimeOut;
            adapter.SelectCommand.BindByName = true;
            adapter.SelectCommand.InitialLONGFetchSize = -1;

            if (tableArgument != null)
            {
                DirectAppendParameter(adapter.SelectCommand, sqlCommand, tableArgument);

                foreach (DataRow dr in tableArgument.Rows)
                {
                    foreach (DataColumn dc in tableArgument.Columns)
                    {
                        // DirectAppendParameter names parameters by the bare column name, so the
                        // lookup uses dc.ColumnName without the prefix; argument columns that do
                        // not appear in the text are skipped.
                        if (adapter.SelectCommand.Parameters.Contains(dc.ColumnName))
                            adapter.SelectCommand.Parameters[dc.ColumnName].Value = dr[dc.ColumnName];
                    }

                    adapter.Fill(dt);
                }
                adapter.SelectCommand.Dispose();
            }
            else
            {
                adapter.Fill(dt);
                adapter.SelectCommand.Dispose();
            }
        }

        /// <summary>
        /// Runs sqlCommand once for every row of dt by installing it as the adapter's
        /// InsertCommand. The '@' placeholders are rewritten to ':' and must match dt column names,
        /// typed as in DbioUpdateTableDirectSimple.
        /// </summary>
        public override void DbioExecuteDirectQuerySimple(DataTable dt, string sqlCommand, List<string> listNumberTypeColName, Big2DBCommandObject commandObject)
        {
            sqlCommand = sqlCommand.Replace("@", ":");

            BrisaniaDataAdapter adapter = new BrisaniaDataAdapter();
            adapter.InsertCommand = new BrisaniaCommand(sqlCommand, (BrisaniaConnection)commandObject.Conn);
            adapter.InsertCommand.Transaction = (BrisaniaTransaction)commandObject.DbTransaction;
            adapter.InsertCommand.CommandTimeout = commandObject.CommandTimeOut;
            adapter.InsertCommand.BindByName = true;
            adapter.InsertCommand.InitialLONGFetchSize = -1;

            Dictionary<string, bool> dicNumColNames = new Dictionary<string, bool>();

            foreach (string colName in listNumberTypeColName)
            {
                if (!dicNumColNames.ContainsKey(colName.ToUpper()))
                {
                    dicNumColNames.Add(colName.ToUpper(), true);
                }
            }

            Dictionary<string, bool> integerColNames = new Dictionary<string, bool>();

            foreach (string para in GetParameterItems(sqlCommand))
            {
                if (dt.Columns[para].DataType == typeof(DateTime))
                {
                    adapter.InsertCommand.Parameters.Add(MakeDbParameter(ParameterPrefix + para, para, new Big2DBColInfoType(BrisaniaDbType.TimeStamp, 0, (byte)0, (byte)0), null, DataRowVersion.Current));
                }
                else if (dt.Columns[para].DataType == typeof(byte[]))
                {
                    adapter.InsertCommand.Parameters.Add(MakeDbParameter(ParameterPrefix + para, para, new Big2DBColInfoType(BrisaniaDbType.Blob, 0, (byte)0, (byte)0), null, DataRowVersion.Current));
                }
                else if (integerColNames.ContainsKey(para))
                {
                    adapter.InsertCommand.Parameters.Add(MakeDbParameter(ParameterPrefix + para, para, new Big2DBColInfoType(BrisaniaDbType.Decimal, 0, (byte)0, (byte)0), null, DataRowVersion.Current));
                }
                else
                {
                    adapter.InsertCommand.Parameters.Add(MakeDbParameter(ParameterPrefix + para, para, new Big2DBColInfoType(BrisaniaDbType.Varchar2, 0, (byte)0, (byte)0), null, DataRowVersion.Current));
                }
            }

            // AcceptChanges first brings every row to Unchanged, which SetAdded requires, and
            // drops rows already marked deleted; marking all rows Added then makes Update send
            // each remaining row through InsertCommand.
            dt.AcceptChanges();

            foreach (DataRow dr in dt.Rows)
            {
                dr.SetAdded();
            }

            adapter.Update(dt);
        }

        /// <summary>
        /// Runs the text as given with no parameters; the open reader goes back to the caller.
        /// </summary>
        public override IDataReader DbioExecuteDirectReader(
            string sqlCommand,
            Big2DBCommandObject commandObject)
        {
            BrisaniaCommand sql =
                new BrisaniaCommand(sqlCommand, (BrisaniaConnection)commandObject.Conn);

            sql.Transaction = (BrisaniaTransaction)commandObject.DbTransaction;
            sql.CommandTimeout = commandObject.CommandTimeOut;
            sql.BindByName = true;
            sql.InitialLONGFetchSize = -1;

            return sql.ExecuteReader();
        }

        public override void DbioExecuteDirectQueryDataSet(DataSet ds, string sqlCommand, Big2DBCommandObject commandObject)
        {
            BrisaniaDataAdapter adapter = new BrisaniaDataAdapter();
            adapter.SelectCommand = new BrisaniaCommand(sqlCommand, (BrisaniaConnection)commandObject.Conn);
            adapter.SelectCommand.Transaction = (BrisaniaTransaction)commandObject.DbTransaction;
            adapter.SelectCommand.CommandTimeout = commandObject.CommandTimeOut;
            adapter.SelectCommand.BindByName = true;
            adapter.SelectCommand.InitialLONGFetchSize = -1;

            adapter.Fill(ds);
            adapter.SelectCommand.Dispose();
        }

        /// <summary>
        /// Declares at most one parameter per argument column. For each column it searches for
        /// prefix plus the name, reads the whole token up to a terminator, and accepts it only when
        /// the token equals the column name ignoring case; example: for column ID, ":ID2" gives
        /// token "ID2", so the search moves on.
        /// </summary>
        private void DirectAppendParameter(BrisaniaCommand sql, string sqlCommand, DataTable tableArgument)
        {
            foreach (DataColumn dc in tableArgument.Columns)
            {
                int pos = sqlCommand.IndexOf(ParameterPrefix + dc.ColumnName);

                while (pos >= 0)
                {
                    int pos2 = pos + 1;
                    for (; pos2 < sqlCommand.Length; pos2++)
                    {
                        if (Char.IsWhiteSpace(sqlCommand[pos2]) || sqlCommand[pos2] == ')' || sqlCommand[pos2] == '\'' || sqlCommand[pos2] == ']' || sqlCommand[pos2] == '}' || sqlCommand[pos2] == ',')
                        {
                            break;
                        }
                    }
                    
                    string p = sqlCommand.Substring(pos + 1, pos2 - pos - 1);

                    if (dc.ColumnName.ToUpper() == p.ToUpper())
                    {
                        BrisaniaDbType dbType;

                        // String maps to Varchar2, DateTime to TimeStamp, and any other .NET type,
                        // byte[] and bool included, to Decimal.
                        switch (dc.DataType.ToString())
                        {
                            case "System.String":
                                dbType = BrisaniaDbType.Varchar2;
                                break;
                            case "System.DateTime":
                                dbType = BrisaniaDbType.TimeStamp;
                                break;
                            default:
                                dbType = BrisaniaDbType.Decimal;
                                break;
                        }

                        // Size 0 and a source column equal to the name; the caller sets Value from
                        // the argument row afterwards.
                        BrisaniaParameter para = new BrisaniaParameter(dc.ColumnName, dbType, 0, dc.ColumnName);

                        para.SourceVersion = DataRowVersion.Default;
                        sql.Parameters.Add(para);
                        break;
                    }

                    // Continues after the rejected token, so a longer name sharing the prefix does
                    // not end the search.
                    pos = sqlCommand.IndexOf(ParameterPrefix + dc.ColumnName, pos2);
                }
            }
        }

        /// <summary>
        /// Parameters are bound only when tableArgument has exactly one row; with zero or several
        /// rows the command still runs, with no parameters bound. The return value is the count
        /// from ExecuteNonQuery.
        /// </summary>
        public override int DbioExecuteDirectNonQuery(string sqlCommand, DataTable tableArgument, Big2DBCommandObject commandObject)
        {
            if (tableArgument != null)
            {
                sqlCommand = sqlCommand.Replace("@", ":");
            }

            BrisaniaCommand sql =
                new BrisaniaCommand(sqlCommand, (BrisaniaConnection)commandObject.Conn);

            sql.Transaction = (BrisaniaTransaction)commandObject.DbTransaction;
            sql.CommandTimeout = commandObject.CommandTimeOut;
            sql.BindByName = true;
            sql.InitialLONGFetchSize = -1;

            if (tableArgument != null && tableArgument.Rows.Count == 1)
            {
                DirectAppendParameter(sql, sqlCommand, tableArgument);

                DataRow dr = tableArgument.Rows[0];

                foreach (DataColumn dc in tableArgument.Columns)
                {
                    if (sql.Parameters.Contains(dc.ColumnName))
                        sql.Parameters[dc.ColumnName].Value = dr[dc.ColumnName];
                }

                return sql.ExecuteNonQuery();
            }
            else
            {
                return sql.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Same binding rule as DbioExecuteDirectNonQuery: only a single-row tableArgument supplies
        /// parameter values.
        /// </summary>
        public override object DbioExecuteDirectScalar(string sqlCommand, DataTable tableArgument, Big2DBCommandObject commandObject)
        {
            if (tableArgument != null)
            {
                sqlCommand = sqlCommand.Replace("@", ":");
            }

            BrisaniaCommand sql =
                new BrisaniaCommand(sqlCommand, (BrisaniaConnection)commandObject.Conn);

            sql.Transaction = (BrisaniaTransaction)commandObject.DbTransaction;
            sql.CommandTimeout = commandObject.CommandTimeOut;
            sql.BindByName = true;
            sql.InitialLONGFetchSize = -1;

            if (tableArgument != null && tableArgument.Rows.Count == 1)
            {
                DirectAppendParameter(sql, sqlCommand, tableArgument);

                DataRow dr = tableArgument.Rows[0];

                foreach (DataColumn dc in tableArgument.Columns)
                {
                    if (sql.Parameters.Contains(dc.ColumnName))
                        sql.Parameters[dc.ColumnName].Value = dr[dc.ColumnName];
                }

                return sql.ExecuteScalar();
            }
            else
            {
                return sql.ExecuteScalar();
            }
        }

        /// <summary>
        /// Reads column types of commandObject.TableId from the catalog view for the current user,
        /// or for the given owner when commandObject.Owner is set; an empty TableId returns an
        /// empty map without a query. table_name and owner are compared exactly, so they must match
        /// the stored case. Length, precision and scale are always 0.
        /// </summary>
        public override Dictionary<string, Big2DBColInfoType> GetColInfoTypes(Big2DBCommandObject commandObject)
        {
            Dictionary<string, Big2DBColInfoType> list = new Dictionary<string, Big2DBColInfoType>();

            if (String.IsNullOrEmpty(commandObject.TableId))
            {
                return list;
            }

            BrisaniaDataAdapter adapter = new BrisaniaDataAdapter();
            DataTable dt = new DataTable(commandObject.TableId);

            if(String.IsNullOrEmpty(commandObject.Owner))
            {
                adapter.SelectCommand = new BrisaniaCommand("select * from user_tab_columns where table_name = :tableName", (BrisaniaConnection)commandObject.Conn);
                adapter.SelectCommand.Parameters.Add(new BrisaniaParameter("tableName", commandObject.TableId));
            }
            else
            {
                adapter.SelectCommand = new BrisaniaCommand(
                    "select * from dba_tab_columns where table_name = :tableName and owner = :ownerName",
                    (BrisaniaConnection)commandObject.Conn);
                adapter.SelectCommand.Parameters.Add(new BrisaniaParameter("tableName", commandObject.TableId));
                adapter.SelectCommand.Parameters.Add(new BrisaniaParameter("ownerName", commandObject.Owner));
            }

            adapter.SelectCommand.Transaction = (BrisaniaTransaction)commandObject.DbTransaction;
            adapter.SelectCommand.BindByName = true;
            adapter.SelectCommand.InitialLONGFetchSize = -1;
            adapter.Fill(dt);

            foreach (DataRow row in dt.Rows)
            {
                // Spaces are removed and any "(...)" suffix is cut, so "TIMESTAMP(6)" and
                // "TIMESTAMP(6) WITH TIME ZONE" both become "TIMESTAMP".
                string dataType = ((string)row["DATA_TYPE"]).Trim().Replace(" ", "");

                int pos = dataType.IndexOf("(");

                if (pos > 0)
                {
                    dataType = dataType.Substring(0, pos);
                }

                // Catalog names without a matching enum member are mapped first: number and float
                // to decimal, date to timestamp, rowid to varchar2; other names go to Enum.Parse
                // unchanged, which throws ArgumentException if BrisaniaDbType has no member of
                // that name, ignoring case.
                switch(dataType.ToLower())
                {
                    case "number":
                        dataType = "decimal";
                        break;
                    case "date":
                        dataType = "timestamp";
                        break;
                    case "float":
                        dataType = "decimal";
                        break;
                    case "rowid":
                        dataType = "varchar2";
                        break;
                }

                int length = 0;
                byte precision = 0;
                byte scale = 0;

                // Keys are COLUMN_NAME as stored; Dictionary.Add throws if the catalog returns the
                // same name twice.
                list.Add(
                    (string)row["COLUMN_NAME"],
                    new Big2DBColInfoType((BrisaniaDbType)Enum.Parse(typeof(BrisaniaDbType), dataType, true), length, precision, scale));
            }

            return list;
        }

        /// <summary>
        /// For Char, Clob, NChar, NVarchar2 and Varchar2, an empty string becomes DBNull.Value
        /// while null and any other value pass through; other types, and a dbType that is not a
        /// BrisaniaDbType, go to the base implementation.
        /// </summary>
        public override object ConvertEmptyToDBNull(object dbType, object value)
        {
            if (dbType is BrisaniaDbType)
            {
                BrisaniaDbType odbType = (BrisaniaDbType)dbType;

                if (odbType == BrisaniaDbType.Char
                    || odbType == BrisaniaDbType.Clob
                    || odbType == BrisaniaDbType.NChar
                    || odbType == BrisaniaDbType.NVarchar2
                    || odbType == BrisaniaDbType.Varchar2)
                {
                    if (value is string && value != null && ((string)value).Length == 0)
                    {
                        return DBNull.Value;
                    }
                    else
                    {
                        return value;
                    }
                }
            }

            return base.ConvertEmptyToDBNull(dbType, value);
        }

        /// <summary>
        /// Strips a leading prefix so ":A" and "A" name the same parameter. A null dbType yields an
        /// untyped parameter carrying only the value, as AppendParameter uses for unknown names;
        /// otherwise the parameter is typed with the given length, source column and row version,
        /// and a null value lets the adapter read the row.
        /// </summary>
        public override object MakeDbParameter(string paraName, string colName, Big2DBColInfoType dbType, object value, DataRowVersion rowVersion)
        {
            if (paraName.StartsWith(ParameterPrefix))
            {
                paraName = paraName.Substring(ParameterPrefix.Length);
            }


            if (dbType == null)
            {
                return new BrisaniaParameter(paraName, value);
            }
            else
            {
                BrisaniaParameter param = new BrisaniaParameter(paraName, (BrisaniaDbType)dbType.Type, dbType.Length, colName);
                param.SourceVersion = rowVersion;

                param.Value = value;

                return param;
            }
        }

        /// <summary>
        /// Maps a logical type name, ignoring case, to a Brisania type; unknown names fall back to
        /// Varchar2. Unparsable length text leaves 0, so ("nvarchar","40","") gives NVarchar2 with
        /// length 40, and ("int","x","") gives Decimal with length 0. Precision and scale are
        /// passed as 0.
        /// </summary>
        public override Big2DBColInfoType GetTypeByLogicalDataType(string strLogicalDataType, string strLen, string strPcsnLen)
        {
            BrisaniaDbType tibType;
            int iLen;
            int pLen;

            int.TryParse(strLen, out iLen);
            int.TryParse(strPcsnLen, out pLen);

            switch (strLogicalDataType.ToLower())
            {
                case "char":
                    tibType = BrisaniaDbType.Char;
                    break;
                case "varchar":
                    tibType = BrisaniaDbType.Varchar2;
                    break;
                case "nchar":
                    tibType = BrisaniaDbType.NChar;
                    break;
                case "nvarchar":
                    tibType = BrisaniaDbType.NVarchar2;
                    break;
                case "datetime":
                    tibType = BrisaniaDbType.TimeStamp;
                    break;
                case "decimal":
                case "double":
                case "number":
                case "int":
                    tibType = BrisaniaDbType.Decimal;
                    break;
                default:
                    tibType = BrisaniaDbType.Varchar2;
                    break;

            }

            return new Big2DBColInfoType(tibType, iLen, (byte)0, (byte)0);
        }
        /// <summary>
        /// Replaces every '@' with ':', including any '@' inside string literals.
        /// </summary>
        public override string ConvertCommToNative(string commSqlString)
        {
            return commSqlString.Replace("@", ":");
        }
        #endregion Implementation
    }
}
