using FenlaVan.Core;
using System.Data;

namespace FenlaVan.Common.Manager
{

    /// <summary>
    /// 빅2언어 관리자
    /// </summary>
    public static class Big2LangManager
    {
        /// <summary>
        /// 현재 회사 언어 종류코드 구하기
        /// </summary>
        /// <param name="coId">회사ID</param>
        /// <param name="dbio">DBIO</param>
        /// <returns>언어 종료 코드</returns>
        public static string GetCoLangKindCd(string coId, Big2DBIO dbio)
        {
            return GetCoLangKindCd(coId, dbio.DBObject);
        }


        /// <summary>
        /// 현재 회사 언어 종류코드 구하기
        /// </summary>
        /// <param name="coId">회사ID</param>
        /// <param name="dbObject">업무DBObject</param>
        /// <returns>언어 종료 코드</returns>
        public static string GetCoLangKindCd(string coId, Big2DBObject dbObject)
        {
            Dictionary<string, object> ht = new();
            ht.Add("COID", coId);
            DataTable dt = dbObject.SysDBIO.ExecuteQueryUseCacheNonTx("SYSCO", "SelectKey1", ht);
            // Exactly one company row must match, so zero or duplicate rows both throw Sys-NoCo
            // carrying the company ID.
            if (dt.Rows.Count != 1)
                throw new Big2Exception("Sys-NoCo", coId);
            else
                return dt.Rows[0]["LANGKINDCD"].ToString()!;
        }


        /// <summary>
        /// 업무 문서 테이블 칼럼명 구하기
        /// </summary>
        /// <param name="jobId">업무ID</param>
        /// <param name="tableId">테이블ID</param>
        /// <param name="colId">칼럼ID</param>
        /// <param name="dbio">DBIO</param>
        /// <returns>칼럼명</returns>
        public static string GetJobTableColName(string jobId, string tableId, string colId, Big2DBIO dbio)
        {
            // Uses the company language, and falls back to the column ID itself when no
            // translation exists.
            return GetJobTableColName(jobId, tableId, colId, dbio.DBObject.CoLangKindCd, dbio, colId);
        }


        /// <summary>
        /// 업무 문서 테이블 칼럼명 구하기
        /// </summary>
        /// <param name="jobId">업무ID</param>
        /// <param name="tableId">테이블ID</param>
        /// <param name="colId">칼럼ID</param>
        /// <param name="dbio">DBIO</param>
        /// <param name="defValue">미존재시 디폴트 칼럼명</param>
        /// <returns>칼럼명</returns>
        public static string GetJobTableColName(string jobId, string tableId, string colId, Big2DBIO dbio, string defValue)
        {
            return GetJobTableColName(jobId, tableId, colId, dbio.DBObject.CoLangKindCd, dbio, defValue);
        }


        /// <summary>
        /// 업무 문서 테이블 칼럼명 구하기
        /// </summary>
        /// <param name="jobId">업무ID</param>
        /// <param name="tableId">테이블ID</param>
        /// <param name="colId">칼럼ID</param>
        /// <param name="langKindCd">언어 종류코드</param>
        /// <param name="dbio">DBIO</param>
        /// <returns>칼럼명</returns>
        public static string GetJobTableColName(string jobId, string tableId, string colId, string langKindCd, Big2DBIO dbio)
        {
            // Falls back to the column ID itself when no translation exists.
            return GetJobTableColName(jobId, tableId, colId, langKindCd, dbio, colId);
        }


        /// <summary>
        /// 업무 문서 테이블 칼럼명 구하기
        /// </summary>
        /// <param name="jobId">업무ID</param>
        /// <param name="tableId">테이블ID</param>
        /// <param name="colId">칼럼ID</param>
        /// <param name="langKindCd">언어 종류코드</param>
        /// <param name="dbio">DBIO</param>
        /// <param name="defValue">미존재시 디폴트 칼럼명</param>
        /// <returns>칼럼명</returns>
        public static string GetJobTableColName(string jobId, string tableId, string colId, string langKindCd, Big2DBIO dbio, string defValue)
        {
            // If the requested language is the job's own language, no lookup runs and defValue is
            // returned as-is.
            if (Big2JobManager.GetJobLangKindCd(jobId, dbio) == langKindCd)
                return defValue;

            if (jobId.StartsWith("Sys") || tableId.StartsWith("SYS") || tableId.StartsWith("BIG2SYSCO"))  //시스템업무이거나 Sys로 시작하는 테이블 명이면 Sys를 쓴다.
            {
                Dictionary<string, object> ht = new Dictionary<string, object>();
                // System entries are stored under job "Sys", whatever jobId the caller passed.
                ht.Add("JOBID", "Sys");
                ht.Add("TABLEID", tableId);
                ht.Add("COLID", colId);
                DataTable dtTableCol = dbio.SysDBIO.ExecuteQueryUseCacheNonTx("SYSJOBTABLECOL", "SelectKey3", ht);
                // A column not registered for this table has nothing to translate.
                if (dtTableCol.Rows.Count < 1)
                    return defValue;

                ht = new Dictionary<string, object>();
                ht.Add("JOBID", "Sys");
                ht.Add("TABLEID", "SYSJOBTABLECOL");
                // The translation is keyed on the ID of the first matching column row; any further
                // matches are ignored.
                ht.Add("DATAROWID", dtTableCol.Rows[0]["ID"].ToString()!);
                ht.Add("LANGKINDCD", langKindCd);
                ht.Add("COLID", "COLNAME");
                DataTable dtLangValue = dbio.SysDBIO.ExecuteQueryUseCacheNonTx("SYSJOBLANGVALUE", "SelectKey5", ht);
                // Zero or several translations both fall back to defValue rather than picking one.
                if (dtLangValue.Rows.Count != 1)
                    return defValue;

                // Appending "" turns a DBNull VALUESTR into an empty string, which is returned
                // instead of defValue.
                return dtLangValue.Rows[0]["VALUESTR"] + "";
            }
            else
            {
                Dictionary<string, object> ht = new Dictionary<string, object>();
                ht.Add("JOBID", jobId);
                ht.Add("TABLEID", tableId);
                ht.Add("COLID", colId);
                DataTable dtTableCol = dbio.SysDBIO.ExecuteQueryUseCacheNonTx("SYSJOBTABLECOL", "SelectKey3", ht);
                // A column not registered for this job and table has nothing to translate.
                if (dtTableCol.Rows.Count < 1)
                    return defValue;

                ht = new Dictionary<string, object>();
                ht.Add("JOBID", jobId);
                ht.Add("TABLEID", "SYSJOBTABLECOL");
                ht.Add("DATAROWID", dtTableCol.Rows[0]["ID"].ToString()!);
                ht.Add("LANGKINDCD", langKindCd);
                ht.Add("COLID", "COLNAME");
                DataTable dtLangValue = dbio.SysDBIO.ExecuteQueryUseCacheNonTx("SYSJOBLANGVALUE", "SelectKey5", ht);
                if (dtLangValue.Rows.Count != 1)
                    return defValue;

                return dtLangValue.Rows[0]["VALUESTR"] + "";
            }
        }


        /// <summary>
        /// 사용자의 해당 업무별 언어 종류코드 구하기
        /// </summary>
        /// <param name="big2JobModuleObject">업무 모듈 객체</param>
        /// <returns>언어 종류코드</returns>
        public static string GetUserJobLangKindCd(Big2JobModuleObject big2JobModuleObject)
        {
            // The user's language comes from the document header, and the job from the module's
            // current transaction.
            return GetUserJobLangKindCd(big2JobModuleObject.Document.Header.CoId, big2JobModuleObject.Tx.Control.JobId, big2JobModuleObject.Document.Header.LangKindCd, big2JobModuleObject.DBIO);
        }


        /// <summary>
        /// 사용자의 해당 업무별 언어 종류코드 구하기
        /// </summary>
        /// <param name="big2JobModuleObject">업무 모듈 객체</param>
        /// <param name="jobId">업무ID</param>
        /// <returns>언어 종류코드</returns>
        public static string GetUserJobLangKindCd(Big2JobModuleObject big2JobModuleObject, string jobId)
        {
            return GetUserJobLangKindCd(big2JobModuleObject.Document.Header.CoId, jobId, big2JobModuleObject.Document.Header.LangKindCd, big2JobModuleObject.DBIO);
        }


        /// <summary>
        /// 사용자의 해당 업무별 언어 종류코드 구하기
        /// </summary>
        /// <param name="big2JobTxObject">업무 거래 객체</param>
        /// <returns>언어 종류코드</returns>
        public static string GetUserJobLangKindCd(Big2JobTxObject big2JobTxObject)
        {
            return GetUserJobLangKindCd(big2JobTxObject.Document.Header.CoId, big2JobTxObject.Tx.Control.JobId, big2JobTxObject.Document.Header.LangKindCd, big2JobTxObject.DBIO);
        }


        /// <summary>
        /// 사용자의 해당 업무별 언어 종류코드 구하기
        /// </summary>
        /// <param name="big2JobTxObject">업무 거래 객체</param>
        /// <param name="jobId">업무ID</param>
        /// <returns>언어 종류코드</returns>
        public static string GetUserJobLangKindCd(Big2JobTxObject big2JobTxObject, string jobId)
        {
            return GetUserJobLangKindCd(big2JobTxObject.Document.Header.CoId, jobId, big2JobTxObject.Document.Header.LangKindCd, big2JobTxObject.DBIO);
        }


        /// <summary>
        /// 사용자의 해당 업무별 언어 종류코드 구하기
        /// </summary>
        /// <param name="coId">회사ID</param>
        /// <param name="jobId">업무ID</param>
        /// <param name="userLangKindCd">사용자 언어종류 코드</param>
        /// <param name="dbio">DBIO</param>
        /// <returns>언어 종류코드</returns>
        public static string GetUserJobLangKindCd(string coId, string jobId, string userLangKindCd, Big2DBIO dbio)
        {
            // The company is looked up first, so a missing company throws Sys-NoCo even when the
            // user's language would have matched.
            string coLangKindCd = GetCoLangKindCd(coId, dbio);

            //사용자 언어 종류코드 확인
            List<string> jobLangKindCds = Big2JobManager.GetJobLangKindCds(jobId, dbio);
            // Preference order is the user's language, then the company's, then EN-US, each only
            // if the job supports it.
            if (jobLangKindCds.Contains(userLangKindCd))
                return userLangKindCd;

            //회사언어 종류코드 확인
            if (jobLangKindCds.Contains(coLangKindCd))
                return coLangKindCd;

            //영문 확인
            if (jobLangKindCds.Contains("EN-US"))
                return "EN-US";

            // When none of the preferred languages is supported, the job's own language is
            // returned.
            return Big2JobManager.GetJobLangKindCd(jobId, dbio);
        }
    }
}
