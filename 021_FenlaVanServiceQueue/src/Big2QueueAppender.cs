/*
 * Feeds the shared Items list of a Big2QueueDistributor from the SYSOPERQUEUE table, reading it in
 * sequence-number windows of at most 10 and not adding past 100 entries. Start seeds
 * Distributor.QueueInfo.LastTxDate and LastSeqno. It then loops: it waits for room, runs an update
 * and then a select over the next window with this process's id, and enqueues the rows that carry
 * that id and are RDY. Each gap and each RDY row held by another id goes into LinkedListSeqno to
 * be retried on later passes, and after a date change the previous day's tail is scanned for a
 * while. The Launcher and Remover read and prune Items under Distributor.thisLock, and Stop ends
 * the loop by setting Status to Closed.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Threading;
using FenlaVan.Common;

namespace FenlaVan.Service.Queue
{
    public class Big2QueueAppender : IBig2Object
    {
        /// <summary>
        /// Only assigned through SetBig2DBObject; Start builds its Big2DBIO on it and closes it in
        /// the finally block at the end of every outer pass.
        /// </summary>
        private Big2DBObject dbObject = null;

        public Big2QueueAppender(Big2QueueDistributor distributor)
        {
            this.Distributor = distributor;
            this.Status = EnumQueueTaskStatus.Created;
        }

        internal Big2QueueDistributor Distributor { get; private set; }

        /// <summary>
        /// LastProcDateTime is stamped at the top of every inner pass, so it shows when the loop
        /// last moved on; LastStatusTime is stamped by the Status setter.
        /// </summary>
        internal DateTime LastProcDateTime { get; private set; }
        internal DateTime LastStatusTime { get; private set; }

        /// <summary>
        /// volatile so that a Stop call on another thread is seen by the running loop's Closed
        /// checks.
        /// </summary>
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

        private int SleepMilliSecond { get; set; }

        /// <summary>
        /// State for the previous day's tail scan: while IsOmitLastDateProcess is true, each pass
        /// also reads OmitLastTxDate from OmitLastSeqno onward, and OmitLastDateTime holds when
        /// that scan last returned rows.
        /// </summary>
        private bool IsOmitLastDateProcess { get; set; }

        private DateTime OmitLastDateTime { get; set; }
        private string OmitLastTxDate { get; set; }
        private decimal OmitLastSeqno { get; set; }


        /// <summary>
        /// With isBackground the loop runs on a thread-pool thread and this returns at once;
        /// otherwise Start(object) runs on the caller's thread and blocks until Status becomes
        /// Closed. The method group binds to the Start(object) overload because that one matches
        /// WaitCallback.
        /// </summary>
        public void Start(bool isBackground)
        {
            if (isBackground)
            {
                ThreadPool.QueueUserWorkItem(Start);
            }
            else
            {
                this.Start(new object());
            }
        }

        /// <summary>
        /// Sequence numbers that a window skipped, or that were RDY under another process id. Each
        /// inner pass retries them and drops them once they resolve or are older than five minutes,
        /// and the list is rebuilt at the start of every outer pass.
        /// </summary>
        internal LinkedList<Big2QueueSeqnoLinkedItem> LinkedListSeqno { get; private set; }

        public void Start(object stateInfo)
        {
            System.Collections.Generic.Dictionary<string, object> htParam = null;

            DateTime updateDateTime = System.DateTime.Now;
            // Back-off delay after an exception: it doubles on each failure up to 60000 ms and is
            // reset to 1000 after every completed inner pass.
            int sleepTime = 1000; //miliseconds
            while (Status != EnumQueueTaskStatus.Closed)
            {
                try
                {
                    LinkedListSeqno = new LinkedList<Big2QueueSeqnoLinkedItem>();

                    // Host name, a colon and the process id; rows are only enqueued when their
                    // PROCESSID equals this exact string.
                    string processID = System.Net.Dns.GetHostName() + ":" + System.Diagnostics.Process.GetCurrentProcess().Id.ToString();
                    Status = EnumQueueTaskStatus.Doing;
                    CurrentThread = System.Threading.Thread.CurrentThread;

                    // dbObject, used on the next line, is only assigned through SetBig2DBObject,
                    // and this call is handed this instance ahead of that use.
                    Big2CommonUtility.CreateBig2DBObject("999", this);
                    Big2DBIO dbio = new Big2DBIO("Sys", dbObject);
                    System.Data.DataTable table = null;

                    // Seeds the cursor: the SEQNO from SelectForMinSeqnoUnProc minus one, else the
                    // SEQNO from SelectForMaxSeqnoProc, else -1. For example, a minimum of 42
                    // gives LastSeqno 41, so 42 is the first number the gap check expects.
                    htParam = new System.Collections.Generic.Dictionary<string, object>();
                    htParam.Add("TXDATE", System.DateTime.Now.ToString("yyyyMMdd"));
                    table = dbio.ExecuteQueryNonTx("SYSOPERQUEUE", "SelectForMinSeqnoUnProc", htParam);
                    if (table != null && table.Rows.Count > 0 && !table.Rows[0].IsNull("SEQNO"))
                    {
                        System.Console.WriteLine("Set Start MinRow");
                        Distributor.QueueInfo.LastTxDate = System.DateTime.Now.ToString("yyyyMMdd");
                        Distributor.QueueInfo.LastSeqno = System.Convert.ToDecimal(table.Rows[0]["SEQNO"]) - decimal.One;
                    }
                    else
                    {
                        table = dbio.ExecuteQueryNonTx("SYSOPERQUEUE", "SelectForMaxSeqnoProc", htParam);
                        if (table != null && table.Rows.Count > 0 && !table.Rows[0].IsNull("SEQNO"))
                        {
                            System.Console.WriteLine("Set Start MaxRow");
                            Distributor.QueueInfo.LastTxDate = System.DateTime.Now.ToString("yyyyMMdd");
                            Distributor.QueueInfo.LastSeqno = System.Convert.ToDecimal(table.Rows[0]["SEQNO"]);
                        }
                        else
                        {
                            System.Console.WriteLine("Set Start Today");
                            Distributor.QueueInfo.LastTxDate = System.DateTime.Now.ToString("yyyyMMdd");
                            Distributor.QueueInfo.LastSeqno = decimal.MinusOne;
                        }
                    }

                    int batchSize = 10;
                    while (Status != EnumQueueTaskStatus.Closed)
                    {
                        LastProcDateTime = System.DateTime.Now;

                        System.DateTime dteQueue = System.DateTime.Now;


                        // Blocks while Items holds 100 or more entries, waking at least once a
                        // second or when the Remover event is set, and stops waiting once Status
                        // is Closed.
                        while (Distributor.Items.Count >= 100 && Status != EnumQueueTaskStatus.Closed)
                        {
                            Distributor.AutoResetEventRemover.WaitOne(1000, false);
                        }
                        // The window shrinks so Items cannot pass 100: with 95 items, batchSize
                        // becomes 5 and the window runs from LastSeqno to LastSeqno + 5.
                        batchSize = 10;
                        if (Distributor.Items.Count + batchSize > 100) batchSize = 100 - Distributor.Items.Count;

                        htParam = new System.Collections.Generic.Dictionary<string, object>();
                        htParam.Add("TXDATE", Distributor.QueueInfo.LastTxDate);
                        htParam.Add("SEQNO__START", Distributor.QueueInfo.LastSeqno);
                        htParam.Add("SEQNO__END", Distributor.QueueInfo.LastSeqno + batchSize);
                        htParam.Add("PROCESSID", processID);
                        // The update is given this process's id before the select over the same
                        // window runs, and the select's PROCESSID column then decides which rows
                        // this process enqueues.
                        table = dbio.ExecuteQueryNonTx("SYSOPERQUEUE", "UpdateForProc", htParam);

                        htParam = new System.Collections.Generic.Dictionary<string, object>();
                        htParam.Add("TXDATE", Distributor.QueueInfo.LastTxDate);
                        htParam.Add("SEQNO__START", Distributor.QueueInfo.LastSeqno);
                        htParam.Add("SEQNO__END", Distributor.QueueInfo.LastSeqno + batchSize);
                        table = dbio.ExecuteQueryNonTx("SYSOPERQUEUE", "SelectForProc", htParam);
                        Big2QueueLinkedItem item = null;
                        int fillCnt = 0;
                        if (table.Rows.Count > 0)
                        {
                            foreach (System.Data.DataRow row in table.Rows)
                            {
                                // Any gap between the cursor and this row's SEQNO is queued for
                                // retry: with LastSeqno 7 and a row of 10, numbers 8 and 9 go into
                                // LinkedListSeqno.
                                if (Distributor.QueueInfo.LastSeqno + 1 != System.Convert.ToDecimal(row["SEQNO"]))
                                {
                                    for (decimal i = Distributor.QueueInfo.LastSeqno + 1; i < System.Convert.ToDecimal(row["SEQNO"]); i++)
                                    {
                                        Big2QueueSeqnoLinkedItem skip = new Big2QueueSeqnoLinkedItem(Distributor.QueueInfo.LastTxDate, i);
                                        LinkedListSeqno.AddLast(skip);
                                        System.Console.Write("^OmitSeqno[" + i.ToString() + "]");
                                    }
                                }

                                // The cursor moves past every returned row, whatever its owner or
                                // status, so the next window starts after it.
                                Distributor.QueueInfo.LastSeqno = System.Convert.ToDecimal(row["SEQNO"]);
                                if (row["PROCESSID"].ToString() == processID)
                                {
                                    // Only RDY rows carrying this process's id become Items, and
                                    // the add is done under thisLock because the Launcher and
                                    // Remover walk Items and remove from it.
                                    if (row["OPERSTATUSCD"].ToString() == "RDY")
                                    {
                                        item = this.MakelinkedItem(row);
                                        ++fillCnt;
                                        lock (Distributor.thisLock) Distributor.Items.AddLast(item);
                                        System.Console.Write("+[" + item.Seqno.ToString() + "]");
                                    }
                                }
                                else
                                {
                                    // An RDY row held by another id goes to the omit list, where
                                    // it is enqueued later only if it comes back with this id;
                                    // rows in other statuses are passed over.
                                    if (row["OPERSTATUSCD"].ToString() == "RDY")
                                    {
                                        Big2QueueSeqnoLinkedItem skip = new Big2QueueSeqnoLinkedItem(row["TXDATE"].ToString(), System.Convert.ToDecimal(row["SEQNO"]));
                                        LinkedListSeqno.AddLast(skip);
                                        System.Console.Write("^OmitSeqno[" + System.Convert.ToDecimal(row["SEQNO"]).ToString() + "]");
                                    }
                                }
                            }
                        }
                        else
                        {
                            // An empty window whose date differs from
                            // Big2CommonUtility.GetSystemDateTime marks a day change: the old date
                            // and cursor are kept for the tail scan, and the cursor restarts at -1
                            // on the new date.
                            if (Distributor.QueueInfo.LastTxDate != Big2CommonUtility.GetSystemDateTime().ToString("yyyyMMdd"))
                            {
                                this.IsOmitLastDateProcess = true;
                                this.OmitLastDateTime = System.DateTime.Now;
                                this.OmitLastSeqno = Distributor.QueueInfo.LastSeqno;
                                this.OmitLastTxDate = Distributor.QueueInfo.LastTxDate;

                                Distributor.QueueInfo.LastTxDate = Big2CommonUtility.GetSystemDateTime().ToString("yyyyMMdd");
                                Distributor.QueueInfo.LastSeqno = decimal.MinusOne;
                            }

                            // The half-second pause keeps an empty window from hitting the
                            // database in a tight loop.
                            System.Threading.Thread.Sleep(500);
                        }

                        // Previous-day tail scan: the same update and select pattern, starting at
                        // OmitLastSeqno with only a start bound passed, so later rows of that date
                        // are still picked up. It stops after five minutes without rows.
                        if (this.IsOmitLastDateProcess)
                        {
                            htParam = new System.Collections.Generic.Dictionary<string, object>();
                            htParam.Add("TXDATE", this.OmitLastTxDate);
                            htParam.Add("SEQNO__START", this.OmitLastSeqno);
                            htParam.Add("PROCESSID", processID);
                            table = dbio.ExecuteQueryNonTx("SYSOPERQUEUE", "UpdateForProcOmitLastDate", htParam);

                            htParam = new System.Collections.Generic.Dictionary<string, object>();
                            htParam.Add("TXDATE", this.OmitLastTxDate);
                            htParam.Add("SEQNO__START", this.OmitLastSeqno);
                            table = dbio.ExecuteQueryNonTx("SYSOPERQUEUE", "SelectForUnProcOmitLastDate", htParam);
                            if (table.Rows.Count > 0)
                            {
                                foreach (System.Data.DataRow row in table.Rows)
                                {
                                    // The same gap rule as the main window, applied to
                                    // OmitLastSeqno and tagged with the old date.
                                    if (this.OmitLastSeqno + 1 != System.Convert.ToDecimal(row["SEQNO"]))
                                    {
                                        for (decimal i = this.OmitLastSeqno + 1; i < System.Convert.ToDecimal(row["SEQNO"]); i++)
                                        {
                                            Big2QueueSeqnoLinkedItem skip = new Big2QueueSeqnoLinkedItem(this.OmitLastTxDate, i);
                                            LinkedListSeqno.AddLast(skip);
                                            System.Console.Write("^OmitSeqnoL[" + i.ToString() + "]");
                                        }
                                    }
                                    this.OmitLastSeqno = System.Convert.ToDecimal(row["SEQNO"]);

                                    if (row["PROCESSID"].ToString() == processID)
                                    {
                                        if (row["OPERSTATUSCD"].ToString() == "RDY")
                                        {
                                            item = this.MakelinkedItem(row);
                                            ++fillCnt;
                                            lock (Distributor.thisLock) Distributor.Items.AddLast(item);
                                            System.Console.Write("+[" + item.Seqno.ToString() + "]");
                                        }
                                    }
                                    else
                                    {
                                        if (row["OPERSTATUSCD"].ToString() == "RDY")
                                        {
                                            Big2QueueSeqnoLinkedItem skip = new Big2QueueSeqnoLinkedItem(row["TXDATE"].ToString(), System.Convert.ToDecimal(row["SEQNO"]));
                                            LinkedListSeqno.AddLast(skip);
                                            System.Console.Write("^OmitSeqnoL[" + System.Convert.ToDecimal(row["SEQNO"]).ToString() + "]");
                                        }
                                    }
                                }
                                // Each scan that returns rows restarts the five-minute window.
                                this.OmitLastDateTime = System.DateTime.Now;
                            }
                            else
                            {
                                if (this.OmitLastDateTime.AddMinutes(5) < System.DateTime.Now)
                                {
                                    this.IsOmitLastDateProcess = false;
                                }
                            }
                        }


                        // Every omitted number is retried once per pass; next is read first
                        // because the node may be removed inside the loop.
                        System.Collections.Generic.LinkedListNode<Big2QueueSeqnoLinkedItem> node = LinkedListSeqno.First;
                        while (node != null)
                        {
                            System.Collections.Generic.LinkedListNode<Big2QueueSeqnoLinkedItem> next = node.Next;
                            htParam = new System.Collections.Generic.Dictionary<string, object>();
                            htParam.Add("TXDATE", node.Value.Date);
                            htParam.Add("SEQNO", node.Value.Seqno);
                            htParam.Add("PROCESSID", processID);
                            table = dbio.ExecuteQueryNonTx("SYSOPERQUEUE", "UpdateForProcOmit", htParam);

                            htParam = new System.Collections.Generic.Dictionary<string, object>();
                            htParam.Add("TXDATE", node.Value.Date);
                            htParam.Add("SEQNO", node.Value.Seqno);
                            table = dbio.ExecuteQueryNonTx("SYSOPERQUEUE", "SelectForUnProcOmit", htParam);
                            // Exactly one row means the number now resolves: the node is dropped
                            // whether or not the row is ours, and it is enqueued only when it
                            // carries this id and is RDY.
                            if (table != null && table.Rows.Count == 1)
                            {
                                LinkedListSeqno.Remove(node);

                                DataRow row = table.Rows[0];
                                if (row["PROCESSID"].ToString() == processID && row["OPERSTATUSCD"].ToString() == "RDY")
                                {
                                    item = this.MakelinkedItem(row);
                                    lock (Distributor.thisLock) Distributor.Items.AddLast(item);
                                    System.Console.Write("+[" + item.Seqno.ToString() + "]");
                                }
                                else
                                {
                                    // 다른놈이 가져갔음.
                                }
                            }
                            else
                            {
                                // A number that still does not return exactly one row is dropped
                                // five minutes after its RegDateTime.
                                if (node.Value.RegDateTime.AddMinutes(5) < System.DateTime.Now)
                                {
                                    LinkedListSeqno.Remove(node);
                                }
                            }

                            node = next;
                        }

                        sleepTime = 1000;
                    }
                }
                catch
                {
                    // An exception leaves the inner loop, so after the back-off sleep the outer
                    // pass repeats the whole setup, including cursor seeding and a new
                    // LinkedListSeqno.
                    System.Console.Write("X");
                    System.Threading.Thread.Sleep(sleepTime);
                    sleepTime *= 2;
                    if (sleepTime > 60000) sleepTime = 60000;
                }
                finally
                {
                    // The finally block runs on every exit from the try, adding one more second
                    // and closing the DB object, so each outer pass works with its own DB object.
                    System.Threading.Thread.Sleep(1000);
                    if (this.dbObject != null) this.dbObject.Close();
                }
            }
        }

        /// <summary>
        /// Only sets the flag; the worker stops at its next Closed check, which can come after a
        /// wait or a database call.
        /// </summary>
        public void Stop()
        {
            this.Status = EnumQueueTaskStatus.Closed;
        }

        /// <summary>
        /// Builds a queue item from a row's TXDATE and SEQNO in Added state, which is the status
        /// the Launcher looks for when it starts work.
        /// </summary>
        public Big2QueueLinkedItem MakelinkedItem(DataRow row)
        {
            Big2QueueLinkedItem item = new Big2QueueLinkedItem(Distributor.QueueInfo);
            item.Date = row["TXDATE"].ToString();
            item.Seqno = System.Convert.ToDecimal(row["SEQNO"]);
            item.Status = EnumQueueItemStatus.Added;
            return item;
        }

        public void SetBig2DBObject(Big2DBObject obj)
        {
            this.dbObject = obj;
        }
    }
}
