/*
 * Feeds the shared reserve list from the SYSOPERRESERVQUEUE table in a worker loop. Each pass
 * builds a window from the cursor kept in the distributor's QueueInfo up to the current system
 * time. It sends that window to UpdateForProc and then to SelectForProc, appends rows that carry
 * this process's id and RDY state to Distributor.Items under thisLock, and moves the cursor past
 * every returned row. On any exception it backs off, closes the database object and starts again
 * with a rewound cursor.
 */
namespace FenlaVan.Service.Reserve;
using System;
using System.Collections.Generic;
using System.Data;
using System.Net;
using System.Threading;
using FenlaVan.Common;

public class Big2ReserveAppender : FenlaVan.Common.IBig2Object
{
    private EnumQueueTaskStatus _Status;
    private Big2DBObject dbObject = null;
    /// <summary>
    /// Volatile so that a Stop call from another thread is seen by both polling loops without a
    /// lock.
    /// </summary>
    private volatile bool stopRequested;

    public Big2ReserveAppender(Big2ReserveDistributor distributor)
    {
        this.Distributor = distributor;
        this.Status = EnumQueueTaskStatus.Created;
    }

    internal Big2ReserveDistributor Distributor { get; private set; }

    internal DateTime LastProcDateTime { get; private set; }

    internal DateTime LastStatusTime { get; private set; }

    internal EnumQueueTaskStatus Status
    {
        get => this._Status;
        set
        {
            this._Status = value;
            this.LastStatusTime = DateTime.Now;
        }
    }

    private Thread? CurrentThread { get; set; }

    private int SleepMilliSecond { get; set; }

    public void Start(bool isBackground)
    {
        // Cleared before the loop is queued, so the loop runs again when it is started after a
        // Stop.
        this.stopRequested = false;
        if (isBackground)
        {
            ThreadPool.QueueUserWorkItem(new WaitCallback(this.Start));
        }
        else
        {
            this.Start(new object());
        }
    }

    public void Start(object? stateInfo)
    {
        Dictionary<string, object?>? dicResult = null;
        var sleepDateTime = DateTime.Now;
        // Back-off delay after a failure. It starts at 1000 ms and doubles after each failed pass,
        // capped at 60000 ms: 1000, 2000, 4000 … 32000, then 60000. A completed inner pass resets
        // it to 1000.
        var sleepMilliSecond = 1000;
        while (!this.stopRequested)
        {
            try
            {
                try
                {
                    // On every restart the cursor is rewound to five minutes before system time
                    // with the lowest transaction key, so recent rows are scanned again.
                    var txDate12M = Big2CommonUtility.GetSystemDateTime().AddMinutes(-5);
                    this.Distributor.QueueInfo.LastReserveDate = txDate12M.ToString("yyyyMMdd");
                    this.Distributor.QueueInfo.LastReserveTime = txDate12M.ToString("HHmmss");
                    this.Distributor.QueueInfo.LastTxDate = "00000000";
                    this.Distributor.QueueInfo.LastSeqno = 0;
                    // Host name plus process id; only rows whose PROCESSID equals this string are
                    // queued.
                    var procId = System.Net.Dns.GetHostName() + ":" + System.Diagnostics.Process.GetCurrentProcess().Id.ToString();
                    this.Status = EnumQueueTaskStatus.Doing;
                    this.CurrentThread = System.Threading.Thread.CurrentThread;
                    // dbObject is assigned only in SetBig2DBObject. This call is handed the
                    // appender itself before dbObject is read on the next line.
                    Big2CommonUtility.CreateBig2DBObject("999", this);
                    Big2DBIO dbioSys = new Big2DBIO("Sys", this.dbObject);
                    DataTable? dataTable = null;
                    while (!this.stopRequested)
                    {
                        this.LastProcDateTime = DateTime.Now;
                        var sleepStartDateTime = DateTime.Now;
                        // Caps the shared list at 100 items. It waits in 1 s slices on the remover
                        // event so that a stop request is still noticed.
                        while (this.Distributor.Items.Count >= 100 && !this.stopRequested)
                        {
                            this.Distributor.AutoResetEventRemover.WaitOne(1000, false);
                        }
                        // The START keys carry the cursor and the END keys carry the current
                        // system time. The dictionary is rebuilt for SelectForProc, so that call
                        // gets its own END time.
                        dicResult = new Dictionary<string, object?>();
                        dicResult.Add("RESERVDATE__START", this.Distributor.QueueInfo.LastReserveDate);
                        dicResult.Add("RESERVHHMMSS__START", this.Distributor.QueueInfo.LastReserveTime);
                        dicResult.Add("TXDATE__START", this.Distributor.QueueInfo.LastTxDate);
                        dicResult.Add("SEQNO__START", this.Distributor.QueueInfo.LastSeqno);
                        txDate12M = Big2CommonUtility.GetSystemDateTime();
                        dicResult.Add("RESERVDATE__END", txDate12M.ToString("yyyyMMdd"));
                        dicResult.Add("RESERVHHMMSS__END", txDate12M.ToString("HHmmss"));
                        dicResult.Add("PROCESSID", procId);
                        dataTable = dbioSys.ExecuteQueryNonTx("SYSOPERRESERVQUEUE", "UpdateForProc", dicResult);
                        dicResult = new Dictionary<string, object?>();
                        dicResult.Add("RESERVDATE__START", this.Distributor.QueueInfo.LastReserveDate);
                        dicResult.Add("RESERVHHMMSS__START", this.Distributor.QueueInfo.LastReserveTime);
                        dicResult.Add("TXDATE__START", this.Distributor.QueueInfo.LastTxDate);
                        dicResult.Add("SEQNO__START", this.Distributor.QueueInfo.LastSeqno);
                        txDate12M = Big2CommonUtility.GetSystemDateTime();
                        dicResult.Add("RESERVDATE__END", txDate12M.ToString("yyyyMMdd"));
                        dicResult.Add("RESERVHHMMSS__END", txDate12M.ToString("HHmmss"));
                        dicResult.Add("PROCESSID", procId);
                        dataTable = dbioSys.ExecuteQueryNonTx("SYSOPERRESERVQUEUE", "SelectForProc", dicResult);
                        Big2ReserveLinkedItem? queueLinkedItem = null;
                        // Free slots at select time. For example, 97 queued items leave 3: three
                        // RDY rows bring it to 0 and are queued, and the fourth brings it to -1
                        // and ends the scan.
                        var remainCnt = 100 - this.Distributor.Items.Count;
                        if (dataTable.Rows.Count > 0)
                        {
                            foreach (DataRow currentRow in dataTable.Rows)
                            {
                                if ((currentRow["PROCESSID"].ToString() ?? "") == procId)
                                {
                                    if ((currentRow["OPERSTATUSCD"].ToString() ?? "") == "RDY")
                                    {
                                        queueLinkedItem = this.MakelinkedItem(currentRow);
                                        remainCnt--;
                                        if (remainCnt < 0)
                                        {
                                            // The row that ends the scan is neither queued nor
                                            // passed by the cursor, so a later pass reads it
                                            // again.
                                            break;
                                        }
                                        // Appended under thisLock because the launcher and remover
                                        // walk and change the same list.
                                        lock (this.Distributor.thisLock) this.Distributor.Items.AddLast(queueLinkedItem);
                                        Console.Write("+[" + queueLinkedItem.Seqno + "]");
                                    }
                                }
                                // The cursor moves past every returned row, matched or not, so
                                // later selects start after it.
                                this.Distributor.QueueInfo.LastReserveDate = currentRow["RESERVDATE"].ToString() ?? "";
                                this.Distributor.QueueInfo.LastReserveTime = currentRow["RESERVHHMMSS"].ToString() ?? "";
                                this.Distributor.QueueInfo.LastTxDate = currentRow["TXDATE"].ToString() ?? "";
                                this.Distributor.QueueInfo.LastSeqno = Convert.ToDecimal(currentRow["SEQNO"]);
                            }
                        }
                        else
                        {
                            Thread.Sleep(500);
                        }
                        sleepMilliSecond = 1000;
                    }
                }
                catch
                {
                    Console.Write("X");
                    // Waits the current back-off delay, then doubles it for the next failure.
                    Thread.Sleep(sleepMilliSecond);
                    sleepMilliSecond *= 2;
                    if (sleepMilliSecond > 60000) sleepMilliSecond = 60000;
                }
            }
            finally
            {
                // Runs after a failure and after a stop. It pauses 1 s and closes the database
                // object, which the next outer pass creates again.
                Thread.Sleep(1000);
                if (this.dbObject != null) this.dbObject.Close();
            }
        }
    }

    /// <summary>
    /// Does not interrupt a sleep or query in progress; the loops exit at their next flag check.
    /// </summary>
    public void Stop()
    {
        this.stopRequested = true;
        this.Status = EnumQueueTaskStatus.Closed;
    }

    /// <summary>
    /// Builds a list item from TXDATE and SEQNO that shares the distributor's QueueInfo. Its Added
    /// state is what the launcher looks for.
    /// </summary>
    public Big2ReserveLinkedItem MakelinkedItem(DataRow row)
    {
        Big2ReserveLinkedItem item = new Big2ReserveLinkedItem(this.Distributor.QueueInfo);
        item.Date = row["TXDATE"].ToString() ?? "";
        item.Seqno = Convert.ToDecimal(row["SEQNO"]);
        item.Status = EnumQueueItemStatus.Added;
        return item;
    }

    public void SetBig2DBObject(Big2DBObject obj)
    {
        this.dbObject = (Big2DBObject)obj;
    }
}
