/*
 * Runs the database reads and writes for job tables and sits in front of the in-memory query cache
 * over them. Each operation builds a command object from the job, table and connection state held
 * by the Big2DBObject. It gets its SQL either by id through GetSQLCommand or as direct text
 * converted to the provider's dialect, runs it through the data provider and then calls EndProc.
 * Cached reads first call CheckCacheEdit, which in cluster mode reads the shared edit-history
 * table that UpdateTable writes, and then refreshes the cache entries it names. Static timestamps
 * and one lock, shared by all callers, pace that check, and SetHash stamps row hashes that
 * CheckHash verifies.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Text;
using System.Security.Cryptography;
using System.IO;

using FenlaVan.Core;
using FenlaVan.Core.Counter;
using FenlaVan.Data;

using FenlaVan.Common.Conf;
using FenlaVan.Common.Manager;

namespace FenlaVan.Common.Cache
{
    /// <summary>
    /// Static only. Its own mutable state is the CheckCacheEdit timing group further down, which
    /// every thread and every Big2DBObject share.
    /// </summary>
    internal static class Big2CacheDBIO
    {
        #region - 内部機能 -
        #region * GetDBCommandObject *
        /// <summary>
        /// Builds the per-call command object. The connection info for the job and table decides
        /// the data provider, the table's column metadata comes from the job, and a counter node is
        /// looked up by job, table, sql id, method name and provider name. These are bundled with
        /// the object's connection, current transaction and batch flag. Callers pass null or empty
        /// sql ids in several places.
        /// </summary>
        internal static Big2DBCommandObject GetDBCommandObject(
            string jobId, string tableId, string sqlId, string methodName, Big2DBObject obj)
        {

            // Connection info is resolved first because both the provider and the connection are
            // derived from it.
            Big2DBConnInfo connInfo = Big2DBIOManager.GetDBConnInfo(jobId, tableId, obj);
            Big2DBDataProvider dataProvider = obj.GetDataProvider(connInfo);

            Big2DBColInfoTable colInfoTable =
                Big2DBIOManager.GetDBColInfoJob(jobId).GetColInfoTable(tableId);

            // The method name is part of the counter key, so each entry point here is counted
            // separately even for the same table and sql id.
            Big2CounterNode counterNode = Big2CounterManager.GetCounterNode(
                jobId, tableId, sqlId, methodName, dataProvider.DataProviderName);

            Big2DBCommandObject cmdObj = new Big2DBCommandObject(
                dataProvider, obj.GetConnection(connInfo), colInfoTable, obj.DBTransaction, obj.IsBatch, counterNode);

            return cmdObj;
        }
        #endregion

        #region * GetSchemaTable *
        /// <summary>
        /// Returns an empty table that has the columns of tableId, by running select * with a
        /// condition that is never true. tableId is appended to the text unquoted, so it must be a
        /// table name the database accepts as written.
        /// </summary>
        internal static DataTable GetSchemaTable(string jobId, string tableId, Big2DBObject obj)
        {
            //----------------------------------------
            // GetSchemaTable
            //----------------------------------------
            Big2DBCommandObject cmdObj = GetDBCommandObject(jobId, tableId, null, "GetSchemaTable", obj);

            string sqlCmd = "select * from ";

            // テーブル名
            sqlCmd += tableId;

            // スキーマ取得のために、無意味な条件を追加
            sqlCmd += " where 1 = 2";

            // Null parameters suffice because the text has no placeholders.
            DataTable retTable = cmdObj.DataProvider.DbioExecuteQuery(sqlCmd, null, cmdObj);
            cmdObj.EndProc();

            return retTable;
        }
        #endregion

        #region * GetEmptyTable *
        /// <summary>
        /// Like GetSchemaTable, but the columns come from the job's registered SelectKey0
        /// statement, so the result matches that query's column list rather than the whole table.
        /// </summary>
        internal static DataTable GetEmptyTable(string jobId, string tableId, Big2DBObject obj)
        {
            //----------------------------------------
            // GetEmptyTable
            //----------------------------------------
            Big2DBCommandObject cmdObj = GetDBCommandObject(jobId, tableId, null, "GetEmptyTable", obj);

            // Select句を取得
            string sqlCmd = GetSQLCommand(jobId, tableId, "SelectKey0", cmdObj.DataProvider.DataProviderName, null, null, obj);

            // The search ignores case and finds WHERE anywhere in the text, including inside a
            // subquery. For example, 'SELECT A FROM T' becomes 'SELECT A FROM T WHERE 1 = 2'; when
            // WHERE is present, the false condition is joined with AND to the end of the existing
            // text.
            int idxWhere = sqlCmd.ToUpper().IndexOf("WHERE");
            if (idxWhere < 0)
                sqlCmd += " WHERE 1 = 2";
            else
                sqlCmd += " AND 1 = 2";

            DataTable retTable = cmdObj.DataProvider.DbioExecuteQuery(sqlCmd, null, cmdObj);
            cmdObj.EndProc();

            return retTable;
        }
        #endregion

        #region * UpdateTable *
        /// <summary>
        /// Default overload that uses the job's AdapterInsert, AdapterUpdate and AdapterDelete
        /// statements for the table.
        /// </summary>
        internal static void UpdateTable(string jobId, string tableId, DataTable tableOrg, Big2DBObject obj)
        {
            UpdateTable(jobId, tableId, tableOrg, "AdapterInsert", "AdapterUpdate", "AdapterDelete", obj);
        }

        /// <summary>
        /// Saves the changed rows of tableOrg with the given insert, update and delete statement
        /// ids. A null or empty id leaves that statement as an empty string for the provider.
        /// Before the save it stamps row hashes and, when the table is cached, records which cached
        /// keys the changes touch.
        /// </summary>
        internal static void UpdateTable(string jobId, string tableId, DataTable tableOrg,
            string insertSqlId, string updateSqlId, string deleteSqlId,
            Big2DBObject obj)
        {
            //----------------------------------------
            // UpdateTable
            //----------------------------------------
            Big2DBCommandObject cmdObj = GetDBCommandObject(jobId, tableId, null, "UpdateTable", obj);

            // Insert文
            string commInsert = "";
            // Statements are resolved for the provider of this table's connection, so
            // GetSQLCommand may fall back to Common text converted to that dialect.
            if (insertSqlId != null && insertSqlId.Length > 0)
                commInsert = GetSQLCommand(jobId, tableId, insertSqlId, cmdObj.DataProvider.DataProviderName, null, null, obj);
            // Update文
            string commUpdate = "";
            if (updateSqlId != null && updateSqlId.Length > 0)
                commUpdate = GetSQLCommand(jobId, tableId, updateSqlId, cmdObj.DataProvider.DataProviderName, null, null, obj);
            // Delete文
            string commDelete = "";
            if (deleteSqlId != null && deleteSqlId.Length > 0)
                commDelete = GetSQLCommand(jobId, tableId, deleteSqlId, cmdObj.DataProvider.DataProviderName, null, null, obj);

            // ハッシュ値を計算してセットする
            SetHash(tableOrg);

            // Only tables registered for cache updates return a cache table here. For other tables
            // the cache and history steps are skipped and only the final save runs.
            Big2CacheTable cacheTable = Big2DBIOManager.GetCacheTableForUpdateCache(jobId, tableId);
            if (cacheTable != null)
            {
                // The option must be exactly the string True. Any other value, including a missing
                // one, means single-server mode with no edit history.
                bool isClusterMode = Big2DBIOManager.GetSetupOption("IsServerCluster") == "True";
                DataTable editHisTbl = null;
                // The history table is created only in cluster mode, so editHisTbl is non-null
                // exactly when isClusterMode is true.
                if (isClusterMode)
                    editHisTbl = obj.SysDBIO.GetEmptyTable("SYSOPERCACHETABLEEDITHIS");

                // One timestamp serves the whole batch, so every history row of this save carries
                // the same date and time.
                DateTime dtSysDateTime = Big2CommonUtility.GetSystemDateTime();

                // Unchanged and Detached rows match no case below. They leave editKindCd empty and
                // produce neither a candidate nor a history row.
                foreach (DataRow row in tableOrg.Rows)
                {
                    // Key string of the form name=value; for each primary key, in PrimaryKeys
                    // order, for example 'CODE=A1;SEQ=3;'. CheckCacheEdit later splits it on ';'
                    // and then on the first '='.
                    StringBuilder sbKeyStr = new StringBuilder();

                    Dictionary<string, object> columnValuesForCacheCandidate = null;
                    string editKindCd = "";

                    switch (row.RowState)
                    {
                        // New rows are keyed by their current values because they have no original
                        // version.
                        case DataRowState.Added:
                            columnValuesForCacheCandidate = new Dictionary<string, object>();
                            foreach (string key in cacheTable.PrimaryKeys)
                            {
                                // Key values are stored as strings, the same form CheckCacheEdit
                                // rebuilds from KEYSTR.
                                columnValuesForCacheCandidate.Add(key, row[key].ToString());
                                sbKeyStr.Append(key + "=" + row[key].ToString() + ";");
                            }
                            editKindCd = "ADD";
                            obj.AddCacheCandidateRow(cacheTable, columnValuesForCacheCandidate);
                            break;
                        // Deleted and Modified rows share the original-version lookup. ADO.NET
                        // does not allow reading the current version of a deleted row, and for a
                        // modified row the original key is the one the cache already holds.
                        case DataRowState.Deleted:
                        case DataRowState.Modified:
                            columnValuesForCacheCandidate = new Dictionary<string, object>();
                            foreach (string key in cacheTable.PrimaryKeys)
                            {
                                columnValuesForCacheCandidate.Add(key, row[tableOrg.Columns[key], DataRowVersion.Original].ToString());
                                sbKeyStr.Append(key + "=" + row[tableOrg.Columns[key], DataRowVersion.Original].ToString() + ";");
                            }
                            // Deletions and modifications are both logged as UPD; only additions
                            // are logged as ADD.
                            editKindCd = "UPD";
                            obj.AddCacheCandidateRow(cacheTable, columnValuesForCacheCandidate);
                            break;
                    }

                    // A history row is built only when a case above set editKindCd, and in cluster
                    // mode editHisTbl exists by then.
                    if (isClusterMode && editKindCd.Length > 0)
                    {
                        DataRow editHisRow = editHisTbl.NewRow();
                        // Date and time go into separate yyyyMMdd and HHmmss strings because the
                        // CheckCacheEdit query compares them as text. In these fixed-width forms,
                        // string order equals time order.
                        editHisRow["TXDATE"] = dtSysDateTime.ToString("yyyyMMdd");
                        editHisRow["HHMMSS"] = dtSysDateTime.ToString("HHmmss");
                        // A new GUID per row keeps history rows distinct even when several share a
                        // table, key and timestamp.
                        editHisRow["ID"] = Guid.NewGuid().ToString();
                        editHisRow["TABLEID"] = tableId;
                        editHisRow["KEYSTR"] = sbKeyStr.ToString();
                        editHisRow["EDITKINDCD"] = editKindCd;
                        editHisRow["LASTUPDATEDATETIME"] = dtSysDateTime;
                        // クラスタの場合は、反映を遅らせることもありえるので、ここで生成しておいて
                        // 後からこの値では更新されないようにしておく。
                        // 生成する方法はなんでもいいハッシュにさえなればいいので、ある値で固定とする
                        editHisRow["MODIFYPROTECTHASH"] = "hash";

                        editHisTbl.Rows.Add(editHisRow);
                    }
                }
                if (isClusterMode)
                {

                    // The history SQL is resolved with cmdObj's provider name, the provider of the
                    // table being saved, not the provider of this new command object.
                    Big2DBCommandObject cmdObjForUpdateCache = GetDBCommandObject("Sys", "SYSOPERCACHETABLEEDITHIS", null, "UpdateTable", obj);

                    // Insert文
                    string commInsertForCache = GetSQLCommand("Sys", "SYSOPERCACHETABLEEDITHIS", "AdapterInsert", cmdObj.DataProvider.DataProviderName, null, null, obj);
                    // Update文
                    string commUpdateForCache = GetSQLCommand("Sys", "SYSOPERCACHETABLEEDITHIS", "AdapterUpdate", cmdObj.DataProvider.DataProviderName, null, null, obj);
                    // Delete文
                    string commDeleteForCache = GetSQLCommand("Sys", "SYSOPERCACHETABLEEDITHIS", "AdapterDelete", cmdObj.DataProvider.DataProviderName, null, null, obj);

                    // Every history row came from NewRow and Rows.Add, so all rows are in Added
                    // state and only the insert statement applies to them. The history is saved
                    // before the main table.
                    cmdObjForUpdateCache.DataProvider.DbioUpdateTable(commInsertForCache, commUpdateForCache, commDeleteForCache, editHisTbl, cmdObjForUpdateCache);

                    cmdObjForUpdateCache.EndProc();
                }
            }

            // The main save runs last, after hashes were stamped and, for cached tables,
            // candidates and history were recorded. If it throws, the earlier steps are not undone
            // here.
            cmdObj.DataProvider.DbioUpdateTable(commInsert, commUpdate, commDelete, tableOrg, cmdObj);
            cmdObj.EndProc();

        }
        #endregion

        #region * ExecuteQueryJoinNonTx *
        /// <summary>
        /// Runs the job's SQL and merges the result into the caller's table dt through the
        /// provider's join query, outside the object's distributed transaction. argValues replace
        /// {name} markers in the text and columnValues supply the parameters.
        /// </summary>
        internal static void ExecuteQueryJoinNonTx(string jobId, DataTable dt, string tableId, string sqlId,
            Dictionary<string, string> argValues, Dictionary<string, object> columnValues,
            Big2DBObject obj)
        {
            // 分散トランザクションに参加しないよう、一時的に退避
            obj.PushConnections();

            // The try starts only after PushConnections, so the PopConnections in finally runs
            // once for each push, including when the query throws.
            try
            {
                //----------------------------------------
                // ExecuteQueryJoinNonTx
                //----------------------------------------
                Big2DBCommandObject cmdObj = GetDBCommandObject(jobId, tableId, null, "ExecuteQueryJoinNonTx", obj);

                string sqlCmd = GetSQLCommand(jobId, tableId, sqlId, cmdObj.DataProvider.DataProviderName, argValues, columnValues, obj);

                cmdObj.DataProvider.DbioExecuteQueryJoin(dt, sqlCmd, columnValues, cmdObj);
                cmdObj.EndProc();
            }
            finally
            {
                // 退避した接続情報を戻す
                obj.PopConnections();
            }

        }
        #endregion

        #region * ExecuteQueryUseCacheNonTx *
        /// <summary>
        /// Returns the cached table instance itself, not a copy, so the caller shares it with every
        /// later cache hit.
        /// </summary>
        internal static DataTable ExecuteQueryUseCacheNonTx(string jobId, string tableId, string sqlId,
            Dictionary<string, object> columnValues, Big2DBObject obj)
        {
            // 更新を監視して、キャッシュを更新する
            DataTable table = ExecuteQueryUseCacheOrgNonTx(jobId, tableId, sqlId, columnValues, obj);

            return table;
        }

        /// <summary>
        /// Cache lookup whose database read is kept outside the object's distributed transaction.
        /// It refreshes from cluster edit history if due and requires a SelectKey statement id
        /// registered for caching. It returns the cached row set for these column values if
        /// present; otherwise it runs the query and stores the result under the same values.
        /// </summary>
        internal static DataTable ExecuteQueryUseCacheOrgNonTx(string jobId, string tableId, string sqlId,
            Dictionary<string, object> columnValues, Big2DBObject obj)
        {

            CheckCacheEdit(obj);

            // Only statement ids beginning with SelectKey can be served from the cache: SelectKey2
            // passes, while SelectAll throws.
            if (sqlId.StartsWith("SelectKey") == false)
                throw new Big2Exception("Sys-CacheDBIO", "Is Not StartWith ( SelectKey ) For CacheDBIO");

            Big2CacheSqlCommand cacheSqlCommand = Big2DBIOManager.GetCacheSqlCommand(jobId, tableId, sqlId);
            if (cacheSqlCommand == null)
                throw new Big2Exception("Sys-CacheDBIO", "Is Not Use Cache Table[" + jobId + "," + tableId + "," + sqlId);

            // The column values are the cache key. A hit returns at once, without pushing
            // connections or opening a command.
            Big2CacheRowSet cacheRowSet = cacheSqlCommand.GetCacheRowSet(columnValues);
            if (cacheRowSet != null)
                return cacheRowSet.Table;

            // 分散トランザクションに参加しないよう、一時的に退避
            obj.PushConnections();
            // Connections are pushed only on a miss, since only then is the database read.
            try
            {
                //----------------------------------------
                // ExecuteQueryUseCacheOrg
                //----------------------------------------
                // キャッシュ対象SQLオブジェクト以外では参照しない
                DataTable rsTable = ExecuteQuery(jobId, tableId, sqlId, null, columnValues, obj);

                // The result is stored even when it has no rows, so an empty answer is also served
                // from the cache next time.
                cacheSqlCommand.AddRowSet(columnValues, rsTable);

                return rsTable;
            }
            finally
            {
                // 退避した接続情報を戻す
                obj.PopConnections();
            }
        }

        #endregion

        #region * ExecuteQueryUseCache *
        /// <summary>
        /// Cached read that gives the caller its own copy. Clone gives the same columns with no
        /// rows, and each cached row's values are then added, so edits to the result leave the
        /// cache unchanged. The copied rows are in Added state.
        /// </summary>
        internal static DataTable ExecuteQueryUseCache(string jobId, string tableId, string sqlId,
            Dictionary<string, object> columnValues, Big2DBObject obj)
        {
            // 更新を監視して、キャッシュを更新する
            DataTable dtOrg = ExecuteQueryUseCacheOrg(jobId, tableId, sqlId, columnValues, obj);

            DataTable dtClone = dtOrg.Clone();

            foreach (DataRow rowI in dtOrg.Rows)
            {
                // ItemArray copies the values, so reference-type values such as byte arrays stay
                // shared with the cached rows.
                dtClone.Rows.Add(rowI.ItemArray);
            }

            return dtClone;
        }

        /// <summary>
        /// Same as ExecuteQueryUseCacheOrgNonTx, but on a miss the read runs on the object's
        /// current connections and transaction. The cached instance itself is returned.
        /// </summary>
        internal static DataTable ExecuteQueryUseCacheOrg(string jobId, string tableId, string sqlId,
            Dictionary<string, object> columnValues, Big2DBObject obj)
        {
            CheckCacheEdit(obj);

            if (sqlId.StartsWith("SelectKey") == false)
                throw new Big2Exception("Sys-CacheDBIO", "Is Not StartWith ( SelectKey ) For CacheDBIO");

            Big2CacheSqlCommand cacheSqlCommand = Big2DBIOManager.GetCacheSqlCommand(jobId, tableId, sqlId);
            if (cacheSqlCommand == null)
                throw new Big2Exception("Sys-CacheDBIO", "Is Not Use Cache Table[" + jobId + "," + tableId + "," + sqlId);

            Big2CacheRowSet cacheRowSet = cacheSqlCommand.GetCacheRowSet(columnValues);
            if (cacheRowSet != null)
                return cacheRowSet.Table;

            //----------------------------------------
            // ExecuteQueryUseCacheOrg
            //----------------------------------------
            // キャッシュ対象SQLオブジェクト以外では参照しない
            DataTable rsTable = ExecuteQuery(jobId, tableId, sqlId, null, columnValues, obj);

            cacheSqlCommand.AddRowSet(columnValues, rsTable);

            return rsTable;
        }

        #endregion


        #region * CheckCacheEdit *

        /// <summary>
        /// End of the last edit-history window already read; the next check starts just after it.
        /// It is set to two minutes before the check's own time, so it trails _LastCheckCacheEdit.
        /// </summary>
        private static DateTime _LastCheckCacheEditForDBIO = Big2CommonUtility.GetSystemDateTime();
        /// <summary>
        /// Time of the last completed check, which decides which pacing branch runs. Both fields
        /// start at type load, so the first check comes one minute later at the earliest.
        /// </summary>
        private static DateTime _LastCheckCacheEdit = Big2CommonUtility.GetSystemDateTime();
        /// <summary>
        /// Set by the first caller in the one-to-two-minute branch so that later callers in that
        /// branch skip rather than wait.
        /// </summary>
        private static Boolean _IsCheckingCacheEdit = false;
        /// <summary>
        /// Both branches share this lock, so at most one check runs at a time.
        /// </summary>
        private static object _LockObjectCheckCacheEdit = new object();

        /// <summary>
        /// Keeps the cache in step with edits recorded by UpdateTable in cluster mode. It reads
        /// history rows from SYSOPERCACHETABLEEDITHIS and passes each row's key to its cache
        /// table's UpdateCache. After more than two minutes since the last check, callers wait on
        /// the lock and one runs the check. Between one and two minutes, one caller runs it and
        /// others go on with the cache as is. Under one minute nothing happens.
        /// </summary>
        internal static void CheckCacheEdit(Big2DBObject obj)
        {
            // Outside cluster mode no history is written, so the method returns at once.
            if (Big2DBIOManager.GetSetupOption("IsServerCluster") != "True")
                return;

            DateTime sysDateTime = Big2CommonUtility.GetSystemDateTime();
            // The time is checked once without the lock and again inside it. Callers that waited
            // while another thread ran the check then see the new _LastCheckCacheEdit and skip.
            if (_LastCheckCacheEdit.AddMinutes(2.0) < sysDateTime)
            {
                lock (_LockObjectCheckCacheEdit)
                {
                    if (_LastCheckCacheEdit.AddMinutes(2.0) < sysDateTime)
                    {
                        // 分散トランザクションに参加しないよう、一時的に退避
                        obj.PushConnections();
                        try
                        {

                            //----------------------------------------
                            // CheckCacheEdit
                            //----------------------------------------
                            Big2DBCommandObject cmdObj = GetDBCommandObject("Sys", "SYSTEM", "Direct", "CheckCacheEdit", obj);

                            string sqlStr = GetSQLStringForCheckCacheEdit(cmdObj.DataProvider.DataProviderName);

                            Dictionary<string, object> columnValues = new Dictionary<string, object>();
                            // Worked window: if the last window ended at 10:00:00 and now is
                            // 10:05:30, rows after 10:00:00 up to and including 10:03:30 are read,
                            // and 10:03:30 becomes the next start. The start is exclusive and the
                            // end inclusive, so consecutive windows neither overlap nor leave
                            // gaps.
                            columnValues.Add("STARTDATE__TYPE_VARCHAR", _LastCheckCacheEditForDBIO.ToString("yyyyMMdd"));
                            columnValues.Add("STARTTIME__TYPE_VARCHAR", _LastCheckCacheEditForDBIO.ToString("HHmmss"));
                            // The end trails the current time by two minutes, so history rows
                            // stamped in the latest two minutes are left for a later pass.
                            columnValues.Add("ENDDATE__TYPE_VARCHAR", sysDateTime.AddMinutes(-2.0).ToString("yyyyMMdd"));
                            columnValues.Add("ENDTIME__TYPE_VARCHAR", sysDateTime.AddMinutes(-2.0).ToString("HHmmss"));

                            DataTable readDataTable = new DataTable("SYSTEM");
                            // Uses the provider overload that fills readDataTable rather than
                            // returning a new table.
                            cmdObj.DataProvider.DbioExecuteQuery(readDataTable, sqlStr, columnValues, cmdObj);

                            foreach (DataRow rowI in readDataTable.Rows)
                            {
                                // Cache tables are always looked up in the Sys cache job, whatever
                                // job wrote the history row. Rows for tables not cached there are
                                // skipped.
                                Big2CacheJob cacheJob = Big2DBIOManager.GetCacheJob("Sys");
                                if (cacheJob != null)
                                {
                                    Big2CacheTable cacheTable = cacheJob.GetCacheTable(rowI["TABLEID"].ToString());
                                    if (cacheTable != null)
                                    {
                                        // KEYSTR is split on ';' with empty entries dropped, then
                                        // each part at its first '=' only. So 'CODE=A=1;' yields
                                        // key CODE with value 'A=1', and parts without '=' are
                                        // ignored.
                                        string[] keyStrItems = rowI["KEYSTR"].ToString().Split(new string[] { ";" }, StringSplitOptions.RemoveEmptyEntries);
                                        columnValues = new Dictionary<string, object>();
                                        foreach (string itemI in keyStrItems)
                                        {
                                            string[] parts = itemI.Split(new string[] { "=" }, 2, StringSplitOptions.None);
                                            if (parts.Length == 2)
                                            {
                                                // A key that occurs twice in one KEYSTR makes Add
                                                // throw, which ends the whole check.
                                                columnValues.Add(parts[0], parts[1]);
                                            }
                                        }
                                        // Each history row triggers UpdateCache for its key with
                                        // string values. EDITKINDCD is not read, so ADD and UPD
                                        // rows are treated alike.
                                        cacheTable.UpdateCache(new Big2CacheCandidateRow(cacheTable, columnValues));
                                    }
                                }
                            }
                            // In this branch EndProc follows the cache updates, while the
                            // one-to-two-minute branch calls it right after the query.
                            cmdObj.EndProc();

                            // Both timestamps are written only after every history row has been
                            // processed. If anything throws first, they keep their old values and
                            // the same window is read again next time.
                            _LastCheckCacheEditForDBIO = sysDateTime.AddMinutes(-2.0);
                            _LastCheckCacheEdit = sysDateTime;
                            _IsCheckingCacheEdit = false;
                        }
                        finally
                        {
                            // 退避した接続情報を戻す
                            obj.PopConnections();
                        }
                    }
                }
            }
            else if (_LastCheckCacheEdit.AddMinutes(1.0) < sysDateTime)
            {
                // Read and set without the lock, so it only prevents queuing. Callers that see it
                // true skip the check instead of lining up behind the running one.
                if (_IsCheckingCacheEdit == false)
                {
                    _IsCheckingCacheEdit = true;

                    lock (_LockObjectCheckCacheEdit)
                    {
                        // Re-checked under the lock, so a check that finished meanwhile is not
                        // repeated.
                        if (_LastCheckCacheEdit.AddMinutes(1.0) < sysDateTime)
                        {
                            // 分散トランザクションに参加しないよう、一時的に退避
                            obj.PushConnections();
                            try
                            {

                                //----------------------------------------
                                // CheckCacheEdit
                                //----------------------------------------
                                Big2DBCommandObject cmdObj = GetDBCommandObject("Sys", "SYSTEM", "Direct", "CheckCacheEdit", obj);

                                string sqlStr = GetSQLStringForCheckCacheEdit(cmdObj.DataProvider.DataProviderName);

                                Dictionary<string, object> columnValues = new Dictionary<string, object>();
                                columnValues.Add("STARTDATE__TYPE_VARCHAR", _LastCheckCacheEditForDBIO.ToString("yyyyMMdd"));
                                columnValues.Add("STARTTIME__TYPE_VARCHAR", _LastCheckCacheEditForDBIO.ToString("HHmmss"));
                                columnValues.Add("ENDDATE__TYPE_VARCHAR", sysDateTime.AddMinutes(-2.0).ToString("yyyyMMdd"));
                                columnValues.Add("ENDTIME__TYPE_VARCHAR", sysDateTime.AddMinutes(-2.0).ToString("HHmmss"));

                                DataTable readDataTable = new DataTable("SYSTEM");
                                cmdObj.DataProvider.DbioExecuteQuery(readDataTable, sqlStr, columnValues, cmdObj);
                                // Same query, parse and cache update as the branch above, with
                                // EndProc placed before the loop.
                                cmdObj.EndProc();

                                foreach (DataRow rowI in readDataTable.Rows)
                                {
                                    Big2CacheJob cacheJob = Big2DBIOManager.GetCacheJob("Sys");
                                    if (cacheJob != null)
                                    {
                                        Big2CacheTable cacheTable = cacheJob.GetCacheTable(rowI["TABLEID"].ToString());
                                        if (cacheTable != null)
                                        {
                                            string[] keyStrItems = rowI["KEYSTR"].ToString().Split(new string[] { ";" }, StringSplitOptions.RemoveEmptyEntries);
                                            columnValues = new Dictionary<string, object>();
                                            foreach (string itemI in keyStrItems)
                                            {
                                                string[] parts = itemI.Split(new string[] { "=" }, 2, StringSplitOptions.None);
                                                if (parts.Length == 2)
                                                {
                                                    columnValues.Add(parts[0], parts[1]);
                                                }
                                            }
                                            cacheTable.UpdateCache(new Big2CacheCandidateRow(cacheTable, columnValues));
                                        }
                                    }
                                }

                                // Same window advance as in the branch above.
                                _LastCheckCacheEditForDBIO = sysDateTime.AddMinutes(-2.0);
                                _LastCheckCacheEdit = sysDateTime;
                                _IsCheckingCacheEdit = false;
                            }
                            finally
                            {
                                // 退避した接続情報を戻す
                                obj.PopConnections();
                            }
                        }
                    }
                }
            }
        }
        #endregion


        #region * ExecuteQuery *
        /// <summary>
        /// Convenience overload that fills a new table named after tableId and returns it.
        /// </summary>
        internal static DataTable ExecuteQuery(string jobId, string tableId, string sqlId,
            Dictionary<string, string> argValues, Dictionary<string, object> columnValues, Big2DBObject obj)
        {
            DataTable retTable = new DataTable(tableId);

            ExecuteQuery(jobId, tableId, retTable, sqlId, argValues, columnValues, obj);

            return retTable;
        }

        /// <summary>
        /// Resolves the SQL by id for the table's provider, with argValues substituted and {is_...}
        /// markers compiled, and fills dt with the result using columnValues as parameters. Nothing
        /// is cached here.
        /// </summary>
        internal static void ExecuteQuery(string jobId, string tableId, DataTable dt, string sqlId,
            Dictionary<string, string> argValues, Dictionary<string, object> columnValues, Big2DBObject obj)
        {
            //----------------------------------------
            // ExecuteQuery
            //----------------------------------------
            Big2DBCommandObject cmdObj = GetDBCommandObject(jobId, tableId, sqlId, "ExecuteQuery", obj);

            // GetSQLCommand may add entries to columnValues and argValues for {is_...} markers
            // whose column is absent. The dictionaries the caller passed can therefore hold extra
            // keys after the call.
            string sqlCmd = GetSQLCommand(jobId, tableId, sqlId, cmdObj.DataProvider.DataProviderName, argValues, columnValues, obj);

            cmdObj.DataProvider.DbioExecuteQuery(dt, sqlCmd, columnValues, cmdObj);
            cmdObj.EndProc();

        }
        #endregion

        #region * ExecuteReader *
        /// <summary>
        /// Returns the provider's reader for the job SQL. EndProc is called before the method
        /// returns, that is, before the caller reads from the reader.
        /// </summary>
        internal static IDataReader ExecuteReader(string jobId, string tableId, string sqlId,
            Dictionary<string, string> argValues, Dictionary<string, object> columnValues, Big2DBObject obj)
        {
            //----------------------------------------
            // ExecuteReader
            //----------------------------------------
            Big2DBCommandObject cmdObj = GetDBCommandObject(jobId, tableId, sqlId, "ExecuteReader", obj);

            string sqlCmd = GetSQLCommand(jobId, tableId, sqlId, cmdObj.DataProvider.DataProviderName, argValues, columnValues, obj);

            IDataReader reader = cmdObj.DataProvider.DbioExecuteReader(sqlCmd, columnValues, cmdObj);

            cmdObj.EndProc();

            return reader;
        }
        #endregion

        #region * ExecuteQueryDataSet *
        /// <summary>
        /// Same flow as ExecuteQuery, but the provider fills a new DataSet instead of a single
        /// table.
        /// </summary>
        internal static DataSet ExecuteQueryDataSet(string jobId, string tableId, string sqlId,
            Dictionary<string, string> argValues, Dictionary<string, object> columnValues, Big2DBObject obj)
        {
            //----------------------------------------
            // ExecuteQueryDataSet
            //----------------------------------------
            Big2DBCommandObject cmdObj = GetDBCommandObject(jobId, tableId, sqlId, "ExecuteQueryDataSet", obj);

            string sqlCmd = GetSQLCommand(jobId, tableId, sqlId, cmdObj.DataProvider.DataProviderName, argValues, columnValues, obj);

            DataSet ds = new DataSet();
            cmdObj.DataProvider.DbioExecuteQueryDataSet(ds, sqlCmd, columnValues, cmdObj);
            cmdObj.EndProc();

            return ds;
        }
        #endregion

        #region * ExecuteQueryForUpdate *
        /// <summary>
        /// Same flow as ExecuteQuery through the provider's for-update query method, into a new
        /// table named after tableId.
        /// </summary>
        internal static DataTable ExecuteQueryForUpdate(string jobId, string tableId, string sqlId,
            Dictionary<string, string> argValues, Dictionary<string, object> columnValues, Big2DBObject obj)
        {
            //----------------------------------------
            // ExecuteQueryForUpdate
            //----------------------------------------
            Big2DBCommandObject cmdObj = GetDBCommandObject(jobId, tableId, sqlId, "ExecuteQueryForUpdate", obj);

            string sqlCmd = GetSQLCommand(jobId, tableId, sqlId, cmdObj.DataProvider.DataProviderName, argValues, columnValues, obj);

            DataTable retTable = new DataTable(tableId);
            cmdObj.DataProvider.DbioExecuteQueryForUpdate(retTable, sqlCmd, columnValues, cmdObj);
            cmdObj.EndProc();

            return retTable;
        }
        #endregion

        #region * ExecuteNonQuery *
        /// <summary>
        /// Same flow as ExecuteQuery and returns the count the provider reports for the statement.
        /// </summary>
        internal static int ExecuteNonQuery(string jobId, string tableId, string sqlId,
            Dictionary<string, string> argValues, Dictionary<string, object> columnValues, Big2DBObject obj)
        {
            //----------------------------------------
            // ExecuteNonQuery
            //----------------------------------------
            Big2DBCommandObject cmdObj = GetDBCommandObject(jobId, tableId, sqlId, "ExecuteNonQuery", obj);

            string sqlCmd = GetSQLCommand(jobId, tableId, sqlId, cmdObj.DataProvider.DataProviderName, argValues, columnValues, obj);

            int retCount = cmdObj.DataProvider.DbioExecuteNonQuery(sqlCmd, columnValues, cmdObj);
            cmdObj.EndProc();

            return retCount;
        }
        #endregion

        #region * ExecuteScalar *
        /// <summary>
        /// Same SQL resolution as ExecuteQuery and returns the provider's single value.
        /// </summary>
        internal static object ExecuteScalar(string jobId, string tableId, string sqlId,
            Dictionary<string, string> argValues, Dictionary<string, object> columnValues, Big2DBObject obj)
        {
            //----------------------------------------
            // ExecuteScalar
            //----------------------------------------
            Big2DBCommandObject cmdObj = GetDBCommandObject(jobId, tableId, sqlId, "ExecuteScalar", obj);

            string sqlCmd = GetSQLCommand(jobId, tableId, sqlId, cmdObj.DataProvider.DataProviderName, argValues, columnValues, obj);

            object retValue = cmdObj.DataProvider.DbioExecuteScalar(sqlCmd, columnValues, cmdObj);

            return retValue;
        }
        #endregion


        #region * UpdateTableDirect *
        /// <summary>
        /// Saves tableOrg with SQL text given directly rather than by id. Each non-empty text is
        /// converted from the common dialect to the provider's native form, and null or empty texts
        /// become empty strings. The command object is always built for job Direct, so the jobId
        /// argument is not used.
        /// </summary>
        internal static void UpdateTableDirect(string jobId, string tableId, DataTable tableOrg, string insertSqlCmd, string updateSqlCmd, string deleteSqlCmd, Big2DBObject obj)
        {
            //----------------------------------------
            // UpdateTableDirect
            //----------------------------------------
            Big2DBCommandObject cmdObj = GetDBCommandObject("Direct", tableId, "Direct", "UpdateTableDirect", obj);

            // The provider is fetched again by name from the manager for the conversion, while the
            // save itself goes through cmdObj.DataProvider.
            Big2DBDataProvider dataProvider = Big2DBIOManager.GetDBDataProvider(cmdObj.DataProvider.DataProviderName);

            // Insert文
            string commInsert = "";
            if (insertSqlCmd != null && insertSqlCmd.Length > 0)
                commInsert = dataProvider.ConvertCommToNative(insertSqlCmd);

            // Update文
            string commUpdate = "";
            if (updateSqlCmd != null && updateSqlCmd.Length > 0)
                commUpdate = dataProvider.ConvertCommToNative(updateSqlCmd);

            // Delete文
            string commDelete = "";
            if (deleteSqlCmd != null && deleteSqlCmd.Length > 0)
                commDelete = dataProvider.ConvertCommToNative(deleteSqlCmd);

            cmdObj.DataProvider.DbioUpdateTableDirect(commInsert, commUpdate, commDelete, tableOrg, cmdObj);
            cmdObj.EndProc();

        }
        #endregion

        #region * UpdateTableDirectSimple *
        /// <summary>
        /// Same as UpdateTableDirect, but uses the provider's simple update and passes
        /// listNumberTypeColName to it unchanged.
        /// </summary>
        internal static void UpdateTableDirectSimple(string jobId, string tableId, DataTable tableOrg,
            string insertSqlCmd, string updateSqlCmd, string deleteSqlCmd, List<string> listNumberTypeColName, Big2DBObject obj)
        {
            //----------------------------------------
            // UpdateTableDirectSimple
            //----------------------------------------
            Big2DBCommandObject cmdObj = GetDBCommandObject("Direct", tableId, "Direct", "UpdateTableDirectSimple", obj);

            Big2DBDataProvider dataProvider = Big2DBIOManager.GetDBDataProvider(cmdObj.DataProvider.DataProviderName);

            // Insert文
            string commInsert = "";
            if (insertSqlCmd != null && insertSqlCmd.Length > 0)
                commInsert = dataProvider.ConvertCommToNative(insertSqlCmd);

            // Update文
            string commUpdate = "";
            if (updateSqlCmd != null && updateSqlCmd.Length > 0)
                commUpdate = dataProvider.ConvertCommToNative(updateSqlCmd);

            // Delete文
            string commDelete = "";
            if (deleteSqlCmd != null && deleteSqlCmd.Length > 0)
                commDelete = dataProvider.ConvertCommToNative(deleteSqlCmd);

            cmdObj.DataProvider.DbioUpdateTableDirectSimple(commInsert, commUpdate, commDelete,
                listNumberTypeColName, tableOrg, cmdObj);
            cmdObj.EndProc();

        }
        #endregion


        #region * ExecuteDirectQuery *
        /// <summary>
        /// Convenience overload that fills and returns a new table named DIRECT.
        /// </summary>
        internal static DataTable ExecuteDirectQuery(string jobId, string sqlCmd, DataTable tableArgument, Big2DBObject obj)
        {
            DataTable retTable = new DataTable("DIRECT");

            ExecuteDirectQuery(jobId, retTable, sqlCmd, tableArgument, obj);

            return retTable;
        }

        /// <summary>
        /// Runs caller-supplied SQL on the job's SYSTEM connection, passing tableArgument to the
        /// provider with the text.
        /// </summary>
        internal static void ExecuteDirectQuery(string jobId, DataTable dt, string sqlCmd, DataTable tableArgument, Big2DBObject obj)
        {
            //----------------------------------------
            // ExecuteDirectQuery
            //----------------------------------------
            Big2DBCommandObject cmdObj = GetDBCommandObject(jobId, "SYSTEM", "Direct", "ExecuteDirectQuery", obj);

            Big2DBDataProvider dataProvider = Big2DBIOManager.GetDBDataProvider(cmdObj.DataProvider.DataProviderName);
            // The text is converted only when it and a tableArgument are both given. With
            // tableArgument null, the text reaches the provider unconverted.
            if (sqlCmd != null && sqlCmd.Length > 0 && tableArgument != null)
                sqlCmd = dataProvider.ConvertCommToNative(sqlCmd);

            cmdObj.DataProvider.DbioExecuteDirectQuery(dt, sqlCmd, tableArgument, cmdObj);
            cmdObj.EndProc();
        }
        #endregion

        #region * ExecuteDirectQuerySimple *
        /// <summary>
        /// Unlike ExecuteDirectQuery, any non-empty text is converted, and listNumberTypeColName is
        /// passed to the provider unchanged.
        /// </summary>
        internal static void ExecuteDirectQuerySimple(string jobId, DataTable dt, string sqlCmd, List<string> listNumberTypeColName, Big2DBObject obj)
        {
            //----------------------------------------
            // ExecuteDirectQuerySimple
            //----------------------------------------
            Big2DBCommandObject cmdObj = GetDBCommandObject(jobId, "SYSTEM", "Direct", "ExecuteDirectQuerySimple", obj);

            Big2DBDataProvider dataProvider = Big2DBIOManager.GetDBDataProvider(cmdObj.DataProvider.DataProviderName);
            if (sqlCmd != null && sqlCmd.Length > 0)
                sqlCmd = dataProvider.ConvertCommToNative(sqlCmd);

            cmdObj.DataProvider.DbioExecuteDirectQuerySimple(dt, sqlCmd, listNumberTypeColName, cmdObj);
            cmdObj.EndProc();
        }
        #endregion

        #region * ExecuteDirectNonQuery *
        /// <summary>
        /// Returns the provider's count. Conversion follows the same tableArgument rule as
        /// ExecuteDirectQuery.
        /// </summary>
        internal static int ExecuteDirectNonQuery(string jobId, string sqlCmd, DataTable tableArgument, Big2DBObject obj)
        {
            //----------------------------------------
            // ExecuteDirectNonQuery
            //----------------------------------------
            Big2DBCommandObject cmdObj = GetDBCommandObject(jobId, "SYSTEM", "Direct", "ExecuteDirectNonQuery", obj);

            Big2DBDataProvider dataProvider = Big2DBIOManager.GetDBDataProvider(cmdObj.DataProvider.DataProviderName);
            if (sqlCmd != null && sqlCmd.Length > 0 && tableArgument != null)
                sqlCmd = dataProvider.ConvertCommToNative(sqlCmd);

            int retCount = cmdObj.DataProvider.DbioExecuteDirectNonQuery(sqlCmd, tableArgument, cmdObj);
            cmdObj.EndProc();

            return retCount;
        }
        #endregion

        #region * ExecuteDirectScalar *
        /// <summary>
        /// Returns the provider's single value. Conversion follows the same tableArgument rule as
        /// ExecuteDirectQuery.
        /// </summary>
        internal static object ExecuteDirectScalar(string jobId, string sqlCmd, DataTable tableArgument, Big2DBObject obj)
        {
            //----------------------------------------
            // ExecuteDirectScalar
            //----------------------------------------
            Big2DBCommandObject cmdObj = GetDBCommandObject(jobId, "SYSTEM", "Direct", "ExecuteDirectScalar", obj);

            Big2DBDataProvider dataProvider = Big2DBIOManager.GetDBDataProvider(cmdObj.DataProvider.DataProviderName);
            if (sqlCmd != null && sqlCmd.Length > 0 && tableArgument != null)
                sqlCmd = dataProvider.ConvertCommToNative(sqlCmd);

            object retValue = cmdObj.DataProvider.DbioExecuteDirectScalar(sqlCmd, tableArgument, cmdObj);
            cmdObj.EndProc();

            return retValue;
        }
        #endregion


        #region * ExecuteDirectReader *
        /// <summary>
        /// Converts any non-empty text and returns the provider's reader. EndProc runs before the
        /// caller reads from it.
        /// </summary>
        internal static IDataReader ExecuteDirectReader(string jobId, string sqlCmd, Big2DBObject obj)
        {
            //----------------------------------------
            // ExecuteDirectReader
            //----------------------------------------
            Big2DBCommandObject cmdObj = GetDBCommandObject(jobId, "SYSTEM", "Direct", "ExecuteDirectReader", obj);

            Big2DBDataProvider dataProvider = Big2DBIOManager.GetDBDataProvider(cmdObj.DataProvider.DataProviderName);
            if (sqlCmd != null && sqlCmd.Length > 0)
                sqlCmd = dataProvider.ConvertCommToNative(sqlCmd);

            IDataReader reader = cmdObj.DataProvider.DbioExecuteDirectReader(sqlCmd, cmdObj);

            cmdObj.EndProc();

            return reader;
        }
        #endregion

        #region * ExecuteDirectQueryDataSet *
        /// <summary>
        /// Converts any non-empty text and has the provider fill a new DataSet.
        /// </summary>
        internal static DataSet ExecuteDirectQueryDataSet(string jobId, string sqlCmd, Big2DBObject obj)
        {
            //----------------------------------------
            // ExecuteDirectQueryDataSet
            //----------------------------------------
            Big2DBCommandObject cmdObj = GetDBCommandObject(jobId, "SYSTEM", "Direct", "ExecuteDirectQueryDataSet", obj);

            Big2DBDataProvider dataProvider = Big2DBIOManager.GetDBDataProvider(cmdObj.DataProvider.DataProviderName);
            if (sqlCmd != null && sqlCmd.Length > 0)
                sqlCmd = dataProvider.ConvertCommToNative(sqlCmd);

            DataSet ds = new DataSet();
            cmdObj.DataProvider.DbioExecuteDirectQueryDataSet(ds, sqlCmd, cmdObj);
            cmdObj.EndProc();

            return ds;
        }
        #endregion


        #region * GetVersion *
        /// <summary>
        /// Returns the database version in a padded form that sorts correctly with plain string
        /// comparison.
        /// </summary>
        internal static string GetVersion(string jobId, Big2DBObject obj)
        {
            //----------------------------------------
            // GetVersion
            //----------------------------------------
            Big2DBCommandObject cmdObj = GetDBCommandObject(jobId, "SYSTEM", "", "GetVersion", obj);

            string version = cmdObj.DataProvider.Version(cmdObj);

            // Each dot-separated part is right-aligned in six characters, so '12.1.0' becomes '
            // 12     1     0'. Parts of up to six characters then compare numerically part by
            // part, with '     9' sorting before '    10'. A longer part is appended without
            // padding.
            string[] parts = version.Split(new string[] { "." }, StringSplitOptions.RemoveEmptyEntries);
            StringBuilder sb = new StringBuilder();

            for (int i = 0; i < parts.Length; i++)
            {
                if (parts[i].Length > 6)
                    sb.Append(parts[i]);
                else
                    sb.Append(new string(' ', 6 - parts[i].Length) + parts[i]);
            }

            return sb.ToString();
        }
        #endregion

        #region * GetCharSet *
        /// <summary>
        /// Returns the provider's character set name for the job's SYSTEM connection.
        /// </summary>
        internal static string GetCharSet(string jobId, Big2DBObject obj)
        {
            //----------------------------------------
            // GetCharSet
            //----------------------------------------
            Big2DBCommandObject cmdObj = GetDBCommandObject(jobId, "SYSTEM", "", "GetCharSet", obj);

            string charSet = cmdObj.DataProvider.CharSet(cmdObj);

            return charSet;
        }
        #endregion


        #region * ExecuteSystemQuery *
        /// <summary>
        /// Runs a system statement chosen by database version. Rows of SYSENVDBMSSQLCMD for this
        /// sql id and the provider's DBMS type are read through the cache, and the row with the
        /// highest DBVERNO not above the server's version wins. Its text is decrypted if marked,
        /// {name} markers are replaced from argValues, and the result fills dt.
        /// </summary>
        internal static void ExecuteSystemQuery(string jobId, DataTable dt, string sqlId,
            Dictionary<string, string> argValues, Dictionary<string, object> columnValues, Big2DBObject obj)
        {

            Big2DBCommandObject cmdObj = GetDBCommandObject(jobId, "SYSTEM", sqlId, "ExecuteSystemQuery", obj);
            string version = cmdObj.DataProvider.Version(cmdObj);

            Dictionary<string, object> argCols = new Dictionary<string, object>();

            argCols.Add("SYSSQLID", sqlId);

            argCols.Add("DBMSTYPECD", cmdObj.DataProvider.DbmsTypeCd);

            // Read through the cache outside the object's transaction, which also triggers
            // CheckCacheEdit.
            DataTable jobTableSqlCmdTable = ExecuteQueryUseCacheNonTx("Sys", "SYSENVDBMSSQLCMD", "SelectKey2", argCols, obj);

            // Same padding as GetVersion, applied to the server version and to each row's DBVERNO
            // so that they compare as strings.
            string[] parts = version.Split(new string[] { "." }, StringSplitOptions.RemoveEmptyEntries);
            StringBuilder sb = new StringBuilder();

            for (int i = 0; i < parts.Length; i++)
            {
                if (parts[i].Length > 6)
                    sb.Append(parts[i]);
                else
                    sb.Append(new string(' ', 6 - parts[i].Length) + parts[i]);
            }

            string myVersion = sb.ToString();

            string maxVersion = "";
            string maxSqlCmd = "";

            foreach (DataRow rowI in jobTableSqlCmdTable.Rows)
            {
                string[] parts2 = rowI["DBVERNO"].ToString().Split(new string[] { "." }, StringSplitOptions.RemoveEmptyEntries);
                sb = new StringBuilder();

                for (int i = 0; i < parts2.Length; i++)
                {
                    if (parts2[i].Length > 6)
                        sb.Append(parts2[i]);
                    else
                        sb.Append(new string(' ', 6 - parts2[i].Length) + parts2[i]);
                }

                string vEachSql = sb.ToString();
                // Rows newer than the server are skipped. With server 12.2 and rows 11.0, 12.1 and
                // 19.0, 19.0 is skipped and 12.1 is chosen over 11.0. Because maxVersion starts
                // empty, the first eligible row always passes the comparison below.
                if (String.Compare(myVersion, vEachSql) < 0)
                    continue;

                // The comparison is strict, so of two rows with the same version the one read
                // first is kept.
                if (String.Compare(maxVersion, vEachSql) < 0)
                {
                    maxVersion = vEachSql;
                    // Only the exact value Y marks the text as encrypted.
                    if (rowI["ENCRYPTYN"].ToString() == "Y")
                        maxSqlCmd = Big2SecurityManager.SymmetricDecrypt(rowI["SYSSQLCMD"].ToString(), "Job", "EncCmd", "SQLCMD_KEY_PLACEHOLDER");
                    else
                        maxSqlCmd = rowI["SYSSQLCMD"].ToString();

                }
            }

            // No eligible row, or an empty text on the chosen row, ends in an exception naming the
            // sql id and server version.
            if (maxSqlCmd.Length < 1)
            {
                throw new Big2Exception("Sys-DBIO", "Not Found System SqlId[" + sqlId + "][" + version + "]");
            }


            if (argValues != null)
            {
                foreach (KeyValuePair<string, string> itemI in argValues)
                {
                    // Plain text replacement. Unlike GetSQLCommand, no {is_...} compilation or
                    // dialect conversion is done here.
                    maxSqlCmd = maxSqlCmd.Replace("{" + itemI.Key + "}", itemI.Value);
                }
            }

            cmdObj.DataProvider.DbioExecuteQuery(dt, maxSqlCmd, columnValues, cmdObj);
            cmdObj.EndProc();

        }
        #endregion

        // 半角地のみとするのは、エラーID → 一緒に出力するSQLテキスト箇所 特定のため
        private static string MakeSqlIDComment(string tableId, string sqlId)
        {
            // For table T and sql id S this yields '-- SQLID = T.S' followed by a newline.
            return "-- SQLID = " + tableId + "." + sqlId + "\n";
        }

        #region - SetHash -
        /// <summary>
        /// Stamps MODIFYPROTECTHASH on each Added or Modified row of a table that has that column.
        /// Other tables and rows are left as they are.
        /// </summary>
        private static void SetHash(DataTable table)
        {
            if (table.Columns.Contains("MODIFYPROTECTHASH"))
            {
                DataColumn column = table.Columns["MODIFYPROTECTHASH"];

                // The hash input is the bytes of each non-null column other than the hash column,
                // in column order with nothing between them: byte arrays as they are, other values
                // as their UTF-8 ToString text. DateTime values are left out, so a change to a
                // date column alone does not change the hash.
                MD5 md5 = MD5.Create();

                foreach (System.Data.DataRow row in table.Rows)
                {
                    switch (row.RowState)
                    {
                        case DataRowState.Added:
                        case DataRowState.Modified:
                            using (MemoryStream stm = new MemoryStream())
                            {
                                byte[] bValue;
                                int columnIndex = -1;
                                System.Text.StringBuilder sb = new StringBuilder();
                                for (int i = 0; i < table.Columns.Count; i++)
                                {
                                    if (table.Columns[i] != column)
                                    {
                                        if (row.IsNull(i) == false && !(row[i] is DateTime))
                                        {

                                            if (row[i] is byte[])
                                            {
                                                bValue = (byte[])row[i];
                                            }
                                            else
                                            {
                                                bValue = System.Text.Encoding.UTF8.GetBytes(row[i].ToString());
                                            }
                                            stm.Write(bValue, 0, bValue.Length);
                                        }
                                    }
                                    else
                                    {
                                        columnIndex = i;
                                    }
                                }
                                // Stored as Base64 of the 16-byte MD5, which is always 24
                                // characters. columnIndex has been set by the loop because the
                                // column is known to exist.
                                row[columnIndex] = Convert.ToBase64String(md5.ComputeHash(stm.ToArray()));
                            }
                            break;
                    }
                }
            }
        }
        #endregion

        #region - CheckHash -
        /// <summary>
        /// Recomputes the hash the same way SetHash does, for every row regardless of its state,
        /// and returns false at the first row whose stored value differs. A table without the
        /// column, or with no rows, passes.
        /// </summary>
        internal static bool CheckHash(DataTable table)
        {
            if (table.Columns.Contains("MODIFYPROTECTHASH"))
            {
                DataColumn column = table.Columns["MODIFYPROTECTHASH"];

                MD5 md5 = MD5.Create();

                foreach (System.Data.DataRow row in table.Rows)
                {
                    using (MemoryStream stm = new MemoryStream())
                    {
                        byte[] bValue;
                        int columnIndex = -1;
                        System.Text.StringBuilder sb = new StringBuilder();
                        for (int i = 0; i < table.Columns.Count; i++)
                        {
                            if (table.Columns[i] != column)
                            {
                                if (row.IsNull(i) == false && !(row[i] is DateTime))
                                {

                                    if (row[i] is byte[])
                                    {
                                        bValue = (byte[])row[i];
                                    }
                                    else
                                    {
                                        bValue = System.Text.Encoding.UTF8.GetBytes(row[i].ToString());
                                    }
                                    stm.Write(bValue, 0, bValue.Length);
                                }
                            }
                            else
                            {
                                columnIndex = i;
                            }
                        }
                        string hash = Convert.ToBase64String(md5.ComputeHash(stm.ToArray()));
                        // ToString turns a DBNull hash into an empty string, which never equals a
                        // Base64 MD5.
                        if (hash != row[columnIndex].ToString())
                            return false;
                    }
                }
            }

            return true;
        }
        #endregion

        #region - GetSQLCommand -
        /// <summary>
        /// Looks up the job's SQL text by table, statement id and DBMS type, falling back to
        /// Common. It then decrypts the text when marked, replaces {name} markers from argValues,
        /// converts Common text to the caller's dialect, and compiles {is_name} markers to true or
        /// false according to whether colValues holds name. Lookups go through the
        /// SYSJOBTABLESQLCMD SelectKey4 cache, and database reads on a miss run outside the
        /// object's transaction.
        /// </summary>
        private static string GetSQLCommand(
            string jobId, string tableId, string sqlId, string dbmsTypeCd,
            Dictionary<string, string> argValues, Dictionary<string, object> colValues, Big2DBObject obj)
        {
            // Keeps the requested dialect, since dbmsTypeCd may be switched to Common below and
            // the conversion needs the original.
            string confDbms = dbmsTypeCd;

            // 分散トランザクションに参加しないよう、一時的に退避
            obj.PushConnections();

            try
            {

                // システム参照のキャッシュを検索
                Big2CacheSqlCommand cacheSqlCommand = Big2DBIOManager.GetCacheSqlCommand("Sys", "SYSJOBTABLESQLCMD", "SelectKey4");
                // Without this cache registration no SQL text can be resolved at all.
                if (cacheSqlCommand == null)
                    throw new Big2Exception("Sys-CacheDBIO", "Is Not Use Cache Table[Sys,SYSJOBTABLESQLCMD,SelectKey4");

                // Cache key. DBMSTYPECD is overwritten in place on fallback, so the same
                // dictionary serves both lookups.
                Dictionary<string, object> columnValues = new Dictionary<string, object>();
                columnValues.Add("JOBID", jobId);
                columnValues.Add("TABLEID", tableId);
                columnValues.Add("SQLID", sqlId);
                columnValues.Add("DBMSTYPECD", dbmsTypeCd);

                DataTable rsTable = null;

                // A null row set means the key was never read. A row set with no rows means it was
                // read and found empty, which sends the lookup on to the Common key.
                Big2CacheRowSet cacheRowSet = cacheSqlCommand.GetCacheRowSet(columnValues);
                if (cacheRowSet != null)
                {
                    rsTable = cacheRowSet.Table;
                    if (rsTable == null || rsTable.Rows.Count < 1)
                    {
                        dbmsTypeCd = "Common";
                        columnValues["DBMSTYPECD"] = dbmsTypeCd;
                        cacheRowSet = cacheSqlCommand.GetCacheRowSet(columnValues);
                        if (cacheRowSet != null)
                        {
                            rsTable = cacheRowSet.Table;
                        }
                    }
                }


                // なければ、読み込むしかない
                if (rsTable == null || rsTable.Rows.Count < 1)
                {
                    // Reached when nothing usable was cached. dbmsTypeCd is whatever the cache
                    // step left: the requested type, or Common if the requested type was cached
                    // empty and Common was not cached yet.
                    Dictionary<string, object> readColumnValues = new Dictionary<string, object>();
                    readColumnValues.Add("JOBID__TYPE_VARCHAR", jobId);
                    readColumnValues.Add("TABLEID__TYPE_VARCHAR", tableId);
                    readColumnValues.Add("SQLID__TYPE_VARCHAR", sqlId);
                    readColumnValues.Add("DBMSTYPECD__TYPE_VARCHAR", dbmsTypeCd);

                    // The statement's parameter style is chosen by the system provider, not by the
                    // job's provider.
                    string sqlStr = GetSQLCommandString(Big2DBIOManager.SystemDataProvider);

                    Big2DBCommandObject cmdObj = GetDBCommandObject("Sys", "SYSJOBTABLESQLCMD", null, "GetSQLCommand", obj);
                    rsTable = cmdObj.DataProvider.DbioExecuteQuery(sqlStr, readColumnValues, cmdObj);
                    // The result is cached even when empty, so the next call for the same key does
                    // not go to the database.
                    cacheSqlCommand.AddRowSet(columnValues, rsTable);
                    cmdObj.EndProc();

                    // Second chance for the Common text, from the cache first and from the
                    // database otherwise. A request for a DBMS type with no row of its own ends
                    // here with dbmsTypeCd set to Common.
                    if ((rsTable == null || rsTable.Rows.Count < 1) && dbmsTypeCd != "Common")
                    {
                        // サブテーブルの時は、コモンを参照する。
                        dbmsTypeCd = "Common";
                        columnValues["DBMSTYPECD"] = dbmsTypeCd;

                        cacheRowSet = cacheSqlCommand.GetCacheRowSet(columnValues);
                        if (cacheRowSet != null)
                        {
                            rsTable = cacheRowSet.Table;
                        }
                        else
                        {

                            readColumnValues = new Dictionary<string, object>();
                            readColumnValues.Add("JOBID__TYPE_VARCHAR", jobId);
                            readColumnValues.Add("TABLEID__TYPE_VARCHAR", tableId);
                            readColumnValues.Add("SQLID__TYPE_VARCHAR", sqlId);
                            readColumnValues.Add("DBMSTYPECD__TYPE_VARCHAR", dbmsTypeCd);

                            sqlStr = GetSQLCommandString(Big2DBIOManager.SystemDataProvider);

                            cmdObj = GetDBCommandObject("Sys", "SYSJOBTABLESQLCMD", null, "GetSQLCommand", obj);
                            rsTable = cmdObj.DataProvider.DbioExecuteQuery(sqlStr, readColumnValues, cmdObj);
                            cacheSqlCommand.AddRowSet(columnValues, rsTable);
                            cmdObj.EndProc();

                        }
                    }
                }



                // Exactly one row is required; none or several fall through to the Not Found
                // exception.
                if (rsTable != null && rsTable.Rows.Count == 1)
                {
                    string retStr = null;
                    if (rsTable.Rows[0]["ENCRYPTYN"].ToString() == "Y")
                    {
                        // The decrypted text is kept in the cached table's ExtendedProperties, so
                        // each cached row set is decrypted once. Locking the property collection
                        // and checking again stops two threads from both adding the key.
                        if (rsTable.ExtendedProperties.ContainsKey("EncCmd"))
                        {
                            retStr = (string)rsTable.ExtendedProperties["EncCmd"];
                        }
                        else
                        {
                            lock (rsTable.ExtendedProperties)
                            {
                                if (rsTable.ExtendedProperties.ContainsKey("EncCmd"))
                                {
                                    retStr = (string)rsTable.ExtendedProperties["EncCmd"];
                                }
                                else
                                {
                                    retStr = Big2SecurityManager.SymmetricDecrypt(rsTable.Rows[0]["SQLCMD"].ToString(), "Job", "EncCmd", "SQLCMD_KEY_PLACEHOLDER");
                                    rsTable.ExtendedProperties.Add("EncCmd", retStr);
                                }
                            }
                        }
                    }
                    else
                    {
                        retStr = rsTable.Rows[0]["SQLCMD"].ToString();
                    }

                    // Markers are replaced before dialect conversion, so values passed this way
                    // are converted along with the statement text.
                    if (argValues != null)
                    {
                        foreach (KeyValuePair<string, string> itemI in argValues)
                        {
                            retStr = retStr.Replace("{" + itemI.Key + "}", itemI.Value);
                        }
                    }

                    // Only Common text is converted; text registered for a specific DBMS is used
                    // as written.
                    if (dbmsTypeCd == "Common")
                    {
                        Big2DBDataProvider dbmsProvider = Big2DBIOManager.GetDBDataProvider(confDbms);
                        retStr = dbmsProvider.ConvertCommToNative(retStr);
                    }

                    //-------------------------------
                    // {is_**}の事前コンパイル
                    Dictionary<string, bool> isVars = new Dictionary<string, bool>();

                    // Compiles markers in one left-to-right pass. With colValues holding C but not
                    // B, and no Y in argValues, 'A = {Y} AND {is_B} OR {is_C}' becomes 'A = {Y}
                    // AND false OR true', and B is recorded in isVars.
                    StringBuilder sbCompiled = new StringBuilder();
                    int inPos = 0;

                    while (true)
                    {
                        int ppos = retStr.IndexOf("{", inPos);
                        if (ppos < 0)
                            break;

                        // The first brace is treated as an is_ marker only when it is also the
                        // first '{is_' occurrence. A qpos of -1 sends the brace to the plain
                        // branch.
                        int qpos = retStr.IndexOf("{is_", inPos);
                        if (ppos != qpos)
                        {
                            sbCompiled.Append(retStr.Substring(inPos, ppos - inPos));
                            inPos = ppos;

                            // A brace with no closing '}' stops the scan, and the rest of the text
                            // from that brace is appended unchanged after the loop.
                            int apos = retStr.IndexOf("}", ppos);
                            if (apos < 0)
                                break;

                            string anyStr = retStr.Substring(inPos + 1, apos - (inPos + 1));

                            // Plain markers not found in argValues are written back as they were.
                            if (argValues != null && argValues.ContainsKey(anyStr))
                            {
                                sbCompiled.Append(argValues[anyStr]);
                            }
                            else
                            {
                                sbCompiled.Append("{" + anyStr + "}");
                            }
                            inPos = apos + 1;
                        }
                        else
                        {
                            sbCompiled.Append(retStr.Substring(inPos, qpos - inPos));
                            inPos = qpos;

                            int apos = retStr.IndexOf("}", qpos);
                            if (apos < 0)
                                break;

                            // The name is the text between '{is_' and '}', starting four
                            // characters into the marker.
                            string anyStr = retStr.Substring(inPos + 4, apos - (inPos + 4));

                            if (colValues.ContainsKey(anyStr))
                            {
                                sbCompiled.Append("true");
                            }
                            else
                            {
                                // Each missing name is recorded once, even when its marker appears
                                // several times.
                                if (!isVars.ContainsKey(anyStr))
                                    isVars.Add(anyStr, false);
                                sbCompiled.Append("false");
                            }
                            inPos = apos + 1;
                        }
                    }

                    // ====== 変数は、既に定義されている場合は、nullになり、ここで設定してもうわがかれない筈
                    foreach (string itemI in isVars.Keys)
                    {
                        // Every missing name gets is_name = false in argValues and a DBNull
                        // parameter in colValues, so the caller's dictionaries hold these after
                        // the call. Add throws if a key is already present.
                        if (argValues != null)
                            argValues.Add("is_" + itemI, "false");

                        colValues.Add(itemI, (object)System.DBNull.Value);
                    }

                    // Appends the text after the last handled marker, or from the unclosed brace
                    // onward.
                    sbCompiled.Append(retStr.Substring(inPos));

                    //------------------------------------------
                    // 開発用のコメント出力
                    if (Big2Environment.RunMode == EnumBig2RunMode.Develop)
                    {
                        // Debug output is written only in Develop run mode, and only for jobs
                        // whose id does not start with Sys or Big2.
                        if (!jobId.StartsWith("Sys") && !jobId.StartsWith("Big2"))
                        {
                            string readySQL = sbCompiled.ToString();
                            StringBuilder sb = new StringBuilder();
                            int parsePos = 0;
                            int cmdLen = 0;
                            while (true)
                            {
                                // Walks the text token by token. A token starting with '@' or ':'
                                // whose name is one of the added DBNull parameters is printed as
                                // '' so that the logged SQL shows an empty value. Trim removes a
                                // trailing space, but a token ending in a comma keeps it and is
                                // printed unchanged.
                                parsePos += cmdLen;
                                if (parsePos >= readySQL.Length)
                                    break;

                                cmdLen = GetDebugCmdNextTokenLen(readySQL, parsePos);

                                string cmdStr = readySQL.Substring(parsePos, cmdLen);
                                if (cmdLen > 1 && (cmdStr[0] == '@' || cmdStr[0] == ':') && isVars.ContainsKey(cmdStr.Substring(1).Trim()))
                                    sb.Append("'' ");
                                else
                                    sb.Append(cmdStr);
                            }


                            // Lists the parameters the caller supplied, leaving out the added
                            // DBNull ones.
                            Dictionary<string, object> prmCols = new Dictionary<string, object>();
                            if (colValues != null)
                            {
                                foreach (KeyValuePair<string, object> itemI in colValues)
                                {
                                    if (isVars.ContainsKey(itemI.Key) == false)
                                        prmCols.Add(itemI.Key, itemI.Value);
                                }
                            }

                            System.Diagnostics.Debug.WriteLine("*** JobId[" + jobId + "] SqlId [" + sqlId + "] ***");
                            System.Diagnostics.Debug.WriteLine(sb.ToString());

                            if (prmCols.Count > 0)
                            {
                                System.Diagnostics.Debug.WriteLine("--- Parameter Count[" + colValues.Count.ToString() + "] ---");
                                foreach (KeyValuePair<string, object> itemI in prmCols)
                                {
                                    // デバッグモードで参照している文字列がなにを参照しているか確認できるように、テーブル名、カラム名が入るように
                                    System.Diagnostics.Debug.WriteLine(itemI.Key + " : [" + (itemI.Value == null ? "" : itemI.Value.ToString()) + "]");
                                }
                            }
                            System.Diagnostics.Debug.WriteLine("");
                        }

                    }
                    //------------------------------------------
                    return sbCompiled.ToString();
                }

                throw new Big2Exception("Sys-DBIO", "Not Found Job[" + jobId + "] Table[" + tableId + "] SqlId[" + sqlId + "]");

            }
            finally
            {
                // 退避した接続情報を戻す
                obj.PopConnections();
            }
        }

        /// <summary>
        /// Length of the token at startPos up to the next space, comma, tab, CR or LF, plus that
        /// delimiter when one is found. For 'A, B' it returns 2 ('A,') at position 0, then 1 (' ')
        /// at position 2. At the end of the text it returns the remaining length, so the caller's
        /// loop always advances while text remains.
        /// </summary>
        private static int GetDebugCmdNextTokenLen(string strCmdToken, int startPos)
        {
            int cmdLen = 0;
            while ((cmdLen + startPos) < strCmdToken.Length)
            {
                char ch = strCmdToken[cmdLen + startPos];
                if (ch == ' ' || ch == ',' || ch == '\t' || ch == '\r' || ch == '\n')
                    break;
                cmdLen++;
            }
            return ((cmdLen + startPos) < strCmdToken.Length) ? cmdLen + 1 : cmdLen;
        }

        /// <summary>
        /// Lookup statement for SYSJOBTABLESQLCMD, with ':' parameter markers for the two listed
        /// DBMS codes and '@' markers for every other type. The parameter names match the keys
        /// GetSQLCommand fills.
        /// </summary>
        private static string GetSQLCommandString(string dbmsTypeCd)
        {
            if (dbmsTypeCd == "Oracle" || dbmsTypeCd == "Brisania")
            {
                return @"
  SELECT JOBID
        ,TABLEID
        ,SQLID
        ,DBMSTYPECD
        ,ID
        ,SQLCMD
        ,ENCRYPTYN
        ,REGISTDATETIME
        ,LASTUPDATEDATETIME
        ,MODIFYPROTECTHASH
    FROM SYSJOBTABLESQLCMD
    WHERE  JOBID        = :JOBID__TYPE_VARCHAR
     AND  TABLEID      = :TABLEID__TYPE_VARCHAR
     AND  SQLID        = :SQLID__TYPE_VARCHAR
     AND  DBMSTYPECD = :DBMSTYPECD__TYPE_VARCHAR
";
            }

            return @"
  SELECT JOBID
        ,TABLEID
        ,SQLID
        ,DBMSTYPECD
        ,ID
        ,SQLCMD
        ,ENCRYPTYN
        ,REGISTDATETIME
        ,LASTUPDATEDATETIME
        ,MODIFYPROTECTHASH
    FROM SYSJOBTABLESQLCMD
    WHERE  JOBID        = @JOBID__TYPE_VARCHAR
     AND  TABLEID      = @TABLEID__TYPE_VARCHAR
     AND  SQLID        = @SQLID__TYPE_VARCHAR
     AND  DBMSTYPECD = @DBMSTYPECD__TYPE_VARCHAR
";
        }

        /// <summary>
        /// Edit-history window query whose parameters match those filled in CheckCacheEdit, with
        /// the same ':' or '@' choice as GetSQLCommandString. The window is start-exclusive and
        /// end-inclusive on the TXDATE and HHMMSS pair, compared as text.
        /// </summary>
        private static string GetSQLStringForCheckCacheEdit(string dbmsTypeCd)
        {
            if (dbmsTypeCd == "Oracle" || dbmsTypeCd == "Brisania")
            {
                return @"
SELECT 
	TXDATE
	,HHMMSS
	,ID
	,TABLEID
	,KEYSTR
	,EDITKINDCD
	,LASTUPDATEDATETIME
	,MODIFYPROTECTHASH
 FROM SYSOPERCACHETABLEEDITHIS
WHERE 
           ( (  ( TXDATE	 =  :STARTDATE__TYPE_VARCHAR	)  AND  ( HHMMSS	 >  :STARTTIME__TYPE_VARCHAR )  ) 
             OR 
             ( TXDATE	 >  :STARTDATE__TYPE_VARCHAR	)  )

   AND  ( (  ( TXDATE	 =  :ENDDATE__TYPE_VARCHAR	)  AND  ( HHMMSS	 <= :ENDTIME__TYPE_VARCHAR  )  )
             OR 
             ( TXDATE	 <  :ENDDATE__TYPE_VARCHAR	)  )
";
            }

            return @"
SELECT 
	TXDATE
	,HHMMSS
	,ID
	,TABLEID
	,KEYSTR
	,EDITKINDCD
	,LASTUPDATEDATETIME
	,MODIFYPROTECTHASH
 FROM SYSOPERCACHETABLEEDITHIS
WHERE 
           ( (  ( TXDATE	 =  @STARTDATE__TYPE_VARCHAR	)  AND  ( HHMMSS	 >  @STARTTIME__TYPE_VARCHAR )  ) 
             OR 
             ( TXDATE	 >  @STARTDATE__TYPE_VARCHAR	)  )

   AND  ( (  ( TXDATE	 =  @ENDDATE__TYPE_VARCHAR	)  AND  ( HHMMSS	 <= @ENDTIME__TYPE_VARCHAR  )  )
             OR 
             ( TXDATE	 <  @ENDDATE__TYPE_VARCHAR	)  )
";

        }
        #endregion


        #endregion

    }

}
