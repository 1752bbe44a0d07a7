/*
 * Pairs a date with a sequence number and stamps RegDateTime with the local time when the object
 * is constructed.
 */
using System;

namespace FenlaVan.Service.Queue
{
    public class Big2QueueSeqnoLinkedItem
    {
        public Big2QueueSeqnoLinkedItem(string date, decimal seqno)
        {
            this.Date = date;
            this.Seqno = seqno;
            this.RegDateTime = System.DateTime.Now;
        }

        internal string Date { get; set; }
        internal decimal Seqno { get; set; }
        internal DateTime RegDateTime { get; set; }
    }
}
