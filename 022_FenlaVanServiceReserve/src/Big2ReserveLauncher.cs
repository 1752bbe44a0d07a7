/*
 * Starts work for queued items while keeping at most ThreadMaxCnt launcher items in Ready state.
 * Each pass, under the distributor lock, counts Ready launcher items and creates and starts a
 * launcher item for each Added entry while capacity remains. It then stops launcher items that
 * have stayed Ready for over three minutes and pauses about 100 ms. Stop sets Status to Closed,
 * which ends the loop.
 */
namespace FenlaVan.Service.Reserve
{
    using System;
    using System.Collections.Generic;
    using System.Threading;
    using FenlaVan.Common.Manager;

    public class Big2ReserveLauncher
    {
        /// <summary>
        /// Volatile because Stop writes it from another thread while the loop reads it as its exit
        /// condition.
        /// </summary>
        private volatile EnumQueueTaskStatus _Status;

        public Big2ReserveLauncher(Big2ReserveDistributor distributor)
        {
            this.Distributor = distributor;
            this.Status = EnumQueueTaskStatus.Created;
        }

        internal Thread? CurrentThread { get; set; }

        internal DateTime LastProcDateTime { get; private set; }

        internal DateTime LastStatusTime { get; private set; }

        internal EnumQueueTaskStatus Status
        {
            get => this._Status;
            set
            {
                this._Status = value;
                this.LastStatusTime = DateTime.Now;
            }
        }

        internal Big2ReserveDistributor Distributor { get; private set; }

        public void Start(bool isBackground)
        {
            if (isBackground)
            {
                ThreadPool.QueueUserWorkItem(new WaitCallback(this.Start));
            }
            else
            {
                this.Start(new object());
            }
        }

        public void Start(object? stateInfo)
        {
            this.Status = EnumQueueTaskStatus.Doing;
            this.CurrentThread = System.Threading.Thread.CurrentThread;
            while (this.Status != EnumQueueTaskStatus.Closed)
            {
                this.LastProcDateTime = DateTime.Now;
                try
                {
                    // totalRunCnt counts launcher items that are currently Ready; cnt counts
                    // launches in this pass.
                    int cnt = 0, totalRunCnt = 0;
                    lock (this.Distributor.thisLock)
                    {
                        for (LinkedListNode<Big2ReserveLinkedItem>? linkedItemNode = this.Distributor.Items.First; linkedItemNode != null; linkedItemNode = linkedItemNode.Next)
                        {
                            if (linkedItemNode.Value.LauncherItem != null && linkedItemNode.Value.LauncherItem.Status == EnumQueueItemStatus.Ready) totalRunCnt++;
                        }
                    }
                    // Example: ThreadMaxCnt 5 with 3 Ready items leaves room for two launches, and
                    // the break ends the walk once the count reaches 5.
                    if (totalRunCnt < this.Distributor.QueueInfo.ThreadMaxCnt)
                    {
                        lock (this.Distributor.thisLock)
                        {
                            for (LinkedListNode<Big2ReserveLinkedItem>? linkedItemNode = this.Distributor.Items.First; linkedItemNode != null; linkedItemNode = linkedItemNode.Next)
                            {
                                if (linkedItemNode.Value.Status == EnumQueueItemStatus.Added)
                                {
                                    // Each launcher item is built from the remover event and its
                                    // own list entry.
                                    Big2ReserveLauncherItem Big2ReserveLauncherItem = new Big2ReserveLauncherItem(this.Distributor.AutoResetEventRemover, linkedItemNode.Value);
                                    Big2ReserveLauncherItem.Start(true);
                                    System.Console.Write("^[" + linkedItemNode.Value.Seqno.ToString() + "]");
                                    cnt++;
                                    totalRunCnt++;
                                    if (totalRunCnt >= this.Distributor.QueueInfo.ThreadMaxCnt)
                                    {
                                        break;
                                    }
                                    // The optional delay between launches runs while thisLock is
                                    // held, so the appender and remover wait for the lock during
                                    // it.
                                    if (this.Distributor.QueueInfo.ServiceThreadInterDelayMiliSecond > 0) System.Threading.Thread.Sleep(this.Distributor.QueueInfo.ServiceThreadInterDelayMiliSecond);
                                }
                            }
                        }
                        if (cnt > 0)
                        {
                            // Wakes the remover early so that it recounts the list after launches.
                            this.Distributor.AutoResetEventRemover.Set();
                        }
                    }
                    lock (this.Distributor.thisLock)
                    {
                        for (LinkedListNode<Big2ReserveLinkedItem>? linkedItemNode = this.Distributor.Items.First; linkedItemNode != null; linkedItemNode = linkedItemNode.Next)
                        {
                            if (linkedItemNode.Value.LauncherItem != null && linkedItemNode.Value.LauncherItem.Status == EnumQueueItemStatus.Ready)
                            {
                                // A launcher item that has stayed Ready for more than three
                                // minutes since its last status change is stopped.
                                if (linkedItemNode.Value.LauncherItem.LastStatusTime.AddMinutes(3) < DateTime.Now)
                                {
                                    linkedItemNode.Value.LauncherItem.Stop();
                                }
                            }
                        }
                    }
                    // With nothing Ready, it waits up to 100 ms on the launcher event, which the
                    // remover sets after removing items. Otherwise it sleeps a flat 100 ms.
                    if (totalRunCnt < 1)
                    {
                        DateTime sleepDateTime = DateTime.Now;
                        this.Distributor.AutoResetEventLauncher.WaitOne(100, false);
                    }
                    else
                    {
                        System.Threading.Thread.Sleep(100);
                    }
                }
                catch (Exception e)
                {
                    // Errors are written out and the loop continues with no back-off.
                    Console.WriteLine(e.ToString());
                }
            }
        }

        /// <summary>
        /// Only sets the flag; the current pass and its pause finish first.
        /// </summary>
        public void Stop()
        {
            this.Status = EnumQueueTaskStatus.Closed;
        }
    }
}
