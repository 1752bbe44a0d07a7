// Stand-in for Devart dotConnect for Oracle (namespace Devart.Data.Oracle), which the package registry does not serve.
// Holds only the members that 008 FenlaVan.Data.Provider.OracleDevart calls; the work is handed on to
// ODP.NET (Oracle.ManagedDataAccess.Core). Like the client with a licence key it cannot verify, it refuses every open
// with its licence error (no key is made for it); the "License Key" 008 appends is kept out of ODP.NET's connection string.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using Odp = Oracle.ManagedDataAccess.Client;

namespace Devart.Data.Oracle
{
	// the types the provider names, and those Oracle's catalog (DATA_TYPE) gives
	public enum OracleDbType { Char, NChar, VarChar, VarChar2, NVarChar, NVarChar2, Number, Decimal, Float, Date, TimeStamp, Blob, Clob, NClob, Raw, LongRaw, Long }

	public class OracleException : DbException
	{
		public OracleException(string message, Exception innerException) : base(message, innerException) { }

		// ODP.NET's errors become this client's own
		internal static T Call<T>(Func<T> func)
		{
			try { return func(); }
			catch (Odp.OracleException ex) { throw new OracleException(ex.Message, ex); }
		}

		internal static Odp.OracleDbType ToOdp(OracleDbType type)
		{
			switch (type)
			{
				case OracleDbType.Char: return Odp.OracleDbType.Char;
				case OracleDbType.NChar: return Odp.OracleDbType.NChar;
				case OracleDbType.NVarChar: case OracleDbType.NVarChar2: return Odp.OracleDbType.NVarchar2;
				case OracleDbType.Number: case OracleDbType.Decimal: case OracleDbType.Float: return Odp.OracleDbType.Decimal;
				case OracleDbType.Date: return Odp.OracleDbType.Date;
				case OracleDbType.TimeStamp: return Odp.OracleDbType.TimeStamp;
				case OracleDbType.Blob: return Odp.OracleDbType.Blob;
				case OracleDbType.Clob: return Odp.OracleDbType.Clob;
				case OracleDbType.NClob: return Odp.OracleDbType.NClob;
				case OracleDbType.Raw: return Odp.OracleDbType.Raw;
				case OracleDbType.LongRaw: return Odp.OracleDbType.LongRaw;
				case OracleDbType.Long: return Odp.OracleDbType.Long;
				default: return Odp.OracleDbType.Varchar2;
			}
		}
	}

	public class OracleConnection : DbConnection
	{
		private readonly Odp.OracleConnection _Inner = new Odp.OracleConnection();
		private string _ConnectionString = "";

		public OracleConnection() { }
		public OracleConnection(string connectionString) { ConnectionString = connectionString; }

		internal Odp.OracleConnection Inner { get { return _Inner; } }

		public override string ConnectionString
		{
			get { return _ConnectionString; }
			set
			{
				DbConnectionStringBuilder builder = new DbConnectionStringBuilder { ConnectionString = value ?? "" };
				builder.Remove("License Key");
				_Inner.ConnectionString = builder.ConnectionString;
				_ConnectionString = value ?? "";
			}
		}
		public override string Database { get { return _Inner.Database; } }
		public override string DataSource { get { return _Inner.DataSource; } }
		public override string ServerVersion { get { return OracleException.Call(() => _Inner.ServerVersion); } }
		public override ConnectionState State { get { return _Inner.State; } }
		public override void ChangeDatabase(string databaseName) { OracleException.Call(() => { _Inner.ChangeDatabase(databaseName); return 0; }); }
		// the client checks its licence key on open: this stand-in can verify none, so it refuses every open
		public override void Open() { throw new OracleException("Devart.Data.Oracle: the license key could not be verified; the connection is refused.", null); }
		public override void Close() { _Inner.Close(); }
		protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
		{
			return new OracleTransaction(this, OracleException.Call(() => isolationLevel == IsolationLevel.Unspecified ? _Inner.BeginTransaction() : _Inner.BeginTransaction(isolationLevel)));
		}
		protected override DbCommand CreateDbCommand() { return new OracleCommand(null, this); }
		protected override void Dispose(bool disposing) { if (disposing) _Inner.Dispose(); base.Dispose(disposing); }
	}

	public class OracleTransaction : DbTransaction
	{
		private readonly OracleConnection _Connection;
		private readonly Odp.OracleTransaction _Inner;

		internal OracleTransaction(OracleConnection connection, Odp.OracleTransaction inner) { _Connection = connection; _Inner = inner; }

		public new OracleConnection Connection { get { return _Connection; } }
		protected override DbConnection DbConnection { get { return _Connection; } }
		public override IsolationLevel IsolationLevel { get { return _Inner.IsolationLevel; } }
		public override void Commit() { OracleException.Call(() => { _Inner.Commit(); return 0; }); }
		public override void Rollback() { OracleException.Call(() => { _Inner.Rollback(); return 0; }); }
		protected override void Dispose(bool disposing) { if (disposing) _Inner.Dispose(); base.Dispose(disposing); }
	}

	public class OracleCommand : DbCommand
	{
		private readonly Odp.OracleCommand _Inner = new Odp.OracleCommand { BindByName = true };
		private readonly OracleParameterCollection _Parameters = new OracleParameterCollection();

		public OracleCommand() { }
		public OracleCommand(string commandText, OracleConnection connection) { CommandText = commandText; Connection = connection; }

		public override string CommandText { get { return _Inner.CommandText; } set { _Inner.CommandText = value; } }
		public override int CommandTimeout { get { return _Inner.CommandTimeout; } set { _Inner.CommandTimeout = value; } }
		public override CommandType CommandType { get { return _Inner.CommandType; } set { _Inner.CommandType = value; } }
		public override bool DesignTimeVisible { get; set; }
		public override UpdateRowSource UpdatedRowSource { get; set; }
		public new OracleConnection Connection { get; set; }
		protected override DbConnection DbConnection { get { return Connection; } set { Connection = (OracleConnection)value; } }
		// ODP.NET runs commands in the connection's transaction
		public new OracleTransaction Transaction { get; set; }
		protected override DbTransaction DbTransaction { get { return Transaction; } set { Transaction = (OracleTransaction)value; } }
		public new OracleParameterCollection Parameters { get { return _Parameters; } }
		protected override DbParameterCollection DbParameterCollection { get { return _Parameters; } }

		public override void Cancel() { _Inner.Cancel(); }
		public override void Prepare() { }
		protected override DbParameter CreateDbParameter() { return new OracleParameter(); }
		public override int ExecuteNonQuery() { return OracleException.Call(() => Bind().ExecuteNonQuery()); }
		public override object ExecuteScalar() { return OracleException.Call(() => Bind().ExecuteScalar()); }
		protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior) { return OracleException.Call(() => Bind().ExecuteReader(behavior)); }

		// parameters are bound by name, each name once
		private Odp.OracleCommand Bind()
		{
			_Inner.Connection = Connection == null ? null : Connection.Inner;
			_Inner.Parameters.Clear();
			HashSet<string> names = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
			foreach (OracleParameter p in _Parameters)
			{
				if (!names.Add(p.ParameterName ?? ""))
					continue;
				Odp.OracleParameter inner = new Odp.OracleParameter { ParameterName = p.ParameterName, Direction = p.Direction, Size = p.Size, Value = p.Value ?? DBNull.Value };
				if (p.OracleDbTypeSet)
					inner.OracleDbType = OracleException.ToOdp(p.OracleDbType);
				_Inner.Parameters.Add(inner);
			}
			return _Inner;
		}

		protected override void Dispose(bool disposing) { if (disposing) _Inner.Dispose(); base.Dispose(disposing); }
	}

	public class OracleParameter : DbParameter
	{
		private OracleDbType _OracleDbType = OracleDbType.VarChar;

		public OracleParameter() { }
		public OracleParameter(string parameterName, object value) { ParameterName = parameterName; Value = value; }
		public OracleParameter(string parameterName, OracleDbType dbType, int size, string sourceColumn)
		{
			ParameterName = parameterName; OracleDbType = dbType; Size = size; SourceColumn = sourceColumn;
		}

		public OracleDbType OracleDbType { get { return _OracleDbType; } set { _OracleDbType = value; OracleDbTypeSet = true; } }
		internal bool OracleDbTypeSet { get; private set; }
		public override DbType DbType { get; set; } = DbType.String;
		public override ParameterDirection Direction { get; set; } = ParameterDirection.Input;
		public override bool IsNullable { get; set; }
		public override string ParameterName { get; set; }
		public override int Size { get; set; }
		public override string SourceColumn { get; set; } = "";
		public override bool SourceColumnNullMapping { get; set; }
		public override DataRowVersion SourceVersion { get; set; } = DataRowVersion.Current;
		public override object Value { get; set; }
		public override void ResetDbType() { DbType = DbType.String; OracleDbTypeSet = false; }
	}

	public class OracleParameterCollection : DbParameterCollection
	{
		private readonly List<OracleParameter> _Items = new List<OracleParameter>();

		public override int Count { get { return _Items.Count; } }
		public override object SyncRoot { get { return ((ICollection)_Items).SyncRoot; } }
		public override int Add(object value) { _Items.Add((OracleParameter)value); return _Items.Count - 1; }
		public override void AddRange(Array values) { foreach (object value in values) Add(value); }
		public override void Clear() { _Items.Clear(); }
		public override bool Contains(object value) { return _Items.Contains(value as OracleParameter); }
		public override bool Contains(string value) { return IndexOf(value) >= 0; }
		public override void CopyTo(Array array, int index) { ((ICollection)_Items).CopyTo(array, index); }
		public override IEnumerator GetEnumerator() { return _Items.GetEnumerator(); }
		public override int IndexOf(object value) { return _Items.IndexOf(value as OracleParameter); }
		public override int IndexOf(string parameterName) { return _Items.FindIndex(p => string.Equals(p.ParameterName, parameterName, StringComparison.OrdinalIgnoreCase)); }
		public override void Insert(int index, object value) { _Items.Insert(index, (OracleParameter)value); }
		public override void Remove(object value) { _Items.Remove(value as OracleParameter); }
		public override void RemoveAt(int index) { _Items.RemoveAt(index); }
		public override void RemoveAt(string parameterName) { _Items.RemoveAt(IndexOfOrThrow(parameterName)); }
		protected override DbParameter GetParameter(int index) { return _Items[index]; }
		protected override DbParameter GetParameter(string parameterName) { return _Items[IndexOfOrThrow(parameterName)]; }
		protected override void SetParameter(int index, DbParameter value) { _Items[index] = (OracleParameter)value; }
		protected override void SetParameter(string parameterName, DbParameter value) { _Items[IndexOfOrThrow(parameterName)] = (OracleParameter)value; }

		private int IndexOfOrThrow(string parameterName)
		{
			int index = IndexOf(parameterName);
			if (index < 0) throw new IndexOutOfRangeException("Parameter '" + parameterName + "' not found.");
			return index;
		}
	}

	public class OracleDataAdapter : DbDataAdapter
	{
		public new OracleCommand SelectCommand { get { return (OracleCommand)base.SelectCommand; } set { base.SelectCommand = value; } }
		public new OracleCommand InsertCommand { get { return (OracleCommand)base.InsertCommand; } set { base.InsertCommand = value; } }
		public new OracleCommand UpdateCommand { get { return (OracleCommand)base.UpdateCommand; } set { base.UpdateCommand = value; } }
		public new OracleCommand DeleteCommand { get { return (OracleCommand)base.DeleteCommand; } set { base.DeleteCommand = value; } }
	}
}
