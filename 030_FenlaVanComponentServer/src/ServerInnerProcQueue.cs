using System.Collections.Generic;

using FenlaVan.Common;

namespace FenlaVan.Component.Server.InnerProc.Queue
{
    /// <summary>
    /// 실시간 큐 (021 FenlaVan.Service.Queue : "TxDate=..;Seqno=..") :
    /// SYSOPERQUEUEDOC 에 저장된 문서(Big2QueueManager.AddQueue)를 한 번 실행하고 SYSOPERQUEUE 행을 FIN / ERR 로 바꾼다 (이미 RDY 가 아니면 실행하지 않는다)
    /// </summary>
    public class ServerInnerProcQueue : Big2ComponentInnerProcObject
    {
        public override void InnerProcMain()
        {
            Dictionary<string, object> keyValues = new Dictionary<string, object>();
            keyValues.Add("TXDATE", KeyValues["TxDate"]);
            keyValues.Add("SEQNO", decimal.Parse(KeyValues["Seqno"]));

            Big2InnerProcTxRunner.ExecuteStored("SYSOPERQUEUE", "SYSOPERQUEUEDOC", "SelectKey2", keyValues, DBIO);
            Result = "OK";
        }
    }
}
