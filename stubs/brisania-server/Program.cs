// A stand-in for the Brisania database server (not the product).
// Usage: BrisaniaServerStandIn [--port N]   (N = 0 or absent: a free port; the port is printed)
// MariaDB: 127.0.0.1, port FENLAVAN_TEST_DB_PORT (3306); user, password and database from the
// logon, else FENLAVAN_TEST_DB_USER (root), FENLAVAN_TEST_DB_PASSWORD (empty), FENLAVAN_TEST_DB_NAME (fenlavan_test).
using System;
using System.Threading;

namespace BrisaniaServerStandIn
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            int port = 0;
            for (int i = 0; i + 1 < args.Length; i++)
            {
                if (args[i] == "--port" && !int.TryParse(args[i + 1], out port))
                {
                    Console.Error.WriteLine("--port needs a number");
                    return 2;
                }
            }

            using (StandInServer server = new StandInServer(port))
            {
                Console.WriteLine("LISTENING 127.0.0.1:" + server.Port);
                Console.Out.Flush();
                ManualResetEvent stop = new ManualResetEvent(false);
                Console.CancelKeyPress += (s, e) => { e.Cancel = true; stop.Set(); };
                AppDomain.CurrentDomain.ProcessExit += (s, e) => stop.Set();
                stop.WaitOne();
            }
            return 0;
        }
    }
}
