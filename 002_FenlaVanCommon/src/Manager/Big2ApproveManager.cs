using System.Collections.Generic;
using System.Data;
using FenlaVan.Core;

namespace FenlaVan.Common.Manager
{
    public static class Big2ApproveManager
    {
        // 회사 업무 거래(SYSCOJOBTX)에 정한 결재 프로세스 ID 와 사용 유형들
        public static string GetProcessIdWithUseType(string coId, string jobId, string txId, Big2DBIO dbio,
            out string relTaskUseType, out string isRelTaskDirectEditAble, out string opinionUseType, out string appLineUseType, out string attachFileUseType)
        {
            Dictionary<string, object> keyValues = new Dictionary<string, object>();
            keyValues.Add("COID", coId);
            keyValues.Add("JOBID", jobId);
            keyValues.Add("TXID", txId);
            DataTable coJobTx = dbio.SysDBIO.ExecuteQueryUseCacheNonTx("SYSCOJOBTX", "SelectKey3", keyValues);
            // Exactly one row with a non-empty PROCESSID is required; no row, duplicate rows and a
            // blank process id all raise Sys-NotFoundApproveProcess.
            if (coJobTx.Rows.Count != 1 || coJobTx.Rows[0]["PROCESSID"].ToString().Length == 0)
                throw new Big2Exception("Sys-NotFoundApproveProcess", "Job[" + jobId + "] Tx[" + txId + "]");

            DataRow row = coJobTx.Rows[0];
            // The out values are read as strings, so a DBNull column comes back as an empty
            // string, not null.
            relTaskUseType = row["RELTASKUSETYPECD"].ToString();
            isRelTaskDirectEditAble = row["RELTASKDIRECTEDITABLEYN"].ToString();
            opinionUseType = row["OPINIONUSETYPECD"].ToString();
            appLineUseType = row["APPLINEUSETYPECD"].ToString();
            attachFileUseType = row["ATTACHFILEUSETYPECD"].ToString();
            return row["PROCESSID"].ToString();
        }
    }
}
