/*
 * Holds the cached commands of one table, keyed by SqlID, together with the ordered primary-key
 * list that every command uses to build its keys. Commands are created on demand through the
 * private lookup and afterwards found through the public one. UpdateCache hands a changed row to
 * each command so it can drop its matching entry. Clone copies the table for another job,
 * optionally with all commands and their row sets.
 */
using FenlaVan.Common;
using FenlaVan.Data;
using FenlaVan.Core;
using FenlaVan.Core.Document;
using System.Collections.Generic;
using System.Linq;

namespace FenlaVan.Common.Cache
{
    public class Big2CacheTable
    {
        public Big2CacheJob CacheJob { get; private set; }
        public string TableId { get;private set; }
        /// <summary>
        /// Order matters: commands build their keys from the leading columns of this list.
        /// </summary>
        public List<string> PrimaryKeys {get; private set; }

        private Dictionary<string, Big2CacheSqlCommand> _CacheSqlCommands = null;
        internal Dictionary<string, Big2CacheSqlCommand> CacheSqlCommands
        {
            get
            {
                if( _CacheSqlCommands == null)
                {
                    _CacheSqlCommands = new Dictionary<string, Big2CacheSqlCommand>();
                }
                return _CacheSqlCommands;
            }
        }

        internal Big2CacheTable(Big2CacheJob cacheJob, string tableId, List<string> listCol)
        {
            CacheJob = cacheJob;
            TableId = tableId;
            PrimaryKeys = listCol;
        }
        /// <summary>
        /// Returns null when no command for sqlId has been created yet; it never creates one.
        /// </summary>
        public Big2CacheSqlCommand GetCacheSqlCommand(string sqlId)
        {
            if( CacheSqlCommands.ContainsKey( sqlId))
            {
                return CacheSqlCommands[sqlId];
            }
            else
            {
                return null;
            }
        }
        /// <summary>
        /// Checks once without the lock and again inside it, so two threads asking for the same new
        /// sqlId do not both call Add, which throws on a duplicate key. A sqlId not of the
        /// SelectKeyN form throws in the command constructor.
        /// </summary>
        private Big2CacheSqlCommand GetCacheSqlCommand(string sqlId, Big2DBObject obj)
        {
            if (CacheSqlCommands.ContainsKey(sqlId))
            {
                return CacheSqlCommands[sqlId];
            }
            else
            {
                lock (CacheSqlCommands)
                {
                    if (CacheSqlCommands.ContainsKey(sqlId))
                    {
                        return CacheSqlCommands[sqlId];
                    }
                    else
                    {
                        var csc = new Big2CacheSqlCommand(this, sqlId);
                        CacheSqlCommands.Add(sqlId, csc);
                        return csc;
                    }
                }
            }
        }

        /// <summary>
        /// Only commands whose KeyCnt does not exceed the number of primary keys are invalidated,
        /// and the lock is held for the whole loop.
        /// </summary>
        internal void UpdateCache( Big2CacheCandidateRow cacheCandidateRow)
        {
            lock( CacheSqlCommands)
            {
                foreach (Big2CacheSqlCommand cscItem in CacheSqlCommands.Values)
                {
                    if (cscItem.KeyCnt <= PrimaryKeys.Count)
                        cscItem.UpdateCache( cacheCandidateRow);
                }
            }
        }
        internal Big2CacheTable Clone( Big2CacheJob cacheJob)
        {
            return Clone( cacheJob, false);
        }
        /// <summary>
        /// The clone shares this table's PrimaryKeys list instance. A deep clone also copies each
        /// command together with its row sets.
        /// </summary>
        internal Big2CacheTable Clone( Big2CacheJob cacheJob, bool deep)
        {
            Big2CacheTable newObj = new Big2CacheTable( cacheJob, TableId, PrimaryKeys);
            
            if( deep)
            {
                foreach (Big2CacheSqlCommand oriObj in CacheSqlCommands.Values)
                {
                    Big2CacheSqlCommand newCacheSqlCommand = oriObj.Clone( newObj, deep);
                    newObj.CacheSqlCommands.Add( newCacheSqlCommand.SqlID, newCacheSqlCommand);
                }
            }
            return newObj;
        }
    }
}
