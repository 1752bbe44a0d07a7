using System.Collections.Generic;

using FenlaVan.Common;

namespace FenlaVan.Component.Server.InnerProc.Timer
{
    /// <summary>
    /// 타이머 (019 FenlaVan.Service.JobTimer : SYSJOBTIMER 의 INTERVALSEC 마다 "JobId=..;TimerId=..") :
    /// SYSJOBTIMER 에 있는 타이머면 시스템 회사(CO)로 업무 JobId 의 Tx TimerId 를 실행한다 (기본 테이블의 JOBID, TIMERID 칼럼에 값)
    /// </summary>
    public class ServerInnerProcTimer : Big2ComponentInnerProcObject
    {
        public override void InnerProcMain()
        {
            Dictionary<string, object> keyValues = new Dictionary<string, object>();
            keyValues.Add("JOBID", KeyValues["JobId"]);
            keyValues.Add("TIMERID", KeyValues["TimerId"]);
            Big2InnerProcTxRunner.GetRow("SYSJOBTIMER", "SelectKey2", keyValues, DBIO);

            Big2InnerProcTxRunner.Execute(() => Big2InnerProcTxRunner.MakeDocument("CO", KeyValues["JobId"], KeyValues["TimerId"], keyValues, DBIO), null, null, DBIO);
            Result = "OK";
        }
    }
}
