/*
 * Prunes the shared item list. Each pass, under the distributor lock, keeps Ready and Added items
 * and removes Launched items whose status has not changed for 60 s. It also removes items in any
 * other status. After any removal it signals the appender and launcher events, then sleeps 1 s if
 * items remain in flight or waits up to 100 ms on the remover event.
 */
namespace FenlaVan.Service.Reserve
{
    using System;
    using System.Collections.Generic;
    using System.Threading;

    public class Big2ReserveRemover
    {
        /// <summary>
        /// Volatile because Stop writes it from another thread while the loop reads it as its exit
        /// condition.
        /// </summary>
        private volatile EnumQueueTaskStatus _Status;

        public Big2ReserveRemover(Big2ReserveDistributor distributor)
        {
            this.Distributor = distributor;
            this.LastProcDateTime = DateTime.Now;
            this.Status = EnumQueueTaskStatus.Created;
        }

        internal Big2ReserveDistributor Distributor { get; private set; }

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

        private Thread? CurrentThread { get; set; }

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
                int cnt = 0, totalRunCnt = 0;
                lock (this.Distributor.thisLock)
                {
                    // nextNode is read before the body runs, so removing the current node does not
                    // break the walk.
                    for (LinkedListNode<Big2ReserveLinkedItem>? linkedItemNode = this.Distributor.Items.First, nextNode = linkedItemNode?.Next; linkedItemNode != null; linkedItemNode = nextNode, nextNode = linkedItemNode?.Next)
                    {
                        switch (linkedItemNode.Value.Status)
                        {
                            case EnumQueueItemStatus.Ready:
                            case EnumQueueItemStatus.Added:
                                totalRunCnt++;
                                break;
                            case EnumQueueItemStatus.Launched:
                                // A Launched item is removed once 60000 ms have passed since
                                // LastStatusTime; younger ones still count as in flight.
                                if (linkedItemNode.Value.LastStatusTime.AddMilliseconds(60000) < DateTime.Now)
                                {
                                    this.Distributor.Items.Remove(linkedItemNode);
                                    Console.Write("-");
                                    cnt++;
                                }
                                else
                                    totalRunCnt++;
                                break;
                            // Any status other than Ready, Added or Launched removes the item at
                            // once.
                            default:
                                this.Distributor.Items.Remove(linkedItemNode);
                                System.Console.Write("-");
                                cnt++;
                                break;
                        }
                    }
                }
                // Removals free slots: it wakes the launcher from its idle wait and sets the
                // appender event.
                if (cnt > 0)
                {
                    this.Distributor.AutoResetEventAppender.Set();
                    this.Distributor.AutoResetEventLauncher.Set();
                }
                // Polls every 1 s while items are in flight. When none are, a launch sets the
                // remover event and ends the 100 ms wait early.
                if (totalRunCnt > 0)
                    System.Threading.Thread.Sleep(1000);
                else
                    this.Distributor.AutoResetEventRemover.WaitOne(100, false);
            }
        }

        /// <summary>
        /// Sets Closed; the loop ends after its current pass and wait.
        /// </summary>
        public void Stop()
        {
            this.Status = EnumQueueTaskStatus.Closed;
        }
    }
}
