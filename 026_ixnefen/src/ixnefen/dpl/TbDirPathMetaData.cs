using System;

namespace ixnefen.dpl
{
	/// <summary>
	/// Describes the target table and columns of a direct path load.
	/// </summary>
	public class TbDirPathMetaData
	{
		public static readonly bool NO_LOG = false;
		public static readonly bool LOG = true;

		public static readonly bool NO_PARALLEL = false;
		public static readonly bool PARALLEL = true;

		public static readonly int NO_BIND = 0x0000;
		public static readonly int BIND = 0x0100;

		public static readonly int MANUAL = 0;
		public static readonly int AUTO = 16;

		public static readonly int COMPLETE = 0;
		public static readonly int PARTIAL = 1;

		public static readonly int INIT_BUF_SIZE = 128 * 1024;
		public static readonly int CHAR_BUF_SIZE = 4096;
		public static readonly int BYTE_BUF_SIZE = 16384;

		private string schema;
		private string table;
		private string partition;
		private int columnCnt;
		private bool logFlag;
		private bool parallelFlag;
		private string clientCharset;

		private int bufferSize = INIT_BUF_SIZE;

		private string[] columnNames;
		private ixnefen.msg.TbColumnDesc[] columnMetas;

		public TbDirPathMetaData()
		{
			reset();
		}

		/// <param name="schema">schema name</param>
		/// <param name="table">table name</param>
		/// <param name="colName">array of column name</param>
		/// <param name="flag">cache log option</param>
		public TbDirPathMetaData(
			string schema, 
			string table, 
			string[] colName, 
			bool flag)
		{
			Schema = schema;
			Table = table;
			partition = "";
			columnNames = colName;
			logFlag = flag;

			columnCnt = colName.Length;
			for (int i = 0; i < columnCnt; i++)
			{
				setColumn(i + 1, colName[i]);
			}

		}

		public void checkDirPathMetaData()
		{
			if (schema == null || schema.Length == 0)
				throw ixnefen.err.TbError.newSQLException(
					ixnefen.err.TbError.MU_DPL_NO_SCHEMA);
			if (table == null || table.Length == 0)
				throw ixnefen.err.TbError.newSQLException(
					ixnefen.err.TbError.MU_DPL_NO_TABLE);
			if (columnNames == null)
				throw ixnefen.err.TbError.newSQLException(
					ixnefen.err.TbError.MU_DPL_NO_COLUMN_NAME);

			for (int i = 0 ; i < columnNames.Length; i++)
			{
				if (columnNames[i] == null || columnNames[i].Length == 0)
					throw ixnefen.err.TbError.newSQLException(
						ixnefen.err.TbError.MU_DPL_NO_COLUMN_NAME);
			}
		}

		private void checkParameterIndex(int i)
		{
			if (i < 1 || i > columnCnt)
				throw ixnefen.err.TbError.newSQLException(
					ixnefen.err.TbError.MU_INVALID_COLUMN_INDEX);
		}

		/// <summary>
		/// Sets buffer size
		/// </summary>
		public int BufferSize
		{
			get { return bufferSize; }
			set { bufferSize = value; }
		}

		/// <summary>
		/// Sets client char set
		/// </summary>
		public string ClientCharSet
		{
			get { return clientCharset; }
			set { clientCharset = value; }
		}

		/// <summary>
		/// Gets the Column in the specified column index 
		/// </summary>
		/// <param name="i">column index</param>
		/// <returns>the column name in array by index</returns>
		public string getColumn(int i)
		{
			if (columnNames == null)
				throw ixnefen.err.TbError.newSQLException(
					ixnefen.err.TbError.MU_DPL_NO_COLUMN_NAME);

			checkParameterIndex(i);
			return columnNames[i - 1];
		}

		/// <summary>
		/// Returns the column cnt
		/// </summary>
		public int ColumnCnt
		{
			get
			{
				return columnNames.Length;
			}
			set
			{
				columnCnt = value;
				if (columnNames == null) 
				{
					columnNames = new string[value];
					for (int i = 0 ; i < value ; i++)
					{
						columnNames[i] = "" ;
					}
				}
			}
		}

		/// <summary>
		/// Gets the column meta array
		/// </summary>
		/// <returns>the columnMetas</returns>
		public ixnefen.msg.TbColumnDesc[] ColumnMetas
		{
			get { return columnMetas; }
			set { columnMetas = value ; }
		}

		/// <summary>
		/// get data type
		/// </summary>
		/// <param name="i">parameter index</param>
		/// <returns>data type</returns>
		public int getDataType(int i)
		{
			checkParameterIndex(i);
			return columnMetas[i - 1].dataType;
		}

		private string getDBString(string token)
		{
			int start = token.IndexOf('"');
			int end = token.LastIndexOf('"');
			if (end > start)
				token = token.Substring(start + 1, end - start - 1);
			else
				token = token.ToUpper();

			return token;
		}

		/// <summary>
		/// Sets the log flag
		/// </summary>
		public bool LogFlag
		{
			get { return logFlag; }
			set { logFlag = value; }
		}

		/// <summary>
		/// Sets the schema 
		/// </summary>
		public string Schema
		{
			get { return schema; }
			set
			{
				if (value == null || value.Length == 0)
					throw ixnefen.err.TbError.newSQLException(
						ixnefen.err.TbError.MU_DPL_NO_SCHEMA);
				schema = getDBString(value);
			}
		}

		/// <summary>
		/// Sets the table
		/// </summary>
		public string Table
		{
			get { return table; }
			set
			{
				if (value == null || value.Length == 0)
					throw ixnefen.err.TbError.newSQLException(
						ixnefen.err.TbError.MU_DPL_NO_TABLE);
				table = getDBString(value);
			}
		}

		/// <summary>
		/// Sets the column at the specified column index
		/// </summary>
		/// <param name="i">column index</param>
		/// <param name="name">column name</param>
		public void setColumn(int i, string name)
		{
			if (columnNames == null)
				throw ixnefen.err.TbError.newSQLException(
					ixnefen.err.TbError.MU_DPL_NO_COLUMN_NAME);
			checkParameterIndex(i);
			columnNames[i-1] = getDBString(name);
		}

		/// <summary>
		/// Initializes all member variables 
		/// </summary>
		public void reset()
		{
			schema = null;
			table = null;
			partition = "";
			columnCnt = 0;
			logFlag = false;
			parallelFlag = false;
			clientCharset = null;
			columnNames = null;
			columnMetas = null;
		}

		/// <summary>
		/// Sets the partition
		/// </summary>
		public string Partition
		{
			get { return partition; }
			set
			{
				if (value == null)
					throw ixnefen.err.TbError.newSQLException(
						ixnefen.err.TbError.MU_DPL_NO_PARTITION);
				partition = getDBString(value);
			}
		}

		/// <summary>
		/// Sets the parallel flag
		/// </summary>
		public bool ParallelFlag
		{
			get { return parallelFlag; }
			set { parallelFlag = value; }
		}
	}
}
