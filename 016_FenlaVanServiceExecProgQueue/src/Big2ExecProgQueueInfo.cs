/*
 * Holds the settings the workers read: the dispatch host id, port and URL from setup options, the
 * cap on concurrently running launcher items and the pause between launches, plus this machine's
 * host name and process id. Initialize loads them all. It throws if the port option is not an
 * integer, and the distributor then retries it. The two tuning values fall back to 10 when
 * unparsable. Setting Status also stamps LastStatusTime.
 */
namespace FenlaVan.Service.ExecProgQueue
{
    using FenlaVan.Common;
    using FenlaVan.Common.Manager;
    using FenlaVan.Core;
    using System;
    using System.Diagnostics;
    using System.Net;
    using System.Threading;

    public class Big2ExecProgQueueInfo
    {

        private EnumQueueTaskStatus _Status;

        internal Big2ExecProgQueueDistributor Distributor { get; private set; }

        internal DateTime LastProcDateTime { get; private set; }

        internal DateTime LastStatusTime { get; private set; }

        internal EnumQueueTaskStatus Status
        {
            get { return _Status; }
            // Every status change records when it happened.
            set { _Status = value; LastStatusTime = DateTime.Now; }
        }

        private Thread CurrentThread { get; set; }

        internal string QueueDispHostID { get; private set; }

        internal int QueueDispPortNo { get; private set; }

        internal string QueueDispUrl { get; private set; }

        internal int ThreadMaxCnt { get; private set; }

        internal int ServiceThreadInterDelayMiliSecond { get; private set; }

        internal string QueueDispHostIPAddress { get; private set; }

        internal DateTime LastUpdateDateTime { get; private set; }

        internal string LastTxDate { get; set; }

        internal decimal LastSeqno { get; set; }

        internal string HostID { get; private set; }

        internal string ProcessID { get; private set; }

        public Big2ExecProgQueueInfo(Big2ExecProgQueueDistributor distributor)
        {
            Distributor = distributor;

            LastProcDateTime = DateTime.Now;

            LastSeqno = -1;
            Status = EnumQueueTaskStatus.Created;
        }

        internal void Initialize() {

            Console.WriteLine("Big2ExecProgQueueInfo");

            QueueDispHostID = Big2DBIOManager.GetSetupOption("SiteName");
            // int.Parse throws when the option is not a valid integer; Run catches this and calls
            // Initialize again after ten seconds.
            QueueDispPortNo = int.Parse(Big2DBIOManager.GetSetupOption("SitePortNo"));
            // The page name is appended directly, so the SiteUrl option needs its own trailing
            // separator.
            QueueDispUrl = Big2DBIOManager.GetSetupOption("SiteUrl") + "Big2InnerProc.aspx";

            var ThreadMaxCntStr = Big2DBIOManager.GetSetupOption("ServiceThreadMaxCnt");
            int ThreadMaxCnt1;
            // An unparsable value falls back to 10. For example, "abc" gives a cap of 10 launcher
            // items counted as Ready by the launcher.
            if (!int.TryParse(ThreadMaxCntStr, out ThreadMaxCnt1)) ThreadMaxCnt1 = 10;
            ThreadMaxCnt = ThreadMaxCnt1;

            var ServiceThreadInterDelayMiliSecondStr = Big2DBIOManager.GetSetupOption("ServiceThreadInterDelayMiliSecond");
            int ServiceThreadInterDelayMiliSecond1;
            // Milliseconds the launcher sleeps between starting two items; an unparsable value
            // becomes 10, and 0 or less disables the pause.
            if (!int.TryParse(ServiceThreadInterDelayMiliSecondStr, out ServiceThreadInterDelayMiliSecond1)) ServiceThreadInterDelayMiliSecond1 = 10;
            ServiceThreadInterDelayMiliSecond = ServiceThreadInterDelayMiliSecond1;

            ProcessID = Process.GetCurrentProcess().Id.ToString();
            // Replaces the constructor's local-clock value with the time from Big2CommonUtility.
            LastProcDateTime = Big2CommonUtility.GetSystemDateTime();

            HostID = Dns.GetHostName();
            ProcessID = Process.GetCurrentProcess().Id.ToString();

            Console.WriteLine("Host > " + QueueDispHostID + ":" + QueueDispPortNo.ToString());

        }


    }
}
