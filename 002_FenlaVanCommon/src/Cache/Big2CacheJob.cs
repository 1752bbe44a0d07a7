/*
 * Keeps a job identifier with a lazily created map of cache tables keyed by string, looks tables
 * up by id, and copies itself shallowly or deeply. A deep copy clones every table against the new
 * job, so each copied table points back to its new owner.
 */
using FenlaVan.Common;
using FenlaVan.Data;
using FenlaVan.Core;
using FenlaVan.Core.Document;
using System.Collections.Generic;

namespace FenlaVan.Common.Cache
{
    public class Big2CacheJob
    {
        public string JobId { get; private set; }
        internal Big2CacheJob(string jobId)
        {
            JobId = jobId;
        }

        /// <summary>
        /// This stays null until CacheTables is first read; that getter creates the empty map, so
        /// callers never see null.
        /// </summary>
        private Dictionary<string, Big2CacheTable> _CacheTables = null;
        internal Dictionary<string, Big2CacheTable> CacheTables
        {
            get
            {
                if (_CacheTables == null)
                {
                    _CacheTables = new Dictionary<string, Big2CacheTable>();
                }
                return _CacheTables;
            }
        }
        public Big2CacheTable GetCacheTable(string tableId)
        {
            // Reading CacheTables here creates the map if needed, and an unknown id returns null
            // rather than throwing.
            if (CacheTables.ContainsKey(tableId))
            {
                return CacheTables[tableId];
            }
            else
            {
                return null;        
            }
        }

        internal Big2CacheJob Clone()
        {
            return Clone( false);
        }
        /// <summary>
        /// A shallow copy keeps only JobId and starts with no tables. A deep copy rebuilds the map
        /// from each cloned table's own TableId.
        /// </summary>
        internal Big2CacheJob Clone( bool deep)
        {
            Big2CacheJob newObj = new Big2CacheJob(JobId);

            if( deep)
            {
                foreach (Big2CacheTable oriObj in CacheTables.Values)
                {
                    Big2CacheTable newCacheTable = oriObj.Clone( newObj, deep);
                    newObj.CacheTables.Add( newCacheTable.TableId, newCacheTable);
                }
            }
            return newObj;
        }
    }
}
