/*
 * Prints a start banner, passes the command-line arguments to
 * Big2DBIOManager.SetDBConnInfoExtName, then calls Run, which blocks so the process keeps running.
 */
using System;
using FenlaVan.Common.Manager;

namespace FenlaVan.Service.Queue
{
    class Program
    {
        static void Main(string[] args)
        {
            Console.WriteLine();
            Console.WriteLine();
            Console.WriteLine("FenlaVan.Service.Queue Start ");
            Console.WriteLine();
            Console.WriteLine();

            Big2DBIOManager.SetDBConnInfoExtName(args);

            Big2QueueDistributor distributor = new Big2QueueDistributor();
            distributor.Run();
        }
    }
}
