using System;
using System.Collections.Generic;

using FenlaVan.Core.Document;
using FenlaVan.Common;
using FenlaVan.Common.Manager;

namespace FenlaVan.Transaction.JobTx
{
    /// <summary>
    /// 업무 거래 처리기 : Big2TransactionManager 가 FenlaVan.Transaction.JobTx.dll 에서 만들어
    /// 문서의 각 Tx 를 업무 Tx 객체(Big2JobTxManager.GetJobTxObject)의 PrepareMain / ExecuteMain 으로 실행한다.
    /// 트랜잭션은 호출자의 DB 객체가 가진다.
    /// </summary>
    public class Big2TransactionJobTx : IBig2JobTxPrepare, IBig2Transaction
    {
        public void PrepareMain(Big2Document big2Doc, Big2DBObject dbObject)
        {
            foreach (Big2Tx tx in GetTxes(big2Doc))
                Run(tx, dbObject, "Prepare");
        }

        public void ExecuteMain(Big2Document big2Doc, Big2DBObject dbObject)
        {
            foreach (Big2Tx tx in GetTxes(big2Doc))
                Run(tx, dbObject, "Execute");
        }

        private static void Run(Big2Tx tx, Big2DBObject dbObject, string procType)
        {
            DateTime startTime = DateTime.Now;
            string traceId = dbObject.TraceStart("JobTx " + procType, tx.Control.JobId + "." + tx.Control.TxId);
            try
            {
                Big2JobTxObject jobTx = Big2JobTxManager.GetJobTxObject(tx, new Big2DBIO(tx.Control.JobId, dbObject));
                if (procType == "Prepare") jobTx.PrepareMain();
                else jobTx.ExecuteMain();
            }
            finally
            {
                dbObject.TraceEnd(traceId);
                Big2CounterManager.AppendJobTxProcTime(tx.Control.JobId, tx.Control.TxId, procType, (int)DateTime.Now.Subtract(startTime).TotalMilliseconds);
            }
        }

        private static IEnumerable<Big2Tx> GetTxes(Big2Document big2Doc)
        {
            if (big2Doc.Header.DocType == EnumBig2DocType.Simple) return new Big2Tx[] { big2Doc.Body.Simple.Tx };
            if (big2Doc.Header.DocType == EnumBig2DocType.Complex) return big2Doc.Body.Complex.TxGroup.Txes;

            List<Big2Tx> txes = new List<Big2Tx>();
            foreach (Big2TxGroup txGroup in big2Doc.Body.Workflow.TxGroups) txes.AddRange(txGroup.Txes);
            return txes;
        }
    }
}
