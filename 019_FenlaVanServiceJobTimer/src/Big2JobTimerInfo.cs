/*
 * Gathers what the register loop needs. This is the dispatch target's host, port and URL path,
 * read from setup options. It also takes this machine's host name and this process's ID, which
 * together mark which instance owns the host's timer row.
 */
using System;
using System.Net;
using FenlaVan.Common;
using FenlaVan.Common.Manager;

namespace FenlaVan.Service.JobTimer
{
    public class Big2JobTimerInfo
    {
        public Big2JobTimerInfo(Big2JobTimerDistributor distributor)
        {
            Distributor = distributor;
        }

        internal Big2JobTimerDistributor Distributor { get; private set; }

        internal string QueueDispHostID { get; private set; }
        internal int QueueDispPortNo { get; private set; }
        internal string QueueDispUrl { get; private set; }

        internal string HostID { get; private set; }
        internal string ProcessID { get; private set; }

        internal void Initialize()
        {
            Console.WriteLine("Big2JobTimerInfo");

            QueueDispHostID = Big2DBIOManager.GetSetupOption("SiteName");
            // A missing or non-numeric SitePortNo makes int.Parse throw, which Run catches before
            // trying Initialize again on a fresh object.
            QueueDispPortNo = int.Parse(Big2DBIOManager.GetSetupOption("SitePortNo"));
            QueueDispUrl = Big2DBIOManager.GetSetupOption("SiteUrl");

            HostID = Dns.GetHostName();
            ProcessID = System.Diagnostics.Process.GetCurrentProcess().Id.ToString();

            Console.WriteLine("Host > " + QueueDispHostID + ":" + QueueDispPortNo.ToString() + "/" + QueueDispUrl);
        }
    }
}
