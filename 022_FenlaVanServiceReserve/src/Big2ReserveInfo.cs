/*
 * Holds the reserve service's settings and progress values. The constructor stamps the times and
 * sets the Created status. Initialize then reads the site host, port and URL, the thread maximum
 * and the inter-thread delay from the setup options. The last two fall back to 10 when missing or
 * not numeric. It also records the process id and the system time. The LastReserve, LastTxDate and
 * LastSeqno values have internal setters, so other code in the assembly can update them.
 */
namespace FenlaVan.Service.Reserve
{
    using System;
    using System.Threading;

    public class Big2ReserveInfo
    {
        private EnumQueueTaskStatus _Status;

        public Big2ReserveInfo(Big2ReserveDistributor distributor)
        {
            this.Distributor = distributor;
            this.LastProcDateTime = DateTime.Now;
            this.Status = EnumQueueTaskStatus.Created;
        }

        internal Big2ReserveDistributor Distributor { get; private set; }

        internal int ThreadMaxCnt { get; private set; }

        internal int ServiceThreadInterDelayMiliSecond { get; private set; }

        internal DateTime LastProcDateTime { get; private set; }

        internal DateTime LastStatusTime { get; private set; }

        /// <summary>
        /// Every assignment, including the one in the constructor, refreshes LastStatusTime, so it
        /// shows when the status last changed.
        /// </summary>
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

        internal string? QueueDispHostID { get; private set; }

        internal int QueueDispPortNo { get; private set; }

        internal string? QueueDispUrl { get; private set; }

        internal string? QueueDispHostIPAddress { get; private set; }

        internal DateTime LastUpdateDateTime { get; private set; }

        internal string? LastReserveDate { get; set; }

        internal string? LastReserveTime { get; set; }

        internal string? LastTxDate { get; set; }

        internal decimal LastSeqno { get; set; }

        internal string? HostID { get; private set; }

        internal string? ProcessID { get; private set; }

        internal void Initialize()
        {
            Console.WriteLine("Big2ReserveInfo");
            this.QueueDispHostID = FenlaVan.Common.Manager.Big2DBIOManager.GetSetupOption("SiteName");
            // int.Parse throws when the option is missing or not numeric. The exception leaves
            // Initialize, and the distributor's Run catches it and retries after 10 seconds.
            this.QueueDispPortNo = int.Parse(FenlaVan.Common.Manager.Big2DBIOManager.GetSetupOption("SitePortNo"));
            this.QueueDispUrl = FenlaVan.Common.Manager.Big2DBIOManager.GetSetupOption("SiteUrl");
            string? sThreadMaxCnt = FenlaVan.Common.Manager.Big2DBIOManager.GetSetupOption("ServiceThreadMaxCnt");
            // A null value or a value like "abc" fails TryParse, so the maximum becomes 10. A
            // value of "4" gives 4.
            if (!int.TryParse(sThreadMaxCnt, out int nThreadMaxCnt))
                nThreadMaxCnt = 10;
            this.ThreadMaxCnt = nThreadMaxCnt;
            string? sServiceThreadInterDelayMiliSecond = FenlaVan.Common.Manager.Big2DBIOManager.GetSetupOption("ServiceThreadInterDelayMiliSecond");
            // The same fallback applies here: anything not parseable as an int gives a 10
            // millisecond delay.
            if (!int.TryParse(sServiceThreadInterDelayMiliSecond, out int nServiceThreadInterDelayMiliSecond))
                nServiceThreadInterDelayMiliSecond = 10;
            this.ServiceThreadInterDelayMiliSecond = nServiceThreadInterDelayMiliSecond;
            this.ProcessID = System.Diagnostics.Process.GetCurrentProcess().Id.ToString();
            // This replaces the DateTime.Now value set in the constructor with the time from the
            // common utility.
            this.LastProcDateTime = FenlaVan.Common.Big2CommonUtility.GetSystemDateTime();
            Console.WriteLine("Host > " + this.QueueDispHostID + ":" + this.QueueDispPortNo.ToString() + "/" + this.QueueDispUrl);
        }
    }
}
