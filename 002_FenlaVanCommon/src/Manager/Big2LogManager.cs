/*
 * Writes one operation-log row for a processed document: the elapsed seconds, the result, the user
 * and the job/transaction IDs. The setup option "SysLogLevelCD" decides whether a row is written
 * at all and whether the saved document is stored alongside it. The sequence number comes from
 * Big2OperLastSeqnoManager. A separate "SYS" DB object is opened for the work and closed in the
 * finally block. Any failure is recorded as a warning event and then rethrown.
 */
using FenlaVan.Core;
using FenlaVan.Core.Document;
using System.Data;

namespace FenlaVan.Common.Manager
{
    /// <summary>
    /// 빅2로그관리자 입니다.
    /// </summary>
    public static class Big2LogManager
    {

        /// <summary>
        /// 로그 저장하기
        /// </summary>
        /// <param name="big2Doc">Big2 문서</param>
        /// <param name="dtStart">업무 시작일</param>
        public static void AddLog(Big2Document big2Doc, DateTime dtStart)
        {
            // Taken before any DB work, so the logging itself is not timed; the cast truncates,
            // e.g. 2.9 seconds is stored as 2.
            int fin = (int)DateTime.Now.Subtract(dtStart).TotalSeconds;
            Big2DBObject? sysDbo = new("SYS");
            try
            {

                // An option value that names no enum member makes Enum.Parse throw, which lands in
                // the catch below.
                EnumBig2LogLevel logLevel = (EnumBig2LogLevel)Enum.Parse(typeof(EnumBig2LogLevel), Big2DBIOManager.GetSetupOption("SysLogLevelCD")); ;

                // Prepare levels log every procedure type, Execute levels skip Prepare-type
                // documents, and any other level logs nothing.
                switch (logLevel)
                {
                    case EnumBig2LogLevel.Prepare:
                    case EnumBig2LogLevel.PrepareWithDoc:
                        break;
                    case EnumBig2LogLevel.Execute:
                    case EnumBig2LogLevel.ExecuteWithDoc:
                        if (big2Doc.Header.ProcType == EnumBig2ProcType.Prepare)
                            return;
                        break;
                    default:
                        return;
                }

                DataTable dtOp = sysDbo.SysDBIO.GetEmptyTable("SYSOPERLOG");
                DataRow drOp = dtOp.NewRow();

                drOp["COID"] = big2Doc.Header.CoId;
                drOp["TXDATE"] = Big2CommonUtility.GetSystemDateTime().ToString("yyyyMMdd");
                drOp["ID"] = Guid.NewGuid().ToString();

                // Only Simple documents supply a transaction; other types leave JOBID and TXID
                // unset, and job "Sys" is not logged at all.
                Big2Tx? tx = (big2Doc.Header.DocType == EnumBig2DocType.Simple) ? big2Doc.Body.Simple.Tx : null;
                if (tx != null)
                {
                    if (tx.Control.JobId == "Sys")
                        return;

                    drOp["JOBID"] = tx.Control.JobId;
                    drOp["TXID"] = tx.Control.TxId;
                }
                // Uses company "***" and kind "LOG" with a count of 1, so numbers restart at 1
                // each system date; the counter commits on its own, so a later failure still uses
                // up the number.
                drOp["SEQNO"] = Big2OperLastSeqnoManager.GetLastSeqno("LOG", sysDbo);

                drOp["OPERSTATUSCD"] = "FIN";
                drOp["USERID"] = big2Doc.Header.UserId;
                drOp["PROCTYPECD"] = big2Doc.Header.ProcType.ToString();
                drOp["SOURCETYPECD"] = big2Doc.Header.MediaType.ToString();

                // Without a Result, PROCSEC and the status fields stay unset; ERRMSG is null on
                // success.
                if (big2Doc.Header.Result != null)
                {
                    drOp["PROCSEC"] = fin;
                    drOp["RESULTSTATUSCD"] = (Big2Utility.IsOK(big2Doc)) ? "SUC" : "ERR";
                    drOp["ERRCD"] = big2Doc.Header.Result.Code;
                    drOp["ERRMSG"] = (Big2Utility.IsOK(big2Doc)) ? DBNull.Value : (object)big2Doc.Header.Result.ToString();

                }
                drOp["ORIGNDOCGUID"] = big2Doc.Header.DocGuid;
                drOp["REGISTDATETIME"] = Big2CommonUtility.GetSystemDateTime();
                drOp["MODIFYPROTECTHASH"] = "hash";
                dtOp.Rows.Add(drOp);

                switch (logLevel)
                {
                    // The image row reuses the log row's TXDATE, SEQNO and ID, and it is saved
                    // before the log row.
                    case EnumBig2LogLevel.PrepareWithDoc:
                    case EnumBig2LogLevel.ExecuteWithDoc:
                        DataTable dtOpImg = sysDbo.SysDBIO.GetEmptyTable("SYSOPERLOGIMG");
                        DataRow drOpImg = dtOpImg.NewRow();
                        drOpImg["TXDATE"] = drOp["TXDATE"];
                        drOpImg["SEQNO"] = drOp["SEQNO"];
                        drOpImg["ID"] = drOp["ID"];
                        drOpImg["BIG2DOC"] = big2Doc.Save();
                        drOpImg["MODIFYPROTECTHASH"] = "hash";
                        dtOpImg.Rows.Add(drOpImg);
                        sysDbo.SysDBIO.UpdateTable("SYSOPERLOGIMG", dtOpImg);
                        break;
                }

                //Oper
                sysDbo.SysDBIO.UpdateTable("SYSOPERLOG", dtOp);
            }
            catch (Exception ex)
            {
                Big2EventManager.AddEventLog(EnumBig2EventLevel.Warning, big2Doc.Header.CoId, "Log", "Big2LogManager", "FenlaVan.Common", ex.ToString());
                throw ex;
            }
            finally
            {
                if (sysDbo != null)
                    sysDbo.Close();
            }

        }
    }
}
