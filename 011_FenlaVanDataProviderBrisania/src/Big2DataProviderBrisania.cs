/*
 * Adapts the shared data-provider base to one DBMS reached through ODBC. It rewrites a generic
 * connection string into driver keywords, and runs queries, readers, scalars, non-queries and
 * DataTable updates through OdbcCommand and OdbcDataAdapter objects bound to the connection and
 * transaction carried in the command object. SQL arrives with ":name" placeholders, or with
 * "@name", which the direct and simple paths turn into ':' first. GetParameterItems lists the
 * names in order, parameters are built from that list, and GetOdbcCommandString then replaces each
 * placeholder with a positional '?', so the Nth parameter must match the Nth '?'. Column types
 * come from the catalog, from DataTable column types, or default to VarChar.
 */
namespace FenlaVan.Data.Provider.Brisania
{
	using FenlaVan.Data;
	using System;
	using System.Collections.Generic;
	using System.Data;
	using System.Text;
	using data = System.Data;
	using odbc = System.Data.Odbc;

	/// <summary>
	/// Uses ':' as its parameter prefix, which MakeDbParameter strips and GetOdbcCommandString
	/// searches for; the driver version used to connect is static and shared by every instance.
	/// </summary>
	public class Big2DataProviderBrisania : Big2DBDataProvider
	{
		public Big2DataProviderBrisania() : base()
		{

		}

		public override string DataProviderName
		{
			get
			{
				return "Brisania";
			}
		}
		public override string DbmsTypeCd
		{
			get
			{
				return "Brisania";
			}
		}

		/// <summary>
		/// GetParameterItems searches for a hard-coded ':' rather than reading this property, so
		/// the two must stay the same.
		/// </summary>
		public override string ParameterPrefix
		{
			get
			{
				return ":";
			}
		}

		/// <summary>
		/// Driver major version placed in the DRIVER= keyword; it starts at 6 and is lowered to 5
		/// for the rest of the process when the version 6 driver cannot be loaded.
		/// </summary>
		static string _DriverVerNo = "6";
		// 연결 객체를 만드는 것만으로는 드라이버를 찾지 않으므로 버전 6 은 처음 한 번 열어서 드라이버를 확인
		static bool _DriverVerChecked = false;
		private static string DriverVerNo
		{
			get
			{
				return _DriverVerNo;
			}
			set
			{
				_DriverVerNo = value;
			}
		}

		/// <summary>
		/// Builds an unopened OdbcConnection from a ';'-separated key=value string, translating
		/// common key aliases into driver keywords. Example: "User Id=u;Password=p;Data
		/// Source=h,1521,db" becomes "DRIVER={... 6 ODBC
		/// Driver};UID=u;PWD=p;SERVER=h;PORT=1521;DB=db;". If the first pass fails with the matched
		/// ODBC error code while the version is not 5, the version drops to 5 and the string is
		/// rebuilt on a second pass.
		/// </summary>
		public override IDbConnection DbioConnection(string connectionString)
		{
			// RemoveEmptyEntries drops the empty segments left by ";;" or by a trailing ';'.
			string[] arrConnStr
				= connectionString.Split(";", StringSplitOptions.RemoveEmptyEntries);
			// Holds the exception from a failed first pass, so it can be thrown if the loop ends
			// without returning a connection.
			odbc.OdbcException secondDriverFail = null;
			// At most two passes: one with the current version, then one with version 5.
			for (int i = 0 ; i < 2 ; i++)
			{
				try
				{
					StringBuilder sb = new StringBuilder();
					// The driver name is rebuilt on each pass, so the second pass picks up the
					// lowered version.
					sb.Append("DRIVER={Brisania " + DriverVerNo+ " ODBC Driver};");
					foreach (string s in arrConnStr)
					{
						string[] arrKeyVal
							= s.Split("=", StringSplitOptions.RemoveEmptyEntries);
						if (arrKeyVal.Length == 2)
						{
							// Keys are matched case-insensitively through ToUpper, and values are
							// copied unchanged.
							switch (arrKeyVal[0].ToUpper())
							{
								case "PASSWORD":
								case "PWD":
									sb.Append("PWD=" + arrKeyVal[1] + ";");
									break;
								case "UID":
								case "USER ID":
									sb.Append("UID=" + arrKeyVal[1] + ";");
									break;
								case "DATA SOURCE":
									// Data Source may pack server, port and database separated by
									// commas, and missing trailing parts are simply left out; the
									// third part is written as DB=, whereas the Database, Initial
									// Catalog and DB keys write DATABASE=.
									string[] dbinfo = arrKeyVal[1].Split(",");
									if(dbinfo.Length >= 1)
									{
										sb.Append("SERVER=" + dbinfo[0] + ";");
									}
									if (dbinfo.Length >= 2)
									{
										sb.Append("PORT=" + dbinfo[1] + ";");
									}
									if (dbinfo.Length >= 3)
									{
										sb.Append("DB=" + dbinfo[2] + ";");
									}
									break;
								case "SERVER":
									sb.Append("SERVER=" + arrKeyVal[1] + ";");
									break;
								case "DATABASE":
								case "INITIAL CATALOG":
								case "DB":
									sb.Append("DATABASE=" + arrKeyVal[1] + ";");
									break;
								case "PORT":
									sb.Append("PORT=" + arrKeyVal[1] + ";");
									break;
								default:
									// Unrecognised keys pass through with their original casing.
									sb.Append(arrKeyVal[0] + "=" + arrKeyVal[1] + ";");
									break;
							}
						}
					}
					// Creating the connection object does not load the driver, hence the trial
					// open that follows.
					odbc.OdbcConnection conn = new odbc.OdbcConnection(sb.ToString());
					// The trial open runs at most once per process after it succeeds, and never
					// runs for version 5.
					if (DriverVerNo != "5" && !_DriverVerChecked)
					{
						try
						{
							// On a driver-not-found state the exception is rethrown to the outer
							// catch, which starts the fallback. Any other ODBC error is swallowed
							// here and _DriverVerChecked stays false, so the caller's own Open
							// reports the error and the next call repeats the check.
							conn.Open();
							conn.Close();
							_DriverVerChecked = true;
						}
						catch (odbc.OdbcException oe)
						{
							// 드라이버가 없으면 (IM002, unixODBC 는 01000) 버전 5 로 : 그 밖의 오류는 호출한 쪽의 Open 에서
							if (oe.Errors[0].SQLState == "IM002" || oe.Errors[0].SQLState == "01000")
								throw;
						}
					}
					// Returned closed; the caller opens it.
					return conn;
				}
				catch (odbc.OdbcException oe)
				{
					// Falls back only when the version is not already 5 and the error code
					// matches. The downgrade lasts for the whole process because DriverVerNo is
					// static.
					if (DriverVerNo != "5" && oe.ErrorCode == -2146232009)
					{
						DriverVerNo = "5";
						secondDriverFail = oe;
						continue;
					}
					else
						throw oe;
				}
				catch (Exception e)
				{
					throw e;
				}
			}
			// Reached only if both passes end in continue; by the second pass the version is
			// already 5, so the fallback branch cannot fire again.
			throw secondDriverFail;
		}

		/// <summary>
		/// Returns a fixed string without querying the server.
		/// </summary>
		public override string Version(Big2DBCommandObject commandObject)
		{
			// 현재는 미구현
			return "1.0";
		}

		/// <summary>
		/// Returns a fixed string without querying the server.
		/// </summary>
		public override string CharSet(Big2DBCommandObject commandObject)
		{
			// 현재는 미구현
			return "...";
		}

		/// <summary>
		/// Saves DataTable changes through an adapter whose insert, update and delete commands
		/// share the caller's connection and transaction. Column types come from GetType(colName,
		/// commandObject), and Update(dt) picks the command for each row according to its row
		/// state.
		/// </summary>
		public override void DbioUpdateTable(string insertCommand, string updateCommand, string deleteCommand, data.DataTable dt, Big2DBCommandObject commandObject)
		{
			odbc.OdbcDataAdapter dbCmd = new odbc.OdbcDataAdapter();

			dbCmd.InsertCommand = new odbc.OdbcCommand(insertCommand, (odbc.OdbcConnection)commandObject.Conn);
			dbCmd.InsertCommand.Transaction = (odbc.OdbcTransaction)commandObject.DbTransaction;
			dbCmd.UpdateCommand = new odbc.OdbcCommand(updateCommand, (odbc.OdbcConnection)commandObject.Conn);
			dbCmd.UpdateCommand.Transaction = (odbc.OdbcTransaction)commandObject.DbTransaction;
			dbCmd.DeleteCommand = new odbc.OdbcCommand(deleteCommand, (odbc.OdbcConnection)commandObject.Conn);
			dbCmd.DeleteCommand.Transaction = (odbc.OdbcTransaction)commandObject.DbTransaction;

			InsertAppendParameter(dbCmd.InsertCommand, commandObject);
			UpdateAppendParameter(dbCmd.UpdateCommand, commandObject);
			DeleteAppendParameter(dbCmd.DeleteCommand, commandObject);
			// The rewrite must come after binding, because once the names become '?'
			// GetParameterItems can no longer read them.
			dbCmd.InsertCommand.CommandText = GetOdbcCommandString(dbCmd.InsertCommand.CommandText);
			dbCmd.UpdateCommand.CommandText = GetOdbcCommandString(dbCmd.UpdateCommand.CommandText);
			dbCmd.DeleteCommand.CommandText = GetOdbcCommandString(dbCmd.DeleteCommand.CommandText);
			dbCmd.Update(dt);
		}

		/// <summary>
		/// Lists placeholder names in the order they appear, keeping duplicates, and skips any ':'
		/// that IsInsideLiteral reports as quoted. A name runs from after ':' up to whitespace,
		/// ')', a quote, ']', '}', ',' or the end of the text. Example: "where a = :A and (b = :B)"
		/// yields A, B. A ':' directly followed by a stop character gives an empty name, which is
		/// dropped, and null text yields an empty list.
		/// </summary>
		private List<string> GetParameterItems(string cmd)
		{
			int idx = 0;
			List<string> items = new List<string>();
			if (cmd == null) return items;
			while ((idx = cmd.IndexOf(":", idx)) >= 0)
			{
				if (IsInsideLiteral(cmd, idx))
				{
					idx++;
					continue;
				}
				// Uses the same stop characters as GetOdbcCommandString, so both find the same
				// placeholders and the parameter order matches the order of the '?' marks.
				int e = idx + 1;
				for (; e < cmd.Length; e++)
				{
					if (Char.IsWhiteSpace(cmd[e]) || cmd[e] == ')'
						|| cmd[e] == '\'' || cmd[e] == ']' || cmd[e] == '}' || cmd[e] == ',')
						break;
				}
				string s = cmd.Substring(idx + 1, e - idx - 1);
				if (s.Length > 0)
					items.Add(s);
				idx = e;
				if (e >= cmd.Length)
					break;
			}
			return items;
		}
		/// <summary>
		/// Binds each placeholder to the DataTable column of the same name at its Current version,
		/// which holds the new values an insert needs.
		/// </summary>
		private void InsertAppendParameter(odbc.OdbcCommand sql, Big2DBCommandObject commandObject)
		{
			List<string> items = GetParameterItems(sql.CommandText);
			foreach (string item in items)
			{
				string colName = item;
				Big2DBColInfoType dbType = GetType(colName, commandObject);
				sql.Parameters.Add(MakeDbParameter(":" + item, colName, dbType, null, data.DataRowVersion.Current));
			}
		}
		/// <summary>
		/// Names prefixed "Original_" bind to the column without the prefix at its Original
		/// version, so ":Original_ID" reads ID as it was loaded; any other name binds the Current
		/// value.
		/// </summary>
		private void UpdateAppendParameter(odbc.OdbcCommand sql, Big2DBCommandObject commandObject)
		{
			List<string> items = GetParameterItems(sql.CommandText);
			foreach (string item in items)
			{
				if (item.StartsWith("Original_"))
				{
					string colName = item.Substring("Original_".Length);
					Big2DBColInfoType dbType = GetType(colName, commandObject);
					sql.Parameters.Add(MakeDbParameter(":"+item, colName, dbType, null, data.DataRowVersion.Original));
				}
				else
				{
					string colName = item;
					Big2DBColInfoType dbType = GetType(colName, commandObject);
					sql.Parameters.Add(MakeDbParameter(":" + item, colName,dbType, null, data.DataRowVersion.Current));
				}
			}
		}
		/// <summary>
		/// Follows the same Original_ and Current rule as UpdateAppendParameter.
		/// </summary>
		private void DeleteAppendParameter(odbc.OdbcCommand sql, Big2DBCommandObject commandObject)
		{
			List<string> items = GetParameterItems(sql.CommandText);
			foreach (string item in items)
			{
				if (item.StartsWith("Original_"))
				{
					string colName = item.Substring("Original_".Length);
					Big2DBColInfoType dbType = GetType(colName, commandObject);
					sql.Parameters.Add(MakeDbParameter(":" + item, colName, dbType, null, data.DataRowVersion.Original));
				}
				else
				{
					string colName = item;
					Big2DBColInfoType dbType = GetType(colName, commandObject);
					sql.Parameters.Add(MakeDbParameter(":" + item, colName, dbType, null, data.DataRowVersion.Current));
				}
			}
		}

		/// <summary>
		/// Binds values from a name-to-value dictionary for ad hoc commands. A name found in the
		/// dictionary gets its type and parameter name from ConvertType, and an empty string in a
		/// character type becomes DBNull. A failure is wrapped with the name and value. With a null
		/// dictionary no parameters are added at all.
		/// </summary>
		private void AppendParameter(Dictionary<string, object> columnValues, odbc.OdbcCommand sql, Big2DBCommandObject commandObject)
		{
			if (columnValues != null)
			{
				List<string> items = GetParameterItems(sql.CommandText);
				foreach (string item in items)
				{
					if (columnValues.ContainsKey(item))
					{
						string colName = null;
						try
						{
							string paraName = null;
							Big2DBColInfoType dbType = ConvertType(item, commandObject, out colName, out paraName);
							object value = ConvertEmptyToDBNull((odbc.OdbcType)dbType.Type, columnValues[item]);
							sql.Parameters.Add(MakeDbParameter(":"+paraName,colName,dbType, value, data.DataRowVersion.Default));
						}
						catch (Exception e)
						{
							// The value is printed through ?.ToString(), so a null value shows as
							// an empty string in the message.
							throw new Exception("Column Error[" + item + "," + columnValues[item]?.ToString() + "]", e);
						}
					}
					else
					{
						// A name missing from the dictionary still gets an untyped DBNull
						// parameter, which keeps the parameter count equal to the '?' count.
						sql.Parameters.Add(MakeDbParameter(":" + item, null, null,DBNull.Value, data.DataRowVersion.Default));
					}
				}
			}
		}

		/// <summary>
		/// The returned reader keeps the connection busy until the caller closes it.
		/// </summary>
		public override IDataReader DbioExecuteReader(string sqlCommand, Dictionary<string, object> columnValues, Big2DBCommandObject commandObject)
		{
			odbc.OdbcCommand sql = new odbc.OdbcCommand(sqlCommand, (odbc.OdbcConnection)commandObject.Conn);
			sql.Transaction = (odbc.OdbcTransaction)commandObject.DbTransaction;
			sql.CommandTimeout = commandObject.CommandTimeOut;
			AppendParameter(columnValues, sql, commandObject);
			sql.CommandText = GetOdbcCommandString(sql.CommandText);
			return sql.ExecuteReader();
		}

		public override void DbioExecuteQueryForUpdate(data.DataTable dt, string sqlCommand, Dictionary<string, object> columnValues, Big2DBCommandObject commandObject)
		{
			// Appends " FOR UPDATE" to the text, so the selected rows are locked within the
			// transaction in commandObject.
			DbioExecuteQuery(dt, sqlCommand + " FOR UPDATE", columnValues, commandObject);
		}

		/// <summary>
		/// Fills dt with the result; any error is written to the console and then thrown again.
		/// </summary>
		public override void DbioExecuteQuery(data.DataTable dt, string sqlCommand, Dictionary<string, object> columnValues, Big2DBCommandObject commandObject)
		{
			try
			{
				odbc.OdbcDataAdapter dbCmd = new odbc.OdbcDataAdapter();
				dbCmd.SelectCommand = new odbc.OdbcCommand(sqlCommand, (odbc.OdbcConnection)commandObject.Conn);
				dbCmd.SelectCommand.Transaction = (odbc.OdbcTransaction)commandObject.DbTransaction;
				AppendParameter(columnValues, dbCmd.SelectCommand, commandObject);
				dbCmd.SelectCommand.CommandText = GetOdbcCommandString(dbCmd.SelectCommand.CommandText);
				dbCmd.SelectCommand.CommandTimeout = commandObject.CommandTimeOut;
				dbCmd.Fill(dt);
				dbCmd.SelectCommand.Dispose();
			}
			catch (Exception e)
			{
				Console.WriteLine("ERROR:" + e.ToString());
				throw e;
			}
		}

		/// <summary>
		/// Works like DbioExecuteQuery but sets no CommandTimeout, so the OdbcCommand default
		/// applies, and does no console logging.
		/// </summary>
		public override void DbioExecuteQueryJoin(data.DataTable table, string sqlCommand, Dictionary<string, object> columnValues, Big2DBCommandObject commandObject)
		{
			odbc.OdbcDataAdapter dbCmd = new odbc.OdbcDataAdapter();
			dbCmd.SelectCommand = new odbc.OdbcCommand(sqlCommand, (odbc.OdbcConnection)commandObject.Conn);
			dbCmd.SelectCommand.Transaction = (odbc.OdbcTransaction)commandObject.DbTransaction;
			AppendParameter(columnValues, dbCmd.SelectCommand, commandObject);
			dbCmd.SelectCommand.CommandText = GetOdbcCommandString(dbCmd.SelectCommand.CommandText);
			dbCmd.Fill(table);
			dbCmd.SelectCommand.Dispose();
		}

		/// <summary>
		/// Fill(ds) adds one table to the DataSet for each result set returned.
		/// </summary>
		public override void DbioExecuteQueryDataSet(data.DataSet ds, string sqlCommand, Dictionary<string, object> columnValues, Big2DBCommandObject commandObject)
		{
			odbc.OdbcDataAdapter dbCmd = new odbc.OdbcDataAdapter();
			dbCmd.SelectCommand = new odbc.OdbcCommand(sqlCommand, (odbc.OdbcConnection)commandObject.Conn);
			dbCmd.SelectCommand.Transaction = (odbc.OdbcTransaction)commandObject.DbTransaction;
			AppendParameter(columnValues, dbCmd.SelectCommand, commandObject);
			dbCmd.SelectCommand.CommandText = GetOdbcCommandString(dbCmd.SelectCommand.CommandText);
			dbCmd.SelectCommand.CommandTimeout = commandObject.CommandTimeOut;
			dbCmd.Fill(ds);
			dbCmd.SelectCommand.Dispose();
		}

		public override int DbioExecuteNonQuery(string sqlCommand, Dictionary<string, object> columnValues, Big2DBCommandObject commandObject)
		{
			odbc.OdbcCommand sql = new odbc.OdbcCommand(sqlCommand, (odbc.OdbcConnection)commandObject.Conn);
			sql.Transaction = (odbc.OdbcTransaction)commandObject.DbTransaction;
			sql.CommandTimeout = commandObject.CommandTimeOut;
			AppendParameter(columnValues, sql, commandObject);
			sql.CommandText = GetOdbcCommandString(sql.CommandText);
			return sql.ExecuteNonQuery();
		}

		public override object DbioExecuteScalar(string sqlCommand, Dictionary<string, object> columnValues, Big2DBCommandObject commandObject)
		{
			odbc.OdbcCommand sql = new odbc.OdbcCommand(sqlCommand, (odbc.OdbcConnection)commandObject.Conn);
			sql.Transaction = (odbc.OdbcTransaction)commandObject.DbTransaction;
			sql.CommandTimeout = commandObject.CommandTimeOut;
			AppendParameter(columnValues, sql, commandObject);
			sql.CommandText = GetOdbcCommandString(sql.CommandText);
			return sql.ExecuteScalar();
		}

		/// <summary>
		/// Sets commandObject.Owner from the three SQL texts before calling GetColInfoTypes, which
		/// uses Owner to choose between dba_tab_columns and user_tab_columns.
		/// </summary>
		public override void DbioUpdateTableDirect(string insertCommand, string updateCommand, string deleteCommand, data.DataTable dt, Big2DBCommandObject commandObject)
		{
			commandObject.Owner = Big2DataUtility.GetTableOwnerFromSql(commandObject.TableId, insertCommand, updateCommand, deleteCommand);
			GetColInfoTypes(commandObject);
			odbc.OdbcDataAdapter dbCmd = new odbc.OdbcDataAdapter();
			dbCmd.InsertCommand = new odbc.OdbcCommand(insertCommand, (odbc.OdbcConnection)commandObject.Conn);
			dbCmd.InsertCommand.Transaction = (odbc.OdbcTransaction)commandObject.DbTransaction;
			dbCmd.UpdateCommand = new odbc.OdbcCommand(updateCommand, (odbc.OdbcConnection)commandObject.Conn);
			dbCmd.UpdateCommand.Transaction = (odbc.OdbcTransaction)commandObject.DbTransaction;
			dbCmd.DeleteCommand = new odbc.OdbcCommand(deleteCommand, (odbc.OdbcConnection)commandObject.Conn);
			dbCmd.DeleteCommand.Transaction = (odbc.OdbcTransaction)commandObject.DbTransaction;
			InsertAppendParameter(dbCmd.InsertCommand, commandObject);
			UpdateAppendParameter(dbCmd.UpdateCommand, commandObject);
			DeleteAppendParameter(dbCmd.DeleteCommand, commandObject);

			dbCmd.InsertCommand.CommandText = GetOdbcCommandString(dbCmd.InsertCommand.CommandText);
			dbCmd.UpdateCommand.CommandText = GetOdbcCommandString(dbCmd.UpdateCommand.CommandText);
			dbCmd.DeleteCommand.CommandText = GetOdbcCommandString(dbCmd.DeleteCommand.CommandText);

			dbCmd.Update(dt);
		}

		/// <summary>
		/// Binds by DataTable column types instead of the catalog: DateTime maps to DateTime,
		/// byte[] to Binary, a name found in doubleDic to Decimal, and anything else to VarChar.
		/// Every placeholder must name a column in dt; otherwise dt.Columns[s] is null and reading
		/// DataType throws.
		/// </summary>
		public override void DbioUpdateTableDirectSimple(string insertCommand, string updateCommand, string deleteCommand, List<string> listNumberTypeColName, data.DataTable dt, Big2DBCommandObject commandObject)
		{
			// '@' placeholders become ':' so GetParameterItems can find them; a null command text
			// is left null.
			if (insertCommand != null)
				insertCommand = insertCommand.Replace("@", ":");
			if (updateCommand != null)
				updateCommand = updateCommand.Replace("@", ":");
			if (deleteCommand != null)
				deleteCommand = deleteCommand.Replace("@", ":");

			odbc.OdbcDataAdapter dbCmd = new odbc.OdbcDataAdapter();
			dbCmd.InsertCommand = new odbc.OdbcCommand(insertCommand, (odbc.OdbcConnection)commandObject.Conn);
			dbCmd.InsertCommand.Transaction = (odbc.OdbcTransaction)commandObject.DbTransaction;
			dbCmd.UpdateCommand = new odbc.OdbcCommand(updateCommand, (odbc.OdbcConnection)commandObject.Conn);
			dbCmd.UpdateCommand.Transaction = (odbc.OdbcTransaction)commandObject.DbTransaction;
			dbCmd.DeleteCommand = new odbc.OdbcCommand(deleteCommand, (odbc.OdbcConnection)commandObject.Conn);
			dbCmd.DeleteCommand.Transaction = (odbc.OdbcTransaction)commandObject.DbTransaction;

			Dictionary<string, bool> numberDic = new Dictionary<string, bool>();
			foreach (string s in listNumberTypeColName)
			{
				if (!numberDic.ContainsKey(s.ToUpper()))
					numberDic.Add(s.ToUpper(), true);
			}
			Dictionary<string, bool> doubleDic = new Dictionary<string, bool>();
        foreach(string s in GetParameterItems(insertCommand))
			{
				if (dt.Columns[s].DataType == typeof(DateTime))
					dbCmd.InsertCommand.Parameters.Add(
						MakeDbParameter(":" + s, s, new Big2DBColInfoType(odbc.OdbcType.DateTime,0,0,0),
							null, data.DataRowVersion.Current));
				else if (dt.Columns[s].DataType == typeof(byte[]))
					dbCmd.InsertCommand.Parameters.Add(
						MakeDbParameter(":" + s, s, new Big2DBColInfoType(odbc.OdbcType.Binary, 0, 0, 0),
							null, data.DataRowVersion.Current));
				else if (doubleDic.ContainsKey(s))
					dbCmd.InsertCommand.Parameters.Add(
						MakeDbParameter(":" + s, s, new Big2DBColInfoType(odbc.OdbcType.Decimal, 0, 0, 0),
							null, data.DataRowVersion.Current));
				else
					dbCmd.InsertCommand.Parameters.Add(
						MakeDbParameter(":"+s, s, new Big2DBColInfoType(odbc.OdbcType.VarChar, 0, 0, 0),
							null, data.DataRowVersion.Current));
			}
			foreach(string s in GetParameterItems(updateCommand))
			{
				if (dt.Columns[s].DataType == typeof(DateTime))
					dbCmd.UpdateCommand.Parameters.Add(
						MakeDbParameter(":" + s, s, new Big2DBColInfoType(odbc.OdbcType.DateTime, 0, 0, 0),
							null, data.DataRowVersion.Current));
				else if (dt.Columns[s].DataType == typeof(byte[]))
					dbCmd.UpdateCommand.Parameters.Add(
						MakeDbParameter(":" + s, s, new Big2DBColInfoType(odbc.OdbcType.Binary, 0, 0, 0),
							null, data.DataRowVersion.Current));
				else if (doubleDic.ContainsKey(s))
					dbCmd.UpdateCommand.Parameters.Add(
						MakeDbParameter(":" + s, s, new Big2DBColInfoType(odbc.OdbcType.Decimal, 0, 0, 0),
							null, data.DataRowVersion.Current));
				else
					dbCmd.UpdateCommand.Parameters.Add(
						MakeDbParameter(":" + s, s, new Big2DBColInfoType(odbc.OdbcType.VarChar, 0, 0, 0),
							null, data.DataRowVersion.Current));
			}
			// Delete reads every value at its Original version, because a deleted row no longer
			// has current values.
			foreach(string s in GetParameterItems(deleteCommand))
			{
				if (dt.Columns[s].DataType == typeof(DateTime))
					dbCmd.DeleteCommand.Parameters.Add(
						MakeDbParameter(":" + s, s, new Big2DBColInfoType(odbc.OdbcType.DateTime, 0, 0, 0),
							null, data.DataRowVersion.Original));
				else if (dt.Columns[s].DataType == typeof(byte[]))
					dbCmd.DeleteCommand.Parameters.Add(
						MakeDbParameter(":" + s, s, new Big2DBColInfoType(odbc.OdbcType.Binary, 0, 0, 0),
							null, data.DataRowVersion.Original));
				else if (doubleDic.ContainsKey(s))
					dbCmd.DeleteCommand.Parameters.Add(
						MakeDbParameter(":" + s, s, new Big2DBColInfoType(odbc.OdbcType.Decimal, 0, 0, 0),
							null, data.DataRowVersion.Original));
				else
					dbCmd.DeleteCommand.Parameters.Add(
						MakeDbParameter(":" + s, s, new Big2DBColInfoType(odbc.OdbcType.VarChar, 0, 0, 0),
							null, data.DataRowVersion.Original));
			}

			dbCmd.InsertCommand.CommandText = GetOdbcCommandString(dbCmd.InsertCommand.CommandText);
			dbCmd.UpdateCommand.CommandText = GetOdbcCommandString(dbCmd.UpdateCommand.CommandText);
			dbCmd.DeleteCommand.CommandText = GetOdbcCommandString(dbCmd.DeleteCommand.CommandText);

			dbCmd.Update(dt);
		}

		/// <summary>
		/// With tableArgument, runs the select once per argument row and appends each result into
		/// dt; the parameters are created once and only their values change between rows. An empty
		/// tableArgument runs nothing. Without tableArgument the text runs with '@' left untouched.
		/// </summary>
		public override void DbioExecuteDirectQuery(data.DataTable dt, string sqlCommand, data.DataTable tableArgument, Big2DBCommandObject commandObject)
		{
			if (tableArgument != null)
				sqlCommand = sqlCommand.Replace("@", ":");
			odbc.OdbcDataAdapter dbCmd = new odbc.OdbcDataAdapter();
			dbCmd.SelectCommand = new odbc.OdbcCommand(sqlCommand, (odbc.OdbcConnection)commandObject.Conn);
			dbCmd.SelectCommand.Transaction = (odbc.OdbcTransaction)commandObject.DbTransaction;
			dbCmd.SelectCommand.CommandTimeout = commandObject.CommandTimeOut;
			if (tableArgument != null)
			{
				DirectAppendParameter(dbCmd.SelectCommand,sqlCommand, tableArgument);
				dbCmd.SelectCommand.CommandText = GetOdbcCommandString(dbCmd.SelectCommand.CommandText);
				foreach (DataRow tableArgumentRow in tableArgument.Rows)
				{
					foreach (odbc.OdbcParameter para in dbCmd.SelectCommand.Parameters)
					{
						// SourceColumn holds the argument column's name, so each parameter reads
						// its own value from the row.
						para.Value = tableArgumentRow[para.SourceColumn];
					}
					// Fill appends, so results from several argument rows accumulate in dt, and
					// rows sharing a primary key are merged when dt has one.
					dbCmd.Fill(dt);
				}
				dbCmd.SelectCommand.Dispose();
			}
			else
			{
				dbCmd.SelectCommand.CommandText = GetOdbcCommandString(dbCmd.SelectCommand.CommandText);
				dbCmd.Fill(dt);
				dbCmd.SelectCommand.Dispose();
			}
		}

		/// <summary>
		/// Despite being a query entry point, it inserts: every row in dt is marked Added and sent
		/// through sqlCommand as the insert command, with parameter types taken from dt's columns.
		/// </summary>
		public override void DbioExecuteDirectQuerySimple(data.DataTable dt, string sqlCommand, List<string> listNumberTypeColName, Big2DBCommandObject commandObject)
		{
			sqlCommand = sqlCommand.Replace("@", ":");
			odbc.OdbcDataAdapter dbCmd = new odbc.OdbcDataAdapter();
			dbCmd.InsertCommand = new odbc.OdbcCommand(sqlCommand, (odbc.OdbcConnection)commandObject.Conn);
			dbCmd.InsertCommand.Transaction = (odbc.OdbcTransaction)commandObject.DbTransaction;
			dbCmd.InsertCommand.CommandTimeout = commandObject.CommandTimeOut;
			Dictionary<string, bool> numberDic = new Dictionary<string, bool>();
			foreach (string s in listNumberTypeColName)
			{
				if (!numberDic.ContainsKey(s.ToUpper()))
					numberDic.Add(s.ToUpper(), true);
			}
			Dictionary<string, bool> doubleDic = new Dictionary<string, bool>();
			List<string> cmdParaItems = GetParameterItems(sqlCommand);
			// The text is rewritten before the parameters are added; this is safe only because the
			// names were captured in cmdParaItems first.
			dbCmd.InsertCommand.CommandText = GetOdbcCommandString(dbCmd.InsertCommand.CommandText);
			foreach (string s in cmdParaItems)
			{
				if (dt.Columns[s].DataType == typeof(DateTime))
					dbCmd.InsertCommand.Parameters.Add(
						MakeDbParameter(":" + s, s, new Big2DBColInfoType(odbc.OdbcType.DateTime, 0, 0, 0),
							null, data.DataRowVersion.Current));
				else if (dt.Columns[s].DataType == typeof(byte[]))
					dbCmd.InsertCommand.Parameters.Add(
						MakeDbParameter(":" + s, s, new Big2DBColInfoType(odbc.OdbcType.Binary, 0, 0, 0),
							null, data.DataRowVersion.Current));
				else if (doubleDic.ContainsKey(s))
					dbCmd.InsertCommand.Parameters.Add(
						MakeDbParameter(":" + s, s, new Big2DBColInfoType(odbc.OdbcType.Decimal, 0, 0, 0),
							null, data.DataRowVersion.Current));
				else
					dbCmd.InsertCommand.Parameters.Add(
						MakeDbParameter(":" + s, s, new Big2DBColInfoType(odbc.OdbcType.VarChar, 0, 0, 0),
							null, data.DataRowVersion.Current));
			}

			// AcceptChanges resets every row to Unchanged, which SetAdded requires, so each row
			// then runs the insert exactly once; rows already marked Deleted are removed by
			// AcceptChanges.
			dt.AcceptChanges();
			foreach (DataRow dr in dt.Rows)
				dr.SetAdded();
			dbCmd.Update(dt);
		}

		/// <summary>
		/// Runs without parameters, yet the '?' rewrite still runs, so any ':name' outside quotes
		/// becomes a '?' with nothing bound to it.
		/// </summary>
		public override IDataReader DbioExecuteDirectReader(string sqlCommand, Big2DBCommandObject commandObject)
		{
			odbc.OdbcCommand sql = new odbc.OdbcCommand(sqlCommand, (odbc.OdbcConnection)commandObject.Conn);
			sql.Transaction = (odbc.OdbcTransaction)commandObject.DbTransaction;
			sql.CommandTimeout = commandObject.CommandTimeOut;
			sql.CommandText = GetOdbcCommandString(sql.CommandText);
			return sql.ExecuteReader();
		}

		public override void DbioExecuteDirectQueryDataSet(data.DataSet ds, string sqlCommand, Big2DBCommandObject commandObject)
		{
			odbc.OdbcDataAdapter dbCmd = new odbc.OdbcDataAdapter();
			dbCmd.SelectCommand = new odbc.OdbcCommand(sqlCommand, (odbc.OdbcConnection)commandObject.Conn);
			dbCmd.SelectCommand.Transaction = (odbc.OdbcTransaction)commandObject.DbTransaction;
			dbCmd.SelectCommand.CommandTimeout = commandObject.CommandTimeOut;
			dbCmd.SelectCommand.CommandText = GetOdbcCommandString(dbCmd.SelectCommand.CommandText);
			dbCmd.Fill(ds);
			dbCmd.SelectCommand.Dispose();
		}

		/// <summary>
		/// Matches each placeholder to a tableArgument column case-insensitively and takes the
		/// first match; a name with no matching column adds no parameter. String maps to VarChar,
		/// DateTime to DateTime, and every other column type to Decimal. The column's own name
		/// becomes both the parameter name and its SourceColumn.
		/// </summary>
		private void DirectAppendParameter(odbc.OdbcCommand sql, string sqlCommand, DataTable tableArgument)
		{
			foreach (string s in GetParameterItems(sqlCommand))
			{
				for (int i = 0; i < tableArgument.Columns.Count; i++)
				{
					DataColumn column = tableArgument.Columns[i];
					if (column.ColumnName.ToUpper() == s.ToUpper())
					{
						odbc.OdbcType type = odbc.OdbcType.VarChar;
						switch (column.DataType.ToString())
						{
							case "System.String": type = odbc.OdbcType.VarChar; break;
							case "System.DateTime": type = odbc.OdbcType.DateTime; break;
							default: type = odbc.OdbcType.Decimal; break;
						}
						odbc.OdbcParameter para = new odbc.OdbcParameter(column.ColumnName, type, 0, column.ColumnName);
						para.SourceVersion = data.DataRowVersion.Default;
						sql.Parameters.Add(para);
						break;
					}
				}
			}
		}

		/// <summary>
		/// Binds arguments only when tableArgument has exactly one row; with zero or several rows
		/// the text is still converted from '@' to ':' and then to '?', but nothing is bound.
		/// </summary>
		public override int DbioExecuteDirectNonQuery(string sqlCommand, DataTable tableArgument, Big2DBCommandObject commandObject)
		{
			if (tableArgument != null)
				sqlCommand = sqlCommand.Replace("@", ":");
			odbc.OdbcCommand sql = new odbc.OdbcCommand(sqlCommand, (odbc.OdbcConnection)commandObject.Conn);
			sql.Transaction = (odbc.OdbcTransaction)commandObject.DbTransaction;
			sql.CommandTimeout = commandObject.CommandTimeOut;
			if (tableArgument != null && tableArgument.Rows.Count == 1)
			{
				//std data sql에서 composite key에 @가 있을 수 있으므로 아래 방법으로 처리
				DirectAppendParameter(sql, sqlCommand, tableArgument);
				// Parameters were read from sqlCommand before this rewrite, so the names were
				// still available.
				sql.CommandText = GetOdbcCommandString(sql.CommandText);
				DataRow row = tableArgument.Rows[0];
				foreach (odbc.OdbcParameter para in sql.Parameters)
				{
					para.Value = row[para.SourceColumn];
				}
				return sql.ExecuteNonQuery();
			}
			sql.CommandText = GetOdbcCommandString(sql.CommandText);
			return sql.ExecuteNonQuery();
		}

		public override object DbioExecuteDirectScalar(string sqlCommand, DataTable tableArgument, Big2DBCommandObject commandObject)
		{
			if (tableArgument != null)
				sqlCommand = sqlCommand.Replace("@", ":");
			odbc.OdbcCommand sql = new odbc.OdbcCommand(sqlCommand, (odbc.OdbcConnection)commandObject.Conn);
			sql.Transaction = (odbc.OdbcTransaction)commandObject.DbTransaction;
			sql.CommandTimeout = commandObject.CommandTimeOut;
			// Same single-row binding rule as DbioExecuteDirectNonQuery.
			if (tableArgument != null && tableArgument.Rows.Count == 1)
			{
				DirectAppendParameter(sql, sqlCommand, tableArgument);
				sql.CommandText = GetOdbcCommandString(sql.CommandText);
				DataRow row = tableArgument.Rows[0];
				foreach (odbc.OdbcParameter para in sql.Parameters)
				{
					para.Value = row[para.SourceColumn];
				}
				return sql.ExecuteScalar();
			}
			sql.CommandText = GetOdbcCommandString(sql.CommandText);
			return sql.ExecuteScalar();
		}

		/// <summary>
		/// Reads column types from the catalog views: user_tab_columns when Owner is empty,
		/// otherwise dba_tab_columns filtered by owner. An empty TableId returns an empty
		/// dictionary. Keys are COLUMN_NAME as stored, and each value carries only the ODBC type,
		/// with length, precision and scale all 0.
		/// </summary>
		public override Dictionary<string, Big2DBColInfoType> GetColInfoTypes(Big2DBCommandObject commandObject)
		{
			Dictionary<string, Big2DBColInfoType> dic = new Dictionary<string, Big2DBColInfoType>();
			if (String.IsNullOrEmpty(commandObject.TableId))
				return dic;
			odbc.OdbcDataAdapter dbCmd = new odbc.OdbcDataAdapter();
			DataTable dt = new DataTable(commandObject.TableId);
			if (String.IsNullOrEmpty(commandObject.Owner))
			{
				dbCmd.SelectCommand
					= new odbc.OdbcCommand("select * from user_tab_columns where table_name = ?",
						(odbc.OdbcConnection)commandObject.Conn);
				// The parameters bind positionally to the '?' marks, so the order of adding must
				// follow the SQL text.
				dbCmd.SelectCommand.Parameters.AddWithValue("table_name", commandObject.TableId);
			}
			else
			{
				dbCmd.SelectCommand
					= new odbc.OdbcCommand("select * from dba_tab_columns where table_name = ? and owner = ?",
						(odbc.OdbcConnection)commandObject.Conn);
				dbCmd.SelectCommand.Parameters.AddWithValue("table_name", commandObject.TableId);
				dbCmd.SelectCommand.Parameters.AddWithValue("owner", commandObject.Owner);
			}
			dbCmd.SelectCommand.Transaction = (odbc.OdbcTransaction)commandObject.DbTransaction;
			dbCmd.Fill(dt);
			foreach (DataRow dr in dt.Rows)
			{
				// Example: "NUMBER(10,2)" loses its spaces, is cut at '(' to "NUMBER", and maps to
				// decimal; "VARCHAR2" maps to varchar and "DATE" to timestamp. Unlisted names
				// reach ParseCatalogType with their original case.
				string type = ((string)dr["DATA_TYPE"]).Trim().Replace(" ","");
				int p = type.IndexOf("(");
				if (p > 0)
					type = type.Substring(0, p);
				switch (type.ToLower())
				{
					case "number":
						type = "decimal";
						break;
					case "date":
						type = "timestamp";
						break;
					case "varchar2":
					case "rowid":
						type = "varchar";
						break;
					case "float":
						type = "decimal";
						break;
				}
				int len = 0;
				byte pcc = 0;
				byte scale = 0;
				// Dictionary.Add throws if the same column name comes back twice.
				dic.Add((string)dr["COLUMN_NAME"], new Big2DBColInfoType(ParseCatalogType<odbc.OdbcType>(type),
					len, pcc, scale));
			}
			return dic;
		}

		/// <summary>
		/// For character types an empty string becomes DBNull, so '' is stored as NULL, while
		/// non-empty strings and other values pass through; other types go to the base class.
		/// </summary>
		public override object ConvertEmptyToDBNull(object dbType, object value)
		{
			if (dbType is odbc.OdbcType)
			{
				odbc.OdbcType type = (odbc.OdbcType)dbType;
				switch (type)
				{
					case odbc.OdbcType.Char:
					case odbc.OdbcType.NChar:
					case odbc.OdbcType.NVarChar:
					case odbc.OdbcType.Text:
					case odbc.OdbcType.VarChar:
						if((value is string) && value != null && ((string)value).Length < 1)
						{
							return DBNull.Value;
						}
						return value;
				}
			}
			return base.ConvertEmptyToDBNull(dbType, value);
        }

		/// <summary>
		/// Strips a leading ':' because OdbcParameter binds by position and its name carries no
		/// prefix. With no type descriptor it builds an untyped parameter whose type is inferred
		/// from the value, ignoring colName and rowVersion. Otherwise it ties the parameter to
		/// colName and rowVersion, so an adapter update pulls the value from each row.
		/// </summary>
		public override object MakeDbParameter(string paraName, string colName, Big2DBColInfoType dbType, object value, data.DataRowVersion rowVersion)
		{
			if (paraName.StartsWith(ParameterPrefix))
				paraName = paraName.Substring(ParameterPrefix.Length);
			if (dbType == null)
				return new odbc.OdbcParameter(paraName, value);
			return new odbc.OdbcParameter(paraName, (odbc.OdbcType)dbType.Type, dbType.Length, colName) {
				SourceVersion = rowVersion, Value = value
			};
		}

		/// <summary>
		/// Maps a logical type name, case-insensitively, to an ODBC type: every numeric name, int
		/// and double included, maps to Decimal, and unknown names fall back to VarChar. An
		/// unparseable length becomes 0, and precision and scale in the result are 0.
		/// </summary>
		public override Big2DBColInfoType GetTypeByLogicalDataType(string strLogicalDataType, string strLen, string strPcsnLen)
		{
			odbc.OdbcType rtnType = odbc.OdbcType.VarChar;
			int len = 0;
			int.TryParse(strLen, out len);
			int pcsnLen = 0;
			int.TryParse(strPcsnLen, out pcsnLen);
			switch (strLogicalDataType.ToLower()){
				case "char":
					rtnType = odbc.OdbcType.Char;
					break;
				case "varchar":
					rtnType = odbc.OdbcType.VarChar;
					break;
				case "nchar":
					rtnType = odbc.OdbcType.NChar;
					break;
				case "nvarchar":
					rtnType = odbc.OdbcType.NVarChar;
					break;
				case "datetime":
					rtnType = odbc.OdbcType.DateTime;
					break;
				case "decimal":
				case "double":
				case "number":
				case "int":
					rtnType = odbc.OdbcType.Decimal;
					break;
				default:
					rtnType = odbc.OdbcType.VarChar;
					break;
			}
			return new Big2DBColInfoType(rtnType, len,0,0);
		}

		/// <summary>
		/// Converts every '@', including any inside quoted literals, to ':'.
		/// </summary>
		public override string ConvertCommToNative(string commSqlString)
		{
			return commSqlString.Replace("@", ":");
		}

		/// <summary>
		/// Tibero에서 ODBC 사용시 ':컬럼'을 입력 파라미터로 전환이 안되므로
		/// '?'로 변환해주는 메서드
		/// </summary>
		/// <param name="cmd"></param>
		/// <returns></returns>
		private string GetOdbcCommandString(string cmd)
		{
			// Copies the text through, replacing each ':name' outside quotes with " ? " while
			// copying quoted colons unchanged. Example: "id = :ID and s = 'a:b'" becomes "id =  ?
			// and s = 'a:b'".
			StringBuilder sb = new StringBuilder();
			int idx = 0;
			while (idx < cmd.Length)
			{
				int a = cmd.IndexOf(ParameterPrefix, idx);
				if (a < 0)
				{
					break;
				}

				sb.Append(cmd.Substring(idx, a - idx));
				// A colon inside a literal is copied, and the scan resumes one character later.
				if (IsInsideLiteral(cmd, a))
				{
					sb.Append(ParameterPrefix);
					idx = a + 1;
					continue;
				}
				int b = a + 1;
				for (; b < cmd.Length; b++)
				{
					if (Char.IsWhiteSpace(cmd[b]) || cmd[b] == ')'
						|| cmd[b] == '\'' || cmd[b] == ']' || cmd[b] == '}' || cmd[b] == ',')
						break;
				}
				sb.Append(" ? ");

				idx = b;
				if (b >= cmd.Length)
					break;
			}
			// Appends the text after the last placeholder, or the whole text when no placeholder
			// was found.
			if (idx < cmd.Length)
				sb.Append(cmd.Substring(idx));
			return sb.ToString();
		}
	}
}
