/*
 * Represents one queue entry: a date and sequence number, a program name, path and arguments, a
 * result code, and the launcher item started for it. Setting Status stamps LastStatusTime. The
 * constructor calls Reset, so a new entry starts Ready, with no retries and no launcher item. The
 * launcher starts only entries in Added status, so a Ready entry waits until something moves it to
 * Added.
 */
namespace FenlaVan.Service.ExecProgQueue
{
    using FenlaVan.Common;
    using FenlaVan.Common.Manager;
    using FenlaVan.Core;
    using System;

    public class Big2ExecProgQueueLinkedItem
    {
        private EnumQueueItemStatus _Status;

        internal Big2ExecProgQueueInfo QueueInfo { get; private set; }

        internal string Date { get; set; }

        internal decimal Seqno { get; set; }

        internal DateTime ProcDateTime { get; set; }

        internal string ResultCode { get; set; }

        internal DateTime CreateDateTime { get; set; }

        internal DateTime LastStatusTime { get; private set; }

        internal int RetryCnt { get; private set; }

        internal string ProgName { get; set; }

        internal string Path { get; set; }

        internal string Arguments { get; set; }

        internal EnumQueueItemStatus Status
        {
            get { return _Status; }
            set { _Status = value; LastStatusTime = DateTime.Now; }
        }

        internal Big2ExecProgQueueLauncherItem LauncherItem { get; set; }

        public Big2ExecProgQueueLinkedItem(Big2ExecProgQueueInfo info)
        {
            QueueInfo = info;
            CreateDateTime = DateTime.Now;
            Reset();
        }

        internal void Reset()
        {
            Status = EnumQueueItemStatus.Ready;
            RetryCnt = 0;
            // With LauncherItem cleared, the launcher no longer counts this entry toward
            // ThreadMaxCnt.
            LauncherItem = null;
        }

    }
}
