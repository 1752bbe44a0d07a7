/*
 * Drives messenger startup: loads the settings into a Big2MsngerInfo, retrying until that
 * succeeds, then creates and starts the Big2Msnger and blocks the calling thread. Stop forwards to
 * the messenger only once it has been created.
 */
using System;
using FenlaVan.Msnger;
using System.Runtime;
using System.Threading;

namespace FenlaVan.Service.Msnger
{
    /// <summary>
    /// 메신저 Big2MsngerService
    /// </summary>
    public class Big2MsngerService
    {
        object thisLock = new object();
        /// <summary>
        /// 메신저 Big2MsngerService ()
        /// </summary>
        public Big2MsngerService()
        {
        }
        /// <summary>
        /// 메신저정보 (MsngerInfo)
        /// </summary>
        public Big2MsngerInfo MsngerInfo { get; private set; }
        /// <summary>
        /// 메신저 (Big2Msnger)
        /// </summary>
        public Big2Msnger Msnger { get; private set; }
        /// <summary>
        /// 실행 (Run)
        /// </summary>
        public void Run()
        {
            AutoResetEvent ready = new AutoResetEvent(false);

            #region [Start MsngerInfo]
            // Any exception from loading the settings, such as a failed port parse, is swallowed
            // and retried after 10 seconds, with no limit on attempts.
            while (true)
            {
                try
                {
                    this.MsngerInfo = new Big2MsngerInfo(this);
                    this.MsngerInfo.Initialize();
                }
                catch (Exception)
                {
                    Thread.Sleep(10000);
                    continue;
                }
                break;
            }
            #endregion

            if (this.MsngerInfo.IsUseMessenger)
            {
                this.Msnger = new Big2Msnger(this);
                this.Msnger.Start(true);
                // The event is local and never signaled, so Run does not return here; the
                // listeners keep running on pool threads.
                ready.WaitOne();
            }
        }

        /// <summary>
        /// 중지 (Stop)
        /// </summary>
        public void Stop()
        {
            if (this.Msnger != null)
                this.Msnger.Stop();
        }
    }
}
