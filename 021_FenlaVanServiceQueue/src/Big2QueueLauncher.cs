/*
 * Starts work for queued Items while keeping the number of Ready launcher items below
 * Distributor.QueueInfo.ThreadMaxCnt. Each pass counts Ready items, then starts a
 * Big2QueueLauncherItem for each Added item until the cap is reached and signals the Remover. It
 * then stops launcher items that have been Ready for more than three minutes. Every walk of the
 * list happens under Distributor.thisLock, and passes repeat until Stop sets Status to Closed.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using FenlaVan.Common;
using FenlaVan.Common.Manager;

namespace FenlaVan.Service.Queue
{
    public class Big2QueueLauncher
    {
        internal Thread CurrentThread { get; set; }

        internal DateTime LastProcDateTime { get; private set; }
        internal DateTime LastStatusTime { get; private set; }
        
        /// <summary>
        /// volatile so that a Stop call on another thread ends the loop at its next check.
        /// </summary>
        private volatile EnumQueueTaskStatus _Status;
        internal EnumQueueTaskStatus Status
        {
            get
            {
                return this._Status;
            }
            set
            {
                this._Status = value;
                LastStatusTime = System.DateTime.Now;
            }
        }

        internal Big2QueueDistributor Distributor { get; private set; }

        public Big2QueueLauncher(Big2QueueDistributor distributor)
        {
            this.Distributor = distributor;
            this.Status = EnumQueueTaskStatus.Created;
        }

        public void Start(bool isBackground)
        {
            if (isBackground)
            {
                ThreadPool.QueueUserWorkItem(Start);
            }
            else
            {
                Start(new object());
            }
        }

        public void Start(object stateInfo)
        {
            this.Status = EnumQueueTaskStatus.Doing;
            this.CurrentThread = System.Threading.Thread.CurrentThread;

            while (Status != EnumQueueTaskStatus.Closed)
            {
                this.LastProcDateTime = DateTime.Now;
                try
                {
                    int cntStart = 0;
                    // Counts items whose LauncherItem is Ready; these are the ones that take a
                    // slot against ThreadMaxCnt.
                    int cntUinished = 0; //대기 & 실행중

                    LinkedListNode<Big2QueueLinkedItem> node;
                    lock (Distributor.thisLock)
                    {
                        node = Distributor.Items.First;
                        while (node != null)
                        {
                            if (node.Value.LauncherItem != null && node.Value.LauncherItem.Status == EnumQueueItemStatus.Ready)
                            {
                                cntUinished++;
                            }
                            node = node.Next;
                        }
                    }

                    // For example, ThreadMaxCnt 5 with 3 Ready items leaves room for at most 2
                    // starts in this pass.
                    if (cntUinished < Distributor.QueueInfo.ThreadMaxCnt)
                    {
                        lock (Distributor.thisLock)
                        {
                            node = Distributor.Items.First;
                            while (node != null)
                            {
                                if (node.Value.Status == EnumQueueItemStatus.Added)
                                {
                                    // Each new launcher item is given the Remover event along with
                                    // the queue item.
                                    Big2QueueLauncherItem item = new Big2QueueLauncherItem(Distributor.AutoResetEventRemover, node.Value);
                                    item.Start(true);
                                    System.Console.Write("^[" + node.Value.Seqno.ToString() + "]");
                                    cntStart++;
                                    cntUinished++;

                                    if (cntUinished >= Distributor.QueueInfo.ThreadMaxCnt)
                                    {
                                        break;
                                    }
                                    // The optional delay between starts runs while thisLock is
                                    // held, so the Appender and Remover also wait out the delay.
                                    if (Distributor.QueueInfo.ServiceThreadInterDelayMiliSecond > 0) System.Threading.Thread.Sleep(Distributor.QueueInfo.ServiceThreadInterDelayMiliSecond);
                                }
                                node = node.Next;
                            }
                        }

                        // The Remover is only woken when something was started.
                        if (cntStart > 0)
                        {
                            Distributor.AutoResetEventRemover.Set();
                        }
                    }


                    lock (Distributor.thisLock)
                    {
                        node = this.Distributor.Items.First;
                        while (node != null)
                        {
                            if (node.Value.LauncherItem != null && node.Value.LauncherItem.Status == EnumQueueItemStatus.Ready)
                            {
                                // A launcher item that has been Ready for more than three minutes
                                // since its LastStatusTime is told to stop.
                                if (node.Value.LauncherItem.LastStatusTime.AddMinutes(3) < System.DateTime.Now)
                                {
                                    node.Value.LauncherItem.Stop();
                                }
                            }
                        
                            node = node.Next;
                        }
                    }

                    // With nothing counted as running, wait up to 100 ms or until the Remover sets
                    // the Launcher event; otherwise sleep 100 ms.
                    if (cntUinished < 1)
                    {
                        System.DateTime tstNow = System.DateTime.Now;
                        Distributor.AutoResetEventLauncher.WaitOne(100, false);
                    }
                    else
                    {
                        System.Threading.Thread.Sleep(100);
                    }
                }
                catch (Exception exx)
                {
                    // Errors are printed and the loop goes straight on to its next pass.
                    System.Console.WriteLine(exx.ToString());
                }
            }
        }

        public void Stop()
        {
            this.Status = EnumQueueTaskStatus.Closed;
        }
    }
}
