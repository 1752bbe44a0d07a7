/*
 * Finds job transaction metadata and loads the server-side code for a job transaction group,
 * working from the system tables read through the DBIO's cached queries. GetJobTxRecord is the
 * shared lookup: the authorization-group and name getters read columns from its row. Transaction
 * names fall back through several language codes. GetJobTxObject and CallJobTxGroupMethod both
 * call GetJobTxGroupAssembly, create the server class by a fixed naming convention, and call
 * TxInitialize before returning the object or invoking a method on it. Loaded assemblies are kept
 * for reuse, either in a dictionary in Develop run mode or on the image DataTable.
 */
using FenlaVan.Core;
using FenlaVan.Core.Document;
using FenlaVan.Core.Job.Format;
using System.Data;
using System.Reflection;

namespace FenlaVan.Common.Manager
{

    /// <summary>
    /// 빅2업무 업무관리 관리자
    /// </summary>
    public static class Big2JobTxManager
    {
        /// <summary>
        /// Keyed as jobId + "^" + txMngGroupId. Entries are only added and never removed. It is
        /// read and written only when the run mode is Develop.
        /// </summary>
        private static Dictionary<string, Assembly>? _DevelopJobTxGroupAssemblys;


        /// <summary>
        /// Creates the dictionary on first access, so callers never see null.
        /// </summary>
        private static Dictionary<string, Assembly> DevelopJobTxGroupAssemblys
        {
            get
            {
                if (_DevelopJobTxGroupAssemblys == null)
                    _DevelopJobTxGroupAssemblys = new Dictionary<string, Assembly>();
                return _DevelopJobTxGroupAssemblys;
            }
        }

        /// <summary>
        /// 업무인증그룹ID 구하기 
        /// </summary>
        /// <param name="tx">전문</param>
        /// <param name="dbio">DBIO</param>
        /// <returns>업무인증그룹ID</returns>
        public static string GetJobTxAuthGroupId(Big2Tx tx, Big2DBIO dbio)
        {
            // Takes the job ID and transaction ID from the message's control section.
            return GetJobTxAuthGroupId(tx.Control.JobId, tx.Control.TxId, dbio);
        }


        /// <summary>
        /// 업무인증그룹ID 구하기 
        /// </summary>
        /// <param name="jobId">업무ID</param>
        /// <param name="txId">업무거래ID</param>
        /// <param name="dbio">DBIO</param>
        /// <returns>업무인증그룹ID</returns>
        public static string GetJobTxAuthGroupId(string jobId, string txId, Big2DBIO dbio)
        {
            // Reads TXAUTHGROUPID from the single SYSJOBTX row. GetJobTxRecord throws if the pair
            // does not match exactly one row.
            return GetJobTxRecord(jobId, txId, dbio)["TXAUTHGROUPID"].ToString()!;
        }



        /// <summary>
        /// 회사별 업무거래명 구하기
        /// </summary>
        /// <param name="coId">회사ID</param>
        /// <param name="jobId">업무ID</param>
        /// <param name="txId">업무거래ID</param>
        /// <param name="dbio">DBIO</param>
        /// <returns>업무거래명</returns>
        public static string GetCoJobTxName(string coId, string jobId, string txId, Big2DBIO dbio)
        {
            // Turns the company into its language kind code, then uses the overload that takes an
            // explicit language.
            return GetJobTxName(jobId, txId, Big2LangManager.GetCoLangKindCd(coId, dbio), dbio);
        }


        /// <summary>
        /// 업무거래명 구하기 
        /// </summary>
        /// <param name="tx">전문</param>
        /// <param name="dbio">DBIO</param>
        /// <returns>업무거래명</returns>
        public static string GetJobTxName(Big2Tx tx, Big2DBIO dbio)
        {
            return GetJobTxName(tx.Control.JobId, tx.Control.TxId, dbio);
        }


        /// <summary>
        /// 업무거래명 구하기 
        /// </summary>
        /// <param name="jobId">업무ID</param>
        /// <param name="txId">업무거래ID</param>
        /// <param name="dbio">DBIO</param>
        /// <returns>업무거래명</returns>
        public static string GetJobTxName(string jobId, string txId, Big2DBIO dbio)
        {
            // Uses the company language code of the current DB object.
            return GetJobTxName(jobId, txId, dbio.DBObject.CoLangKindCd, dbio);
        }


        /// <summary>
        /// 업무거래명 구하기 
        /// </summary>
        /// <param name="jobId">업무ID</param>
        /// <param name="txId">업무거래ID</param>
        /// <param name="langKindCd">언어종류코드</param>
        /// <param name="dbio">DBIO</param>
        /// <returns>업무거래명</returns>
        public static string GetJobTxName(string jobId, string txId, string langKindCd, Big2DBIO dbio)
        {
            //업무거래정보
            DataRow drJobTx = GetJobTxRecord(jobId, txId, dbio);

            // Key for the SelectKey5 lookup: the SYSJOBTX row ID found above, the TXNAME column
            // and a language code. The same key is built up to three times with a different
            // LANGKINDCD each time.
            Dictionary<string, object> ht = new();
            ht.Add("JOBID", jobId);
            ht.Add("TABLEID", "SYSJOBTX");
            ht.Add("DATAROWID", drJobTx["ID"].ToString()!);
            ht.Add("LANGKINDCD", langKindCd);
            ht.Add("COLID", "TXNAME");
            // The lookup order is the requested language, then US-EN, then the job's own language
            // code, and the first hit wins.
            DataTable dt = dbio.SysDBIO.ExecuteQueryUseCacheNonTx("SYSJOBLANGVALUE", "SelectKey5", ht);

            // Example: if the requested language has no TXNAME row but US-EN does, the US-EN value
            // is returned and the job's language is never queried.
            if (dt.Rows.Count < 1)
            {
                //코드 관리회사명이 없으면 영어명으로
                //캐싱된 DataTable이므로 method 내부에서는 ht 값을 바꾸면 안됨.
                ht = new();
                ht.Add("JOBID", jobId);
                ht.Add("TABLEID", "SYSJOBTX");
                ht.Add("DATAROWID", drJobTx["ID"].ToString()!);
                ht.Add("LANGKINDCD", "US-EN");
                ht.Add("COLID", "TXNAME");
                dt = dbio.SysDBIO.ExecuteQueryUseCacheNonTx("SYSJOBLANGVALUE", "SelectKey5", ht);

                //캐싱된 DataTable이므로 method 내부에서는 ht 값을 바꾸면 안됨.
                if (dt.Rows.Count < 1)
                {
                    ht = new();
                    ht.Add("JOBID", jobId);
                    ht.Add("TABLEID", "SYSJOBTX");
                    ht.Add("DATAROWID", drJobTx["ID"].ToString()!);
                    // Last fallback, the language code defined for the job itself.
                    ht.Add("LANGKINDCD", Big2JobManager.GetJobLangKindCd(jobId, dbio));
                    ht.Add("COLID", "TXNAME");
                    dt = dbio.SysDBIO.ExecuteQueryUseCacheNonTx("SYSJOBLANGVALUE", "SelectKey5", ht);
                    // When none of the three languages has a name, an empty string is returned
                    // rather than an exception.
                    if (dt.Rows.Count < 1) return "";
                    else return dt.Rows[0]["VALUESTR"].ToString()!;
                }
                else
                    return dt.Rows[0]["VALUESTR"].ToString()!;
            }

            // If several rows match, only the first row's VALUESTR is used.
            return dt.Rows[0]["VALUESTR"].ToString()!;
        }



        /// <summary>
        /// 업무거래 조회하기
        /// </summary>
        /// <param name="jobId">업무ID</param>
        /// <param name="txId">업무거래ID</param>
        /// <param name="dbio">DBIO</param>
        /// <returns>업무거래 레코드</returns>
        public static DataRow GetJobTxRecord(string jobId, string txId, Big2DBIO dbio)
        {
            Dictionary<string, object> ht = new();
            ht.Add("JOBID", jobId);
            ht.Add("TXID", txId);
            // SYSJOBTX is searched by JOBID and TXID through the cached query.
            DataTable dt = dbio.SysDBIO.ExecuteQueryUseCacheNonTx("SYSJOBTX", "SelectKey2", ht);
            // Zero rows and duplicate rows are both treated as not found.
            if (dt.Rows.Count != 1)
                throw new Big2Exception("Sys-JobTx", "Not Found Job[" + jobId + "] Tx[" + txId + "]");

            return dt.Rows[0];
        }

        /// <summary>
        /// 업무거래 객체 생성
        /// </summary>
        /// <param name="tx">전문</param>
        /// <param name="dbio">DBIO</param>
        /// <returns>업무거래 객체</returns>
        public static Big2JobTxObject GetJobTxObject(Big2Tx tx, Big2DBIO dbio)
        {
            Big2JobFormatTx? jobTx = null;
            Assembly? asmbly = null;

            string jobId = tx.Control.JobId;
            string txMngGroupId;
            string txCd;

            string txGroupId; //거래그룹ID

            // Splits the transaction ID into a group ID, a manage-group ID and a code, plus an
            // optional other job ID. A parse failure throws before any lookup.
            if (Big2Utility.ParseTryTxId(tx.Control.TxId, out txGroupId, out txMngGroupId, out txCd, out string? otherJobId) == false)
                throw new Big2Exception("Sys-InvalidTxId");


            // When the ID names another job, each part moves up one place. Example: parsed (g, m,
            // c, other) becomes jobId = other, txGroupId = m, txMngGroupId = c.
            if (otherJobId != null)
            {
                jobId = otherJobId;
                txGroupId = txMngGroupId;
                txMngGroupId = txCd;
            }

            //업무 거래그룹 어셈블리
            asmbly = GetJobTxGroupAssembly(jobId, txGroupId, dbio);
            // Naming convention: for jobId "AB" and txGroupId "01" the class is
            // "FenlaVan.Job.AB.Tx.01.Server.AB01".
            string className = "FenlaVan.Job." + jobId + ".Tx." + txGroupId + ".Server." + jobId + txGroupId;
            // A class that is not found and a class that is not a Big2JobTxObject both end up as
            // null and throw below.
            Big2JobTxObject? jobTxObj = asmbly.CreateInstance(className) as Big2JobTxObject;
            if (jobTxObj == null)
                throw new Big2Exception("Sys-JobTx", "Not Found Job[" + jobId + "] TxMngGroupId[" + txGroupId + "] Server Class[" + className + "]");


            // The format is fetched with both the group ID and the manage-group ID, so after the
            // shift above it follows the other job's parts.
            jobTx = Big2JobFormatManager.GetJobFormatTx(jobId, txGroupId, txMngGroupId, dbio);

            // The object is initialized with the message, its format and the DBIO before it is
            // handed back.
            jobTxObj.TxInitialize(tx, jobTx, dbio);
            return jobTxObj;
        }

        /// <summary>
        /// 업무거래그룹 어셈블리 구하기 
        /// </summary>
        /// <param name="jobId">업무ID</param>
        /// <param name="txMngGroupId">업무거래관리ID</param>
        /// <param name="dbio">DBIO</param>
        /// <returns>업무거래그룹 어셈블리</returns>
        internal static Assembly GetJobTxGroupAssembly(string jobId, string txMngGroupId, Big2DBIO dbio)
        {
            Assembly? asmbly = null;
            // In Develop mode a locally built DLL is tried first, and the loaded assembly is
            // cached by job and group.
            if (Big2Environment.RunMode == EnumBig2RunMode.Develop)
            {
                if (DevelopJobTxGroupAssemblys.ContainsKey(jobId + "^" + txMngGroupId))
                {
                    asmbly = DevelopJobTxGroupAssemblys[jobId + "^" + txMngGroupId];
                }
                else
                {
                    // The file path is built from jobId and txMngGroupId under a fixed debug build
                    // folder.
                    string assemblyPath = "C:\\0_FenlaVan_Home" + "\\Bin" + "\\Debug" + "\\Job"
                        + "\\" + jobId + "\\Tx" + "\\netstandard2.0"
                        + "\\FenlaVan.Job." + jobId + ".Tx." + txMngGroupId + ".Server.dll";

                    // If no bytes come back, asmbly stays null and the database image path below
                    // is used instead.
                    byte[]? asmblyByte = Big2Utility.GetByteFromFile(assemblyPath);
                    if (asmblyByte != null)
                    {
                        asmbly = Assembly.Load(asmblyByte);
                        DevelopJobTxGroupAssemblys.Add(jobId + "^" + txMngGroupId, asmbly);
                    }
                }
            }

            // Reached in every non-Develop run, and in Develop when no local DLL was loaded.
            if (asmbly == null)
            {
                Dictionary<string, object> ht = new();
                ht.Add("JOBID", jobId);
                ht.Add("TXMNGGROUPID", txMngGroupId);
                // The SYSJOBTXMNGGROUP row must be unique. Its ID selects the TXSERVER image.
                DataTable dt = dbio.SysDBIO.ExecuteQueryUseCacheNonTx("SYSJOBTXMNGGROUP", "SelectKey2", ht);
                if (dt.Rows.Count != 1)
                    throw new Big2Exception("Sys-JobTxMngGroup", "Not Found Job[" + jobId + "] TxMngGroup[" + txMngGroupId + "]");

                DataTable dtImgTx = Big2JobManager.GetJobImageTableOrg(jobId, "TXSERVER", dt.Rows[0]["ID"].ToString()!, dbio);
                if (dtImgTx.Rows.Count != 1)
                    throw new Big2Exception("Sys-JobTx", "Not Found Job[" + jobId + "] TxManage Group[" + txMngGroupId + "] Server");

                // The loaded assembly is stored in the image table's ExtendedProperties. Later
                // calls that get the same table instance reuse it and do not load the bytes again.
                if (dtImgTx.ExtendedProperties.ContainsKey("Assembly"))
                {
                    asmbly = (Assembly)dtImgTx.ExtendedProperties["Assembly"]!;
                }
                else
                {
                    // Checked again under the lock, so that callers racing past the first check
                    // load the assembly only once for each table.
                    lock (dtImgTx.ExtendedProperties)
                    {
                        if (dtImgTx.ExtendedProperties.ContainsKey("Assembly"))
                        {
                            asmbly = (Assembly)dtImgTx.ExtendedProperties["Assembly"]!;
                        }
                        else
                        {
                            // The IMG column holds the raw bytes of the assembly.
                            byte[] assemblyByte = (byte[])dtImgTx.Rows[0]["IMG"];
                            asmbly = Assembly.Load(assemblyByte);
                            dtImgTx.ExtendedProperties.Add("Assembly", asmbly);
                        }
                    }
                }
            }

            // Never null here: each branch that could leave it null either loads the assembly or
            // throws.
            return asmbly;
        }


        /// <summary>
        /// 업무거래그룹 모듈 호출
        /// </summary>
        /// <param name="jobId">업무아이디</param>
        /// <param name="txMngGroupId">업무거래 관리그룹 아이디</param>
        /// <param name="methodName">메쏘드 명</param>
        /// <param name="args">파라미터</param>
        /// <param name="big2Docuemnt">전문문서</param>
        /// <param name="dbio">DBIO</param>
        /// <returns>모듈 리턴값</returns>
        /// <exception cref="Big2Exception">예외 발생시</exception>
        internal static object? CallJobTxGroupMethod(string jobId, string txMngGroupId, string methodName, object[] args, Big2Document big2Docuemnt, Big2DBIO dbio)
        {
            // GetJobTxGroupAssembly already throws when the group is missing, so this check adds a
            // second guard.
            Assembly? asmbly = GetJobTxGroupAssembly(jobId, txMngGroupId, dbio);
            if (asmbly == null)
                throw new Big2Exception("Sys-JobTxGroupMethod", "Not Found Job[" + jobId + "] TxGroup[" + txMngGroupId + "] Assembly");

            // Same naming convention as GetJobTxObject, using txMngGroupId as the group part.
            string className = "FenlaVan.Job." + jobId + ".Tx." + txMngGroupId + ".Server." + jobId + txMngGroupId;
            Big2JobTxObject? txGrpObj = asmbly.CreateInstance(className) as Big2JobTxObject;
            if (txGrpObj == null)
                throw new Big2Exception("Sys-JobTxGroupMethod", "Not Found Job[" + jobId + "] TxGroup[" + txMngGroupId + "] Class[" + className + "]");

            // This overload initializes the object from the document, without a format.
            txGrpObj.TxInitialize(big2Docuemnt, dbio);

            Type type = txGrpObj.GetType();

            MethodInfo? mthdInfo = null;
            List<MethodInfo>? methodList = new();

            // Only public methods are listed, including inherited ones, and they are matched by
            // name alone.
            MethodInfo[] methods = type.GetMethods(); //공개 메쏘드만 모두 가져옴 
            foreach (MethodInfo m in methods)
            {
                if (m.Name == methodName)
                    methodList.Add(m);
            }

            // No match throws. A single match is used as it is, whatever the arguments are.
            // Several overloads are resolved from the types of the arguments.
            if (methodList.Count == 0)
                throw new Big2Exception("Sys-JobTxGroupMethod", "Not Found Job[" + jobId + "] TxGroup[" + txMngGroupId + "] Class[" + className + "]");
            else if (methodList.Count == 1)
                mthdInfo = methodList[0]; //메소드가 하나면 해당 메소드 실행
            else
            {
                //오버로드된 메소드에서 파라미터 타입을 구해서 메소드 실행
                Type[] paramType = new Type[args.Length];
                int idx = 0;
                foreach (object? param in args)
                {
                    // Each argument's runtime type is read, so when overloads exist every argument
                    // must be non-null.
                    paramType[idx] = param!.GetType();
                    idx++;
                }
                mthdInfo = type.GetMethod(methodName, paramType);

                if (mthdInfo == null)
                    throw new Big2Exception("Sys-JobTxGroupMethod", "Not Found Job[" + jobId + "] TxGroup[" + txMngGroupId + "] Class[" + className + "]");
            }

            object? result = null;
            // The trace is opened before the call and always closed in finally, whether the call
            // succeeds or throws.
            string? trcGuid = dbio.DBObject.TraceStart("JobTxGroupMethod Call", jobId + "-" + txMngGroupId + "-" + methodName);
            try
            {
                DateTime dt1 = DateTime.Now;
                result = mthdInfo.Invoke(txGrpObj, args);

                // The elapsed time in whole milliseconds is recorded only when the call returns
                // normally.
                Big2CounterManager.AppendJobModuleProcTime(jobId, txMngGroupId, methodName, (int)DateTime.Now.Subtract(dt1).TotalMilliseconds);
                 
            }
            catch (TargetInvocationException ex)
            {
                // Reflection wraps exceptions thrown by the target method. A Big2Exception is
                // unwrapped so its code reaches the caller, and any other exception becomes
                // Sys-CallModule with the full exception text.
                if (ex.InnerException is Big2Exception exInner)
                    throw exInner;

                throw new Big2Exception("Sys-CallModule", "[" + jobId + "-" + txMngGroupId + "-" + methodName + "]" + ex.ToString());
            }
            catch (Big2Exception exFenlaVan)
            {
                // Caught ahead of the general handler so that a Big2Exception is not wrapped again
                // as Sys-CallModule.
                throw exFenlaVan;
            }
            catch (Exception ex)
            {
                throw new Big2Exception("Sys-CallModule", "[" + jobId + "-" + txMngGroupId + "-" + methodName + "]" + ex.ToString());
            }
            finally
            {
                dbio.DBObject.TraceEnd(trcGuid);
            }

            // Null when the invoked method returns void or returns null.
            return result;

        }

    }
}
