/*
 * Reads job metadata and localized strings from the system tables through dbio.SysDBIO. GetJobRec
 * fetches the single SYSJOB row that GetJobLangKindCd and GetJobName build on. The message methods
 * resolve a company's or user's language through Big2LangManager or Big2UserManager, and all of
 * them end in the five-argument GetJobMsg, which looks up a SYSJOBSTRCONST row and its
 * SYSJOBLANGVALUE translation. The image methods return SYSJOBIMG rows used by the batch and
 * format managers, and JoinJobInfo copies job columns into a caller's table.
 */
using FenlaVan.Core;
using FenlaVan.Core.Document;
using FenlaVan.Core.Job.Format;

namespace FenlaVan.Common.Manager
{
    public static class Big2JobManager
    {
        static private System.Data.DataRow GetJobRec(string jobId, Big2DBIO dbio)
        {
            Dictionary<string, object> jobCondInput = new Dictionary<string, object>();
            jobCondInput.Add("JOBID", jobId);
            System.Data.DataTable jobTable1 = dbio.SysDBIO.ExecuteQueryUseCacheNonTx("SYSJOB", "SelectKey1", jobCondInput);
            // Both a missing job and a duplicate key throw here, so every caller of GetJobRec gets
            // exactly one row.
            if (jobTable1.Rows.Count != 1) throw new Big2Exception("Sys-Job", "Not Found Job[" + jobId + "]");

            return jobTable1.Rows[0];
        }

        static public string GetJobLangKindCd(string jobId, Big2DBIO dbio)
        {
            System.Data.DataRow jobRec = GetJobRec(jobId, dbio);
            return jobRec["LANGKINDCD"].ToString();
        }

        static public List<string> GetJobLangKindCds(string jobId, Big2DBIO dbio)
        {
            Dictionary<string, object> jobLangCondInput = new Dictionary<string, object>();
            jobLangCondInput.Add("JOBID", jobId);
            System.Data.DataTable jobLangTable = dbio.SysDBIO.ExecuteQueryUseCacheNonTx("SYSJOBLANG", "SelectKey1", jobLangCondInput);

            // Rows are added in the order the query returns them; a job with no SYSJOBLANG rows
            // yields an empty list.
            List<string> result = new();
            foreach (System.Data.DataRow jobLangRec in jobLangTable.Rows)
            {
                result.Add(jobLangRec["LANGKINDCD"].ToString());
            }
            return result;
        }

        static public string GetJobMsg(Big2Exception ee, string langKindCd, Big2DBIO dbio)
        {
            // The code is split at the first "-" only, with empty parts dropped: "Sys-Job" gives
            // two parts, while "Sys", "Sys-" or "-Job" give one, and in that case the code itself
            // is returned untranslated.
            string[] errCds = ee.Code.Split("-", 2, StringSplitOptions.RemoveEmptyEntries);
            if (errCds.Length == 2)
            {
                // The whole code is passed on because GetJobMsgByCode splits it again, with
                // "Error" as the string constant type.
                return GetJobMsgByCode(ee.Code, ee.Arguments, "Error", langKindCd, dbio);
            }
            else
            {
                return ee.Code;
            }
        }

        static public string GetJobCoJobMsgByCode(string coId, string code, string arguments, string strConstTypeCd, Big2DBIO dbio)
        {
            return GetJobMsgByCode(code, arguments, strConstTypeCd, Big2LangManager.GetCoLangKindCd(coId, dbio), dbio);
        }

        static public string GetJobCoUserJobMsgByCode(string coId, string userId, string code, string arguments, string strConstTypeCd, Big2DBIO dbio)
        {
            return GetJobMsgByCode(code, arguments, strConstTypeCd, Big2UserManager.GetUserLangKindCd(coId, userId, dbio), dbio);
       
        }

        static public string GetJobMsgByCode(string code, string arguments, string strConstTypeCd, string langKindCd, Big2DBIO dbio)
        {
            // "A-B-C" becomes "A" and "B-C"; the first part is used as the job ID and the rest as
            // the constant ID in the lookup below.
            string[] errCds = code.Split("-", 2, StringSplitOptions.RemoveEmptyEntries);
            if (errCds.Length == 2)
            {
                string template = GetJobMsg(errCds[0], strConstTypeCd, errCds[1], langKindCd, dbio);
                if (arguments != null)
                {
                    // Arguments are separated by "^" and fill {0}, {1} and so on; for "Job^Batch",
                    // {0} is "Job" and {1} is "Batch". Empty entries are dropped, so "a^^b" gives
                    // only two arguments, and a template with more placeholders than arguments
                    // makes string.Format throw.
                    string[] argArray = arguments.Split("^", StringSplitOptions.RemoveEmptyEntries);
                    return string.Format(template, argArray);
                }
                else return template;
            }
            else
            {
                return code;
            }
        }

        static public string GetJobCoUserConstMsg(string coId, string userId, string jobId, string strConstId, Big2DBIO dbio)
        {
            return GetJobMsg(jobId, "CONST", strConstId, Big2UserManager.GetUserLangKindCd(coId, userId, dbio), dbio);
        }

        static public string GetJobCoConstMsg(string coId, string jobId, string strConstId, Big2DBIO dbio)
        {
            return GetJobMsg(jobId, "CONST", strConstId, Big2LangManager.GetCoLangKindCd(coId, dbio), dbio);
        }

        static public string GetJobConstMsg(string jobId, string strConstId, string langKindCd, Big2DBIO dbio)
        {
            return GetJobMsg(jobId, "CONST", strConstId, langKindCd, dbio);
        }

        static public string GetCoUserJobMsg(string coId, string userId, string jobId, string strConstTypeCd, string strConstId, Big2DBIO dbio)
        {
            return GetJobMsg(jobId, strConstTypeCd, strConstId, Big2UserManager.GetUserLangKindCd(coId, userId, dbio), dbio);
        }

        static public string GetCoJobMsg(string coId, string jobId, string strConstTypeCd, string strConstId, Big2DBIO dbio)
        {
            return GetJobMsg(jobId, strConstTypeCd, strConstId, Big2LangManager.GetCoLangKindCd(coId, dbio), dbio);
        }

        static public string GetJobMsg(string jobId, string strConstTypeCd, string strConstId, string langKindCd, Big2DBIO dbio)
        {
            Dictionary<string, object> jobStrConstCondInput = new Dictionary<string, object>();
            jobStrConstCondInput.Add("JOBID", jobId);
            jobStrConstCondInput.Add("STRCONSTTYPECD", strConstTypeCd);
            jobStrConstCondInput.Add("STRCONSTID", strConstId);
            // This lookup uses ExecuteQueryNonTx, not the UseCache variant used by the other
            // queries in this class.
            System.Data.DataTable jobStrConstTable = dbio.SysDBIO.ExecuteQueryNonTx("SYSJOBSTRCONST", "SelectKey3", jobStrConstCondInput);
            // Only the first row is examined. When it is absent or its STATUSCD is not "RDY", the
            // result is the type and ID, e.g. "CONST : MSG01", rather than an exception.
            if (jobStrConstTable.Rows.Count < 1 || jobStrConstTable.Rows[0]["STATUSCD"].ToString() != "RDY") return strConstTypeCd + " : " + strConstId;

            System.Data.DataRow jobStrConstRec = jobStrConstTable.Rows[0];
            
            Dictionary<string, object> jobLangValueCondInput = new Dictionary<string, object>();
            jobLangValueCondInput.Add("JOBID", jobId);
            jobLangValueCondInput.Add("TABLEID", "SYSJOBSTRCONST");
            // Translations are keyed by the constant row's ID and the STRCONSTNAME column. A
            // constant with no value in the requested language gets the same "type : id" text.
            jobLangValueCondInput.Add("DATAROWID", jobStrConstRec["ID"].ToString());
            jobLangValueCondInput.Add("LANGKINDCD", langKindCd);
            jobLangValueCondInput.Add("COLID", "STRCONSTNAME");
            System.Data.DataTable jobLangValueTable = dbio.SysDBIO.ExecuteQueryNonTx("SYSJOBLANGVALUE", "SelectKey5", jobLangValueCondInput);
            if (jobLangValueTable.Rows.Count < 1) return strConstTypeCd + " : " + strConstId;

            System.Data.DataRow jobLangValueRec = jobLangValueTable.Rows[0];
            return jobLangValueRec["VALUESTR"].ToString();
        }

        /// <summary>
        /// ジョブイメージ情報の取得
        /// </summary>
        static public byte[] GetJobImage(string jobId, string objKindCd, string objId, Big2DBIO dbio)
        {
            // The first row's IMG is taken, so at least one row must exist; the as cast gives null
            // when the column holds no byte array.
            System.Data.DataTable fileTable = Big2JobManager.GetJobImageTable(jobId, objKindCd, objId, dbio);
            return fileTable.Rows[0]["IMG"] as byte[];
        }

        /// <summary>
        /// ジョブイメージ情報の取得
        /// </summary>
        static public System.Data.DataTable GetJobImageTable(string jobId, string objKindCd, string objId, Big2DBIO dbio)
        {
            Dictionary<string, object> imgCondInput = new Dictionary<string, object>();
            imgCondInput.Add("JOBID", jobId);
            imgCondInput.Add("OBJKINDCD", objKindCd);
            imgCondInput.Add("OBJID", objId);
            System.Data.DataTable imgTable = dbio.SysDBIO.ExecuteQueryUseCacheNonTx("SYSJOBIMG", "SelectKey3", imgCondInput);

            return imgTable;
        }

        /// <summary>
        /// ジョブイメージ情報の取得
        /// </summary>
        static public System.Data.DataTable GetJobImageTableOrg(string jobId, string objKindCd, string objId, Big2DBIO dbio)
        {
            Dictionary<string, object> imgCondInput = new Dictionary<string, object>();
            imgCondInput.Add("JOBID", jobId);
            imgCondInput.Add("OBJKINDCD", objKindCd);
            imgCondInput.Add("OBJID", objId);
            // Same query as GetJobImageTable except that it goes through
            // ExecuteQueryUseCacheOrgNonTx; the batch and format managers use this variant and
            // store loaded objects in the returned table's ExtendedProperties.
            System.Data.DataTable imgTable = dbio.SysDBIO.ExecuteQueryUseCacheOrgNonTx("SYSJOBIMG", "SelectKey3", imgCondInput);

            return imgTable;
        }

        static public string GetJobName(string jobId, string langKindCd, Big2DBIO dbio)
        {
            // GetJobRec throws when the job is missing, so the empty string below means only that
            // no name was found, not that the job is missing.
            System.Data.DataRow jobRec = GetJobRec(jobId, dbio);

            Dictionary<string, object> jobLangValueCondInput = new Dictionary<string, object>();
            jobLangValueCondInput.Add("JOBID", jobId);
            jobLangValueCondInput.Add("TABLEID", "SYSJOB");
            jobLangValueCondInput.Add("DATAROWID", jobRec["ID"].ToString());
            jobLangValueCondInput.Add("LANGKINDCD", langKindCd);
            jobLangValueCondInput.Add("COLID", "JOBNAME");

            System.Data.DataTable jobLangValueTable = dbio.SysDBIO.ExecuteQueryUseCacheNonTx("SYSJOBLANGVALUE", "SelectKey5", jobLangValueCondInput);
            // The name is searched first in the requested language, then in "US-EN", then in the
            // job's own LANGKINDCD; if none of these has a value, "" is returned.
            if (jobLangValueTable.Rows.Count < 1) {
                jobLangValueCondInput = new Dictionary<string, object>();
                jobLangValueCondInput.Add("JOBID", jobId);
                jobLangValueCondInput.Add("TABLEID", "SYSJOB");
                jobLangValueCondInput.Add("DATAROWID", jobRec["ID"].ToString());
                jobLangValueCondInput.Add("LANGKINDCD", "US-EN");
                jobLangValueCondInput.Add("COLID", "JOBNAME");

                jobLangValueTable = dbio.SysDBIO.ExecuteQueryUseCacheNonTx("SYSJOBLANGVALUE", "SelectKey5", jobLangValueCondInput);
                if (jobLangValueTable.Rows.Count < 1) {
                    jobLangValueCondInput = new Dictionary<string, object>();
                    jobLangValueCondInput.Add("JOBID", jobId);
                    jobLangValueCondInput.Add("TABLEID", "SYSJOB");
                    jobLangValueCondInput.Add("DATAROWID", jobRec["ID"].ToString());
                    jobLangValueCondInput.Add("LANGKINDCD", jobRec["LANGKINDCD"].ToString());
                    jobLangValueCondInput.Add("COLID", "JOBNAME");

                    jobLangValueTable = dbio.SysDBIO.ExecuteQueryUseCacheNonTx("SYSJOBLANGVALUE", "SelectKey5", jobLangValueCondInput);
                    if (jobLangValueTable.Rows.Count < 1) return "";
                    else return jobLangValueTable.Rows[0]["VALUESTR"].ToString();
                }
                else return jobLangValueTable.Rows[0]["VALUESTR"].ToString();
            } else return jobLangValueTable.Rows[0]["VALUESTR"].ToString();
        }
        static public void JoinJobInfo(System.Data.DataTable dt, Big2DBIO dbio)
        {
            foreach (System.Data.DataRow row in dt.Rows)
            {
                Dictionary<string, object> jobCondInput = new Dictionary<string, object>();
                jobCondInput.Add("JOBID", row["JOBID"].ToString());
                System.Data.DataTable jobTable = dbio.SysDBIO.ExecuteQueryUseCacheNonTx("SYSJOB", "SelectKey1", jobCondInput);
                // Rows whose job is not found exactly once are left unchanged. dt must already
                // have the JOBENGNAME, DEFIN, NOTE and VERNO columns assigned here.
                if (jobTable != null && jobTable.Rows.Count == 1)
                {
                    row["JOBENGNAME"] = jobTable.Rows[0]["JOBENGNAME"];
                    row["DEFIN"] = jobTable.Rows[0]["DEFIN"];
                    row["NOTE"] = jobTable.Rows[0]["NOTE"];
                    // A major version of 1 and a minor version of 3 give "1.3".
                    row["VERNO"] = jobTable.Rows[0]["MAJORVERNO"].ToString() + "." + jobTable.Rows[0]["MINORVERNO"].ToString();
                }
            }
        }
    }
}
