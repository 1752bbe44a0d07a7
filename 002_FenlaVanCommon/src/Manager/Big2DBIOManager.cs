/*
 * Static gateway to the system repository database: on first use it reads an encrypted connection
 * config, opens one connection, and loads license fields, job option defaults, saved option values
 * and the cacheable table definitions into static dictionaries. Later reads go through properties
 * that call CheckInitilize, so loading happens once, under a lock, on whichever call comes first.
 * Callers can get copies of cached tables or SQL commands, or the shared cached command objects.
 * Reset forces a reload on the next access. The per-job column info cache is kept apart from this
 * and is cleared only by its own reset methods.
 */
using System;
using System.Collections.Generic;
using FenlaVan.Core;
using FenlaVan.Data;
using System.Data;
using FenlaVan.Common.Cache;
using FenlaVan.Common.Conf;
using System.IO;
using Exception = System.Exception;

namespace FenlaVan.Common.Manager
{
    public static class Big2DBIOManager
    {
        private static object _Sync = new object();
        /// <summary>
        /// Set only after Initialize returns normally; if Initialize throws, this stays false and
        /// the next access retries the whole load.
        /// </summary>
        private static bool _IsjInitilized = false;
        /// <summary>
        /// True only while Initialize runs, so GetDBDataProvider can tell it is being called during
        /// the load and skip option lookups that are not yet loaded.
        /// </summary>
        private static bool _IsInitializing = false;
        private static Big2DBConnConfig _DBConnConfig = null;
        private static Big2DBConnInfo DefDBConnInfo = null;

        private static string _DBConnInfoExtName = "";
        public static string DBConnInfoExtName 
        { 
            get 
            { 
                return _DBConnInfoExtName; 
            } 
        }
        /// <summary>
        /// Must run before the first initialization, because Initialize appends this value to the
        /// config file name. The match ignores case and the first match wins. For args
        /// {"-ConfigExtName", ".dev"} the extension becomes ".dev". The loop stops one short of the
        /// end so args[i + 1] always exists; a flag given as the last argument is ignored.
        /// </summary>
        public static void SetDBConnInfoExtName(string[] args)
        {
            for (int i = 0; i < args.Length - 1; i++)
            {
                if (args[i].ToLower() == "-configextname")
                {
                    _DBConnInfoExtName = args[i + 1];
                    break;
                }
            }
        }

        private static string _SystemDataProvider = null;
        public static string SystemDataProvider
        {
            get { return _SystemDataProvider; }
        }

        private static Dictionary<string, Big2CacheJob> _CacheJobs = null;
        private static Dictionary<string, Big2CacheJob> CacheJobs
        {
            get
            {
                CheckInitilize();
                return _CacheJobs;
            }
        }

        private static Dictionary<string, string> _LicenseItems = null;
        /// <summary>
        /// Keys are the column names of the license row read during Initialize. An unknown item, or
        /// no license row at all, gives an empty string.
        /// </summary>
        public static string GetLicenseItem(string itemId)
        {
            CheckInitilize();
            if (_LicenseItems.ContainsKey(itemId))
            {
                return _LicenseItems[itemId];
            }
            return "";
        }
        
        private static Dictionary<string, string> _OptionBasicValues = null;
        private static Dictionary<string, string> _SetupOptions = null;

        private static Dictionary<string, string> SetupOptions
        {
            get
            {
                CheckInitilize();
                return _SetupOptions;
            }
        }

        private static Dictionary<string, string> OptionBasicValues
        {
            get
            {
                CheckInitilize();
                return _OptionBasicValues;
            }
        }

        /// <summary>
        /// Looks up the option under the "Sys" job, so GetSetupOption("X") reads the key "Sys:X".
        /// </summary>
        public static string GetSetupOption(string jobOptionId)
        {
            return GetSetupOption("Sys", jobOptionId);
        }

        /// <summary>
        /// A saved value from the option value table takes precedence. Without one, the result
        /// falls back to the job option's basic value, and then to an empty string. So an empty
        /// saved value still wins over a non-empty basic value.
        /// </summary>
        public static string GetSetupOption(string jobId, string jobOptionId)
        {
            string OptionKeyWithAllId = jobId + ":" + jobOptionId;

            string ret = "";
            
            if (SetupOptions.ContainsKey(OptionKeyWithAllId))
            {
                ret = SetupOptions[OptionKeyWithAllId];
            }
            else
            {
                return GetOptionBasicValue(jobId, jobOptionId);
            }
            return ret;
        }

        public static string GetOptionBasicValue(string jobId, string jobOptionId)
        {
            string OptionKeyWithAllId = jobId + ":" + jobOptionId;

            string ret = "";
            //JobOption 테이블 기본값
            if (OptionBasicValues.ContainsKey(OptionKeyWithAllId))
            {
                ret = OptionBasicValues[OptionKeyWithAllId];
            }
            return ret;
        }

        /// <summary>
        /// Filled on demand by GetDBColInfoJob. It is not rebuilt by Initialize or Reset, and every
        /// access locks on the dictionary itself.
        /// </summary>
        private static Dictionary<string, Big2DBColInfoJob> DBJobColInfos = new Dictionary<string, Big2DBColInfoJob>();

        internal static bool isCheckInitilized
        {
            get { return _IsjInitilized; }
        }

        /// <summary>
        /// Double-checked locking: the outer test avoids the lock once loading is done, and the
        /// inner test stops a second thread from loading again after it waits. The flag is set only
        /// after Initialize returns, so no other thread sees it as true while the dictionaries are
        /// half filled.
        /// </summary>
        internal static void CheckInitilize()
        {
            if (_IsjInitilized == false)
            {
                lock (_Sync)
                {
                    if (_IsjInitilized == false)
                    {
                        _IsInitializing = true;
                        try
                        {
                            Initialize();
                        }
                        finally
                        {
                            _IsInitializing = false;
                        }
                        _IsjInitilized = true;
                    }
                }
            }
        }

        /// <summary>
        /// Clears only the flag. The next guarded access runs Initialize again, which replaces all
        /// four dictionaries and rereads the database.
        /// </summary>
        public static void Reset()
        {
            _IsjInitilized = false;
        }

        public static void ResetDBJobColInfo()
        {
            lock (DBJobColInfos)
            {
                DBJobColInfos.Clear();
            }
        }

        public static void RemoveDBJobColInfo(string jobId)
        {
            lock (DBJobColInfos)
            {
                if (DBJobColInfos.ContainsKey(jobId))
                {
                    DBJobColInfos.Remove(jobId);
                }
            }
        }

        /// <summary>
        /// Skips a job whose id is already present rather than throwing. It reads the backing field
        /// directly, so it does not trigger initialization.
        /// </summary>
        private static void AddCacheJob(Big2CacheJob cacheJob)
        {
            if (!_CacheJobs.ContainsKey(cacheJob.JobId))
            {
                _CacheJobs.Add(cacheJob.JobId, cacheJob);
            }
        }

        internal static Big2CacheJob GetCacheJob(string jobId)
        {
            Big2CacheJob ret = null;

            if (CacheJobs.ContainsKey(jobId))
            {
                ret = CacheJobs[jobId];
            }

            return ret;
        }

        /// <summary>
        /// Returns null when either the job or the table is not cached. The returned table is
        /// attached to a cloned job, not to the cached one, and is cloned with the recursive flag
        /// set.
        /// </summary>
        public static Big2CacheTable GetCacheTableClone(string jobId, string tableId)
        {
            if (CacheJobs.ContainsKey(jobId))
            {
                Big2CacheJob origCacheJob = CacheJobs[jobId];

                if (origCacheJob.CacheTables.ContainsKey(tableId))
                {
                    Big2CacheTable origCacheTable = origCacheJob.CacheTables[tableId];

                    //Clone 테이블이 Clone을 사용하지 않도록 한다.
                    Big2CacheJob cacheJob = origCacheJob.Clone();
                    Big2CacheTable cacheTable = origCacheTable.Clone(cacheJob, true); //재귀적으로 Clone
                    return cacheTable;
                }
            }
            return null;
        }

        /// <summary>
        /// Only the SQL command is cloned with the recursive flag. The table is cloned without it,
        /// as a parent for the copied command. Returns null if the job, table or command id is not
        /// present.
        /// </summary>
        public static Big2CacheSqlCommand GetCacheSqlCommandClone(string jobId, string tableId, string sqlId)
        {
            if (CacheJobs.ContainsKey(jobId))
            {
                Big2CacheJob origCacheJob = CacheJobs[jobId];

                if (origCacheJob.CacheTables.ContainsKey(tableId))
                {
                    Big2CacheTable origCacheTable = origCacheJob.CacheTables[tableId];

                    if (origCacheTable.CacheSqlCommands.ContainsKey(sqlId))
                    {
                        Big2CacheSqlCommand origCacheSqlCommand = origCacheTable.CacheSqlCommands[sqlId];

                        //Clone 테이블이 Clone을 사용하지 않도록 한다.
                        Big2CacheJob cacheJob = origCacheJob.Clone();
                        Big2CacheTable cacheTable = origCacheTable.Clone(cacheJob); 
                        Big2CacheSqlCommand cacheSqlCommand = origCacheSqlCommand.Clone(cacheTable, true); //재귀적으로 Clone
                        return cacheSqlCommand;
                    }
                }
            }
            return null;
        }

        internal static Big2CacheTable GetCacheTableForUpdateCache(string jobId, string tableId)
        {
            // Every job id with the "Sys" prefix maps to the single "Sys" cache job, so "SysUser"
            // is looked up as "Sys". This is the only lookup here that folds ids this way.
            if (jobId.StartsWith("Sys")) jobId = "Sys";
            if (CacheJobs.ContainsKey(jobId))
            {
                return CacheJobs[jobId].GetCacheTable(tableId);
            }
            return null;
        }

        /// <summary>
        /// Unlike GetCacheTableForUpdateCache, the job id is used as given, with no "Sys" prefix
        /// folding.
        /// </summary>
        internal static bool IsCacheJobTable(string jobId, string tableId)
        {
            if (CacheJobs.ContainsKey(jobId))
            {
                return (CacheJobs[jobId].GetCacheTable(tableId) != null);
            }
            return false;
        }

        /// <summary>
        /// Get-or-create: a command id not yet present is created and stored in the cached table,
        /// so later callers receive the same shared instance. The lock on the table's command
        /// dictionary keeps two threads from adding the same id. Returns null when the job or table
        /// is not cached, without creating anything.
        /// </summary>
        internal static Big2CacheSqlCommand GetCacheSqlCommand(string jobId, string tableId, string sqlId)
        {
            Big2CacheSqlCommand ret = null;
            if (CacheJobs.ContainsKey(jobId))
            {
                Big2CacheJob cacheJob = CacheJobs[jobId];
                if (cacheJob.CacheTables.ContainsKey(tableId))
                {
                    Big2CacheTable cacheTable = cacheJob.CacheTables[tableId];
                    {
                        lock (cacheTable.CacheSqlCommands)
                        {
                            if (cacheTable.CacheSqlCommands.ContainsKey(sqlId))
                            {
                                ret = cacheTable.CacheSqlCommands[sqlId];
                            }
                            else
                            {
                                Big2CacheSqlCommand cacheSqlCommand = new Big2CacheSqlCommand(cacheTable, sqlId);
                                cacheTable.CacheSqlCommands.Add(sqlId, cacheSqlCommand);
                                ret = cacheSqlCommand;
                            }
                        }
                    }
                }
            }
            return ret;
        }
        
        /// <summary>
        /// Get-or-create under the dictionary lock, so each job id maps to one instance until
        /// ResetDBJobColInfo or RemoveDBJobColInfo drops it. It does not require initialization.
        /// </summary>
        public static Big2DBColInfoJob GetDBColInfoJob(string jobId)
        {
            Big2DBColInfoJob jobColInfo = null;

            {
                lock (DBJobColInfos)
                {
                    if (DBJobColInfos.ContainsKey(jobId))
                    {
                        jobColInfo = DBJobColInfos[jobId];
                    }
                    else
                    {
                        jobColInfo = new Big2DBColInfoJob(jobId);
                        DBJobColInfos.Add(jobId, jobColInfo);
                    }
                }
            }
            return jobColInfo;
        }

        /// <summary>
        /// Does not trigger initialization. Before the first successful load, the config is null
        /// and this throws; a name missing from the config also throws, with the name attached.
        /// </summary>
        internal static Big2DBConnConfigItem GetDBConnConfigItem(string dbName)
        {
            if(_DBConnConfig == null) throw new Big2Exception("Sys-NoExistDBConnConfig");
            Big2DBConnConfigItem item = _DBConnConfig.GetItem(dbName);
            if (item == null) throw new Big2Exception("Sys-NoExistDBConnConfigItem", dbName);
            return item;
        }

        /// <summary>
        /// The id is not used; every caller receives the single default connection info built
        /// during Initialize.
        /// </summary>
        internal static Big2DBConnInfo GetDBConnInfo(string dbid)
        {
            CheckInitilize();
            return DefDBConnInfo;
        }
        
        /// <summary>
        /// All three arguments are ignored; the result is the same default connection info as the
        /// other overload.
        /// </summary>
        internal static Big2DBConnInfo GetDBConnInfo(string jobId, string tableId, Big2DBObject obj)
        {
            CheckInitilize();
            return DefDBConnInfo;
        }

        public static string CoreDataSource = "";

        /// <summary>
        /// Order matters. The dictionaries are recreated first, so a retry after a failure starts
        /// empty. The config must load before the connection can be built. Primary key columns are
        /// read before the table rows, so each cache table is created with its key list ready.
        /// </summary>
        internal static void Initialize()
        {
            _CacheJobs = new Dictionary<string, Big2CacheJob>();
            _LicenseItems = new Dictionary<string, string>();
            _OptionBasicValues = new Dictionary<string, string>();
            _SetupOptions = new Dictionary<string, string>();
            IDbConnection connection = null;
            try
            {
                _DBConnConfig = new Big2DBConnConfig("YOUR_DBCONNCONFIG_ENCRYPTION_KEY");
                // The config file sits in the executing assembly's directory, and
                // DBConnInfoExtName is appended to its name. With an extension of ".dev" the name
                // ends in ".Info.dev".
                string dbConnConfigFile = Path.GetDirectoryName(new Uri(System.Reflection.Assembly.GetExecutingAssembly().CodeBase).LocalPath) + "/FenlaVan.DBConnConfig.Info" + DBConnInfoExtName;
                if (File.Exists(dbConnConfigFile))
                {
                    // Any load or decrypt failure is replaced by a config error that carries the
                    // file path, so the original exception is not passed on.
                    try
                    {
                        _DBConnConfig.LoadFromJsonFileWithEncrypt(dbConnConfigFile);
                    }
                    catch
                    {
                        throw new Big2Exception("Sys-InvalidDBConnConfigFile", dbConnConfigFile);
                    }
                }
                else throw new Big2Exception("Sys-NoExistDBConnConfigFile", dbConnConfigFile);

                Big2DBConnConfigItem configItem = _DBConnConfig.GetItem("FENLAVAN_2ND");

                // This runs while _IsInitializing is true, so an ODBC provider is resolved without
                // reading the driver setup option.
                Big2DBDataProvider dataProvider = GetDBDataProvider(configItem.DataProvider);
                CoreDataSource = configItem.DataSource;

                string coDBConnInfo = dataProvider.MakeConnectionString(configItem.UserID, configItem.Password, configItem.DataSource, null, configItem.ConnectionString);

                _SystemDataProvider = configItem.DataProvider;
                // Every later GetDBConnInfo call returns this instance.
                DefDBConnInfo = new Big2DBConnInfo("-1", configItem.DataProvider, coDBConnInfo);

                connection = dataProvider.DbioConnection(coDBConnInfo);
                connection.Open();
                
                // One opened connection is shared by all the queries below through this command
                // object. The finally block closes it even when a query or a license check throws.
                Big2DBCommandObject cmdObject = new Big2DBCommandObject(dataProvider, connection, null, null, false, null);

                string checkLicenseSql = "\r\nSELECT \r\n\tCOID\r\n\t,LICENSESITENAME\r\n\t,LICENSESYSNAME\r\n\t,LICENSETYPECD\r\n\t,LICENSEEXPIRDATE\r\n\t,LICENSEUSERCNT\r\n\t,LICENSEKEY\r\n\t,REGISTDATETIME\r\n\t,LASTUPDATEDATETIME\r\n\t,MODIFYPROTECTHASH\r\n FROM SYSCFGLICENSE\r\nWHERE \r\n\tCOID\t = 'CO'\r\n";

                DataTable checkLicenseInfo = dataProvider.DbioExecuteQuery(checkLicenseSql, null, cmdObject);
                // Only the first returned row is used. With no row, the license items stay empty
                // and the license type check is skipped.
                if (checkLicenseInfo.Rows.Count > 0)
                {
                    DataRow checkLicenseInfoRow = checkLicenseInfo.Rows[0];

                    foreach (DataColumn column in checkLicenseInfo.Columns)
                    {
                        if (!_LicenseItems.ContainsKey(column.ColumnName))
                            _LicenseItems.Add(column.ColumnName, checkLicenseInfoRow[column.ColumnName].ToString());
                    }

                    // A Community license is accepted only when the configured data source
                    // contains the literal checked here; otherwise initialization fails and the
                    // flag stays false.
                    if (checkLicenseInfoRow["LICENSETYPECD"].ToString() == "Community")
                    {
                        if (configItem.DataSource.IndexOf("127.0.0.1") < 0) throw new Big2Exception("Sys-DbInfoCommunityLicense");
                    }
                }

                string sysJobServiceTableInfoSql = "\r\nSELECT\r\n\tJOBID\r\n\t,JOBOPTIONID\r\n\t,ID\r\n\t,STATUSCD\r\n\t,SORTINDEX\r\n\t,JOBOPTIONLEVELCD\r\n\t,JOBOPTIONGROUPID\r\n\t,JOBOBJKINDID\r\n\t,OPTIONVALUETYPEKINDCD\r\n\t,OPTIONVALUETYPEJOBID\r\n\t,OPTIONVALUETYPECD\r\n\t,JOBOPTIONBASICVALUE\r\n\t,REGISTDATETIME\r\n\t,LASTUPDATEDATETIME\r\n\t,MODIFYPROTECTHASH\r\n  FROM SYSJOBOPTION\r\nWHERE STATUSCD = 'RDY'\r\n";

                DataTable sysJobServiceTableInfoDataTable = dataProvider.DbioExecuteQuery(sysJobServiceTableInfoSql, null, cmdObject);
                // Only rows with the ready status are read. If a job and option pair repeats, the
                // first row read keeps its value.
                foreach (DataRow dr in sysJobServiceTableInfoDataTable.Rows)
                {
                    string jobId = dr["JOBID"].ToString();
                    string jobOptionId = dr["JOBOPTIONID"].ToString();
                    string jobOptionBasicValue = dr["JOBOPTIONBASICVALUE"].ToString();
                    string key = jobId + ":" + jobOptionId;

                    if (!_OptionBasicValues.ContainsKey(key))
                    {
                        _OptionBasicValues.Add(key, jobOptionBasicValue);
                    }
                }

                string sysCfgOptionValueInfo = "\r\nSELECT\r\n    JOBID\r\n    ,JOBOPTIONID\r\n    ,ID\r\n    ,OPTIONVALUE      \r\n    ,REGISTDATETIME\r\n    ,LASTUPDATEDATETIME\r\n    ,MODIFYPROTECTHASH\r\n  FROM SYSCFGOPTIONVALUE\r\n";

                DataTable sysCfgOptionValueInfoDataTable = dataProvider.DbioExecuteQuery(sysCfgOptionValueInfo, null, cmdObject);
                // Rows are read regardless of status, and the first value seen for each
                // "job:option" key is kept. These values take precedence over the basic values in
                // GetSetupOption.
                foreach (DataRow dr in sysCfgOptionValueInfoDataTable.Rows)
                {
                    string jobId = dr["JOBID"].ToString();
                    string jobOptionId = dr["JOBOPTIONID"].ToString();
                    string optionValue = dr["OPTIONVALUE"].ToString();

                    string key = jobId + ":" + jobOptionId;

                    if (!_SetupOptions.ContainsKey(key))
                    {
                        _SetupOptions.Add(key, optionValue);
                    }
                }

                string sqlSysEnvPhysicalType = "\r\nSELECT\r\n\t A.JOBID\r\n\t,A.TABLEID\r\n\t,A.ID\r\n\t,A.STATUSCD\r\n\t,A.CACHEUSEYN\r\n\t,A.MODIFYPROTECTHASHCHKYN\r\n\t,A.KEYCOLCNT\r\n\t,A.REGISTDATETIME\r\n\t,A.LASTUPDATEDATETIME\r\n\t,A.MODIFYPROTECTHASH\r\nFROM  SYSJOBTABLE  A\r\nWHERE  A.JOBID = 'Sys' AND A.CACHEUSEYN = 'Y' AND  A.STATUSCD = 'RDY'\r\n";
                string sqlSysEnvPhysicalTypeCol = "\r\nSELECT\r\n\t A.JOBID\r\n\t,A.TABLEID\r\n\t,A.SORTINDEX\r\n\t,A.ID\r\n\t,A.COLID\r\n\t,A.STATUSCD\r\n\t,A.REGISTDATETIME\r\n\t,A.LASTUPDATEDATETIME\r\n\t,A.MODIFYPROTECTHASH\r\nFROM  SYSJOBTABLEPKCOL  A\r\n\r\nINNER JOIN  SYSJOBTABLE B\r\n  ON B.JOBID = A.JOBID AND B.TABLEID = A.TABLEID AND B.CACHEUSEYN = 'Y'  AND  B.STATUSCD = 'RDY'\r\n\r\nWHERE A.JOBID = 'Sys'  AND  A.STATUSCD = 'RDY'\r\nORDER BY A.JOBID, A.TABLEID, A.SORTINDEX\r\n";
                // The query orders rows by job, table and sort index, so each list holds key
                // columns in sort order. For example, rows (Sys, T1, COLA) and (Sys, T1, COLB)
                // give "Sys^T1" → [COLA, COLB].
                DataTable infoTable = dataProvider.DbioExecuteQuery(sqlSysEnvPhysicalTypeCol, null, cmdObject);

                Dictionary<string, List<string>> tableColInfo = new Dictionary<string, List<string>>();
                foreach (DataRow dr in infoTable.Rows)
                {
                    string jobId = dr["JOBID"].ToString();
                    string tableId = dr["TABLEID"].ToString();
                    string colId = dr["COLID"].ToString();

                    string key = jobId + "^" + tableId;
                    
                    if (tableColInfo.ContainsKey(key))
                    {
                        List<string> colList = tableColInfo[key];
                        colList.Add(colId);
                    }
                    else
                    {
                        List<string> colList = new List<string>();
                        colList.Add(colId);
                        tableColInfo.Add(key, colList);
                    }
                }

                // Only tables of the "Sys" job with caching on and ready status become cache
                // tables, grouped under one cache job per job id.
                DataTable sysEnvPhysicalTypeTable = dataProvider.DbioExecuteQuery(sqlSysEnvPhysicalType, null, cmdObject);
                foreach (DataRow dr in sysEnvPhysicalTypeTable.Rows)
                {
                    string jobId = dr["JOBID"].ToString();
                    string tableId = dr["TABLEID"].ToString();
                    
                    Big2CacheJob cacheJob = null;
                    if (_CacheJobs.ContainsKey(jobId))
                    {
                        cacheJob = _CacheJobs[jobId];
                    }
                    else
                    {
                        cacheJob = new Big2CacheJob(jobId);
                        _CacheJobs.Add(jobId, cacheJob);
                    }

                    // A table with no ready primary key rows gets an empty column list instead of
                    // null.
                    List<string> pkColIdList = null;
                    string csv = jobId + "^" + tableId;
                    if (tableColInfo.ContainsKey(csv))
                        pkColIdList = tableColInfo[csv];
                    else
                        pkColIdList = new List<string>();

                    Big2CacheTable cacheTable = new Big2CacheTable(cacheJob, tableId, pkColIdList);
                    // Dictionary.Add throws if the same table id comes back twice for one job.
                    cacheJob.CacheTables.Add(tableId, cacheTable);
                }
            }
            finally
            {
                if (connection != null) connection.Close();            
            }
        }

        /// <summary>
        /// A name with the "Odbc.For" prefix names the target database after the prefix:
        /// "Odbc.ForOracle" gives "Oracle". The parameter prefix comes from the native provider
        /// when one is known. Otherwise it is ":" for the two names listed and "@" for all others.
        /// </summary>
        public static Big2DBDataProvider GetDBDataProvider(string dataProviderName)
        {
            Big2DBDataProvider ret;
            if (dataProviderName.StartsWith("Odbc.For"))
            {
                string odbcDataProvider = dataProviderName.Substring("Odbc.For".Length);
                string parameterPrefix = "@";
                Big2DBDataProvider dataProvider = Big2DBDataProvider.GetDBDataProvider(odbcDataProvider);
                if (dataProvider != null)
                {
                    parameterPrefix = dataProvider.ParameterPrefix;
                }
                else
                {
                    switch(odbcDataProvider)
                    {
                        case "Oracle":
                        case "Brisania":
                            parameterPrefix = ":";
                            break;
                    }
                }
                // Initialize 중(시스템 Repository 를 여는 중)에는 Option 을 아직 읽지 않았다 : Driver 는 연결 문자열의 Driver= 로
                string dbDriver = _IsInitializing ? "" : Big2DBIOManager.GetSetupOption("OdbcDriverFor" + odbcDataProvider);
                ret = Big2DBDataProvider.GetDBDataProviderForOdbc(odbcDataProvider, parameterPrefix, dbDriver);
            }
            else
            {
                // Names without the ODBC prefix are passed straight to the provider lookup.
                ret = Big2DBDataProvider.GetDBDataProvider(dataProviderName);
            }
            return ret;
        }
    }
}
