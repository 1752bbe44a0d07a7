/*
 * Sends one queued reservation to the dispatch endpoint over HTTP and records the outcome on its
 * linked item. The constructor links the launcher item and the queue item to each other.
 * Start(object) makes the request, usually on a thread-pool thread, and Stop forces an overrunning
 * request to end. The statuses on both objects are what the launcher and remover read to count
 * items, time them out and remove them.
 */
namespace FenlaVan.Service.Reserve
{
    using System;
    using System.Threading;
    using FenlaVan.Common.Manager;

    public class Big2ReserveLauncherItem
    {
        private EnumQueueItemStatus _Status;

        /// <summary>
        /// The linked item becomes Ready at construction, before any thread runs. The launcher
        /// item's own status stays Added until Start(object) begins.
        /// </summary>
        public Big2ReserveLauncherItem(AutoResetEvent autoEventRemover, Big2ReserveLinkedItem item)
        {
            item.Status = EnumQueueItemStatus.Ready;
            item.LauncherItem = this;
            this.QueueLinkedItem = item;
            this.AutoResetEventRemover = autoEventRemover;
            this.Status = EnumQueueItemStatus.Added;
        }

        internal AutoResetEvent AutoResetEventRemover { get; private set; }

        internal Big2ReserveLinkedItem QueueLinkedItem { get; private set; }

        internal DateTime LastStatusTime { get; private set; }

        internal EnumQueueItemStatus Status
        {
            get => this._Status;
            set
            {
                this._Status = value;
                this.LastStatusTime = DateTime.Now;
            }
        }

        internal Thread? CurrentThread { get; private set; }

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

        public void Start(object? stateObject)
        {
            this.QueueLinkedItem.ProcDateTime = DateTime.Now;
            // This Ready status is what the launcher counts as in flight and checks against its
            // three-minute limit.
            this.Status = EnumQueueItemStatus.Ready;
            this.CurrentThread = System.Threading.Thread.CurrentThread;
            string pResult = "";
            try
            {
                // For Seqno 17 the body is "TxDate=", then the item's Date, then ";Seqno=17".
                string? requestBody = "TxDate=" + this.QueueLinkedItem.Date + ";Seqno=" + this.QueueLinkedItem.Seqno.ToString();
                Console.Write("(");
                // The response is not used; the request counts as successful when no exception is
                // thrown.
                Big2InnerProcManager.HttpRequest("Reserve", this.QueueLinkedItem.QueueInfo.QueueDispHostID, this.QueueLinkedItem.QueueInfo.QueueDispPortNo, this.QueueLinkedItem.QueueInfo.QueueDispUrl, requestBody);
                Console.Write(")");
                this.Status = EnumQueueItemStatus.Launched;
                // A Finished linked item is removed by the remover on its next sweep.
                this.QueueLinkedItem.Status = EnumQueueItemStatus.Finished;
            }
            catch (Exception e)
            {
                pResult = "Sys_Excep";
                // On failure the linked item is marked Exception, which the remover also drops at
                // once.
                this.QueueLinkedItem.Status = EnumQueueItemStatus.Exception;
                Console.WriteLine("\nDispatch Err Write {0}[{1}]", e.ToString(), this.QueueLinkedItem.Seqno);
            }
            finally
            {
                this.QueueLinkedItem.ProcDateTime = DateTime.Now;
                // ResultCode stays empty on success and is "Sys_Excep" after an exception.
                this.QueueLinkedItem.ResultCode = pResult;
            }
            this.Status = EnumQueueItemStatus.Finished;
            // Runs after both success and failure, waking a waiter on the remover event.
            this.AutoResetEventRemover.Set();
        }

        public void Stop()
        {
            // The linked item is marked Exception first, so the remover drops it even when no
            // abort is attempted.
            this.QueueLinkedItem.Status = EnumQueueItemStatus.Exception;
            if ((this.Status == EnumQueueItemStatus.Ready || this.Status == EnumQueueItemStatus.Launched) && this.CurrentThread != null && this.CurrentThread.IsAlive)
            {
                // Any exception thrown by Abort is swallowed, and the item is still marked
                // Finished.
                try { this.CurrentThread.Abort(); }
                catch { }
            }
            this.Status = EnumQueueItemStatus.Finished;
        }
    }
}
