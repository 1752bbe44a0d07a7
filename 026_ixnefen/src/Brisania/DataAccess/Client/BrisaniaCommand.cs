using Brisania.DataAccess.Types;
using tberr = ixnefen.err.TbError;
using tbdata = ixnefen.data;
using tbutil = ixnefen.util;

using System;
using System.ComponentModel;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Timers;
using System.Xml;

namespace Brisania.DataAccess.Client
{
	//////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Data Provider(Dotnet Brisania) Command
	/// </summary>
	/// 
	[DesignerCategory("Code")]
	public class BrisaniaCommand : DbCommand, ICloneable
	{
		/// <summary>
		/// Initialize all fields of the object
		/// </summary>
		private void resetVariables()
		{
			// Called by the constructors that take command text; it clears text, connection and
			// converter and installs a fresh empty parameter collection, so such a command starts
			// with no bindings and with CommandType.Text.
			userCmdText = null;
			execCmdText = null;
			conn = null;
			typeConverter = null;
			commandType = System.Data.CommandType.Text;
			parameters = new BrisaniaParameterCollection();
		}

		/// <summary>
		/// Initializes a new instance of the BrisaniaCommand class
		/// </summary>
		public BrisaniaCommand()
		{
			// No reset is done here; the field initializers already give an empty parameter
			// collection and CommandType.Text, and conn and typeConverter stay null until
			// Connection is set, so executing before that fails in checkConnOpened.
			if (ixnefen.Debug.TRACE) ixnefen.Debug.logMethod(this.GetType().Name, MethodBase.GetCurrentMethod().Name);
        }

		/// <summary>
		/// Initializes a new instance of the BrisaniaCommand class with the text of the query.
		/// </summary>
		/// <param name="cmdText">CommandText</param>
		public BrisaniaCommand(string cmdText)
		{
			if (ixnefen.Debug.TRACE) ixnefen.Debug.logMethod(this.GetType().Name, MethodBase.GetCurrentMethod().Name, cmdText);

			// The reset runs before the text is stored, otherwise it would clear userCmdText
			// again.
			resetVariables();
			this.userCmdText = cmdText;
		}

		/// <summary>
		/// Initializes a new instance of the BrisaniaCommand class with the text of the query and  BrisaniaConnection object.
		/// </summary>
		/// <param name="cmdText">CommandText</param>
		/// <param name="connection">BrisaniaConnection</param>
		public BrisaniaCommand(string cmdText, BrisaniaConnection connection)
		{
			if (ixnefen.Debug.TRACE) ixnefen.Debug.logMethod(this.GetType().Name, MethodBase.GetCurrentMethod().Name, cmdText, connection);

			resetVariables();
			this.userCmdText = cmdText;
			this.conn = connection;

			// The converter is copied from the connection because every out-value decode method
			// reads typeConverter; passing a null connection throws NullReferenceException here
			// rather than later.
			this.typeConverter = conn.TypeConverter;
		}

		/// <summary>
		/// This field is replaced, not only changed, by close and by name-based reordering during
		/// execution, so a reference obtained earlier from Parameters may stop being the command's
		/// collection.
		/// </summary>
		private BrisaniaParameterCollection   parameters = new BrisaniaParameterCollection();
		private CommandType                 commandType = CommandType.Text;
		private BrisaniaConnection            conn;
		/// <summary>
		/// userCmdText keeps what the caller set; execCmdText is rebuilt from it on every execution
		/// (procedure wrapping or character replacement) and may be rewritten further by
		/// getBindParamCount, so the caller's text is left as it was.
		/// </summary>
		private string                      userCmdText;
		private string                      execCmdText;

		private int             maxFieldSize = 65535;
		/// <summary>
		/// Prefetch and fetch sizes both start at 64000; PreFetchSize reports the prefetch value
		/// only for query statements, and getFetchSize returns fetchSize as it is.
		/// </summary>
		private int             preFetchSize = 64000;
		private int             fetchSize = 64000;
		private tbdata.DataTypeConverter  typeConverter;
		private tbutil.TbSQLTypeScanner sqlTypeScanner;

		        private int	fetchDirection;
                private string[] pkgNamesInfo = new string[2];
                private List<tbdata.TbPsmDesc> psmDesc = new List<tbdata.TbPsmDesc>();
		/// <summary>
		/// Statement class from TbSQLTypeScanner, set at the start of each execution and read
		/// afterwards by PreFetchSize, by getBindParamCount and by the type converter calls.
		/// </summary>
		private int		sqlType;
		/// <summary>
		/// Set by close; once it is true, Cancel returns without contacting the server.
		/// </summary>
		private bool		closed = false;
		protected internal int     	maxRow = 0;

		/// <summary>
		/// Byte layout of the header in front of Array and Object out values: a 32-byte type name,
		/// a 4-byte object id and a 4-byte version, so the value body starts at offset 32 + 4 + 4 =
		/// 40.
		/// </summary>
		private int OID_BYTE_LENGTH = 32;
		private int TOBJID_BYTE_LENGTH = 4;
		private int VERSION_NO_BYTE_LENGTH = 4;

		private int curCsrId;
		private sbyte[]  curRefCsrId = null;
		/// <summary>
		/// Parameter index of the ref cursor last handed out; NextRefCsrId only looks at indexes
		/// above it, and getBrisaniaRefCursorInternal resets it to the first ref cursor.
		/// </summary>
		private int curRefCsrParamIdx;

		/// <summary>
		/// Eight-byte reference value; the PPID setter stores null instead of any value equal to
		/// it.
		/// </summary>
		private static sbyte[] PPID_NULL = new sbyte[8];

		private BrisaniaXmlCommandType xmlCommandType;
		private BrisaniaXmlQueryProperties xmlQueryProperties;
		private BrisaniaXmlSaveProperties xmlSaveProperties;

		private bool addRowid;
		private bool addToStatementCache;
		private int arrayBindCount;
		private long[] arrayBindRowsAffected;
		private bool bindByName;
		private bool hasReturningClause;
		private int commandTimeout;
		private int initialLOBFetchSize;
		private int initialLONGFetchSize;
		/// <summary>
		/// Guards Dispose(bool) so close runs once however often Dispose is called.
		/// </summary>
		private bool m_disposed = false;
		private sbyte[] ppid;

		private int hiddenColCnt;
		private int outColCnt;
		private ixnefen.msg.TbColumnDesc[] colMeta;
		/// <summary>
		/// Number of placeholders that getBindParamCount found in the executed text; checkBindParam
		/// and convertOutParamToValue only walk this many parameters, so parameters beyond it are
		/// neither bound nor decoded.
		/// </summary>
		private int realBindParamCnt;

		/// <summary>
		/// Set during binding when an associative array parameter is present; it keeps
		/// ExecuteNonQuery off the array-bind path and tells convertOutParamToValue that out values
		/// arrive as TbOutParamAssArray objects rather than raw bytes.
		/// </summary>
		private bool isContainUdtCol = false;
		private bool isContainRefCursorCol = false;
		private int prefetchColIndex = 0;
		private int rowCnt = 0;
		protected tbdata.BindData bindData;
		/// <summary>
		/// Reader created at the start of ExecuteReader; setReturnParam reads RETURNING values from
		/// it, and the first ref cursor out parameter is attached to it.
		/// </summary>
		private BrisaniaDataReader dataReader;

		public bool AddRowid
		{
			get
			{
				if (ixnefen.Debug.TRACE) ixnefen.Debug.logMethod(this.GetType().Name, MethodBase.GetCurrentMethod().Name, this.addRowid);

				return this.addRowid;
			}
			set
			{
				if (ixnefen.Debug.TRACE) ixnefen.Debug.logMethod(this.GetType().Name, MethodBase.GetCurrentMethod().Name, value);

				this.addRowid = value;
			}
		}

		public bool AddToStatementCache
		{
			get
			{
				if (ixnefen.Debug.TRACE) ixnefen.Debug.logMethod(this.GetType().Name, MethodBase.GetCurrentMethod().Name, this.addToStatementCache);

				return this.addToStatementCache;
			}
			set
			{
				if (ixnefen.Debug.TRACE) ixnefen.Debug.logMethod(this.GetType().Name, MethodBase.GetCurrentMethod().Name, value);

				this.addToStatementCache = value;
			}
		}

		/// <summary>
		/// Gets or sets the number of rows for array binding
		/// </summary>
		public int ArrayBindCount
		{
			// Any nonzero value sends ExecuteNonQuery down the prepareBatchExecute path, unless an
			// associative array parameter was bound; zero means one plain execution.
			get
			{
				if (ixnefen.Debug.TRACE) ixnefen.Debug.logMethod(this.GetType().Name, MethodBase.GetCurrentMethod().Name, this.arrayBindCount);

				return this.arrayBindCount;
			}
			set
			{
				if (ixnefen.Debug.TRACE) ixnefen.Debug.logMethod(this.GetType().Name, MethodBase.GetCurrentMethod().Name, value);

				this.arrayBindCount = value;
			}
		}

		public long[] ArrayBindRowsAffected
		{
			get
			{
				if (ixnefen.Debug.TRACE) ixnefen.Debug.logMethod(this.GetType().Name, MethodBase.GetCurrentMethod().Name, this.arrayBindRowsAffected);

				return this.arrayBindRowsAffected;
			}
			set
			{
				if (ixnefen.Debug.TRACE) ixnefen.Debug.logMethod(this.GetType().Name, MethodBase.GetCurrentMethod().Name, value);

				this.arrayBindRowsAffected = value;
			}
		}

		/// <summary>
        /// Gets or sets a value indicating whether the 
        /// binding of the parameters in the 
        /// BrisaniaParameterCollection is by name or by position in the command text.
		/// </summary>
		public bool BindByName
		{
			// When true, parameters are matched to placeholders by name and the collection is
			// rebuilt in placeholder order during execution; when false they are taken by
			// position.
			get
			{
				if (ixnefen.Debug.TRACE) ixnefen.Debug.logMethod(this.GetType().Name, MethodBase.GetCurrentMethod().Name, this.bindByName);

				return this.bindByName;
			}
			set
			{
				if (ixnefen.Debug.TRACE) ixnefen.Debug.logMethod(this.GetType().Name, MethodBase.GetCurrentMethod().Name, value);

				this.bindByName = value;
			}
		}

		/// <summary>
		/// Copy of the command text that is used when the command is executed
		/// </summary>
		public override string CommandText
		{
			get
			{
				if (ixnefen.Debug.TRACE) ixnefen.Debug.logMethod(this.GetType().Name, MethodBase.GetCurrentMethod().Name, this.userCmdText);

				return userCmdText;
			}
			set
			{
				if (ixnefen.Debug.TRACE) ixnefen.Debug.logMethod(this.GetType().Name, MethodBase.GetCurrentMethod().Name, value);

				userCmdText = value;
			}
		}

		/// <summary>
		/// The timeout
		/// </summary>
		public override int CommandTimeout
		{
			get
			{
				if (ixnefen.Debug.TRACE) ixnefen.Debug.logMethod(this.GetType().Name, MethodBase.GetCurrentMethod().Name, this.commandTimeout);

				return this.commandTimeout;
			}
			set
			{
				if (ixnefen.Debug.TRACE) ixnefen.Debug.logMethod(this.GetType().Name, MethodBase.GetCurrentMethod().Name, value);

                // Negative values are rejected; zero leaves execution without a timer, and a
                // positive value is taken as seconds and multiplied by 1000 for the
                // System.Timers.Timer interval.
                if (value < 0)
                    throw new ArgumentException();
				
				this.commandTimeout = value;
			}
		}

		/// <summary>
		/// The command type
		/// </summary>
		public override CommandType CommandType
		{
			get
			{
				if (ixnefen.Debug.TRACE) ixnefen.Debug.logMethod(this.GetType().Name, MethodBase.GetCurrentMethod().Name, commandType);

				return this.commandType;
			}
			set
			{
				if (ixnefen.Debug.TRACE) ixnefen.Debug.logMethod(this.GetType().Name, MethodBase.GetCurrentMethod().Name, value);

				if (commandType == CommandType.StoredProcedure || commandType == CommandType.Text || commandType == CommandType.TableDirect)
					commandType = value;
				else
					throw new NotSupportedException();
			}
		}

		/// <summary>
		/// Specifies the Connection
		/// </summary>
		public BrisaniaConnection Connection
		{
			get
			{
				if (ixnefen.Debug.TRACE) ixnefen.Debug.logMethod(this.GetType().Name, MethodBase.GetCurrentMethod().Name);

				return conn;
			}
			set
			{
				if (ixnefen.Debug.TRACE) ixnefen.Debug.logMethod(this.GetType().Name, MethodBase.GetCurrentMethod().Name, value);

				// The converter is refreshed together with the connection so that out values are
				// decoded with the new connection's converter; assigning null throws at the next
				// line.
				conn = value;
				typeConverter = conn.TypeConverter;
			}
		}

		/// <summary>
		/// Specifies the Connection of the base class
		/// </summary>
		protected override DbConnection DbConnection
		{
			get
			{
				if (ixnefen.Debug.TRACE) ixnefen.Debug.logMethod(this.GetType().Name, MethodBase.GetCurrentMethod().Name, conn);

				return this.conn;
			}
			set
			{
				if (ixnefen.Debug.TRACE) ixnefen.Debug.logMethod(this.GetType().Name, MethodBase.GetCurrentMethod().Name, value);

				// Goes through the typed Connection property so the converter is refreshed too; a
				// connection of another provider throws InvalidCastException at the cast.
				this.Connection = (BrisaniaConnection) value;
			}
		}

		/// <summary>
		/// Specifies whether a Command object is visible in a Component Designer
		/// </summary>
		public override bool DesignTimeVisible
		{
			get
			{
				if (ixnefen.Debug.TRACE) ixnefen.Debug.logMethod(this.GetType().Name, MethodBase.GetCurrentMethod().Name, "Not implemented.");
				return false;
			}
			set
			{
				if (ixnefen.Debug.TRACE) ixnefen.Debug.logMethod(this.GetType().Name, MethodBase.GetCurrentMethod().Name, value, "Not implemented.");
			}
		}

		/// <summary>
		/// Specifies the Ref cursors returned
		/// </summary>
		public BrisaniaRefCursor[] ImplicitRefCursors
		{
			get
			{
				if (ixnefen.Debug.TRACE) ixnefen.Debug.logMethod(this.GetType().Name, MethodBase.GetCurrentMethod().Name, "Not implemented.");
				return null;
			}
			set
			{
				if (ixnefen.Debug.TRACE) ixnefen.Debug.logMethod(this.GetType().Name, MethodBase.GetCurrentMethod().Name, "Not implemented.", value);
			}
		}

		public int InitialLOBFetchSize
		{
			get
			{
				if (ixnefen.Debug.TRACE) ixnefen.Debug.logMethod(this.GetType().Name, MethodBase.GetCurrentMethod().Name, "Not implemented.", this.initialLOBFetchSize);

				return this.initialLOBFetchSize;
			}
			set
			{
				if (ixnefen.Debug.TRACE) ixnefen.Debug.logMethod(this.GetType().Name, MethodBase.GetCurrentMethod().Name, "Not implemented.", value);

				this.initialLOBFetchSize = value;
			}
		}

		public int InitialLONGFetchSize
		{
			get
			{
				if (ixnefen.Debug.TRACE) ixnefen.Debug.logMethod(this.GetType().Name, MethodBase.GetCurrentMethod().Name, "Not implemented.", this.initialLONGFetchSize);

				return this.initialLONGFetchSize;
			}
			set
			{
				if (ixnefen.Debug.TRACE) ixnefen.Debug.logMethod(this.GetType().Name, MethodBase.GetCurrentMethod().Name, "Not implemented.", value);

				this.initialLONGFetchSize = value;
			}
		}

		public BrisaniaNotificationRequest Notification
		{
			get
			{
				if (ixnefen.Debug.TRACE) ixnefen.Debug.logMethod(this.GetType().Name, MethodBase.GetCurrentMethod().Name, "Not implemented.");
				return null;
			}
			set
			{
				if (ixnefen.Debug.TRACE) ixnefen.Debug.logMethod(this.GetType().Name, MethodBase.GetCurrentMethod().Name, "Not implemented.", value);
			}
		}

		public bool NotificationAutoEnlist
		{
			get
			{
				if (ixnefen.Debug.TRACE) ixnefen.Debug.logMethod(this.GetType().Name, MethodBase.GetCurrentMethod().Name, "Not implemented.");
				return false;
			}
			set
			{
				if (ixnefen.Debug.TRACE) ixnefen.Debug.logMethod(this.GetType().Name, MethodBase.GetCurrentMethod().Name, "Not implemented.", value);
			}
		}

		/// <summary>
		/// The parameters of the command
		/// </summary>
		public BrisaniaParameterCollection Parameters
		{
			get
			{
				if (ixnefen.Debug.TRACE) ixnefen.Debug.logMethod(this.GetType().Name, MethodBase.GetCurrentMethod().Name, parameters);

				// Returns the live collection; name-based binding replaces it during execution and
				// clears the old one, so get it again after executing.
				return parameters;
			}
		}

		/// <summary>
		/// The parameters of the command
		/// </summary>
		public BrisaniaParameterCollection ParameterCollection
		{
			get
			{
				if (ixnefen.Debug.TRACE) ixnefen.Debug.logMethod(this.GetType().Name, MethodBase.GetCurrentMethod().Name, parameters);

				// Returns the same object as Parameters.
				return parameters;
			}
		}

		/// <summary>
		/// New BrisaniaParameter object created
		/// </summary>
		/// <returns>BrisaniaParameter</returns>
		protected override DbParameter CreateDbParameter()
		{
			if (ixnefen.Debug.TRACE) ixnefen.Debug.logMethod(this.GetType().Name, MethodBase.GetCurrentMethod().Name);

			// Returns a new parameter that is not attached; it is bound only after being added to
			// Parameters.
			return new BrisaniaParameter();
		}

		/// <summary>
		/// Parameters
		/// </summary>
		protected override DbParameterCollection DbParameterCollection
		{
			get
			{
				if (ixnefen.Debug.TRACE) ixnefen.Debug.logMethod(this.GetType().Name, MethodBase.GetCurrentMethod().Name, parameters);

				// The base-class view of the same collection, which DbCommand.Parameters returns.
				return this.parameters;
			}
		}

		public long RowSize
		{
			get
			{
				if (ixnefen.Debug.TRACE) ixnefen.Debug.logMethod(this.GetType().Name, MethodBase.GetCurrentMethod().Name, "Not implemented.");
				return -1;
			}
		}

		/// <summary>
		/// Transaction
		/// </summary>
		public BrisaniaTransaction Transaction
		{
			get
			{
				// The command holds no transaction of its own; it reports whatever transaction the
				// connection currently has, and null when there is no connection or no
				// transaction.
				if (conn == null)
				{
					return null;
				}

				if (conn.m_oraTransaction == null)
				{
					return null;
				}

				if (ixnefen.Debug.TRACE) ixnefen.Debug.logMethod(this.GetType().Name, MethodBase.GetCurrentMethod().Name, conn.m_oraTransaction);

				return conn.m_oraTransaction;
			}
			set
			{
			}
		}

		/// <summary>
		/// Specifies the transaction the DataAdapter is managing
		/// </summary>
		protected override DbTransaction DbTransaction
		{
			get
			{
				// Mirrors Transaction for the DbCommand base class.
				if (conn == null)
				{
					return null;
				}

				if (conn.m_oraTransaction == null)
				{
					return null;
				}

				if (ixnefen.Debug.TRACE) ixnefen.Debug.logMethod(this.GetType().Name, MethodBase.GetCurrentMethod().Name, conn.m_oraTransaction);

				return conn.m_oraTransaction;
			}
			set
			{
			}
		}

		/// <summary>
		///  Specifies the UpdateRowSource for the Command
		/// </summary>
		public override UpdateRowSource UpdatedRowSource
		{
			get
			{
				if (ixnefen.Debug.TRACE) ixnefen.Debug.logMethod(this.GetType().Name, MethodBase.GetCurrentMethod().Name, "Not implemented.");

				return UpdateRowSource.None;
			}
			set
			{
				if (ixnefen.Debug.TRACE) ixnefen.Debug.logMethod(this.GetType().Name, MethodBase.GetCurrentMethod().Name, "Not implemented.", value);
			}
		}

		/// <summary>
		/// Indicates whether the parameter is named in the native language (false) defined by Oracle or in the CLR-compliant
		/// language of Microsoft (true)
		/// </summary>
		public bool UseEdmMapping
		{
			get
			{
				if (ixnefen.Debug.TRACE) ixnefen.Debug.logMethod(this.GetType().Name, MethodBase.GetCurrentMethod().Name, "Not implemented.");
				return false;
			}
			set
			{
				if (ixnefen.Debug.TRACE) ixnefen.Debug.logMethod(this.GetType().Name, MethodBase.GetCurrentMethod().Name, "Not implemented.", value);
			}
		}

		public BrisaniaXmlCommandType XmlCommandType
		{
			get
			{
				if (ixnefen.Debug.TRACE) ixnefen.Debug.logMethod(this.GetType().Name, MethodBase.GetCurrentMethod().Name, "Not implemented.", this.xmlCommandType);

				return this.xmlCommandType;
			}
			set
			{
				if (ixnefen.Debug.TRACE) ixnefen.Debug.logMethod(this.GetType().Name, MethodBase.GetCurrentMethod().Name, "Not implemented.", value);

				this.xmlCommandType = value;
			}
		}

		public BrisaniaXmlQueryProperties XmlQueryProperties
		{
			get
			{
				if (ixnefen.Debug.TRACE) ixnefen.Debug.logMethod(this.GetType().Name, MethodBase.GetCurrentMethod().Name, "Not implemented.", this.xmlQueryProperties);

				return this.xmlQueryProperties;
			}
			set
			{
				if (ixnefen.Debug.TRACE) ixnefen.Debug.logMethod(this.GetType().Name, MethodBase.GetCurrentMethod().Name, "Not implemented.", value);

				this.xmlQueryProperties = value;
			}
		}

		public BrisaniaXmlSaveProperties XmlSaveProperties
		{
			get
			{
				if (ixnefen.Debug.TRACE) ixnefen.Debug.logMethod(this.GetType().Name, MethodBase.GetCurrentMethod().Name, "Not implemented.", this.xmlSaveProperties);

				return this.xmlSaveProperties;
			}
			set
			{
				if (ixnefen.Debug.TRACE) ixnefen.Debug.logMethod(this.GetType().Name, MethodBase.GetCurrentMethod().Name, "Not implemented.", value);

				this.xmlSaveProperties = value;
			}
		}

		/// <summary>
		/// DataReader
		/// </summary>
		internal BrisaniaDataReader DataReader
		{
			get
			{
				return this.dataReader;
			}
			set
			{
				this.dataReader = value;
			}
		}

		/// <summary>
		/// Fetch Direction
		/// </summary>
		/// <returns>
		/// FetchDirection
		/// </returns>
		internal int getFetchDirection()
		{
			if (ixnefen.Debug.TRACE) ixnefen.Debug.logMethod(this.GetType().Name, MethodBase.GetCurrentMethod().Name, fetchDirection);

			return this.fetchDirection;
		}

		/// <summary>
		/// Fetch Size
		/// </summary>
		/// <returns>
		/// FetchSize
		/// </returns>
		internal int getFetchSize()
		{
			if (ixnefen.Debug.TRACE) ixnefen.Debug.logMethod(this.GetType().Name, MethodBase.GetCurrentMethod().Name, fetchSize);

			return this.fetchSize;
		}

		/// <summary>
		/// Sql Query Type
		/// </summary>
		internal int SqlType
		{
			get
			{
				if (ixnefen.Debug.TRACE) ixnefen.Debug.logMethod(this.GetType().Name, MethodBase.GetCurrentMethod().Name, this.sqlType);

				// Holds the classification of the most recent execution and is overwritten by each
				// new one.
				return sqlType;
			}
		}

		/// <summary>
		/// Prefetch count
		/// </summary>
		internal int PreFetchSize
		{
			get
			{
				if (ixnefen.Debug.TRACE) ixnefen.Debug.logMethod(this.GetType().Name, MethodBase.GetCurrentMethod().Name, preFetchSize);

				// Only query statements get a prefetch size; every other statement class gets 0.
				if (ixnefen.util.TbSQLTypeScanner.isQueryStmt(this.SqlType))
					return preFetchSize;
				else
					return 0;
			}
		}

		internal tbdata.RsetType RealRsetType
		{
			get
			{
				if (ixnefen.Debug.TRACE) ixnefen.Debug.logMethod(this.GetType().Name, MethodBase.GetCurrentMethod().Name);

				return null;
			}
		}

		/// <summary>
		/// Real Bind Variable Count
		/// </summary>
		internal int RealBindParamCount
		{
			get
			{
				// Valid after binding in an execution; it reflects the last executed text.
				return this.realBindParamCnt;
			}
		}

		/// <summary>
		/// Maxrow
		/// </summary>
		/// <returns>
		/// Maxrow
		/// </returns>
		internal int getMaxRows()
		{
			if (ixnefen.Debug.TRACE) ixnefen.Debug.logMethod(this.GetType().Name, MethodBase.GetCurrentMethod().Name, this.maxRow);

			return this.maxRow;
		}

		/// <summary>
		/// ppid
		/// </summary>
		internal sbyte[] PPID
		{
			get
			{
				if (ixnefen.Debug.TRACE) ixnefen.Debug.logMethod(this.GetType().Name, MethodBase.GetCurrentMethod().Name, this.ppid);

				return ppid;
			}
			set
			{
				if (ixnefen.Debug.TRACE) ixnefen.Debug.logMethod(this.GetType().Name, MethodBase.GetCurrentMethod().Name, value);

				// Null and any value equal to PPID_NULL byte for byte are both stored as null, so
				// readers of PPID only need a null check.
				if ((value == null) ||
					SupportClass.ArraySupport.Equals(SupportClass.ToByteArray(value), SupportClass.ToByteArray(PPID_NULL)))
				{
					this.ppid = null;
				}
				else
				{
					this.ppid = value;
				}
			}
		}

		/// <summary>
		/// CursorId
		/// </summary>
		internal int CurCsrId
		{
			get
			{
				if (ixnefen.Debug.TRACE) ixnefen.Debug.logMethod(this.GetType().Name, MethodBase.GetCurrentMethod().Name, this.curCsrId);

				return curCsrId;
			}
			set
			{
				if (ixnefen.Debug.TRACE) ixnefen.Debug.logMethod(this.GetType().Name, MethodBase.GetCurrentMethod().Name, value);

				curCsrId = value;
			}
		}

		/// <summary>
		/// Retrieval REF CURSOR ID
		/// </summary>
		/// <returns>
		/// RefCsrId
		/// </returns>
		internal sbyte[] CurRefCsrId
		{
			get
			{
				return curRefCsrId;
			}
			set
			{
				curRefCsrId = value;
			}
		}

		/// <summary>
		/// Retrieval REF CURSOR ID
		/// </summary>
		/// <returns>
		/// RefCsrId
		/// </returns>
		internal sbyte[] NextRefCsrId
		{
			get
			{
				// Walks the parameters for the next RefCursor whose index is above
				// curRefCsrParamIdx, advances the index and caches that cursor's id. Example:
				// cursors at indexes 1 and 3 with the index at 1 give parameter 3's id and move
				// the index to 3; the next call finds none and returns null. Value must already be
				// a BrisaniaRefCursor, which convertOutParamToValue puts there.
				for (int i = 0; i < parameters.Count; i++)
				{
					if (parameters[i].BrisaniaDbType == BrisaniaDbType.RefCursor && i > curRefCsrParamIdx)
					{
						curRefCsrParamIdx = i;
						return curRefCsrId = ((BrisaniaRefCursor)parameters[i].Value).RefCsrId;
					}
				}

				return null;
			}
		}

		/// <summary>
		/// Retrieval Ref cursor Param Index
		/// </summary>
		/// <returns>
		/// RefCsrParamIdx
		/// </returns>
		internal int NextCsrParamIdx
		{
			get
			{
				// Returns the index last set by NextRefCsrId or by getBrisaniaRefCursorInternal
				// without moving it.
				return this.curRefCsrParamIdx;
			}
		}

		/// <summary>
		/// Check Containing UDT Columns
		/// </summary>
		internal bool IsContainUdtCol
		{
			get
			{
				if (ixnefen.Debug.TRACE) ixnefen.Debug.logMethod(this.GetType().Name, MethodBase.GetCurrentMethod().Name, this.isContainUdtCol);

				return isContainUdtCol;
			}
			set
			{
				if (ixnefen.Debug.TRACE) ixnefen.Debug.logMethod(this.GetType().Name, MethodBase.GetCurrentMethod().Name, value);

				this.isContainUdtCol = value;
			}
		}

		/// <summary>
		/// SQL command execution halted
		/// </summary>
		public override void Cancel()
		{
			if (ixnefen.Debug.TRACE) ixnefen.Debug.logMethod(this.GetType().Name, MethodBase.GetCurrentMethod().Name);

			try
			{
				// Nothing is sent for a closed command or for a missing or closed connection;
				// otherwise the request identifies the session by its id and serial number rather
				// than naming this command.
				if (closed || conn == null || conn.isClosed())
				{
					return;
				}

				this.conn.IxneFen.executeCancel(this.conn.SessionId, this.conn.SerialNo);
			}
			catch (ixnefen.err.TbOdpException ex)
			{
				throw ex;
			}
		}

		#region ICloneable
		/// <summary>
		/// Clone the BrisaniaCommand object
		/// </summary>
		/// <returns>
		/// BrisaniaCommand
		/// </returns>
		Object ICloneable.Clone()
		{
			if (ixnefen.Debug.TRACE) ixnefen.Debug.logMethod(this.GetType().Name, MethodBase.GetCurrentMethod().Name);

			// Copies text, parameter clones, command type, connection, converter and timeout;
			// other settings such as BindByName, ArrayBindCount and the fetch sizes keep their
			// field defaults in the copy.
			BrisaniaCommand c = new BrisaniaCommand(CommandText);
			// Each parameter is cloned, so the copy gets its own parameter objects in its own
			// collection.
			foreach (BrisaniaParameter p in parameters)
				c.parameters.Add((BrisaniaParameter)p.Clone());
			c.commandType	= commandType;
			c.conn			= this.conn;
			c.typeConverter	= typeConverter;
			c.commandTimeout = commandTimeout;
			return c;
		}
		#endregion

		#region IDbCommand
		/// <summary>
		/// BrisaniaParameter object created
		/// </summary>
		/// <returns>
		/// BrisaniaParameter
		/// </returns>
		public BrisaniaParameter CreateParameter()
		{
			if (ixnefen.Debug.TRACE) ixnefen.Debug.logMethod(this.GetType().Name, MethodBase.GetCurrentMethod().Name);

			return new BrisaniaParameter();
		}

		/// <summary>
		/// Dispose command
		/// </summary>
		public void Dispose()
		{
			if (ixnefen.Debug.TRACE) ixnefen.Debug.logMethod(this.GetType().Name, MethodBase.GetCurrentMethod().Name);

			Dispose(true);
		}

		// <summary>
		// Release resources except Garbage Collections
		// </summary>
		// <param name="disposing">
		// True : Release resources except Garbage Collections
		// </param>
		private void Dispose(bool disposing)
		{
			if (ixnefen.Debug.TRACE) ixnefen.Debug.logMethod(this.GetType().Name, MethodBase.GetCurrentMethod().Name, disposing);

			// close replaces the parameter collection and sets closed; the flag makes any further
			// Dispose call do nothing.
			if (!m_disposed)
			{                
				this.close();

				m_disposed = true;
				GC.SuppressFinalize(this);
			}
		}

		/// <summary>
		/// Command Execution
		/// </summary>
		/// <returns>
		/// Number of affected rows
		/// </returns>
		public override int ExecuteNonQuery()
		{
			if (ixnefen.Debug.TRACE) ixnefen.Debug.logMethod(this.GetType().Name, MethodBase.GetCurrentMethod().Name, conn);

			System.Timers.Timer timer = null;

			// Starts at -1 so that the batch path, which adds one per successful row and one more
			// at the end, returns the number of successful rows.
			int exeCnt = -1;
			ArrayList placeHolderCollection = null;

			// The connection is checked first, so no text is built and no timer started for a
			// closed connection.
			this.checkConnOpened();

			// Stored procedures are wrapped: with a ReturnValue parameter the text becomes a CALL
			// assignment, otherwise an anonymous BEGIN…END block listing every parameter as a
			// placeholder.
			if (CommandType == CommandType.StoredProcedure) 
            {
				if (isContainReturnValueParam())
					execCmdText = makeCallCommandText(userCmdText);
				else
					execCmdText = makeAnonCommandText(userCmdText);
			}
            else
            {
	            // Other command types send the text as written, except that server character set 3
	            // gets replaceIDEOGraphicSpace applied first.
	            switch (conn.ServerCharSet)
                {
					case 3:
					{
	                    execCmdText = tbutil.TbSQLParser.replaceIDEOGraphicSpace(userCmdText);
						break;
	                }
	                default:
	                {
	                    execCmdText = userCmdText;
						break;
	                }
				}	
			}

			// The statement class is worked out again on every execution from the text actually
			// sent, and later binding and prefetch decisions read it.
			sqlTypeScanner = new tbutil.TbSQLTypeScanner();
			this.sqlType = sqlTypeScanner.getSQLType(execCmdText);

			try
			{
                /* Start a timer for command execution timeouts */
				if (commandTimeout > 0)
				{
					// Seconds become milliseconds: a CommandTimeout of 30 gives a 30000 ms timer.
					// AutoReset false makes it fire at most once, and timer_Elapsed then asks the
					// server to cancel; the finally block disposes it if execution returns first.
					timer = new System.Timers.Timer(CommandTimeout * 1000);
					timer.Elapsed += new ElapsedEventHandler(this.timer_Elapsed);
					timer.AutoReset = false;
					timer.Start();
				}
																																																											
				if (parameters.Count == 0)
				{
					// Without parameters the text goes straight to executeDirect, and its result
					// is returned as the affected-row count.
					exeCnt = this.conn.IxneFen.executeDirect(this, execCmdText);
				}
				else
				{
					// Cleared before binding because checkBindParam sets it again when it meets an
					// associative array parameter.
					IsContainUdtCol = false;

					placeHolderCollection = new ArrayList();
					// getBindParamCount may rewrite execCmdText by reference, sets
					// hasReturningClause, and fills placeHolderCollection with one entry per
					// placeholder, which name-based reordering needs.
					realBindParamCnt = tbutil.TbSQLParser.getBindParamCount(ref execCmdText, sqlType, bindByName, parameters, ref hasReturningClause, placeHolderCollection);

					if (bindByName == true)
					{
						// The command's collection is replaced by a new one ordered like the
						// placeholders.
						parameters = reorderNameBasedParamColl(parameters, placeHolderCollection);
					}
					else if (tbutil.TbSQLTypeScanner.isPSMStmt(sqlType) && (realBindParamCnt != parameters.Count))
					{
						// For procedural statements bound by position, the parameter count must
						// equal the placeholder count; a mismatch is rejected before anything is
						// sent.
						throw new ArgumentException("Parameter binding is invalid\nInvalid parameter index");
					}

					// Chooses the TbDbType and serializer of each bound parameter; this has to
					// happen before execution, which serializes through those handlers.
					checkBindParam(realBindParamCnt, parameters);

					if (arrayBindCount != 0 && !isContainUdtCol)
					{
						// iter holds one status per array row, and the loops below count entries
						// equal to 1 as successes.
						int[] iter = this.conn.IxneFen.prepareBatchExecute(this, execCmdText, 0, 0, 0);

						int param_cnt = this.RealBindParamCount;

						for (int i = 0; i < param_cnt; i++)
						{
							// A status array the size of the batch is created only where the
							// caller did not supply one.
							if (parameters[i].ArrayBindStatus == null)
							{
								parameters[i].ArrayBindStatus = new BrisaniaParameterStatus[iter.Length];
							}
						}

						// Example: iter {1, 1, 0} takes exeCnt from -1 to 1 inside the loop and to
						// 2 after it, and marks rows 0 and 1 as Success for every parameter whose
						// status is not already NullInsert.
						for (int i = 0; i < iter.Length; i++)
						{
							if (iter[i] == 1)
							{
								exeCnt++;

								for (int j = 0; j < param_cnt; j++)
								{
									if (parameters[j].ArrayBindStatus[i] != BrisaniaParameterStatus.NullInsert)
									{
										parameters[j].ArrayBindStatus[i] = BrisaniaParameterStatus.Success;
									}
								}
							}
						}

						// This final increment balances the -1 start, so a batch with no
						// successful rows returns 0.
						exeCnt++;
					}
					else
					{
						// Single execution; its result is the affected-row count.
						exeCnt = this.conn.IxneFen.prepareExecute(this, execCmdText, 0);
					}

					// Out, InputOutput and ReturnValue values arrive as raw bytes or
					// associative-array structures and are converted in place here.
					convertOutParamToValue(realBindParamCnt, parameters);

					// RETURNING values are read from the command's data reader into the parameters
					// flagged IsReturning.
					if (hasReturningClause)
						setReturnParam(parameters.Count, parameters);
				}
			}
			catch (ixnefen.err.TbOdpException ex)
			{
				throw ex;
			}
			catch (BrisaniaException ex)
			{
				throw ex;
			}
			finally
			{
				//
                // Dispose the pending timer so the application can be timeout
                // when a query takes a lot of time.
                // 

                if (commandTimeout > 0)
                {
                    // Disposing the timer keeps a pending cancel from firing after the statement
                    // has already finished.
                    if (timer != null)
                    {
                        timer.Dispose();
                        timer = null;
                    }
                }
			}

			return exeCnt;
		}

		/// <summary>
		/// Command Execution
		/// </summary>
		/// <returns>
		/// BrisaniaDataReader
		/// </returns>
		public BrisaniaDataReader ExecuteReader()
		{
			if (ixnefen.Debug.TRACE) ixnefen.Debug.logMethod(this.GetType().Name, MethodBase.GetCurrentMethod().Name);

			// The reader object is created before execution and is the one returned, on the stored
			// procedure path too.
			dataReader = new BrisaniaDataReader(this);
			System.Timers.Timer timer = null;

			ArrayList placeHolderCollection = null;

			this.checkConnOpened();

			if (CommandType == CommandType.StoredProcedure)
			{
				// Stored procedures reuse ExecuteNonQuery for wrapping, binding and out-value
				// conversion; if no reader is set afterwards, the first ref cursor parameter, when
				// it is not null, supplies the reader instead.
				this.ExecuteNonQuery();

				if ( dataReader == null && this.getFirstRefCursorIdx() != -1)
				{
					if (!((BrisaniaRefCursor) parameters[this.getFirstRefCursorIdx()].Value).IsNull)
					{
						return ((BrisaniaRefCursor) parameters[this.getFirstRefCursorIdx()].Value).GetDataReader();
					}
				}

				return dataReader;
			}
			else
			{
				// Server character sets 3, 4, 6 and 7 get replaceIDEOGraphicSpace applied to the
				// text; all others send it unchanged.
				switch (conn.ServerCharSet)
				{
					case 3:
					case 4:
					case 6:
					case 7:
						execCmdText = tbutil.TbSQLParser.replaceIDEOGraphicSpace(userCmdText);
						break;
		            default:
		                execCmdText = userCmdText;
			            break;
				}
			}

			sqlTypeScanner = new tbutil.TbSQLTypeScanner();
			this.sqlType = sqlTypeScanner.getSQLType(execCmdText);

			try
			{
                /* Start a timer for command execution timeouts */
				if (commandTimeout > 0)
				{
					timer = new System.Timers.Timer(CommandTimeout * 1000);
					timer.Elapsed += new ElapsedEventHandler(this.timer_Elapsed);
					timer.AutoReset = false;
					timer.Start();
				}

				if (this.parameters.Count == 0)
				{
					// Without parameters the statement goes through executeDirect, and the reader
					// created above is returned.
					conn.IxneFen.executeDirect(this, execCmdText);

					return dataReader;
				}
				else
				{
					IsContainUdtCol = false;

					placeHolderCollection = new ArrayList();
					// Same placeholder scan, reordering and positional check as ExecuteNonQuery,
					// but there is no array-bind path and RETURNING values are not copied back.
					realBindParamCnt = tbutil.TbSQLParser.getBindParamCount(ref execCmdText, sqlType, bindByName, parameters, ref hasReturningClause, placeHolderCollection);

					if (bindByName == true)
					{
						parameters = reorderNameBasedParamColl(parameters, placeHolderCollection);
					}
					else if (tbutil.TbSQLTypeScanner.isPSMStmt(sqlType) && (realBindParamCnt != parameters.Count))
					{
						throw new ArgumentException("Parameter binding is invalid\nInvalid parameter index");
					}

					// Parameters returns the parameters field, so this binds the reordered
					// collection.
					checkBindParam(realBindParamCnt, Parameters);

					conn.IxneFen.prepareExecute(this, execCmdText, 0);

					convertOutParamToValue(realBindParamCnt, parameters);

					return dataReader;
				}
			}
			catch (ixnefen.err.TbOdpException ex)
			{
				throw ex;
			}
			finally
			{
				//
                // Dispose the pending timer so the application can be timeout
                // when a query takes a lot of time.
                // 

                if (commandTimeout > 0)
                {
                    if (timer != null)
                    {
                        timer.Dispose();
                        timer = null;
                    }
                }
			}
			}

		public BrisaniaDataReader ExecuteReader(CommandBehavior behavior)
		{
			if (ixnefen.Debug.TRACE) ixnefen.Debug.logMethod(this.GetType().Name, MethodBase.GetCurrentMethod().Name, behavior, "Not Implemented.");

			// The behavior flags are only logged; execution is the same as the overload without
			// them.
			return this.ExecuteReader();
		}

		/// <summary>
		/// Execute commands and returns the result. Returns always the first column of the first row, and ignores additional columns or rows.
		/// </summary>
		/// <returns>
		/// Output the result
		/// </returns>
		public override object ExecuteScalar()
		{
			if (ixnefen.Debug.TRACE) ixnefen.Debug.logMethod(this.GetType().Name, MethodBase.GetCurrentMethod().Name);
			
            // The reader is disposed when the method returns. An empty result gives null rather
            // than DBNull; otherwise the first column of the first row is returned and further
            // rows are not read.
            using (BrisaniaDataReader dr = ExecuteReader())
            {
                if (dr != null && dr.Read())
                {
                    return dr.GetValue(0);
                }
                else  // no records found
                {
                    return null;
                }
            }
        }

		/// <summary>
		/// BLOB Output
		/// </summary>
		/// <returns>
		/// BLOB Binary Stream
		/// </returns>
		public Stream ExecuteStream()
		{
			if (ixnefen.Debug.TRACE) ixnefen.Debug.logMethod(this.GetType().Name, MethodBase.GetCurrentMethod().Name, "Not implemented.");
			return null;
		}

		/// <summary>
		/// Output store BLOB Binary Stream to a designated file
		/// </summary>
		/// <param name="outputStream">
		/// outputStream
		/// </param>
		public void ExecuteToStream(Stream outputStream)
		{
			if (ixnefen.Debug.TRACE) ixnefen.Debug.logMethod(this.GetType().Name, MethodBase.GetCurrentMethod().Name, "Not implemented.");
		}

		/// <summary>
		/// XML Type Output
		/// </summary>
		/// <returns>
		/// xmlReader
		/// </returns>
		public XmlReader ExecuteXmlReader()
		{
			if (ixnefen.Debug.TRACE) ixnefen.Debug.logMethod(this.GetType().Name, MethodBase.GetCurrentMethod().Name, "Not implemented.");
			return null;
		}
		#endregion

		#region DbCommand
		/// <summary>
		/// Command Execution
		/// </summary>
		/// <returns>
		/// BrisaniaDataReader
		/// </returns>
		protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
		{
			if (ixnefen.Debug.TRACE) ixnefen.Debug.logMethod(this.GetType().Name, MethodBase.GetCurrentMethod().Name, behavior);

			// DbCommand.ExecuteReader calls arrive here and are passed to the typed ExecuteReader.
			return this.ExecuteReader(behavior);
		}

		/// <summary>
		/// Command Execution
		/// </summary>
		public override void Prepare()
		{
			if (ixnefen.Debug.TRACE) ixnefen.Debug.logMethod(this.GetType().Name, MethodBase.GetCurrentMethod().Name, "Not implemented.");
		}
		#endregion

		#region internal method
		/// <summary>
		/// PL/SQL parameter binding order correction
		/// </summary>
		/// <param name="parameters">
		/// Parameters
		/// </param>
		/// <param name="placeHolderCollection">
		/// placeHolderCollection
		/// </param>
		/// <returns>
		/// BrisaniaParameterCollection
		/// </returns>
		private BrisaniaParameterCollection reorderNameBasedParamColl(BrisaniaParameterCollection parameters, ArrayList placeHolderCollection)
		{
			if (ixnefen.Debug.TRACE) ixnefen.Debug.logMethod(this.GetType().Name, MethodBase.GetCurrentMethod().Name);
			
			// Builds a new collection in placeholder order. Each placeholder entry is an object
			// array holding the name and a RETURNING flag; the name is looked up as written and
			// then with a leading colon. Example: the placeholder id matches a parameter named
			// :id.
			BrisaniaParameterCollection tmpPC = new BrisaniaParameterCollection();

			BrisaniaParameter param = null;

			foreach (object[] arrObj in placeHolderCollection)
			{
				param = ((BrisaniaParameter)parameters[(string)arrObj[0]]);

				if (param == null)
				{
					// A placeholder with no parameter under either name stops binding with an
					// ArgumentException that names it.
					if (((BrisaniaParameter)parameters[":" + arrObj[0]]) == null)
						throw new ArgumentException("Parameter binding is invalid\nParameter name: " + arrObj[0]);
					else
						param = ((BrisaniaParameter)parameters[":" + arrObj[0]]);
				}

				// Parameters used in a RETURNING clause are flagged so that setReturnParam fills
				// them after execution.
				if (((bool) arrObj[1]) == true ) 
				{
					param.IsReturning = true;
				}

				tmpPC.Add(param);
			}

			// Clearing the old collection leaves callers who kept it from Parameters holding an
			// empty collection; the parameter objects live on in the returned one.
			parameters.Clear();

			return tmpPC;
		}

		/// <summary>
		/// BrisaniaStatement Closure
		/// </summary>
		private void close()
		{
			if (ixnefen.Debug.TRACE) ixnefen.Debug.logMethod(this.GetType().Name, MethodBase.GetCurrentMethod().Name);
			
            // Locked on the command, as fetch is, so closing does not interleave with a fetch. The
            // parameter collection is replaced rather than cleared, so a collection held by a
            // caller keeps its parameters.
            lock(this)
			{
				if (ixnefen.Debug.TRACE) ixnefen.Debug.logMethod("TBStatement.close", this);

				this.execCmdText = null;
				this.parameters = new BrisaniaParameterCollection();

                closed = true;
			}
		}

		/// <summary>
		/// Fetch from BrisaniaStatementopened SQL
		/// </summary>
		/// <param name="rs">
		/// TbResultSetBase
		/// </param>
		internal void fetch(ixnefen.rset.TbResultSetBase rs)
		{
			if (ixnefen.Debug.TRACE) ixnefen.Debug.logMethod(this.GetType().Name, MethodBase.GetCurrentMethod().Name, rs);
			
			// Locks the command first and then its connection; any code that takes both locks must
			// use the same order, or it can deadlock with this method.
			lock(this)
			{
				lock(this.Connection)
				{
                    this.conn.IxneFen.fetch(this, rs);
				}
			}
		}

		protected internal void checkConnOpened()
		{
			// A missing connection, one that reports closed, or one whose connState is not Open
			// all raise the same closed-connection error; the execute methods and several decode
			// methods call this first.
			if (conn == null || conn.isClosed() || ConnectionState.Open != conn.connState)
				throw tberr.newSQLException(tberr.MU_ACTION_ON_CLOSED_CONNECTION);
		}

		/// <summary>
		/// Calculate the number of REF Cursor columns
		/// </summary>
		/// <returns>
		/// Number of REF Cursor columns
		/// </returns>
		internal int countRefCursorCol()
		{
			// Counts the RefCursor-typed parameters; a collection with none gives 0.
			int refCursorColCnt = 0;

			for (int i = 0; i < parameters.Count; i++)
			{
				if (parameters[i].BrisaniaDbType == BrisaniaDbType.RefCursor)
					refCursorColCnt++;
			}

			return refCursorColCnt;
		}

		/// <summary>
		/// Retrieve the first REF CURSOR parameter index number
		/// </summary>
		/// <returns>
		/// paramIndex
		/// </returns>
		internal int getFirstRefCursorIdx()
		{
			// Returns -1 when there is no RefCursor parameter; ExecuteReader tests for that before
			// indexing.
			for (int i = 0; i < parameters.Count; i++)
			{
				if (parameters[i].BrisaniaDbType == BrisaniaDbType.RefCursor)
				{
					return i;
				}
			}

			return -1;
		}
		

		/// <summary>
		/// Checks the first ref cursor
		/// </summary>
		/// <param name="paramIndex">
		/// paramIndex
		/// </param>
		/// <returns>
		/// true : first ref cursor
		/// false : otherwise
		/// </returns>
		internal bool isFirstRefCursor(int paramIndex)
		{
			// The loop stops at the first RefCursor it meets, so the result is true only when
			// paramIndex is the lowest RefCursor index. Example: cursors at 2 and 5 give true for
			// 2, and false for 5 and for any index that is not a cursor.
			for (int i = 0; i < parameters.Count; i++)
			{
				if (parameters[i].BrisaniaDbType == BrisaniaDbType.RefCursor)
				{
					if (i == paramIndex)
						return true;
					else
						break;
				}
			}

			return false;
		}

		/// <summary>
		/// Anonymous block query text generation
		/// </summary>
		/// <param name="sql">
		/// User entered query statement
		/// </param>
		/// <returns></returns>
		private string makeAnonCommandText(string sql)
		{
			// Every parameter becomes a colon-prefixed placeholder in collection order. Example:
			// text pkg.proc with parameters a and :b yields "BEGIN pkg.proc(:a ,:b );END;"; with
			// no parameters it yields "BEGIN pkg.proc();END;".
			string params_text = "";
			string anon_block = "BEGIN ";
			string end_anon_block = "END;";

			for (int i = 0; i < parameters.Count; i++)
			{
				if (!parameters[i].ParameterName.ToString().StartsWith(":"))
					params_text += ":";

				params_text += Parameters[i].ParameterName + " ";

				if (i != (parameters.Count - 1))
				{
					params_text += ",";
				}
			}

			return anon_block + sql + "(" + params_text + ");" + end_anon_block;
		}

		/// <summary>
		/// Call(procedure or function) query statement generation
		/// </summary>
		/// <param name="sql">
		/// User entered query statement
		/// </param>
		/// <returns>
		/// query statement
		/// </returns>
		private string makeCallCommandText(string sql)
		{
			string params_text = "";
			string param_return_text = "";

			// Parameter 0 always becomes the assignment target, whichever parameter has the
			// ReturnValue direction, so the return value parameter has to be added first. Example:
			// parameters ret, x and y with function f give ":ret = CALL f ( :x ,:y  ) ".
			if (!parameters[0].ParameterName.ToString().StartsWith(":"))
				params_text += ":";

			params_text += Parameters[0].ParameterName;

			for (int i = 1; i < parameters.Count; i++)
			{
				if (!parameters[i].ParameterName.ToString().StartsWith(":"))
					param_return_text += ":";

				param_return_text += Parameters[i].ParameterName + " ";

				if (i != (parameters.Count - 1))
				{
					param_return_text += ",";
				}
			}

			return params_text + " = CALL " + sql + " ( " + param_return_text + " ) ";
		}

		/// <summary>
		/// Extract SP information of 
		/// USERSOURCE View text
		/// </summary>
		/// <param name="cmdText">
		/// SP name
		/// </param>
		/// <returns>
		/// Extracted SP information
		/// </returns>
		private string[] parseProcCommandText(string cmdText)
		{
			if (ixnefen.Debug.TRACE) ixnefen.Debug.logMethod(this.GetType().Name, MethodBase.GetCurrentMethod().Name, cmdText);
            
			string[] pkgNames = new string[2];

			// For Text commands the routine name is the last non-empty token, split on spaces and
			// parentheses, that comes before the first token starting with a colon. Example: "CALL
			// pkg.proc(:a)" splits into CALL, pkg.proc and ":a)", and pkg.proc is kept.
			if (CommandType == CommandType.Text)
			{
				char[] sep0 = new char[]{' ', '('};
				string[] names = cmdText.Split(sep0);

				string pkgName = null;

				for(int i = 0; i < names.Length; i++)
				{
					string name = names[i];

					if(name.Length <= 0)
					{
						continue;
					}

					if(name.StartsWith(":"))
					{
						break;
					}

					pkgName = name;
				}

				// When no such token exists, the text is used unchanged and only a trace line is
				// written.
				if (pkgName == null)
				{
					if (ixnefen.Debug.TRACE) ixnefen.Debug.logMethod(this.GetType().Name, MethodBase.GetCurrentMethod().Name, "Didn't Find Procedure or Function Name in Command Text");
				}
				else
				{
					cmdText = pkgName;
				}
			}                                           

			// The name is then split on separators that include the dot; the first token fills
			// slot 0, and only a name containing a dot fills slot 1. Example: pkg.proc gives {pkg,
			// proc}, and proc gives {proc, null}.
			char[] sep = new char[]{' ', '=', '(', ')', ',', '\n', '\r', '.'};
			string[] namesStr = cmdText.Split(sep);

			int idx = 0;
			foreach (string stName in namesStr)
			{
				if (stName.Length > 0)
				{
					pkgNames[idx] = stName;
					idx++;

					if(cmdText.Contains(".") == false || idx > 1)
					{
						break;
					}
				}
			}

			return pkgNames;
		}

		/// <summary>
		/// Retrieve SP Parameter Data type
		/// </summary>
		/// <returns>
		/// TbPsmDesc
		/// </returns>
		private List<tbdata.TbPsmDesc> getPsmDataType(string[] pkgNamesInfo)
		{
			if (ixnefen.Debug.TRACE) ixnefen.Debug.logMethod(this.GetType().Name, MethodBase.GetCurrentMethod().Name, pkgNamesInfo[0], pkgNamesInfo[1]);
			
			List<tbdata.TbPsmDesc> tbPsmLst = new List<tbdata.TbPsmDesc>();

			BrisaniaCommand psmCmd;

			// An empty slot 1 means a standalone routine, looked up by object name alone;
			// otherwise slot 0 is the package and slot 1 the routine. Both names are uppercased
			// before binding.
			if (string.IsNullOrEmpty(pkgNamesInfo[1]))
			{
				psmCmd = new BrisaniaCommand("select object_id, argument_name, data_type, data_type_no from all_arguments where object_name = :procName order by position", this.Connection);

				psmCmd.parameters.Add("procName", pkgNamesInfo[0].ToUpper());
			}
			else
			{
				psmCmd = new BrisaniaCommand("select object_id, argument_name, data_type, data_type_no from all_arguments where package_name = :pkgName and object_name = :procName order by position", this.Connection);

				psmCmd.parameters.Add("pkgName", pkgNamesInfo[0].ToUpper());
				psmCmd.parameters.Add("procName", pkgNamesInfo[1].ToUpper());
			}

            // This runs outside the try, so a failure to run the lookup reaches the caller;
            // failures while reading rows are only traced, and the rows read so far are returned.
            BrisaniaDataReader dataReader = psmCmd.ExecuteReader();

			try
			{
				while(dataReader.Read())
				{
                    ixnefen.data.TbPsmDesc tbPsmTmp;
					tbPsmTmp = new tbdata.TbPsmDesc();

					tbPsmTmp.PsmArgName = dataReader["argument_name"].ToString();

					// data_type_no goes through int.Parse, so a non-numeric value throws and ends
					// reading through the catch below.
					tbPsmTmp.PsmDataType = int.Parse(dataReader["data_type_no"].ToString());
					tbPsmLst.Add(tbPsmTmp);
				}
			}
			catch (Exception)
			{
				if (ixnefen.Debug.TRACE) ixnefen.Debug.logMethod(this.GetType().Name, MethodBase.GetCurrentMethod().Name, "Inner Execute Reader Failed");
			}
			finally
            {
				// Both are disposed even after a read failure; disposing the command runs its
				// close.
				psmCmd.Dispose();
	  			dataReader.Dispose();
			}

			return tbPsmLst;
		}

		/// <summary>
		/// Check return parameter
		/// </summary>
		/// <returns>
		/// true : return parameter
		/// false : otherwise
		/// </returns>
		private bool isContainReturnValueParam()
		{
			// True as soon as any parameter has the ReturnValue direction; the choice between CALL
			// and anonymous-block wrapping rests on it.
			bool isContainRetValParam = false;

			for (int i = 0; i < parameters.Count; i++)
			{
				if (parameters[i].Direction == ParameterDirection.ReturnValue)
				{
					isContainRetValParam = true;
					break;
				}
			}

			return isContainRetValParam;
		}

		/// <summary>
		/// Row Count in BrisaniaStatement object
		/// </summary>
		internal int RowCnt
		{
			get
			{
				return rowCnt;
			}
			set
			{
				rowCnt = value;
			}
		}

		/// <summary>
		/// Prefetch Column Bind Variable Index
		/// </summary>
		internal int PrefetchColIndex
		{
			get
			{
				return prefetchColIndex;
			}
			set
			{
				prefetchColIndex = value;
			}
		}

		/// <summary>
		/// Check Bind Variables
		/// </summary>
		/// <param name="bindParamCnt">
		/// Number of Bind Variable
		/// </param>
		/// <param name="parameters">
		/// BrisaniaParameterCollection
		/// </param>
		private void checkBindParam(int bindParamCnt, BrisaniaParameterCollection parameters)
		{
			// Only the first bindParamCnt parameters, the placeholders actually found, are
			// examined. InputOutput parameters go through the input branch only, because the
			// output branch tests for Output and ReturnValue.
			for (int i = 0; i < bindParamCnt; i++)
			{
				if (parameters[i].Direction == ParameterDirection.Input ||
					parameters[i].Direction == ParameterDirection.InputOutput)
				{
					// Null and DBNull inputs get the null binder and skip all further type checks.
					if (parameters[i].Value == System.DBNull.Value || parameters[i].Value == null)
					{
						parameters[i].SerializeHandler = tbdata.binder.StaticBinder.nullBinder;
					}
					else
					{
						// Order matters here: isLongLongRaw first sets the LONG type codes,
						// checkDeferredParamType may then override them with a deferred code, and
						// the serializer chosen after that is built from the final TbDbType.
						isLongLongRaw(i);

						checkDeferredParamType(i);

						checkArrayBindSize(i);

						// Associative arrays take their own binding route, which also sets
						// isContainUdtCol.
						if (parameters[i].CollectionType == BrisaniaCollectionType.PLSQLAssociativeArray)
						{
							setBindAssociativeParamSerializeMethod(i, bindParamCnt);
						}
						else
						{
							setBindParamSerializeMethod(i);
						}
					}
				}

				if (parameters[i].Direction == ParameterDirection.Output ||
					parameters[i].Direction == ParameterDirection.ReturnValue)
				{
                    // Output and ReturnValue parameters get a type code and, for Array and Object,
                    // a type descriptor, so that their returned bytes can be decoded.
                    if (parameters[i].CollectionType == BrisaniaCollectionType.PLSQLAssociativeArray)
					{
						setOutputAssociativeParametersTbDbType(i);
					}
					else
					{
						setOutputParametersTbDbType(i);
					}
				}
			}
		}

		/// <summary>
		/// Check LONG or LONG RAW
		/// </summary>
		/// <param name="i">
		/// BrisaniaParameter Index
		/// </param>
		private void isLongLongRaw(int i)
		{
			// Sets type code 3 for Long and 4 for LongRaw; every other type keeps its TbDbType.
			if (parameters[i].BrisaniaDbType == BrisaniaDbType.Long)
			{
				parameters[i].TbDbType = 3;
			}
			else if (parameters[i].BrisaniaDbType == BrisaniaDbType.LongRaw)
			{
				parameters[i].TbDbType = 4;
			}
		}

		/// <summary>
		/// Check for deferred binding parameter type
		/// </summary>
		/// <param name="i">
		/// BrisaniaParameter Index
		/// </param>
		private void checkDeferredParamType(int i)
		{
			// Only values whose type, inferred from the value, is Varchar2, NVarchar2, Raw, Long
			// or LongRaw are checked; large ones are switched to a deferred type and counted in
			// the collection's DefferdParameterCnt.
			if (parameters[i].BrisaniaDbTypefromValue == BrisaniaDbType.Varchar2 ||
				parameters[i].BrisaniaDbTypefromValue == BrisaniaDbType.NVarchar2 ||
				parameters[i].BrisaniaDbTypefromValue == BrisaniaDbType.Raw ||
				parameters[i].BrisaniaDbTypefromValue == BrisaniaDbType.Long ||
				parameters[i].BrisaniaDbTypefromValue == BrisaniaDbType.LongRaw)
			{
				if (parameters[i].BrisaniaDbTypefromValue == BrisaniaDbType.Raw ||
					parameters[i].BrisaniaDbTypefromValue == BrisaniaDbType.LongRaw)
				{
					// Binary values may come from byte[], BrisaniaBinary or sbyte[]; anything else
					// throws a data conversion error.
					sbyte[] Ext_binary_tmp = null;

					if (parameters[i].NetType == typeof(byte[]))
					{
						Ext_binary_tmp = SupportClass.ToSByteArray((byte[])parameters[i].Value);
					}
					else if (parameters[i].NetType == typeof(BrisaniaBinary))
					{
						Ext_binary_tmp = SupportClass.ToSByteArray(((BrisaniaBinary)parameters[i].Value).Value);
					}
					else if (parameters[i].Value is sbyte[])
					{
						Ext_binary_tmp = (sbyte[])parameters[i].Value;
					}
					else
					{
						if (ixnefen.Debug.TRACE) ixnefen.Debug.logMethod("TypeCasting Error(to sbyte[])", i, parameters[i].BrisaniaDbType, parameters[i].Value);

						throw tberr.newSQLException(tberr.INTERNAL_DATA_CONVERSION_FAIL);
					}

					// Binary data of 65532 bytes or more is deferred with type code 12. Example: a
					// 70000-byte array is deferred, while a 1000-byte one keeps its type.
					if (Ext_binary_tmp.Length >= 65532)
					{
						parameters[i].TbDbType = 12;
						parameters.DefferdParameterCnt++;
						parameters[i].IsDeffered = true;
					}
				}
				else
				{
					// Text may come from char, char[], string or BrisaniaString; string[],
					// object[] and BrisaniaString[] values are measured as empty text, so array
					// values are never deferred here.
					string Ext_string_tmp = null;

					if (parameters[i].Value is char)
					{
						Ext_string_tmp = ((char)parameters[i].Value).ToString();
					}
					else if (parameters[i].Value is char[])
					{
						Ext_string_tmp = new string((char[])parameters[i].Value);
					}
					else if (parameters[i].Value is string)
					{
						Ext_string_tmp = (string)parameters[i].Value;
					}
					else if (parameters[i].Value is string[] || parameters[i].Value is object[])
					{
						Ext_string_tmp = "";
					}
					else if (parameters[i].Value is BrisaniaString[])
					{
						Ext_string_tmp = "";
					}
					else if (parameters[i].Value is BrisaniaString)
					{
						Ext_string_tmp = ((BrisaniaString)parameters[i].Value).Value;
					}
					else
					{
						if (ixnefen.Debug.TRACE) ixnefen.Debug.logMethod("TypeCasting Error(to string)", i, parameters[i].BrisaniaDbType, parameters[i].Value);

						throw tberr.newSQLException(tberr.INTERNAL_DATA_CONVERSION_FAIL);
					}

					// The limit comes from the connection's MaxDFRCharCount; text whose length
					// reaches it is deferred with type code 13.
					if (Ext_string_tmp.Length >= conn.MaxDFRCharCount)
					{
						parameters[i].TbDbType = 13;
						parameters.DefferdParameterCnt++;
						parameters[i].IsDeffered = true;
					}
				}
			}
		}

		/// <summary>
		/// Check Array Bind Size
		/// </summary>
		/// <param name="i">
		/// BrisaniaParameter Index
		/// </param>
		private void checkArrayBindSize(int i)
		{
			// When ArrayBindSize is set for a string[] value, each element longer than its size is
			// cut in place in the caller's own array. Example: abcdef with size 3 becomes abc. The
			// loop follows the length of ArrayBindSize, so the value array needs at least that
			// many elements.
			if (parameters[i].ArrayBindSize != null && (parameters[i].Value is string[]))
			{
				for (int j = 0; j < parameters[i].ArrayBindSize.Length; j++)
				{
					if (((string[])parameters[i].Value)[j] != null && ((string[])parameters[i].Value)[j].Length > parameters[i].ArrayBindSize[j])
					{
						((string[])parameters[i].Value)[j] = ((string[])parameters[i].Value)[j].Substring(0, parameters[i].ArrayBindSize[j]);
					}
					else if (((string[])parameters[i].Value)[j] == null)
					{
						((string[])parameters[i].Value)[j] = null;
					}
				}
			}
		}

		/// <summary>
		/// Serialize Data Type in Bind Variable
		/// </summary>
		/// <param name="i">
		/// BrisaniaParameter Index
		/// </param>
		private void setBindParamSerializeMethod(int i)
		{
            if (parameters[i].Value == null || parameters[i].Value == System.DBNull.Value)
            {
                parameters[i].SerializeHandler = tbdata.binder.StaticBinder.nullBinder;
            }
            else
            {
				// The serializer is chosen from the TbDbType together with the type inferred from
				// the value.
				parameters[i].SerializeHandler = new tbdata.binder.StaticBinder().setBinder(parameters[i].TbDbType, parameters[i].BrisaniaDbTypefromValue);

				if (parameters[i].BrisaniaDbType == BrisaniaDbType.Object)
				{
					// Object values are converted into a BrisaniaUdt. Since Value is replaced, the
					// binder is chosen again because the inferred type can change, and the
					// struct's descriptor is attached.
					BrisaniaUdt tmpStruct = (BrisaniaUdt) BrisaniaUdt.toStruct(parameters[i], conn);

					parameters[i].Value = tmpStruct;
					parameters[i].setParamStruct(0, i, tmpStruct);
					parameters[i].SerializeHandler = new tbdata.binder.StaticBinder().setBinder(parameters[i].TbDbType, parameters[i].BrisaniaDbTypefromValue);
					parameters[i].setTypeDescriptor(tmpStruct.getDescriptor());
				}
				else if (parameters[i].BrisaniaDbType == BrisaniaDbType.Array)
				{
                    // An unqualified array type name is prefixed with the connection's user id;
                    // for example, user APP and type NUMLIST give APP.NUMLIST. This also changes
                    // the parameter's own UdtTypeName.
                    if (!parameters[i].UdtTypeName.Contains("."))
                    {
                        parameters[i].UdtTypeName = conn.Info.UserId + "." + parameters[i].UdtTypeName;
                    }

					tbdata.TbArrayDescriptor tmpArrayDesc = tbdata.TbArrayDescriptor.createDescriptor(parameters[i].UdtTypeName, conn);
					// The value is wrapped in a TbArray built from the descriptor, and
					// setSubParams is given this command.
					ixnefen.TbArray tmpArray = new ixnefen.TbArray(tmpArrayDesc, conn, parameters[i].Value);

					tmpArray.setSubParams(this);

					parameters[i].setTypeDescriptor(tmpArrayDesc);
					parameters[i].setArrayValue(tmpArray);
					parameters[i].SerializeHandler = new tbdata.binder.StaticBinder().setBinder(parameters[i].TbDbType, parameters[i].BrisaniaDbTypefromValue);
				}
            }
		}

		/// <summary>
		/// Serialize Data Type in Bind Variable
		/// </summary>
		/// <param name="i">
		/// BrisaniaParameter Index
		/// </param>
		private void setBindAssociativeParamSerializeMethod(int i, int bindParamCnt)
		{
			if (parameters[i].CollectionType == BrisaniaCollectionType.PLSQLAssociativeArray)
			{
                IsContainUdtCol = true; //Whether at a later stage for correctly handling errors

				// Only NVarchar2, NChar, NClob and Varchar2 element types are bound; any other
				// type is only traced, and the parameter's serializer stays as it was.
				BrisaniaDbType type = parameters[i].BrisaniaDbType;
				if (type == BrisaniaDbType.NVarchar2 || type == BrisaniaDbType.NChar || type == BrisaniaDbType.NClob || 
                    type == BrisaniaDbType.Varchar2)
				{
					setPLSQLAssociativeArrayInternal(i, (Array)parameters[i].Value);
				}
				else
				{
					if (ixnefen.Debug.TRACE)
						ixnefen.Debug.logMethod("setBindParam err in PLSQLAssociativeArray", parameters[i].BrisaniaDbType.ToString());
				}
			}
			else
    		{
                if (parameters[i].Value == null || parameters[i].Value == System.DBNull.Value)
                {
                    parameters[i].SerializeHandler = tbdata.binder.StaticBinder.nullBinder;
                }
                else
                {
				    parameters[i].SerializeHandler = new tbdata.binder.StaticBinder().setBinder(parameters[i].TbDbType, parameters[i].BrisaniaDbTypefromValue);
                }
            }
		}

		/// <summary>
		/// Serialization of bind variables for output
		/// </summary>
		/// <param name="i">
		/// BrisaniaParameter Index
		/// </param>
		private void setOutputParametersTbDbType(int i)
		{
			// The type code is derived from the declared provider type.
			parameters[i].TbDbType = tbdata.DataType.getDataType(parameters[i].BrisaniaDbType);

			if (parameters[i].BrisaniaDbType == BrisaniaDbType.Array)
			{
				// Array outputs use ArrayOutBinder and take their type code from the descriptor
				// built from UdtTypeName, which overrides the code set above.
				parameters[i].SerializeHandler = new tbdata.binder.ArrayOutBinder();
				parameters[i].setTypeDescriptor(tbdata.TbArrayDescriptor.createDescriptor(parameters[i].UdtTypeName, conn));
				parameters[i].TbDbType = parameters[i].getTypeDescriptor().getDataType();
			}
			else if (parameters[i].BrisaniaDbType == BrisaniaDbType.Object)
			{
				BrisaniaUdt tmpStruct = null;

				// Object outputs start with a null Value and a descriptor built from UdtTypeName;
				// the value is filled in when the out bytes are decoded.
				parameters[i].Value = tmpStruct;
				parameters[i].setParamStruct(0, i, tmpStruct);

				parameters[i].SerializeHandler = new tbdata.binder.StaticBinder().setBinder(parameters[i].TbDbType, parameters[i].BrisaniaDbTypefromValue);

				ixnefen.TbStructDescriptor tmpPsmStructDesc = ixnefen.TbStructDescriptor.createDescriptor(parameters[i].UdtTypeName, conn);
				parameters[i].setTypeDescriptor(tmpPsmStructDesc);
			}
			else
			{
				// Every other output sends no input data, so it gets the null binder.
				parameters[i].SerializeHandler = tbdata.binder.StaticBinder.nullBinder;
			}
		}

		/// <summary>
		/// For Binding UDT Type for Output binding variable Type
		/// </summary>
		/// <param name="i">
		/// BrisaniaParameter Index
		/// </param>
		private void setOutputAssociativeParametersTbDbType(int i)
		{
			parameters[i].TbDbType = tbdata.DataType.getDataType(parameters[i].BrisaniaDbType);

			// Setting isContainUdtCol makes convertOutParamToValue treat every out value of this
			// execution as a TbOutParamAssArray.
			this.IsContainUdtCol = true;
			setPLSQLAssociativeArrayInternal(i, (Array)parameters[i].Value);
		}

		/// <summary>
		/// Convert the Out data for binding variable
		/// </summary>
		/// <param name="bindParamCnt">
		/// Number of total input variable
		/// </param>
		/// <param name="parameters">
		/// Input variable
		/// </param>
		private void convertOutParamToValue(int bindParamCnt, BrisaniaParameterCollection parameters)
		{
			if (ixnefen.Debug.TRACE) ixnefen.Debug.logMethod(this.GetType().Name, MethodBase.GetCurrentMethod().Name, bindParamCnt, parameters);

			for (int i = 0; i < bindParamCnt; i++)
			{
				// Only values that come back from the server are converted; Input parameters keep
				// what the caller set.
				if (parameters[i].Direction == ParameterDirection.InputOutput ||
					parameters[i].Direction == ParameterDirection.Output ||
					parameters[i].Direction == ParameterDirection.ReturnValue)
				{
					// With an associative array among the parameters, out values are
					// TbOutParamAssArray objects: associative arrays are decoded element by
					// element, and the others use the bytes in value_Renamed. Otherwise Value must
					// already hold the raw sbyte array.
					if(this.isContainUdtCol) 
					{
						if (parameters[i].CollectionType == BrisaniaCollectionType.PLSQLAssociativeArray) 
						{
							parameters[i].Value = getAssociativeArrayInternal((ixnefen.msg.TbOutParamAssArray)parameters[i].Value, parameters[i].BrisaniaDbType, parameters[i].DbType);
						} 
						else 
						{
							parameters[i].Value = getBindParamInternal(i, ((ixnefen.msg.TbOutParamAssArray)parameters[i].Value).value_Renamed, parameters[i].BrisaniaDbType, parameters[i].DbType);
						}
					}
					else
					{
						parameters[i].Value = getBindParamInternal(i, (sbyte[])parameters[i].Value, parameters[i].BrisaniaDbType, parameters[i].DbType);
					}
				}
			}
		}

		/// <summary>
		/// Returning Clause returned as a Result
		/// </summary>
		/// <param name="bindParamCnt">
		/// Number of total input variable
		/// </param>
		/// <param name="parameters">
		/// Input variable
		/// </param>
		private void setReturnParam(int bindParamCnt, BrisaniaParameterCollection parameters)
		{
			if (ixnefen.Debug.TRACE) ixnefen.Debug.logMethod(this.GetType().Name, MethodBase.GetCurrentMethod().Name, bindParamCnt, parameters);

			// Each row read fills the IsReturning parameters in order with columns 0, 1 and so on;
			// when several rows come back, the last row's values remain. Example: with p1 and p3
			// flagged, p1 gets column 0 and p3 gets column 1.
			while (this.dataReader.Read())
			{
				int j = 0;
				for (int i = 0; i < bindParamCnt; i++)
				{
					if (parameters[i].IsReturning)
					{
						parameters[i].Value = this.dataReader.GetValue(j);
						j++;
					}
				}
			}
		}

		/// <summary>
		/// Call by Data Type corresponding function of each Bind Paramete
		/// </summary>
		/// <param name="i">
		/// BrisaniaParameter Index
		/// </param>
		/// <param name="outBindParam">
		/// outBindParam
		/// </param>
		/// <param name="oracleDbType">
		/// Client Data Type in BrisaniaParameter
		/// </param>
		/// <param name="dbType">
		/// ADO .Net Database Data Type
		/// </param>
		/// <returns>
		/// Data Depending on Data Type
		/// </returns>
		private object getBindParamInternal(int i, sbyte[] outBindParam, BrisaniaDbType oracleDbType, DbType dbType)
		{
			// An explicitly set DbType yields plain .NET values, picked by the .NET type mapped
			// from the provider type; decimal-mapped types are read through getDoubleInternal, and
			// TimeSpan-mapped types are rejected.
			if (parameters[i].IsDbTypeExplicitSet)
			{
				System.Type netType = tbdata.DataType.getNetType(oracleDbType);
				if (netType == typeof(string))
				{
					return getStringInternal(outBindParam, oracleDbType, dbType);
				}
				else if (netType == typeof(byte[]))
				{
					return getBytesInternal(outBindParam, oracleDbType, dbType);
				}
				else if (netType == typeof(decimal))
				{
					return getDoubleInternal(outBindParam, oracleDbType, dbType);
				}
				else if (netType == typeof(bool))
				{
					return getBooleanInternal(outBindParam, oracleDbType, dbType);
				}
				else if (netType == typeof(System.DateTime))
				{
					return getDateInternal(outBindParam, oracleDbType, dbType);
				}
				else if (netType == typeof(System.TimeSpan))
				{
					if (ixnefen.Debug.TRACE) ixnefen.Debug.logMethod("getBindParam err", i, oracleDbType);

					throw tberr.newSQLException(tberr.INTERNAL_UNSUPPORTED_DATA_TYPE);
				}
				else if (netType == typeof(long))
				{
					return getLongInternal(outBindParam, oracleDbType, dbType);
				}
				else if (netType == typeof(int))
				{
					return getIntInternal(outBindParam, oracleDbType, dbType);
				}
				else
				{
					if (ixnefen.Debug.TRACE) ixnefen.Debug.logMethod("GetBindParam Error (.Net Type)", i, oracleDbType);

					throw tberr.newSQLException(tberr.INTERNAL_UNSUPPORTED_DATA_TYPE);
				}
			}
			else
			{
				// Without an explicit DbType the result is a provider type; Long is decoded as
				// Varchar2, and the listed numeric types go to getBrisaniaDecimalInternal with the
				// parameter's internal precision and scale.
				if (oracleDbType == BrisaniaDbType.Varchar2 ||
					oracleDbType == BrisaniaDbType.Char ||
                    oracleDbType == BrisaniaDbType.NVarchar2 ||
					oracleDbType == BrisaniaDbType.NChar ||
					oracleDbType == BrisaniaDbType.Long)
				{
					if (oracleDbType == BrisaniaDbType.Long)
						oracleDbType = BrisaniaDbType.Varchar2;

					return this.getBrisaniaStringInternal(outBindParam, oracleDbType);
				}
				else if (oracleDbType == BrisaniaDbType.Raw ||
					oracleDbType == BrisaniaDbType.Byte ||
					oracleDbType == BrisaniaDbType.LongRaw)
				{
					return this.getBrisaniaBinaryInternal(outBindParam, oracleDbType);
				}
				else if (oracleDbType == BrisaniaDbType.Clob ||
					oracleDbType == BrisaniaDbType.NClob)
				{
					return this.getBrisaniaClobInternal(outBindParam, oracleDbType);
				}
				else if (oracleDbType == BrisaniaDbType.Blob)
				{
					return this.getBrisaniaBlobInternal(outBindParam, oracleDbType);
				}
				else if ((oracleDbType == BrisaniaDbType.BinaryDouble) ||
					(oracleDbType == BrisaniaDbType.BinaryFloat) ||
					(oracleDbType == BrisaniaDbType.Single) ||
					(oracleDbType == BrisaniaDbType.Double) ||
					(oracleDbType == BrisaniaDbType.Int16) ||
					(oracleDbType == BrisaniaDbType.Int32) ||
					(oracleDbType == BrisaniaDbType.Int64) ||
					(oracleDbType == BrisaniaDbType.Decimal))
				{
					return this.getBrisaniaDecimalInternal(outBindParam,
															oracleDbType,
															parameters[i].InternalPrecision,
															parameters[i].InternalScale);
				}
				else if (oracleDbType == BrisaniaDbType.Date)
				{
					return this.getBrisaniaDateInternal(outBindParam, oracleDbType);
				}
				else if (oracleDbType == BrisaniaDbType.TimeStamp)
				{
					return this.getBrisaniaTimeStampInternal(outBindParam, oracleDbType);
				}
				else if (oracleDbType == BrisaniaDbType.RefCursor)
				{
					// The ref cursor is built from the parameter's Value, so the raw cursor id
					// bytes must still be there when this runs.
					return this.getBrisaniaRefCursorInternal(i);
				}
				else if (oracleDbType == BrisaniaDbType.Array)
				{
					return this.getArrayInternal(i, outBindParam, oracleDbType);
				}
				else if (oracleDbType == BrisaniaDbType.Object)
				{
					return this.getObjectInternal(i, outBindParam, oracleDbType);
				}
				else
				{
					if (ixnefen.Debug.TRACE) ixnefen.Debug.logMethod("GetBindParam Error (ODPType)", i, oracleDbType);

					throw tberr.newSQLException(tberr.INTERNAL_UNSUPPORTED_DATA_TYPE);
				}
			}
		}

		/// <summary>
		/// Call by Data Type corresponding function of each Bind Paramete
		/// </summary>
		/// <param name="outParam">
		/// outParam
		/// </param>
		/// <param name="oracleDbType">
		/// Client Data Type in BrisaniaParameter
		/// </param>
		/// <param name="adoDbType">
		/// ADO .Net Database Data Type
		/// </param>
		/// <returns>
		/// Data Depending on Data Type
		/// </returns>
		private object getAssociativeArrayInternal(ixnefen.msg.TbOutParamAssArray outParam,
														BrisaniaDbType oracleDbType,
														DbType? adoDbType)
		{
			object result = null;

			// The element type of the whole array is taken from the first element; an array with
			// no elements returns null.
			this.checkConnOpened();

			lock (this)
			{
				if (outParam.subOutParam.Length == 0)
				{
					result = null;
				}
				else
				{
					String typeName =
						tbdata.DataType.getBrisaniaDataType(outParam.subOutParam[0].dataType);

					// Each branch converts the elements one by one through the connection's
					// converter, and an empty element becomes the default value of the provider
					// type. Example: three sub-values of which the second is empty give an array
					// whose second entry is that default.
					if (typeName.Equals("BrisaniaString"))
					{
						List<BrisaniaString> strList = new List<BrisaniaString>();

						for (int i = 0; i < outParam.subOutParam.Length; i++)
						{
							if (outParam.subOutParam[i].value_Renamed.Length == 0)
							{
								result = default(BrisaniaString);
							}
							else
							{
								result = conn.TypeConverter.toBrisaniaTypeObject(outParam.subOutParam[i].value_Renamed,
								0,
								outParam.subOutParam[i].value_Renamed.Length,
								outParam.subOutParam[i].dataType, this.sqlType, 0, 0, this);
							}

							strList.Add((BrisaniaString)result);
						}

						return strList.ToArray();
					}
					else if (typeName.Equals("BrisaniaBinary"))
					{
						List<BrisaniaBinary> binList = new List<BrisaniaBinary>();

						for (int i = 0; i < outParam.subOutParam.Length; i++)
						{
							if (outParam.subOutParam[i].value_Renamed.Length == 0)
							{
								result = default(BrisaniaBinary);
							}
							else
							{
								result = conn.TypeConverter.toBrisaniaTypeObject(outParam.subOutParam[i].value_Renamed,
								0,
								outParam.subOutParam[i].value_Renamed.Length,
								outParam.subOutParam[i].dataType, this.sqlType, 0, 0, this);
							}

							binList.Add((BrisaniaBinary)result);
						}

						return binList.ToArray();
					}
					else if (typeName.Equals("BrisaniaDate"))
					{
						List<BrisaniaDate> dateList = new List<BrisaniaDate>();

						for (int i = 0; i < outParam.subOutParam.Length; i++)
						{
							if (outParam.subOutParam[i].value_Renamed.Length == 0)
							{
								result = default(BrisaniaDate);
							}
							else
							{
								result = conn.TypeConverter.toBrisaniaTypeObject(outParam.subOutParam[i].value_Renamed,
								0,
								outParam.subOutParam[i].value_Renamed.Length,
								outParam.subOutParam[i].dataType, this.sqlType, 0, 0, this);
							}

							dateList.Add((BrisaniaDate)result);
						}

						return dateList.ToArray();
					}
					else if (typeName.Equals("BrisaniaDecimal"))
					{
						List<BrisaniaDecimal> decList = new List<BrisaniaDecimal>();

						for (int i = 0; i < outParam.subOutParam.Length; i++)
						{
							if (outParam.subOutParam[i].value_Renamed.Length == 0)
							{
								result = default(BrisaniaDecimal);
							}
							else
							{
								result = conn.TypeConverter.toBrisaniaTypeObject(outParam.subOutParam[i].value_Renamed,
								0,
								outParam.subOutParam[i].value_Renamed.Length,
								outParam.subOutParam[i].dataType, this.sqlType, 0, 0, this);
							}

							decList.Add((BrisaniaDecimal)result);
						}

						return decList.ToArray();
					}
					else
					{
						// Element types other than string, binary, date and decimal raise an
						// unsupported type error that carries the data type.
						throw tberr.newSQLException(tberr.INTERNAL_UNSUPPORTED_DATA_TYPE, outParam.subOutParam[0].dataType);
					}
				}
			}

			return result;
		}

		/// <summary>
		/// Create Array
		/// </summary>
		/// <param name="i">
		/// BrisaniaParameter Index
		/// </param>
		/// <param name="outParam">
		/// outParam
		/// </param>
		/// <param name="oracleDbType">
		/// Client Data Type in BrisaniaParameter
		/// </param>
		/// <returns>
		/// Customized Array
		/// </returns>
		private object getArrayInternal(int i, sbyte[] outParam, BrisaniaDbType oracleDbType)
		{
			this.checkConnOpened();

			// The first 32 bytes hold the type name, decoded with type code 3.
			String typeName = typeConverter.toString(outParam, 0, OID_BYTE_LENGTH, 3, this);
			// The object id and the version follow at offsets 32 and 36.
			int objId = tbutil.TbCommon.bytes2Int(outParam, OID_BYTE_LENGTH, TOBJID_BYTE_LENGTH);
			int version = tbutil.TbCommon.bytes2Int(outParam, OID_BYTE_LENGTH + TOBJID_BYTE_LENGTH, VERSION_NO_BYTE_LENGTH);

			tbdata.TbArrayDescriptor desc = tbdata.TbArrayDescriptor.createDescriptor(29, typeName, objId, version, conn);
			parameters[i].setTypeDescriptor(desc);

			// The array body starts at offset 40; conversion also uses the connection's type map,
			// and the resulting TbArray is passed with its descriptor to getCustomArray.
			ixnefen.TbArray arr = typeConverter.toArray(outParam, OID_BYTE_LENGTH + TOBJID_BYTE_LENGTH + VERSION_NO_BYTE_LENGTH, outParam.Length, tbdata.DataType.getDataType(oracleDbType), this, desc, conn.getTypeMap());
			return BrisaniaUdt.getCustomArray(desc, arr);
		}

		/// <summary>
		/// Boolean Type
		/// </summary>
		/// <param name="outParam">
		/// outParam
		/// </param>
		/// <param name="oracleDbType">
		/// Client Data Type in BrisaniaParameter
		/// </param>
		/// <param name="adoDbType">
		/// ADO .Net Database Data Type
		/// </param>
		/// <returns>
		/// Boolean Type
		/// </returns>
		private object getBooleanInternal(sbyte[] outParam, BrisaniaDbType oracleDbType, DbType? adoDbType)
		{
			this.checkConnOpened();

			lock (this)
			{
				// Empty bytes are read as false rather than null.
				if (outParam.Length == 0)
				{
					return false;
				}
			}

			return typeConverter.toBoolean(outParam, 0, outParam.Length, tbdata.DataType.getDataType(oracleDbType));
		}

		/// <summary>
		/// byte[] Type
		/// </summary>
		/// <param name="outParam">
		/// outParam
		/// </param>
		/// <param name="oracleDbType">
		/// Client Data Type in BrisaniaParameter
		/// </param>
		/// <param name="adoDbType">
		/// ADO .Net Database Data Type
		/// </param>
		/// <returns>
		/// byte[] Type
		/// </returns>
		private object getBytesInternal(sbyte[] outParam, BrisaniaDbType oracleDbType, DbType? adoDbType)
		{
			this.checkConnOpened();

			lock (this)
			{
				// Empty bytes return null.
				if (outParam.Length == 0)
				{
					return null;
				}
			}

			return typeConverter.toBytes(outParam, 0, outParam.Length, tbdata.DataType.getDataType(oracleDbType));
		}

		/// <summary>
		/// DateTime Type
		/// </summary>
		/// <param name="outParam">
		/// outParam
		/// </param>
		/// <param name="oracleDbType">
		/// Client Data Type in BrisaniaParameter
		/// </param>
		/// <param name="adoDbType">
		/// ADO .Net Database Data Type
		/// </param>
		/// <returns>
		/// DateTime Type
		/// </returns>
		private object getDateInternal(sbyte[] outParam, BrisaniaDbType oracleDbType, DbType? adoDbType)
		{
			this.checkConnOpened();

			lock (this)
			{
				// Empty bytes give the default DateTime, so an empty out value cannot be told
				// apart from that date.
				if (outParam.Length == 0)
				{
					return (DateTime) default(System.DateTime);
				}
			}

			return typeConverter.toDate(outParam, 0, outParam.Length, tbdata.DataType.getDataType(oracleDbType));
		}

		/// <summary>
		/// Double Type
		/// </summary>
		/// <param name="outParam">
		/// outParam
		/// </param>
		/// <param name="oracleDbType">
		/// Client Data Type in BrisaniaParameter
		/// </param>
		/// <param name="adoDbType">
		/// ADO .Net Database Data Type
		/// </param>
		/// <returns>
		/// Double
		/// </returns>
		private object getDoubleInternal(sbyte[] outParam, BrisaniaDbType oracleDbType, DbType? adoDbType)
		{
			this.checkConnOpened();

			lock (this)
			{
				// Empty bytes give 0 as a double.
				if (outParam.Length == 0)
				{
					return (double) 0;
				}
			}

			return typeConverter.toDouble(outParam, 0, outParam.Length, tbdata.DataType.getDataType(oracleDbType));
		}

		/// <summary>
		/// Long Type
		/// </summary>
		/// <param name="outParam">
		/// outParam
		/// </param>
		/// <param name="oracleDbType">
		/// Client Data Type in BrisaniaParameter
		/// </param>
		/// <param name="adoDbType">
		/// ADO .Net Database Data Type
		/// </param>
		/// <returns>
		/// Long Type
		/// </returns>
		private object getLongInternal(sbyte[] outParam, BrisaniaDbType oracleDbType, DbType? adoDbType)
		{
			this.checkConnOpened();

			lock (this)
			{
				// Empty bytes give 0 as a long.
				if (outParam.Length == 0)
				{
					return (long) 0;
				}
			}

			return typeConverter.toLong(outParam, 0, outParam.Length, tbdata.DataType.getDataType(oracleDbType));
		}

		/// <summary>
		/// Int Type
		/// </summary>
		/// <param name="outParam">
		/// outParam
		/// </param>
		/// <param name="oracleDbType">
		/// Client Data Type in BrisaniaParameter
		/// </param>
		/// <param name="adoDbType">
		/// ADO .Net Database Data Type
		/// </param>
		/// <returns>
		/// Int Type
		/// </returns>
		private object getIntInternal(sbyte[] outParam, BrisaniaDbType oracleDbType, DbType? adoDbType)
		{
			this.checkConnOpened();

			lock (this)
			{
				// Empty bytes give 0 as an int.
				if (outParam.Length == 0)
				{
					return (int) 0;
				}
			}

			return typeConverter.toInt(outParam, 0, outParam.Length, tbdata.DataType.getDataType(oracleDbType));
		}

		/// <summary>
		/// String Type
		/// </summary>
		/// <param name="outParam">
		/// outParam
		/// </param>
		/// <param name="oracleDbType">
		/// Client Data Type in BrisaniaParameter
		/// </param>
		/// <param name="adoDbType">
		/// ADO .Net Database Data Type
		/// </param>
		/// <returns>
		/// String Type
		/// </returns>
		private object getStringInternal(sbyte[] outParam, BrisaniaDbType oracleDbType, DbType? adoDbType)
		{
			this.checkConnOpened();

			lock (this)
			{
				// Empty bytes give a null string.
				if (outParam.Length == 0)
				{
					return (string) null;
				}
			}

			return typeConverter.toString(outParam, 0, outParam.Length, tbdata.DataType.getDataType(oracleDbType), this);
		}

		/// <summary>
		/// BrisaniaString Type
		/// </summary>
		/// <param name="outParam">
		/// outParam
		/// </param>
		/// <param name="oracleDbType">
		/// Client Data Type in BrisaniaParameter
		/// </param>
		/// <returns>
		/// BrisaniaString Type
		/// </returns>
		private BrisaniaString getBrisaniaStringInternal(sbyte[] outParam, BrisaniaDbType oracleDbType)
		{
			// There is no empty check here; the converter gets the bytes as they are, an empty
			// array included.
			return new BrisaniaString(typeConverter.toString(outParam, 0, outParam.Length, tbdata.DataType.getDataType(oracleDbType), this));
		}

		/// <summary>
		/// BrisaniaBinary Type
		/// </summary>
		/// <param name="outParam">
		/// outParam
		/// </param>
		/// <param name="oracleDbType">
		/// Client Data Type in BrisaniaParameter
		/// </param>
		/// <returns>
		/// BrisaniaBinary Type
		/// </returns>
		private BrisaniaBinary getBrisaniaBinaryInternal(sbyte[] outParam, BrisaniaDbType oracleDbType)
		{
			// BlockCopy copies the bits unchanged, so an sbyte of -1 becomes the byte 255.
			sbyte[] outParam_sbyte = typeConverter.toBytes(outParam, 0, outParam.Length, tbdata.DataType.getDataType(oracleDbType));
			byte[] outParam_byte = new byte[outParam_sbyte.Length];

			System.Buffer.BlockCopy(outParam_sbyte, 0, outParam_byte, 0, outParam_sbyte.Length);

			return new BrisaniaBinary(outParam_byte);
		}

		/// <summary>
		/// BrisaniaClob Type
		/// </summary>
		/// <param name="outParam">
		/// outParam
		/// </param>
		/// <param name="oracleDbType">
		/// Client Data Type in BrisaniaParameter
		/// </param>
		/// <returns>
		/// BrisaniaClob Type
		/// </returns>
		private BrisaniaClob getBrisaniaClobInternal(sbyte[] outParam, BrisaniaDbType oracleDbType)
		{
			// The converter's result decides the wrapper: a TbNClob is wrapped with the flags
			// false and true, and anything else is cast to TbClob.
			tbdata.lob.TbClobBase lob = typeConverter.toClob(outParam, 0, outParam.Length, tbdata.DataType.getDataType(oracleDbType));

			if (lob is ixnefen.data.lob.TbNClob)
			{
				return new BrisaniaClob(conn, false, true)
				{
					TbNClob = (ixnefen.data.lob.TbNClob)lob
				};
			}
			else
			{
				return new BrisaniaClob(conn)
				{
					TbClob = (ixnefen.data.lob.TbClob)lob
				};
			}
		}

		/// <summary>
		/// BrisaniaBlob Type
		/// </summary>
		/// <param name="outParam">
		/// outParam
		/// </param>
		/// <param name="oracleDbType">
		/// Client Data Type in BrisaniaParameter
		/// </param>
		/// <returns>
		/// BrisaniaBlob Type
		/// </returns>
		private BrisaniaBlob getBrisaniaBlobInternal(sbyte[] outParam, BrisaniaDbType oracleDbType)
		{
			// The LOB from the converter is wrapped in a BrisaniaBlob tied to this command's
			// connection.
			tbdata.lob.TbBlob lob = typeConverter.toBlob(outParam, 0, outParam.Length, tbdata.DataType.getDataType(oracleDbType));
			return new BrisaniaBlob(conn)
			{
				TbBlob = lob
			};
		}

		/// <summary>
		/// BrisaniaBoolean Type
		/// </summary>
		/// <param name="outParam">
		/// outParam
		/// </param>
		/// <param name="oracleDbType">
		/// Client Data Type in BrisaniaParameter
		/// </param>
		/// <returns>
		/// BrisaniaBoolean Type
		/// </returns>
		private BrisaniaBoolean getBrisaniaBooleanInternal(sbyte[] outParam, BrisaniaDbType oracleDbType)
		{
			return new BrisaniaBoolean(typeConverter.toBoolean(outParam, 0, outParam.Length, tbdata.DataType.getDataType(oracleDbType)));
		}

		/// <summary>
		/// BrisaniaDcimal Type
		/// </summary>
		/// <param name="outParam">
		/// outParam
		/// </param>
		/// <param name="oracleDbType">
		/// Client Data Type in BrisaniaParameter
		/// </param>
		/// <param name="precision">
		/// Number of Precision Digit
		/// </param>
		/// <param name="scale">
		/// Number of Digits
		/// </param>
		/// <returns>
		/// BrisaniaDcimal Type
		/// </returns>
		private BrisaniaDecimal getBrisaniaDecimalInternal(sbyte[] outParam,
															BrisaniaDbType oracleDbType,
															byte precision,
															byte scale)
		{
			if (oracleDbType == BrisaniaDbType.Int32)
			{
				return new BrisaniaDecimal(typeConverter.toInt(outParam, 0, outParam.Length, tbdata.DataType.getDataType(oracleDbType)));
			}
			else if (oracleDbType == BrisaniaDbType.Int16)
			{
				return new BrisaniaDecimal(Convert.ToInt16(typeConverter.toLong(outParam, 0, outParam.Length, tbdata.DataType.getDataType(oracleDbType))));
			}
			else if (oracleDbType == BrisaniaDbType.Int64)
			{
				return new BrisaniaDecimal(typeConverter.toLong(outParam, 0, outParam.Length, tbdata.DataType.getDataType(oracleDbType)));
			}
			else if (oracleDbType == BrisaniaDbType.Double)
			{
				return new BrisaniaDecimal(typeConverter.toDouble(outParam, 0, outParam.Length, tbdata.DataType.getDataType(oracleDbType)));
			}
			else if (oracleDbType == BrisaniaDbType.Decimal)
			{
				// Unless precision and scale are both 250, the decimal is adjusted with
				// ConvertToPrecScaleInternal; for example, precision 10 and scale 2 are applied,
				// while 250 and 250 leave the value as converted.
				if ((precision != 250) || (scale != 250))
				{
					return new BrisaniaDecimal(BrisaniaDecimal.ConvertToPrecScaleInternal(typeConverter.toDecimal(outParam, 0, outParam.Length, tbdata.DataType.getDataType((oracleDbType))), precision, scale));
				}
				else
				{
					return new BrisaniaDecimal(typeConverter.toDecimal(outParam, 0, outParam.Length, tbdata.DataType.getDataType((oracleDbType))));
				}
			}
			else
			{
				if (ixnefen.Debug.TRACE) ixnefen.Debug.logMethod("GetBindParam Error (BrisaniaDecimal)");

				throw tberr.newSQLException(tberr.INTERNAL_UNSUPPORTED_DATA_TYPE);
			}
		}

		/// <summary>
		/// BrisaniaDate Type
		/// </summary>
		/// <param name="outParam">
		/// outParam
		/// </param>
		/// <param name="oracleDbType">
		/// Client Data Type in BrisaniaParameter
		/// </param>
		/// <returns>
		/// BrisaniaDate Type
		/// </returns>
		private BrisaniaDate getBrisaniaDateInternal(sbyte[] outParam, BrisaniaDbType oracleDbType)
		{
			return new BrisaniaDate(typeConverter.toDate(outParam, 0, outParam.Length, tbdata.DataType.getDataType(oracleDbType)));
		}

		/// <summary>
		/// BrisaniaTimeStamp Type
		/// </summary>
		/// <param name="outParam">
		/// outParam
		/// </param>
		/// <param name="oracleDbType">
		/// Client Data Type in BrisaniaParameter
		/// </param>
		/// <returns>
		/// BrisaniaTimeStamp Type
		/// </returns>
		private BrisaniaTimeStamp getBrisaniaTimeStampInternal(sbyte[] outParam, BrisaniaDbType oracleDbType)
		{
			// The converter's result is cast directly to BrisaniaTimeStamp.
			return (BrisaniaTimeStamp)(typeConverter.toTimeStamp(outParam, 0, outParam.Length, tbdata.DataType.getDataType(oracleDbType)));
		}

		/// <summary>
		/// BrisaniaRefCursor Type
		/// </summary>
		/// <param name="i">
		/// BrisaniaParameter Index
		/// </param>
		/// <returns>
		/// BrisaniaRefCursor Type
		/// </returns>
		private BrisaniaRefCursor getBrisaniaRefCursorInternal(int i)
		{
			this.checkConnOpened();

			// The first ref cursor resets curRefCsrParamIdx to its own index, so NextRefCsrId then
			// yields the cursors that follow it.
			if (isFirstRefCursor(i))
			{
				this.curRefCsrParamIdx = i;
			}

			BrisaniaRefCursor tr;

			// Only the first ref cursor is tied to the command's data reader; later ones get a
			// cursor without a reader.
			if (dataReader != null && isFirstRefCursor(i))
			{
				tr = new BrisaniaRefCursor(conn, this);
				tr.RefCsrId = (sbyte[]) parameters[i].Value;
                tr.Reader = dataReader;
            }
			else
			{
				tr = new BrisaniaRefCursor(conn, this);
				tr.RefCsrId = (sbyte[]) parameters[i].Value;
			}

			// A cursor id whose first four bytes read as -1 is treated as null: the object is
			// disposed and BrisaniaRefCursor.Null is returned in its place.
			if (tbutil.TbCommon.bytes2Int(tr.RefCsrId, 0, 4) == -1)
            {
                tr.Dispose();

                tr = BrisaniaRefCursor.Null;
            }

            return tr;
		}

		/// <summary>
		/// PLSQLAssociativeArray TBDB_TYP Banding
		/// </summary>
		/// <param name="i">
		/// BrisaniaParameter Index
		/// </param>
		/// <param name="x">
		/// Object needing serialization
		/// </param>
		private void setPLSQLAssociativeArrayInternal(int i, object x)
		{
			// A null Input value gets type code 31 with the null binder and nothing else.
			if (x == null && this.parameters[i].Direction == ParameterDirection.Input)
			{
				this.setNullInternal(i, 31);
				return;
			}
			else if (parameters[i].Direction == ParameterDirection.Input || parameters[i].Direction == ParameterDirection.InputOutput)
			{
				// Input and InputOutput use type code 31 with the associative array binder; a
				// Value that is null, or the same object as the interned empty string literal,
				// falls back to the null binder, since == on object compares references.
				parameters[i].TbDbType = 31;
				parameters[i].SerializeHandler = tbdata.binder.StaticBinder.plsqlAssociativeArrayBinder;
				
				if (parameters[i].Value == null || parameters[i].Value == (object)"")
				{
					parameters[i].SerializeHandler = tbdata.binder.StaticBinder.nullBinder;
				}
			}

			// Output parameters get type code 31 and send nothing; ReturnValue parameters get
			// neither assignment here.
			if (parameters[i].Direction == ParameterDirection.Output)
			{
				parameters[i].TbDbType = 31;
				parameters[i].SerializeHandler = tbdata.binder.StaticBinder.nullBinder;
			}
		}

		/// <summary>
		/// Default Value Setting
		/// </summary>
		/// <param name="i">
		/// Parameter Index
		/// </param>
		/// <param name="dataType">
		/// Data Type
		/// </param>
		private void setNullInternal(int i, int dataType)
		{
			if (ixnefen.Debug.TRACE) ixnefen.Debug.logMethod(this.GetType().Name, MethodBase.GetCurrentMethod().Name, i);

			// Sets the given type code and the null binder, so the parameter is sent as a typed
			// null.
			parameters[i].TbDbType = dataType;
			parameters[i].SerializeHandler = tbdata.binder.StaticBinder.nullBinder;
		}

		internal ixnefen.rset.TbResultSet describeCSR(int csrId)
		{
			// Delegates to IxneFen with this command and the cursor id.
			return this.conn.IxneFen.describeCSR(this, csrId);
		}

		/// <summary>
		/// Customized BrisaniaParameter Type
		/// </summary>
		/// <param name="i">
		/// BrisaniaParameter Index
		/// </param>
		/// <param name="outParam">
		/// outParam
		/// </param>
		/// <param name="oracleDbType">
		/// Client Data Type in BrisaniaParameter
		/// </param>
		/// <returns>
		/// Customized Object
		/// </returns>
		private object getObjectInternal(int i, sbyte[] outParam, BrisaniaDbType oracleDbType)
		{
			this.checkConnOpened();

			// Uses the same 40-byte header as getArrayInternal; the descriptor is looked up by
			// type name with code 32, and the body is converted from offset 40 and then passed to
			// getCustomObject.
			String typeName = typeConverter.toString(outParam, 0, OID_BYTE_LENGTH, 3, this);
			int objId = tbutil.TbCommon.bytes2Int(outParam, OID_BYTE_LENGTH, TOBJID_BYTE_LENGTH);
			int version = tbutil.TbCommon.bytes2Int(outParam, OID_BYTE_LENGTH + TOBJID_BYTE_LENGTH, VERSION_NO_BYTE_LENGTH);

			ixnefen.TbStructDescriptor desc = ixnefen.TbStructDescriptor.createDescriptor(32, typeName, conn);
			parameters[i].setTypeDescriptor(desc);

			Object ob = typeConverter.toObject(outParam, OID_BYTE_LENGTH + TOBJID_BYTE_LENGTH + VERSION_NO_BYTE_LENGTH, outParam.Length, tbdata.DataType.getDataType(oracleDbType), 0, 0, 0, this, desc, null, conn.getTypeMap());
			ob = BrisaniaUdt.getCustomObject(desc, ob);

			return ob;
		}
		#endregion

		private void timer_Elapsed(object sender, ElapsedEventArgs e)
		{
			// Runs on a thread-pool thread when the timer fires, while the execute call may still
			// be blocked; it sends the same session cancel as Cancel but without Cancel's closed
			// checks.
			this.conn.IxneFen.executeCancel(this.conn.SessionId, this.conn.SerialNo);
		}
	}
}
