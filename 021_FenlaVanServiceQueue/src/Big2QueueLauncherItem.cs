/*
 * Dispatches one queue item by sending its date and seqno as an HTTP request to the dispatch host,
 * port and URL held in the item's QueueInfo, then records the outcome on the item. The constructor
 * links item and launcher both ways. Start does the work and finally sets the remover event, so a
 * waiting remover wakes and clears the item.
 */
using System;
using System.Threading;
using FenlaVan.Common;
using FenlaVan.Common.Manager;

namespace FenlaVan.Service.Queue
{
    public class Big2QueueLauncherItem
    {
        public Big2QueueLauncherItem(AutoResetEvent autoEventRemover, Big2QueueLinkedItem item)
        {
            // The linked item becomes Ready while this launcher starts as Added; Start moves both
            // on.
            item.Status = EnumQueueItemStatus.Ready;
            item.LauncherItem = this;
            this.QueueLinkedItem = item;
            this.AutoResetEventRemover = autoEventRemover;
            this.Status = EnumQueueItemStatus.Added;
        }

        internal AutoResetEvent AutoResetEventRemover { get; private set; }
        internal Big2QueueLinkedItem QueueLinkedItem { get; private set; }

        internal DateTime LastStatusTime { get; private set; }

        private EnumQueueItemStatus _Status;
        internal EnumQueueItemStatus Status 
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

        internal Thread CurrentThread { get; private set; }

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

        public void Start(object stateObject)
        {
            // Stamped before dispatch and again in finally, so it ends as the completion time.
            QueueLinkedItem.ProcDateTime = System.DateTime.Now;
            Status = EnumQueueItemStatus.Ready;
            this.CurrentThread = System.Threading.Thread.CurrentThread;
            
            string resultCd = "";
            try
            {
                // Parameters go as one string; date D and seqno 57 give "TxDate=D;Seqno=57".
                string prmList = "TxDate=" + QueueLinkedItem.Date + ";Seqno=" + QueueLinkedItem.Seqno.ToString();
                Big2InnerProcManager.HttpRequest("Queue", QueueLinkedItem.QueueInfo.QueueDispHostID, QueueLinkedItem.QueueInfo.QueueDispPortNo, QueueLinkedItem.QueueInfo.QueueDispUrl, prmList);

                this.Status = EnumQueueItemStatus.Launched;
                // On success the item is Finished with an empty ResultCode, so the remover drops
                // it.
                QueueLinkedItem.Status = EnumQueueItemStatus.Finished; //가지고 있던 데이터는 지우고
            }
            catch (Exception exx)
            {
                // Any exception marks the item Exception with code Sys_Excep; it is logged, not
                // rethrown.
                resultCd = "Sys_Excep";
                QueueLinkedItem.Status = EnumQueueItemStatus.Exception;
                System.Console.WriteLine("\nDispatch Err Write {0}[{1}]", exx.ToString(), QueueLinkedItem.Seqno);
            }
            finally
            {
                QueueLinkedItem.ProcDateTime = DateTime.Now;
                QueueLinkedItem.ResultCode = resultCd;
            }

            Status = EnumQueueItemStatus.Finished;
            // Signals the remover event after either outcome.
            this.AutoResetEventRemover.Set();
        }

        public void Stop()
        {
            // The item is marked Exception before any abort, so the remover treats it as done.
            QueueLinkedItem.Status = EnumQueueItemStatus.Exception;
            if ((Status == EnumQueueItemStatus.Ready || Status == EnumQueueItemStatus.Launched) && this.CurrentThread != null && this.CurrentThread.IsAlive)
            {
                try
                {
                    this.CurrentThread.Abort();
                }
                catch
                {
                }
            }

            Status = EnumQueueItemStatus.Finished;
        }
    }
}
