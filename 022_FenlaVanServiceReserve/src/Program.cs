/*
 * Entry point. It prints a start banner, passes the command-line arguments to the database
 * manager's connection setup, then runs the distributor, whose Run never returns.
 */
namespace FenlaVan.Service.Reserve
{
    using System;
    using FenlaVan.Common.Manager;

    class Program
    {
        static void Main(string[] args)
        {
            Console.WriteLine();
            Console.WriteLine();
            Console.WriteLine("FenlaVan.Service.Reserve Start ");
            Console.WriteLine();
            Console.WriteLine();

            Big2DBIOManager.SetDBConnInfoExtName(args);

            Big2ReserveDistributor distributor = new Big2ReserveDistributor();

            distributor.Run();
        }
    }
}
