/*
 * Runs five distributor workers, each on its own dedicated thread, and shuts them down together.
 * Start creates each distributor and runs its Run method on a new thread. Stop first signals every
 * distributor to stop, then waits a bounded time for each thread before aborting it. Start must be
 * called before Stop, because Stop uses the fields that Start assigns.
 */
using FenlaVan.Service.Queue;
using FenlaVan.Service.Reserve;
using FenlaVan.Service.JobDailyTx;
using FenlaVan.Service.ExecProgQueue;
using FenlaVan.Service.JobTimer;

namespace FenlaVan.Service
{
    class Big2Service
    {
        /// <summary>
        /// One thread per distributor, each assigned only in Start, so all are null until Start has
        /// run.
        /// </summary>
        protected Thread m_threadQueue;
        protected Thread m_threadReserve;
        protected Thread m_threadJobDailyTx;
        protected Thread m_threadExecProgQueue;
        protected Thread m_threadJobTimer;

        /// <summary>
        /// Each distributor is shared between this class, which calls Stop on it, and its worker
        /// thread, which executes Run.
        /// </summary>
        protected Big2QueueDistributor m_distributorQueue;
        protected Big2ReserveDistributor m_distributorReserve;
        protected Big2JobDailyTxDistributor m_distributorJobDailyTx;
        protected Big2ExecProgQueueDistributor m_distributorExecProgQueue;
        protected Big2JobTimerDistributor m_distributorJobTimer;

        /// <summary>
        /// Launch order is Queue, Reserve, JobDailyTx, ExecProgQueue, JobTimer, and every thread
        /// starts before the next distributor is built.
        /// </summary>
        internal void Start(string[] args)
        {
            m_distributorQueue = new Big2QueueDistributor();
            ThreadStart threadStartJ = new ThreadStart(m_distributorQueue.Run);
            // New threads default to foreground, so the process stays alive until Run returns or
            // the thread is aborted.
            m_threadQueue = new Thread(threadStartJ);
            m_threadQueue.Start();

            m_distributorReserve = new Big2ReserveDistributor();
            ThreadStart threadStartR = new ThreadStart(m_distributorReserve.Run);
            m_threadReserve = new Thread(threadStartR);
            m_threadReserve.Start();

            m_distributorJobDailyTx = new Big2JobDailyTxDistributor();
            ThreadStart threadStartJ1 = new ThreadStart(m_distributorJobDailyTx.Run);
            m_threadJobDailyTx = new Thread(threadStartJ1);
            m_threadJobDailyTx.Start();

            m_distributorExecProgQueue = new Big2ExecProgQueueDistributor();
            ThreadStart threadStartEP = new ThreadStart(m_distributorExecProgQueue.Run);
            m_threadExecProgQueue = new Thread(threadStartEP);
            m_threadExecProgQueue.Start();

            m_distributorJobTimer = new Big2JobTimerDistributor();
            ThreadStart threadStartJT = new ThreadStart(m_distributorJobTimer.Run);
            m_threadJobTimer = new Thread(threadStartJT);
            m_threadJobTimer.Start();
        }

        internal void Stop()
        {
            // All stop signals go out before any join, so the distributors wind down in parallel
            // rather than one after another.
            m_distributorQueue.Stop();
            m_distributorReserve.Stop();
            m_distributorJobDailyTx.Stop();
            m_distributorExecProgQueue.Stop();
            m_distributorJobTimer.Stop();

            // Each join waits up to 10000 ms and the joins run in sequence, so in the worst case
            // Stop takes about 50 seconds.
            if (m_threadQueue.Join(10000) == false)
            {
                m_threadQueue.Abort();
            }

            if (m_threadReserve.Join(10000) == false)
            {
                m_threadReserve.Abort();
            }

            if (m_threadJobDailyTx.Join(10000) == false)
            {
                m_threadJobDailyTx.Abort();
            }

            if (m_threadExecProgQueue.Join(10000) == false)
            {
                m_threadExecProgQueue.Abort();
            }

            if (m_threadJobTimer.Join(10000) == false)
            {
                m_threadJobTimer.Abort();
            }
        }


    }
}
