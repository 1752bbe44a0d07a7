/*
 * Boots the service by retrying setup loading until it succeeds, then starting the register loop
 * and parking the calling thread for good. QueueInfo must be set before Register starts, because
 * the register reads the dispatch host, port, URL and process ID from it.
 */
using System;
using System.Threading;

namespace FenlaVan.Service.JobDailyTx
{
    public class Big2JobDailyTxDistributor
    {
        private Object thisLock = new Object();

        #region ================== property ==================
        internal Big2JobDailyTxInfo QueueInfo { get; private set; } // 큐테이블 정보
        internal Big2JobDailyTxRegister Register { get; private set; } // 프로세서 등록 
        #endregion
        

        public Big2JobDailyTxDistributor()
        {
        }

        public void Run()
        {
            AutoResetEvent autoEvent = new AutoResetEvent(false);

            // Any exception from construction or Initialize, such as a SitePortNo that won't
            // parse, is swallowed and retried every 10 seconds with no limit.
            for (; ; )
            {
                try
                {
                    this.QueueInfo = new Big2JobDailyTxInfo(this);
                    this.QueueInfo.Initialize();
                    break;
                }
                catch
                {
                    System.Threading.Thread.Sleep(10 * 1000);
                }
            }
            
            this.Register = new Big2JobDailyTxRegister(this);
            this.Register.Start(true);


            // Nothing shown ever signals this event, so Run never returns and keeps the process
            // alive while the pool thread polls.
            autoEvent.WaitOne(); // 무한로프
        }

        public void Stop()
        {
            if (this.Register != null)
                this.Register.Stop();
        }
    }
}
