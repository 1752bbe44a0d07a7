/*
 * Prints a start banner, passes the command-line arguments to the database manager's connection
 * setup, then runs the distributor, which blocks this thread for as long as the process runs.
 */
namespace FenlaVan.Service.ExecProgQueue
{
    using System;

    class Program
    {
        static void Main(string[] args)
        {
            Console.WriteLine();
            Console.WriteLine();
            Console.WriteLine("FenlaVan.Service.ExecProgQueue Start ");
            Console.WriteLine();
            Console.WriteLine();
            FenlaVan.Common.Manager.Big2DBIOManager.SetDBConnInfoExtName(args);

            Big2ExecProgQueueDistributor distributor = new Big2ExecProgQueueDistributor();

            distributor.Run();

        }
    }
}
