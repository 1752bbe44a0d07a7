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
    /// 이미 멈춘(ERR) 대용량의 LargeTx 는 Sys-LargeTx-TxStop-Succ-Async, 끝난(FIN) 대용량은 Sys-LargeTx-Succ-Async 를 답해
    /// 그 쓰레드도 멈춘다 (014 는 "OK" 가 아니면 멈춘다).
    /// Large 의 Status PRS 는 SYSOPERLARGE 를 PRS 로, ERR 은 ERR 로 바꾼다. FIN 은 PRS 이고 남은(RDY) Tx 가 없으면 FIN 으로 바꾸고,
    /// 아니면(다른 쓰레드가 아직 처리 중) Sys-IsNotLargeThreadPrsForFin 을 답한다.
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
            string thread = "ThreadNo " + KeyValues["ThreadNo"];

            if (KeyValues["Proc"] == "LargeTx")
            {
                string largeStatus = Big2InnerProcTxRunner.GetRow("SYSOPERLARGE", "SelectKey3", keyValues, DBIO).Rows[0]["OPERSTATUSCD"].ToString();
                if (largeStatus == "ERR") throw new Big2Exception("Sys-LargeTx-TxStop-Succ-Async", thread);
                if (largeStatus == "FIN") throw new Big2Exception("Sys-LargeTx-Succ-Async", thread);

                Dictionary<string, object> txKeyValues = new Dictionary<string, object>(keyValues);
                txKeyValues.Add("TXSEQNO", decimal.Parse(KeyValues["TxSeqno"]));
                DataTable txTable = Big2InnerProcTxRunner.GetRow("SYSOPERLARGETX", "SelectKey4", txKeyValues, DBIO);
                if (txTable.Rows[0]["OPERSTATUSCD"].ToString() != "RDY") return;   // 이미 처리했다
                bool isErrContProc = txTable.Rows[0]["ERRCONTPROCYN"].ToString() == "Y";

                try
                {
                    Big2InnerProcTxRunner.Execute(() => Big2InnerProcTxRunner.LoadDocument(txTable), "SYSOPERLARGETX", txTable, DBIO);
                }
                catch (Big2Exception)
                {
                    if (isErrContProc) return;   // 오류여도 다음 Tx 로 계속 (행은 ERR)
                    SetLargeStatus(keyValues, "ERR");
                    throw;
                }
            }
            else if (KeyValues["Status"] == "FIN")
            {
                DataTable largeTable = Big2InnerProcTxRunner.GetRow("SYSOPERLARGE", "SelectKey3", keyValues, DBIO);
                bool isFin = largeTable.Rows[0]["OPERSTATUSCD"].ToString() == "PRS";
                foreach (DataRow row in DBIO.ExecuteQueryNonTx("SYSOPERLARGETX", "SelectKey3", keyValues).Rows)
                {
                    if (row["OPERSTATUSCD"].ToString() == "RDY") isFin = false;   // 다른 쓰레드가 아직 처리 중
                }
                if (!isFin) throw new Big2Exception("Sys-IsNotLargeThreadPrsForFin", thread);

                Big2InnerProcTxRunner.SetStatus(largeTable, "FIN");
                DBIO.UpdateTable("SYSOPERLARGE", largeTable);
            }
            else SetLargeStatus(keyValues, KeyValues["Status"]);
        }

        // 끝난(ERR, FIN) 대용량은 그대로 둔다. PRS 는 RDY 일 때만 (FIN 은 InnerProcMain)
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
