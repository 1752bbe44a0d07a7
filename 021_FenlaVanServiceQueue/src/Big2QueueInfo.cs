/*
 * Loads and holds the service's runtime settings through Big2DBIOManager: the site name, port and
 * URL, the launcher's concurrency limit and inter-launch delay, and the current process ID. The
 * distributor creates one instance and calls Initialize before any worker starts. The workers then
 * read these values through the distributor.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Diagnostics;
using FenlaVan.Common;
using FenlaVan.Common.Manager;


namespace FenlaVan.Service.Queue
{
    public class Big2QueueInfo
	{

        public Big2QueueInfo(Big2QueueDistributor distributor)
        {
            this.Distributor = distributor;

            this.LastProcDateTime = System.DateTime.Now;
            this.LastSeqno = decimal.MinusOne;
            
            this.Status = EnumQueueTaskStatus.Created;
        }

        internal Big2QueueDistributor Distributor { get; private set; }

        internal int ThreadMaxCnt { get; private set; }
        internal int ServiceThreadInterDelayMiliSecond { get; private set; }

        internal DateTime LastProcDateTime { get; private set; }
        internal DateTime LastStatusTime { get; private set; }

        private EnumQueueTaskStatus _Status;
        internal EnumQueueTaskStatus Status 
        { 
            get 
            {
                return this._Status;
            }
            // Every assignment refreshes LastStatusTime, even when the new value equals the old
            // one.
            set
            {
                this._Status = value;
                LastStatusTime = System.DateTime.Now;
            }
        }

        private Thread CurrentThread { get; set; }

        internal string QueueDispHostID { get; private set; }
        internal int QueueDispPortNo { get; private set; }
        internal string QueueDispUrl { get; private set; }
        internal string QueueDispHostIPAddress { get; private set; }

        internal DateTime LastUpdateDateTime { get; private set; }

        internal string LastTxDate { get; set; }
        internal decimal LastSeqno { get; set; }
        internal string HostID { get; private set; }
        internal string ProcessID { get; private set; }

        internal void Initialize()
        {
            Console.WriteLine("Big2QueueInfo");

            this.QueueDispHostID = Big2DBIOManager.GetSetupOption("SiteName");
            // Int32.Parse throws on a missing or non-numeric port. That aborts Initialize and
            // sends the distributor into its ten-second retry loop.
            this.QueueDispPortNo = Int32.Parse(Big2DBIOManager.GetSetupOption("SitePortNo"));
            this.QueueDispUrl = Big2DBIOManager.GetSetupOption("SiteUrl");

            string threadCntStr = Big2DBIOManager.GetSetupOption("ServiceThreadMaxCnt");
            int threadCnt;
            // Unlike the port, a bad thread count falls back to 10; for example, a setting of
            // "abc" yields ThreadMaxCnt = 10.
            if (!Int32.TryParse(threadCntStr, out threadCnt)) threadCnt = 10;
            this.ThreadMaxCnt = threadCnt;

            string threadDelayStr = Big2DBIOManager.GetSetupOption("ServiceThreadInterDelayMiliSecond");
            int threadDelay;
            // The delay uses the same fallback, so an unparsable value becomes 10 ms. Zero or a
            // negative value is kept and makes the launcher skip its pause between launches.
            if (!Int32.TryParse(threadDelayStr, out threadDelay)) threadDelay = 10;
            this.ServiceThreadInterDelayMiliSecond = threadDelay;
          
            this.ProcessID = Process.GetCurrentProcess().Id.ToString();

            this.LastProcDateTime = Big2CommonUtility.GetSystemDateTime();

            // The URL is appended straight after the port with no separator, e.g. "Host >
            // site:8080/path".
            Console.WriteLine("Host > " + QueueDispHostID + ":" + QueueDispPortNo.ToString() + QueueDispUrl);
        }
    }
}
