/*
 * Implements an ADO.NET connection on top of a connector object that owns the server session.
 * Assigning ConnectionString parses it into connInfo and, when pooling is on, resolves a pool
 * shared by every connection with the same string text. Open then takes a connector, either a new
 * standalone one or one from that pool, and registerInfo copies the session details from the
 * connector's own connection into this object: server info, charsets, session and serial numbers,
 * NLS formats. Close hands the connector back to the pool, defers closing it until the ambient
 * System.Transactions transaction completes, or closes it at once. Local transactions turn
 * autoCommit off, and per-connection type descriptors live in descriptorMap.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Net;
using System.Reflection;
using System.Security.Cryptography;
using System.Data;
using System.Data.Common;
using System.Net.Sockets;
using System.Transactions;

using ixnefen;
using ixnefen.data;
using ixnefen.tx;
using ixnefen.connpool;
using ixnefen.dpl;
using ixnefen.util;
using ixnefen.comm;
using ixnefen.rset;
using ixnefen.err;

namespace Brisania.DataAccess.Client
{
    /// <summary>
    /// Summary description for BrisaniaConnection.
    /// </summary>
    [DesignerCategory("Code")]
    public class BrisaniaConnection : DbConnection , ICloneable, IDisposable
    {     
		/// <summary>
		/// Starts true and is set back to true by Open and Clone; both BeginTransaction paths and
		/// BeginDbTransaction set it to false.
		/// </summary>
		protected internal bool autoCommit = true;
		/// <summary>
		/// Only Closed and Open are used. Open does nothing unless the state is Closed, Close does
		/// nothing unless it is Open, and reset forces Closed without touching the connector.
		/// </summary>
		internal ConnectionState connState;
		private string connStr = null;
		/// <summary>
		/// Stays null until ConnectionString is assigned, so every member that reads connInfo needs
		/// a connection string set first.
		/// </summary>
		internal ConnectionInfo connInfo = null;
        private DataTypeConverter typeConverter = null;
		/// <summary>
		/// Copied from the connector in registerInfo and cleared when a pooled or standalone close
		/// drops the connector. BeginTransaction and closeCursor dereference it, so they need an
		/// open connection.
		/// </summary>
		private IxneFen ixneFen = null;
        /// <summary>
        /// The current local transaction; getTransaction drops it once it reports Completed, which
        /// frees the connection for a new BeginTransaction.
        /// </summary>
        internal BrisaniaTransaction m_oraTransaction = null;

		/// <summary>
		/// Separators in descriptor keys built by putDescriptor: name "EMP_T" with tobjID 12 and
		/// version 3 gives the key "EMP_T/T12/V3".
		/// </summary>
		readonly string _DESC_TOBJ_ID_PREFIX = "/T";
		readonly string _DESC_VERSION_NO_PREFIX = "/V";
        private int sessionId;
        private int serialNo;
        private string nlsDate;
        private string nlsTimestamp;
        internal ServerInfo serverInfo = null;
        private int mthrPid = 0;
		/// <summary>
		/// Computed from the converter's charsets in setMaxDFRCharCount, then overwritten in
		/// registerInfo with the connector connection's values.
		/// </summary>
		private int maxDFRCharCount = 0;
		private int maxDFRNCharCount = 0;
		private string clientId = null;

		private bool m_disposed = false;
		private string hostName;
		/// <summary>
		/// Recreated empty on every Open and Clone, so descriptors never carry over from an earlier
		/// session of this object.
		/// </summary>
		protected Dictionary<string, TbTypeDescriptor> descriptorMap = null;
        protected Dictionary<string, object> typeMap = null;
        internal TbSQLInput sqlInput = null;
        internal TbSQLOutput sqlOutput = null;

        /*
		 * connPool
		 */
		internal TbConnector connector = null;
		/// <summary>
		/// Null when Pooling is false; otherwise the pool resolved by getPoolAndSettings from the
		/// exact connection string text.
		/// </summary>
		private ConnectorPool pool;

		/*
		 * Need to set
		 */
		 private string databaseDomainName;
		 private string serviceName;
		

        public BrisaniaConnection()
        {
			if (Debug.TRACE) Debug.logMethod(GetType().Name, MethodBase.GetCurrentMethod().Name);
			initConnection();
		}

		/// <summary>
		/// The ConnectionString assignment parses the string and resolves the pool immediately, so
		/// an invalid string fails here rather than in Open.
		/// </summary>
		public BrisaniaConnection(string connStr)
        {
			if (Debug.TRACE) Debug.logMethod(GetType().Name, MethodBase.GetCurrentMethod().Name);
			initConnection();
            ConnectionString = connStr;
		}

		/// <summary>
		/// Dispose(bool) does not look at its flag, so the finalizer path also closes a still-open
		/// connection through Close.
		/// </summary>
		~BrisaniaConnection()
		{
			Dispose(false);
		}

		private void initConnection() {
			connState = ConnectionState.Closed;
			typeConverter = null;
			connStr = null;
			// Read once from the local machine's DNS host name and exposed unchanged through
			// HostName.
			hostName = Dns.GetHostName();
		}

		[DescriptionAttribute(@"")]
		[DefaultValue("")]
		[Category("Data")]
		public string ActionName
		{
			set {
				if (Debug.TRACE) Debug.logMethod(GetType().Name, MethodBase.GetCurrentMethod().Name, value);
			}
		}

		[DescriptionAttribute(@"")]
		[Category("Data")]
		[DefaultValue("")]
		public string ClientId
		{
			get {
				if (Debug.TRACE) Debug.logMethod(GetType().Name, MethodBase.GetCurrentMethod().Name, clientId);
				return clientId;
			}
			// Runs an anonymous PL/SQL block with a bound parameter on this connection, so the
			// connection must be open. Each assignment makes a server round trip, even when the
			// value is unchanged.
			set {
				if (Debug.TRACE) Debug.logMethod(GetType().Name, MethodBase.GetCurrentMethod().Name, value);
				clientId = value;
				BrisaniaCommand cmd = new BrisaniaCommand("BEGIN dbms_session.set_identifier(:clientId); end;", this);
				cmd.Parameters.Add("clientId", clientId);
				cmd.ExecuteNonQuery();
				cmd.Dispose();
			}
		}

		[DescriptionAttribute(@"")]
		[Category("Data")]
		[DefaultValue("")]
		public string ClientInfo
		{
			set {
				if (Debug.TRACE) Debug.logMethod(GetType().Name, MethodBase.GetCurrentMethod().Name, value);
			}
		}

		public override string ConnectionString
		{
			get {
				if (Debug.TRACE) Debug.logMethod(GetType().Name, MethodBase.GetCurrentMethod().Name);
				return connStr;
			}
			// Parsing and pool lookup happen on every assignment. An open connection keeps its
			// current connector until it is closed and reopened.
			set {
				if (Debug.TRACE) Debug.logMethod(GetType().Name, MethodBase.GetCurrentMethod().Name);
				connStr = value;
                connInfo = new TbSQLParser().parseConnectionString(connStr);
				getPoolAndSettings();
			}
		}

		[BrowsableAttribute(false)]
		[DefaultValue(15)]
		[DescriptionAttribute(@"")]
		public override int ConnectionTimeout
		{
			get {
				if (Debug.TRACE) Debug.logMethod(GetType().Name, MethodBase.GetCurrentMethod().Name, "Not implemented.");
				return 0;
			}
		}

		public override string Database
		{
			get {
				if (Debug.TRACE) Debug.logMethod(GetType().Name, MethodBase.GetCurrentMethod().Name, connInfo.DatabaseName);
				return connInfo.DatabaseName;
			}
		}

		[DescriptionAttribute(@"")]
		[DefaultValue("")]
		[Category("Data")]
		public string DatabaseDomainName
		{
			get {
				if (Debug.TRACE) Debug.logMethod(GetType().Name, MethodBase.GetCurrentMethod().Name, databaseDomainName);
				return databaseDomainName;
			}
		}

		[Category("Data")]
		[DefaultValue("")]
		[DescriptionAttribute(@"")]
		public string DatabaseName
		{
			get {
				if (Debug.TRACE) Debug.logMethod(GetType().Name, MethodBase.GetCurrentMethod().Name, connInfo.DbName);
				return connInfo.DbName;
			}
		}

		public override string DataSource
		{
			get {
				if (Debug.TRACE) Debug.logMethod(GetType().Name, MethodBase.GetCurrentMethod().Name, connInfo.DatabaseName);
				return connInfo.DataSourceName;
			}
		}
		
		[DescriptionAttribute(@"")]
		[DefaultValue("")]
		[Category("Data")]
		public string HostName
		{
			get {
				if (Debug.TRACE) Debug.logMethod(GetType().Name, MethodBase.GetCurrentMethod().Name, hostName);
				return hostName;
			}
		}

		[DescriptionAttribute(@"")]
		[Category("Data")]
		[DefaultValue("")]
		public string InstanceName
		{
			get {
				if (Debug.TRACE) Debug.logMethod(GetType().Name, MethodBase.GetCurrentMethod().Name, connInfo.DbName);
				return connInfo.DbName;
			}
		}

		public static bool IsAvailable
		{
			get {
				if (Debug.TRACE) Debug.logMethod(MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, "Not implemented.");
                return true;
            }
		}

		[Obsolete("Use BrisaniaConnection.BrisaniaLogicalTransaction property and BrisaniaLogicalTransaction class.")]
		public byte[] LogicalTransactionId
		{
			get {
				if (Debug.TRACE) Debug.logMethod(GetType().Name, MethodBase.GetCurrentMethod().Name, "Not implemented.");
				return new byte[0];
			}
		}

		[Category("Data")]
		[DefaultValue("")]
		[DescriptionAttribute(@"")]
		public string ModuleName
		{
			set {
				if (Debug.TRACE) Debug.logMethod(GetType().Name, MethodBase.GetCurrentMethod().Name, value);
			}
		}

		/// <summary>
		/// serverInfo is only filled by registerInfo, so this needs a connection that has been
		/// opened at least once.
		/// </summary>
		public override string ServerVersion
		{
			get {
				if (Debug.TRACE) Debug.logMethod(GetType().Name, MethodBase.GetCurrentMethod().Name, ServerInfo.TbProductVersion);
				return ServerInfo.TbProductVersion;
			}
		}

		[DescriptionAttribute(@"")]
		[Category("Data")]
		[DefaultValue("")]
		public string ServiceName
		{
			get {
				if (Debug.TRACE) Debug.logMethod(GetType().Name, MethodBase.GetCurrentMethod().Name, serviceName);
				return serviceName;
			}
		}

		public override ConnectionState State
		{
			// When the environment variable TB_ODPNET_CONN_STATE trims and upper-cases to "PING",
			// every read pings the server through the connector and ignores connState. The result
			// is Open only if the ping returns without an exception; any failure, or no connector,
			// gives Closed.
			get {
				string connStateType = System.Environment.GetEnvironmentVariable("TB_ODPNET_CONN_STATE");

				if (Debug.TRACE) Debug.logMethod(GetType().Name, MethodBase.GetCurrentMethod().Name, connState, connStateType);
				if(!string.IsNullOrEmpty(connStateType) && string.Equals(connStateType.Trim().ToUpper(), "PING")) {
					IxneFen ixneFen = null;
					ConnectionState connStateValue = ConnectionState.Closed;
					if(connector != null) {
						try {
							ixneFen = connector.ixneFen;
							ixneFen.ping();
							connStateValue = ConnectionState.Open;
						}
						catch {
						}
					}
					return connStateValue;
				}
				else
					return connState;
			}
		}

		[DescriptionAttribute(@"")]
		[DefaultValue(0)]
		[BrowsableAttribute(false)]
		public int StatementCacheSize
		{
			get {
				if (Debug.TRACE) Debug.logMethod(GetType().Name, MethodBase.GetCurrentMethod().Name, "Not implemented.");
				return 0;
			}
		}

		/// <summary>
		/// Lazily created. registerInfo goes through this property so the converter exists before
		/// setCharset is called on it.
		/// </summary>
		internal DataTypeConverter TypeConverter {
			get {
				if (Debug.TRACE) Debug.logMethod(GetType().Name, MethodBase.GetCurrentMethod().Name, typeConverter);
				if (typeConverter == null) {
					typeConverter = new DataTypeConverter(this);
				}
				return typeConverter;
			}
			set {
				if (Debug.TRACE) Debug.logMethod(GetType().Name, MethodBase.GetCurrentMethod().Name, value);
				typeConverter = value;
			}
		}

		internal int MapDateToTimestamp {
			get {
				if (Debug.TRACE) Debug.logMethod(GetType().Name, MethodBase.GetCurrentMethod().Name, connInfo.MapDateToTimestamp);
				return connInfo.MapDateToTimestamp;
			}
		}

		internal int ServerCharSet
		{
			get {
				if (Debug.TRACE) Debug.logMethod(GetType().Name, MethodBase.GetCurrentMethod().Name, serverInfo.ServerCharSet);
				return serverInfo.ServerCharSet;
			}
		}

		internal ServerInfo ServerInfo
		{
			get {
				if (Debug.TRACE) Debug.logMethod(GetType().Name, MethodBase.GetCurrentMethod().Name, serverInfo);
				return serverInfo;
			}
			set {
				if (Debug.TRACE) Debug.logMethod(GetType().Name, MethodBase.GetCurrentMethod().Name, value);
				serverInfo = value;
			}
		}

		internal int ServerNCharSet
		{
			get {
				if (Debug.TRACE) Debug.logMethod(GetType().Name, MethodBase.GetCurrentMethod().Name, serverInfo.ServerNCharSet);
				return serverInfo.ServerNCharSet;
			}
		}

		internal int MthrPid {
			get {
				if (Debug.TRACE) Debug.logMethod(GetType().Name, MethodBase.GetCurrentMethod().Name, mthrPid);
				return mthrPid;
			}
			set {
				if (Debug.TRACE) Debug.logMethod(GetType().Name, MethodBase.GetCurrentMethod().Name, value);
				mthrPid = value;
			}
		}

		internal TbSQLInput SqlInput
		{
			get
			{
				if (Debug.TRACE) Debug.logMethod(GetType().Name, MethodBase.GetCurrentMethod().Name, ixneFen);
				return sqlInput;
			}
			set
			{
				sqlInput = value;
			}
		}

        /* 
          * Starts a local transaction
          */
        public new BrisaniaTransaction BeginTransaction()
        {
            if (Debug.TRACE) Debug.logMethod(GetType().Name, MethodBase.GetCurrentMethod().Name);


			return BeginTransactionInternal(System.Data.IsolationLevel.ReadCommitted);
		}

		public new BrisaniaTransaction BeginTransaction(System.Data.IsolationLevel isolationLevel)
		{
			if (Debug.TRACE) Debug.logMethod(GetType().Name, MethodBase.GetCurrentMethod().Name, isolationLevel);
		
			return BeginTransactionInternal(isolationLevel);
		}

		/// <summary>
		/// The isolation level is checked first, so an unsupported level throws before any state
		/// changes. Then an ambient System.Transactions transaction or an unfinished local
		/// transaction is refused. Only after that are autocommit and the local-transaction flag
		/// switched.
		/// </summary>
		private BrisaniaTransaction BeginTransactionInternal(System.Data.IsolationLevel isolationLevel)
		{
			if (Debug.TRACE) Debug.logMethod(GetType().Name, MethodBase.GetCurrentMethod().Name, isolationLevel);
			bool serializable = isSerializable(isolationLevel);
            if (Transaction.Current != null) {
				throw new InvalidOperationException("The connection is already part of a local or a distributed transaction");
			}
            m_oraTransaction = getTransaction();
            if (m_oraTransaction != null )
            {
                throw new InvalidOperationException("The connection is already part of a local or distributed transaction");
            }
              // initiate a new transaction
		    m_oraTransaction =  new BrisaniaTransaction(this, isolationLevel);
            /* Set auto commit false  */
            autoCommit = false;
            ixneFen.isLocalTX = true;
            // Runs after the new transaction is set up, so SET TRANSACTION is the first statement
            // inside it.
            if (serializable)
                setSerializable();
            /* return transaction object */
            return m_oraTransaction;
		}

		/// <summary>
		/// Unlike BeginTransactionInternal, this path checks neither Transaction.Current nor an
		/// existing local transaction; it replaces m_oraTransaction directly.
		/// </summary>
		protected override DbTransaction BeginDbTransaction(System.Data.IsolationLevel isolationLevel)
		{
			if (Debug.TRACE) Debug.logMethod(GetType().Name, MethodBase.GetCurrentMethod().Name, isolationLevel);
			bool serializable = isSerializable(isolationLevel);
            autoCommit = false;
            ixneFen.isLocalTX = true;
            m_oraTransaction = new BrisaniaTransaction(this, isolationLevel);
            if (serializable)
                setSerializable();
            return m_oraTransaction;
		}

		// 서버의 격리 수준은 READ COMMITTED (기본) 와 SERIALIZABLE
		private static bool isSerializable(System.Data.IsolationLevel isolationLevel)
		{
			// Serializable gives true, ReadCommitted or Unspecified give false, and any other
			// level, such as RepeatableRead or Snapshot, throws the unsupported-isolation error.
			if (isolationLevel == System.Data.IsolationLevel.Serializable)
				return true;
			if (isolationLevel != System.Data.IsolationLevel.ReadCommitted && isolationLevel != System.Data.IsolationLevel.Unspecified)
				throw TbError.newSQLException(TbError.INTERNAL_UNSUPPORTED_OPERATION_TX_ISOLATION_LVL);
			return false;
		}

		// 트랜잭션의 첫 문장으로
		private void setSerializable()
		{
			// Sent through an ordinary command on this connection. It must be the transaction's
			// first statement for the server to apply it.
			BrisaniaCommand cmd = new BrisaniaCommand("SET TRANSACTION ISOLATION LEVEL SERIALIZABLE", this);
			cmd.ExecuteNonQuery();
			cmd.Dispose();
		}

        internal BrisaniaTransaction getTransaction()
        {
            /* If m_oraTransaction is complete, delete it */
             if (m_oraTransaction != null && m_oraTransaction.Completed) {
				m_oraTransaction = null;
			}
            return m_oraTransaction;
        }
		public static void ClearAllPools()
		{
			if (Debug.TRACE) Debug.logMethod(MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name);

		}
		
		public static void ClearPool(BrisaniaConnection conn)
		{
			if (Debug.TRACE) Debug.logMethod(MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, conn);
        }
		
		public override void ChangeDatabase(string dbName)
		{
			if (Debug.TRACE) Debug.logMethod(GetType().Name, MethodBase.GetCurrentMethod().Name, dbName);
		}

		public override void EnlistTransaction(Transaction transaction)
		{
			if (Debug.TRACE) Debug.logMethod(GetType().Name, MethodBase.GetCurrentMethod().Name, transaction);

			if (transaction == null)
				return;
	
		}

		public void FlushCache()
		{
			if (Debug.TRACE) Debug.logMethod(GetType().Name, MethodBase.GetCurrentMethod().Name, "Not implemented.");
		}
	
		public override DataTable GetSchema()
		{
			if (Debug.TRACE) Debug.logMethod(GetType().Name, MethodBase.GetCurrentMethod().Name, "Not implemented.");
			return new DataTable();
		}
	
		public override DataTable GetSchema(String collectionName)
		{
			if (Debug.TRACE) Debug.logMethod(GetType().Name, MethodBase.GetCurrentMethod().Name, collectionName, "Not implemented.");
			return new DataTable();
		}
	
		public override DataTable GetSchema(String collectionName, String[] restrictionsArray)
		{
			if (Debug.TRACE) Debug.logMethod(GetType().Name, MethodBase.GetCurrentMethod().Name, collectionName, restrictionsArray, "Not implemented.");
			return new DataTable();
		}

		protected override void OnStateChange(StateChangeEventArgs eventArgs)
		{
			// Calls the base class first so StateChange subscribers are notified before the trace
			// line.
			base.OnStateChange(eventArgs);
			if (Debug.TRACE) Debug.logMethod(GetType().Name, MethodBase.GetCurrentMethod().Name, eventArgs, "Not implemented.");
		}

		public TbConnector PrepareConnector()
        {
			// Builds a connector bound to this connection and opens it at once; connection
			// failures propagate to Open's catch block.
			TbConnector connector = new TbConnector(this);
			connector.Open();
			return connector;
        }

		public void PrepareConnectorPool()
		{
			// Gives the pool a fresh unopened clone with the same string. Then it takes an idle
			// connector, or creates one with incrConnector when none is free.
			pool.init((BrisaniaConnection)this.Clone());
			if(!pool.tryAllocateConnector(this, out connector)) {
				connector = pool.incrConnector(this);
			}

			// With ValidateConnection set, the taken connector is pinged; a failed ping throws
			// into Open's catch, and the connection stays Closed.
			if(connInfo.ValidateConnection)
				connector.ixneFen.ping();
		}

		public override void Open()
        {
			if (Debug.TRACE) Debug.logMethod(GetType().Name, MethodBase.GetCurrentMethod().Name);

			// The disposed check comes before the state check, so even a closed, disposed
			// connection throws here.
			if (m_disposed)
				throw new ObjectDisposedException(GetType().Name);

            if (connState != ConnectionState.Closed) {
				return;
			}

			/*
			 * TypeMap, DescriptorMap 설정 (각각 HashMap으로 초기화)
			 */
			typeMap = new Dictionary<string, object>();
			descriptorMap = new Dictionary<string, TbTypeDescriptor>();
			TbTypeDescriptor.genPredefUDTDescs(this);
			autoCommit = true;

			try {
				if (pool == null)
					connector = PrepareConnector();
				else
					this.PrepareConnectorPool();
			}
			catch
			{
				// On failure the connector reference is dropped and any protocol object left from
				// an earlier open is closed. The bare throw keeps the original exception and
				// stack, and connState stays Closed.
				connector = null;
				if (ixneFen != null)
					ixneFen.close();
				throw;
			}

			// Session details are copied before the state changes, so StateChange handlers already
			// see server info and NLS formats.
			registerInfo(connector);

			connState = ConnectionState.Open;
			OnStateChange(new StateChangeEventArgs(ConnectionState.Closed, ConnectionState.Open));

			// Enlistment happens only after the connection is marked Open, and only when the
			// Enlist option is set and an ambient transaction exists.
			if (connInfo.Enlist) {
				if (Transaction.Current != null) {
					TbRMManager.EnlistTransaction(this, Transaction.Current);
				}
			}
        }

		public bool isClosed()
        {
			if (Debug.TRACE) Debug.logMethod(GetType().Name, MethodBase.GetCurrentMethod().Name);

			if (connState == ConnectionState.Closed)
				return true;
			else
				return false;
		}

		public new BrisaniaCommand CreateCommand()
		{
			if (Debug.TRACE) Debug.logMethod(GetType().Name, MethodBase.GetCurrentMethod().Name);

			// The command text starts null; the caller sets it before executing.
			return new BrisaniaCommand(null, this);
        }

		protected override DbCommand CreateDbCommand()
        {
			if (Debug.TRACE) Debug.logMethod(GetType().Name, MethodBase.GetCurrentMethod().Name);

			return new BrisaniaCommand(null, this);
		}

		/*
		 * Direct Path Loading
		 */
		public TbDirPathStream createDirPathStream(TbDirPathMetaData dirPathMetaData)
		{
			TbDirPathStream stream;

            // Logged without checking Debug.TRACE, unlike most members here.
            Debug.logMethod("TbConnection.createDirPathStream", this, dirPathMetaData);

			stream = new TbDirPathStream(this, dirPathMetaData);

			return stream;
		}

		public void OpenWithNewPassword(string newPassword)
		{
			if (Debug.TRACE) Debug.logMethod(GetType().Name, MethodBase.GetCurrentMethod().Name, "Not implemented.");
		}

		/*
		 * connection 의 maxDFRCharCount, maxDFRNCharCount를 설정
		 * max db data length = 65535, data over length = 3
		 * dataPerChar = typeConverter.getCharsetInfo().getBytesPerChar();
		 * foegoing logic : dataPerChar == 1 dataPerChar = 2
		 * dataSize          = MAX_DB_DATA_LENGTH - DATA_OVER_LENGTH = 65535 - 1 - 2 = 65532
		 * maxDFRCharCount = dataSize / dataPerChar;
		 */
		internal void setMaxDFRCharCount() {
			if (Debug.TRACE) Debug.logMethod(GetType().Name, MethodBase.GetCurrentMethod().Name);

			// Reads the field rather than the TypeConverter property, so the converter must
			// already exist; registerInfo makes sure of that. A single-byte charset counts as 2
			// bytes: 65532 / 2 = 32766 characters, while 3 bytes per char gives 65532 / 3 = 21844.
			int bytesPerChar = typeConverter.MaxBytesPerChar;

			if(bytesPerChar == 1) {
				bytesPerChar = 2;
			}

			maxDFRCharCount = 65532 / bytesPerChar;
			
			int bytesPerNChar = typeConverter.MaxBytesPerNChar;

			if(bytesPerNChar == 1) {
				bytesPerNChar = 2;
			}

			maxDFRNCharCount = 65532 / bytesPerNChar;
		}

		internal ConnectorPool Pool()
		{
			return pool;
		}

		internal int MaxDFRCharCount
		{
			get {  return maxDFRCharCount; }
		}

		internal int MaxDFRNCharCount
		{
			get {  return maxDFRNCharCount; }
	    }

		/// <summary>
		///  Autocommit 설정
		/// </summary>
		/// <param name="flag"></param>
		internal void setAutoCommit(bool flag) 
	    {
            if (Debug.TRACE) Debug.logMethod(GetType().Name, MethodBase.GetCurrentMethod().Name, flag);
		    autoCommit = flag;
	    }

	    internal bool getAutoCommit() 
	    {
            if (Debug.TRACE) Debug.logMethod(GetType().Name, MethodBase.GetCurrentMethod().Name, autoCommit);
		    return autoCommit;
	    }

		
		internal void closeCursor(TbResultSet rs, int cursorId)
		{
			// Locking on the connection keeps cursor closes from several result sets on the same
			// protocol object from running at the same time.
			lock (this)
            {
                Debug.logMethod("TbConnection.closeCursor", new string[] { "cursorId" }, this, Convert.ToString(cursorId));

                ixneFen.closeCursor(rs, cursorId);
			}
		}

		internal IxneFen IxneFen
		{
			get {
				if (Debug.TRACE) Debug.logMethod(GetType().Name, MethodBase.GetCurrentMethod().Name, ixneFen);
				return ixneFen;
			}
		}

		/*
		 * NLS 정보 조회,설정
		 */
		internal string NLSTimestamp
		{
			get {
				if (Debug.TRACE) Debug.logMethod(GetType().Name, MethodBase.GetCurrentMethod().Name, nlsTimestamp);
				return nlsTimestamp;
			}
			set {
				if (Debug.TRACE) Debug.logMethod(GetType().Name, MethodBase.GetCurrentMethod().Name, value);
				nlsTimestamp = value;
			}
		}

		internal string NLSDate
		{
			get {
				if (Debug.TRACE) Debug.logMethod(GetType().Name, MethodBase.GetCurrentMethod().Name, nlsDate);
				return nlsDate;
			}
			set {
				if (Debug.TRACE) Debug.logMethod(GetType().Name, MethodBase.GetCurrentMethod().Name, value);
				nlsDate = value;
			}
		}

		/*
		 * Serial No 설정, 조회
		 */
		internal int SerialNo {
			get {
				if (Debug.TRACE) Debug.logMethod(GetType().Name, MethodBase.GetCurrentMethod().Name, serialNo);
				return serialNo;
			}
			set {
				if (Debug.TRACE) Debug.logMethod(GetType().Name, MethodBase.GetCurrentMethod().Name, value);
				serialNo = value;
			}
		}

		/// <summary>
		/// Session Id 조회, 설정
		/// </summary>
		internal int SessionId {
			get {
				if (Debug.TRACE) Debug.logMethod(GetType().Name, MethodBase.GetCurrentMethod().Name, sessionId);
				return sessionId;
			}
			set {
				if (Debug.TRACE) Debug.logMethod(GetType().Name, MethodBase.GetCurrentMethod().Name, value);
				sessionId = value;
			}
		}
		
		public object Clone()
		{
			if (Debug.TRACE) Debug.logMethod(GetType().Name, MethodBase.GetCurrentMethod().Name);

			// The constructor with connStr parses the string and resolves the same pool. The clone
			// is unopened and shares no connector, transaction or session fields with this one.
			BrisaniaConnection connection = new BrisaniaConnection(connStr);
			connection.typeMap = new Dictionary<string, object>();
			connection.descriptorMap = new Dictionary<string, TbTypeDescriptor>();
			// Gives the clone its own maps with predefined descriptors, as Open would, so it can
			// serve as the pool's template.
			TbTypeDescriptor.genPredefUDTDescs(connection);
			connection.autoCommit = true;
			return connection;
		}

		/// <summary>
		/// 사용된 리소스를 반환한다.  Dispose는 종료자를 생략해도 호출된다.
		/// </summary>
		public void Dispose()
		{
			if (Debug.TRACE) Debug.logMethod(GetType().Name, MethodBase.GetCurrentMethod().Name);

			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// 사용된 리소스를 반환한다.  Dispose는 종료자를 생략해도 호출된다.
		/// </summary>
		private void Dispose(bool disposing)
		{
			if (Debug.TRACE) Debug.logMethod(GetType().Name, MethodBase.GetCurrentMethod().Name);

			// Repeated calls return at once; an open connection is closed before the object is
			// marked disposed.
			if (m_disposed)
				return;
			
			if (connState == ConnectionState.Open)
				Close();
			
			m_disposed = true;
		}

		public override void Close()
		{
			if (Debug.TRACE) Debug.logMethod(GetType().Name, MethodBase.GetCurrentMethod().Name);

			if(connState != ConnectionState.Open) {
				return;
			}

			// Without a connector, Close returns before connState is changed.
			if (connector == null)
				return;

			// Pooled connectors go back to the pool and both references are dropped, so this
			// object can no longer reach the session.
			if(connInfo.Pooling == true) {
				pool.release(connector);
				connector = null;
				ixneFen = null;
			}
			else if(Transaction.Current != null) {
                // With no pooling and an ambient transaction, the session must stay alive until
                // the transaction ends. The connector is captured in a local so the handler closes
                // that connector even if the field changes later. The connector and ixneFen fields
                // are not cleared on this path.
                TbConnector txConnector = connector;
                Transaction.Current.TransactionCompleted += delegate(object sender, TransactionEventArgs e) { txConnector.close(); };
            }
			else {
				connector.close();
				connector = null;
				ixneFen = null;
			}

			// The state is set to Closed and StateChange raised on all three paths, including the
			// deferred close.
			connState = ConnectionState.Closed;
			OnStateChange(new StateChangeEventArgs(ConnectionState.Open, ConnectionState.Closed));
		}

		internal void reset()
		{
			if (Debug.TRACE) Debug.logMethod(GetType().Name, MethodBase.GetCurrentMethod().Name);
			// Only the state flag changes; the connector, protocol object and pool are left as
			// they are.
			connState = ConnectionState.Closed;
		}

		internal ConnectionInfo Info
		{
			get  {  return connInfo; }
		}

		private void CurrentTransactionCompleted(object sender, TransactionEventArgs e)
		{
			if (Debug.TRACE) Debug.logMethod(GetType().Name, "[TX] CurrentTransactionCompleted");
			
			// Any outcome other than Committed, such as Aborted or InDoubt, closes the protocol
			// object.
			if (e.Transaction.TransactionInformation.Status != TransactionStatus.Committed) {
				if (ixneFen != null)
					ixneFen.close();
			}
			
		}

		/*
		 * Method for Jdbc Object
		 */
        public Dictionary<string, object> getTypeMap()
        {
            return typeMap;
        }

		public object getDescriptor(string name)
		{
			// A null name throws error -590713 before the map is read; a null map returns null.
			if (name == null) {
				throw TbError.newSQLException(-590713);
			}
            
			try {
                return descriptorMap == null ? null : descriptorMap[name];
			} catch (Exception e){
				// A missing key is reported as null by matching the exception type name; any other
				// exception is rethrown. Since putDescriptor stores composite keys, a bare name
				// finds an entry only for predefined types or when the caller passes the full key.
				if(e.GetType().Name == "KeyNotFoundException") {
					return null;
				}
				else throw e;
			}
		}
			
		public void putDescriptor(string name, TbTypeDescriptor desc)
		{
			// Both name and descriptor are required. The map is created on demand, so this works
			// even before Open has built it.
			if (name == null || desc == null) {
				throw TbError.newSQLException(TbError.INTERNAL_INVALID_ARGUMENT);
			}
			if (descriptorMap == null) {
				descriptorMap = new Dictionary<string, TbTypeDescriptor>();
			}
			int tobjID = desc.getTobjID();
			int versionNo = desc.getVersionNo();
			string key =  name + _DESC_TOBJ_ID_PREFIX + tobjID + _DESC_VERSION_NO_PREFIX + versionNo;
			// Uses the indexer rather than Add, so storing the same name, object id and version
			// again replaces the earlier descriptor instead of throwing.
			descriptorMap[key] = desc;
			// Predefined types, matched by OID or type name, are also stored under the bare name,
			// so a later put with the same name overwrites that bare entry.
			if (TbTypeDescriptor.preDefinedOIDList.Contains(name) ||
				TbTypeDescriptor.preDefinedTypeNameList.Contains(name)) {
				descriptorMap[name] = desc;
			}
        }

		protected override DbProviderFactory DbProviderFactory
		{
			// The factory DbProviderFactories and the base DbConnection use to create this
			// provider's objects.
			get  {  return BrisaniaClientFactory.Instance; }
		}

		/// <summary>
		/// ConnectionString으로부터 pool을 구한다.
		///    Pool의 이름으로 pool이 이미 만들어졌는지 결정
		///    만들어졌다면 만들어진 pool 을 사용하고 아니라면 새로 만들어 이름에 mapping
		/// </summary>
		internal void getPoolAndSettings()
		{
            // If pooling is not true, simply return back.
			if (connInfo.Pooling== false) { pool = null; return; }
			
			// The key is the raw connection string text, so strings that differ only in spacing or
			// option order get separate pools.
			if (PoolManager.TryGetValue(connStr, out pool)) {
				pool = PoolManager.GetOrAdd(connStr, pool);
				return;
			}
			ConnectorPool newPool = new ConnectorPool(connInfo, connStr);
			pool = PoolManager.GetOrAdd(connStr, newPool);
			// Calling GetOrAdd again after the first call just reads back whatever pool is now
			// stored under the key.
			pool = PoolManager.GetOrAdd(connStr, pool);
		}

		/*
		 * connInfo에 있는 info를 connection으로 이관
		 */
		private void registerInfo(TbConnector connector)
		{
			// A null connector leaves every session field unchanged; Open still marks the
			// connection Open afterwards.
			if (connector == null) return;

			this.ixneFen = connector.ixneFen;
			
			typeConverter = this.TypeConverter;
			// The charsets must be set before setMaxDFRCharCount, which reads the maximum bytes
			// per character from the converter.
			typeConverter.setCharset(connector.conn.ServerCharSet, connector.conn.ServerNCharSet);

            this.setMaxDFRCharCount();
			this.ServerInfo = connector.conn.serverInfo;
			this.MthrPid = connector.conn.mthrPid;
			// These values replace the ones setMaxDFRCharCount just computed, so the connector
			// connection's limits are the ones that hold.
			maxDFRCharCount = connector.conn.maxDFRCharCount;
			maxDFRNCharCount = connector.conn.maxDFRNCharCount;
			this.SessionId = connector.conn.sessionId;
			this.SerialNo = connector.conn.serialNo;
			this.NLSDate = connector.conn.nlsDate;
			this.NLSTimestamp = connector.conn.nlsTimestamp;

		}

		private void removeEnlistedConnector(object sender, TransactionEventArgs e)
		{
			if (Debug.TRACE) Debug.logMethod(GetType().Name, "[TX] CurrentTransactionCompleted");
			// Asks the pool to drop whatever connector it holds for the finished transaction.
			pool.tryRemoveEnlistedConnector(e.Transaction);
		}

		private void Close(object sender, TransactionEventArgs e)
		{
			if (Debug.TRACE) Debug.logMethod(GetType().Name, "[Event] Close");

			// Has an event-handler signature so it can be attached to a transaction event; it runs
			// the same Close as the public method.
			Close();
		}

    }
}
