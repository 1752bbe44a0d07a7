/*
 * Entry point: prints a start banner and hands the command-line arguments to
 * Big2DBIOManager.SetDBConnInfoExtName before any database access. It then runs the distributor,
 * which blocks for the life of the process.
 */
using System;
using FenlaVan.Common.Manager;

namespace FenlaVan.Service.JobDailyTx
{
    class Program
    {
        static void Main(string[] args)
        {
            Console.WriteLine();
            Console.WriteLine();
            Console.WriteLine("FenlaVan.Service.JobDailyTx Start ");
            Console.WriteLine();
            Console.WriteLine();

            Big2DBIOManager.SetDBConnInfoExtName(args);

            Big2JobDailyTxDistributor distributor = new Big2JobDailyTxDistributor();
            distributor.Run();
        }
    }
}
