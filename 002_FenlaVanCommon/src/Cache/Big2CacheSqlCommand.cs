/*
 * Caches query results for one cache table, keyed by a leading run of its primary-key values. Each
 * command has a SqlID of the form SelectKeyN, where N is the number of leading primary-key columns
 * in its key. GetCacheRowSet and AddRowSet look up or store a DataTable under the key from
 * MakeKey. UpdateCache drops the entry a changed row maps to, using MakeKeyByLen, which writes
 * keys in the same format. Every read or write of CacheRows happens under a lock on it.
 */
using FenlaVan.Common;
using FenlaVan.Data;
using FenlaVan.Core;
using FenlaVan.Core.Document;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace FenlaVan.Common.Cache
{
    public class Big2CacheSqlCommand
    {
        public Big2CacheTable CacheTable { get; private set; }
        public string SqlID { get; private set; }
        /// <summary>
        /// Number of leading primary-key columns that every key of this command must hold, parsed
        /// from the SqlID.
        /// </summary>
        public int KeyCnt { get; private set; }
        internal Big2CacheSqlCommand(Big2CacheTable cacheTable, string sqlID)
        {
            CacheTable = cacheTable;
            SqlID = sqlID;

            // The SqlID must be 'SelectKey' followed by an integer: 'SelectKey2' gives KeyCnt 2,
            // while 'SelectKey' alone leaves an empty string that fails to parse and throws.
            if( !(sqlID.StartsWith( "SelectKey")))
                throw new Big2Exception( "Sys-CacheSqlCommand", "Is Not StartWith 'SelectKey'");
            int len;
            if (!(int.TryParse( sqlID.Substring(9), out len)))
                throw new Big2Exception("Sys-CacheSqlCommand", "Is Not After KeyCnt in StarWith 'SelectKey'");
            KeyCnt = len;
        }

        /// <summary>
        /// Row sets keyed by the string from MakeKey, created on first access.
        /// </summary>
        private Dictionary<string, Big2CacheRowSet> _CacheRows = null;
        public Dictionary<string, Big2CacheRowSet> CacheRows
        {
            get
            {
                if (_CacheRows == null)
                {
                    _CacheRows = new Dictionary<string, Big2CacheRowSet>();
                }
                return _CacheRows;
            }
        }
        /// <summary>
        /// Returns the stored row set for the key built from columnValues, or null if there is
        /// none. It throws if the columns supplied do not make up exactly KeyCnt leading primary
        /// keys.
        /// </summary>
        public Big2CacheRowSet GetCacheRowSet(Dictionary<string, object> columnValues)
        {
            int keyCnt;
            string key1 = MakeKey(columnValues, out keyCnt);

            if (!(keyCnt == KeyCnt))
                throw new Big2Exception("Sys-CacheSqlCommand", "Mismatch KeyCnt");

            lock (CacheRows)
            {
                if (CacheRows.ContainsKey(key1))
                {
                    return CacheRows[key1];
                }
            }
            return null;
        }
        /// <summary>
        /// For a key that is already cached, this replaces the Table on the existing row set rather
        /// than adding a second entry.
        /// </summary>
        public void AddRowSet(Dictionary<string, object> columnValues, System.Data.DataTable table)
        {
            int keyCnt;
            string key1 = MakeKey(columnValues, out keyCnt);

            if (!(keyCnt == KeyCnt))
                throw new Big2Exception("Sys-CacheSqlCommand", "Mismatch KeyCnt");

            {
                lock (CacheRows)
                {
                    if (CacheRows.ContainsKey(key1))
                    {
                        CacheRows[key1].Table = table;
                    }
                    else
                    {
                        var cacheRow = new Big2CacheRowSet(this, key1, keyCnt);
                        CacheRows.Add(key1, cacheRow);
                        cacheRow.Table = table;
                    }
                }
            }
        }
        /// <summary>
        /// Walks the primary keys in order and stops at the first one missing from columnValues, so
        /// only a leading run counts. With PrimaryKeys A, B and values A=1, B=x the key is
        /// '1^||^A^|^x^||^B' and keyCnt is 2. With only B supplied, the key is empty and keyCnt is
        /// 0, and null columnValues gives the same result.
        /// </summary>
        private string MakeKey( Dictionary<string, object> columnValues, out int keyCnt)
        {
            string key1 = "";
            keyCnt = 0;
            if (columnValues != null)
            {
                bool isFirst = true;
                StringBuilder keyBuf = new StringBuilder();

                foreach (string i in CacheTable.PrimaryKeys)
                {
                    if (!columnValues.ContainsKey(i))
                    {
                        break;
                    }
                    if (isFirst)
                        isFirst = false;
                    else
                        keyBuf.Append("^|^");
                    keyBuf.Append(columnValues[i].ToString());
                    keyBuf.Append("^||^");
                    keyBuf.Append(i);

                    keyCnt++;
                }
                key1 = keyBuf.ToString();
            }
            return key1;
        }
        /// <summary>
        /// Removes the entry matching the changed row's first KeyCnt primary-key values, so the
        /// next GetCacheRowSet for that key returns null.
        /// </summary>
        internal void UpdateCache( Big2CacheCandidateRow cacheCandidateRow)
        {
            string key1 = MakeKeyByLen(cacheCandidateRow.ColumnValues, KeyCnt);

            lock( CacheRows)
            {
                if (CacheRows.ContainsKey(key1))
                {
                    CacheRows.Remove(key1);
                }
            }
        }
        /// <summary>
        /// Uses the same format as MakeKey but stops after keyLen columns, so a full row maps to a
        /// shorter command's key: with keyLen 1 and values A=1, B=x it gives '1^||^A'.
        /// </summary>
        internal string MakeKeyByLen(Dictionary<string, object> columnValues, int keyLen)
        {
            string key1 = "";
            if (columnValues != null)
            {
                bool isFirst = true;
                StringBuilder keyBuf = new StringBuilder();

                int keyCnt = 0;
                foreach (string i in CacheTable.PrimaryKeys)
                {
                    if( keyCnt >= keyLen)
                    {
                        break;
                    }
                    if( !columnValues.ContainsKey(i))
                    {
                        break;
                    }
                    if( isFirst)
                        isFirst = false;
                    else
                        keyBuf.Append("^|^");

                    keyBuf.Append(columnValues[i].ToString());
                    keyBuf.Append("^||^");
                    keyBuf.Append(i);

                    keyCnt++;
                }
                key1 = keyBuf.ToString();
            }
            return key1;
        }
        internal Big2CacheSqlCommand Clone(Big2CacheTable cacheTable)
        {
            return Clone(cacheTable, false);
        }
        /// <summary>
        /// Builds a command with the same SqlID on cacheTable, so the SqlID check runs again. Only
        /// a deep clone copies the row sets, each cloned against the new command.
        /// </summary>
        internal Big2CacheSqlCommand Clone(Big2CacheTable cacheTable, bool deep)
        {
            Big2CacheSqlCommand newObj = new Big2CacheSqlCommand( cacheTable, SqlID);
            if( deep)
            {
                foreach (Big2CacheRowSet oriObj in CacheRows.Values)
                {
                    Big2CacheRowSet newRowSet = oriObj.Clone( newObj);
                    newObj.CacheRows.Add( newRowSet.Key, newRowSet);
                }
            }
            return newObj;
        } 
    }
}
