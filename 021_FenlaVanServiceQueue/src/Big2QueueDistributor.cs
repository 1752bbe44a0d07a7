/*
 * Owns the shared Items list, the three workers that fill, launch and prune it, and the events
 * they use to wake each other. Run sets up QueueInfo and then starts the Appender, Launcher and
 * Remover on thread-pool threads; Stop tells all three to close.
 */
using System.Collections.Generic;
using System.Threading;

namespace FenlaVan.Service.Queue
{
    public class Big2QueueDistributor
    {
        /// <summary>
        /// Guards Items; each worker takes it before adding, walking or removing nodes.
        /// </summary>
        internal object thisLock = new object();

        public Big2QueueDistributor()
        {
            // The Remover event is set by the Launcher after it starts items, and the Appender and
            // Launcher events are set by the Remover after removals.
            this.AutoResetEventRemover = new AutoResetEvent(false);
            this.AutoResetEventAppender = new AutoResetEvent(false);
            this.AutoResetEventLauncher = new AutoResetEvent(false);

            this.Items = new LinkedList<Big2QueueLinkedItem>();
        }

        internal LinkedList<Big2QueueLinkedItem> Items { get; private set; }

        internal Big2QueueInfo QueueInfo { get; private set; }

        internal Big2QueueLauncher Launcher { get; private set; }
        internal Big2QueueAppender Appender { get; private set; }
        internal Big2QueueRemover Remover { get; private set; }

        internal AutoResetEvent AutoResetEventRemover { get; private set; }
        internal AutoResetEvent AutoResetEventAppender { get; private set; }
        internal AutoResetEvent AutoResetEventLauncher { get; private set; }

        public void Run()
        {
            AutoResetEvent autoEventEnd = new AutoResetEvent(false);
            // Retries QueueInfo initialization every 10 seconds until it succeeds, because the
            // workers read QueueInfo as soon as they start.
            while (true)
            {
                try
                {
                    this.QueueInfo = new Big2QueueInfo(this);
                    this.QueueInfo.Initialize();
                }
                catch (System.Exception exx)
                {
                    System.Console.WriteLine(exx.ToString());
                    Thread.Sleep(10000);
                    continue;
                }
                break;
            }

            Appender = new Big2QueueAppender(this);
            Appender.Start(true);

            Launcher = new Big2QueueLauncher(this);
            Launcher.Start(true);

            Remover = new Big2QueueRemover(this);
            Remover.Start(true);

            // autoEventEnd is local and never set, so Run does not return after starting the
            // workers.
            autoEventEnd.WaitOne();
        }

        public void Stop()
        {
            if (Appender != null) Appender.Stop();
            if (Launcher != null) Launcher.Stop();
            if (Remover != null) Remover.Stop();
        }
    }
}
