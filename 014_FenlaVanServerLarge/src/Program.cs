/*
 * Runs one large request from the command line: it sets DB connection info from the arguments,
 * then takes the request for a date and sequence number through Start, Process and End.
 */
using System;
using FenlaVan.Common.Manager;

namespace FenlaVan.Server.Large
{
    class Program
    {
        static void Main(string[] args)
        {
            // With fewer than two arguments it prints usage and exits with code 1.
            if (args.Length < 2)
            {
                Console.WriteLine(" Usage :  TxDate Seqno" );
                Environment.Exit(1);
            }

            Big2DBIOManager. SetDBConnInfoExtName(args);
             
            
            LargeHttpRequest large = new LargeHttpRequest(args[0], Decimal.Parse(args[1]));

            try
            {
                large.Start();
                large.Process();
                large.End();
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
                // Any thrown step ends the request with status ERR and the full exception text.
                large.End("ERR","Sys-LargeError",ex.ToString());
                
            }
        }
    }
}
