/*
 * Feeds the shared work list of a Big2ExecProgQueueDistributor from the SYSOPEREXECPROGQUEUE
 * table. Start first picks a starting sequence number for today. It then loops: it waits while the
 * distributor holds 100 or more items, claims a window of rows under this host and process, and
 * appends each claimed "RDY" row as an Added item, under the distributor's lock, for the launcher
 * to run. Sequence numbers skipped in a window, or held "RDY" by another process, go into
 * LinkedListSeqno and are retried one by one. After the date changes, the previous date keeps
 * being polled until it yields no rows for five minutes.
 */
namespace FenlaVan.Service.ExecProgQueue
{
    using FenlaVan.Common;
    using FenlaVan.Common.Manager;
    using FenlaVan.Core;
    using System;
    using System.Collections.Generic;
    using System.Threading;
    using System.Data;

    public class Big2ExecProgQueueAppender : IBig2Object
    {
        /// <summary>
        /// Volatile because Stop writes it from another thread while both polling loops read it on
        /// every pass.
        /// </summary>
        private volatile EnumQueueTaskStatus _Status;

        /// <summary>
        /// Database handle used by Start. It is assigned only by SetBig2DBObject and is closed in
        /// the finally block after each outer pass.
        /// </summary>
        Big2DBObject dbObject = null;

        internal Big2ExecProgQueueDistributor Distributor { get; private set; }

        internal DateTime LastProcDateTime { get; private set; }

        internal DateTime LastStatusTime { get; private set; }

        /// <summary>
        /// Setting the status also stamps LastStatusTime, so the time of the last transition can be
        /// read together with the value.
        /// </summary>
        internal EnumQueueTaskStatus Status
        {
            get { return _Status; }
            set { _Status = value; LastStatusTime = DateTime.Now; }
        }

        private Thread CurrentThread { get; set; }

        private int SleepMilliSecond { get; set; }


        /// <summary>
        /// State for draining the previous transaction date after a rollover. The flag keeps the
        /// catch-up block running, OmitLastTxDate and OmitLastSeqno mark where reading of that date
        /// resumes, and OmitLastDateTime is refreshed whenever the catch-up finds rows.
        /// </summary>
        private bool IsOmitLastDateProcess { get; set; }

        private DateTime OmitLastDateTime { get; set; }

        private string OmitLastTxDate { get; set; }

        private decimal OmitLastSeqno { get; set; }

        public Big2ExecProgQueueAppender(Big2ExecProgQueueDistributor distributor)
        {
            Distributor = distributor;
            Status = EnumQueueTaskStatus.Created;
        }


        /// <summary>
        /// With isBackground true the loop runs on a thread-pool thread and this returns at once;
        /// otherwise it runs on the caller's thread and blocks until Stop.
        /// </summary>
        public void Start(bool isBackground)
        {
            if (isBackground)
            {
                ThreadPool.QueueUserWorkItem(new WaitCallback(Start));
            }
            else
            {
                Start(new object());
            }
        }

        /// <summary>
        /// Holds sequence numbers that could not be taken in order, either gaps in a window or
        /// "RDY" rows held by another process. It is rebuilt empty at the start of each outer pass,
        /// so pending entries are dropped after an exception.
        /// </summary>
        internal LinkedList<Big2ExecProgQueueSeqnoLinkedItem> LinkedListSeqno { get; private set; }

        /// <summary>
        /// In the outer loop, each pass reconnects, recomputes the starting point and runs the
        /// inner loop until Closed or an exception. The catch then backs off before the next pass.
        /// </summary>
        public void Start(object stateInfo)
        {

            Dictionary<string, Object> param = null;

            var startDateTime = DateTime.Now;

            // Retry delay after an exception. It doubles on each failure up to 60000 ms and is
            // reset to 1000 after every inner pass that completes.
            int delay = 1000;

            while (Status != EnumQueueTaskStatus.Closed)
            {
                try
                {
                    LinkedListSeqno = new LinkedList<Big2ExecProgQueueSeqnoLinkedItem>();

                    // Rows are claimed under this host:process string, and only rows whose
                    // PROCESSID equals it are enqueued here.
                    string processName = Distributor.QueueInfo.HostID + ":" + Distributor.QueueInfo.ProcessID;

                    Status = EnumQueueTaskStatus.Doing;

                    CurrentThread = Thread.CurrentThread;

                    // dbObject is read right after this call. The appender passes itself in, and
                    // SetBig2DBObject is the member that stores the handle.
                    Big2CommonUtility.CreateBig2DBObject("999", this);

                    Big2DBIO dbio = new Big2DBIO("Sys", dbObject);

                    DataTable table = null;

                    DataTable tableRemRow = null;

                    param = new Dictionary<string, Object>();

                    // The starting point for today is the lowest unprocessed SEQNO minus one, else
                    // the highest processed SEQNO, else -1. Example: a lowest unprocessed SEQNO of
                    // 57 gives LastSeqno 56, so the first row read, 57, is exactly LastSeqno + 1
                    // and no gap is recorded.
                    param.Add("TXDATE", DateTime.Now.ToString("yyyyMMdd"));
                    table = dbio.ExecuteQueryNonTx("SYSOPEREXECPROGQUEUE", "SelectForMinSeqnoUnProc", param);

                    if (table != null && table.Rows.Count > 0 && !table.Rows[0].IsNull("SEQNO"))
                    {
                        Console.WriteLine("Set Start MinRow");

                        Distributor.QueueInfo.LastTxDate = DateTime.Now.ToString("yyyyMMdd");
                        Distributor.QueueInfo.LastSeqno = Convert.ToDecimal(table.Rows[0]["SEQNO"]) - 1;
                    }
                    else
                    {
                        table = dbio.ExecuteQueryNonTx("SYSOPEREXECPROGQUEUE", "SelectForMaxSeqnoProc", param);
                        if (table != null && table.Rows.Count > 0 && !table.Rows[0].IsNull("SEQNO"))
                        {
                            Console.WriteLine("Set Start MaxRow");
                            Distributor.QueueInfo.LastTxDate = DateTime.Now.ToString("yyyyMMdd");
                            Distributor.QueueInfo.LastSeqno = Convert.ToDecimal(table.Rows[0]["SEQNO"]);
                        }
                        else
                        {
                            Console.WriteLine("Set Start Today");
                            Distributor.QueueInfo.LastTxDate = DateTime.Now.ToString("yyyyMMdd");
                            Distributor.QueueInfo.LastSeqno = -1;
                        }
                    }

                    while (Status != EnumQueueTaskStatus.Closed)
                    {
                        LastProcDateTime = DateTime.Now;

                        var lastTxDateTime  = DateTime.Now;

                        // Back-pressure: while the shared list holds 100 items or more, wait up to
                        // one second at a time for the remover event, rechecking Closed each time.
                        while (Distributor.Items.Count >= 100 && Status != EnumQueueTaskStatus.Closed)
                        {
                            Distributor.AutoResetEventRemover.WaitOne(1000);
                        }


                        // The window size is 10, trimmed so the list does not pass 100. For
                        // example, with 95 items selectCnt becomes 5 and the window runs from
                        // LastSeqno to LastSeqno + 5.
                        int selectCnt = 10;
                        if (Distributor.Items.Count + (int)selectCnt > 100) selectCnt = 100 - Distributor.Items.Count;

                        param = new Dictionary<string, Object>();

                        param.Add("TXDATE", Distributor.QueueInfo.LastTxDate);
                        param.Add("SEQNO__START", Distributor.QueueInfo.LastSeqno);
                        param.Add("SEQNO__END", Distributor.QueueInfo.LastSeqno + selectCnt);
                        param.Add("PROCESSID", processName);
                        param.Add("PROCESSHOST", Distributor.QueueInfo.HostID);

                        // The claim update runs first under this process's name. The select over
                        // the same window then reads the rows back, including rows another process
                        // owns.
                        var dbModTable = dbio.ExecuteQueryNonTx("SYSOPEREXECPROGQUEUE", "UpdateForProc", param);

                        param = new Dictionary<string, Object>();

                        param.Add("TXDATE", Distributor.QueueInfo.LastTxDate);
                        param.Add("SEQNO__START", Distributor.QueueInfo.LastSeqno);
                        param.Add("SEQNO__END", Distributor.QueueInfo.LastSeqno + selectCnt);

                        dbModTable = dbio.ExecuteQueryNonTx("SYSOPEREXECPROGQUEUE", "SelectForProc", param);

                        Big2ExecProgQueueLinkedItem item = null;

                        int cntAdded = 0;

                        // Rows are handled in the order returned. LastSeqno advances to each row's
                        // SEQNO, so the next window starts after the last row seen.
                        if (dbModTable.Rows.Count > 0)
                        {

                            foreach (DataRow row in dbModTable.Rows)
                            {
                                // A jump means sequence numbers are missing, and each missing
                                // number is queued for retry. Example: LastSeqno 41 and a row with
                                // SEQNO 44 queue 42 and 43.
                                if (Distributor.QueueInfo.LastSeqno + 1 != Convert.ToDecimal(row["SEQNO"]))
                                {
                                    for (decimal i = Distributor.QueueInfo.LastSeqno + 1; i < Convert.ToDecimal(row["SEQNO"]); i++)
                                    {
                                        var omitItem = new Big2ExecProgQueueSeqnoLinkedItem(Distributor.QueueInfo.LastTxDate, i);
                                        LinkedListSeqno.AddLast(omitItem);

                                        Console.Write("^OmitSeqno[" + i.ToString() + "]");
                                    }

                                }

                                Distributor.QueueInfo.LastSeqno = Convert.ToDecimal(row["SEQNO"]);

                                // Only rows claimed under this process and still "RDY" become work
                                // items. Rows of this process in any other state are passed over
                                // without a retry entry.
                                if (row["PROCESSID"].ToString() == processName)
                                {

                                    if (row["OPERSTATUSCD"].ToString() == "RDY")
                                    {

                                        item = MakelinkedItem(row);

                                        cntAdded++;

                                        lock (Distributor.thisLock) Distributor.Items.AddLast(item);


                                    }

                                }
                                else
                                {
                                    // A "RDY" row held by another process is not dropped. It is
                                    // queued so the retry loop below rechecks it by its own date
                                    // and SEQNO.
                                    if (row["OPERSTATUSCD"].ToString() == "RDY")
                                    {
                                        var omitItem = new Big2ExecProgQueueSeqnoLinkedItem(row["TXDATE"].ToString(), Convert.ToDecimal(row["SEQNO"]));
                                        LinkedListSeqno.AddLast(omitItem);

                                        Console.Write("^TOmitSeqno[" + Convert.ToDecimal(row["SEQNO"]).ToString() + "]");
                                    }

                                }
                            }

                        }
                        else
                        {
                            //check new day
                            if (Distributor.QueueInfo.LastTxDate != Big2CommonUtility.GetSystemDateTime().ToString("yyyyMMdd"))
                            {
                                // An empty window on a changed system date means rollover. The old
                                // date and its last SEQNO are saved for the catch-up block, and
                                // reading restarts from -1 on the new date.
                                IsOmitLastDateProcess = true;
                                OmitLastDateTime = DateTime.Now;
                                OmitLastSeqno = Distributor.QueueInfo.LastSeqno;
                                OmitLastTxDate = Distributor.QueueInfo.LastTxDate;
                                //new date
                                Distributor.QueueInfo.LastTxDate = Big2CommonUtility.GetSystemDateTime().ToString("yyyyMMdd");
                                Distributor.QueueInfo.LastSeqno = -1;
                            }

                            // An empty window on the same date pauses half a second before the
                            // next poll.
                            Thread.Sleep(500);
                        }

                        // Catch-up for the previous date uses the same claim-then-select and gap
                        // handling as the main window. It differs in starting from OmitLastSeqno,
                        // passing no end bound, and advancing OmitLastSeqno instead of LastSeqno.
                        if (IsOmitLastDateProcess)
                        {
                            param = new Dictionary<string, Object>();
                            param.Add("TXDATE", OmitLastTxDate);
                            param.Add("SEQNO__START", OmitLastSeqno);
                            param.Add("PROCESSID", processName);
                            param.Add("PROCESSHOST", Distributor.QueueInfo.HostID);

                            dbModTable = dbio.ExecuteQueryNonTx("SYSOPEREXECPROGQUEUE", "UpdateForProcOmitLastDate", param);

                            param = new Dictionary<string, Object>();
                            param.Add("TXDATE", OmitLastTxDate);
                            param.Add("SEQNO__START", OmitLastSeqno);

                            dbModTable = dbio.ExecuteQueryNonTx("SYSOPEREXECPROGQUEUE", "SelectForUnProcOmitLastDate", param);

                            if (dbModTable.Rows.Count > 0)
                            {

                                foreach (DataRow row in dbModTable.Rows)
                                {
                                    if (OmitLastSeqno + 1 != Convert.ToDecimal(row["SEQNO"]))
                                    {
                                        for (decimal i = OmitLastSeqno + 1; i < Convert.ToDecimal(row["SEQNO"]); i++)
                                        {
                                            var omitItem = new Big2ExecProgQueueSeqnoLinkedItem(OmitLastTxDate, i);
                                            LinkedListSeqno.AddLast(omitItem);

                                            Console.Write("^OmitSeqnoL[" + i.ToString() + "]");
                                        }

                                    }

                                    OmitLastSeqno = Convert.ToDecimal(row["SEQNO"]);

                                    if (row["PROCESSID"].ToString() == processName)
                                    {

                                        if (row["OPERSTATUSCD"].ToString() == "RDY")
                                        {

                                            item = MakelinkedItem(row);

                                            cntAdded++;

                                            lock (Distributor.thisLock) Distributor.Items.AddLast(item);


                                        }

                                    }
                                    else
                                    {
                                        if (row["OPERSTATUSCD"].ToString() == "RDY")
                                        {
                                            var omitItem = new Big2ExecProgQueueSeqnoLinkedItem(row["TXDATE"].ToString(), Convert.ToDecimal(row["SEQNO"]));
                                            LinkedListSeqno.AddLast(omitItem);

                                            Console.Write("^OmitSeqnoL[" + Convert.ToDecimal(row["SEQNO"]).ToString() + "]");
                                        }

                                    }
                                }
                                // Finding rows keeps the catch-up alive; it switches off only
                                // after five minutes of empty results.
                                OmitLastDateTime = DateTime.Now;
                            }
                            else
                            {
                                if (OmitLastDateTime.AddMinutes(5) < DateTime.Now)
                                    IsOmitLastDateProcess = false;
                                
                            }
                        }

                        // In the retry pass over LinkedListSeqno, next is taken before the node
                        // may be removed, because removal detaches the node from the list.
                        for (var node = LinkedListSeqno.First; node != null; )
                        {
                            var next = node.Next;
                            param = new Dictionary<string, Object>();
                            param.Add("TXDATE", node.Value.Date);
                            param.Add("SEQNO", node.Value.Seqno);
                            param.Add("PROCESSID", processName);
                            param.Add("PROCESSHOST", Distributor.QueueInfo.HostID);

                            dbModTable = dbio.ExecuteQueryNonTx("SYSOPEREXECPROGQUEUE", "UpdateForProcOmit", param);

                            param = new Dictionary<string, Object>();
                            param.Add("TXDATE", node.Value.Date);
                            param.Add("SEQNO", node.Value.Seqno);

                            dbModTable = dbio.ExecuteQueryNonTx("SYSOPEREXECPROGQUEUE", "SelectForUnProcOmit", param);

                            // Exactly one row back ends the retry for that number. The row is
                            // enqueued only if this process holds it in "RDY" state; otherwise the
                            // entry is simply dropped.
                            if (dbModTable != null && dbModTable.Rows.Count == 1) {
                                LinkedListSeqno.Remove(node);

                                var row = dbModTable.Rows[0];
                                if (row["PROCESSID"].ToString() == processName)
                                {

                                    if (row["OPERSTATUSCD"].ToString() == "RDY")
                                    {

                                        item = MakelinkedItem(row);

                                        lock (Distributor.thisLock) Distributor.Items.AddLast(item);


                                    }

                                }

                            } else
                            {
                                //5分たってからも処理状態が変わらない場合は削除する
                                if (node.Value.RegDateTime.AddMinutes(5) < DateTime.Now)
                                {
                                    LinkedListSeqno.Remove(node);
                                }
                            }
                            node = next;
                        }

                        // A completed inner pass resets the exception backoff.
                        delay = 1000;
                    } //end while 2

                }
                catch
                {
                    // The backoff sequence is 1000, 2000, 4000 ms and so on, capped at 60000.
                    Console.Write("X");

                    Thread.Sleep(delay);

                    delay = delay * 2;

                    if (delay > 60000) delay = 60000;
                }
                finally
                {
                    // Runs after every outer pass, so the handle opened in this pass is closed
                    // before the next pass reconnects.
                    Thread.Sleep(1000);
                    if (dbObject != null) dbObject.Close();
                }
            }
        }

        /// <summary>
        /// Only sets the flag. The loops notice it at their next check, so Start may still finish
        /// the current pass first.
        /// </summary>
        public void Stop()
        {
            Status = EnumQueueTaskStatus.Closed;
        }

        /// <summary>
        /// Copies the row's columns into an item tied to the distributor's QueueInfo. Added is the
        /// status the launcher looks for when starting items.
        /// </summary>
        public Big2ExecProgQueueLinkedItem MakelinkedItem(DataRow row)
        {
            Big2ExecProgQueueLinkedItem item = new Big2ExecProgQueueLinkedItem(Distributor.QueueInfo);

            item.Date = row["TXDATE"].ToString();
            item.Seqno = Convert.ToDecimal(row["SEQNO"]);

            item.ProgName = row["EXECPROGRAM"].ToString();
            item.Path = row["PATH"].ToString();
            item.Arguments = row["ARG"].ToString();

            item.Status = EnumQueueItemStatus.Added;

            return item;
        }

        /// <summary>
        /// Stores the handle that Start wraps in its Big2DBIO.
        /// </summary>
        public void SetBig2DBObject(Big2DBObject obj)
        {
            dbObject = obj;
        }
    }
}
