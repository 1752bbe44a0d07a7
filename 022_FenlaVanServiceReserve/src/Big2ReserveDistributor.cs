/*
 * Owns the shared reserve item list, its lock and the three signalling events. It starts the
 * appender, launcher and remover workers, which all work on these.
 */
namespace FenlaVan.Service.Reserve
{
    using System.Collections.Generic;
    using System.Threading;

    public class Big2ReserveDistributor
    {
        /// <summary>
        /// Guards Items; each worker walks or changes the list only while holding it.
        /// </summary>
        internal object thisLock = new object();

        public Big2ReserveDistributor()
        {
            this.AutoResetEventRemover = new AutoResetEvent(false);
            this.AutoResetEventAppender = new AutoResetEvent(false);
            this.AutoResetEventLauncher = new AutoResetEvent(false);
            this.Items = new LinkedList<Big2ReserveLinkedItem>();
        }

        internal LinkedList<Big2ReserveLinkedItem> Items { get; private set; }

        internal Big2ReserveInfo QueueInfo { get; private set; }

        internal Big2ReserveLauncher Launcher { get; private set; }

        internal Big2ReserveAppender Appender { get; private set; }

        internal Big2ReserveRemover Remover { get; private set; }

        /// <summary>
        /// Set by the launcher after it launches items. The remover waits on it, and so does the
        /// appender while the list is full.
        /// </summary>
        internal AutoResetEvent AutoResetEventRemover { get; private set; }

        internal AutoResetEvent AutoResetEventAppender { get; private set; }

        internal AutoResetEvent AutoResetEventLauncher { get; private set; }

        /// <summary>
        /// Retries QueueInfo initialization every 10 s until it succeeds, because the workers read
        /// its cursor and settings. It then starts the three workers on pool threads and blocks on
        /// a local event that nothing here sets, so Run does not return.
        /// </summary>
        public void Run()
        {
            AutoResetEvent autoEvent = new AutoResetEvent(false);
            while (true)
            {
                try
                {
                    this.QueueInfo = new Big2ReserveInfo(this);
                    this.QueueInfo.Initialize();
                    break;
                }
                catch
                {
                    System.Threading.Thread.Sleep(10000);
                    continue;
                }
            }
            this.Appender = new Big2ReserveAppender(this);
            this.Appender.Start(true);
            this.Launcher = new Big2ReserveLauncher(this);
            this.Launcher.Start(true);
            this.Remover = new Big2ReserveRemover(this);
            this.Remover.Start(true);
            autoEvent.WaitOne();
        }

        public void Stop()
        {
            if (this.Appender != null) this.Appender.Stop();
            if (this.Launcher != null) this.Launcher.Stop();
            if (this.Remover != null) this.Remover.Stop();
        }
    }
}
