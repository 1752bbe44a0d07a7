/*
 * Models database connection settings and how they are routed per job. A read-only record holds
 * the database ID, provider name and connection string. A job holds a default connection plus
 * per-table overrides keyed by table ID. A queue job maps table IDs to the ETL job they were
 * computed from. Tables are registered with AddTable before lookups, and the first registration
 * for a table ID is kept. Both lookups fall back to a job-level value when the table ID has no
 * entry.
 */
using System.Collections.Generic;
using System.Data.Common;
using FenlaVan;
using FenlaVan.Common.Manager;

namespace FenlaVan.Common.Conf
{
    /// <summary>
    /// DB接続情報。
    /// 各情報は必ずNullにならない
    /// DBIDが同じ場合、ProviderとConnectionStringも同じであることを取得先が保証する
    /// </summary>
    internal class Big2DBConnInfo
    {
        internal Big2DBConnInfo(string dbid, string provider, string connectString)
        {
            DBID = dbid;
            DataProviderName = provider;
            ConnectionString = connectString;
        }

        /// <summary>データベースID</summary>
        internal string DBID { get; private set; }
        /// <summary>プロバイダ名称</summary>
        internal string DataProviderName { get; private set; }
        /// <summary>接続文字列</summary>
        internal string ConnectionString { get; private set; }
    }

    /// <summary>
    /// ジョブのDB接続情報
    /// </summary>
    internal class Big2DBConnJob
    {
        internal Big2DBConnJob(string jobId, string dbid, Big2DBConnInfo dbConnInfo)
        {
            JobId = jobId;
            DBConnInfo = dbConnInfo;
            Tables = new Dictionary<string, Big2DBConnJobTable>();
        }

        /// <summary>ジョブID</summary>
        internal string JobId { get; private set; }
        /// <summary>DB接続情報</summary>
        internal Big2DBConnInfo DBConnInfo { get; private set; }
        /// <summary>テーブルキー：テーブルID</summary>
        private Dictionary<string, Big2DBConnJobTable> Tables { get; set; }

        internal void AddTable(Big2DBConnJobTable dbConnJobTable)
        {
            // A duplicate table ID is ignored silently, not replaced, so the first entry added for
            // that ID stays in effect.
            if (!Tables.ContainsKey(dbConnJobTable.TableId))
            {
                Tables.Add(dbConnJobTable.TableId, dbConnJobTable);
            }
        }

        /// <summary>
        /// DB接続情報を返す
        /// </summary>
        /// <param name="tableId">テーブルID</param>
        /// <returns>テーブルIDで個別指定が無ければジョブ全体のDB接続情報。</returns>
        internal Big2DBConnInfo GetDBConnInfo(string tableId)
        {
            Big2DBConnInfo connInfo = null;

            // Dictionary lookups throw ArgumentNullException for a null key, so tableId must not
            // be null.
            if (Tables.ContainsKey(tableId))
            {
                connInfo = Tables[tableId].DBConnInfo;
                // A registered table whose connection info is null also falls back to the job-wide
                // one. For example, with job info A and "T1" registered with B, "T1" gives B,
                // while "T2" or a null-info table gives A.
                if (connInfo != null) return connInfo;
            }

            return DBConnInfo;
        }
    }

    internal class Big2DBConnJobTable
    {
        internal Big2DBConnJobTable(string tableId, string dbid)
        {
            TableId = tableId;
            // The connection info is resolved once, when the table entry is built. If it comes
            // back null, Big2DBConnJob.GetDBConnInfo uses the job-wide info instead.
            DBConnInfo = Big2DBIOManager.GetDBConnInfo(dbid);
        }

        /// <summary>テーブルID</summary>
        internal string TableId { get; private set; }
        /// <summary>DB接続情報</summary>
        internal Big2DBConnInfo DBConnInfo { get; private set; }
    }

    /// <summary>
    /// キューのジョブ情報
    /// </summary>
    internal class Big2DBViewJob
    {
        internal Big2DBViewJob(string jobId)
        {
            JobId = jobId;
            Tables = new Dictionary<string, Big2DBViewJobTable>();
        }

        /// <summary>ジョブID</summary>
        internal string JobId { get; private set; }
        /// <summary>テーブルキー：テーブルID</summary>
        private Dictionary<string, Big2DBViewJobTable> Tables { get; set; }

        internal void AddTable(Big2DBViewJobTable dbViewJobTable)
        {
            // As with connection jobs, the first entry for a table ID is kept and later duplicates
            // are dropped.
            if (!Tables.ContainsKey(dbViewJobTable.TableId))
            {
                Tables.Add(dbViewJobTable.TableId, dbViewJobTable);
            }
        }

        /// <summary>
        /// キューにある計算元ETLジョブIDを返す
        /// </summary>
        /// <returns>テーブルIDで個別指定が無ければジョブ全体の計算元ETLジョブID</returns>
        internal string GetDBOrgJobId(string tableId)
        {
            // Unlike the connection lookup, a registered table's OrgJobId is returned even if it
            // is null; only an unregistered table ID yields this job's JobId.
            if (Tables.ContainsKey(tableId))
            {
                return Tables[tableId].OrgJobId;
            }
            else
                return JobId;
        }
    }

    internal class Big2DBViewJobTable
    {
        internal Big2DBViewJobTable(string jobId, string tableId, string orgJobId)
        {
            JobId = jobId;
            TableId = tableId;
            OrgJobId = orgJobId;
        }

        /// <summary>ジョブID</summary>
        internal string JobId { get; private set; }
        /// <summary>テーブルID</summary>
        internal string TableId { get; private set; }
        /// <summary>計算元ETLジョブID</summary>
        internal string OrgJobId { get; private set; }
    }
}
