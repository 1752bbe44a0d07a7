using System;
using System.Collections.Generic;
using System.Data;
using FenlaVan.Core;

namespace FenlaVan.Common.Model
{
    /// <summary>
    /// ExecProgQueue 서비스가 "TXDATE SEQNO" 로 실행하는 서버 프로그램의 기반 :
    /// SYSOPEREXECPROGQUEUE 행을 읽고(ARG 는 Arguments), 시작(PRS)과 끝(FIN, ERR, ASN)을 행에 기록한다.
    /// </summary>
    public abstract class Big2ServerObject : IBig2Object
    {
        private Big2DBObject dbObject = null;
        private readonly DataTable queueTable;

        protected Big2ServerObject(string txDate, decimal seqno)
        {
            Big2CommonUtility.CreateBig2DBObject("", this);
            Dictionary<string, object> keyValues = new Dictionary<string, object>();
            keyValues.Add("TXDATE", txDate);
            keyValues.Add("SEQNO", seqno);
            queueTable = dbObject.SysDBIO.ExecuteQueryNonTx("SYSOPEREXECPROGQUEUE", "SelectKey2", keyValues);
            if (queueTable.Rows.Count != 1)
                throw new Big2Exception("Sys-NotFoundExecProgQueue", txDate + "^" + seqno.ToString());

            DataRow row = queueTable.Rows[0];
            CoId = row["COID"].ToString();
            Arguments = row["ARG"].ToString().Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        }

        public string CoId { get; private set; }
        public string[] Arguments { get; private set; }

        public void SetBig2DBObject(Big2DBObject obj)
        {
            this.dbObject = obj;
        }

        public virtual void Start()
        {
            SetStatus("PRS", null, null);
        }

        public abstract void Process();

        public virtual void End()
        {
            SetStatus("FIN", null, null);
        }

        public virtual void End(string status, string errCd, string errMsg)
        {
            SetStatus(status, errCd, errMsg);
        }

        private void SetStatus(string status, string errCd, string errMsg)
        {
            DataRow row = queueTable.Rows[0];
            row["OPERSTATUSCD"] = status;
            row["ERRCD"] = (object)errCd ?? DBNull.Value;
            row["ERRMSG"] = errMsg == null ? (object)DBNull.Value : (errMsg.Length > 2000 ? errMsg.Substring(0, 2000) : errMsg);
            row["LASTUPDATEDATETIME"] = Big2CommonUtility.GetSystemDateTime();
            dbObject.SysDBIO.BeginTransaction();
            dbObject.SysDBIO.UpdateTable("SYSOPEREXECPROGQUEUE", queueTable);
            dbObject.SysDBIO.Commit();
            queueTable.AcceptChanges();
        }
    }
}
