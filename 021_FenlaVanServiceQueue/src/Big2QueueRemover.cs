/*
 * Prunes the shared Items list so the Appender gets room and the Launcher sees only live work.
 * Each pass walks Items under Distributor.thisLock: it keeps Added and Ready items, keeps Launched
 * items for up to 60 seconds after their last status change, and removes the rest. If anything was
 * removed it signals the Appender and Launcher events. Stop ends the loop by setting Status to
 * Closed.
 */
using System;
using System.Collections.Generic;
using System.Threading;

namespace FenlaVan.Service.Queue
{
    public class Big2QueueRemover
    {
        public Big2QueueRemover(Big2QueueDistributor distributor)
        {
            this.Distributor = distributor;
            this.LastProcDateTime = System.DateTime.Now;
            this.Status = EnumQueueTaskStatus.Created;
        }

        internal Big2QueueDistributor Distributor { get; private set; }

        internal DateTime LastProcDateTime { get; private set; }
        internal DateTime LastStatusTime { get; private set; }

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

        private Thread CurrentThread { get; set; }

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
            CurrentThread = System.Threading.Thread.CurrentThread;

            while (Status != EnumQueueTaskStatus.Closed)
            {
                this.LastProcDateTime = System.DateTime.Now;

                int cntRemoved = 0;
                int cntRunning = 0;

                lock (Distributor.thisLock)
                {
                    LinkedListNode<Big2QueueLinkedItem> node = Distributor.Items.First;
                    while (node != null)
                    {
                        // next is read before the switch because Remove takes the node out of the
                        // list.
                        LinkedListNode<Big2QueueLinkedItem> next = node.Next;
                        switch (node.Value.Status)
                        {
                            //-->status가 Added 이거나 Ready면 현재 토월 큐니깐 실행중입니다.
                            case EnumQueueItemStatus.Ready:
                            case EnumQueueItemStatus.Added:
                                cntRunning++;
                                break;
                            // For example, an item Launched 61 seconds ago is removed, while one
                            // Launched 30 seconds ago still counts as running.
                            case EnumQueueItemStatus.Launched:
                                if (node.Value.LastStatusTime.AddMilliseconds(60000) < System.DateTime.Now)
                                {
                                    Distributor.Items.Remove(node);
                                    cntRemoved++;
                                }
                                else cntRunning++;
                                break;
                            case EnumQueueItemStatus.Finished:
                            case EnumQueueItemStatus.TimeOut:
                            case EnumQueueItemStatus.Exception:
                            // default sends every status not listed above to removal, along with
                            // Finished, TimeOut and Exception.
                            default:
                                Distributor.Items.Remove(node);
                                cntRemoved++;
                                break;
                        }

                        node = next;
                    }
                }

                // Both events are set only when at least one item was removed; the Launcher waits
                // on its event when it has nothing running.
                if (cntRemoved > 0)
                {
                    Distributor.AutoResetEventAppender.Set();
                    Distributor.AutoResetEventLauncher.Set();
                }

                // While anything is running, check once a second; otherwise wait up to 100 ms or
                // until the Launcher sets the Remover event.
                if (cntRunning > 0) System.Threading.Thread.Sleep(1000);
                else Distributor.AutoResetEventRemover.WaitOne(100, false);
            }
        }

        public void Stop()
        {
            Status = EnumQueueTaskStatus.Closed;
        }
    }
}
