/*
 * Prunes finished items from the distributor's shared list so the appender has room to add more.
 * Each pass walks Items under the lock and keeps Added and Ready items. Launched items stay for up
 * to 60 seconds after their last status change, and items in any other status are removed at once.
 * Any removal signals the appender and launcher events.
 */
namespace FenlaVan.Service.ExecProgQueue
{
    using FenlaVan.Common;
    using FenlaVan.Common.Manager;
    using FenlaVan.Core;
    using System;
    using System.Collections.Generic;
    using System.Threading;

    public class Big2ExecProgQueueRemover
    {
        /// <summary>
        /// Volatile because Stop writes it from another thread.
        /// </summary>
        private volatile EnumQueueTaskStatus _Status;

        internal Big2ExecProgQueueDistributor Distributor { get; private set; }

        internal DateTime LastProcDateTime { get; private set; }

        internal DateTime LastStatusTime { get; private set; }

        internal EnumQueueTaskStatus Status
        {
            get { return _Status; }
            set { _Status = value; LastStatusTime = DateTime.Now; }
        }

        private Thread CurrentThread { get; set; }

        public void Start(bool isBackground)
        {
            if (isBackground)
            {
                ThreadPool.QueueUserWorkItem(new WaitCallback(Start));
            }
            else
            {
                Start(new object());
            }
        }

        public Big2ExecProgQueueRemover(Big2ExecProgQueueDistributor distributor)
        {
            Distributor = distributor;
            LastProcDateTime = DateTime.Now;
            Status = EnumQueueTaskStatus.Created;
        }

        public void Start(object stateInfo)
        {
            Status = EnumQueueTaskStatus.Doing;

            CurrentThread = Thread.CurrentThread;

            while (Status != EnumQueueTaskStatus.Closed)
            {
                LastProcDateTime = DateTime.Now;

                int removeCnt = 0;
                int remainCnt = 0;

                lock (Distributor.thisLock)
                {
                    // next is read before Remove because a removed node no longer links to the
                    // rest of the list.
                    for (var node = Distributor.Items.First; node != null; )
                    {
                        var next = node.Next;
                        switch (node.Value.Status)
                        {
                            case EnumQueueItemStatus.Ready:
                            case EnumQueueItemStatus.Added:
                                remainCnt++;
                                break;

                            // Example: an item that became Launched at time t stays through passes
                            // up to t + 60 s and is removed on the first pass after that.
                            case EnumQueueItemStatus.Launched:
                                //timeout 
                                if (node.Value.LastStatusTime.AddMilliseconds(60000.0) < DateTime.Now)
                                {
                                    Distributor.Items.Remove(node);
                                    removeCnt++;
                                }
                                else remainCnt++;
                                break;

                            default:

                                Distributor.Items.Remove(node);
                                removeCnt++;
                                break;
                        }
                        node = next;
                    }
                }

                if (removeCnt > 0)
                {
                    Distributor.AutoResetEventAppender.Set();
                    Distributor.AutoResetEventLauncher.Set();
                }

                // While items remain, a pass runs once a second. When nothing remains, the loop
                // waits up to 100 ms on the remover event, which the launcher sets after starting
                // items.
                if (remainCnt > 0)
                    Thread.Sleep(1000);
                else Distributor.AutoResetEventRemover.WaitOne(100);

            } //end while 2

        }

        /// <summary>
        /// The loop exits at its next status check.
        /// </summary>
        public void Stop()
        {
            Status = EnumQueueTaskStatus.Closed;
        }

    }
}
