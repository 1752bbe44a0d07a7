/*
 * One entry of the distributor's item list, tied to the settings object it was built with. The
 * constructor stamps the creation time and calls Reset. Reset sets the status to Ready, the retry
 * count to zero and the launcher item to null. The Status setter stamps LastStatusTime on each
 * change.
 */
namespace FenlaVan.Service.Reserve
{
    using System;

    public class Big2ReserveLinkedItem
    {
        private EnumQueueItemStatus _Status;

        public Big2ReserveLinkedItem(Big2ReserveInfo info)
        {
            this.QueueInfo = info;
            this.CreateDateTime = DateTime.Now;
            this.Reset();
        }

        internal Big2ReserveInfo QueueInfo { get; private set; }

        internal string? Date { get; set; }

        internal decimal Seqno { get; set; }
        internal DateTime ProcDateTime { get; set; }

        internal string? ResultCode { get; set; }

        internal DateTime CreateDateTime { get; set; }

        internal DateTime LastStatusTime { get; private set; }

        internal int RetryCnt { get; private set; }

        internal EnumQueueItemStatus Status
        {
            get => this._Status;
            set
            {
                this._Status = value;
                this.LastStatusTime = DateTime.Now;
            }
        }

        internal Big2ReserveLauncherItem? LauncherItem { get; set; }

        /// <summary>
        /// RetryCnt has a private setter, and within this class only Reset assigns it.
        /// </summary>
        internal void Reset()
        {
            this.Status = EnumQueueItemStatus.Ready;
            this.RetryCnt = 0;
            this.LauncherItem = null;
        }
    }
}
