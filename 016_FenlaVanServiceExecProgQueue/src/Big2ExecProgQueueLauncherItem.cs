/*
 * Runs one queued program as a separate process. The target DLL sits next to the executing
 * assembly, and it receives the item's date and seqno as command-line arguments. The process is
 * started but not waited on. Once it launches, or fails to, the queue item gets a final status and
 * the remover is signalled.
 */
namespace FenlaVan.Service.ExecProgQueue
{
    using FenlaVan.Common;
    using FenlaVan.Common.Manager;
    using FenlaVan.Core;
    using System;
    using System.IO;
    using System.Reflection;
    using System.Runtime.InteropServices;
    using System.Threading;

    public class Big2ExecProgQueueLauncherItem
    {
        private EnumQueueItemStatus _Status;

        internal AutoResetEvent AutoResetEventRemover { get; private set; }

        internal Big2ExecProgQueueLinkedItem QueueLinkedItem { get; private set; }

        internal DateTime LastStatusTime { get; private set; }

        internal EnumQueueItemStatus Status
        {
            get { return _Status; }
            set { _Status = value; LastStatusTime = DateTime.Now; }
        }

        internal Thread CurrentThread { get; private set; }


        /// <summary>
        /// Links the queue item and this launcher to each other and marks the queue item Ready.
        /// </summary>
        public Big2ExecProgQueueLauncherItem(AutoResetEvent autoEventRemover, Big2ExecProgQueueLinkedItem item)
        {
            item.Status = EnumQueueItemStatus.Ready;
            item.LauncherItem = this;

            QueueLinkedItem = item;

            AutoResetEventRemover = autoEventRemover;


            Status = EnumQueueItemStatus.Added;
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

        public void Start(object stateObject)
        {
            QueueLinkedItem.ProcDateTime = DateTime.Now;
            Status = EnumQueueItemStatus.Ready;
            CurrentThread = Thread.CurrentThread;

            string resultCode = "";

            try
            {

                // Program names ending in .exe are changed to the matching .dll: Substring keeps
                // the dot and appends "dll", so "Job.exe" becomes "Job.dll".
                var path = System.IO.Path.GetDirectoryName(new Uri(Assembly.GetExecutingAssembly().CodeBase).LocalPath) + "/" + QueueLinkedItem.ProgName;
                if (path.ToUpper().EndsWith(".EXE"))
                    path = path.Substring(0, path.Length - 3) + "dll";

                if (File.Exists(path))
                {
                    var param = QueueLinkedItem.Date + " " + QueueLinkedItem.Seqno.ToString();
                    // The DotNetExecPath setup option is used when it is set. Otherwise a default
                    // is chosen per OS, with a relative path on Linux and macOS.
                    var dotnetPath = Big2DBIOManager.GetSetupOption("DotNetExecPath").Trim();
                    if (dotnetPath.Length < 1)
                    {

                        if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
                        {
                            //machine running on windows
                            dotnetPath = "C:\\Program Files\\dotnet\\dotnet.exe";

                        }
                        else if (RuntimeInformation.IsOSPlatform(OSPlatform.Linux)
                            || RuntimeInformation.IsOSPlatform(OSPlatform.OSX))
                        {
                            dotnetPath = "../dotnet/dotnet";
                        }
                    }

                    if (Big2DBIOManager.DBConnInfoExtName.Length > 0) param += " -ConfigExtName " + Big2DBIOManager.DBConnInfoExtName;

                    var startInfo = new System.Diagnostics.ProcessStartInfo(dotnetPath);
                    startInfo.ArgumentList.Add(path);
                    // Arguments are split on spaces, with empty parts removed. For example, seqno
                    // 17 yields the path, the date and "17", then "-ConfigExtName" and its value
                    // when set.
                    foreach (var arg in param.Split(' ', StringSplitOptions.RemoveEmptyEntries)) startInfo.ArgumentList.Add(arg);
                    System.Diagnostics.Process.Start(startInfo);

                    Status = EnumQueueItemStatus.Launched;
                    // The queue item is marked Finished as soon as the process starts, so the
                    // remover drops it on its next sweep.
                    QueueLinkedItem.Status = EnumQueueItemStatus.Finished;
                }
                else throw new FenlaVan.Core.Big2Exception("Sys-NoExistCommandFile", path);

            }
            catch (Exception ex)
            {
                // Any failure, including a missing file, marks the item Exception. The remover
                // also removes items with that status.
                resultCode = "Sys_Excep";

                QueueLinkedItem.Status = EnumQueueItemStatus.Exception;

                Console.WriteLine("\nDispatch Err Write {0}[{1}]", ex.ToString(), QueueLinkedItem.Seqno);
            }
            finally
            {
                QueueLinkedItem.ProcDateTime = DateTime.Now;
                QueueLinkedItem.ResultCode = resultCode;
            }

            Status = EnumQueueItemStatus.Finished;

            // Wakes the remover so the finished or failed item leaves Items promptly.
            AutoResetEventRemover.Set();
        }


        public void Stop()
        {
            // The queue item is marked Exception first, so the remover discards it even if no
            // thread is aborted.
            QueueLinkedItem.Status = EnumQueueItemStatus.Exception;

            if ((Status == EnumQueueItemStatus.Ready || Status == EnumQueueItemStatus.Launched) && CurrentThread != null && CurrentThread.IsAlive)
            {
                try
                {
                    if (CurrentThread.IsAlive) CurrentThread.Abort();
                }
                catch { }
            }

            Status = EnumQueueItemStatus.Finished;
        }
    }
}
