using System.Collections.Generic;
using System.Data;

using FenlaVan.Common;

namespace FenlaVan.Component.Server.InnerProc.DailyTx
{
    /// <summary>
    /// 일배치 (018 FenlaVan.Service.JobDailyTx : "CoId=..;JobId=..;DailyTxId=..;TxDate=..") :
    /// 회사 CoId 로 업무 JobId 의 Tx DailyTxId 를 실행하고 (기본 테이블의 COID, JOBID, DAILYTXID, TXDATE 칼럼에 값)
    /// 그 날의 SYSOPERJOBDAILYTX 행을 FIN / ERR 로 바꾼다 (이미 RDY 가 아니면 실행하지 않는다)
    /// </summary>
    public class ServerInnerProcDailyTx : Big2ComponentInnerProcObject
    {
        public override void InnerProcMain()
        {
            Dictionary<string, object> keyValues = new Dictionary<string, object>();
            keyValues.Add("COID", KeyValues["CoId"]);
            keyValues.Add("JOBID", KeyValues["JobId"]);
            keyValues.Add("DAILYTXID", KeyValues["DailyTxId"]);
            keyValues.Add("TXDATE", KeyValues["TxDate"]);

            DataTable operTable = Big2InnerProcTxRunner.GetRow("SYSOPERJOBDAILYTX", "SelectForProc", keyValues, DBIO);
            if (operTable.Rows[0]["OPERSTATUSCD"].ToString() == "RDY")
            {
                Big2InnerProcTxRunner.Execute(() => Big2InnerProcTxRunner.MakeDocument(KeyValues["CoId"], KeyValues["JobId"], KeyValues["DailyTxId"], keyValues, DBIO),
                                              "SYSOPERJOBDAILYTX", operTable, DBIO);
            }
            Result = "OK";
        }
    }
}
