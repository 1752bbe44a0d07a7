/*
 * Runs one worker's share of a batch over HTTP. Process reads nine positional arguments into the
 * properties and sends a PRS status request. It then sends one LargeTx request for each
 * transaction sequence number assigned to this worker and closes with FIN. Both request methods
 * build their parameters from these properties, so Process fills them first.
 */
using System;
using FenlaVan.Core;
using FenlaVan.Common;
using FenlaVan.Common.Manager;
using FenlaVan.Common.Model;

namespace FenlaVan.Server.Large
{
    public class LargeHttpRequest : Big2ServerObject   
    {
        public LargeHttpRequest(String txDate, Decimal seqno) :base(txDate, seqno)
        {
        }
        internal String Host { get; private set; }
        internal int PortNo { get; private set; }
        internal String Url { get; private set; }
        internal String TxDate { get; private set; }
        internal int Seqno { get; set; }
        internal int StartTxSeqno { get; private set; }
        internal int EndTxSeqno { get; private set; }
        internal int ThreadCnt { get; private set; }
        internal int ThreadNo { get; private set; }
         

        
        public override void Process()
        {
            
            // Any argument count other than nine stops processing before a request is sent.
            if (Arguments.Length != 9)
            {
                throw new Big2Exception("Sys-LargeArgument", " Usage :Host PortNo Url TxDate Seqno StartTxSeqno EndTxSeqno ThreadCnt ThreadNo");
            }

            Host = Arguments[0];
            PortNo = int.Parse(Arguments[1]);
            Url = Arguments[2];
            TxDate = Arguments[3];
            Seqno = int.Parse(Arguments[4]);
            StartTxSeqno = int.Parse(Arguments[5]);
            EndTxSeqno = int.Parse(Arguments[6]);
            ThreadCnt = int.Parse(Arguments[7]);
            ThreadNo = int.Parse(Arguments[8]);

            HttpRequest("PRS");

            // Finds the first number at or above StartTxSeqno whose remainder by ThreadCnt equals
            // ThreadNo, so workers with distinct ThreadNo values split the range. For example,
            // StartTxSeqno 10, ThreadCnt 4 and ThreadNo 1 give 10/4*4+1 = 9, which is below 10 and
            // becomes 13. The loop then sends 13, 17, 21 and so on.
            int startTxSeqno = StartTxSeqno / ThreadCnt * ThreadCnt + ThreadNo;
            if (startTxSeqno < StartTxSeqno)
            {
                startTxSeqno += ThreadCnt;
               
            }
            
            for (int txSeqno = startTxSeqno; txSeqno <= EndTxSeqno; txSeqno += ThreadCnt)  
            {
                HttpRequestTx(txSeqno);
            }
             
              
            HttpRequest("FIN");
             
        }
       

         
         
        /// <summary>
        /// Sends a status-only request. Any failure prints the exception and exits the process with
        /// code 1, so a failed PRS or FIN ends the run.
        /// </summary>
        internal void HttpRequest(String status)
        {
            try
            {
                 
                String pParm = "Proc=Large" +
                               ";CoId=" + CoId +
                               ";TxDate=" + TxDate +
                               ";Seqno=" + Seqno +
                               ";ThreadNo=" + ThreadNo +
                               ";Status=" + status; ;

                Big2InnerProcManager.HttpRequest("Large", Host, PortNo, Url, pParm);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
                Environment.Exit(1);
            }
        }

        internal void HttpRequestTx(int txSeqno)
        {
            try
            {

                String pParm = "Proc=LargeTx" +
                               ";CoId=" + CoId +
                               ";TxDate=" + TxDate +
                               ";Seqno=" + Seqno +
                               ";ThreadNo=" + ThreadNo +
                               ";TxSeqno=" + txSeqno;

                String resp = Big2InnerProcManager.HttpRequest("Large", Host, PortNo, Url, pParm);
                
                // Any reply other than the exact text OK is passed to End with code ASN, and then
                // the process exits.
                if (resp != "OK")
                {
                    End("ASN", resp, "");
                    Environment.Exit(1);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
                // An exception is reported as an ERR status, and the loop in Process goes on to
                // the next number.
                HttpRequest("ERR");
            }
        }
 
    }
  
}
