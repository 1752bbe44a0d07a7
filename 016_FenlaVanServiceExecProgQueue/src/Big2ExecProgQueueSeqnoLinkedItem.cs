/*
 * Pairs a date with a sequence number and records the local time it was created in RegDateTime.
 */
namespace FenlaVan.Service.ExecProgQueue
{
    using FenlaVan.Common;
    using FenlaVan.Common.Manager;
    using FenlaVan.Core;
    using System;

    public class Big2ExecProgQueueSeqnoLinkedItem
    {
        public Big2ExecProgQueueSeqnoLinkedItem(string date, decimal seqno)
        {
            Date = date;
            Seqno = seqno;
            RegDateTime = DateTime.Now;
        }

        internal string Date { get; set; }

        internal decimal Seqno { get; set; }

        internal DateTime RegDateTime { get; set; }
    }
}
