using System.Collections.Generic;
using System.Data;
using FenlaVan.Core.Document;
using FenlaVan.Common.Manager;

namespace FenlaVan.Common
{
    /// <summary>
    /// 대용량 JOB Tx : Tx 목록을 SYSOPERLARGE / SYSOPERLARGETX 에 저장하고
    /// 쓰레드 수만큼 FenlaVan.Server.Large 를 SYSOPEREXECPROGQUEUE 에 등록한다.
    /// FenlaVan.Server.Large 는 InnerProc Large (PRS, LargeTx, FIN) 로 각 Tx 를 실행시킨다.
    /// </summary>
    public class Big2LargeJobTx
    {
        private readonly Big2JobObject _Owner;
        private readonly List<Big2Tx> _Txes = new List<Big2Tx>();
        private readonly List<bool> _ErrContProcs = new List<bool>();

        public Big2LargeJobTx(Big2JobObject owner, string jobId, string txId) : this(owner, jobId, txId, null) { }

        public Big2LargeJobTx(Big2JobObject owner, string jobId, string txId, string titleAddInfo) : this(owner, jobId, txId, titleAddInfo, 1) { }

        public Big2LargeJobTx(Big2JobObject owner, string jobId, string txId, string titleAddInfo, int threadCnt) : this(owner, jobId, txId, titleAddInfo, threadCnt, false) { }

        public Big2LargeJobTx(Big2JobObject owner, string jobId, string txId, string titleAddInfo, int threadCnt, bool isErrContProc)
        {
            _Owner = owner;
            JobId = jobId;
            TxId = txId;
            TitleAddInfo = titleAddInfo;
            ThreadCnt = threadCnt;
            IsErrContProc = isErrContProc;
        }

        public string JobId { get; private set; }
        public string TxId { get; private set; }
        public string TitleAddInfo { get; private set; }
        public int ThreadCnt { get; private set; }
        public bool IsErrContProc { get; private set; }

        public void AddTx(string jobId, string txId, DataSet data, string uploadGuid)
        {
            AddTx(jobId, txId, data, uploadGuid, IsErrContProc);
        }

        public void AddTx(string jobId, string txId, DataSet data, string uploadGuid, bool isErrContProc)
        {
            Big2Document doc = new Big2Document();
            Big2Tx tx = new Big2Tx(doc, "1");
            tx.Control = new Big2TxControl(doc);
            tx.Control.JobId = jobId;
            tx.Control.TxId = txId;
            tx.Control.TxName = Big2JobTxManager.GetJobTxName(jobId, txId, _Owner.DBIO);
            tx.Data = data;

            Big2Document newDoc = _Owner.MakeSimpleDocument(tx);
            newDoc.Header.ProcType = EnumBig2ProcType.Execute;
            newDoc.Header.UploadGuid = uploadGuid;
            _Txes.Add(tx);
            _ErrContProcs.Add(isErrContProc);
        }

        public void Regist()
        {
            Big2DBIO dbio = _Owner.DBIO;
            Big2Document orgDoc = _Owner.Tx.Document;
            string coId = orgDoc.Header.CoId;
            string txDate = Big2CommonUtility.GetSystemDateTime().ToString("yyyyMMdd");
            decimal seqno = Big2OperLastSeqnoManager.GetLastSeqno(coId, "LARGE", dbio.SysDBIO.DBObject);

            DataTable largeTable = dbio.SysDBIO.GetEmptyTable("SYSOPERLARGE");
            DataRow row = largeTable.NewRow();
            row["COID"] = coId;
            row["TXDATE"] = txDate;
            row["SEQNO"] = seqno;
            row["OPERSTATUSCD"] = "RDY";
            row["USERID"] = orgDoc.Header.UserId;
            row["JOBID"] = JobId;
            row["TXID"] = TxId;
            row["TITLEADDINFO"] = TitleAddInfo;
            row["THREADCNT"] = ThreadCnt;
            row["TXCNT"] = _Txes.Count;
            row["ORIGNDOCGUID"] = orgDoc.Header.DocGuid;
            row["REGISTDATETIME"] = Big2CommonUtility.GetSystemDateTime();
            largeTable.Rows.Add(row);

            DataTable largeTxTable = dbio.SysDBIO.GetEmptyTable("SYSOPERLARGETX");
            for (int i = 0; i < _Txes.Count; i++)
            {
                DataRow txRow = largeTxTable.NewRow();
                txRow["COID"] = coId;
                txRow["TXDATE"] = txDate;
                txRow["SEQNO"] = seqno;
                txRow["TXSEQNO"] = i + 1;
                txRow["JOBID"] = _Txes[i].Control.JobId;
                txRow["TXID"] = _Txes[i].Control.TxId;
                txRow["OPERSTATUSCD"] = "RDY";
                txRow["ERRCONTPROCYN"] = _ErrContProcs[i] ? "Y" : "N";
                txRow["BIG2DOC"] = _Txes[i].Document.Save();
                largeTxTable.Rows.Add(txRow);
            }

            dbio.AddAsyncProc("LARGE", coId, txDate, seqno);

            // 쓰레드마다 FenlaVan.Server.Large : Host PortNo Url TxDate Seqno StartTxSeqno EndTxSeqno ThreadCnt ThreadNo
            DataTable queueTable = dbio.SysDBIO.GetEmptyTable("SYSOPEREXECPROGQUEUE");
            for (int threadNo = 0; threadNo < ThreadCnt; threadNo++)
            {
                DataRow queueRow = queueTable.NewRow();
                queueRow["TXDATE"] = txDate;
                queueRow["SEQNO"] = Big2OperLastSeqnoManager.GetLastSeqno("EXECPROC", dbio.SysDBIO);
                queueRow["ID"] = System.Guid.NewGuid().ToString();
                queueRow["OPERSTATUSCD"] = "RDY";
                queueRow["COID"] = coId;
                queueRow["USERID"] = orgDoc.Header.UserId;
                queueRow["EXECPROGRAM"] = "FenlaVan.Server.Large.exe";
                queueRow["PATH"] = @".\";
                queueRow["ORIGNDOCGUID"] = orgDoc.Header.DocGuid;
                queueRow["ARG"] = Big2DBIOManager.GetSetupOption("SiteName") + " " + Big2DBIOManager.GetSetupOption("SitePortNo") + " " +
                    Big2DBIOManager.GetSetupOption("SiteUrl") + " " + txDate + " " + seqno + " 1 " + _Txes.Count + " " + ThreadCnt + " " + threadNo;
                queueRow["RETRYCNT"] = 0;
                queueRow["PROCESSHOST"] = Big2DBIOManager.GetSetupOption("IsSameWasAndServiceServerProc") == "True" ? System.Net.Dns.GetHostName() : "*";
                queueRow["REGISTDATETIME"] = Big2CommonUtility.GetSystemDateTime();
                queueTable.Rows.Add(queueRow);
            }

            dbio.SysDBIO.UpdateTable("SYSOPERLARGE", largeTable);
            dbio.SysDBIO.UpdateTable("SYSOPERLARGETX", largeTxTable);
            dbio.SysDBIO.UpdateTable("SYSOPEREXECPROGQUEUE", queueTable);
        }
    }
}
