using System;
using System.Data;
using System.Data.Common;
using AdoNetCore.AseClient;
using System.Collections.Generic;
using FenlaVan.Data;
namespace FenlaVan.Data.Provider.Sybase
{
    /// <summary>
    /// Registered under the name and DBMS code 'Sybase'; it declares no fields of its own, so every
    /// call works only from its arguments and what the base class provides.
    /// </summary>
    public class Big2DataProviderSybase : Big2DBDataProvider
    {
        public Big2DataProviderSybase()
            : base()
        {

        }

        /// <summary>
        /// This name and DbmsTypeCd return the same literal, so callers comparing either one see
        /// 'Sybase'.
        /// </summary>
        public override string DataProviderName
        {
            get { return "Sybase"; }
        }
        public override string DbmsTypeCd
        {
            get { return "Sybase"; }
        }
        /// <summary>
        /// Returns a new, unopened AseConnection that the caller opens and disposes; ExecuteReader,
        /// ExecuteNonQuery and ExecuteScalar below need it open, while DataAdapter Fill and Update
        /// open and close a closed connection themselves.
        /// </summary>
        public override IDbConnection DbioConnection(string connectionString)
        {
            return new AseConnection(connectionString);
        }

        /// <summary>
        /// Returns a fixed string without contacting the server; the command object is ignored.
        /// </summary>
        public override string Version(
                    Big2DBCommandObject commandObject)
        {
            return "999";
        }
        /// <summary>
        /// Like Version, this is a constant answer with no server call and no use of the command
        /// object.
        /// </summary>
        public override string CharSet(
                    Big2DBCommandObject commandObject)
        {
            return "...";
        }
        public override void DbioUpdateTable(
                            string insertCommand,
                            string updateCommand,
                            string deleteCommand,
                            DataTable dt,
                            Big2DBCommandObject commandObject)
        {
            // All three commands share the caller's connection and transaction, so the adapter's
            // writes commit or roll back with that transaction; the casts throw
            // InvalidCastException if the command object holds another provider's objects.
            AseDataAdapter da = new AseDataAdapter();
            da.InsertCommand = new AseCommand(
                                            insertCommand,
                                            (AseConnection) commandObject.Conn,
                                            (AseTransaction) commandObject.DbTransaction);
            da.UpdateCommand = new AseCommand(
                                            updateCommand,
                                            (AseConnection) commandObject.Conn,
                                            (AseTransaction) commandObject.DbTransaction);
            da.DeleteCommand = new AseCommand(
                                            deleteCommand,
                                            (AseConnection) commandObject.Conn,
                                            (AseTransaction) commandObject.DbTransaction);


            string colName, paramName;
            Big2DBColInfoType DbType;
            // Only the insert and update commands get column parameters in this loop; the delete
            // command receives parameters solely from the '@Original_' scan further down.
            foreach (DataColumn col in dt.Columns)
            {
                // A null result from the base GetType means no type is known for this column,
                // which sends it to the '__' placeholder search.
                DbType = this.GetType(col.ColumnName, commandObject);
                if (DbType != null)
                {
                    // Source column plus DataRowVersion.Current make the adapter copy each row's
                    // current value into this parameter at Update time, which is why the value
                    // argument is null.
                    da.InsertCommand.Parameters.Add(
                        this.MakeDbParameter("@" + col.ColumnName, col.ColumnName, DbType,
                                                    null, DataRowVersion.Current));
                    da.UpdateCommand.Parameters.Add(
                        this.MakeDbParameter("@" + col.ColumnName, col.ColumnName, DbType,
                                                    null, DataRowVersion.Current));

                }
                else
                {
                    // Only the insert text is searched; if no '@name__' placeholder appears there,
                    // the column gets no parameter in either command.
                    int index = insertCommand.IndexOf("@" + col.ColumnName + "__");
                    if (index >= 0)
                    {
                        // Split with a count of 2 cuts at the first ';' or whitespace, so
                        // tokens[0] is the placeholder itself. Example: for column NAME and insert
                        // text '... @NAME__V1 )', the substring starts at '@NAME__V1', tokens[0]
                        // is '@NAME__V1' and ConvertType receives 'NAME__V1'.
                        string[] tokens = insertCommand.Substring(index).
                                            Split(new[] { ';', ' ', '\t', '\n', '\r' },
                                                    2, StringSplitOptions.RemoveEmptyEntries);
                        // ConvertType supplies both the source column and the parameter name used
                        // below, so the bound names can differ from col.ColumnName.
                        DbType = this.ConvertType(tokens[0].Substring(1), commandObject, out colName, out paramName);
                        da.InsertCommand.Parameters.Add(
                            this.MakeDbParameter("@" + paramName, colName, DbType,
                                     null, DataRowVersion.Current));
                        da.UpdateCommand.Parameters.Add(
                            this.MakeDbParameter("@" + paramName, colName, DbType,
                                     null, DataRowVersion.Current));
                    }

                }
            }
            // Parameters named '@Original_<column>' carry the row's value as loaded, so a WHERE
            // clause can locate the row even after its key columns were edited.
            String tempStr = "@Original_";
            // The scan runs only when the marker occurs in the update text; otherwise the update
            // command keeps just the Current-value parameters.
            if (updateCommand.IndexOf(tempStr) > 0)
            {
                // Splits the whole text on ';' and whitespace so each placeholder becomes its own
                // token. Example: 'WHERE ID = @Original_ID' yields the token '@Original_ID'.
                String[] tokens = updateCommand.Split(
                                    new[] { ';', ' ', '\t', '\n', '\r' },
                                    StringSplitOptions.RemoveEmptyEntries);
                String orgColumn;
                foreach (string token in tokens)
                {
                    if (token.StartsWith(tempStr))
                    {
                        // Stripping the prefix turns '@Original_ID' into 'ID', which ConvertType
                        // maps to a type and source column; the parameter keeps the full token as
                        // its name.
                        orgColumn = token.Substring(tempStr.Length);
                        DbType = this.ConvertType(orgColumn, commandObject, out colName, out paramName);
                        // DataRowVersion.Original makes the adapter read the value the row had
                        // before it was edited.
                        da.UpdateCommand.Parameters.Add(
                            this.MakeDbParameter(token, colName, DbType,
                                                        null, DataRowVersion.Original));

                    }
                }
            }
            // The same scan over the delete text. Deleted rows keep only Original values, so these
            // are the delete command's only parameters.
            if (deleteCommand.IndexOf(tempStr) > 0)
            {
                String[] tokens = deleteCommand.Split(
                                    new[] { ';', ' ', '\t', '\n', '\r' },
                                    StringSplitOptions.RemoveEmptyEntries);
                String orgColumn;
                foreach (string token in tokens)
                {
                    if (token.StartsWith(tempStr))
                    {
                        orgColumn = token.Substring(tempStr.Length);
                        DbType = this.ConvertType(orgColumn, commandObject, out colName, out paramName);
                        da.DeleteCommand.Parameters.Add(
                            this.MakeDbParameter(token, colName, DbType,
                                                        null, DataRowVersion.Original));
                    }
                }
            }
            // Update walks dt's rows and runs the insert, update or delete command according to
            // each RowState; by ADO.NET default, successful rows then have their changes accepted.
            da.Update(dt);
        }
        /// <summary>
        /// Adds one input parameter per dictionary entry, typed and named by ConvertType, with the
        /// entry's value after ConvertEmptyToDBNull. A null dictionary leaves the command without
        /// parameters and also skips MakeEmptyParameter.
        /// </summary>
        private void AppendParameter(
                    Dictionary<string, Object> columnValues,
                    AseCommand Ase, Big2DBCommandObject commandObject)
        {
            if (columnValues != null)
            {
                foreach (KeyValuePair<string, Object> keyWithValue in columnValues)
                {
                    // Any failure in this block (an unknown key, a failed conversion, a null type
                    // from ConvertType) is rethrown as a plain Exception naming the key and value;
                    // the caught exception is not attached as an inner exception.
                    try
                    {
                        string colName, paramName;
                        Big2DBColInfoType DbType;
                        Object value;
                        DbType = this.ConvertType(keyWithValue.Key, commandObject, out colName, out paramName);
                        // The type is cast to AseDbType before being boxed, so the
                        // ConvertEmptyToDBNull override recognises it and passes Char and VarChar
                        // values through unchanged.
                        value = this.ConvertEmptyToDBNull((AseDbType) DbType.Type, keyWithValue.Value);
                        // DataRowVersion.Default with an explicit value means the parameter does
                        // not draw from any DataRow.
                        Ase.Parameters.Add(
                            this.MakeDbParameter("@" + paramName, colName, DbType,
                                        value, DataRowVersion.Default));
                    }
                    catch
                    {
                        throw new Exception("Column Error[" + keyWithValue.Key + "," + keyWithValue.Value + "]");
                    }
                }
                // Runs after every entry has been added and receives the full dictionary, so the
                // base MakeEmptyParameter sees the complete parameter list.
                this.MakeEmptyParameter(Ase, columnValues);
            }
        }

        /// <summary>
        /// Runs a keyed query and returns a live reader; the connection must already be open, and
        /// the reader holds it until the caller disposes it.
        /// </summary>
        public override IDataReader DbioExecuteReader(
                    string AseCommand,
                    Dictionary<string, Object> columnValues,
                    Big2DBCommandObject commandObject)
        {
            AdoNetCore.AseClient.AseCommand cmd = new AdoNetCore.AseClient.AseCommand(
                                AseCommand,
                                (AseConnection) commandObject.Conn,
                                (AseTransaction) commandObject.DbTransaction);
            cmd.CommandTimeout = commandObject.CommandTimeOut;
            this.AppendParameter(columnValues, cmd, commandObject);
            return cmd.ExecuteReader();
        }
        /// <summary>
        /// Builds the SELECT with the base MakeSqlStringForUpdate for commandObject.TableId and the
        /// dictionary, then appends AseCommand with no separator added here. It runs the result
        /// through DbioExecuteQuery with the same dictionary, so the keys both shape the generated
        /// text and supply parameter values.
        /// </summary>
        public override void DbioExecuteQueryForUpdate(
                    DataTable dt,
                    string AseCommand,
                    Dictionary<string, Object> columnValues,
                    Big2DBCommandObject commandObject)
        {
            string SelectQuery = this.MakeSqlStringForUpdate(commandObject.TableId, columnValues) + AseCommand;

            this.DbioExecuteQuery(dt, SelectQuery, columnValues, commandObject);
        }
        /// <summary>
        /// Fills dt from a keyed query. Fill opens a closed connection and closes it again, and it
        /// adds rows to whatever dt already holds, merging by primary key when dt has one.
        /// </summary>
        public override void DbioExecuteQuery(
                    DataTable dt,
                    string AseCommand,
                    Dictionary<string, Object> columnValues,
                    Big2DBCommandObject commandObject)
        {
            AseDataAdapter da = new AseDataAdapter();
            da.SelectCommand = new AdoNetCore.AseClient.AseCommand(
                                    AseCommand,
                                    (AseConnection) commandObject.Conn,
                                    (AseTransaction) commandObject.DbTransaction);
            this.AppendParameter(columnValues, da.SelectCommand, commandObject);
            da.SelectCommand.CommandTimeout = commandObject.CommandTimeOut;
            da.Fill(dt);
        }

        /// <summary>
        /// Same steps as DbioExecuteQuery, so results are added to the given table in the same way.
        /// </summary>
        public override void DbioExecuteQueryJoin(
                    DataTable table,
                    string AseCommand,
                    Dictionary<string, Object> columnValues,
                    Big2DBCommandObject commandObject)
        {
            AseDataAdapter da = new AseDataAdapter();
            da.SelectCommand = new AdoNetCore.AseClient.AseCommand(
                                    AseCommand,
                                    (AseConnection) commandObject.Conn,
                                    (AseTransaction) commandObject.DbTransaction);
            da.SelectCommand.CommandTimeout = commandObject.CommandTimeOut;
            this.AppendParameter(columnValues, da.SelectCommand, commandObject);
            da.Fill(table);
        }

        /// <summary>
        /// Fills a DataSet, so a batch returning several result sets produces one table per set,
        /// named Table, Table1 and so on by the adapter's default mapping.
        /// </summary>
        public override void DbioExecuteQueryDataSet(
                    DataSet ds,
                    string AseCommand,
                    Dictionary<string, Object> columnValues,
                    Big2DBCommandObject commandObject)
        {
            AseDataAdapter da = new AseDataAdapter();
            da.SelectCommand = new AdoNetCore.AseClient.AseCommand(
                                    AseCommand,
                                    (AseConnection) commandObject.Conn,
                                    (AseTransaction) commandObject.DbTransaction);
            this.AppendParameter(columnValues, da.SelectCommand, commandObject);
            da.SelectCommand.CommandTimeout = commandObject.CommandTimeOut;
            da.Fill(ds);
        }

        /// <summary>
        /// Returns the affected-row count reported by ExecuteNonQuery; the connection must be open.
        /// </summary>
        public override int DbioExecuteNonQuery(
                    string AseCommand,
                    Dictionary<string, Object> columnValues,
                    Big2DBCommandObject commandObject)
        {
            AdoNetCore.AseClient.AseCommand cmd = new AdoNetCore.AseClient.AseCommand(
                                AseCommand,
                                (AseConnection) commandObject.Conn,
                                (AseTransaction) commandObject.DbTransaction);
            cmd.CommandTimeout = commandObject.CommandTimeOut;
            this.AppendParameter(columnValues, cmd, commandObject);
            return cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Returns the first column of the first row, or null when the query returns no rows; the
        /// connection must be open.
        /// </summary>
        public override object DbioExecuteScalar(
                    string AseCommand,
                    Dictionary<string, Object> columnValues,
                    Big2DBCommandObject commandObject)
        {
            AdoNetCore.AseClient.AseCommand cmd = new AdoNetCore.AseClient.AseCommand(
                                AseCommand,
                                (AseConnection) commandObject.Conn,
                                (AseTransaction) commandObject.DbTransaction);
            cmd.CommandTimeout = commandObject.CommandTimeOut;
            this.AppendParameter(columnValues, cmd, commandObject);
            return cmd.ExecuteScalar();
        }

        /// <summary>
        /// Variant of DbioUpdateTable that reads every column type for commandObject.TableId with
        /// one GetColInfoTypes catalog query. It binds only DataTable columns found there by exact
        /// name; columns missing from the catalog stay unbound, and there is no '__' placeholder
        /// fallback.
        /// </summary>
        public override void DbioUpdateTableDirect(
                    String insertCommand,
                    String updateCommand,
                    String deleteCommand,
                    DataTable dt,
                    Big2DBCommandObject commandObject)
        {
            // The dictionary uses the default case-sensitive string comparer, so a DataTable
            // column 'id' does not match a catalog column 'ID'.
            Dictionary<string, Big2DBColInfoType> dicColumInfo =
                this.GetColInfoTypes(commandObject);
            AseDataAdapter da = new AseDataAdapter();
            da.InsertCommand = new AseCommand(
                                            insertCommand,
                                            (AseConnection) commandObject.Conn,
                                            (AseTransaction) commandObject.DbTransaction);
            da.UpdateCommand = new AseCommand(
                                            updateCommand,
                                            (AseConnection) commandObject.Conn,
                                            (AseTransaction) commandObject.DbTransaction);
            da.DeleteCommand = new AseCommand(
                                            deleteCommand,
                                            (AseConnection) commandObject.Conn,
                                            (AseTransaction) commandObject.DbTransaction);

            Big2DBColInfoType DbType;
            foreach (DataColumn col in dt.Columns)
            {
                if (dicColumInfo.ContainsKey(col.ColumnName))
                {
                    // Catalog entries carry zero length, precision and scale, so the parameters
                    // are created with those sizes.
                    DbType = dicColumInfo[col.ColumnName];
                    da.InsertCommand.Parameters.Add(
                        this.MakeDbParameter("@" + col.ColumnName, col.ColumnName, DbType,
                                                    null, System.Data.DataRowVersion.Current));
                    da.UpdateCommand.Parameters.Add(
                        this.MakeDbParameter("@" + col.ColumnName, col.ColumnName, DbType,
                                                    null, System.Data.DataRowVersion.Current));
                }
            }
            // '@Original_' tokens are handled as in DbioUpdateTable, but the stripped name must be
            // a catalog column and is itself the source column, with no ConvertType call.
            String tempStr = "@Original_";
            if (updateCommand.IndexOf(tempStr) > 0)
            {
                String[] tokens = updateCommand.Split(
                                    new[] { ';', ' ', '\t', '\n', '\r' },
                                    StringSplitOptions.RemoveEmptyEntries);
                String orgColumn;
                foreach (string token in tokens)
                {
                    if (token.StartsWith(tempStr))
                    {
                        orgColumn = token.Substring(tempStr.Length);
                        // A token whose stripped name is not in the catalog is skipped without
                        // error.
                        if (dicColumInfo.ContainsKey(orgColumn))
                        {
                            DbType = dicColumInfo[orgColumn];
                            da.UpdateCommand.Parameters.Add(
                                this.MakeDbParameter(token, orgColumn, DbType,
                                                            null, System.Data.DataRowVersion.Original));
                        }

                    }
                }
            }
            // Delete parameters come only from this scan, and each reads the row's Original value.
            if (deleteCommand.IndexOf(tempStr) > 0)
            {
                String[] tokens = deleteCommand.Split(
                                    new[] { ';', ' ', '\t', '\n', '\r' },
                                    StringSplitOptions.RemoveEmptyEntries);
                String orgColumn;
                foreach (string token in tokens)
                {
                    if (token.StartsWith(tempStr))
                    {
                        orgColumn = token.Substring(tempStr.Length);
                        if (dicColumInfo.ContainsKey(orgColumn))
                        {
                            DbType = dicColumInfo[orgColumn];
                            da.DeleteCommand.Parameters.Add(
                                this.MakeDbParameter(token, orgColumn, DbType,
                                                            null, System.Data.DataRowVersion.Original));
                        }
                    }
                }
            }
            // A single adapter pass runs insert, update or delete for each changed row.
            da.Update(dt);
        }
        /// <summary>
        /// Updates dt without any catalog or base type lookup. Parameter names come from the base
        /// GetParameterNameAndIsNumberType applied to each SQL text, and types come from dt's
        /// column DataType or from the Boolean returned with each name.
        /// </summary>
        public override void DbioUpdateTableDirectSimple(
                    String insertCommand,
                    String updateCommand,
                    String deleteCommand,
                    List<String> listNumberTypeColName,
                    DataTable dt,
                    Big2DBCommandObject commandObject)
        {
            AseDataAdapter da = new AseDataAdapter();
            da.InsertCommand = new AseCommand(
                                            insertCommand,
                                            (AseConnection) commandObject.Conn,
                                            (AseTransaction) commandObject.DbTransaction);
            da.UpdateCommand = new AseCommand(
                                            updateCommand,
                                            (AseConnection) commandObject.Conn,
                                            (AseTransaction) commandObject.DbTransaction);
            da.DeleteCommand = new AseCommand(
                                            deleteCommand,
                                            (AseConnection) commandObject.Conn,
                                            (AseTransaction) commandObject.DbTransaction);
            // Every returned name must be a column of dt: the DataColumnCollection indexer returns
            // null for an unknown name, and reading DataType then throws NullReferenceException.
            foreach (KeyValuePair<String, Boolean> keyWithValue in
                            this.GetParameterNameAndIsNumberType(insertCommand, listNumberTypeColName))
            {
                // Type choice: DateTime columns get DateTime, byte[] columns get VarBinary, and
                // all others get Decimal when the paired Boolean is true, else VarChar. Example: a
                // string column paired with true is sent as Decimal.
                if (dt.Columns[keyWithValue.Key].DataType == typeof(DateTime))
                {
                    // Size, precision and scale are 0. The parameter name is ParameterPrefix plus
                    // the column name, while the source column is the bare name.
                    da.InsertCommand.Parameters.Add(new
                           AseParameter(this.ParameterPrefix +
                                        keyWithValue.Key,
                                        AseDbType.DateTime,
                                        0,
                                        System.Data.ParameterDirection.Input,
                                        false,
                                        0, 0,
                                        keyWithValue.Key,
                                        System.Data.DataRowVersion.Current,
                                        null));
                }
                else if (dt.Columns[keyWithValue.Key].DataType == typeof(Byte[]))
                {
                    da.InsertCommand.Parameters.Add(new
                           AseParameter(this.ParameterPrefix +
                                        keyWithValue.Key,
                                        AseDbType.VarBinary,
                                        0,
                                        System.Data.ParameterDirection.Input,
                                        false,
                                        0, 0,
                                        keyWithValue.Key,
                                        System.Data.DataRowVersion.Current,
                                        null));
                }

                else
                {
                    da.InsertCommand.Parameters.Add(new
                           AseParameter(this.ParameterPrefix +
                                        keyWithValue.Key,
                                        keyWithValue.Value ?
                                                AseDbType.Decimal : AseDbType.VarChar,
                                        0,
                                        System.Data.ParameterDirection.Input,
                                        false,
                                        0, 0,
                                        keyWithValue.Key,
                                        System.Data.DataRowVersion.Current,
                                        null));

                }
            }
            // Update parameters also read Current values, so every placeholder in the update text,
            // including any in its WHERE clause, receives the edited value rather than the loaded
            // one.
            foreach (KeyValuePair<String, Boolean> keyWithValue in
                            this.GetParameterNameAndIsNumberType(updateCommand, listNumberTypeColName))
            {
                if (dt.Columns[keyWithValue.Key].DataType == typeof(DateTime))
                {
                    da.UpdateCommand.Parameters.Add(new
                           AseParameter(this.ParameterPrefix +
                                        keyWithValue.Key,
                                        AseDbType.DateTime,
                                        0,
                                        System.Data.ParameterDirection.Input,
                                        false,
                                        0, 0,
                                        keyWithValue.Key,
                                        System.Data.DataRowVersion.Current,
                                        null));
                }
                else if (dt.Columns[keyWithValue.Key].DataType == typeof(Byte[]))
                {
                    da.UpdateCommand.Parameters.Add(new
                           AseParameter(this.ParameterPrefix +
                                        keyWithValue.Key,
                                        AseDbType.VarBinary,
                                        0,
                                        System.Data.ParameterDirection.Input,
                                        false,
                                        0, 0,
                                        keyWithValue.Key,
                                        System.Data.DataRowVersion.Current,
                                        null));
                }

                else
                {
                    da.UpdateCommand.Parameters.Add(new
                           AseParameter(this.ParameterPrefix +
                                        keyWithValue.Key,
                                        keyWithValue.Value ?
                                                AseDbType.Decimal : AseDbType.VarChar,
                                        0,
                                        System.Data.ParameterDirection.Input,
                                        false,
                                        0, 0,
                                        keyWithValue.Key,
                                        System.Data.DataRowVersion.Current,
                                        null));

                }
            }
            // Delete parameters read DataRowVersion.Original, the only version a deleted row still
            // has.
            foreach (KeyValuePair<String, Boolean> keyWithValue in
                            this.GetParameterNameAndIsNumberType(deleteCommand, listNumberTypeColName))
            {
                if (dt.Columns[keyWithValue.Key].DataType == typeof(DateTime))
                {
                    da.DeleteCommand.Parameters.Add(new
                           AseParameter(this.ParameterPrefix +
                                        keyWithValue.Key,
                                        AseDbType.DateTime,
                                        0,
                                        System.Data.ParameterDirection.Input,
                                        false,
                                        0, 0,
                                        keyWithValue.Key,
                                        System.Data.DataRowVersion.Original,
                                        null));
                }
                else if (dt.Columns[keyWithValue.Key].DataType == typeof(Byte[]))
                {
                    da.DeleteCommand.Parameters.Add(new
                           AseParameter(this.ParameterPrefix +
                                        keyWithValue.Key,
                                        AseDbType.VarBinary,
                                        0,
                                        System.Data.ParameterDirection.Input,
                                        false,
                                        0, 0,
                                        keyWithValue.Key,
                                        System.Data.DataRowVersion.Original,
                                        null));
                }

                else
                {
                    da.DeleteCommand.Parameters.Add(new
                           AseParameter(this.ParameterPrefix +
                                        keyWithValue.Key,
                                        keyWithValue.Value ?
                                                AseDbType.Decimal : AseDbType.VarChar,
                                        0,
                                        System.Data.ParameterDirection.Input,
                                        false,
                                        0, 0,
                                        keyWithValue.Key,
                                        System.Data.DataRowVersion.Original,
                                        null));

                }
            }
            da.Update(dt);

        }

        /// <summary>
        /// Runs a SELECT into dt either once without parameters or once per row of tableArgument,
        /// binding that row's values each time; the rows from all runs accumulate in dt.
        /// </summary>
        public override void DbioExecuteDirectQuery(
            DataTable dt,
            string sqlCommand,
            DataTable tableArgument,
            Big2DBCommandObject commandObject)
        {
            AseDataAdapter da = new AseDataAdapter();
            da.SelectCommand = new AseCommand(
                                    sqlCommand,
                                    (AseConnection) commandObject.Conn,
                                    (AseTransaction) commandObject.DbTransaction);

            da.SelectCommand.CommandTimeout = commandObject.CommandTimeOut;
            // With a non-null but empty tableArgument, the loop below never runs, so Fill is never
            // called and dt is left unchanged.
            if (tableArgument != null)
            {
                // Parameters are created once here, and only their Value is swapped per row, so
                // every Fill reuses the same command object.
                this.DirectAppendParameter(da.SelectCommand, sqlCommand, tableArgument);
                foreach (DataRow row in tableArgument.Rows)
                {
                    foreach (DataColumn col in tableArgument.Columns)
                    {
                        // Only columns that DirectAppendParameter turned into parameters are
                        // assigned; other columns of tableArgument are ignored.
                        if (da.SelectCommand.Parameters.Contains("@" + col.ColumnName))
                            da.SelectCommand.Parameters["@" + col.ColumnName].Value
                                                = row[col.ColumnName];
                    }
                    // Fill sits inside the loop, so the query runs once per argument row. Example:
                    // three argument rows run the SELECT three times and append all returned rows
                    // to dt.
                    da.Fill(dt);
                }
            }
            else
            {
                da.Fill(dt);
            }
        }
        /// <summary>
        /// Executes sqlCommand once for every row of dt. It marks all rows as added and lets the
        /// adapter's InsertCommand run the text, binding each row's current column values through
        /// parameters named by GetParameterNameAndIsNumberType.
        /// </summary>
        public override void DbioExecuteDirectQuerySimple(
            DataTable dt,
            string sqlCommand,
            List<string> listNumberTypeColName,
            Big2DBCommandObject commandObject)
        {
            AseDataAdapter da = new AseDataAdapter();
            da.InsertCommand = new AseCommand(
                                    sqlCommand,
                                    (AseConnection) commandObject.Conn,
                                    (AseTransaction) commandObject.DbTransaction);
            da.InsertCommand.CommandTimeout = commandObject.CommandTimeOut;
            // Types are chosen exactly as in DbioUpdateTableDirectSimple: DateTime, VarBinary, or
            // Decimal/VarChar by the paired Boolean.
            foreach (KeyValuePair<String, Boolean> keyWithValue in
                            this.GetParameterNameAndIsNumberType(sqlCommand, listNumberTypeColName))
            {
                if (dt.Columns[keyWithValue.Key].DataType == typeof(DateTime))
                {
                    da.InsertCommand.Parameters.Add(new
                           AseParameter(this.ParameterPrefix +
                                        keyWithValue.Key,
                                        AseDbType.DateTime,
                                        0,
                                        System.Data.ParameterDirection.Input,
                                        false,
                                        0, 0,
                                        keyWithValue.Key,
                                        System.Data.DataRowVersion.Current,
                                        null));

                }
                else if (dt.Columns[keyWithValue.Key].DataType == typeof(Byte[]))
                {
                    da.InsertCommand.Parameters.Add(new
                           AseParameter(this.ParameterPrefix +
                                        keyWithValue.Key,
                                        AseDbType.VarBinary,
                                        0,
                                        System.Data.ParameterDirection.Input,
                                        false,
                                        0, 0,
                                        keyWithValue.Key,
                                        System.Data.DataRowVersion.Current,
                                        null));
                }

                else
                {
                    da.InsertCommand.Parameters.Add(new
                           AseParameter(this.ParameterPrefix +
                                        keyWithValue.Key,
                                        keyWithValue.Value ?
                                                AseDbType.Decimal : AseDbType.VarChar,
                                        0,
                                        System.Data.ParameterDirection.Input,
                                        false,
                                        0, 0,
                                        keyWithValue.Key,
                                        System.Data.DataRowVersion.Current,
                                        null));

                }
            }
            // AcceptChanges first makes every row Unchanged, and removes rows marked Deleted,
            // because SetAdded throws for rows in any other state.
            dt.AcceptChanges();
            foreach (DataRow row in dt.Rows)
            {
                // Once marked Added, each row makes Update run the InsertCommand once; Update then
                // accepts those changes, leaving the rows Unchanged.
                row.SetAdded();
            }
            da.Update(dt);
        }

        /// <summary>
        /// Adds an input parameter '@&lt;column&gt;' for each tableArgument column whose
        /// '@'-prefixed name occurs anywhere in the command text. Values are left null for the
        /// caller to assign before executing.
        /// </summary>
        private void DirectAppendParameter(
            AseCommand Ase,
            string AseCommand,
            DataTable tableArgument)
        {
            foreach (DataColumn col in tableArgument.Columns)
            {
                int index = AseCommand.IndexOf("@" + col.ColumnName);
                if (index >= 0)
                {
                    string[] tokens = AseCommand.Substring(index).
                                        Split(new[] { ';', ' ', '\t', '\n', '\r' },
                                                2, StringSplitOptions.RemoveEmptyEntries);

                    AseDbType DbType;
                    // The type comes from the column's .NET type name: String maps to VarChar,
                    // DateTime to DateTime, and every other type, including Boolean or byte[], to
                    // Decimal.
                    switch (col.DataType.ToString())
                    {
                        case "System.String":
                            DbType = AseDbType.VarChar;
                            break;
                        case "System.DateTime":
                            DbType = AseDbType.DateTime;
                            break;
                        default:
                            DbType = AseDbType.Decimal;
                            break;
                    }
                    // Length, precision and scale are left at 0, and the column name doubles as
                    // the source column.
                    Ase.Parameters.Add(
                                 new AseParameter("@" + col.ColumnName,
                                 DbType,
                                 0,
                                 System.Data.ParameterDirection.Input,
                                 false,
                                 0, 0,
                                 col.ColumnName,
                                 System.Data.DataRowVersion.Default,
                                 null));
                }
            }

        }

        /// <summary>
        /// Executes a statement once. Parameters are bound only when tableArgument has exactly one
        /// row; with null, zero or several rows, the text runs with no parameters.
        /// </summary>
        public override int DbioExecuteDirectNonQuery(
            string AseCommand,
            DataTable tableArgument,
            Big2DBCommandObject commandObject)
        {
            AdoNetCore.AseClient.AseCommand cmd = new AdoNetCore.AseClient.AseCommand(
                                AseCommand,
                                (AseConnection) commandObject.Conn,
                                (AseTransaction) commandObject.DbTransaction);

            cmd.CommandTimeout = commandObject.CommandTimeOut;
            if (tableArgument != null && tableArgument.Rows.Count == 1)
            {
                this.DirectAppendParameter(cmd, AseCommand, tableArgument);
                DataRow row = tableArgument.Rows[0];
                foreach (DataColumn col in tableArgument.Columns)
                {
                    if (cmd.Parameters.Contains("@" + col.ColumnName))
                        cmd.Parameters["@" + col.ColumnName].Value
                                            = row[col.ColumnName];
                }
                // Returns the affected-row count; the connection must be open.
                return cmd.ExecuteNonQuery();
            }
            return cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Follows the same single-row rule as DbioExecuteDirectNonQuery and returns the first
        /// column of the first row, or null for an empty result.
        /// </summary>
        public override object DbioExecuteDirectScalar(
            string AseCommand,
            DataTable tableArgument,
            Big2DBCommandObject commandObject)
        {
            AdoNetCore.AseClient.AseCommand cmd = new AdoNetCore.AseClient.AseCommand(
                                AseCommand,
                                (AseConnection) commandObject.Conn,
                                (AseTransaction) commandObject.DbTransaction);

            cmd.CommandTimeout = commandObject.CommandTimeOut;
            if (tableArgument != null && tableArgument.Rows.Count == 1)
            {
                this.DirectAppendParameter(cmd, AseCommand, tableArgument);
                DataRow row = tableArgument.Rows[0];
                foreach (DataColumn col in tableArgument.Columns)
                {
                    if (cmd.Parameters.Contains("@" + col.ColumnName))
                        cmd.Parameters["@" + col.ColumnName].Value
                                            = row[col.ColumnName];
                }
                return cmd.ExecuteScalar();
            }
            return cmd.ExecuteScalar();
        }


        /// <summary>
        /// Executes the text with no parameters; the connection must be open, and the caller owns
        /// the returned reader.
        /// </summary>
        public override IDataReader DbioExecuteDirectReader(
                    string AseCommand,
                    Big2DBCommandObject commandObject)
        {
            AdoNetCore.AseClient.AseCommand cmd = new AdoNetCore.AseClient.AseCommand(
                                AseCommand,
                                (AseConnection) commandObject.Conn,
                                (AseTransaction) commandObject.DbTransaction);
            cmd.CommandTimeout = commandObject.CommandTimeOut;
            return cmd.ExecuteReader();
        }
        /// <summary>
        /// Fills the DataSet from unparameterised text, producing one table per result set.
        /// </summary>
        public override void DbioExecuteDirectQueryDataSet(
                    DataSet ds,
                    string AseCommand,
                    Big2DBCommandObject commandObject)
        {
            AseDataAdapter da = new AseDataAdapter();
            da.SelectCommand = new AdoNetCore.AseClient.AseCommand(
                                    AseCommand,
                                    (AseConnection) commandObject.Conn,
                                    (AseTransaction) commandObject.DbTransaction);

            da.SelectCommand.CommandTimeout = commandObject.CommandTimeOut;
            da.Fill(ds);
        }

        /// <summary>
        /// Reads the column list of the object named commandObject.TableId from sysobjects,
        /// syscolumns and systypes. It maps each column name to a Big2DBColInfoType whose type is
        /// parsed from the catalog type name.
        /// </summary>
        public override Dictionary<string, Big2DBColInfoType> GetColInfoTypes(
                        Big2DBCommandObject commandObject)
        {
            Dictionary<string, Big2DBColInfoType> dicColumInfo =
                new Dictionary<string, Big2DBColInfoType>();
            AseDataAdapter da = new AseDataAdapter();

            DataTable ColumnInfo = new DataTable(commandObject.TableId);
            // The query joins objects to columns by id and columns to types by usertype, filters
            // only by object name (the object-type condition is commented out and the owner is not
            // filtered), and orders by column id. This method reads only COLNAME and DATATYPE from
            // each returned row.
            da.SelectCommand =
                new AseCommand(@"
SELECT  
	a.name                		AS  	TABLENAME
    ,user_name(a.uid)   		AS  	OWNER

  	,b.name     			        AS   	COLNAME
  	,CASE 	WHEN 	b.prec IS NOT NULL 		
		        THEN 	b.prec
                    ELSE 	    b.length 
    END                        AS    	LEN
  	,c.name     			        AS    	DATATYPE
  	,b.scale    			        AS 	PCSNLEN
  	,b.colid      			        AS  	SORTINDEX

  	,case  	when convert(bit, (b.status & 8))  = 0 then 'N' 
          	        when convert(bit, (b.status & 8))  = 1 then 'Y' 
  				end             AS  	NULLABLEYN

FROM	 sysobjects a, syscolumns b, systypes c
WHERE 	 a.id=b.id
  and b.usertype = c.usertype
--  and a.type = 'U'
  and a.name =	@TableId   

ORDER BY  b.colid ",
                    (AseConnection) commandObject.Conn,
                    (AseTransaction) commandObject.DbTransaction);
            // A null TableId is sent as String.Empty rather than as a null parameter value.
            da.SelectCommand.Parameters.AddWithValue("@TableId", commandObject.TableId ?? String.Empty);
            da.Fill(ColumnInfo);
            foreach (DataRow row in ColumnInfo.Rows)
            {
                // Normalises the type name: trim, cut at '(' and at the first space, then rename
                // numeric to decimal. Example: 'numeric(18,2)' becomes 'numeric' and then
                // 'decimal'.
                String DataType = ((String) row["DATATYPE"]).Trim();
                int index = DataType.IndexOf("(");
                if (index > 0)
                {
                    DataType = DataType.Substring(0, index);
                }
                index = DataType.IndexOf(" ");
                if (index > 0)
                {
                    DataType = DataType.Substring(0, index);
                }
                if (DataType.ToLower() == "numeric")
                {
                    DataType = "decimal";
                }
                // Length, precision and scale stay 0 for every entry, so parameters built from
                // this dictionary carry no size information.
                int Length = 0;
                byte Precision = (byte) 0;
                byte Scale = (byte) 0;
                // Dictionary.Add throws ArgumentException if the query returns the same column
                // name twice.
                dicColumInfo.Add((String) row["COLNAME"], new Big2DBColInfoType(this.ParseCatalogType<AseDbType>(DataType),
                            Length, Precision, Scale));
            }
            return dicColumInfo;
        }
        /// <summary>
        /// For Char and VarChar, the value is returned unchanged, bypassing the base conversion.
        /// Every other type, and any dbType that is not an AseDbType, falls through to the base
        /// method.
        /// </summary>
        public override object ConvertEmptyToDBNull(object dbType, object value)
        {
            if (dbType is AseDbType)
            {
                AseDbType type = (AseDbType) dbType;
                if ((type == AseDbType.Char) || (type == AseDbType.VarChar))
                {
                    return value;
                }
            }
            return base.ConvertEmptyToDBNull(dbType, value);
        }

        /// <summary>
        /// Builds an input AseParameter from column info. The source column and rowVersion let a
        /// DataAdapter fill the value from each row at Update time, while direct callers pass the
        /// value instead.
        /// </summary>
        public override object MakeDbParameter(
                String paraName,
                String colName,
                Big2DBColInfoType dbType,
                Object value,
                DataRowVersion rowVersion)
        {
            // The cast requires dbType.Type to hold an AseDbType; the false argument is the
            // isNullable flag, and length, precision and scale come straight from dbType.
            return new AseParameter(paraName,
                                    (AseDbType) dbType.Type,
                                    dbType.Length,
                                    System.Data.ParameterDirection.Input,
                                    false,
                                    dbType.Precision,
                                    dbType.Scale,
                                    colName,
                                    rowVersion,
                                    value);

        }
        /// <summary>
        /// Maps a logical type name, case-insensitively, to an AseDbType plus a length. char,
        /// varchar, nchar, nvarchar and datetime map to their like-named types; decimal, double,
        /// number and int all map to Decimal; any other name maps to VarChar.
        /// </summary>
        public override Big2DBColInfoType GetTypeByLogicalDataType(String strLogicalDataType, String strLen, String strPcsnLen)
        {

            AseDbType Type;
            int Len, Pcsn;

            // TryParse leaves 0 when the text is null or not an integer, so an unparsable length
            // yields length 0.
            int.TryParse(strLen, out Len);
            int.TryParse(strPcsnLen, out Pcsn);
            // ToLower throws NullReferenceException when the type name is null.
            switch (strLogicalDataType.ToLower())
            {
                case "char":
                    Type = AseDbType.Char;
                    break;
                case "varchar":
                    Type = AseDbType.VarChar;
                    break;
                case "nchar":
                    Type = AseDbType.NChar;
                    break;
                case "nvarchar":
                    Type = AseDbType.NVarChar;
                    break;
                case "datetime":
                    Type = AseDbType.DateTime;
                    break;
                case "decimal":
                case "double":
                case "number":
                case "int":
                    Type = AseDbType.Decimal;
                    break;
                default:
                    Type = AseDbType.VarChar;
                    break;
            }

            // Precision and scale are always 0 here. Example: ('NUMBER', '12', '2') gives Decimal
            // with length 12, precision 0 and scale 0.
            return new Big2DBColInfoType(Type, Len, 0, 0);
        }
    }
}
