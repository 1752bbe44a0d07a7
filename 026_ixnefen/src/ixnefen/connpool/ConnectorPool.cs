/*
 * Keeps a bounded set of TbConnector objects for one connection setting, counts how many are idle
 * and busy, and hands them to BrisaniaConnection callers. init fills the pool up to the minimum
 * size and stores the connection that later growth and connector rebuilding use, so it has to run
 * before incrConnector or release. Callers first try tryAllocateConnector. When that fails,
 * incrConnector adds up to incrSize connectors, or at the maximum it queues the caller and polls
 * until release hands a connector straight to the oldest waiter. The first release starts a timer
 * that closes idle connectors down toward the minimum, and a per-transaction dictionary tracks
 * connectors enlisted in System.Transactions transactions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;
using System.Transactions;
using System.Threading;
using System.Timers;

using Brisania.DataAccess.Client;

using ixnefen.err;

namespace ixnefen.connpool
{
    using ixnefen.data;

    internal sealed class ConnectorPool
    {
        /// <summary>
        /// Signature used to call waitIdleConnector; the ref parameter lets the wait see the
        /// connector that release assigns to the queued connection.
        /// </summary>
        private delegate TbConnector waitHandle(ref BrisaniaConnection connection, DateTime exhaustTime);

        /// <summary>
        /// Counters shared across threads and changed through Interlocked, so they are fields that
        /// can be passed by ref; idle plus busy tracks the connectors the pool counts.
        /// </summary>
        internal struct PoolState
        {
            internal bool initialized;
            /// <summary>
            /// Set by the first release so that the shrink timer is created only once.
            /// </summary>
            internal bool isReleased;
            internal int idle;
            internal int busy;
        }

        internal ConnectionInfo connInfo;

        // store to get new connection
        private BrisaniaConnection conn;

        private readonly int maxSize;
        private readonly int minSize;
        /// <summary>
        /// Upper bound on the number of connectors one timer tick of decrIdleConnector may close.
        /// </summary>
        private readonly int decrSize;
        /// <summary>
        /// Number of connectors incrConnector tries to add in one growth step.
        /// </summary>
        private readonly int incrSize;

        /// <summary>
        /// Maximum time waitIdleConnector polls before it gives up, taken as seconds from
        /// ConnectionTimeout.
        /// </summary>
        private readonly TimeSpan timeout;
        /// <summary>
        /// In seconds; this is both the shrink timer interval and the minimum age, counted from
        /// releaseTime, before idle connectors are closed.
        /// </summary>
        private const int idleLifetime = 180;

        private readonly List<TbConnector> connectors = null;
        /// <summary>
        /// FIFO of connections waiting for a connector; release assigns a returned connector to the
        /// head of the queue.
        /// </summary>
        private readonly Queue<BrisaniaConnection> waitingConnections = null;
        /// <summary>
        /// Guarded by its own lock, separate from the lock on the connectors list.
        /// </summary>
        private readonly Dictionary<Transaction, List<TbConnector>> enlistedConnectors = new Dictionary<Transaction, List<TbConnector>>();

        private PoolState poolState;

        private System.Timers.Timer decrTimer;
        /// <summary>
        /// Stays MaxValue until the first release sets it.
        /// </summary>
        internal DateTime releaseTime = DateTime.MaxValue;

        internal ConnectorPool(ConnectionInfo connectionInfo, string connectionString)
        {
            // Equal sizes are allowed, which gives a fixed-size pool.
            if (connectionInfo.MaxPoolSize < connectionInfo.MinPoolSize)
            {
                throw new ArgumentException("Connection can't have MaxPoolSize under MinPoolSize");
            }

            this.connInfo = connectionInfo;

            this.maxSize = this.connInfo.MaxPoolSize;
            this.minSize = this.connInfo.MinPoolSize;
            this.decrSize = this.connInfo.DecrPoolSize;
            this.incrSize = this.connInfo.IncrPoolSize;
            this.timeout = TimeSpan.FromSeconds(this.connInfo.ConnectionTimeout);

            this.poolState.initialized = false;
            this.poolState.idle = 0;
            this.poolState.busy = 0;

            this.connectors = new List<TbConnector>();
            this.waitingConnections = new Queue<BrisaniaConnection>();
        }

        // ConnectorPool initialization
        internal void init(BrisaniaConnection conn)
        {
            if (true == Debug.TRACE)
            {
                Debug.logMethod(this.GetType().Name, System.Reflection.MethodBase.GetCurrentMethod().Name);
            }

            // This check runs outside the lock, but a second caller adds nothing extra because the
            // while condition under the lock stops once idle reaches minSize.
            if ((poolState.initialized == true))
            {
                return;
            }

            lock (this)
            {
                // With minSize 0 no connector is built, and only the connection is stored.
                while (poolState.idle < minSize)
                {
                    TbConnector connector = conn.PrepareConnector();

                    Interlocked.Increment(ref poolState.idle);
                    this.connectors.Add(connector);
                }

                this.conn = conn;
                poolState.initialized = true;
            }
        }

        /// <summary>
        /// Does not grow the pool; it returns false when the idle count is zero or no non-busy
        /// connector is found. On success it marks the connector busy and moves one count from idle
        /// to busy.
        /// </summary>
        internal bool tryAllocateConnector(BrisaniaConnection conn, out TbConnector connector)
        {
            if (true == Debug.TRACE)
            {
                Debug.logMethod(this.GetType().Name, System.Reflection.MethodBase.GetCurrentMethod().Name);
            }

            lock (this.connectors)
            {
                connector = null;
                if (poolState.idle <= 0)
                {
                    return false;
                }

                foreach (TbConnector item in this.connectors)
                {
                    if (item.isBusy == false)
                    {
                        connector = item;
                        item.isBusy = true;
                        break;
                    }
                }

                if (connector == null)
                {
                    return false;
                }

                Interlocked.Decrement(ref poolState.idle);
                Interlocked.Increment(ref poolState.busy);

                return true;
            }
        }

        internal TbConnector incrConnector(BrisaniaConnection connection)
        {
            if (true == Debug.TRACE)
            {
                Debug.logMethod(this.GetType().Name, System.Reflection.MethodBase.GetCurrentMethod().Name);
            }

            TbConnector connector;
            waitHandle waitConnector = null;

            lock (this.connectors)
            {
                // Example: maxSize 10, incrSize 3 and 8 connectors; the loop adds two and then
                // stops because idle plus busy reaches 10.
                if (connectors.Count < maxSize)
                {
                    for (int i = incrSize; i > 0; i--)
                    {
                        if (poolState.idle + poolState.busy == maxSize)
                        {
                            break;
                        }

                        // Built from the connection stored by init, not from the caller's
                        // connection.
                        connector = conn.PrepareConnector();
                        Interlocked.Increment(ref poolState.idle);
                        this.connectors.Add(connector);
                    }

                    foreach (TbConnector item in this.connectors)
                    {
                        if (item.isBusy == false)
                        {
                            connector = item;
                            item.isBusy = true;
                            Interlocked.Decrement(ref poolState.idle);
                            Interlocked.Increment(ref poolState.busy);

                            return connector;
                        }
                    }
                }
                else if (!(this.connectors.Count <= maxSize))
                {
                    throw new BrisaniaException(TbError.COMM_ERROR, "invalid increase connector request");
                }

                // At the maximum, picks up any connector that was released after
                // tryAllocateConnector failed.
                if (poolState.idle > 0)
                {
                    foreach (TbConnector item in this.connectors)
                    {
                        if (item.isBusy == false)
                        {
                            connector = item;
                            item.isBusy = true;
                            Interlocked.Decrement(ref poolState.idle);
                            Interlocked.Increment(ref poolState.busy);

                            return connector;
                        }
                    }
                }
            }

            // The caller is queued and then polls outside both locks, so release can take them and
            // assign it a connector.
            lock (this.waitingConnections)
            {
                this.waitingConnections.Enqueue(connection);
                waitConnector = new waitHandle(this.waitIdleConnector);
            }

            if (waitConnector != null)
            {
                // The current time is passed as the start of the wait, which the timeout is
                // measured against.
                connector = waitConnector(ref connection, DateTime.UtcNow);
                waitConnector = null;

                if (connector == null)
                {
                    throw new BrisaniaException(TbError.COMM_ERROR, "connection request timed out");
                }

                return connector;
            }
            else
            {
                throw new BrisaniaException(TbError.COMM_ERROR, "invalid connection increment");
            }
        }

        /// <summary>
        /// Polls every 500 ms until release sets connection.connector, or returns null once the
        /// timeout has passed.
        /// </summary>
        private TbConnector waitIdleConnector(ref BrisaniaConnection connection, DateTime exhaustTime)
        {
            if (true == Debug.TRACE)
            {
                Debug.logMethod(this.GetType().Name, System.Reflection.MethodBase.GetCurrentMethod().Name, connection.DatabaseName);
            }

            while (true)
            {
                if (connection.connector != null)
                {
                    if (true == Debug.TRACE)
                    {
                        Debug.logMethod(this.GetType().Name + "connector != null", connection.connector.ixneFen.isXA());
                    }

                    return connection.connector;
                }

                if (true == Debug.TRACE)
                {
                    Debug.log(this.GetType().Name + "connector == null");
                }

                // On timeout the connector is checked again under the queue lock, because release
                // assigns under that same lock. The queue is then rotated once to drop only this
                // connection and keep the others in order. Example: with A, B, C queued and B
                // timing out, the queue becomes A, C.
                if (DateTime.UtcNow - exhaustTime > this.timeout)
                {
                    lock (this.waitingConnections)
                    {
                        if (connection.connector != null)
                        {
                            return connection.connector;
                        }

                        int count = this.waitingConnections.Count;
                        for (int i = 0; i < count; i++)
                        {
                            var waiting = this.waitingConnections.Dequeue();
                            if (!object.ReferenceEquals(waiting, connection))
                            {
                                this.waitingConnections.Enqueue(waiting);
                            }
                        }
                    }
                    return null;
                }

                Thread.Sleep(500);
            }
        }

        /// <summary>
        /// Resets the connector and pings it, replacing it if the ping fails. It then either gives
        /// the connector to the oldest waiter or marks it idle, committing when it is in neither an
        /// XA nor a local transaction.
        /// </summary>
        internal void release(TbConnector connector)
        {
            if (true == Debug.TRACE)
            {
                Debug.logMethod(this.GetType().Name, System.Reflection.MethodBase.GetCurrentMethod().Name);
            }

            lock (this.connectors)
            {
                connector.reset();

                try
                {
                    connector.ixneFen.ping();
                }
                catch
                {
                    try
                    {
                        // Passing false decrements busy, and the replacement below increments it
                        // again, since the new connector takes the released one's place as busy.
                        this.closeConnector(connector, false);

                        connector = new TbConnector(this.conn);
                        connector.Open();

                        Interlocked.Increment(ref poolState.busy);

                        this.connectors.Add(connector);
                    }
                    catch
                    {
                        // If the replacement cannot be opened, the method returns without waking a
                        // waiter or marking anything idle.
                        return;
                    }
                }
            }

            // start the timer for decrementing idle connectors
            if (!poolState.isReleased)
            {
                // releaseTime is set only here, once, so the age check in decrIdleConnector counts
                // from the first release; the timer keeps firing every idleLifetime seconds.
                this.releaseTime = DateTime.UtcNow;
                this.decrTimer = new System.Timers.Timer();
                this.decrTimer.Interval = TimeSpan.FromSeconds(idleLifetime).TotalMilliseconds;

                this.decrTimer.Elapsed += new ElapsedEventHandler(this.decrIdleConnector);
                this.decrTimer.Start();

                poolState.isReleased = true;
            }

            lock (this.waitingConnections)
            {
                // The handed-over connector stays busy and the counters stay unchanged, because
                // ownership passes directly to the waiter.
                if (this.waitingConnections.Count > 0)
                {
                    var pooledConnection = this.waitingConnections.Dequeue();
                    pooledConnection.connector = connector;

                    return;
                }
            }

            lock (this.connectors)
            {
                connector.isBusy = false;
                Interlocked.Increment(ref poolState.idle);
                Interlocked.Decrement(ref poolState.busy);

                // A connector that is not in an XA or local transaction is committed when it goes
                // back to idle.
                if (connector.ixneFen.isXA() == false && connector.ixneFen.isLocalTX == false)
                {
                    connector.ixneFen.commit();
                }
            }
        }

        /// <summary>
        /// Closes the connector, removes it from the list and decrements idle or busy according to
        /// wasIdle. Any failure is rethrown as an SQL exception with the connection-broken code.
        /// </summary>
        private void closeConnector(TbConnector connector, bool wasIdle)
        {
            if (true == Debug.TRACE)
            {
                Debug.logMethod(this.GetType().Name, System.Reflection.MethodBase.GetCurrentMethod().Name);
            }

            try
            {
                connector.close();
                this.connectors.Remove(connector);
                if (wasIdle == true)
                {
                    Interlocked.Decrement(ref poolState.idle);
                }
                else
                {
                    Interlocked.Decrement(ref poolState.busy);
                }
            }
            catch
            {
                throw TbError.newSQLException("close connector error", TbError.COMM_CONNECTION_BROKEN);
            }
        }

        /// <summary>
        /// Handler for the shrink timer. Each tick makes up to decrSize passes and closes one idle
        /// connector per pass, stopping when the pool reaches minSize. Example: decrSize 2, minSize
        /// 5 and 8 connectors with 3 idle closes two, leaving 6.
        /// </summary>
        private void decrIdleConnector(object sender, ElapsedEventArgs e)
        {
            DateTime elapsedTime = DateTime.UtcNow;
            int i = decrSize;

            lock (this.connectors)
            {
                for (; i > 0; --i)
                {
                    if (this.connectors.Count <= minSize)
                    {
                        return;
                    }

                    if ((elapsedTime - releaseTime).TotalSeconds < idleLifetime)
                    {
                        return;
                    }

                    // When nothing is idle, the pass closes nothing and the loop moves on.
                    if (poolState.idle > 0)
                    {
                        foreach (TbConnector connector in connectors)
                        {
                            if (connector.isBusy == false)
                            {
                                // The break is needed because closeConnector removes from the list
                                // being enumerated.
                                this.closeConnector(connector, true);
                                break;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Closes every connector, busy or idle. It iterates backwards because each close removes
        /// an entry from the list.
        /// </summary>
        internal void clear()
        {
            if (true == Debug.TRACE)
            {
                Debug.logMethod(this.GetType().Name, System.Reflection.MethodBase.GetCurrentMethod().Name);
            }

            if (null == this.connectors)
            {
                return;
            }

            // close all connectors
            for (int i = connectors.Count - 1; i >= 0; i--)
            {
                if (connectors[i] == null)
                {
                   continue;
                }
                closeConnector(connectors[i], !connectors[i].isBusy);
            }
        }

        /// <summary>
        /// Appends the connector to the transaction's list, creating the list the first time that
        /// transaction is seen.
        /// </summary>
        internal void addEnlistedConnector(TbConnector connector, Transaction transaction)
        {
            lock (this.enlistedConnectors)
            {
                if (this.enlistedConnectors.ContainsKey(transaction) == false)
                {
                    List<TbConnector> conns = new List<TbConnector>();
                    conns.Add(connector);
                    this.enlistedConnectors.Add(transaction, conns);
                }
                else
                {
                    List<TbConnector> connlist;
                    if (this.enlistedConnectors.TryGetValue(transaction, out connlist))
                    {
                        connlist.Add(connector);
                    }
                    else
                    {
                        connlist = this.enlistedConnectors[transaction];
                        connlist.Add(connector);
                    }
                }
            }
        }

        /// <summary>
        /// Returns every connector enlisted in the transaction to idle by clearing isBusy and
        /// moving the counts, then forgets the transaction. It neither pings nor commits them.
        /// </summary>
        internal void tryRemoveEnlistedConnector(Transaction transaction)
        {
            lock (this.enlistedConnectors)
            {
                List<TbConnector> connlist;
                if (this.enlistedConnectors.TryGetValue(transaction, out connlist) == false)
                {
                    return;
                }

                for (int i = 0; i < connlist.Count; i++)
                {
                    connlist[i].isBusy = false;
                    Interlocked.Decrement(ref poolState.busy);
                    Interlocked.Increment(ref poolState.idle);
                }

                connlist.Clear();
                this.enlistedConnectors.Remove(transaction);
            }
        }

        /// <summary>
        /// Pops the most recently enlisted connector, which stays busy. The entry is removed when
        /// the list empties, so ContainsKey implies a non-empty list.
        /// </summary>
        internal TbConnector tryAllocateEnlistedConnector(Transaction transaction)
        {
            lock (this.enlistedConnectors)
            {
                if (this.enlistedConnectors.ContainsKey(transaction) == false)
                {
                    return null;
                }

                List<TbConnector> connlist;
                if (this.enlistedConnectors.TryGetValue(transaction, out connlist) == false)
                {
                    return null;
                }

                TbConnector result = connlist[connlist.Count - 1];
                connlist.RemoveAt(connlist.Count - 1);
                if (connlist.Count == 0)
                {
                    this.enlistedConnectors.Remove(transaction);
                }

                return result;
            }
        }
    }
}
