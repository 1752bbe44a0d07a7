/*
 * Starts the service by building the settings object, retrying every 10 seconds until its database
 * reads succeed. Only then does it start the register loop on a thread-pool thread, since that
 * loop reads the host ID, process ID and target from QueueInfo. The calling thread is then blocked
 * for good.
 */
using System;
using System.Threading;
using FenlaVan.Common;
using FenlaVan.Common.Manager;

namespace FenlaVan.Service.JobTimer
{
    public class Big2JobTimerDistributor
    {
        private Object thisLock = new Object();

        internal Big2JobTimerInfo QueueInfo { get; private set; }
        internal Big2JobTimerRegister Register { get; private set; }

        public Big2JobTimerDistributor()
        {
        }

        public void Run()
        {
            AutoResetEvent end = new AutoResetEvent(false);

            while (true)
            {
                try
                {
                    QueueInfo = new Big2JobTimerInfo(this);
                    QueueInfo.Initialize();
                    break;
                }
                catch
                {
                    System.Threading.Thread.Sleep(10000);
                }
            }

            Register = new Big2JobTimerRegister(this);
            Register.Start(true);

            // Nothing ever sets this event, so Run never returns and the process stays alive while
            // the pool thread works.
            end.WaitOne();
        }

        public void Stop()
        {
            if (Register != null)
                Register.Stop();
        }
    }
}
