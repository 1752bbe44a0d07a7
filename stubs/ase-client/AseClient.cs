// Stand-in for AdoNetCore.AseClient (the SAP/Sybase ASE client), which the package registry does not serve.
// Holds only the members that 010 FenlaVan.Data.Provider.Sybase calls; the work is handed on to System.Data.Odbc
// with FreeTDS's ODBC driver (Debian package tdsodbc, registered as "FreeTDS"; unixodbc gives libodbc).
// The connection string keys 010 passes are turned into ODBC ones; @name parameters become ODBC '?' markers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.Odbc;
using System.Text;

namespace AdoNetCore.AseClient
{
	// the types the provider names, and those ASE's systypes gives
	public enum AseDbType { BigInt, Binary, Bit, Char, Date, DateTime, Decimal, Float, Image, Int, Money, NChar, Numeric, NVarChar, Real, SmallDateTime, SmallInt, SmallMoney, Text, Time, TimeStamp, TinyInt, UniChar, UniText, UniVarChar, VarBinary, VarChar }

	public class AseException : DbException
	{
		public AseException(string message, Exception innerException) : base(message, innerException) { }

		// ODBC's errors become this client's own
		internal static T Call<T>(Func<T> func)
		{
			try { return func(); }
			catch (OdbcException ex) { throw new AseException(ex.Message, ex); }
		}

		internal static OdbcType ToOdbc(AseDbType type)
		{
			switch (type)
			{
				case AseDbType.BigInt: return OdbcType.BigInt;
				case AseDbType.Binary: return OdbcType.Binary;
				case AseDbType.Bit: return OdbcType.Bit;
				case AseDbType.Char: return OdbcType.Char;
				case AseDbType.Date: return OdbcType.Date;
				case AseDbType.DateTime: return OdbcType.DateTime;
				case AseDbType.Decimal: case AseDbType.Money: case AseDbType.SmallMoney: return OdbcType.Decimal;
				case AseDbType.Numeric: return OdbcType.Numeric;
				case AseDbType.Float: return OdbcType.Double;
				case AseDbType.Image: return OdbcType.Image;
				case AseDbType.Int: return OdbcType.Int;
				case AseDbType.NChar: case AseDbType.UniChar: return OdbcType.NChar;
				case AseDbType.NVarChar: case AseDbType.UniVarChar: return OdbcType.NVarChar;
				case AseDbType.Real: return OdbcType.Real;
				case AseDbType.SmallDateTime: return OdbcType.SmallDateTime;
				case AseDbType.SmallInt: return OdbcType.SmallInt;
				case AseDbType.Text: return OdbcType.Text;
				case AseDbType.UniText: return OdbcType.NText;
				case AseDbType.Time: return OdbcType.Time;
				case AseDbType.TinyInt: return OdbcType.TinyInt;
				case AseDbType.TimeStamp: case AseDbType.VarBinary: return OdbcType.VarBinary;
				default: return OdbcType.VarChar;
			}
		}
	}

	public class AseConnection : DbConnection
	{
		private readonly OdbcConnection _Inner = new OdbcConnection();
		private string _ConnectionString = "";

		public AseConnection() { }
		public AseConnection(string connectionString) { ConnectionString = connectionString; }

		internal OdbcConnection Inner { get { return _Inner; } }

		public override string ConnectionString
		{
			get { return _ConnectionString; }
			set { _Inner.ConnectionString = ToOdbcConnectionString(value ?? ""); _ConnectionString = value ?? ""; }
		}

		// the keys 010 passes (003's MakeConnectionString: Data Source is host[:port]) -> FreeTDS ODBC keys
		internal static string ToOdbcConnectionString(string connectionString)
		{
			DbConnectionStringBuilder ase = new DbConnectionStringBuilder { ConnectionString = connectionString };
			string host = Get(ase, "Data Source"), port = "5000";
			int sep = host == null ? -1 : host.LastIndexOf(':');
			if (sep > 0) { port = host.Substring(sep + 1).Trim(); host = host.Substring(0, sep).Trim(); }
			DbConnectionStringBuilder odbc = new DbConnectionStringBuilder(true);
			odbc["Driver"] = "{FreeTDS}";
			Put(odbc, "Server", host);
			odbc["Port"] = port;
			Put(odbc, "Database", Get(ase, "Initial Catalog"));
			Put(odbc, "UID", Get(ase, "User ID"));
			Put(odbc, "PWD", Get(ase, "Password"));
			odbc["TDS_Version"] = "5.0";
			return odbc.ConnectionString;
		}

		private static string Get(DbConnectionStringBuilder builder, string key)
		{
			object value;
			if (builder.TryGetValue(key, out value) && value != null && value.ToString().Trim().Length > 0)
				return value.ToString().Trim();
			return null;
		}

		private static void Put(DbConnectionStringBuilder builder, string key, string value) { if (value != null) builder[key] = value; }

		public override string Database { get { return _Inner.Database; } }
		public override string DataSource { get { return _Inner.DataSource; } }
		public override string ServerVersion { get { return AseException.Call(() => _Inner.ServerVersion); } }
		public override ConnectionState State { get { return _Inner.State; } }
		public override void ChangeDatabase(string databaseName) { AseException.Call(() => { _Inner.ChangeDatabase(databaseName); return 0; }); }
		public override void Open() { AseException.Call(() => { _Inner.Open(); return 0; }); }
		public override void Close() { _Inner.Close(); }
		protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
		{
			return new AseTransaction(this, AseException.Call(() => isolationLevel == IsolationLevel.Unspecified ? _Inner.BeginTransaction() : _Inner.BeginTransaction(isolationLevel)));
		}
		protected override DbCommand CreateDbCommand() { return new AseCommand(null, this); }
		protected override void Dispose(bool disposing) { if (disposing) _Inner.Dispose(); base.Dispose(disposing); }
	}

	public class AseTransaction : DbTransaction
	{
		private readonly AseConnection _Connection;

		internal AseTransaction(AseConnection connection, OdbcTransaction inner) { _Connection = connection; Inner = inner; }

		internal OdbcTransaction Inner { get; private set; }
		public new AseConnection Connection { get { return _Connection; } }
		protected override DbConnection DbConnection { get { return _Connection; } }
		public override IsolationLevel IsolationLevel { get { return Inner.IsolationLevel; } }
		public override void Commit() { AseException.Call(() => { Inner.Commit(); return 0; }); }
		public override void Rollback() { AseException.Call(() => { Inner.Rollback(); return 0; }); }
		protected override void Dispose(bool disposing) { if (disposing) Inner.Dispose(); base.Dispose(disposing); }
	}

	public class AseCommand : DbCommand
	{
		private readonly OdbcCommand _Inner = new OdbcCommand();
		private readonly AseParameterCollection _Parameters = new AseParameterCollection();

		public AseCommand() { }
		public AseCommand(string commandText, AseConnection connection) { CommandText = commandText; Connection = connection; }
		public AseCommand(string commandText, AseConnection connection, AseTransaction transaction) : this(commandText, connection) { Transaction = transaction; }

		public override string CommandText { get; set; }
		public override int CommandTimeout { get { return _Inner.CommandTimeout; } set { _Inner.CommandTimeout = value; } }
		public override CommandType CommandType { get; set; } = CommandType.Text;
		public override bool DesignTimeVisible { get; set; }
		public override UpdateRowSource UpdatedRowSource { get; set; }
		public new AseConnection Connection { get; set; }
		protected override DbConnection DbConnection { get { return Connection; } set { Connection = (AseConnection)value; } }
		public new AseTransaction Transaction { get; set; }
		protected override DbTransaction DbTransaction { get { return Transaction; } set { Transaction = (AseTransaction)value; } }
		public new AseParameterCollection Parameters { get { return _Parameters; } }
		protected override DbParameterCollection DbParameterCollection { get { return _Parameters; } }

		public override void Cancel() { _Inner.Cancel(); }
		public override void Prepare() { }
		protected override DbParameter CreateDbParameter() { return new AseParameter(); }
		public override int ExecuteNonQuery() { return AseException.Call(() => Bind().ExecuteNonQuery()); }
		public override object ExecuteScalar() { return AseException.Call(() => Bind().ExecuteScalar()); }
		protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior) { return AseException.Call(() => Bind().ExecuteReader(behavior)); }

		// @name markers (not @@name, not in quotes or comments) -> '?', bound in the order they appear
		private OdbcCommand Bind()
		{
			_Inner.Connection = Connection == null ? null : Connection.Inner;
			_Inner.Transaction = Transaction == null ? null : Transaction.Inner;
			_Inner.Parameters.Clear();
			string sql = CommandText ?? "";
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < sql.Length; i++)
			{
				char c = sql[i];
				int end = i + 1;
				if (c == '\'' || c == '"')
				{
					while (end < sql.Length && sql[end] != c) end++;
					end = Math.Min(end + 1, sql.Length);
				}
				else if (c == '-' && end < sql.Length && sql[end] == '-')
				{
					while (end < sql.Length && sql[end] != '\n') end++;
				}
				else if (c == '/' && end < sql.Length && sql[end] == '*')
				{
					int close = sql.IndexOf("*/", end + 1, StringComparison.Ordinal);
					end = close < 0 ? sql.Length : close + 2;
				}
				else if (c == '@')
				{
					bool global = end < sql.Length && sql[end] == '@';
					if (global) end++;
					while (end < sql.Length && (char.IsLetterOrDigit(sql[end]) || sql[end] == '_' || sql[end] == '#' || sql[end] == '$')) end++;
					if (!global && end > i + 1)
					{
						string name = sql.Substring(i, end - i);
						int index = _Parameters.IndexOf(name);
						if (index < 0) throw new AseException("Must declare variable '" + name + "'.", null);
						_Inner.Parameters.Add(ToOdbc((AseParameter)_Parameters[index]));
						sb.Append('?');
						i = end - 1;
						continue;
					}
				}
				sb.Append(sql, i, end - i);
				i = end - 1;
			}
			_Inner.CommandText = sb.ToString();
			return _Inner;
		}

		private static OdbcParameter ToOdbc(AseParameter p)
		{
			OdbcParameter odbc = new OdbcParameter { Direction = p.Direction, Size = p.Size, Precision = p.Precision, Scale = p.Scale, Value = p.Value ?? DBNull.Value };
			if (p.AseDbTypeSet)
				odbc.OdbcType = AseException.ToOdbc(p.AseDbType);
			return odbc;
		}

		protected override void Dispose(bool disposing) { if (disposing) _Inner.Dispose(); base.Dispose(disposing); }
	}

	public class AseParameter : DbParameter
	{
		private AseDbType _AseDbType = AseDbType.VarChar;

		public AseParameter() { }
		public AseParameter(string parameterName, object value) { ParameterName = parameterName; Value = value; }
		public AseParameter(string parameterName, AseDbType dbType, int size, ParameterDirection direction, bool isNullable,
			byte precision, byte scale, string sourceColumn, DataRowVersion sourceVersion, object value)
		{
			ParameterName = parameterName; AseDbType = dbType; Size = size; Direction = direction; IsNullable = isNullable;
			Precision = precision; Scale = scale; SourceColumn = sourceColumn; SourceVersion = sourceVersion; Value = value;
		}

		public AseDbType AseDbType { get { return _AseDbType; } set { _AseDbType = value; AseDbTypeSet = true; } }
		internal bool AseDbTypeSet { get; private set; }
		/// <summary>
		/// In this stub DbType is kept apart from AseDbType, so setting it never changes the type
		/// sent to ODBC. In the AseClient parameter, setting DbType also sets AseDbType.
		/// </summary>
		public override DbType DbType { get; set; } = DbType.String;
		public override ParameterDirection Direction { get; set; } = ParameterDirection.Input;
		public override bool IsNullable { get; set; }
		public override string ParameterName { get; set; }
		public override int Size { get; set; }
		public override string SourceColumn { get; set; } = "";
		public override bool SourceColumnNullMapping { get; set; }
		public override DataRowVersion SourceVersion { get; set; } = DataRowVersion.Current;
		public override object Value { get; set; }
		public override void ResetDbType() { DbType = DbType.String; AseDbTypeSet = false; }
	}

	public class AseParameterCollection : DbParameterCollection
	{
		private readonly List<AseParameter> _Items = new List<AseParameter>();

		public AseParameter AddWithValue(string parameterName, object value)
		{
			AseParameter p = new AseParameter(parameterName, value);
			_Items.Add(p);
			return p;
		}

		public override int Count { get { return _Items.Count; } }
		public override object SyncRoot { get { return ((ICollection)_Items).SyncRoot; } }
		public override int Add(object value) { _Items.Add((AseParameter)value); return _Items.Count - 1; }
		public override void AddRange(Array values) { foreach (object value in values) Add(value); }
		public override void Clear() { _Items.Clear(); }
		public override bool Contains(object value) { return _Items.Contains(value as AseParameter); }
		public override bool Contains(string value) { return IndexOf(value) >= 0; }
		public override void CopyTo(Array array, int index) { ((ICollection)_Items).CopyTo(array, index); }
		public override IEnumerator GetEnumerator() { return _Items.GetEnumerator(); }
		public override int IndexOf(object value) { return _Items.IndexOf(value as AseParameter); }
		// "@name" and "name" are the same parameter
		public override int IndexOf(string parameterName)
		{
			string name = (parameterName ?? "").TrimStart('@');
			return _Items.FindIndex(p => string.Equals((p.ParameterName ?? "").TrimStart('@'), name, StringComparison.OrdinalIgnoreCase));
		}
		public override void Insert(int index, object value) { _Items.Insert(index, (AseParameter)value); }
		public override void Remove(object value) { _Items.Remove(value as AseParameter); }
		public override void RemoveAt(int index) { _Items.RemoveAt(index); }
		public override void RemoveAt(string parameterName) { _Items.RemoveAt(IndexOfOrThrow(parameterName)); }
		protected override DbParameter GetParameter(int index) { return _Items[index]; }
		protected override DbParameter GetParameter(string parameterName) { return _Items[IndexOfOrThrow(parameterName)]; }
		protected override void SetParameter(int index, DbParameter value) { _Items[index] = (AseParameter)value; }
		protected override void SetParameter(string parameterName, DbParameter value) { _Items[IndexOfOrThrow(parameterName)] = (AseParameter)value; }

		private int IndexOfOrThrow(string parameterName)
		{
			int index = IndexOf(parameterName);
			if (index < 0) throw new IndexOutOfRangeException("Parameter '" + parameterName + "' not found.");
			return index;
		}
	}

	public class AseDataAdapter : DbDataAdapter
	{
		public new AseCommand SelectCommand { get { return (AseCommand)base.SelectCommand; } set { base.SelectCommand = value; } }
		public new AseCommand InsertCommand { get { return (AseCommand)base.InsertCommand; } set { base.InsertCommand = value; } }
		public new AseCommand UpdateCommand { get { return (AseCommand)base.UpdateCommand; } set { base.UpdateCommand = value; } }
		public new AseCommand DeleteCommand { get { return (AseCommand)base.DeleteCommand; } set { base.DeleteCommand = value; } }
	}
}
