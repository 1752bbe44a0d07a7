/*
 * Runs an endless dispatch loop for this host. Each pass first claims the host's SYSOPERJOBTIMER
 * row for this process, but waits while another process has stamped it within the last three
 * minutes. It then spends about one minute reading every SYSJOBTIMER entry each second and sends
 * an HTTP request to the dispatch site for each one whose interval has passed. Failed passes back
 * off from 1 up to 60 seconds before retrying.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using FenlaVan.Common;
using FenlaVan.Common.Manager;

namespace FenlaVan.Service.JobTimer
{
    public class Big2JobTimerRegister : IBig2Object
    {
        internal Big2JobTimerDistributor Distributor { get; private set; }
        private Thread CurrentThread { get; set; }

        public Big2JobTimerRegister(Big2JobTimerDistributor distributor)
        {
            Distributor = distributor;
        }

        /// <summary>
        /// When isBackground is true, queues the object overload on the thread pool and returns at
        /// once; otherwise the loop runs on the caller's thread and never returns.
        /// </summary>
        public void Start(Boolean isBackground)
        {
            if (isBackground == true)
            {
                ThreadPool.QueueUserWorkItem(new WaitCallback(Start));
                return;
            }

            Start(new Object());
        }

        public void Start(Object stateInfo)
        {
            Dictionary<String, Object> conditions = null;

            DateTime currTime;
            currTime = DateTime.Now;

            // Last fire time per timer ID, kept for the whole loop so re-reading the table each
            // pass does not refire anything early; an ID seen for the first time fires
            // immediately.
            Dictionary<string, DateTime> SJobTimers = new Dictionary<string, DateTime>();

            // Backoff delay for failed passes: 1000 ms, then 2000, 4000 and so on after each
            // failure, capped at 60000, and reset to 1000 after each second of successful
            // dispatching.
            Int64 iElapsed = 1000;
            do
            {
                try
                {
                    // Recorded so Stop can abort the thread that runs this loop.
                    CurrentThread = System.Threading.Thread.CurrentThread;

                    Big2CommonUtility.CreateBig2DBObject("999", this);
                    Big2DBIO dbio = new Big2DBIO("Sys", dbObject);

                    System.DateTime sysDateTime = Big2CommonUtility.GetSystemDateTime();
                    dbio.PushConnections();
                    try
                    {
                        conditions = new Dictionary<String, Object>();
                        conditions.Add("HOSTID", Distributor.QueueInfo.HostID);
                        System.Data.DataTable table = dbio.ExecuteQueryNonTx("SYSOPERJOBTIMER", "SelectKey1", conditions);
                        // No row for this host yet, so insert one naming this process as owner
                        // with the current date and time as its stamp.
                        if (table.Rows.Count < 1)
                        {
                            System.Data.DataRow row = table.NewRow();
                            row["HOSTID"] = Distributor.QueueInfo.HostID;
                            row["ID"] = Guid.NewGuid().ToString();
                            row["TXDATE"] = sysDateTime.ToString("yyyyMMdd");
                            row["HHMMSS"] = sysDateTime.ToString("HHmmss");
                            row["PROCESSID"] = Distributor.QueueInfo.ProcessID;
                            row["REGISTDATETIME"] = Big2CommonUtility.GetSystemDateTime();
                            row["LASTUPDATEDATETIME"] = Big2CommonUtility.GetSystemDateTime();
                            row["MODIFYPROTECTHASH"] = "hash";
                            table.Rows.Add(row);
                            dbio.UpdateTable("SYSOPERJOBTIMER", table);
                        }
                        else
                        {
                            System.Data.DataRow row = table.Rows[0];
                            // Another process owns the row, and its TXDATE+HHMMSS stamp acts as a
                            // heartbeat; an unparsable stamp counts as 10 minutes old. With a
                            // stamp of 12:00:00, at 12:02:30 the age is 2.5 minutes, so this
                            // instance waits; from 12:03:00 on it takes over.
                            if (row["PROCESSID"].ToString() != Distributor.QueueInfo.ProcessID)
                            {
                                DateTime rowdtm;
                                try
                                {
                                    rowdtm = DateTime.ParseExact(row["TXDATE"].ToString() + row["HHMMSS"].ToString(), "yyyyMMddHHmmss", null);
                                }
                                catch
                                {
                                    rowdtm = sysDateTime.AddMinutes(-10);
                                }

                                if (sysDateTime.Subtract(rowdtm).TotalMinutes < 3)
                                {
                                    System.Threading.Thread.Sleep(60000);
                                    // The continue still runs the inner finally and the outer
                                    // finally, so the wait is about 61 seconds and dbObject is
                                    // closed before the next attempt.
                                    continue;
                                }
                            }

                            // Owned by this process or stale: restamp with the current time and
                            // take ownership, so other instances see a fresh heartbeat.
                            row["TXDATE"] = sysDateTime.ToString("yyyyMMdd");
                            row["HHMMSS"] = sysDateTime.ToString("HHmmss");
                            row["PROCESSID"] = Distributor.QueueInfo.ProcessID;
                            dbio.UpdateTable("SYSOPERJOBTIMER", table);
                        }

                        dbio.Commit();
                    }
                    finally
                    {
                        dbio.PopConnections();
                    }

                    System.Data.DataTable itemTable = dbio.ExecuteQuery("SYSJOBTIMER", "SelectKey0");

                    // The dispatch loop stops about one minute after this time, so the heartbeat
                    // is renewed roughly every minute, well inside the three-minute limit, and
                    // timer changes are picked up.
                    DateTime runStart = sysDateTime;
                    while (true)
                    {
                        foreach (System.Data.DataRow row in itemTable.Rows)
                        {
                            String jobTimerId = row["ID"].ToString();

                            if (SJobTimers.ContainsKey(jobTimerId))
                            {
                                DateTime lastRun = SJobTimers[jobTimerId];
                                Int32 sec = Convert.ToInt32(row["INTERVALSEC"]);
                                // Skip until INTERVALSEC has passed. With a last fire at 10:00:00
                                // and 30 seconds, it fires on the first one-second tick at or
                                // after 10:00:30.
                                if (lastRun.AddSeconds(sec) > Big2CommonUtility.GetSystemDateTime())
                                    continue;

                                SJobTimers[jobTimerId] = Big2CommonUtility.GetSystemDateTime();
                            }
                            else
                            {
                                SJobTimers.Add(jobTimerId, Big2CommonUtility.GetSystemDateTime());
                            }

                            Console.Write("+");
                            String urlParam = "JobId=" + row["JOBID"].ToString() + ";TimerId=" + row["TIMERID"].ToString();
                            
                            Console.Write("(");

                            // The fire time is already recorded, so if this request throws the
                            // pass falls into the backoff catch and this timer waits a full
                            // interval again.
                            Big2InnerProcManager.HttpRequest("Timer", Distributor.QueueInfo.QueueDispHostID, Distributor.QueueInfo.QueueDispPortNo, Distributor.QueueInfo.QueueDispUrl, urlParam);
                            
                            Console.Write(")");
                        }

                        if (runStart.AddMinutes(1) < Big2CommonUtility.GetSystemDateTime())
                            break;

                        System.Threading.Thread.Sleep(1000);

                        iElapsed = 1000;
                    }
                    continue;
                }
                catch
                {
                    Console.Write("X");
                    System.Threading.Thread.Sleep((Int32)iElapsed);
                    iElapsed = iElapsed * 2;
                    if (iElapsed > 60000)
                        iElapsed = 60000;
                    continue;
                }
                finally
                {
                    // Runs after every pass, good or failed, adding a one-second pause and closing
                    // the connection object used for that pass.
                    System.Threading.Thread.Sleep(1000);
                    if (dbObject != null)
                        dbObject.Close();
                }
            }
            while (true);
        }

        /// <summary>
        /// Ends the loop by aborting the thread recorded when the loop started.
        /// </summary>
        public void Stop()
        {
            CurrentThread.Abort();
        }

        private Big2DBObject dbObject;

        #region IBig2Object Members

        /// <summary>
        /// Receives the connection object that each pass of Start uses and then closes in its
        /// finally.
        /// </summary>
        public void SetBig2DBObject(Big2DBObject obj)
        {
            this.dbObject = obj;
        }

        #endregion
    }
}
