/*
 * Starts queued programs from the distributor's shared list while keeping the number in flight
 * below QueueInfo.ThreadMaxCnt. Each pass counts items whose launcher item is Ready, then starts a
 * Big2ExecProgQueueLauncherItem for each Added item while room remains. It also stops launcher
 * items that have stayed Ready for more than three minutes, then pauses about 100 ms. Every walk
 * of the list happens under the distributor's lock.
 */
namespace FenlaVan.Service.ExecProgQueue
{
    using FenlaVan.Common;
    using FenlaVan.Common.Manager;
    using FenlaVan.Core;
    using System;
    using System.Threading;

    public class Big2ExecProgQueueLauncher
    {

        /// <summary>
        /// Volatile so the loop sees the write made by Stop from another thread.
        /// </summary>
        private volatile EnumQueueTaskStatus _Status;

        internal Thread CurrentThread { get; set; }

        internal DateTime LastProcDateTime { get; private set; }

        internal DateTime LastStatusTime { get; private set; }

        internal EnumQueueTaskStatus Status
        {
            get { return _Status; }
            set { _Status = value; LastStatusTime = DateTime.Now; }
        }


        internal Big2ExecProgQueueDistributor Distributor { get; private set; }

        public Big2ExecProgQueueLauncher(Big2ExecProgQueueDistributor distributor)
        {
            Distributor = distributor;
            Status = EnumQueueTaskStatus.Created;
        }

        public void Start(bool isBackground)
        {
            if (isBackground)
            {
                ThreadPool.QueueUserWorkItem(new WaitCallback(Start));
            }
            else
            {
                Start(new object());
            }
        }

        /// <summary>
        /// Runs until Stop sets Closed. An exception in a pass is printed, and the next pass starts
        /// without extra delay.
        /// </summary>
        public void Start(object stateInfo)
        {

            Status = EnumQueueTaskStatus.Doing;

            CurrentThread = Thread.CurrentThread;

            while (Status != EnumQueueTaskStatus.Closed)
            {
                LastProcDateTime = DateTime.Now;
                try
                {
                    int cntAdded = 0;

                    int cntDoing = 0;
                    lock (Distributor.thisLock)
                    {
                        for (var node = Distributor.Items.First; node != null; node = node.Next)
                        {
                            if (node.Value.LauncherItem != null && node.Value.LauncherItem.Status == EnumQueueItemStatus.Ready) cntDoing++;
                        }
                    }

                    // Example: ThreadMaxCnt 4 with 3 Ready items leaves room for one launch. The
                    // loop breaks as soon as cntDoing reaches 4.
                    if (cntDoing < Distributor.QueueInfo.ThreadMaxCnt)
                    {

                        lock (Distributor.thisLock)
                        {
                            for (var node = Distributor.Items.First; node != null; node = node.Next)
                            {
                                if (node.Value.Status == EnumQueueItemStatus.Added)
                                {

                                    // Each launcher item receives the remover event along with its
                                    // list item.
                                    Big2ExecProgQueueLauncherItem item = new Big2ExecProgQueueLauncherItem(Distributor.AutoResetEventRemover, node.Value);

                                    item.Start(true);

                                    Console.Write("^[" + node.Value.Seqno.ToString() + "]");

                                    cntAdded++;

                                    cntDoing++;

                                    if (cntDoing >= Distributor.QueueInfo.ThreadMaxCnt)
                                    {
                                        break;
                                    }

                                    // The pause between launches runs while the lock is held, so
                                    // the appender and remover wait for the whole batch. After the
                                    // launch that fills the cap, the break skips this pause.
                                    if (Distributor.QueueInfo.ServiceThreadInterDelayMiliSecond > 0)
                                        Thread.Sleep(Distributor.QueueInfo.ServiceThreadInterDelayMiliSecond);
                                }
                            }
                        }

                        // Wakes the remover after any launch.
                        if (cntAdded > 0) Distributor.AutoResetEventRemover.Set();

                    }


                    lock (Distributor.thisLock)
                    {
                        for (var node = Distributor.Items.First; node != null; node = node.Next)
                        {
                            if (node.Value.LauncherItem != null && node.Value.LauncherItem.Status == EnumQueueItemStatus.Ready)
                            {
                                // A launcher item still Ready three minutes after its last status
                                // change is stopped.
                                if (node.Value.LauncherItem.LastStatusTime.AddMinutes(3) < DateTime.Now)
                                {
                                    node.Value.LauncherItem.Stop();
                                }

                            }
                        }
                    }
                    // With nothing running, wait up to 100 ms on the launcher event, so a removal
                    // by the remover can start the next pass early. Otherwise sleep a fixed 100
                    // ms.
                    if (cntDoing < 1)
                    {
                        DateTime msDateTime = DateTime.Now;

                        Distributor.AutoResetEventLauncher.WaitOne(100);
                    }
                    else
                    {
                        Thread.Sleep(100);
                    }

                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.ToString());
                }

            } //end while 2

        }

        public void Stop()
        {
            Status = EnumQueueTaskStatus.Closed;
        }
    }
}
