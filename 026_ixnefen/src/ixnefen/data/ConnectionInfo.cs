/*
 * Holds the settings for one database connection, filled either from a NameValueCollection of
 * string properties keyed by the name constants below or one value at a time through properties
 * and setters. Every constructor runs InitBlock first, so driver type, protocol, TDU, retry count
 * and statement cache size have defaults before any input is read. set_Renamed reloads the fields
 * wholesale and turns absent keys into defaults. update changes only the fields whose keys are
 * present. Numbers are parsed with int.Parse and fall back to fixed values on malformed text. ON
 * and true flags are compared case-insensitively.
 */
using System;
using System.Collections;
using System.Collections.Specialized;

using ixnefen.util;

namespace ixnefen.data
{
	public class ConnectionInfo : ICloneable  
	{
		/// <summary>
		/// Property keys for the collections passed to the third constructor, set_Renamed and
		/// update; most of them are read there, and callers use the same names when building such a
		/// collection.
		/// </summary>
		public const string DATABASENAME             = "databaseName";
		public const string DATASOURCENAME           = "dataSourceName";
		public const string DESCRIPTION              = "description";
		public const string DRIVERTYPE               = "driverType";
		public const string NETWORKPROTOCOL          = "networkProtocol";
		public const string PASSWORD                 = "password";
		public const string PORTNUMBER               = "portNumber";
		public const string SERVERNAME               = "serverName";
		public const string USER                     = "user";
		public const string TDU                      = "tdu";
		public const string URL                      = "url";
		public const string LOGIN_TIMEOUT            = "login_timeout";
		public const string READ_TIMEOUT             = "read_timeout";
		public const string LOAD_BALANCE             = "load_balance";
		public const string FAILOVER_RETRY_CNT       = "failover_retry_count";
		public const string FAILOVER                 = "failover";
		public const string BACKUP_SERVER            = "backup_server";
		public const string BACKUP_PORT              = "backup_port";
		public const string CHARACTERSET             = "characterset";
		public const string PROGNAME                 = "program_name";
		public const string STATEMENT_CACHE          = "statement_cache";
		public const string STATEMENT_CACHE_MAX_SIZE = "statement_cache_max_size";
		public const string LOB_CHUNK_MAX_SIZE       = "lobChunkMaxSize";
		public const string INCLUDE_SYNONYMS         = "includeSynonyms";
		public const string MAP_DATE_TO_TIMESTAMP    = "mapDateToTimestamp";
		public const string DEFAULT_NCHAR            = "defaultNChar";
		public const string RELOAD_CONFIG            = "reload_config";
	
		/// <summary>
		/// Keys read from the same collections but kept private, so outside code can supply a new
		/// password only through a property collection.
		/// </summary>
		private const string NEW_PASSWORD            = "new_password";
		private const string DATABASE_PRODUCT_NAME   = "databaseProductName";
		private const string DATABASE_PRODUCT_VERSION= "databaseProductVersion";
		private const string DRIVER_NAME             = "driverName";
		private const string DRIVER_VERSION          = "driverVersion";
	
		/// <summary>
		/// Fallbacks used when a retry count is below 1 or cannot be parsed, and when the statement
		/// cache size cannot be parsed; InitBlock also assigns them as starting values.
		/// </summary>
		private int DEFAULT_RETRY_COUNT              = 3;
		private int DEFAULT_STMT_CACHE_MAX_SIZE      = 5;
	
		private bool failover;
		private bool loadBalance;
		private bool connectedToPrimary;

		private int curNodeIdx          = 0;
		private int visitedNodeCount    = 0;
		private bool[] visitedNodes     = null;
		/// <summary>
		/// Created by set_Renamed only when still null, otherwise replaced through NodeList; a
		/// clone shares the same list instance with its source.
		/// </summary>
		private ArrayList nodeList      = null;
		private int tryCount            = 0;
		private int retryCount          = 0;
		
		private string user              = null;
		private string databaseName      = null;
		private string datasourceName    = null;
		private string description      = null;
		private string driverType       = null;
		private string protocol         = null;
		private string password         = null;
		private string newPassword         = null;
		private string url               = null;
		private string databaseProductName = null;
		private string databaseProductVersion = null;
		private string driverName        = null;
		private string driverVersion     = null;
		private int tdu                  = 0;
		private int loginTimeout         = 0;
		private int readTimeout          = 0;
		private string charset           = null;
		private string progname          = null;
		private bool includeSynonyms     = false;
		private bool defaultNChar        = false;
		private int lobMaxChunkSize      = 0;
		
		/// <summary>
		/// Three-way date mapping setting: OLD (2) is the default and the result for an empty or
		/// absent value, FALSE (0) for the text false in any case, and TRUE (1) for every other
		/// text.
		/// </summary>
		public const int MAP_DATE_TO_TIMESTAMP_FALSE = 0;
		public const int MAP_DATE_TO_TIMESTAMP_TRUE = 1;
		public const int MAP_DATE_TO_TIMESTAMP_OLD = 2;
		private int mapDateToTimestamp	 = MAP_DATE_TO_TIMESTAMP_OLD;
	
		private bool isXA_Renamed_Field  = false;
		private bool isInternal_Renamed_Field = false;	
		private bool stmtCache = false;
		private int stmtCacheMaxSize;
		
		
		// self tuning variables
		private string host = null;
		private string port = null;
		private string dbName = null;
		private string userId = null;
		private string serviceName = null;
		private int connectionLifeTime = 0;
		private int connectionTimeout = 15;
		private bool contextConnection = false;
		private string dbaPrivilege = "";
		private int decrPoolSize = 1;
		private bool enlist = true;
		private bool haEvents = false;
		private int incrPoolSize = 5;
		private bool isFixedSize = false;
		private int maxPoolSize = 100;
		private bool metadataPooling = true;
		private int minPoolSize = 1;
		private bool persistSecurityInfo = false;
		private bool pooling = true;
		private string promotableTransaction = "PROMOTABLE";
		private string proxyPassword = "";
		private string proxyUserId = "";
		private bool selfTuning = true;
		private int statementCacheSize = 0;
		private bool statementCachePurge = false;
		private bool validateConnection = false;
		
		/// <summary>
		/// Sets the defaults that differ from the field initialisers; every constructor calls it
		/// first, so fields the later parsing never assigns, such as retryCount in set_Renamed,
		/// keep these values.
		/// </summary>
		private void InitBlock()
		{
			this.retryCount = DEFAULT_RETRY_COUNT;
			this.driverType = "thin";
			this.protocol   = "tcp";
			this.tdu        = 4096;
			this.stmtCacheMaxSize = DEFAULT_STMT_CACHE_MAX_SIZE;
		}
	
		/// <summary>
		/// Host and Port are also filled by the third constructor, set_Renamed and update, all of
		/// which store Port as text rather than as a number.
		/// </summary>
		public virtual string Host {
			get {
			    return host;
    		}

			set {
                host = value;
            }
            
		}

		public virtual string Port {
			get {
			    return port;
    		}

            set {
                port = value;
            }
		}

	    public virtual string DbName {
			get {
			    return dbName;
    		}

	        set {
                dbName = value;
    	    }
		}

		public virtual string UserId {
			get {
			    return userId;
    		}

	        set {
                userId = value;
            }
		}

		public virtual string ServiceName {
			get {
			    return serviceName;
    		}

	        set {
                serviceName = value;
            }
		}

		/// <summary>
		/// The DisplayName attributes on these pool settings give the labels shown by property
		/// browsers; the accessors only store and return the field, with no range checks.
		/// </summary>
		[System.ComponentModel.DisplayName("Connection Life Time")]
		public int ConnectionLifeTime {
			get {
			    return connectionLifeTime;
    		}

	        set {
                connectionLifeTime = value;
            }
		}

		[System.ComponentModel.DisplayName("Connection Timeout")]
		public int ConnectionTimeout {
			get {
			    return connectionTimeout;
    		}

			set {
                connectionTimeout = value;
            }
		}

		[System.ComponentModel.DisplayName("Decrement pool size")]
		public int DecrPoolSize {
			get {
			    return decrPoolSize;
    		}

	        set {
                decrPoolSize = value;
       		}
		}

		[System.ComponentModel.DisplayName("Enlist")]
		public bool Enlist {
			get {
			    return enlist;
    		}

            set {
                enlist = value;
            }
		}

		[System.ComponentModel.DisplayName("HAEvents")]
		public bool HAEvents {
			get {
			    return haEvents;
    		}

	        set {
                haEvents = value;
            }
		}

		[System.ComponentModel.DisplayName("Increment pool size")]
		public int IncrPoolSize {
			get {
			    return incrPoolSize;
    		}

	        set {
                incrPoolSize = value;
            }
		}

		[System.ComponentModel.DisplayName("Max Pool Size")]
		public int MaxPoolSize {
			get {
			    return maxPoolSize;
    		}

	        set {
                maxPoolSize = value;
            }
	    }

		[System.ComponentModel.DisplayName("Min Pool Size")]
		public int MinPoolSize {
			get {
			    return minPoolSize;
    		}

	        set {
                minPoolSize = value;
            }
		}

		[System.ComponentModel.DisplayName("Pooling")]
		public bool Pooling {
			get {
			    return pooling;
    		}

	        set {
                pooling = value;
            }
		}

		[System.ComponentModel.DisplayName("PromotableTransaction")]
		public string PromotableTransaction {
			get {
			    return promotableTransaction;
    		}

	        set {
                promotableTransaction = value;
            }
		}

		[System.ComponentModel.DisplayName("Validate Connection")]
		public bool ValidateConnection {
			get {
			    return validateConnection;
    		}

	        set {
                validateConnection = value;
            }
		}

		public virtual string CharacterSet 
		{
			get
			{
				return this.charset;
			}
	
			set
			{
				this.charset = value;
			}
		}

		public virtual string DatabaseName 
		{
			get 
			{
			    return databaseName;
			}

	        set 
			{
				databaseName = TbCommon.getEmptyString(value, "");
			}
		}

		public virtual string DataSourceName 
		{
			get
			{
				return datasourceName;
			}

			set 
			{
				datasourceName = TbCommon.getEmptyString(value, "");
			}
		}

		public virtual string Description 
		{
			get 
			{
				return description;
			}

			set 
			{
				description = TbCommon.getEmptyString(value, "");
			}
		}

		public virtual string DriverType 
		{
			get 
			{
				return driverType;
			}

			set 
			{
				// Uses the same fallback "thin" that InitBlock assigns and that the collection
				// loaders use when the key is absent, so every path agrees on the default driver
				// type.
				driverType = TbCommon.getEmptyString(value, "thin");
			}
		}
	
		public virtual bool IncludeSynonyms 
		{
			get
			{
				return this.includeSynonyms;
			}
			set
			{
				this.includeSynonyms = value;
			}
		}
	
		public virtual int MapDateToTimestamp 
		{
			get
			{
				return this.mapDateToTimestamp;
			}
			set
			{
				this.mapDateToTimestamp = value;
			}
		}
	
		public virtual bool DefaultNChar 
		{
			get
			{
				return this.defaultNChar;
			}

			set
			{
				this.defaultNChar = value;
			}
		}

		public virtual int LoginTimeout
		{
			get
			{
				return loginTimeout;
			}
			set
			{
				this.loginTimeout = value;
			}
		}

		public virtual string NetworkProtocol 
		{
			get 
			{
				return protocol;
			}

			set 
			{
				// The fallback "tcp" matches InitBlock and the collection loaders.
				protocol = TbCommon.getEmptyString(value, "tcp");
			}
		}

		/// <summary>
		/// Replacing the list here is kept by set_Renamed, which creates a new list only when none
		/// is set.
		/// </summary>
		public virtual ArrayList NodeList
		{
			get
			{
				return this.nodeList;
			}
			set
			{
				this.nodeList = value;
			}
		}

		public virtual string Password 
		{
			get 
			{
				return password;
			}

			set 
			{
				password = TbCommon.getEmptyString(value, "");
			}
		}

		
		/// <summary>
		/// Read-only; filled only from the new_password key by the third constructor, set_Renamed
		/// or update.
		/// </summary>
		public virtual string NewPassword
		{
			get
			{
				return this.newPassword;
			}
		}
	
		public virtual bool StmtCache 
		{
			get
			{
				return this.stmtCache;
			}

			set
			{
				this.stmtCache = value;
			}
		}
	
		public virtual int StmtCacheMaxSize 
		{
			get
			{
				return this.stmtCacheMaxSize;
			}

			set
			{
				this.stmtCacheMaxSize = value;
			}
		}

		public virtual string ProgramName 
		{
			get
			{
				return progname;
			}

			set
			{
				progname = TbCommon.getEmptyString(value, "");
			}
		}

		public virtual int ReadTimeout
		{
			get
			{
				return readTimeout;
			}
			set
			{
				this.readTimeout = value;
			}
		}

		public virtual bool Internal 
		{
			get 
			{
				return isInternal_Renamed_Field;
			}

			set 
			{
				this.isInternal_Renamed_Field = value;
			}
		}

		public virtual bool LoadBalance 
		{
			get 
			{
				return loadBalance;
				}

			set 
			{
				loadBalance = value;
			}
		}

		public virtual bool XA 
		{
			get
			{
				return this.isXA_Renamed_Field;
			}

			set
			{
				this.isXA_Renamed_Field = value;
			}
		}

		public virtual string DatabaseProductName
		{                
			get
			{
				return databaseProductName;
			}

			set
			{
				databaseProductName = TbCommon.getEmptyString(value, "");
			}
		}

		public virtual string DatabaseProductVersion
		{ 
			get
			{
				return databaseProductVersion;
			}

			set
			{
				databaseProductVersion = TbCommon.getEmptyString(value, "");
			}
		}

		public virtual string DriverName
		{ 
			get
			{
				return driverName;
			}

			set
			{
				driverName = TbCommon.getEmptyString(value, "");
			}
		}

		public virtual string DriverVersion
		{ 
			get
			{
				return driverVersion;
			}

			set
			{
				driverVersion = TbCommon.getEmptyString(value, "");
			}
		}

		public virtual int LobMaxChunkSize
		{
			get
			{
				return this.lobMaxChunkSize;
			}
	
			set
			{
				this.lobMaxChunkSize = value;
			}
		}
		
		/// <summary>
		/// Values below 1 are replaced by DEFAULT_RETRY_COUNT, so setting 0 or -2 stores 3 while 5
		/// stores 5; the collection loaders apply the same rule.
		/// </summary>
		public virtual int FailOverRetryCount
		{
			get
			{
				return this.retryCount;
			}

			set
			{
				if ((value < 1))
				{
					retryCount = DEFAULT_RETRY_COUNT;
				}
				else
				{
					retryCount = value;
				}
			}
		}

		public ConnectionInfo()
		{
			InitBlock();
		}

		/// <summary>
		/// Applies the defaults, then loads every key set_Renamed knows; a null props leaves only
		/// the defaults.
		/// </summary>
		public ConnectionInfo(NameValueCollection props)
		{
			InitBlock();
			set_Renamed(props);
		}
		
	    /// <summary>
	    /// Builds the settings from explicit arguments plus an optional collection of extras. A
	    /// port of zero or less is replaced by DriverConstants.DEFAULT_PORT before being stored as
	    /// text; a port of 5000 is stored as "5000".
	    /// </summary>
	    public ConnectionInfo(string address, string username, string host, int port, 
			string database, NameValueCollection connInfos)
		{
			InitBlock();
			this.host = TbCommon.getEmptyString(host,DriverConstants.DEFAULT_SERVER);
			if (port <= 0)
			{
				port = DriverConstants.DEFAULT_PORT;
			}
			this.port = port.ToString();

			// setUser removes surrounding double quotes or upper-cases the name, as getUserName
			// shows.
			setUser(username);

			DatabaseName = database;
			url = address;

			// Without connInfos the remaining fields keep the InitBlock defaults; unlike
			// set_Renamed, this path also reads failover, load balancing and retry count.
			if (connInfos != null)
			{
				datasourceName = connInfos[DATASOURCENAME]==null?"":connInfos[DATASOURCENAME];
				description = connInfos[DESCRIPTION]==null?"":connInfos[DESCRIPTION];
				driverType = connInfos[DRIVERTYPE]==null?"thin":connInfos[DRIVERTYPE];
				protocol = connInfos[NETWORKPROTOCOL]==null?"tcp":connInfos[NETWORKPROTOCOL];
				password = connInfos[PASSWORD]==null?"":connInfos[PASSWORD];
				newPassword = connInfos[NEW_PASSWORD]==null?"":connInfos[NEW_PASSWORD];

				// Only the text ON, in any letter case, enables these flags; an absent key, OFF or
				// any other text leaves them false.
				failover = (connInfos[FAILOVER]==null?"":connInfos[FAILOVER]).ToUpper().Equals("ON".ToUpper());
				loadBalance = (connInfos[LOAD_BALANCE]==null?"":connInfos[LOAD_BALANCE]).ToUpper().Equals("ON".ToUpper());
			
				try 
				{
					// An absent key becomes "" through ??, which int.Parse rejects with
					// FormatException, so absent and malformed values both end as 3, and parsed
					// values below 1 are raised to 3. A key added twice comes back comma-joined
					// from NameValueCollection, such as "2,4", and also falls back to 3.
					retryCount = int.Parse(connInfos.Get(FAILOVER_RETRY_CNT) ?? "");
					if (retryCount < 1)
					{
						retryCount = DEFAULT_RETRY_COUNT;
					}
				}
				catch (FormatException e) 
				{
					retryCount = DEFAULT_RETRY_COUNT;
				}
				
                // Login and read timeouts fall back to 0 when absent or malformed.
                try
                {
					loginTimeout = int.Parse(connInfos.Get(LOGIN_TIMEOUT) ?? "");
				}
				catch (FormatException e)
				{
					loginTimeout = 0;
				}

				try 
				{
					readTimeout = int.Parse(connInfos.Get(READ_TIMEOUT) ?? "");
				}
				catch (FormatException e)
				{
					readTimeout = 0;
				}

				try 
				{
					// Falls back to 4096, the same TDU that InitBlock sets.
					tdu = int.Parse(connInfos.Get(TDU) ?? "");
				}
				catch (FormatException e)
				{
					tdu = 4096;
				}

				// Get returns null for an absent key, so program name and character set can end up
				// null here, unlike the string fields above, which default to "".
				progname    = connInfos.Get(PROGNAME);
				this.charset = connInfos.Get(CHARACTERSET);
				// The statement cache is on only for ON in any case; its size falls back to
				// DEFAULT_STMT_CACHE_MAX_SIZE, which is 5.
				stmtCache   = (connInfos[STATEMENT_CACHE]==null?"OFF":connInfos[STATEMENT_CACHE]).ToUpper().Equals("ON".ToUpper());

				try 
				{
					stmtCacheMaxSize = int.Parse(connInfos.Get(STATEMENT_CACHE_MAX_SIZE) ?? "");
				}
				catch (FormatException e)
				{
					stmtCacheMaxSize = DEFAULT_STMT_CACHE_MAX_SIZE;
				}

				try 
				{
					// On a parse failure the empty catch leaves lobMaxChunkSize as it was, so it
					// keeps its initial 0.
					lobMaxChunkSize = int.Parse(connInfos.Get(LOB_CHUNK_MAX_SIZE) ?? "");
				}
				catch (FormatException e) {}

				// Only true, in any case, turns this flag on; absent or any other text gives
				// false.
				this.includeSynonyms = (connInfos[INCLUDE_SYNONYMS]==null?"false":connInfos[INCLUDE_SYNONYMS]).ToUpper().Equals(("true").ToUpper());

				// Traced: no key or "" takes the first branch and gives 2, "FALSE" takes the
				// second and gives 0, and "yes" or "0" reaches the last branch and gives 1.
				string temp = connInfos[MAP_DATE_TO_TIMESTAMP]==null?"":connInfos[MAP_DATE_TO_TIMESTAMP];
			
				if(temp.Equals(""))
					this.mapDateToTimestamp = MAP_DATE_TO_TIMESTAMP_OLD;
				else if(temp.ToUpper().Equals(("false").ToUpper()))
					this.mapDateToTimestamp = MAP_DATE_TO_TIMESTAMP_FALSE;
				else
					this.mapDateToTimestamp = MAP_DATE_TO_TIMESTAMP_TRUE;
			
				this.defaultNChar = (connInfos[DEFAULT_NCHAR]==null?"false":connInfos[DEFAULT_NCHAR]).ToUpper().Equals(("true").ToUpper());
			
				// Product and driver descriptions default to "" when their keys are absent.
				databaseProductName    = connInfos[DATABASE_PRODUCT_NAME]==null?"":connInfos[DATABASE_PRODUCT_NAME];
				databaseProductVersion = connInfos[DATABASE_PRODUCT_VERSION]==null?"":connInfos[DATABASE_PRODUCT_VERSION];
				driverName    = connInfos[DRIVER_NAME]==null?"":connInfos[DRIVER_NAME];
				driverVersion = connInfos[DRIVER_VERSION]==null?"":connInfos[DRIVER_VERSION];
			}
		}

		/// <summary>
		/// MemberwiseClone copies fields shallowly, so nodeList and visitedNodes refer to the same
		/// objects in both copies, and changing the list through one is seen by the other. Any
		/// exception is rethrown as SystemException carrying its message.
		/// </summary>
		public virtual object Clone()
		{
			try 
			{
				return base.MemberwiseClone();
			}
			catch (Exception e) 
			{
				throw new SystemException("ConnectionInfo clone() failed:" + e.Message);
			}
		}

		public virtual int getTDU()
		{	
			return tdu;
		}

		public virtual string getURL()
		{
			return url;
		}

		public virtual string getUser()
		{
			return user;
		}

		/// <summary>
		/// A name wrapped in double quotes keeps its case and loses the quotes; any other name is
		/// upper-cased. A quoted AppUser has length 9, so Substring(1, 7) returns AppUser, while
		/// appuser becomes APPUSER. A lone quote character is shorter than 2 and is upper-cased
		/// unchanged.
		/// </summary>
		private string getUserName(string user)
		{
			if ((user.Length >= 2) &&
				user.StartsWith("\"") &&
				user.EndsWith("\""))
			{
				return user.Substring(1, (user.Length - 1) - 1);
			}
			else
			{
				return user.ToUpper();
			}
		}

		/// <summary>
		/// Overwrites each field it reads, turning absent string keys into "" (or "thin" and "tcp"
		/// for driver type and protocol), so two calls with different collections do not merge;
		/// update does that. Failover, load balance and retry count are not read here, and a null
		/// props changes nothing.
		/// </summary>
		public virtual void set_Renamed(NameValueCollection props)
		{
			if (props==null)
				return;

			databaseName    = props[DATABASENAME]==null?"":props[DATABASENAME];
			datasourceName  = props[DATASOURCENAME]==null?"":props[DATASOURCENAME];
			description     = props[DESCRIPTION]==null?"":props[DESCRIPTION];
			setUser(props[USER]==null?"":props[USER]);
			password        = props[PASSWORD]==null?"":props[PASSWORD];
			newPassword     = props[NEW_PASSWORD]==null?"":props[NEW_PASSWORD];
			url             = props[URL]==null?"":props[URL];
			driverType      = props[DRIVERTYPE]==null?"thin":props[DRIVERTYPE];
			protocol        = props[NETWORKPROTOCOL]==null?"tcp":props[NETWORKPROTOCOL];

			string serverName = null;
			string port       = null;

			// Host changes only when serverName is given; otherwise an earlier host survives.
			if (props[SERVERNAME]!=null)
			{
				serverName = props[SERVERNAME];
				host = serverName;
			}

			port = props[PORTNUMBER]==null?"":props[PORTNUMBER];
		
			// The port is kept as its original text, and only when it parses as an int; "" or
			// "abc" throw and leave the previous port in place. The parsed number itself is
			// discarded.
			try 
			{
				int devNull = int.Parse(port);
				this.port = port;
			}
			catch (Exception )
			{
			}
		
			// Creates a list wrapped by ArrayList.Synchronized with room for 10 entries; a list
			// that is already present is kept.
			if (this.nodeList == null)
			{
				this.nodeList = ArrayList.Synchronized(new ArrayList(10));
			}

			try
			{
				loginTimeout = int.Parse(props.Get(LOGIN_TIMEOUT) ?? "");
			}
			catch (FormatException) 
			{
				loginTimeout = 0;
			}

			try 
			{
				readTimeout = int.Parse(props.Get(READ_TIMEOUT) ?? "");
			}
			catch (FormatException e) 
			{
				readTimeout = 0;
			}

			try 
			{
				// There is no ?? here: an absent key passes null, int.Parse throws
				// ArgumentNullException, and the broad catch maps that to 4096 as well.
				tdu = int.Parse(props.Get(TDU));
			}
			catch (Exception e) 
			{
				tdu = 4096;
			}

			progname = props.Get(PROGNAME);
			this.charset = props.Get(CHARACTERSET);
			stmtCache = (props[STATEMENT_CACHE]==null?"OFF":props[STATEMENT_CACHE]).ToUpper().Equals("ON".ToUpper());

			try 
			{
				stmtCacheMaxSize = int.Parse(props.Get(STATEMENT_CACHE_MAX_SIZE) ?? "");
			}
			catch (FormatException e) 
			{
				stmtCacheMaxSize = DEFAULT_STMT_CACHE_MAX_SIZE;
			}

			try 
			{
				lobMaxChunkSize = int.Parse(props.Get(LOB_CHUNK_MAX_SIZE) ?? "");
			}
			catch (FormatException e) {}

			this.includeSynonyms = (props[INCLUDE_SYNONYMS]==null?"false":props[INCLUDE_SYNONYMS]).ToUpper().Equals(("true").ToUpper());

			string temp = props[MAP_DATE_TO_TIMESTAMP]==null?"":props[MAP_DATE_TO_TIMESTAMP];
			if(temp.Equals(""))
				this.mapDateToTimestamp = MAP_DATE_TO_TIMESTAMP_OLD;
			else if(temp.ToUpper().Equals(("false").ToUpper()))
				this.mapDateToTimestamp = MAP_DATE_TO_TIMESTAMP_FALSE;
			else
				this.mapDateToTimestamp = MAP_DATE_TO_TIMESTAMP_TRUE;
			
			this.defaultNChar = (props[DEFAULT_NCHAR]==null?"false":props[DEFAULT_NCHAR]).ToUpper().Equals(("true").ToUpper());
			databaseProductName    = props[DATABASE_PRODUCT_NAME]==null?"":props[DATABASE_PRODUCT_NAME];
			databaseProductVersion = props[DATABASE_PRODUCT_VERSION]==null?"":props[DATABASE_PRODUCT_VERSION];
			driverName    = props[DRIVER_NAME]==null?"":props[DRIVER_NAME];
			driverVersion = props[DRIVER_VERSION]==null?"":props[DRIVER_VERSION];
		}

		/// <summary>
		/// Merges props into the current settings: a field changes only when its key is present, so
		/// absent keys keep their earlier values instead of reverting to defaults as in
		/// set_Renamed. Unlike set_Renamed, it also handles failover, load balance and retry count,
		/// and it never touches nodeList.
		/// </summary>
		public virtual void update(NameValueCollection props)
		{
			if (props==null)
				return;

			if (props.Get(DATABASENAME)!=null)
				databaseName  = props.Get(DATABASENAME);

			if (props.Get(DATASOURCENAME)!=null)
				datasourceName    = props.Get(DATASOURCENAME);
			
			if (props.Get(DESCRIPTION)!=null)
				description   = props.Get(DESCRIPTION);
				
			if (props.Get(USER)!=null)
				setUser(props.Get(USER));
			
			if (props.Get(PASSWORD)!=null)
				password      = props.Get(PASSWORD);	

			if (props.Get(NEW_PASSWORD)!=null)
				newPassword   = props.Get(NEW_PASSWORD);				

			if (props.Get(URL)!=null)
				url           = props.Get(URL);
			
			if (props.Get(DRIVERTYPE)!=null)
				driverType = props[DRIVERTYPE]==null?"thin":props[DRIVERTYPE];
			
			if (props.Get(NETWORKPROTOCOL)!=null)
			protocol = props[NETWORKPROTOCOL]==null?"tcp":props[NETWORKPROTOCOL];
			
			string serverName = null;
			string port = null;

			if (props.Get(SERVERNAME)!=null && props[SERVERNAME]!=null)
				host = serverName = props[SERVERNAME];
		
			// A port that is present but not numeric is ignored, keeping the previous one.
			if (props.Get(PORTNUMBER)!=null)
			{ 
				port = props.Get(PORTNUMBER);
				try 
				{
					int devNull = int.Parse(port);
					this.port = port;
				}
				catch (Exception )
				{
				}
			}
			
			if (props.Get(FAILOVER)!=null)
			{
				failover = (props[FAILOVER]==null?"":props[FAILOVER]).ToUpper().Equals("ON".ToUpper());
			}
			
			if (props.Get(LOAD_BALANCE)!=null)
			{
				loadBalance = (props[LOAD_BALANCE]==null?"":props[LOAD_BALANCE]).ToUpper().Equals("ON".ToUpper());
			}
			
			// Same rule as the FailOverRetryCount setter: parsed values below 1 and malformed text
			// both give 3.
			if (props.Get(FAILOVER_RETRY_CNT)!=null)
			{
				try 
				{
					retryCount = int.Parse(props.Get(FAILOVER_RETRY_CNT));
					if (retryCount < 1)
					{
						retryCount = DEFAULT_RETRY_COUNT;
					}
				}
				catch (FormatException e) 
				{
					retryCount = DEFAULT_RETRY_COUNT;
				}
			}
			
			if (props.Get(LOGIN_TIMEOUT)!=null)
			{
				try
				{
					loginTimeout = int.Parse(props.Get(LOGIN_TIMEOUT));
				}
				catch (FormatException) 
				{
					loginTimeout = 0;
				}
			}

			if (props.Get(READ_TIMEOUT)!=null)
			{
				try 
				{
					readTimeout = int.Parse(props.Get(READ_TIMEOUT));
				}
				catch (FormatException e) 
				{
					readTimeout = 0;
				}
			}
			
			if (props.Get(TDU)!=null)
			{
				try 
				{
					tdu = int.Parse(props.Get(TDU));
				}
				catch (Exception e) 
				{
					tdu = 4096;
				}
			}
			
			if (props.Get(PROGNAME)!=null)
			progname    = props.Get(PROGNAME);
			
			if (props.Get(CHARACTERSET)!=null)
			this.charset = props.Get(CHARACTERSET);

			if (props.Get(STATEMENT_CACHE)!=null)
				stmtCache   = (props[STATEMENT_CACHE]==null?"OFF":props[STATEMENT_CACHE]).ToUpper().Equals("ON".ToUpper());
			
			if (props.Get(STATEMENT_CACHE_MAX_SIZE)!=null)
			{
				try 
				{
					stmtCacheMaxSize = int.Parse(props.Get(STATEMENT_CACHE_MAX_SIZE));
				}
				catch (FormatException e) 
				{
					stmtCacheMaxSize = DEFAULT_STMT_CACHE_MAX_SIZE;
				}
			}

			// Unparsable text leaves the previous chunk size rather than resetting it.
			if (props.Get(LOB_CHUNK_MAX_SIZE)!=null)
			{
				try 
				{
					lobMaxChunkSize = int.Parse(props.Get(LOB_CHUNK_MAX_SIZE));
				}
				catch (FormatException e) {}
			}
			
			if (props.Get(INCLUDE_SYNONYMS)!=null)
			this.includeSynonyms = (props[INCLUDE_SYNONYMS]==null?"false":props[INCLUDE_SYNONYMS]).ToUpper().Equals(("true").ToUpper());

			if (props.Get(MAP_DATE_TO_TIMESTAMP)!=null)
			{
				string temp = props[MAP_DATE_TO_TIMESTAMP]==null?"":props[MAP_DATE_TO_TIMESTAMP];
				if(temp.Equals(""))
					this.mapDateToTimestamp = MAP_DATE_TO_TIMESTAMP_OLD;
				else if(temp.ToUpper().Equals(("false").ToUpper()))
					this.mapDateToTimestamp = MAP_DATE_TO_TIMESTAMP_FALSE;
				else
					this.mapDateToTimestamp = MAP_DATE_TO_TIMESTAMP_TRUE;
			}
			
			if (props.Get(DEFAULT_NCHAR)!=null)
			this.defaultNChar = (props[DEFAULT_NCHAR]==null?"false":props[DEFAULT_NCHAR]).ToUpper().Equals(("true").ToUpper());
			
			if (props.Get(DATABASE_PRODUCT_NAME)!=null)
			databaseProductName    = props[DATABASE_PRODUCT_NAME]==null?"":props[DATABASE_PRODUCT_NAME];
			if (props.Get(DATABASE_PRODUCT_VERSION)!=null)
			databaseProductVersion = props[DATABASE_PRODUCT_VERSION]==null?"":props[DATABASE_PRODUCT_VERSION];
			if (props.Get(DRIVER_NAME)!=null)
			driverName    = props[DRIVER_NAME]==null?"":props[DRIVER_NAME];
			if (props.Get(DRIVER_VERSION)!=null)
			driverVersion = props[DRIVER_VERSION]==null?"":props[DRIVER_VERSION];
		}
    
		/// <summary>
		/// Zero or negative sizes become 4096, so setTDU(0) stores 4096 and setTDU(8192) stores
		/// 8192.
		/// </summary>
		public virtual void setTDU(int i)
		{
			tdu = (i <= 0)?4096:i;
		}

		public virtual void setURL(string address)
		{
			url = address;
		}

		/// <summary>
		/// Passes the name through TbCommon.getEmptyString with "" and then through getUserName, so
		/// quote handling and upper-casing apply to every name set this way, including those read
		/// from the collections.
		/// </summary>
		public virtual void setUser(string username)
		{
			user = getUserName(TbCommon.getEmptyString(username, ""));
		}

		/// <summary>
		/// With removeQuote false the name is stored as given, quotes and case intact; with true it
		/// takes the getUserName path.
		/// </summary>
		public virtual void setUser(string username, bool removeQuote)
		{
			if (removeQuote)
			{
				setUser(username);
			}
			else
			{
				user = TbCommon.getEmptyString(username,"");
			}
		}

		/// <summary>
		/// Masks the password with one asterisk per character, so only its length shows, and a null
		/// password prints nothing after Password=. Host, port and the pool settings are not
		/// included.
		/// </summary>
		public override string ToString() 
		{
			System.Text.StringBuilder buffer = new System.Text.StringBuilder(64);
			buffer.Append("ConnInfo[");
			buffer.Append("User=").Append(user);
		
			System.Text.StringBuilder hidden = new System.Text.StringBuilder();
			if (password != null)
			{
				for (int i=0; i < password.Length; i++) {
					hidden.Append("*");
				}
			}
			buffer.Append("/Password=").Append(hidden.ToString());
			buffer.Append("/URL=").Append(url);
			buffer.Append("/DriverType=").Append(driverType);
			buffer.Append("/NetworkProtocol=").Append(protocol);
			buffer.Append("/TDU=").Append(tdu);
			buffer.Append("/DatabaseName=").Append(databaseName);
			buffer.Append("/DataSourceName=").Append(datasourceName);
			buffer.Append("/Description=").Append(description);
			buffer.Append("]");

			return buffer.ToString();
		}

	}
}
