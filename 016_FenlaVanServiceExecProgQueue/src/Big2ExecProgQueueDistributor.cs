/*
 * Owns the shared item list and the lock that guards it, and wires together the appender, launcher
 * and remover, which work on that list from thread-pool threads. Run initializes QueueInfo first,
 * because all three workers read it, and only then starts them. Stop tells each created worker to
 * close.
 */
namespace FenlaVan.Service.ExecProgQueue
{
    using FenlaVan.Common;
    using FenlaVan.Common.Manager;
    using FenlaVan.Core;
    using System;
    using System.Collections.Generic;
    using System.Threading;

    public class Big2ExecProgQueueDistributor
    {
        /// <summary>
        /// Items is changed only while this lock is held.
        /// </summary>
        internal Object thisLock = new Object();

        internal LinkedList<Big2ExecProgQueueLinkedItem> Items { get; private set; }

        internal Big2ExecProgQueueInfo QueueInfo { get; private set; }

        internal Big2ExecProgQueueLauncher Launcher { get; private set; }

        internal Big2ExecProgQueueAppender Appender { get; private set; }

        internal Big2ExecProgQueueRemover Remover { get; private set; }

        /// <summary>
        /// In the shown workers, the launcher sets the remover event after starting items, and the
        /// appender and remover wait on it. The remover sets the appender and launcher events when
        /// it removes items.
        /// </summary>
        internal AutoResetEvent AutoResetEventRemover { get; private set; }

        internal AutoResetEvent AutoResetEventAppender { get; private set; }

        internal AutoResetEvent AutoResetEventLauncher { get; private set; }

        public Big2ExecProgQueueDistributor()
        {
            AutoResetEventRemover = new AutoResetEvent(false);
            AutoResetEventAppender = new AutoResetEvent(false);
            AutoResetEventLauncher = new AutoResetEvent(false);

            Items = new LinkedList<Big2ExecProgQueueLinkedItem>();
        }

        public void Run()
        {
            AutoResetEvent busyEvent = new AutoResetEvent (false);

            // Initialization is retried every ten seconds until it succeeds.
            while (true)
            {
                try
                {
                    QueueInfo = new Big2ExecProgQueueInfo(this);
                    QueueInfo.Initialize();

                    break;
                } catch
                {
                    Thread.Sleep(10000);
                }
            }



            Appender = new Big2ExecProgQueueAppender(this);
            Appender.Start(true);

            Launcher = new Big2ExecProgQueueLauncher(this);
            Launcher.Start(true);

            Remover = new Big2ExecProgQueueRemover(this);
            Remover.Start(true);

            // busyEvent is local and nothing sets it, so Run blocks here and does not return.
            busyEvent.WaitOne();
        }

        public void Stop()
        {
            if (Appender != null) Appender.Stop();
            if (Launcher != null) Launcher.Stop();
            if (Remover != null) Remover.Stop();
        }
    }
}
