/*
 * Walks a range of transaction sequence numbers on a thread, sending one LargeTx request per
 * number. Connection and batch values come from a shared LargeHttpRequest. The worker sets a
 * ManualResetEvent in a finally block when done, so a waiting caller can continue.
 */
using System;
using System.Threading;
using FenlaVan.Common.Manager;

namespace FenlaVan.Server.Large
{
    public class LargeHttpRequestTx
    {
        public LargeHttpRequestTx(LargeHttpRequest largeHttpRequest,int startTxSeqno, int endTxSeqno, int interval ,ManualResetEvent manualEvent,int threadNo)
        {
            Large = largeHttpRequest;
            StartTxSeqno = startTxSeqno;
            EndTxSeqno = endTxSeqno;
            Interval = interval;
            ManualEvent = manualEvent;
            ThreadNo = threadNo;

        }
        LargeHttpRequest Large { get; set; }
        int StartTxSeqno { get; set; }
        int EndTxSeqno { get; set; }
        /// <summary>
        /// Added to the sequence number after each request; it must be positive for the loop to
        /// reach EndTxSeqno.
        /// </summary>
        int Interval { get; set; }
        int ThreadNo { get; set; }
        ManualResetEvent ManualEvent { get; set; }

        /// <summary>
        /// Takes an object so it fits a thread-start or thread-pool callback; the argument must be
        /// a LargeHttpRequestTx.
        /// </summary>
        public static void Process(Object obj)
        {
            LargeHttpRequestTx largeInner = null;
            try
            {
                largeInner = (LargeHttpRequestTx)obj;
                
                 
                for (int txSeqno = largeInner.StartTxSeqno; txSeqno <= largeInner.EndTxSeqno; txSeqno += largeInner.Interval)
                {
                    if (largeInner.HttpRequestTx(txSeqno) < 0)
                    {
                        break;
                    }
                }

            }
            finally
            {
                // Set runs in finally so the waiter is released even if the loop throws.
                largeInner.ManualEvent.Set();
            }
          
        }

          


        internal int HttpRequestTx(int txSeqno)
        {
            try
            {

                String pParm = "Proc=LargeTx" +
                               ";CoId=" + Large.CoId +
                               ";TxDate=" + Large.TxDate +
                               ";Seqno=" + Large.Seqno +
                               ";TxSeqno=" + txSeqno +
                               ";ThreadNo=" + ThreadNo
                               ;
                 
                String resp = Big2InnerProcManager.HttpRequest("Large", Large.Host, Large.PortNo, Large.Url, pParm);

                // A reply other than OK, or any exception, prints the detail and exits the whole
                // process with code 1, which stops every worker thread.
                if (resp != "OK")
                {
                    Console.WriteLine(resp);
                    Environment.Exit(1);
                }
                 
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
                Environment.Exit(1);
            }
            
            return 0;
           
        }

    }
}
