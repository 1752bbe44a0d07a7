/*
 * Reads rows from a server cursor and maps public column positions onto column metadata and row
 * data. Public indexes are 1-based and are shifted past the hidden leading columns by
 * beginColumnIndex before they reach cols or a Row. read moves currentRowIndex forward one row at
 * a time and asks the statement for another chunk whenever the index passes rowsFetchedCnt. It
 * stops once setFetchCompleted has marked the fetch done or the statement's row limit is reached.
 * close releases the server cursor through closeCursor, clears all state with reset, and can also
 * dispose the statement. The update, insert and delete methods here throw instead of changing
 * data.
 */
using System;
using System.Collections;
using System.IO;
using ixnefen.comm;
using ixnefen.err;
using ixnefen.data;
using ixnefen.util;
using Brisania.DataAccess.Client;
namespace ixnefen.rset
{
	public abstract class TbResultSetBase: TbResultSet
	{
		/// <summary>
		/// Sentinel for csrID: read and checkRsetAndConnClosed treat -1 as "no result set", and
		/// reset restores it.
		/// </summary>
		public const int EMPTY_CURSOR_ID = - 1;
		protected internal BrisaniaCommand stmt;
		public virtual int BeginColumnIndex
		{
			get
			{
				return beginColumnIndex;
			}
			
		}
		public override Column[] Cols
		{
			get
			{
				return cols;
			}
			
		}
		/// <summary>
		/// Taken from the connection in the constructor and nulled by reset, so it is only usable
		/// between construction and close.
		/// </summary>
		protected internal DataTypeConverter typeConverter;
		/// <summary>
		/// Holds one entry per column, hidden ones included, so a 1-based public index i maps to
		/// cols[i + beginColumnIndex - 1].
		/// </summary>
		protected internal Column[] cols;
		protected internal int csrID = - 1;
		/// <summary>
		/// Count of all columns, hidden ones included; getColumnCount subtracts beginColumnIndex to
		/// get the visible count.
		/// </summary>
		protected internal int columnCount = - 1;
		/// <summary>
		/// Built lazily on the first lookup by name; reset clears it so that it is built again from
		/// fresh metadata.
		/// </summary>
		protected internal Hashtable columnNameMap;
		protected internal int beginColumnIndex;
		protected internal int currentFetchCount;
		protected internal int hiddenColumnCount;
		protected internal int fetchSize;
		protected internal bool lastColumnWasNull;
		/// <summary>
		/// -1 means no row has been read yet; read sets it to 0 on the first call and increments it
		/// afterwards.
		/// </summary>
		protected internal int currentRowIndex = - 1;
		protected internal int fetchDirection = ResultSetFetchDirection.FETCH_FORWARD;
		protected internal sbyte[] rowChunk;
		protected internal bool fetchComplete;
		/// <summary>
		/// Set only at the end of close, after reset has cleared it, so close runs its body once.
		/// </summary>
		protected internal bool isRsetClosed_Renamed_Field;
		/// <summary>
		/// Set by closeCursor, whether or not a close request was sent; read then returns false
		/// without fetching.
		/// </summary>
		protected internal bool isSvrCsrClosed;
		private bool closeStatementOnClose_Renamed_Field;
		private int preparedFetchCnt;
		private int mapDateToTimestamp;
		public virtual int CursorId
		{
			get
			{
				return csrID;
			}
			
		}
		public virtual int MapDateToTimestamp
		{
			get
			{
				return mapDateToTimestamp;
			}
			
		}
		public virtual int PreparedFetchCnt
		{
			
			set
			{
				preparedFetchCnt = value;
			}
			
			get
			{
				return preparedFetchCnt;
			}
			
		}
		public virtual bool FetchComplete
		{
			get
			{
				return fetchComplete;
			}
			
		}
		public virtual bool RsetClosed
		{
			get
			{
				return isRsetClosed_Renamed_Field;
			}
			
		}
		protected internal abstract Row CurrentRow
		{
			get;
			
		}
		
		protected internal abstract void  removeCurrentRow();
		
		/// <summary>
		/// Column positions: with hiddenColCount 2 and a rowid in use, beginColumnIndex becomes 3.
		/// With colCount 5, columnCount becomes 7 and getColumnCount returns 4.
		/// </summary>
		protected internal TbResultSetBase(BrisaniaCommand stmt, int cursorId, int colCount, int hiddenColCount): base(stmt.RealRsetType)
		{
			// Runs first so that the defaults it sets exist before the statement values below
			// replace fetchSize.
			InitBlock();
			if (Debug.TRACE)
			{
				Debug.logMethod("TbResultSetBase", this, stmt, Convert.ToString(cursorId), Convert.ToString(colCount), Convert.ToString(hiddenColCount));
			}
			
			this.stmt = stmt;
			csrID = cursorId;
			
			typeConverter = stmt.Connection.TypeConverter;
			columnCount = colCount + hiddenColCount;
			
			// The statement's direction and fetch size override the defaults, so setFetchSize on
			// the statement before execution carries into this result set.
			fetchDirection = stmt.getFetchDirection();
			fetchSize = stmt.getFetchSize();
			closeStatementOnClose_Renamed_Field = false;
			beginColumnIndex = hiddenColCount;
			hiddenColumnCount = hiddenColCount;

			if (stmt.RealRsetType != null)
			{
				beginColumnIndex = hiddenColCount + (stmt.RealRsetType.useRowId() ? 1:0);
			}
			
			// Fills cols with empty Column objects so every index is non-null before metadata is
			// filled in.
			makeColumnMetaArray(columnCount);
		}

		private void  InitBlock()
		{
			fetchSize = 50;
			mapDateToTimestamp = 2;
		}

		/// <summary>
		/// Maps each upper-cased visible column name to its 1-based position. The loop runs
		/// backwards, so when two names differ only by case, or are repeated, the earlier column
		/// overwrites the later one and wins. For example, columns A, b, B map "B" to 2.
		/// </summary>
		private void  buildColumnNameMap()
		{
			columnNameMap = new Hashtable();
			
			for (int i = getColumnCount() - 1; i >= 0; i--)
			{
				columnNameMap[cols[i + beginColumnIndex].Name.ToUpper()] = (System.Int32) (i + 1);
			}
		}
		
		/// <summary>
		/// Like the other row-change methods below, this always throws because this result set
		/// cannot be updated.
		/// </summary>
		public virtual void  cancelRowUpdates()
		{
			throw TbError.newSQLException(TbError.MU_ACTION_ON_NOT_UPDATABLE_RSET);
		}
		
		/// <summary>
		/// Accepts 1 through getColumnCount(). A negative visible count means no result set; 0,
		/// negative indexes and indexes past the count are invalid. With 4 visible columns, index 5
		/// throws.
		/// </summary>
		internal override void  checkColumnIndex(int index)
		{
			int curColumnCount = getColumnCount();
			if (curColumnCount < 0)
			{
				throw TbError.newSQLException(TbError.MU_NO_RESULT_SET_RETURNED);
				
			}

			if (index <= 0 || index > curColumnCount)
			{
				throw TbError.newSQLException(TbError.MU_INVALID_COLUMN_INDEX); 
			}
		}
		
		/// <summary>
		/// The order of the checks decides which error is reported when several hold: missing
		/// cursor first, then closed result set, exhausted server cursor, and closed connection.
		/// </summary>
		private void  checkRsetAndConnClosed()
		{
			if (csrID == - 1)
			{
				throw TbError.newSQLException(TbError.MU_NO_RESULT_SET_RETURNED);
			}
			if (isRsetClosed_Renamed_Field)
			{
				throw TbError.newSQLException(TbError.MU_RSET_ALREADY_CLOSED);
			}
			if (isSvrCsrClosed)
			{
				throw TbError.newSQLException(TbError.MU_RSET_EXHAUSTED);
			}
			if (stmt.Connection == null || stmt.Connection.isClosed())
			{
				throw TbError.newSQLException(TbError.MU_ACTION_ON_CLOSED_CONNECTION);
			}
		}

		/// <summary>
		/// Can be called again safely: a second call returns at once because of the closed flag.
		/// </summary>
		public override void  close()
		{
			if (Debug.TRACE)
			{
				Debug.logMethod("TbResultSetBase.close", this);
			}
			
			if (isRsetClosed_Renamed_Field)
			{
				return;
			}

			try
			{
				// Failures while closing the server cursor are swallowed and only logged when
				// tracing, so the local cleanup in finally still runs.
				closeCursor();
			}
			catch (Exception e)
			{
				if (Debug.TRACE)
				{
					Debug.log("TbResultSetBase.close (FAILED) : " + e.Message);
				}
				
			}
			finally
			{
				// The statement is captured before reset, because reset sets stmt to null.
				BrisaniaCommand stmtToClose = closeStatementOnClose_Renamed_Field ? stmt : null;
				reset();
				// Must come after reset, which sets the flag back to false.
				isRsetClosed_Renamed_Field = true;
				if (stmtToClose != null)
				{
					try
					{
						stmtToClose.Dispose();
					}
					catch (Exception)
					{
						// do nothing
					}
				}
			}
		}
		
		/// <summary>
		/// Decides whether the server still holds an open cursor and, if so, asks the connection to
		/// close it. The whole body runs under the object lock so that it runs once per cursor.
		/// </summary>
		public virtual void  closeCursor()
		{
			if (Debug.TRACE)
			{
				Debug.logMethod(this.GetType().Name, System.Reflection.MethodBase.GetCurrentMethod().Name);
			}

			lock (this)
			{
				if (Debug.TRACE)
				{
					Debug.logMethod("TbResultSetBase.closeCursor", this);
				}
				
				
				if (isSvrCsrClosed)
				{
					return ;
				}
				
				// No request is needed when read stopped at the statement's row limit or the
				// server reported the fetch complete. For example, with maxRows 10,
				// currentRowIndex 10 skips the request.
				bool noNeedToClose = (stmt.getMaxRows() != 0 && currentRowIndex >= stmt.getMaxRows()) || fetchComplete;
				
				BrisaniaConnection conn = stmt.Connection;
				ServerInfo si_Renamed = conn.ServerInfo;
				if (si_Renamed != null)
				{
					int majorVersion = si_Renamed.ProtocolMajorVersion;
					int minorVersion = si_Renamed.ProtocolMinorVersion;
					
					// For protocol major versions above 2, and for 2.x with a minor version below
					// 3, an outstanding locator forces an explicit close even after a complete
					// fetch.
					if (majorVersion > 2 || (majorVersion == 2 && minorVersion < 3))
					{
						noNeedToClose &= !haveLocator;
					}
					
					if (stmt != null && !noNeedToClose && System.Data.ConnectionState.Open == conn.connState)
					{
						conn.closeCursor(this, csrID);
						if (Debug.TRACE)
						{
							Debug.logMethod("TbResultSetBase.closeCursor[CLOSED]", this);
						}
					}
				}
				
				// Marked closed even when no request was sent or ServerInfo is null, so later
				// calls return early.
				isSvrCsrClosed = true;
			}
		}
		
		public virtual void  closeStatementOnClose()
		{
			closeStatementOnClose_Renamed_Field = true;
		}
		
		public virtual void  deleteRow()
		{
			throw TbError.newSQLException(TbError.MU_ACTION_ON_NOT_UPDATABLE_RSET);
		}
		
		/// <summary>
		/// The statement's fetch is expected to raise rowsFetchedCnt or set fetchComplete through
		/// setFetchCompleted; read loops on this call until one of them changes.
		/// </summary>
		protected internal virtual void  fetchRowsChunk()
		{
			if (Debug.TRACE)
			{
				Debug.logMethod(this.GetType().Name, System.Reflection.MethodBase.GetCurrentMethod().Name);
			}
			stmt.fetch(this);
		}
		
		public override int getBeginColumIndex()
		{
			return beginColumnIndex;
		}
		
		/// <summary>
		/// The number of visible columns: total columns minus beginColumnIndex. Before construction
		/// sets columnCount it is negative.
		/// </summary>
		public override int getColumnCount()
		{
			return columnCount - beginColumnIndex;
		}
		
		/// <summary>
		/// No index check here, unlike the metadata getters below, so callers must pass a valid
		/// 1-based index.
		/// </summary>
		protected internal override int getColumnDataType(int i)
		{
			return cols[i + beginColumnIndex - 1].getDataType;
		}
		
		/// <summary>
		/// Rows are indexed with i + beginColumnIndex, without the -1 that cols uses.
		/// </summary>
		private int getColumnLength(Row row, int i)
		{
			return row.getColumnLength(i + beginColumnIndex);
		}
		
		protected internal override int getColumnMaxLength(int i)
		{
			checkColumnIndex(i);
			return cols[i + beginColumnIndex - 1].MaxLength;
		}
		
		protected internal override System.String getColumnName(int i)
		{
			checkColumnIndex(i);
			return cols[i + beginColumnIndex - 1].Name;
		}
		
		protected internal override bool getColumnNullable(int i)
		{
			checkColumnIndex(i);
			return cols[i + beginColumnIndex - 1].Nullable;
		}

		private int getColumnOffset(Row row, int i)
		{
			return row.getColumnOffset(i + beginColumnIndex);
		}
		
		/// <summary>
		/// Name lookup is case-insensitive because both the map keys and the requested name are
		/// upper-cased; a null name is looked up as an empty string.
		/// </summary>
		private int getColumnPosByName(System.String columnName)
		{
			if (cols == null || getColumnCount() == 0)
			{
				throw TbError.newSQLException(TbError.MU_NO_RESULT_SET_RETURNED);
			}
			
			if (columnNameMap == null)
			{
				buildColumnNameMap();
			}
			
			object tmpObject = columnNameMap[columnName != null ? columnName.ToUpper():""];
			return (System.Int32) tmpObject;
		}
		
		protected internal override int getColumnPrecision(int i)
		{
			checkColumnIndex(i);
			return cols[i + beginColumnIndex - 1].Precision;
		}
		
		/// <summary>
		/// Reads from CurrentRow, so it is only meaningful after read has returned true.
		/// </summary>
		protected internal virtual sbyte[] getColumnRawData(int i)
		{
			return CurrentRow.getRawBytes(i + beginColumnIndex);
		}
		
		protected internal override int getColumnScale(int i)
		{
			checkColumnIndex(i);
			return cols[i + beginColumnIndex - 1].Scale;
		}

		protected internal override int getColumnSqlType(int i)
		{
			checkColumnIndex(i);
			return cols[i + beginColumnIndex - 1].SqlType;
		}
		
		public virtual System.String getCursorName()
		{
			throw TbError.newSQLException(TbError.UNSUPPORTED_OPERATION);
		}
		
		public virtual int getFetchDirection()
		{
			lock (this)
			{
				return fetchDirection;
			}
		}
		
		public int getFetchSize()
		{
			lock (this)
			{
				return fetchSize;
			}
		}
		
		// For Internal use only
		public int getHiddenColumnCount()
		{
			return hiddenColumnCount;
		}
		
		/// <summary>
		/// Returns the 1-based row number, or 0 when no row is positioned. For example,
		/// currentRowIndex 4 with 10 rows fetched gives 5; index 10 with 10 fetched gives 0.
		/// </summary>
		public virtual int getRow()
		{
			lock (this)
			{
				if (Debug.TRACE)
				{
					Debug.logMethod("TbResultSetBase.getRow", this, Convert.ToString(currentRowIndex));
				}
				
				if (rowsFetchedCnt == 0 || currentRowIndex < 0 || currentRowIndex >= rowsFetchedCnt)
				{
					return 0;
				}
				else
				{
					return currentRowIndex + 1;
				}
			}
		}
		
		/// <summary>
		/// Size 0 clears the buffer to null; any other size replaces rowChunk with a new zeroed
		/// array. The previous contents are not kept.
		/// </summary>
		public override sbyte[] getRowChunk(int size)
		{
			rowChunk = size == 0?null:new sbyte[size];
			return rowChunk;
		}
		
		private System.Object getRowChunk(Row row, int i)
		{
			return row.getRowChunk(i + beginColumnIndex);
		}
		
		// For Internal use only
		public virtual BrisaniaCommand getStatement()
		{
			return stmt;
		}
		
		/// <summary>
		/// True only for an empty result whose fetch has finished; while more chunks may come, an
		/// empty buffer does not count.
		/// </summary>
		protected internal virtual bool hasNoResultReturned()
		{
			return rowsFetchedCnt <= 0 && fetchComplete;
		}
		
		public virtual void  insertRow()
		{
			throw TbError.newSQLException(TbError.MU_ACTION_ON_NOT_UPDATABLE_RSET);
		}
		
		/// <summary>
		/// Always false, so callers cannot detect the end of the rows through this method; read's
		/// return value marks the end instead.
		/// </summary>
		public virtual bool isAfterLast()
		{
			return false;
		}
		
		/// <summary>
		/// An empty finished result is never "before first", even though currentRowIndex is still
		/// -1.
		/// </summary>
		public virtual bool isBeforeFirst()
		{
			lock (this)
			{
				if (Debug.TRACE)
				{
					Debug.logMethod("TbResultSetBase.isBeforeFirst", this);
				}

				return !(hasNoResultReturned()) && (currentRowIndex < 0);
			}
		}
		
		public virtual bool isFirst()
		{
			lock (this)
			{
				if (Debug.TRACE)
				{
					Debug.logMethod("TbResultSetBase.isFirst", this);
				}
				
				return !(hasNoResultReturned()) && (currentRowIndex == 0);
			}
		}
		
		/// <summary>
		/// Creates colCnt placeholder columns; the metadata in them is filled in elsewhere.
		/// </summary>
		private void  makeColumnMetaArray(int colCnt)
		{
			cols = new Column[colCnt];
			for (int i = 0; i < colCnt; i++)
			{
				cols[i] = new Column();
			}
		}

		public virtual void  moveToCurrentRow()
		{
			throw TbError.newSQLException(TbError.MU_ACTION_ON_NOT_UPDATABLE_RSET);
		}
		
		public virtual void  moveToInsertRow()
		{
			throw TbError.newSQLException(TbError.MU_ACTION_ON_NOT_UPDATABLE_RSET);
		}
		
		/// <summary>
		/// Moves to the next row. It throws when the result set is missing, closed or on a closed
		/// connection. It returns false once the server cursor is closed, the row limit is reached,
		/// or the fetch is complete with no row left.
		/// </summary>
		public override bool read()
		{
			if (Debug.TRACE)
			{
				Debug.logMethod("TbResultSetBase.Read", this, currentRowIndex);
			}
			
			if (csrID == - 1)
			{
				throw TbError.newSQLException(TbError.MU_NO_RESULT_SET_RETURNED);
			}
			if (isRsetClosed_Renamed_Field)
			{
				throw TbError.newSQLException(TbError.MU_RSET_ALREADY_CLOSED);
			}
			if (stmt.Connection == null || stmt.Connection.isClosed())
			{
				throw TbError.newSQLException(TbError.MU_ACTION_ON_CLOSED_CONNECTION);
			}

			// An exhausted server cursor ends reading with false instead of throwing, unlike
			// checkRsetAndConnClosed.
			if (isSvrCsrClosed)
			{
				return false;
			}
			
			if (currentRowIndex < 0)
			{
				currentRowIndex = 0;
			}
			else
			{
				++currentRowIndex;
			}
			
			// The limit is checked after the increment. With maxRows 3, the fourth call reaches
			// index 3, closes the cursor and returns false.
			if (stmt.getMaxRows() != 0 && currentRowIndex >= stmt.getMaxRows())
			{
				closeCursor();
				return false;
			}
			// Chunks are fetched one after another until the requested row is buffered. A fetch
			// that adds no rows and leaves fetchComplete false makes the loop call it again.
			while (currentRowIndex >= rowsFetchedCnt)
			{
				if (fetchComplete)
				{
					return false;
				}

				fetchRowsChunk();
			}
			
			return true;
		}
		
		public virtual void  refreshRow()
		{
			throw TbError.newSQLException(TbError.MU_ACTION_ON_NOT_UPDATABLE_RSET);
		}
		
		/// <summary>
		/// Returns every field to its unopened state so nothing keeps references to the statement,
		/// metadata or buffers. The closed flag is also cleared, so close sets it again afterwards.
		/// </summary>
		public override void  reset()
		{
			base.reset();
			
			if (columnNameMap != null)
			{
				columnNameMap.Clear();
				columnNameMap = null;
			}
			
			stmt = null;
			csrID = - 1;
			lastColumnWasNull = false;
			typeConverter = null;
			cols = null;
			rowChunk = null;
			fetchComplete = false;
			currentRowIndex = - 1;
			rowsFetchedCnt = 0;
			fetchDirection = ResultSetFetchDirection.FETCH_FORWARD;
			fetchSize = 50;
			isRsetClosed_Renamed_Field = false;
			closeStatementOnClose_Renamed_Field = false;
		}

		public virtual bool rowDeleted()
		{
			return false;
		}
		
		public virtual bool rowInserted()
		{
			return false;
		}
		
		public virtual bool rowUpdated()
		{
			return false;
		}
		
		/// <summary>
		/// Only bit 0 of the server's bitmap is used; for example, bitmap 0b10 leaves fetchComplete
		/// false and 0b11 sets it true.
		/// </summary>
		public override void  setFetchCompleted(int bitmap)
		{
			lock (this)
			{
				if (Debug.TRACE)
				{
					Debug.logMethod("TbResultSetBase.setFetchCompleted", this, Convert.ToString(bitmap, 2));
				}
				
				fetchComplete = TbCommon.getBitmapAt(0, bitmap);
			}
		}
		
		public virtual void  setFetchDirection(int direction)
		{
			lock (this)
			{
				if (Debug.TRACE)
				{
					Debug.logMethod("TbResultSetBase.setFetchDirection", this, Convert.ToString(direction));
				}
				
				// FETCH_UNKNOWN is stored as FETCH_FORWARD; any value other than the three listed
				// is rejected.
				switch (direction)
				{
					
					case ResultSetFetchDirection.FETCH_FORWARD: 
					case ResultSetFetchDirection.FETCH_UNKNOWN: 
						fetchDirection = ResultSetFetchDirection.FETCH_FORWARD;
						break;
					
					case ResultSetFetchDirection.FETCH_REVERSE: 
						fetchDirection = ResultSetFetchDirection.FETCH_REVERSE;
						break;
					
					default: 
						throw TbError.newSQLException(TbError.MU_INVALID_PARAMETER);
					
				}
			}
		}
		
		public virtual void  setFetchSize(int rows)
		{
			lock (this)
			{
				// 0 restores the default of 50 rows; negative values throw and leave the current
				// size unchanged.
				if (rows == 0)
				{
					fetchSize = 50;
					return ;
				}
				
				if (rows > 0)
				{
					fetchSize = rows;
					return ;
				}
				
				throw TbError.newSQLException(TbError.INTERNAL_MU_INVALID_PARAMETER_FETCH_SIZE);
			}
		}
		
		/// <summary>
		/// Stores the null flag so that wasNull reports the last column read, and also returns it
		/// to the caller.
		/// </summary>
		protected internal virtual bool setLastColumnIsNull(Row currentRow, int i)
		{
			return lastColumnWasNull = currentRow.isNull(i + beginColumnIndex);
		}
		
		/// <summary>
		/// Reports only whether rows have been buffered; it does not depend on the cursor position.
		/// </summary>
		public bool hasRow()
		{
			if (rowsFetchedCnt > 0)
				return true;
			else
				return false;
		}
		
		/// <summary>
		/// The indexed array update reports an unsupported operation, while the name-based overload
		/// reports a result set that cannot be updated.
		/// </summary>
		public virtual void  updateArray(int i, System.Array x)
		{
			throw TbError.newSQLException(TbError.UNSUPPORTED_OPERATION);
		}
		
		public virtual void  updateArray(System.String label, System.Array x)
		{
			throw TbError.newSQLException(TbError.MU_ACTION_ON_NOT_UPDATABLE_RSET);
		}
		
		public virtual void  updateAsciiStream(int i, Stream stream, int len)
		{
			throw TbError.newSQLException(TbError.MU_ACTION_ON_NOT_UPDATABLE_RSET);

		}
		
		public virtual void  updateAsciiStream(System.String label, Stream x, int length)
		{
			throw TbError.newSQLException(TbError.MU_ACTION_ON_NOT_UPDATABLE_RSET);
		}
		
		public virtual void  updateBigDecimal(int i, decimal x)
		{
			throw TbError.newSQLException(TbError.MU_ACTION_ON_NOT_UPDATABLE_RSET);
		}
		
		public virtual void  updateBigDecimal(System.String label, decimal x)
		{
			throw TbError.newSQLException(TbError.MU_ACTION_ON_NOT_UPDATABLE_RSET);
		}
		
		public virtual void  updateBinaryStream(int i, Stream x, int length)
		{
			throw TbError.newSQLException(TbError.MU_ACTION_ON_NOT_UPDATABLE_RSET);
		}
		
		public virtual void  updateBinaryStream(System.String label, Stream x, int length)
		{
			throw TbError.newSQLException(TbError.MU_ACTION_ON_NOT_UPDATABLE_RSET);
		}
		
		public virtual void  updateBlob(int i, byte[] x)
		{
			throw TbError.newSQLException(TbError.MU_ACTION_ON_NOT_UPDATABLE_RSET);
		}
		
		public virtual void updateBlob(System.String label, byte[] x)
		{
			throw TbError.newSQLException(TbError.MU_ACTION_ON_NOT_UPDATABLE_RSET);
		}
		
		public virtual void  updateBoolean(int i, bool x)
		{
			throw TbError.newSQLException(TbError.MU_ACTION_ON_NOT_UPDATABLE_RSET);
		}
		
		public virtual void  updateBoolean(System.String label, bool x)
		{
			throw TbError.newSQLException(TbError.MU_ACTION_ON_NOT_UPDATABLE_RSET);
		}
		
		public virtual void  updateByte(int i, sbyte x)
		{
			throw TbError.newSQLException(TbError.MU_ACTION_ON_NOT_UPDATABLE_RSET);
		}
		
		public virtual void  updateByte(System.String label, sbyte x)
		{
			throw TbError.newSQLException(TbError.MU_ACTION_ON_NOT_UPDATABLE_RSET);
		}
		
		public virtual void  updateBytes(int i, sbyte[] x)
		{
			throw TbError.newSQLException(TbError.MU_ACTION_ON_NOT_UPDATABLE_RSET);
		}
		
		public virtual void updateBytes(System.String label, sbyte[] x)
		{
			throw TbError.newSQLException(TbError.MU_ACTION_ON_NOT_UPDATABLE_RSET);
		}
		
		public virtual void  updateCharacterStream(int i, StreamReader x, int length)
		{
			throw TbError.newSQLException(TbError.MU_ACTION_ON_NOT_UPDATABLE_RSET);
		}
		
		public virtual void  updateCharacterStream(System.String label, StreamReader x, int length)
		{
			throw TbError.newSQLException(TbError.MU_ACTION_ON_NOT_UPDATABLE_RSET);
		}
		
		public virtual void  updateClob(int i, char[] x)
		{
			throw TbError.newSQLException(TbError.MU_ACTION_ON_NOT_UPDATABLE_RSET);
		}
		
		public virtual void updateClob(System.String label, char[] x)
		{
			throw TbError.newSQLException(TbError.MU_ACTION_ON_NOT_UPDATABLE_RSET);
		}
		
		public virtual void updateDate(int i, ref DateTime x)
		{
			throw TbError.newSQLException(TbError.MU_ACTION_ON_NOT_UPDATABLE_RSET);
		}
		
		public virtual void updateDate(System.String label, ref DateTime x)
		{
			throw TbError.newSQLException(TbError.MU_ACTION_ON_NOT_UPDATABLE_RSET);
		}
		
		public virtual void  updateDouble(int i, double x)
		{
			throw TbError.newSQLException(TbError.MU_ACTION_ON_NOT_UPDATABLE_RSET);
		}
		
		public virtual void  updateDouble(System.String label, double x)
		{
			throw TbError.newSQLException(TbError.MU_ACTION_ON_NOT_UPDATABLE_RSET);
		}
		
		public virtual void  updateFloat(int i, float x)
		{
			throw TbError.newSQLException(TbError.MU_ACTION_ON_NOT_UPDATABLE_RSET);
		}
		
		public virtual void  updateFloat(System.String label, float x)
		{
			throw TbError.newSQLException(TbError.MU_ACTION_ON_NOT_UPDATABLE_RSET);
		}
		
		public virtual void  updateInt(int i, int x)
		{
			throw TbError.newSQLException(TbError.MU_ACTION_ON_NOT_UPDATABLE_RSET);
		}
		
		public virtual void  updateInt(System.String label, int x)
		{
			throw TbError.newSQLException(TbError.MU_ACTION_ON_NOT_UPDATABLE_RSET);
		}
		
		public virtual void  updateLong(int i, long x)
		{
			throw TbError.newSQLException(TbError.MU_ACTION_ON_NOT_UPDATABLE_RSET);
		}
		
		public virtual void  updateLong(System.String label, long x)
		{
			throw TbError.newSQLException(TbError.MU_ACTION_ON_NOT_UPDATABLE_RSET);
		}
		
		public virtual void  updateNull(int i)
		{
			throw TbError.newSQLException(TbError.MU_ACTION_ON_NOT_UPDATABLE_RSET);
		}
		
		public virtual void  updateNull(System.String label)
		{
			throw TbError.newSQLException(TbError.MU_ACTION_ON_NOT_UPDATABLE_RSET);
		}
		
		/// <summary>
		/// Passes scale 0 to the three-argument overload, so a subclass that overrides that
		/// overload handles both.
		/// </summary>
		public virtual void  updateObject(int i, System.Object x)
		{
			updateObject(i, x, 0);
		}
		
		public virtual void  updateObject(int i, System.Object x, int scale)
		{
			throw TbError.newSQLException(TbError.MU_ACTION_ON_NOT_UPDATABLE_RSET);
		}
		
		public virtual void  updateObject(System.String label, System.Object x)
		{
			throw TbError.newSQLException(TbError.MU_ACTION_ON_NOT_UPDATABLE_RSET);
		}
		
		public virtual void  updateObject(System.String label, System.Object x, int scaleOrLength)
		{
			throw TbError.newSQLException(TbError.MU_ACTION_ON_NOT_UPDATABLE_RSET);
		}
		
		public virtual void  updateRow()
		{
			throw TbError.newSQLException(TbError.MU_ACTION_ON_NOT_UPDATABLE_RSET);
		}
		
		public virtual void  updateShort(int i, short x)
		{
			throw TbError.newSQLException(TbError.MU_ACTION_ON_NOT_UPDATABLE_RSET);
		}
		
		public virtual void  updateShort(System.String label, short x)
		{
			throw TbError.newSQLException(TbError.MU_ACTION_ON_NOT_UPDATABLE_RSET);
		}
		
		public virtual void  updateString(int i, System.String x)
		{
			throw TbError.newSQLException(TbError.MU_ACTION_ON_NOT_UPDATABLE_RSET);
		}
		
		public virtual void  updateString(System.String label, System.String x)
		{
			throw TbError.newSQLException(TbError.MU_ACTION_ON_NOT_UPDATABLE_RSET);
		}
		
		public virtual void  updateTime(int i, ref DateTime x)
		{
			throw TbError.newSQLException(TbError.MU_ACTION_ON_NOT_UPDATABLE_RSET);
		}
		
		public virtual void  updateTime(System.String label, ref DateTime x)
		{
			throw TbError.newSQLException(TbError.MU_ACTION_ON_NOT_UPDATABLE_RSET);
		}
		
		public virtual void  updateTimestamp(int i, ref DateTime x)
		{
			throw TbError.newSQLException(TbError.MU_ACTION_ON_NOT_UPDATABLE_RSET);
		}
		
		public virtual void  updateTimestamp(System.String label, ref DateTime x)
		{
			throw TbError.newSQLException(TbError.MU_ACTION_ON_NOT_UPDATABLE_RSET);
		}
		
		/// <summary>
		/// Timestamp updates by index or name also throw, as with every other update method here.
		/// </summary>
		public override void  updateTbTimestamp(int i, TbTimestamp x)
		{
			throw TbError.newSQLException(TbError.MU_ACTION_ON_NOT_UPDATABLE_RSET);
		}
		
		public override void  updateTbTimestamp(string label, TbTimestamp x)
		{
			throw TbError.newSQLException(TbError.MU_ACTION_ON_NOT_UPDATABLE_RSET);
		}

		/// <summary>
		/// Reflects only the most recent setLastColumnIsNull call; reset clears it to false.
		/// </summary>
		public virtual bool wasNull()
		{
			lock (this)
			{
				if (Debug.TRACE)
				{
					Debug.logMethod("TbResultSetBase.wasNull", this);
				}
				
				return lastColumnWasNull;
			}
		}
	}
}
