using System;
using FenlaVan.Core;
using FenlaVan.Common.Manager;

namespace FenlaVan.Server.Batch
{
    // 016 ExecProgQueue 가 "TXDATE SEQNO [-ConfigExtName X]" 로 실행한다 (014 FenlaVan.Server.Large 와 같이)
    public class Program
    {
        public static void Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.WriteLine(" Usage :  TxDate Seqno");
                Environment.Exit(1);
            }

            Big2DBIOManager.SetDBConnInfoExtName(args);

            BatchJobTx batch = new BatchJobTx(args[0], Decimal.Parse(args[1]));

            try
            {
                batch.Start();
                batch.Process();
                batch.End();
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
                batch.End("ERR", ex is Big2Exception ? ((Big2Exception)ex).Code : "Sys-BatchError", ex.ToString());
            }
        }
    }
}
