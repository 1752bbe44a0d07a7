/*
 * Console entry point: it hands the command-line arguments to Big2DBIOManager.SetDBConnInfoExtName
 * before any database access. It then runs the distributor, which blocks for the life of the
 * process.
 */
using System;
using FenlaVan.Common.Manager;

namespace FenlaVan.Service.JobTimer
{
    class Program
    {
        static void Main(string[] args)
        {
            Console.WriteLine();
            Console.WriteLine();
            Console.WriteLine("FenlaVan.Service.JobTimer Start ");
            Console.WriteLine();
            Console.WriteLine();

            Big2DBIOManager.SetDBConnInfoExtName(args);

            Big2JobTimerDistributor distributor = new Big2JobTimerDistributor();
            distributor.Run();
        }
    }
}
