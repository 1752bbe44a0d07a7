/*
 * Runs the server side of a channel request for one company user: logoff, inquiry (Prepare),
 * execution (Execute, ExecuteTempAdd) and an execution path with no login checks (NoLoginTx). Each
 * entry point has CreateBig2DBObject attach a database object to this session through
 * SetBig2DBObject, and each except Logoff opens a transaction at once. Except NoLoginTx and the
 * Viewer case of Prepare, they then run UserEnableCheck and UserRoleAndAuthCheck before handing
 * the document to Big2TransactionManager. Each closes the database object in a finally block.
 * UserEnableCheck checks the company, the user, the user's department chain and the login record,
 * and UserRoleAndAuthCheck checks job authority, approval setup and substitute users.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.Cryptography;
using System.Data;

using FenlaVan.Core;
using FenlaVan.Core.Document;
using FenlaVan.Common.Manager;
using FenlaVan.Common;
using FenlaVan.Common.Role;



namespace FenlaVan.Channel
{
    public class Big2Session : IBig2Object
    {
        /// <summary>
        /// Set only through SetBig2DBObject, which CreateBig2DBObject is given this session to
        /// reach. The entry points and DepartEnableCheck all read this field, so each entry point
        /// must create the object before using it.
        /// </summary>
        Big2DBObject dbObject = null;

        /// <summary>
        /// Marks the user logged off in SYSCOUSERLOGININFO, but only when session checking is on
        /// for the company and the caller's SessionId matches the stored LOGINSESSIONID. The
        /// session items are cleared and the document is set OK whether or not that row is changed.
        /// </summary>
        internal void Logoff(Big2Document newDoc, Dictionary<string, object> sessionItems)
        {
            try
            {
                DateTime startTime = DateTime.Now;

                Big2CommonUtility.CreateBig2DBObject(newDoc.Header.CoId, this);
                this.dbObject.IsTrace = newDoc.Header.IsTrace;
                string traceId = this.dbObject.TraceStart("Channel", "Login");

                Big2DBIO sysDBIO = new Big2DBIO("Sys", this.dbObject);

                // -  Check User Enable   ---------------------------------------------------------------------------------
                Dictionary<string, object> sqlParameterObj = new Dictionary<string, object>();
                sqlParameterObj.Add("COID", newDoc.Header.CoId);
                sqlParameterObj.Add("USERID", newDoc.Header.UserId);

                System.Data.DataRow userLoginInfoRow = null;

                System.Data.DataTable userLoginInfoTable = sysDBIO.ExecuteQueryNonTx("SYSCOUSERLOGININFO", "SelectKey2", sqlParameterObj);

                // With no login-info row nothing is updated, yet the logoff still clears the
                // session and reports OK below.
                if (userLoginInfoTable.Rows.Count > 0)
                {
                    userLoginInfoRow = userLoginInfoTable.Rows[0];

                    // 세션 검사
                    if (Big2OptionManager.GetCoOption(newDoc.Header.CoId, "IsCheckSession") == "True")
                    {
                        // A missing SessionId or a mismatch skips the update, so a stale client
                        // cannot log off a newer session of the same user. The transaction is
                        // opened only around this single update.
                        if (sessionItems.ContainsKey("SessionId") && sessionItems["SessionId"].ToString() == userLoginInfoRow["LOGINSESSIONID"].ToString())
                        {
                            this.dbObject.BeginTransaction();

                            userLoginInfoRow["LOGINYN"] = "N";
                            sysDBIO.UpdateTable("SYSCOUSERLOGININFO", userLoginInfoTable);

                            this.dbObject.Commit();
                        }
                    }
                }

                // Cleared on every path that gets this far, including when the database row was
                // left alone.
                sessionItems["SessionId"] = "";
                sessionItems["LoginOnYn"] = "N";

                newDoc.Header.ReqType = EnumBig2ReqType.ServerResponse;

                Big2Utility.SetOK(newDoc);

                // Elapsed time since startTime, truncated to whole milliseconds, is recorded under
                // the "Logoff" counter.
                Big2CounterManager.AppendEtcProcTime("Logoff", "", (int)DateTime.Now.Subtract(startTime).TotalMilliseconds);
            }
            finally
            {
                // Close runs even when the query or update throws. The exception still propagates
                // after Close.
                if (this.dbObject != null) this.dbObject.Close();
            }
        }

        /// <summary>
        /// Inquiry path. The database object is also stored on the document for the transaction
        /// manager. No Commit is issued here, so the transaction opened below ends only with Close.
        /// </summary>
        internal void Prepare(Big2Document newDoc, Dictionary<string, object> sessionItems)
        {
            string traceId = null;

            try
            {
                Big2CommonUtility.CreateBig2DBObject(newDoc, this);
                newDoc.Big2DBObject = this.dbObject;

                this.dbObject.BeginTransaction();

                this.dbObject.IsTrace = newDoc.Header.IsTrace;
                // HashWeight must be present in the session items, or the indexer throws before
                // any check runs.
                this.dbObject.HashWeight = sessionItems["HashWeight"].ToString();

                traceId = this.dbObject.TraceStart("Channel", "Prepare");

                // Checks are skipped only when the company id contains ".P." and the user is
                // exactly "Viewer". For example, CoId "X.P.1" with user "Viewer" skips them, while
                // CoId "X.P.1" with user "Kim" or CoId "X.1" with user "Viewer" runs them.
                if (newDoc.Header.CoId.IndexOf(".P.") < 0 || newDoc.Header.UserId != "Viewer")
                {
                    this.UserEnableCheck(newDoc, sessionItems, this.dbObject);

                    // 잡의 권한에 대한 검증을 한다.
                    this.UserRoleAndAuthCheck(newDoc, this.dbObject);
                }
				

                Big2TransactionManager.Prepare(newDoc, this.dbObject);

                newDoc.Header.ReqType = EnumBig2ReqType.ServerResponse;
            }
            finally
            {
                if (this.dbObject != null)
                {
                    // traceId is still null if the failure came before TraceStart, and TraceEnd is
                    // called with it anyway.
                    this.dbObject.TraceEnd(traceId);
                    this.dbObject.Close();
                }
            }
        }

        /// <summary>
        /// Execution path. The user and authority checks run inside the transaction before
        /// Big2TransactionManager.Execute. The work is committed only when the result code is all
        /// zeros.
        /// </summary>
        internal void Execute(Big2Document newDoc, Dictionary<string, object> sessionItems)
        {
            string traceId = null;
            try
            {
                Big2CommonUtility.CreateBig2DBObject(newDoc, this);

                this.dbObject.BeginTransaction();

                this.dbObject.IsTrace = newDoc.Header.IsTrace;
                this.dbObject.HashWeight = sessionItems["HashWeight"].ToString();

                traceId = this.dbObject.TraceStart("Channel", "Execute");

                // 사용자 상태 검사
                this.UserEnableCheck(newDoc, sessionItems, this.dbObject);

                // 잡의 권한에 대한 검증을 한다.
                this.UserRoleAndAuthCheck(newDoc, this.dbObject);

                Big2TransactionManager.Execute(newDoc, this.dbObject);

                newDoc.Header.ReqType = EnumBig2ReqType.ServerResponse;

                // "00000000" is the only code treated as success. Any other result leaves the
                // transaction uncommitted until Close.
                if (newDoc.Header.Result.Code == "00000000")
                    this.dbObject.Commit();

                // Runs after the commit decision and on both outcomes.
                this.dbObject.UpdateTable();
            }
            finally
            {
                if (this.dbObject != null)
                {
                    this.dbObject.TraceEnd(traceId);
                    this.dbObject.Close();
                }
            }
        }

        /// <summary>
        /// Executes the transaction with no user, role, session or trace handling, and uses the
        /// same commit rule as Execute.
        /// </summary>
        internal void NoLoginTx(Big2Document newDoc, Dictionary<string, object> sessionItems)
        {
            try
            {
                Big2CommonUtility.CreateBig2DBObject(newDoc, this);

                this.dbObject.BeginTransaction();

                Big2TransactionManager.Execute(newDoc, this.dbObject);

                newDoc.Header.ReqType = EnumBig2ReqType.ServerResponse;

                if (newDoc.Header.Result.Code == "00000000")
                    this.dbObject.Commit();
            }
            finally
            {
                if (this.dbObject != null)
                {
                    this.dbObject.Close();
                }
            }
        }

        /// <summary>
        /// Follows the same sequence as Execute step for step, including the "Execute" trace name,
        /// the commit on "00000000" and the following UpdateTable.
        /// </summary>
        internal void ExecuteTempAdd(Big2Document newDoc, Dictionary<string, object> sessionItems)
        {
            string traceId = null;
            try
            {
                Big2CommonUtility.CreateBig2DBObject(newDoc, this);

                this.dbObject.BeginTransaction();

                this.dbObject.IsTrace = newDoc.Header.IsTrace;
                this.dbObject.HashWeight = sessionItems["HashWeight"].ToString();

                traceId = this.dbObject.TraceStart("Channel", "Execute");

                // 사용자 상태 검사
                this.UserEnableCheck(newDoc, sessionItems, this.dbObject);

                // 잡의 권한에 대한 검증을 한다.
                this.UserRoleAndAuthCheck(newDoc, this.dbObject);

                Big2TransactionManager.Execute(newDoc, this.dbObject);

                newDoc.Header.ReqType = EnumBig2ReqType.ServerResponse;

                if (newDoc.Header.Result.Code == "00000000")
                    this.dbObject.Commit();

                this.dbObject.UpdateTable();
            }
            finally
            {
                if (this.dbObject != null)
                {
                    this.dbObject.TraceEnd(traceId);
                    this.dbObject.Close();
                }
            }
        }

        /// <summary>
        /// Throws a Big2Exception at the first failed check, in this order: company row and status,
        /// company open state, the header user when acting as a substitute, the effective user's
        /// row and status, the user's open state and department chain, the login flag, and finally
        /// the session id. The open-state checks need a SimpleMessage transaction and are skipped
        /// without one.
        /// </summary>
        internal void UserEnableCheck(Big2Document newDoc, Dictionary<string, object> sessionItems, Big2DBObject dbObject)
        {
            Dictionary<string, object> sqlParameterObj = new Dictionary<string, object>();
            sqlParameterObj.Add("COID", newDoc.Header.CoId);

            // Company rows come from the cached query, and exactly one row is required.
            System.Data.DataTable coTable = dbObject.SysDBIO.ExecuteQueryUseCacheNonTx("SYSCO", "SelectKey1", sqlParameterObj);

            if (coTable == null || coTable.Rows.Count != 1)
            {
                throw new Big2Exception("Sys-CoNotFound", "Company Id Not Found  Error");
            }

            System.Data.DataRow coRow = coTable.Rows[0];

            if (!Big2CommonUtility.IsEnableSTATUSCD(coRow["STATUSCD"].ToString()))
            {
                throw new Big2Exception("Sys-CoStatus", "Company is status Error");
            }

            // 회사 상태에 따른 처리
            Big2Tx tx = newDoc.Header.DocType == EnumBig2DocType.SimpleMessage ? newDoc.Body.Simple.Tx : null;

            // tx is non-null only for SimpleMessage documents, so other document types pass with
            // no open-state check.
            if (tx != null)
            {
                // "SysOper" jobs are always exempt. "Sys" jobs are exempt only for Inquiry.
                if (tx.Control.JobId == "SysOper" || (tx.Control.JobId == "Sys" && newDoc.Header.ProcType == EnumBig2ProcType.Inquiry))
                {
                    //do nothing
                }
                else
                {
                    // 조회처리는 INQONLY 상태까지 처리할 수 있다.
                    switch (coRow["OPENSTATUSCD"].ToString())
                    {
                        case "RDY":
                            break;
                        // INQONLY still lets Inquiry requests through, while Execute or Approve is
                        // rejected.
                        case "INQONLY":
                            if (newDoc.Header.ProcType != EnumBig2ProcType.Inquiry)
                                throw new Big2Exception("Sys-CoOpenStatusForInqOnly", coRow["OPENSTATUSCD"].ToString());
                            break;
                        // SYSONLY admits any job id starting with "Sys", for example "SysUser",
                        // and rejects all others.
                        case "SYSONLY":
                            if (tx.Control.JobId.StartsWith("Sys"))
                            {
                                ;//do nothing
                            }
                            else
                            {
                                throw new Big2Exception("Sys-CoOpenStatusForSysOnly", coRow["OPENSTATUSCD"].ToString());
                            }
                            break;
                        // Any other open status, including an empty one, counts as closed.
                        default:
                            throw new Big2Exception("Sys-CoOpenStatusForCls", coRow["OPENSTATUSCD"].ToString());
                    }
                }
            }

            string tmpUserId = newDoc.Header.UserId;

            // A non-empty OriginUserId means the header user is acting for another user. The
            // header user must exist and be enabled, and from then on the checks apply to the
            // origin user.
            if (newDoc.Header.OriginUserId != null && newDoc.Header.OriginUserId.Length > 0)
            {
                sqlParameterObj = new Dictionary<string, object>();
                sqlParameterObj.Add("COID", newDoc.Header.CoId);
                sqlParameterObj.Add("USERID", tmpUserId);

                // Unlike the other user lookup, this query uses neither the cache nor the NonTx
                // variant.
                System.Data.DataTable tmpUserTable = dbObject.SysDBIO.ExecuteQuery("SYSCOUSER", "SelectKey2", sqlParameterObj);

                if (tmpUserTable == null || tmpUserTable.Rows.Count != 1)
                {
                    throw new Big2Exception("Sys-CoUserNotFound", "Company User Id Not Found  Error");
                }

                System.Data.DataRow tmpUserRow = tmpUserTable.Rows[0];

                if (!Big2CommonUtility.IsEnableSTATUSCD(tmpUserRow["STATUSCD"].ToString()))
                {
                    throw new Big2Exception("Sys-CoUserStatus", "Company is status Error");
                }

                tmpUserId = newDoc.Header.OriginUserId;
            }

            sqlParameterObj = new Dictionary<string, object>();
            sqlParameterObj.Add("COID", newDoc.Header.CoId);
            sqlParameterObj.Add("USERID", tmpUserId);

            // tmpUserId is the origin user in the substitute case, or the header user otherwise.
            System.Data.DataTable userTable = dbObject.SysDBIO.ExecuteQueryUseCacheNonTx("SYSCOUSER", "SelectKey2", sqlParameterObj);

            if (userTable == null || userTable.Rows.Count != 1)
            {
                throw new Big2Exception("Sys-CoUserNotFound", "Company User Id Not Found  Error");
            }

            System.Data.DataRow userRow = userTable.Rows[0];

            if (!Big2CommonUtility.IsEnableSTATUSCD(userRow["STATUSCD"].ToString()))
            {
                throw new Big2Exception("Sys-CoUserStatus", "User is status Error");
            }

            // -  직원 상태에 따른 처리  --------------------------------------------------------------------------------
            if (tx != null)
            {
                if (tx.Control.JobId == "SysOper" || (tx.Control.JobId == "Sys" && newDoc.Header.ProcType == EnumBig2ProcType.Inquiry))
                {
                    //do nothing
                }
                else
                {
                    // Users have no inquiry-only state, so only RDY is accepted.
                    switch (userRow["OPENSTATUSCD"].ToString())
                    {
                        case "RDY":
                            break;
                        default:
                            throw new Big2Exception("Sys-CoUserOpenStatusForCls", userRow["OPENSTATUSCD"].ToString());
                    }

                    // 직원의 부서도 개방됬는지 여부를 체크한다.
                    if (userRow["DEPTID"].ToString().Length > 0)
                    {
                        // A blank DEPTID skips the department chain.
                        this.DepartEnableCheck(tx, userRow["DEPTID"].ToString());
                    }
                }
            }

            // -  LoginInfo  --------------------------------------------------------------------------------------------
            sqlParameterObj = new Dictionary<string, object>();
            sqlParameterObj.Add("COID", newDoc.Header.CoId);
            sqlParameterObj.Add("USERID", tmpUserId);
            // The login record is read with no cache, so a logoff is seen by the next request.
            System.Data.DataTable loginInfoTable = dbObject.SysDBIO.ExecuteQueryNonTx("SYSCOUSERLOGININFO", "SelectKey2", sqlParameterObj);

            if (loginInfoTable == null || loginInfoTable.Rows.Count != 1)
            {
                throw new Big2Exception("Sys-CoUserNotFound", "Company User Id Login Info Not Found  Error");
            }

            System.Data.DataRow loginInfoRow = loginInfoTable.Rows[0];

            // Any LOGINYN value other than "Y" counts as logged off.
            if (loginInfoRow["LOGINYN"].ToString() != "Y")
            {
                throw new Big2Exception("Sys-CoUserIsNotLogin", "User is log off Error");
            }

            // -  로그인 검사
            if (Big2OptionManager.GetCoOption(newDoc.Header.CoId, "IsCheckSession") == "True")
            {
                // Runs only when the company option IsCheckSession is the string "True", and then
                // needs an exact session id match.
                if (!sessionItems.ContainsKey("SessionId") || sessionItems["SessionId"].ToString() != loginInfoRow["LOGINSESSIONID"].ToString())
                {
                    throw new Big2Exception("Sys-CoUserSessionID", "User mismatch LoginSessionID Error");
                }
            }
        }

        /// <summary>
        /// Walks from the given department up through UPPERDEPTID. Each department on the path must
        /// have an enabled status and an open state that allows the request. For example, D2 whose
        /// parent is D1, whose parent is blank, checks D2 and then D1 and stops.
        /// </summary>
        private void DepartEnableCheck(Big2Tx tx, string strDEPTID)
        {
            Dictionary<string, object> sqlParameterObj = new Dictionary<string, object>();
            sqlParameterObj.Add("COID", tx.Document.Header.CoId);
            sqlParameterObj.Add("DEPTID", strDEPTID);

            // This uses the instance field dbObject, not a parameter, so the field must already be
            // set.
            System.Data.DataTable coDeptTable = this.dbObject.SysDBIO.ExecuteQueryUseCacheNonTx("SYSCODEPT", "SelectKey2", sqlParameterObj);

            // A department id with no row ends the walk without an error.
            if (coDeptTable != null && coDeptTable.Rows.Count > 0)
            {
                System.Data.DataRow coDeptRow = coDeptTable.Rows[0];

                if (!Big2CommonUtility.IsEnableSTATUSCD(coDeptRow["STATUSCD"].ToString()))
                {
                    throw new Big2Exception("Sys-CoDeptStatus", "Depart is status Error");
                }

                // Uses the same open-state rules as the company check, but with department error
                // codes.
                switch (coDeptRow["OPENSTATUSCD"].ToString())
                {
                    case "RDY":
                        break;
                    case "INQONLY":
                        if (tx.Document.Header.ProcType != EnumBig2ProcType.Inquiry)
                            throw new Big2Exception("Sys-CoDeptOpenStatusForInqOnly", coDeptRow["OPENSTATUSCD"].ToString());
                        break;
                    case "SYSONLY":
                        if (tx.Control.JobId.StartsWith("Sys"))
                        {
                            ;//do nothing
                        }
                        else
                        {
                            throw new Big2Exception("Sys-CoDeptOpenStatusForSysOnly", coDeptRow["OPENSTATUSCD"].ToString());
                        }
                        break;
                    default:
                        throw new Big2Exception("Sys-CoDeptOpenStatusForCls", coDeptRow["OPENSTATUSCD"].ToString());
                }

                // -  상위 부서도 체크한다.  ------------------------------
                if (coDeptRow["UPPERDEPTID"].ToString().Length > 0)
                {
                    this.DepartEnableCheck(tx, coDeptRow["UPPERDEPTID"].ToString());
                }
            }
        }

        /// <summary>
        /// Loads the user's roles and resolves the transaction name. It then applies the authority
        /// code from CheckAuthRole, sets up or checks approval data, and validates a substitute
        /// user. Any document type other than SimpleMessage is rejected.
        /// </summary>
        internal void UserRoleAndAuthCheck(Big2Document newDoc, Big2DBObject dbObject)
        {

            // 0. User Role 읽기
            Dictionary<string, Big2Role> rolesObj = Big2RoleManager.GetUserRoles(newDoc, dbObject.SysDBIO);

            // -  Tx 읽기
            if (newDoc.Header.DocType == EnumBig2DocType.SimpleMessage)
            {
                Big2Tx tx = newDoc.Body.Simple.Tx;

                // The transaction name is written into tx.Control and stays on the document for
                // later steps.
                tx.Control.TxName = Big2JobTxManager.GetJobTxName(tx.Control.JobId, tx.Control.TxId, dbObject.SysDBIO);

                string checkAuthRole = Big2RoleManager.CheckAuthRole(newDoc.Header.CoId, tx.Control.JobId, tx.Control.TxId, rolesObj, dbObject.SysDBIO);

                // "D" blocks only non-Inquiry requests on jobs other than "Sys", so inquiries
                // still pass under a "D" result.
                if (checkAuthRole == "D" && newDoc.Header.ProcType != EnumBig2ProcType.Inquiry && tx.Control.JobId != "Sys")
                    throw new Big2Exception("Sys-UserAuth", "Job[" + tx.Control.JobId + "] Tx[" + tx.Control.TxId + "]");

                // "A" marks an approval transaction whose approval process id and use types come
                // from Big2ApproveManager.
                if (checkAuthRole == "A")
                {
                    // -  결재거래  --------------------------
                    string appId = "";

                    string relTaskUseType = "";
                    string isRelTaskDirectEditAble = "";
                    string opinionUseType = "";
                    string appLineUseType = "";
                    string attachFileUseType = "";

                    appId = Big2ApproveManager.GetProcessIdWithUseType(newDoc.Header.CoId, tx.Control.JobId, tx.Control.TxId, dbObject.SysDBIO
                        , out relTaskUseType, out isRelTaskDirectEditAble, out opinionUseType, out appLineUseType, out attachFileUseType);

                    if (newDoc.Header.ProcType == EnumBig2ProcType.Execute)
                    {
                        // An Execute request must carry the approval id the server looks up. A
                        // missing Approve header or a different id is rejected.
                        if (newDoc.Header.Approve == null || newDoc.Header.Approve.AppId != appId)
                            throw new Big2Exception("Sys-MismatchAppId", "Job[" + tx.Control.JobId + "] Tx[" + tx.Control.TxId + "]");
                    }
                    else
                    {
                        Big2Approve approveObj = new Big2Approve(newDoc);

                        // Parsing ignores case but throws if a use-type string names no
                        // EnumBig2UseType member.
                        approveObj.RelTaskUseType = (EnumBig2UseType)Enum.Parse(typeof(EnumBig2UseType), relTaskUseType, true);
                        approveObj.IsRelTaskDirectEditAble = isRelTaskDirectEditAble == "Y" ? true : false;
                        approveObj.OpinionUseType = (EnumBig2UseType)Enum.Parse(typeof(EnumBig2UseType), opinionUseType, true);
                        approveObj.AppLineUseType = (EnumBig2UseType)Enum.Parse(typeof(EnumBig2UseType), appLineUseType, true);
                        approveObj.AttachFileUseType = (EnumBig2UseType)Enum.Parse(typeof(EnumBig2UseType), attachFileUseType, true);

                        // Non-Execute requests get a new approval object attached to the control,
                        // so the caller can see how the approval is configured.
                        tx.Control.Approve = approveObj;
                        approveObj.AppId = appId;
                    }
                }
            }
            else
            {
                throw new Big2Exception("Sys-InvalidDocType", "DocType[" + newDoc.Header.DocType.ToString() + "]");
            }

            // ---------------------  대리인체크 ------------------------
            // 대리인 처리
            if (newDoc.Header.OriginUserId != null && newDoc.Header.OriginUserId.Length > 0)
            {
                // The substitute pair must be registered with the header user as USERID and the
                // origin user as SUBSTTUSERID.
                Dictionary<string, object> sqlParameter2Obj = new Dictionary<string, object>();
                sqlParameter2Obj.Add("COID", newDoc.Header.CoId);
                sqlParameter2Obj.Add("USERID", newDoc.Header.UserId);
                sqlParameter2Obj.Add("SUBSTTUSERID", newDoc.Header.OriginUserId);

                System.Data.DataTable sigunSeetTable = dbObject.SysDBIO.ExecuteQuery("SYSCOSUBSTTUSER", "SelectKey3", sqlParameter2Obj);

                if (sigunSeetTable.Rows.Count < 1)
                    throw new Big2Exception("Sys-InvalidSubsttUser", "UserId[" + newDoc.Header.UserId + "] Origin UserId[" + newDoc.Header.OriginUserId + "]");

                System.Data.DataRow sigunSeetRow = sigunSeetTable.Rows[0];

                // Dates are compared as yyyyMMdd strings, so the substitution is valid from
                // APPLYSTARTDATE through APPLYENDDATE, with both days included.
                if (String.Compare(sigunSeetRow["APPLYSTARTDATE"].ToString(), Big2CommonUtility.GetSystemDateTime().ToString("yyyyMMdd")) > 0
                    || String.Compare(sigunSeetRow["APPLYENDDATE"].ToString(), Big2CommonUtility.GetSystemDateTime().ToString("yyyyMMdd")) < 0)
                    throw new Big2Exception("Sys-InvalidSubsttUser", "UserId[" + newDoc.Header.UserId + "] Origin UserId[" + newDoc.Header.OriginUserId + "]");
            }
        }

        /// <summary>
        /// The callback that CreateBig2DBObject uses to hand this session its database object.
        /// </summary>
        public void SetBig2DBObject(Big2DBObject obj)
        {
            this.dbObject = obj;
        }


    }
}
