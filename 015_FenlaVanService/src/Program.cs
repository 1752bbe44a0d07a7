/*
 * Console entry point that prints a start banner, passes the command-line arguments to
 * Big2DBIOManager.SetDBConnInfoExtName, then starts a Big2Service with the same arguments.
 */
using FenlaVan.Common.Manager;

namespace FenlaVan.Service
{

    class Program
    {
        static void Main(string[] args)
        {
            Console.WriteLine("*** Start FenlaVan.Service ***");

            Big2DBIOManager.SetDBConnInfoExtName(args);

            Big2Service service = new Big2Service();
            service.Start(args);
        }
    }
}
