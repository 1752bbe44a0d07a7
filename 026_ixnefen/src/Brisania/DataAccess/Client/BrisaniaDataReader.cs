using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Reflection;
using Brisania.DataAccess.Types;
using ixnefen;
using ixnefen.data;
using ixnefen.rset;

namespace Brisania.DataAccess.Client
{
	/// <summary>
	/// Reads the rows of a result set of a BrisaniaCommand, forward only.
	/// A reader without a result set (DML, DDL) has no rows and tells the rows affected.
	/// </summary>
	public sealed class BrisaniaDataReader : DbDataReader
	{
		private readonly BrisaniaCommand cmd;
		private TbResultSet rset;
		private readonly int recordsAffected = -1;
		private bool closed;
		private bool onRow;

		internal BrisaniaDataReader(BrisaniaCommand cmd)
		{
			if (Debug.TRACE) Debug.logMethod(GetType().Name, MethodBase.GetCurrentMethod().Name, cmd);
			this.cmd = cmd;
		}

		internal BrisaniaDataReader(BrisaniaCommand cmd, int recordsAffected) : this(cmd)
		{
			this.recordsAffected = recordsAffected;
		}

		internal BrisaniaDataReader(BrisaniaCommand cmd, TbResultSet rset) : this(cmd)
		{
			this.rset = rset;
		}

		internal TbResultSet Rset
		{
			get { return rset; }
			set { rset = value; onRow = false; }
		}

		/* the result set of a cursor the server opened (a REF CURSOR) */
		internal TbResultSet describeCSR(int csrId)
		{
			return cmd.describeCSR(csrId);
		}

		private TbResultSetBase ResultSet
		{
			get
			{
				if (closed)
					throw new InvalidOperationException("The data reader is closed.");
				if (rset == null)
					throw new InvalidOperationException("The command returned no result set.");
				return (TbResultSetBase)rset;
			}
		}

		public override int Depth
		{
			get { return 0; }
		}

		public override int FieldCount
		{
			get { return rset == null || closed ? 0 : rset.getColumnCount(); }
		}

		public override bool HasRows
		{
			get { return rset != null && !closed && ((TbResultSetBase)rset).hasRow(); }
		}

		public override bool IsClosed
		{
			get { return closed; }
		}

		public override int RecordsAffected
		{
			get { return recordsAffected; }
		}

		public override object this[int ordinal]
		{
			get { return GetValue(ordinal); }
		}

		public override object this[string name]
		{
			get { return GetValue(GetOrdinal(name)); }
		}

		public override bool Read()
		{
			if (Debug.TRACE) Debug.logMethod(GetType().Name, MethodBase.GetCurrentMethod().Name);
			if (closed)
				throw new InvalidOperationException("The data reader is closed.");
			if (rset == null)
				return false;
			onRow = rset.read();
			return onRow;
		}

		public override bool NextResult()
		{
			return false;
		}

		public override void Close()
		{
			if (Debug.TRACE) Debug.logMethod(GetType().Name, MethodBase.GetCurrentMethod().Name);
			if (closed)
				return;
			closed = true;
			if (rset != null)
				rset.close();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
				Close();
			base.Dispose(disposing);
		}

		public override string GetName(int ordinal)
		{
			return ResultSet.getColumnName(ordinal + 1);
		}

		public override int GetOrdinal(string name)
		{
			int count = FieldCount;
			for (int i = 0; i < count; i++)
			{
				if (string.Equals(GetName(i), name, StringComparison.OrdinalIgnoreCase))
					return i;
			}
			throw new IndexOutOfRangeException("No column named " + name);
		}

		public override string GetDataTypeName(int ordinal)
		{
			return DataType.getDBTypeName(column(ordinal).getDataType);
		}

		public override Type GetFieldType(int ordinal)
		{
			Column c = column(ordinal);
			try
			{
				return DataType.getNetType(c.getDataType, c.Precision, c.Scale);
			}
			catch (ixnefen.err.TbOdpException)
			{
				return typeof(object);
			}
		}

		public override object GetValue(int ordinal)
		{
			return GetValue(ordinal, cmd.Connection.getTypeMap());
		}

		/// <summary>
		/// The value of the column in the current row, user defined types mapped through typeMap;
		/// DBNull for NULL.
		/// </summary>
		public object GetValue(int ordinal, Dictionary<string, object> typeMap)
		{
			TbResultSetBase rs = ResultSet;
			if (!onRow)
				throw new InvalidOperationException("No current row: call Read first.");
			rs.checkColumnIndex(ordinal + 1);

			Row row = rs.CurrentRow;
			int index = ordinal + 1 + rs.BeginColumnIndex;
			if (rs.setLastColumnIsNull(row, ordinal + 1))
				return DBNull.Value;

			Column c = rs.Cols[index - 1];
			object value = cmd.Connection.TypeConverter.toObject(row.getRowChunk(index), row.getColumnOffset(index), row.getColumnLength(index),
				c.getDataType, c.SqlType, c.Precision, c.Scale, cmd, c.Descriptor, null, typeMap);
			if (value is sbyte[])
				value = SupportClass.ToByteArray((sbyte[])value);
			return value ?? DBNull.Value;
		}

		public override int GetValues(object[] values)
		{
			int count = Math.Min(values.Length, FieldCount);
			for (int i = 0; i < count; i++)
				values[i] = GetValue(i);
			return count;
		}

		public override bool IsDBNull(int ordinal)
		{
			return GetValue(ordinal) == DBNull.Value;
		}

		public override bool GetBoolean(int ordinal) { return Convert.ToBoolean(GetValue(ordinal)); }
		public override byte GetByte(int ordinal) { return Convert.ToByte(GetValue(ordinal)); }
		public override char GetChar(int ordinal) { return Convert.ToChar(GetValue(ordinal)); }
		public override DateTime GetDateTime(int ordinal) { return Convert.ToDateTime(GetValue(ordinal)); }
		public override decimal GetDecimal(int ordinal) { return Convert.ToDecimal(GetValue(ordinal)); }
		public override double GetDouble(int ordinal) { return Convert.ToDouble(GetValue(ordinal)); }
		public override float GetFloat(int ordinal) { return Convert.ToSingle(GetValue(ordinal)); }
		public override Guid GetGuid(int ordinal) { return new Guid(GetString(ordinal)); }
		public override short GetInt16(int ordinal) { return Convert.ToInt16(GetValue(ordinal)); }
		public override int GetInt32(int ordinal) { return Convert.ToInt32(GetValue(ordinal)); }
		public override long GetInt64(int ordinal) { return Convert.ToInt64(GetValue(ordinal)); }
		public override string GetString(int ordinal) { return Convert.ToString(GetValue(ordinal)); }

		public override long GetBytes(int ordinal, long dataOffset, byte[] buffer, int bufferOffset, int length)
		{
			object value = GetValue(ordinal);
			byte[] data = value is sbyte[] ? SupportClass.ToByteArray((sbyte[])value) : (byte[])value;
			if (buffer == null)
				return data.Length;
			int count = (int)Math.Max(0, Math.Min(length, data.Length - dataOffset));
			Array.Copy(data, dataOffset, buffer, bufferOffset, count);
			return count;
		}

		public override long GetChars(int ordinal, long dataOffset, char[] buffer, int bufferOffset, int length)
		{
			string data = GetString(ordinal);
			if (buffer == null)
				return data.Length;
			int count = (int)Math.Max(0, Math.Min(length, data.Length - dataOffset));
			data.CopyTo((int)dataOffset, buffer, bufferOffset, count);
			return count;
		}

		public override IEnumerator GetEnumerator()
		{
			return new DbEnumerator(this, false);
		}

		public override DataTable GetSchemaTable()
		{
			if (rset == null || closed)
				return null;

			DataTable table = new DataTable("SchemaTable");
			table.Columns.Add("ColumnName", typeof(string));
			table.Columns.Add("ColumnOrdinal", typeof(int));
			table.Columns.Add("ColumnSize", typeof(int));
			table.Columns.Add("NumericPrecision", typeof(short));
			table.Columns.Add("NumericScale", typeof(short));
			table.Columns.Add("DataType", typeof(Type));
			table.Columns.Add("ProviderType", typeof(int));
			table.Columns.Add("AllowDBNull", typeof(bool));

			for (int i = 0; i < FieldCount; i++)
			{
				Column c = column(i);
				table.Rows.Add(c.Name, i, c.MaxLength, (short)c.Precision, (short)c.Scale, GetFieldType(i), c.getDataType, c.Nullable);
			}
			return table;
		}

		private Column column(int ordinal)
		{
			TbResultSetBase rs = ResultSet;
			rs.checkColumnIndex(ordinal + 1);
			return rs.Cols[ordinal + rs.BeginColumnIndex];
		}
	}
}
