using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;

using FenlaVan.Core;
using FenlaVan.Core.Document;
using FenlaVan.Common;
using FenlaVan.Common.Manager;
using FenlaVan.Common.Model;

namespace FenlaVan.Server.Batch
{
    /// <summary>
    /// 배치 JOB Tx (002 Big2BatchJobTxManager.RegistBatchJobTx 가 ARG "COID TXDATE SEQNO" 로 등록) :
    /// SYSOPERBATCH 행과 SYSOPERBATCHDOC 문서를 읽어 그 Tx 를 배치로(Big2JobTxObject.BatchJobTxExecuteMain) 한 트랜잭션에서 실행하고,
    /// 행을 같은 트랜잭션에서 FIN 으로, 실패면 되돌린 뒤 ERR 로 바꾼다 (실패는 던져서 큐 행도 ERR)
    /// </summary>
    public class BatchJobTx : Big2ServerObject
    {
        public BatchJobTx(string txDate, decimal seqno) : base(txDate, seqno)
        {
        }

        public override void Process()
        {
            Dictionary<string, object> keyValues = new Dictionary<string, object>();
            keyValues.Add("COID", Arguments[0]);
            keyValues.Add("TXDATE", Arguments[1]);
            keyValues.Add("SEQNO", Decimal.Parse(Arguments[2]));

            DBObjectHolder sys = new DBObjectHolder();
            Big2CommonUtility.CreateBig2DBObject(Arguments[0], sys);
            try
            {
                DataTable batchTable = sys.DBObject.SysDBIO.ExecuteQueryNonTx("SYSOPERBATCH", "SelectKey3", keyValues);
                DataTable docTable = sys.DBObject.SysDBIO.ExecuteQueryNonTx("SYSOPERBATCHDOC", "SelectKey3", keyValues);
                if (batchTable.Rows.Count != 1 || docTable.Rows.Count != 1)
                    throw new Big2Exception("Sys-NotFoundBatch", string.Join("^", Arguments));
                DataRow row = batchTable.Rows[0];
                if (row["OPERSTATUSCD"].ToString() != "RDY") return;   // 이미 처리했다

                Big2Document doc = new Big2Document();
                using (MemoryStream stream = new MemoryStream(Encoding.UTF8.GetBytes(docTable.Rows[0]["BIG2DOC"].ToString())))
                    doc.Load(stream);

                try
                {
                    Run(doc, row["JOBID"].ToString(), row["TXID"].ToString(), batchTable);
                }
                catch
                {
                    row["OPERSTATUSCD"] = "ERR";
                    sys.DBObject.SysDBIO.UpdateTable("SYSOPERBATCH", batchTable);
                    throw;
                }
            }
            finally
            {
                sys.DBObject.Close();
            }
        }

        // 문서(등록한 Tx 의 문서) 가운데 JOBID, TXID 의 Tx
        private static void Run(Big2Document doc, string jobId, string txId, DataTable batchTable)
        {
            List<Big2Tx> txes = new List<Big2Tx>();
            if (doc.Body.Simple != null) txes.Add(doc.Body.Simple.Tx);
            if (doc.Body.Complex != null) txes.AddRange(doc.Body.Complex.TxGroup.Txes);
            if (doc.Body.Workflow != null) foreach (Big2TxGroup txGroup in doc.Body.Workflow.TxGroups) txes.AddRange(txGroup.Txes);
            Big2Tx tx = txes.Find(item => item.Control.JobId == jobId && item.Control.TxId == txId);
            if (tx == null) throw new Big2Exception("Sys-NotFoundBatch", jobId + "^" + txId);

            DBObjectHolder holder = new DBObjectHolder();
            Big2CommonUtility.CreateBig2DBObject(doc, holder);
            try
            {
                holder.DBObject.BeginTransaction();

                Big2JobTxManager.GetJobTxObject(tx, new Big2DBIO(jobId, holder.DBObject)).BatchJobTxExecuteMain();

                batchTable.Rows[0]["OPERSTATUSCD"] = "FIN";
                batchTable.Rows[0]["LASTUPDATEDATETIME"] = Big2CommonUtility.GetSystemDateTime();
                holder.DBObject.SysDBIO.UpdateTable("SYSOPERBATCH", batchTable);
                holder.DBObject.Commit();

                holder.DBObject.UpdateTable();
            }
            finally
            {
                holder.DBObject.Close();
            }
        }

        private class DBObjectHolder : IBig2Object
        {
            public Big2DBObject DBObject;

            public void SetBig2DBObject(Big2DBObject dbObject)
            {
                DBObject = dbObject;
            }
        }
    }
}
