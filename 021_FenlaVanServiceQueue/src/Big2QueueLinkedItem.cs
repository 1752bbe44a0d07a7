/*
 * Represents one entry of the shared queue list. It tracks the entry's date, sequence number,
 * result code and retry count, plus the launcher item currently handling it.
 */
using System;

namespace FenlaVan.Service.Queue
{
    /// <summary>
    /// 하나의 Queue 이다.
    /// </summary>
    public class Big2QueueLinkedItem
    {
        public Big2QueueLinkedItem(Big2QueueInfo info)
        {
            this.QueueInfo = info;
            this.CreateDateTime = System.DateTime.Now;
            // Calling Reset here means a new entry starts Ready, with zero retries and no launcher
            // item.
            this.Reset();
        }

        internal Big2QueueInfo QueueInfo { get; private set; }
        internal string Date { get; set; }
        internal decimal Seqno { get; set; }
        internal DateTime ProcDateTime { get; set; }
        internal string ResultCode { get; set; }
        
        internal DateTime CreateDateTime { get; set; }

        internal DateTime LastStatusTime { get; private set; }
        internal int RetryCnt { get; private set; }

        private EnumQueueItemStatus _Status;
        internal EnumQueueItemStatus Status 
        { 
            get 
            {
                return this._Status;
            }
            set
            {
                // Each assignment also stamps LastStatusTime, so the time reflects the latest set,
                // even if the value did not change.
                this._Status = value;
                LastStatusTime = System.DateTime.Now;
            }
        }

        internal Big2QueueLauncherItem LauncherItem { get; set; }
        
        internal void Reset()
        {
            this.Status = EnumQueueItemStatus.Ready;
            this.RetryCnt = 0;
            this.LauncherItem = null;
        }
    }
}
