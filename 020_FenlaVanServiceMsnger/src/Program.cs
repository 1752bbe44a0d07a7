/*
 * Console entry point: prints a start banner, passes the command-line arguments to the database
 * I/O manager, then runs the messenger service, which blocks.
 */
using FenlaVan.Common.Manager;
using System;

namespace FenlaVan.Service.Msnger
{
    internal class Program
    {
        static void Main(string[] args)
        {
            Console.WriteLine();
            Console.WriteLine();
            Console.WriteLine("FenlaVan.Service.Msnger Start ");
            Console.WriteLine();
            Console.WriteLine();

            Big2DBIOManager.SetDBConnInfoExtName(args);
            var msngerService = new Big2MsngerService();
            msngerService.Run();
        }
    }
}
