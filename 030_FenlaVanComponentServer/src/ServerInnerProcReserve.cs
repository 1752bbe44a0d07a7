using System.Collections.Generic;

using FenlaVan.Common;

namespace FenlaVan.Component.Server.InnerProc.Reserve
{
    /// <summary>
    /// 예약 큐 (022 FenlaVan.Service.Reserve : 예약 시각이 된 행의 "TxDate=..;Seqno=..") :
    /// SYSOPERRESERVQUEUEDOC 에 저장된 문서(Big2JobObject.RegistReserve)를 한 번 실행하고 SYSOPERRESERVQUEUE 행을 FIN / ERR 로 바꾼다 (이미 RDY 가 아니면 실행하지 않는다)
    /// </summary>
    public class ServerInnerProcReserve : Big2ComponentInnerProcObject
    {
        public override void InnerProcMain()
        {
            Dictionary<string, object> keyValues = new Dictionary<string, object>();
            keyValues.Add("TXDATE", KeyValues["TxDate"]);
            keyValues.Add("SEQNO", decimal.Parse(KeyValues["Seqno"]));

            Big2InnerProcTxRunner.ExecuteStored("SYSOPERRESERVQUEUE", "SYSOPERRESERVQUEUEDOC", "SelectKey2", keyValues, DBIO);
            Result = "OK";
        }
    }
}
