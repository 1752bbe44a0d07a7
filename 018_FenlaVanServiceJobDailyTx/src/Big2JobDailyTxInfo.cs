/*
 * Loads the settings the register loop needs: the dispatch site's host name, port and URL from
 * setup options, plus this machine's host name and its OS process ID. Initialize must finish
 * before the register starts; a missing or non-numeric SitePortNo makes Int32.Parse throw, which
 * the distributor catches and retries.
 */
using FenlaVan.Common.Manager;
using System;
using System.Diagnostics;
using System.Net;

namespace FenlaVan.Service.JobDailyTx
{
    public class Big2JobDailyTxInfo
    {
        public Big2JobDailyTxInfo(Big2JobDailyTxDistributor distributor)
        {
            this.Distributor = distributor;
        }

        #region ================== property ==================
        internal Big2JobDailyTxDistributor Distributor { get; private set; } // 분배기

        internal String QueueDispHostID { get; private set; } // 호스트ID
        internal int QueueDispPortNo { get; private set; } // 포트번호
        internal String QueueDispUrl { get; private set; } // Url

        internal String HostID { get; private set; } // 호스트ID
        internal String ProcessID { get; private set; } // 프로세스ID

        #endregion

        internal void Initialize()
        {
            Console.WriteLine("Big2JobDailyTxInfo");

            this.QueueDispHostID = Big2DBIOManager.GetSetupOption("SiteName");
            this.QueueDispPortNo = Int32.Parse(Big2DBIOManager.GetSetupOption("SitePortNo"));
            this.QueueDispUrl = Big2DBIOManager.GetSetupOption("SiteUrl");           
            this.HostID = Dns.GetHostName();
            // ProcessID becomes the prefix of the run marker that the register writes to each
            // job's execution row.
            this.ProcessID = Process.GetCurrentProcess().Id.ToString();
            Console.WriteLine("Host > " + this.QueueDispHostID + ":" + this.QueueDispPortNo + "/" + this.QueueDispUrl);
        }
    }
}
