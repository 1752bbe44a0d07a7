/*
 * Collects one row of typed column values at a time, writes them into a direct path load buffer
 * and hands that buffer to the server through the connection. The constructor sizes the binder
 * array from the metadata's column count and gets a writer sized from BufferSize. It then prepares
 * the load in parallel mode when the parallel flag is set or a partition is named, and in normal
 * mode otherwise. Callers set every column with a setX method, which stores the value and records
 * a binder and a length for that column. loadStream or loadStreamBatch then has each binder append
 * its column to the writer and sends the buffer. Every server call checks that the connection is
 * open first and runs inside a lock on the connection.
 */
using System;

using Brisania.DataAccess.Client;
using ixnefen.dpl.binder;
using ixnefen.comm;
namespace ixnefen.dpl
{
	/// <summary>
	/// Collects row values and sends them as a direct path load stream.
	/// </summary>
	public class TbDirPathStream
	{
		/// <summary>
		/// loadStream and loadStreamBatch reset returnCode to DPL_BIND_STREAM, then return whatever
		/// setReturnCode stored during the server call; if nothing stores a value, the caller gets
		/// DPL_BIND_STREAM back.
		/// </summary>
		public static readonly int DPL_BIND_STREAM = -1;
		public static readonly int DPL_LOAD_STREAM_SUCCESS = 0;
		public static readonly int DPL_LOAD_STREAM_NEED_DATA = 1;
		public static readonly int DPL_LOAD_STREAM_NO_DATA = 2;
		public static readonly int DPL_LOAD_STREAM_FAIL = 3;

		/// <summary>
		/// Action values for dataSave, which passes them to the server unchanged.
		/// </summary>
		public static readonly int SQL_DPL_DATASAVE_SAVE_ONLY = 0;
		public static readonly int SQL_DPL_DATASAVE_FINISH = 1;

		/// <summary>
		/// hasBindData reports row data only when the writer holds more than this many bytes.
		/// </summary>
		public static readonly int DPL_PARAM_INFO_OFFSET = 24;

		/// <summary>
		/// returnCode and rowCnt describe one load call and are reset by initReturnInfo;
		/// totalRowCnt only grows through addTotalRowCnt after the constructor zeroes it.
		/// </summary>
		private int returnCode;
		private int rowCnt;
		private int totalRowCnt = 0;
		private BrisaniaConnection conn;
		private TbDirPathMetaData metaData;
		/// <summary>
		/// Fixed at construction from meta.ColumnCnt, which returns columnNames.Length; every
		/// per-column array below is sized by it.
		/// </summary>
		private int bindParamCnt;
		/// <summary>
		/// Allocated by prepare or prepareParallel; the constructor always runs one of them, so the
		/// setters can index it.
		/// </summary>
		private int[] paramLength;
		private TbStreamDataWriter writer;
		/// <summary>
		/// Each value array is created on first use by its setter. A column's value is read from
		/// the array that its binder points at, so only the type set last for that column counts.
		/// setByte and setShort also store into paramInt.
		/// </summary>
		private int[] paramInt;
		private long[] paramLong;
		private short[] paramShort;
		private float[] paramFloat;
		private double[] paramDouble;
		private Decimal[] paramDecimal;
		private string[] paramString;
		private TimeSpan[] paramTimeSpan;
		private DateTime[] paramDateTime;//timestamp
		private sbyte[][] paramBytes;
		private object[] paramObject;
		/// <summary>
		/// One entry per column; a null entry marks an unbound column, and copyStream rejects it.
		/// </summary>
		private DPLBinder[] binder;

		/// <summary>
		/// Shared binder instances, so each set call assigns a reference and never allocates a
		/// binder.
		/// </summary>
		private readonly DPLBinder staticNullDPLBinder = StaticDPLBinder.nullDPLBinder;
		private readonly DPLBinder staticStringDPLBinder = StaticDPLBinder.stringDPLBinder;
		private readonly DPLBinder staticIntDPLBinder = StaticDPLBinder.intDPLBinder;
		private readonly DPLBinder staticLongDPLBinder = StaticDPLBinder.longDPLBinder;
		private readonly DPLBinder staticFloatDPLBinder = StaticDPLBinder.floatDPLBinder;
		private readonly DPLBinder staticDoubleDPLBinder = StaticDPLBinder.doubleDPLBinder;
		private readonly DPLBinder staticDecimalDPLBinder = StaticDPLBinder.DecimalDPLBinder;
		private readonly DPLBinder staticDateTimeDPLBinder = StaticDPLBinder.dateTimeDPLBinder;
		private readonly DPLBinder staticTimeSpanDPLBinder = StaticDPLBinder.timeSpanDPLBinder;
		private readonly DPLBinder staticBytesDPLBinder = StaticDPLBinder.bytesDPLBinder;
		private readonly DPLBinder staticEmptyLOBDPLBinder = StaticDPLBinder.emptyLOBDPLBinder;

		public TbDirPathStream(BrisaniaConnection connection, TbDirPathMetaData meta)
		{

			if (Debug.TRACE)
			{
				Debug.logMethod("TbDirPathStream", this, connection, meta);
			}
			conn = connection;
			metaData = meta;
			bindParamCnt = meta.ColumnCnt;
			binder = new DPLBinder[bindParamCnt];

			// The writer's buffer size comes from the metadata, which defaults to INIT_BUF_SIZE
			// (128 KiB).
			TbStream stream = conn.IxneFen.Stream;
			writer = stream.createDirPathWriter(meta.BufferSize);

			writer.clearDPLBuffer();
			totalRowCnt = 0;
			initReturnInfo();

			if( (metaData.ParallelFlag) || 
				(metaData.Partition != null && metaData.Partition.Length > 0) )
			{
				ixnefen.data.ServerInfo serverInfo = connection.ServerInfo;
				// Major and minor protocol versions are packed as major*100+minor. For example,
				// 2.4 gives 204 and throws, while 2.5 gives 205 and is allowed.
				if (serverInfo.ProtocolMajorVersion * 100 + serverInfo.ProtocolMinorVersion < 205 )
				{
					throw ixnefen.err.TbError.newSQLException(ixnefen.err.TbError.MU_UNSUPPORTED_OPERATION_PARALLEL_DPL);
				}
				prepareParallel();
			}
			else 
			{ 
				prepare();
			}
		}

		public void abort()
		{
			if (conn.isClosed())
			{
				throw ixnefen.err.TbError.newSQLException(
					ixnefen.err.TbError.MU_ACTION_ON_CLOSED_CONNECTION);
			}

			lock (conn)
			{
				conn.IxneFen.dirPathAbort();
			}
		}

		public void addTotalRowCnt(int count)
		{
			this.totalRowCnt += count;
		}

		public int TotalRowCnt
		{
			get { return totalRowCnt; }
		}

		/// <summary>
		/// Column indexes are 1-based here and are checked against the metadata's current
		/// column-name count.
		/// </summary>
		protected void checkParameterIndex(int i)
		{
			if (i < 1 || i > metaData.ColumnCnt)
			{
				throw ixnefen.err.TbError.newSQLException(
					ixnefen.err.TbError.MU_INVALID_COLUMN_INDEX);
			}
		}

		/// <summary>
		/// Only the reference and struct arrays plus the binders are cleared; the int, long, float
		/// and double arrays keep their old values. Because every binder becomes null, copyStream
		/// refuses the next row until every column is set again.
		/// </summary>
		public void clearBindData()
		{
			clearArray(paramDecimal);
			clearArray(paramString);
			clearArray(paramDateTime);
			clearArray(paramTimeSpan);
			clearArray(paramBytes);
			clearArray(paramObject);
			clearArray(binder);
		}

		/// <summary>
		/// default(T) is null for reference types and zero for structs; a null array is skipped
		/// because the arrays are created lazily.
		/// </summary>
		private void clearArray<T>(T[] array)
		{
			if (array == null)
			{
				return;
			}
			for (int i = 0; i < array.Length; i++)
			{
				array[i] = default(T);
			}
		}

		/// <summary>
		/// reset drops the connection and writer and also resets the metadata object the caller
		/// passed in, so neither this stream nor that metadata keeps its settings after close.
		/// </summary>
		public void close()
		{
			reset();
		}

		/// <summary>
		/// Writes the columns in index order, passing each binder its 0-based index and the
		/// recorded length. Any failure, including an unbound column, clears the writer's DPL
		/// buffer before rethrowing, so a half-written row does not stay behind.
		/// </summary>
		private void copyStream()
		{
			try
			{
				for (int i = 0; i < bindParamCnt; i++)
				{
					if (binder[i] == null)
					{
						throw ixnefen.err.TbError.newSQLException(
							ixnefen.err.TbError.MU_ALL_PARAM_NOT_BOUND);
					}
					binder[i].bind(conn, this, writer, i, paramLength[i]);
				}
			}
			catch (Exception e)
			{
				writer.clearDPLBuffer();
				throw e;
			}
		}

		/// <summary>
		/// dataSave, dirPathLoadStream, finish, flushRow and abort share one pattern: throw on a
		/// closed connection, then make the server call while holding the connection's lock.
		/// </summary>
		public void dataSave(int action)
		{
			if (conn.isClosed())
			{
				throw ixnefen.err.TbError.newSQLException(
					ixnefen.err.TbError.MU_ACTION_ON_CLOSED_CONNECTION);
			}

			lock (conn)
			{
				conn.IxneFen.dirPathDataSave(action);
			}
		}

		public void dirPathLoadStream(TbStreamDataWriter dplStreamWriter, int partialFlag)
		{
			if (conn.isClosed())
			{
				throw ixnefen.err.TbError.newSQLException(
					ixnefen.err.TbError.MU_ACTION_ON_CLOSED_CONNECTION);
			}

			lock (conn)
			{
				conn.IxneFen.dirPathLoadStream(this, dplStreamWriter, partialFlag);
			}
		}

		public void finish()
		{
			if (conn.isClosed())
			{
				throw ixnefen.err.TbError.newSQLException(
					ixnefen.err.TbError.MU_ACTION_ON_CLOSED_CONNECTION);
			}

			lock (conn)
			{
				conn.IxneFen.dirPathFinish();
			}
		}

		public void flushRow()
		{
			if (conn.isClosed())
			{
				throw ixnefen.err.TbError.newSQLException(
					ixnefen.err.TbError.MU_ACTION_ON_CLOSED_CONNECTION);
			}

			lock (conn)
			{
				conn.IxneFen.dirPathFlushRow();
			}
		}

		public int BindDataSize
		{
			get { return writer.BufferedDataSize; }
		}

		public DPLBinder[] Binder
		{
			get { return binder; }
		}

		public TbDirPathMetaData DPLMetaData
		{
			get { return metaData; }
		}

		public TbStreamDataWriter DPLStreamDataWriter
		{
			get { return writer; }
		}

		/// <summary>
		/// The getters take 0-based indexes, matching the paramIndex that copyStream gives the
		/// binders, while the setters take 1-based indexes.
		/// </summary>
		public Decimal getParamDecimal(int columnIndex)
		{
			return paramDecimal[columnIndex];
		}

		public sbyte[] getParamBytes(int columnIndex)
		{
			return paramBytes[columnIndex];
		}

		public DateTime getParamDateTime(int columnIndex)
		{
			return paramDateTime[columnIndex];
		}

		public double getParamDouble(int columnIndex)
		{
			return paramDouble[columnIndex];
		}

		public float getParamFloat(int columnIndex)
		{
			return paramFloat[columnIndex];
		}

		public int getParamInt(int columnIndex)
		{
			return paramInt[columnIndex];
		}

		public int getParamLength(int columnIndex)
		{
			return paramLength[columnIndex];
		}

		public long getParamLong(int columnIndex)
		{
			return paramLong[columnIndex];
		}

		public object getParamObject(int columnIndex)
		{
			return paramObject[columnIndex];
		}

		public string getParamString(int columnIndex)
		{
			return paramString[columnIndex];
		}

		public TimeSpan getParamTimeSpan(int columnIndex)
		{
			return paramTimeSpan[columnIndex];
		}

		public int ReturnCode
		{
			get { return returnCode; }
		}
		
		public int RowCnt
		{
			get { return rowCnt; }
		}

		public bool hasBindData()
		{
			return writer.BufferedDataSize > DPL_PARAM_INFO_OFFSET;
		}

		private void initReturnInfo()
		{
			returnCode = DPL_BIND_STREAM;
			rowCnt = 0;
		}

		/// <summary>
		/// Appends the current row and sends the buffer at once as COMPLETE, so each call costs one
		/// round trip.
		/// </summary>
		public int loadStream()
		{
			initReturnInfo();
			copyStream();
			dirPathLoadStream(writer, TbDirPathMetaData.COMPLETE);
			return returnCode;
		}

		/// <summary>
		/// flag combines BIND (0x0100) and AUTO (16). With BIND|AUTO (0x0110), the row is appended
		/// and sent only once the buffer exceeds BufferSize: with the default size, 131073 bytes
		/// sends and 131072 does not. Without AUTO, whatever is buffered is sent. A flag of 0 sends
		/// the buffer without adding a row.
		/// </summary>
		public int loadStreamBatch(int flag)
		{
			initReturnInfo();
			if ((flag & TbDirPathMetaData.BIND) != 0)
			{
				copyStream();
			}
			if ((flag & TbDirPathMetaData.AUTO) != 0)
			{
				if (Debug.TRACE)
				{
					Debug.logMethod("TbDirPathStream.loadStreamBatch"
							, new string[] { "isComplete, data, buffer" }
							, writer.BufferedDataSize > metaData.BufferSize
							, writer.BufferedDataSize.ToString()
							, metaData.BufferSize.ToString());
				}
				if (writer.BufferedDataSize > metaData.BufferSize)
				{
					dirPathLoadStream(writer, TbDirPathMetaData.COMPLETE);
				}
			}
			else
			{
				dirPathLoadStream(writer, TbDirPathMetaData.COMPLETE);
			}
			return returnCode;
		}

		/// <summary>
		/// Validates the metadata before allocating paramLength and asking the server to start a
		/// normal load; prepareParallel follows the same steps for the parallel load.
		/// </summary>
		public void prepare() 
		{
			if (conn.isClosed())
			{
				throw ixnefen.err.TbError.newSQLException(
					ixnefen.err.TbError.MU_ACTION_ON_CLOSED_CONNECTION);
			}

			metaData.checkDirPathMetaData();
			
			paramLength = new int[bindParamCnt];

			if (conn.isClosed())
			{
				throw ixnefen.err.TbError.newSQLException(
					ixnefen.err.TbError.MU_ACTION_ON_CLOSED_CONNECTION);
			}

			lock (conn)
			{
				conn.IxneFen.dirPathPrepare( this) ;
			}
		}

		public void prepareParallel()
		{
			if (conn.isClosed())
			{
				throw ixnefen.err.TbError.newSQLException(
					ixnefen.err.TbError.MU_ACTION_ON_CLOSED_CONNECTION);
			} 
			
			metaData.checkDirPathMetaData();

			if (conn.isClosed())
			{
				throw ixnefen.err.TbError.newSQLException(
					ixnefen.err.TbError.MU_ACTION_ON_CLOSED_CONNECTION);
			}

			paramLength = new int[bindParamCnt];
			
			lock (conn)
			{
				conn.IxneFen.dirPathPrepareParallel( this) ;
			}
		}

		/// <summary>
		/// Also called by close; clears the caller's metadata through metaData.reset before
		/// dropping the reference.
		/// </summary>
		private void reset()
		{
			conn = null;
			writer = null;
			paramLength = null;
			if (metaData != null)
			{
				metaData.reset();
				metaData = null;
			}
		}

		public void setDecimal(int i, Decimal x)
		{
			if (Debug.TRACE)
			{
				Debug.logMethod("TbDirPathStream.setDecimal", this, i.ToString(), x);
			}
			checkParameterIndex(i);
			if (paramDecimal == null)
			{
				paramDecimal = new Decimal[bindParamCnt];
			}
			// A recorded length of 0 is used for the fixed-size types; the Decimal, DateTime and
			// Bytes binders compute their own sizes.
			paramLength[i-1] = 0;
			paramDecimal[i-1] = x;
			binder[i-1] = staticDecimalDPLBinder;
		}

		public void setBoolean(int i, bool x)
		{
			if (Debug.TRACE)
			{
				Debug.logMethod("TbDirPathStream.setBoolean", this, i.ToString(), x);
			}
			checkParameterIndex(i);
			if (paramString == null)
			{
				paramString = new string[bindParamCnt];
			}
			// A boolean travels as the string "1" or "0", and its recorded length is 20 rather
			// than the string's length.
			paramLength[i-1] = 20;
			paramString[i-1] = x ? "1" : "0";
			binder[i-1] = staticStringDPLBinder;
		}

		public void setByte(int i, byte x)
		{
			if (Debug.TRACE)
			{
				Debug.logMethod("TbDirPathStream.setByte", this, i.ToString(), x);
			}
			checkParameterIndex(i);
			if (paramInt == null)
			{
				paramInt = new int[bindParamCnt];
			}
			// setByte records length 1, while setShort and setInt record 0, even though all three
			// store into paramInt.
			paramLength[i-1] = 1;
			paramInt[i-1] = x;
			binder[i-1] = staticIntDPLBinder;
		}

		public void setBytes(int i, sbyte[] x)
		{
			if (Debug.TRACE)
			{
				Debug.logMethod("TbDirPathStream.setBytes", this, i.ToString(), x);
			}
			// A null array becomes a NULL column before the index check; setNull performs that
			// check itself.
			if (x == null)
			{
				setNull(i);
				return;
			}

			checkParameterIndex(i);
			if (paramBytes == null)
			{
				paramBytes = new sbyte[bindParamCnt][];
			}
			paramLength[i-1] = x.Length;
			paramBytes[i-1] = x;
			binder[i-1] = staticBytesDPLBinder;
		}

		public void setDateTime(int i, DateTime x)
		{
			if (Debug.TRACE)
			{
				Debug.logMethod("TbDirPathStream.setDateTime", this, i.ToString(), x);
			}
			checkParameterIndex(i);
			if (paramDateTime == null)
			{
				paramDateTime = new DateTime[bindParamCnt];
			}
			paramLength[i-1] = 0;
			paramDateTime[i-1] = x;
			binder[i-1] = staticDateTimeDPLBinder;
		}

		public void setDouble(int i, double x)
		{
			if (Debug.TRACE)
			{
				Debug.logMethod("TbDirPathStream.setDouble", this, i.ToString(), x.ToString());
			}
			checkParameterIndex(i);
			if (paramDouble == null)
			{
				paramDouble = new double[bindParamCnt];
			}
			paramLength[i-1] = 0;
			paramDouble[i-1] = x;
			binder[i-1] = staticDoubleDPLBinder;
		}

		public void setEmptyLob(int i)
		{
			if (Debug.TRACE)
			{
				Debug.logMethod("TbDirPathStream.setEmptyLob", this, i.ToString());
			}
			checkParameterIndex(i);
			int dataType = metaData.getDataType(i);
			// Only the column types 12, 13 and 20 in the server metadata are accepted. No value is
			// stored, and the recorded length is -1.
			if (dataType != 12 && dataType != 13 && dataType != 20)
			{
				throw ixnefen.err.TbError.newSQLException(
					ixnefen.err.TbError.INTERNAL_UNSUPPORTED_DATA_TYPE);
			}
			paramLength[i-1] = -1;
			binder[i-1] = staticEmptyLOBDPLBinder;
		}

		public void setFloat(int i, float x)
		{
			if (Debug.TRACE)
			{
				Debug.logMethod("TbDirPathStream.setFloat", this, i.ToString(), x.ToString());
			}
			checkParameterIndex(i);
			if (paramFloat == null)
			{
				paramFloat = new float[bindParamCnt];
			}
			paramLength[i-1] = 0;
			paramFloat[i-1] = x;
			binder[i-1] = staticFloatDPLBinder;
		}

		public void setInt(int i, int x)
		{
			if (Debug.TRACE)
			{
				Debug.logMethod("TbDirPathStream.setInt", this, i.ToString(), x.ToString());
			}
			checkParameterIndex(i);
			if (paramInt == null)
			{
				paramInt = new int[bindParamCnt];
			}
			paramLength[i-1] = 0;
			paramInt[i-1] = x;
			binder[i-1] = staticIntDPLBinder;
		}

		public void setLong(int i, long x)
		{
			if (Debug.TRACE)
			{
				Debug.logMethod("TbDirPathStream.setLong", this, i.ToString(), x.ToString());
			}
			checkParameterIndex(i);
			if (paramLong == null)
			{
				paramLong = new long[bindParamCnt];
			}
			paramLength[i-1] = 0;
			paramLong[i-1] = x;
			binder[i-1] = staticLongDPLBinder;
		}

		/// <summary>
		/// Only the binder and length change, so a value left in a type array is ignored until that
		/// type is set again.
		/// </summary>
		public void setNull(int i)
		{
			if (Debug.TRACE)
			{
				Debug.logMethod("TbDirPathStream.setNull", this, i.ToString());
			}
			checkParameterIndex(i);
			paramLength[i-1] = 0;
			binder[i-1] = staticNullDPLBinder;
		}

		public void setReturnCode(int code)
		{
			returnCode = code;
		}

		public void addRowCnt(int count)
		{
			rowCnt += count;
		}

		public void setShort(int i, short x)
		{
			if (Debug.TRACE)
			{
				Debug.logMethod("TbDirPathStream.setShort", this, i.ToString(), x.ToString());
			}
			checkParameterIndex(i);
			if (paramInt == null)
			{
				paramInt = new int[bindParamCnt];
			}
			paramLength[i-1] = 0;
			paramInt[i-1] = x;
			binder[i-1] = staticIntDPLBinder;
		}

		public void setString(int i, string x)
		{
			if (Debug.TRACE)
			{
				Debug.logMethod("TbDirPathStream.setString", this, i.ToString(), x);
			}
			// Both null and empty strings are sent as NULL; otherwise the recorded length is the
			// character count.
			if (x == null || x.Length == 0)
			{
				setNull(i);
				return;
			}
			checkParameterIndex(i);
			if (paramString == null)
			{
				paramString = new string[bindParamCnt];
			}
			paramLength[i-1] = x.Length;
			paramString[i-1] = x;
			binder[i-1] = staticStringDPLBinder;
		}

		public void setTimeSpan(int i, TimeSpan x)
		{
			if (Debug.TRACE)
			{
				Debug.logMethod("TbDirPathStream.setTimeSpan", this, i.ToString(), x);
			}
			checkParameterIndex(i);
			if (paramTimeSpan == null)
			{
				paramTimeSpan = new TimeSpan[bindParamCnt];
			}
			paramLength[i-1] = 0;
			paramTimeSpan[i-1] = x;
			binder[i-1] = staticTimeSpanDPLBinder;
		}
	}
}
