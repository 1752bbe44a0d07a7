/*
 * Polls the daily-batch schedule once a minute. For each job whose scheduled time falls in the
 * last five minutes, it makes sure one execution row exists for today and asks the dispatch site
 * over HTTP to run it. Start(Boolean) runs the polling loop either on a pool thread or on the
 * caller's thread, and the loop records that thread so Stop can abort it. The database object
 * comes from the dbObject field, which only SetBig2DBObject assigns; it is closed after every
 * failure and obtained again on the next outer pass, with a doubling retry delay capped at one
 * minute.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Threading;
using FenlaVan.Common;
using FenlaVan.Common.Manager;

namespace FenlaVan.Service.JobDailyTx
{
    public class Big2JobDailyTxRegister : IBig2Object
    {
        private Big2DBObject dbObject = null;

        #region ================== property ==================
        internal Big2JobDailyTxDistributor Distributor { get; private set; } // 분배기
        private Thread CurrentThread { get; set; }
        #endregion

        public Big2JobDailyTxRegister(Big2JobDailyTxDistributor distributor)
        {
            this.Distributor = distributor;
        }

        /// <summary>
        /// With true, the loop runs on a thread-pool thread and this call returns at once; with
        /// false, it runs on the caller's thread and never returns.
        /// </summary>
        public void Start(Boolean isBackground)
        {
            if (isBackground)
            {
                ThreadPool.QueueUserWorkItem(new WaitCallback(Start));
            }
            else
            {
                this.Start(new Object());
            }
        }

        public void Start(Object stateInfo)
        {
            Dictionary<string, object> param = null;
            DataTable table = null;
            DataRow param2 = null;
            DataTable dt = null;
            // Retry delay after a failure, in milliseconds: successive failures sleep 1s, 2s, 4s,
            // 8s, 16s and 32s, then 60s for every further failure, and the delay resets to 1s
            // after each pass that completes.
            int timeOut = 1000;

            while (true)
            {
                try
                {
                    // Stored on every outer pass so that Stop aborts the thread actually running
                    // the loop.
                    this.CurrentThread = Thread.CurrentThread;
                    Big2CommonUtility.CreateBig2DBObject("999", this);

                    // The 'Sys' DBIO wraps whatever the dbObject field holds after the call above.
                    Big2DBIO db = new Big2DBIO("Sys", this.dbObject);

                    #region ========################################################## START
                    // This inner loop has no normal exit, so the finally block runs only after an
                    // exception or an abort.
                    for (; ; )
                    {
                        // 업무시간대에 실행해야 할 일배치프로그램정보 테이블 읽기
                        dt = db.ExecuteQueryNonTx("SYSJOBDAILYTX", "SelectForProc");

                        // The window is the five minutes up to now, compared as fixed-width HHmm
                        // strings. At 10:03 it runs from "0958" to "1003", so a PROCHHMM of "1000"
                        // matches. Because passes are a minute apart, a job matches on several
                        // passes. Near midnight, e.g. at 00:02, the start "2357" is greater than
                        // the end "0002", so no row matches.
                        DateTime now = Big2CommonUtility.GetSystemDateTime();
                        String txDate = now.ToString("yyyyMMdd");
                        String hhmmStart = now.AddMinutes(-5).ToString("HHmm");
                        String hhmmEnd = now.AddMinutes(0).ToString("HHmm");
                        // processId joins the OS process ID with this pass's HHmmss, e.g.
                        // "4120:100312", so its value changes from pass to pass.
                        String processId = this.Distributor.QueueInfo.ProcessID + ":" + now.ToString("HHmmss");
                        

                        // 회사코드, 작업ID, 일배치프로그램ID로 일배치프로세스주관프로필리스트 읽기
                        foreach (DataRow rowQueueInfo in dt.Rows)
                        {
                            if (String.Compare(rowQueueInfo["PROCHHMM"].ToString(), hhmmStart) >= 0 &&
                                String.Compare(rowQueueInfo["PROCHHMM"].ToString(), hhmmEnd) <= 0)
                            {
                                param = new Dictionary<string, object>();
                                param.Add("COID", rowQueueInfo["COID"].ToString());
                                param.Add("JOBID", rowQueueInfo["JOBID"].ToString());
                                param.Add("DAILYTXID", rowQueueInfo["DAILYTXID"].ToString());
                                param.Add("TXDATE", txDate);
                                param.Add("PROCESSID", processId);
                                

                                // 일배치프로세스수행내역 락 걸기
                                db.ExecuteQueryNonTx("SYSOPERJOBDAILYTX", "UpdateForProc", param);

                                // 일배치프로그램프로필리스트 읽기 
                                param = new Dictionary<string, object>();
                                param.Add("COID", rowQueueInfo["COID"].ToString());
                                param.Add("JOBID", rowQueueInfo["JOBID"].ToString());
                                param.Add("DAILYTXID", rowQueueInfo["DAILYTXID"].ToString());
                                param.Add("TXDATE", txDate);

                                // Reads back today's execution row for this job after the update
                                // above; whether a row exists decides between registering and
                                // re-dispatching.
                                table = db.ExecuteQueryNonTx("SYSOPERJOBDAILYTX", "SelectForProc", param);
                                param2 = null;
                                // With no row yet, the loop inserts one with status RDY and this
                                // pass's processId, then dispatches. On later passes the row
                                // exists, so the job is not inserted again for the same TXDATE.
                                if (table.Rows.Count < 1)
                                {
                                    // 일배치프로세스수행내역 등록                                
                                    param2 = table.NewRow();
                                    param2["COID"] = rowQueueInfo["COID"].ToString();
                                    param2["JOBID"] = rowQueueInfo["JOBID"].ToString();
                                    param2["DAILYTXID"] = rowQueueInfo["DAILYTXID"].ToString();
                                    param2["ID"] = Guid.NewGuid().ToString();
                                    param2["OPERSTATUSCD"] = "RDY";
                                    param2["TXDATE"] = txDate;
                                    param2["PROCESSID"] = processId;
                                    param2["REGISTDATETIME"] = Big2CommonUtility.GetSystemDateTime();
                                    param2["LASTUPDATEDATETIME"] = Big2CommonUtility.GetSystemDateTime();
                                    table.Rows.Add(param2);
                                    // The row is saved before the HTTP call, so if the request
                                    // fails the RDY row still exists and the job takes the else
                                    // branch on later passes.
                                    db.UpdateTable("SYSOPERJOBDAILYTX", table);

                                    Console.Write("+");

                                    // The request parameter is semicolon-separated key=value
                                    // pairs, e.g. CoId=01;JobId=J1;DailyTxId=D1;TxDate=yyyyMMdd.
                                    String parameter = "CoId=" + rowQueueInfo["COID"].ToString() + ";" +
                                            "JobId=" + rowQueueInfo["JOBID"].ToString() + ";" +
                                            "DailyTxId=" + rowQueueInfo["DAILYTXID"].ToString() + ";" +
                                            "TxDate=" + txDate;

                                    Console.Write("(");
                                    // Sends the job to the dispatch site configured in QueueInfo;
                                    // an exception here goes to the outer catch and abandons the
                                    // rest of this pass.
                                    Big2InnerProcManager.HttpRequest("DailyTx",
                                            this.Distributor.QueueInfo.QueueDispHostID,
                                            this.Distributor.QueueInfo.QueueDispPortNo,
                                            this.Distributor.QueueInfo.QueueDispUrl,
                                                parameter);
                                    
                                    Console.Write(")");
                                }
                                else
                                {
                                    // 일배치프로세스수행내역 조회                                
                                    param2 = table.Rows[0];

                                    if (param2["OPERSTATUSCD"].ToString() == "RDY")
                                    {
                                        // An existing RDY row is dispatched again only if its
                                        // PROCESSID equals this pass's value. Because that value
                                        // carries the current HHmmss, a row left by an earlier
                                        // pass normally does not match and is skipped.
                                        if (param2["PROCESSID"].ToString() == processId)
                                        {
                                            String parameter = "CoId=" + rowQueueInfo["COID"].ToString() + ";" +
                                                    "JobId=" + rowQueueInfo["JOBID"].ToString() + ";" +
                                                    "DailyTxId=" + rowQueueInfo["DAILYTXID"].ToString() + ";" +
                                                    "TxDate=" + txDate;

                                            Console.Write("(");
                                            Big2InnerProcManager.HttpRequest("DailyTx",
                                                    this.Distributor.QueueInfo.QueueDispHostID,
                                                    this.Distributor.QueueInfo.QueueDispPortNo,
                                                    this.Distributor.QueueInfo.QueueDispUrl,
                                                        parameter);
                                            
                                            Console.Write(")");
                                        }
                                    }
                                }

                            }
                        }

                        System.Threading.Thread.Sleep(1000 * 60);

                        // Reaching this line means a full pass succeeded, so the failure backoff
                        // starts over at one second.
                        timeOut = 1000;
                    }

                    #endregion
                }
                catch (Exception exc)
                {
                    Console.Write("X");
                    Console.WriteLine(exc.ToString());

                    // Sleeps for the current delay, then doubles it for the next failure, capping
                    // it at 60 seconds.
                    Thread.Sleep(timeOut);
                    timeOut = timeOut * 2;

                    if (timeOut >= 1000 * 60)
                        timeOut = 1000 * 60;
                }
                finally
                {
                    // DB 해제
                    Thread.Sleep(1000);
                    // Closing here pairs with the fresh CreateBig2DBObject call at the top of the
                    // next outer pass.
                    if (this.dbObject != null)
                        this.dbObject.Close();
                }
            }
        }

        public void Stop()
        {
            // Aborts the thread recorded at the start of the loop's latest outer pass; that field
            // is set only once Start(Object) has begun running.
            this.CurrentThread.Abort();
        }

        /// <summary>
        /// Receives the database object that the polling loop wraps in its 'Sys' Big2DBIO.
        /// </summary>
        public void SetBig2DBObject(Big2DBObject obj)
        {
            this.dbObject = obj;
        }
    }
}
