using System.Collections.Generic;
using System.Data;

using FenlaVan.Core;
using FenlaVan.Common;

namespace FenlaVan.Component.Server.InnerProc.Large
{
    /// <summary>
    /// 대용량 (014 FenlaVan.Server.Large 의 쓰레드마다 "Proc=Large|LargeTx;CoId=..;TxDate=..;Seqno=..;ThreadNo=..;Status=..|TxSeqno=..") :
    /// LargeTx 는 SYSOPERLARGETX 의 Tx(Big2LargeJobTx.Regist)를 한 번 실행해 행을 FIN / ERR 로 바꾸고 "OK" 를 답한다.
    /// 실패면 SYSOPERLARGE 를 ERR 로 하고 오류 코드를 답해 014 를 멈춘다 (ERRCONTPROCYN='Y' 인 Tx 는 "OK" 로 계속).
    /// Large 의 Status PRS 는 SYSOPERLARGE 를 PRS 로, FIN 은 남은(RDY) Tx 가 없으면 FIN 으로, ERR 은 ERR 로 바꾼다.
    /// </summary>
    public class ServerInnerProcLarge : Big2ComponentInnerProcObject
    {
        public override void InnerProcMain()
        {
            Dictionary<string, object> keyValues = new Dictionary<string, object>();
            keyValues.Add("COID", KeyValues["CoId"]);
            keyValues.Add("TXDATE", KeyValues["TxDate"]);
            keyValues.Add("SEQNO", decimal.Parse(KeyValues["Seqno"]));
            Result = "OK";

            if (KeyValues["Proc"] == "LargeTx")
            {
                Dictionary<string, object> txKeyValues = new Dictionary<string, object>(keyValues);
                txKeyValues.Add("TXSEQNO", decimal.Parse(KeyValues["TxSeqno"]));
                DataTable txTable = Big2InnerProcTxRunner.GetRow("SYSOPERLARGETX", "SelectKey4", txKeyValues, DBIO);
                if (txTable.Rows[0]["OPERSTATUSCD"].ToString() != "RDY") return;   // 이미 처리했다
                bool isErrContProc = txTable.Rows[0]["ERRCONTPROCYN"].ToString() == "Y";

                try
                {
                    Big2InnerProcTxRunner.Execute(() => Big2InnerProcTxRunner.LoadDocument(txTable), "SYSOPERLARGETX", txTable, DBIO);
                }
                catch (Big2Exception) when (isErrContProc)
                {
                    // 오류여도 다음 Tx 로 계속 (행은 ERR)
                }
                catch (Big2Exception)
                {
                    SetLargeStatus(keyValues, "ERR");
                    throw;
                }
            }
            else if (KeyValues["Status"] == "FIN")
            {
                foreach (DataRow row in DBIO.ExecuteQueryNonTx("SYSOPERLARGETX", "SelectKey3", keyValues).Rows)
                {
                    if (row["OPERSTATUSCD"].ToString() == "RDY") return;   // 다른 쓰레드가 아직 처리 중
                }
                SetLargeStatus(keyValues, "FIN");
            }
            else SetLargeStatus(keyValues, KeyValues["Status"]);
        }

        // 끝난(ERR, FIN) 대용량은 그대로 둔다. PRS 는 RDY 일 때만
        private void SetLargeStatus(Dictionary<string, object> keyValues, string status)
        {
            DataTable largeTable = Big2InnerProcTxRunner.GetRow("SYSOPERLARGE", "SelectKey3", keyValues, DBIO);
            string current = largeTable.Rows[0]["OPERSTATUSCD"].ToString();
            if (current == "ERR" || current == "FIN" || (status == "PRS" && current != "RDY")) return;

            Big2InnerProcTxRunner.SetStatus(largeTable, status);
            DBIO.UpdateTable("SYSOPERLARGE", largeTable);
        }
    }
}
