/*
 * Keeps a static registry from a key string to its ConnectorPool, one pool per key. GetOrAdd keeps
 * whichever pool was registered first for a key, so callers have to use the pool it returns. When
 * the application domain unloads or the process exits, every pool is cleared and the registry is
 * emptied.
 */
using System;
using System.Collections.Generic;

namespace ixnefen.connpool
{
    using Brisania.DataAccess.Client;
    using ixnefen.data;

    internal static class PoolManager
    {
        /// <summary>
        /// Guarded by locking on the dictionary itself.
        /// </summary>
        private static Dictionary<string, ConnectorPool> pools;

        static PoolManager()
        {
            pools = new Dictionary<string, ConnectorPool>();
            AppDomain.CurrentDomain.DomainUnload += new EventHandler(CurrentDomain_DomainUnload);
            AppDomain.CurrentDomain.ProcessExit += new EventHandler(CurrentDomain_DomainUnload);
        }

        private static void CurrentDomain_DomainUnload(object sender, EventArgs e)
        {
            ClearAll();
        }

        internal static bool TryGetValue(string key, out ConnectorPool pool)
        {
            lock (pools)
            {
                // Returns on the first pass whenever the key is present; an empty dictionary
                // yields false.
                for (int i = 0; i < pools.Count; ++i)
                {
                    if (pools.ContainsKey(key) == true)
                    {
                        pool = pools[key];
                        return true;
                    }
                }

                pool = null;
                return false;
            }
        }

        internal static ConnectorPool GetOrAdd(string key, ConnectorPool pool)
        {
            lock (pools)
            {
                ConnectorPool result;
                // Monitor locks are reentrant, so calling TryGetValue here, which locks pools
                // again, does not deadlock.
                if (TryGetValue(key, out result) == true)
                {
                    return result;
                }

                pools.Add(key, pool);
                return pool;
            }
        }

        // close all IxneFen-Connector
        internal static void Clear(string connStr)
        {
            if (connStr == null)
            {
                return;
            }

            ConnectorPool conPool;
            if (TryGetValue(connStr, out conPool) == true)
            {
                conPool.clear();
            }
        }

        /// <summary>
        /// Closes all connectors of every pool and then drops the pools, so later lookups find
        /// none; Reset runs the same steps under the registry lock.
        /// </summary>
        internal static void ClearAll()
        {
            if (pools.Count == 0)
            {
                return;
            }

            foreach (KeyValuePair<string, ConnectorPool> item in pools)
            {
                item.Value.clear();
            }

            pools.Clear();
        }

        internal static void Reset()
        {
            lock (pools)
            {
                ClearAll();
            }
        }
    }
}
