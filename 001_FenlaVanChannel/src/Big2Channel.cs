/*
 * Serves as the static entry point for a channel: key exchange, downloads, uploads, encrypted
 * request documents and inner procedures. The caller's sessionItems dictionary carries the state
 * between calls. SetKeyHandshake stores the symmetric key and IV there, and later calls rebuild
 * the algorithm from those bytes. RequestDocument decrypts a document, and PerformBig2Document
 * routes it by DocType and ProcType to a Perform method. Each Perform method runs license, session
 * and header checks, sets DocGuid and calls Big2Session. Failures inside the Perform methods are
 * written into the document rather than thrown, so an encrypted response is still sent. Pre steps
 * stamp a hash on the Tx, and Exec steps recompute it with the session's HashWeight to detect
 * changes.
 */
#region Using
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;
using System.Diagnostics;
using System.Resources;
using System.Security;
using System.Security.Cryptography;
using System.Xml;

using FenlaVan.Core;
using FenlaVan.Core.Document;

using FenlaVan.Common;
using FenlaVan.Common.Manager;
#endregion

namespace FenlaVan.Channel
{
    #region Big2Channel
    public static class Big2Channel
    {
#region Key Exchange
        /// <summary>
        /// Hands outStream to Big2SecurityManager, which writes the key-exchange algorithm; the Xml
        /// variant below does the same through the Xml method.
        /// </summary>
        public static void GetAsymmetricAlgorithm(Stream outStream)
        {
            Big2SecurityManager.GetKeyExchangeAlgorithm(outStream);
        }
        public static void GetAsymmetricAlgorithmXml(Stream outStream)
        {
            Big2SecurityManager.GetKeyExchangeAlgorithmXml(outStream);
        }
        /// <summary>
        /// Reads the client's symmetric algorithm from inStream and stores it in the session, then
        /// replies with the common component list for mediaCd as JSON.
        /// </summary>
        public static void SetKeyHandshake(string mediaCd, Stream inStream, Stream outStream, Dictionary<string, object> sessionItems)
        {
            try
            {
                SymmetricAlgorithm symmetricAlg = Big2SecurityManager.GetSymmetricAlgorithm(inStream);

                // Only the raw Key and IV bytes are kept, not the algorithm object, so each later
                // call rebuilds the algorithm from them. RequestDocument returns "NOK" when these
                // two entries are absent.
                sessionItems["MediaCd"] = mediaCd;
                sessionItems["SymmetricAlgorithm_Key"] = symmetricAlg.Key;
                sessionItems["SymmetricAlgorithm_IV"] = symmetricAlg.IV;

                Big2CommonComponent com = new Big2CommonComponent();
                System.Data.DataSet dsResult = com.GetCommonComponentList(mediaCd);
                Big2Utility.MakeJsonFromDataSet(outStream, dsResult);
            }
            catch (Exception ex)
            {
                // Logs the full exception text under the "Channel" category, then rethrows so the
                // caller still sees the failure.
                Big2EventManager.AddEventLog(EnumBig2EventLevel.Error, "Channel", "SetKeyHandshake", "Big2Channel.SetKeyHandshake", ex.ToString());
                throw ex;
            }
        }
#endregion

#region Channels
        //-------------------------------------------------------------------------------
        // Download
        //-------------------------------------------------------------------------------
        public static void DownloadRaw(string downloadStyle, Dictionary<string, string> keyValues, Stream outStream, Dictionary<string, object> sessionItems)
        {
            DateTime startTime = DateTime.Now;
            try
            {
                // SetKeyHandshake writes Key and IV together, so the presence of the Key is taken
                // to mean the IV exists; a session holding only the Key would fail on the IV
                // lookup. Without a handshake the "SymmetricAlgorithm" entry is left untouched.
                if(sessionItems.ContainsKey("SymmetricAlgorithm_Key"))
                {
                    SymmetricAlgorithm symmetricAlg = Big2SecurityManager.GetSymmetricAlgorithm((byte[])sessionItems["SymmetricAlgorithm_Key"], (byte[])sessionItems["SymmetricAlgorithm_IV"]);
                    sessionItems["SymmetricAlgorithm"] = symmetricAlg;
                }

                // The comparison is exact and case-sensitive; any other style string, including an
                // empty one, goes to Big2Download unchanged.
                if (downloadStyle == "CommonComponent")
                {
                    Big2CommonComponent component = new Big2CommonComponent();
                    component.GetCommonComponent(keyValues, outStream, sessionItems);
                }
                else
                {
                    Big2Download down = new Big2Download(downloadStyle, keyValues, outStream, sessionItems);
                    down.Download();
                }
            }
            catch (Exception ex)
            {
                Big2EventManager.AddEventLog(EnumBig2EventLevel.Error, "Channel", "Download", "Big2Channel.Download", ex.ToString());
                throw ex;
            }
        }
        /// <summary>
        /// Follows the same steps as DownloadRaw and logs under the same "Download" names, so log
        /// entries do not show which of the two was called.
        /// </summary>
        public static void Download(string downloadStyle, Dictionary<string, string> keyValues, Stream outStream, Dictionary<string, object> sessionItems)
        {
            DateTime startTime = DateTime.Now;
            try
            {
                // sessionItems must be non-null here; a null dictionary throws, is logged and is
                // rethrown. Upload differs and tolerates null.
                if(sessionItems.ContainsKey("SymmetricAlgorithm_Key"))
                {
                    SymmetricAlgorithm symmetricAlg = Big2SecurityManager.GetSymmetricAlgorithm((byte[])sessionItems["SymmetricAlgorithm_Key"], (byte[])sessionItems["SymmetricAlgorithm_IV"]);
                    sessionItems["SymmetricAlgorithm"] = symmetricAlg;
                }

                if (downloadStyle == "CommonComponent")
                {
                    Big2CommonComponent component = new Big2CommonComponent();
                    component.GetCommonComponent(keyValues, outStream, sessionItems);
                }
                else
                {
                    Big2Download down = new Big2Download(downloadStyle, keyValues, outStream, sessionItems);
                    down.Download();
                }
            }
            catch (Exception ex)
            {
                Big2EventManager.AddEventLog(EnumBig2EventLevel.Error, "Channel", "Download", "Big2Channel.Download", ex.ToString());
                throw ex;
            }
        }
        //-------------------------------------------------------------------------------
        // Upload
        //-------------------------------------------------------------------------------
        public static void Upload(string uploadStyle, Dictionary<string, string> keyValues, Stream inStream, Dictionary<string, object> sessionItems)
        {
            DateTime startTime = DateTime.Now;
            try
            {
                // With a null sessionItems the algorithm step is skipped and null is passed on to
                // Big2Upload.
                if(sessionItems != null)
                    if(sessionItems.ContainsKey("SymmetricAlgorithm_Key"))
                    {
                        SymmetricAlgorithm symmetricAlg = Big2SecurityManager.GetSymmetricAlgorithm((byte[])sessionItems["SymmetricAlgorithm_Key"], (byte[])sessionItems["SymmetricAlgorithm_IV"]);
                        sessionItems["SymmetricAlgorithm"] = symmetricAlg;
                    }
                Big2Upload up = new Big2Upload(uploadStyle, keyValues, inStream, sessionItems);
                up.Upload();
            }
            catch (Exception ex)
            {
                Big2EventManager.AddEventLog(EnumBig2EventLevel.Error, "Channel", "Upload", "Big2Channel.Upload", ex.ToString());
                throw ex;
            }
        }
        //-------------------------------------------------------------------------------
        // RequestDocument
        //-------------------------------------------------------------------------------
        public static string RequestDocument(Stream inStream, Stream outStream, Dictionary<string, object> sessionItems)
        {
            DateTime startTime = DateTime.Now;
            string result = "OK";
            Big2Document big2Doc = null;
            try
            {
                // Without both entries the method returns "NOK" before touching either stream.
                // Past this check the result is always "OK" unless an exception escapes, because
                // processing errors live inside the response document.
                if(!sessionItems.ContainsKey("SymmetricAlgorithm_Key") || !sessionItems.ContainsKey("SymmetricAlgorithm_IV"))
                    return "NOK";

                SymmetricAlgorithm symmetricAlg = Big2SecurityManager.GetSymmetricAlgorithm((byte[])sessionItems["SymmetricAlgorithm_Key"], (byte[])sessionItems["SymmetricAlgorithm_IV"]);
                // Order matters: decrypt with the session key, process (which edits big2Doc in
                // place), then encrypt the same document back with the same algorithm.
                big2Doc = Big2SecurityManager.GetRequestDocument(inStream, symmetricAlg);
                PerformBig2Document(big2Doc, sessionItems);
                Big2SecurityManager.SetResponseDocument(outStream, symmetricAlg, big2Doc);
            }
            catch (Exception ex)
            {
                // Uses the header CoId when decryption got far enough to produce a document,
                // otherwise "CO". If sessionItems is null, the ContainsKey call above throws,
                // nothing is logged here, and the exception is rethrown.
                if(sessionItems != null) Big2EventManager.AddEventLog(EnumBig2EventLevel.Error, (big2Doc != null ? big2Doc.Header.CoId : "CO"),
                                                                       "Channel", "RequestDocument", "Big2Channel.RequestDocument", ex.ToString());
                throw ex;
            }

            return result;
        }
        //-------------------------------------------------------------------------------
        // InnerProc
        //-------------------------------------------------------------------------------
        public static string InnerProc(string innerProcStyle, Dictionary<string, string> keyValues, string checkValue)
        {
            DateTime startTime = DateTime.Now;
            string coId = "CO";
            // The log category falls back to "CO" when the caller supplies no "CoId" key.
            if (keyValues.ContainsKey("CoId")) coId = keyValues["CoId"];
            try
            {
                // The Big2InnerProc object is built, executed and read in that order; Result is
                // only meaningful after Execute returns normally.
                Big2InnerProc innerProc = new Big2InnerProc(innerProcStyle, keyValues, checkValue);
                innerProc.Execute();
                return innerProc.Result;
            }
            catch (Exception ex)
            {
                // Big2Exceptions carrying one of these three codes are rethrown without an event
                // log. Every other exception, whether or not it is a Big2Exception, is logged
                // under coId and innerProcStyle before being rethrown.
                if(!(ex is FenlaVan.Core.Big2Exception) ||
                   ((ex as FenlaVan.Core.Big2Exception).Code != "Sys-LargeTx-Succ-Async" &&
                   (ex as FenlaVan.Core.Big2Exception).Code != "Sys-LargeTx-TxStop-Succ-Async" &&
                   (ex as FenlaVan.Core.Big2Exception).Code != "Sys-IsNotLargeThreadPrsForFin")
                )
                  Big2EventManager.AddEventLog(EnumBig2EventLevel.Error, coId, "Channel", innerProcStyle, "Big2Channel.InnerProc", ex.ToString());
                throw ex;
            }
        }
        #endregion

        #region PerformBig2Document
        //-------------------------------------------------------------------------------
        // PerformBig2Document
        //-------------------------------------------------------------------------------
        private static void PerformBig2Document(Big2Document big2Doc, Dictionary<string, object> sessionItems)
        {
            // Login and Logoff are chosen by DocType alone, whatever the ProcType; every other
            // document is routed by ProcType.
            if (big2Doc.Header.DocType == EnumBig2DocType.Login)
            {
                PerformLogin(big2Doc, sessionItems);
            }
            else if (big2Doc.Header.DocType == EnumBig2DocType.Logoff)
            {
                PerformLogoff(big2Doc, sessionItems);
            }
            else
            {
                switch (big2Doc.Header.ProcType)
                {
                    case EnumBig2ProcType.Pre:
                        PerformPre(big2Doc, sessionItems); break;
                    case EnumBig2ProcType.Exec:
                        PerformExec(big2Doc, sessionItems); break;
                    case EnumBig2ProcType.PreExec:
                        // A PreExec that names JobId "Sys" with a TxId starting "NoLoginTx."
                        // bypasses the normal path, including the license and login checks.
                        if(IsCheckNoLoginTx(big2Doc))
                            PerformNoLoginTx(big2Doc, sessionItems);
                        else
                            PerformPreExec(big2Doc, sessionItems); break;

                    case EnumBig2ProcType.PreExecTempAdd:
                        PerformPreExecTempAdd(big2Doc, sessionItems); break;
                    case EnumBig2ProcType.ExecTempAdd:
                        PerformExecTempAdd(big2Doc, sessionItems); break;

                    // An unknown ProcType becomes an error inside the document, not an exception,
                    // so RequestDocument still encrypts and returns a response.
                    default:
                        Big2Utility.SetError(big2Doc, new Big2Exception("Sys-Channels", string.Format("Command[{0}] is Error", big2Doc.Header.ProcType.ToString())));
                        break;
                }
            }
        }
        #endregion

        #region Login/Logoff
        //-------------------------------------------------------------------------------
        // PerformLogin
        //-------------------------------------------------------------------------------
        internal static void PerformLogin(Big2Document big2Doc, Dictionary<string, object> sessionItems)
        {
            // Login failures never escape; they are recorded on the document. A Big2Exception with
            // code "Sys-Login" skips the system event log, while every other failure is written to
            // it.
            try
            {
                Big2Login login = new Big2Login();
                login.Login(big2Doc, sessionItems);
            }
            catch (Big2Exception ex)
            {
                if(ex.Code != "Sys-Login") Big2EventManager.WriteSystemEventLog(ex.ToString());
                Big2Utility.SetError(big2Doc, ex);
            }
            catch (Exception ex)
            {
                Big2EventManager.WriteSystemEventLog(ex.ToString());
                Big2Utility.SetError(big2Doc, ex);
            }
        }
        //-------------------------------------------------------------------------------
        // PerformLogoff
        //-------------------------------------------------------------------------------
        internal static void PerformLogoff(Big2Document big2Doc, Dictionary<string, object> sessionItems)
        {
            // Logoff errors are set on the document without any event log entry.
            try
            {
                Big2Session session = new Big2Session();
                session.Logoff(big2Doc, sessionItems);
            }
            catch (Exception ex)
            {
                Big2Utility.SetError(big2Doc, ex);
            }
        }
        #endregion

        #region Process
        //-------------------------------------------------------------------------------
        // Pre
        //-------------------------------------------------------------------------------
        internal static void PerformPre(Big2Document big2Doc, Dictionary<string, object> sessionItems)
        {
            DateTime startTime = DateTime.Now;
            try
            {
                // The license check comes first, before login is verified. It returns at once for
                // non-Simple documents and for jobs whose JobId starts with "Sys".
                CheckLicense(big2Doc, sessionItems);

                if(big2Doc.Header.DocType != EnumBig2DocType.Simple)
                    throw new Big2Exception("Sys-PreDocType", "Prepare is only Simple Doc Type [" + big2Doc.Header.DocType.ToString() + "]");

                // Session, header and Pre checks must pass before anything reaches Big2Session;
                // any throw lands in the catch below and becomes a document error.
                SessionCommonCheck(sessionItems);
                HeaderCommonCheck(big2Doc, sessionItems);
                HeaderPreCheck(big2Doc);
                // DocGuid is built from the header CoId, UserId and Seqno, so it is set only after
                // HeaderCommonCheck has matched CoId and UserId against the session.
                SetDocGuid(big2Doc, sessionItems);

                Big2Session session = new Big2Session();
                session.Prepare(big2Doc, sessionItems);
                // The hash is taken after Prepare, so it covers the Tx as the client receives it.
                // A later Exec recomputes it in HeaderExecCheck and rejects any change.
                SetHashValue(big2Doc.Body.Simple.Tx, sessionItems);

                // Logging happens only on success; a failure jumps to the catch and skips AddLog.
                Big2LogManager.AddLog(big2Doc, startTime);
            }
            catch (Exception ex)
            {
                // Any failure, including license and login failures, is written into the document
                // for the response.
                Big2Utility.SetError(big2Doc, ex);
            }
        }
        //-------------------------------------------------------------------------------
        // Exec
        //-------------------------------------------------------------------------------
        internal static void PerformExec(Big2Document big2Doc, Dictionary<string, object> sessionItems)
        {
            DateTime startTime = DateTime.Now;
            try
            {
                // Exec runs the same common checks as Pre, but uses HeaderExecCheck, which
                // verifies every Tx hash, and HeaderApproveCheck instead of the Pre-only check.
                CheckLicense(big2Doc, sessionItems);

                SessionCommonCheck(sessionItems);
                HeaderCommonCheck(big2Doc, sessionItems);
                HeaderExecCheck(big2Doc, sessionItems);
                SetDocGuid(big2Doc, sessionItems);
                // Fails when the header approval id and the Tx approval ids disagree.
                HeaderApproveCheck(big2Doc);

                Big2Session session = new Big2Session();
                session.Execute(big2Doc, sessionItems);
                Big2LogManager.AddLog(big2Doc, startTime);
            }
            catch (Exception ex)
            {
                Big2Utility.SetError(big2Doc, ex);
            }
        }
        //-------------------------------------------------------------------------------
        // PreExec(Tx Process Type)
        //-------------------------------------------------------------------------------  
        internal static void PerformPreExec(Big2Document big2Doc, Dictionary<string, object> sessionItems)
        {
            DateTime startTime = DateTime.Now;
            try
            {
                CheckLicense(big2Doc, sessionItems);

                if(big2Doc.Header.DocType != EnumBig2DocType.Simple)
                    throw new Big2Exception("Sys-PreDocType", "Prepare is only Simple Doc Type [" + big2Doc.Header.DocType.ToString() + "]");

                SessionCommonCheck(sessionItems);
                HeaderCommonCheck(big2Doc, sessionItems);
                HeaderPreCheck(big2Doc);
                // HeaderPreCheck has already accepted PreExec. ProcType is now switched to Pre, so
                // Prepare sees a plain Pre document.
                big2Doc.Header.ProcType = EnumBig2ProcType.Pre;

                Big2Session session = new Big2Session();
                session.Prepare(big2Doc, sessionItems);
                // Continues only if Prepare left the document in an OK state; otherwise the
                // Prepare error is returned as is.
                if(Big2Utility.IsOK(big2Doc))
                {
                    // Approval, a confirm message, a next stage or an upload GUID each stop the
                    // flow after Prepare. The client gets the hashed Tx and must send a separate
                    // Exec.
                    if(IsPrepareOnly(big2Doc))
                    {
                        SetHashValue(big2Doc.Body.Simple.Tx, sessionItems);
                    }
                    else
                    {
                        // Clears the Prepare result and relabels the document as an Exec request
                        // so the same object can be executed. No hash check is needed because the
                        // Tx came straight from Prepare in this call.
                        big2Doc.Header.Result = null;
                        big2Doc.Header.ProcType = EnumBig2ProcType.Exec;
                        big2Doc.Header.ReqType = EnumBig2ReqType.Request;

                        // DocGuid is computed only here, on the execute branch; the prepare-only
                        // branch returns without one.
                        SetDocGuid(big2Doc, sessionItems);
                        session.Execute(big2Doc, sessionItems);
                        // On this path only the combined run is logged; the Pre phase gets no
                        // separate AddLog.
                        Big2LogManager.AddLog(big2Doc, startTime);
                    }
                }
            }
            catch (Exception ex)
            {
                Big2Utility.SetError(big2Doc, ex);
            }
        }
        //-------------------------------------------------------------------------------
        // PreExecTempAdd
        //-------------------------------------------------------------------------------  
        internal static void PerformPreExecTempAdd(Big2Document big2Doc, Dictionary<string, object> sessionItems)
        {
            try
            {
                CheckLicense(big2Doc, sessionItems);

                if(big2Doc.Header.DocType != EnumBig2DocType.Simple)
                    throw new Big2Exception("Sys-PreDocType", "Prepare is only Simple Doc Type [" + big2Doc.Header.DocType.ToString() + "]");

                SessionCommonCheck(sessionItems);
                HeaderCommonCheck(big2Doc, sessionItems);
                HeaderPreCheck(big2Doc);
                // Same flow as PerformPreExec, but the execute branch uses ExecutionTempAdd
                // semantics and neither branch writes an AddLog entry.
                big2Doc.Header.ProcType = EnumBig2ProcType.Pre;

                Big2Session session = new Big2Session();
                session.Prepare(big2Doc, sessionItems);
                if(Big2Utility.IsOK(big2Doc))
                {
                    if(IsPrepareOnly(big2Doc))
                    {
                        SetHashValue(big2Doc.Body.Simple.Tx, sessionItems);
                    }
                    else
                    {
                        big2Doc.Header.Result = null;
                        // Marked ExecTempAdd so Big2Session.ExecuteTempAdd sees the ProcType that
                        // HeaderExecCheck accepts on the standalone ExecTempAdd path.
                        big2Doc.Header.ProcType = EnumBig2ProcType.ExecTempAdd;
                        big2Doc.Header.ReqType = EnumBig2ReqType.Request;

                        SetDocGuid(big2Doc, sessionItems);
                        session.ExecuteTempAdd(big2Doc, sessionItems);
                    }
                }
            }
            catch (Exception ex)
            {
                Big2Utility.SetError(big2Doc, ex);
            }
        }
        //-------------------------------------------------------------------------------
        // ExecTempAdd
        //-------------------------------------------------------------------------------
        internal static void PerformExecTempAdd(Big2Document big2Doc, Dictionary<string, object> sessionItems)
        {
            try
            {
                CheckLicense(big2Doc, sessionItems);

                SessionCommonCheck(sessionItems);
                HeaderCommonCheck(big2Doc, sessionItems);
                // Requires "HashWeight" in the session and a matching hash on every Tx, as in
                // PerformExec.
                HeaderExecCheck(big2Doc, sessionItems);
                SetDocGuid(big2Doc, sessionItems);
                HeaderApproveCheck(big2Doc);

                Big2Session session = new Big2Session();
                session.ExecuteTempAdd(big2Doc, sessionItems);
            }
            catch (Exception ex)
            {
                Big2Utility.SetError(big2Doc, ex);
            }
        }
        //-------------------------------------------------------------------------------
        // NoLogin
        //-------------------------------------------------------------------------------
        internal static void PerformNoLoginTx(Big2Document big2Doc, Dictionary<string, object> sessionItems)
        {
            try
            {
                // Repeats the routing test and adds null guards. If TxId were null, StartsWith
                // would throw, and the catch would turn that into a document error.
                if(big2Doc.Header.DocType != EnumBig2DocType.Simple || 
                    big2Doc.Body.Simple == null || big2Doc.Body.Simple.Tx == null || big2Doc.Body.Simple.Tx.Control == null || 
                    big2Doc.Body.Simple.Tx.Control.JobId != "Sys" ||
                    !big2Doc.Body.Simple.Tx.Control.TxId.StartsWith("NoLoginTx.")
                    )
                {
                    throw new Big2Exception("Sys-Channel", "No Login Tx Error");
                }
                // 처리권(CoId, UserId)을 위조 못하게 Header.CoId, Header.UserId 값은 체크하지 않고 처리한다
                big2Doc.Header.CoId = FenlaVan.Common.Manager.Big2DBIOManager.GetSetupOption("DefGuestCoId");
                big2Doc.Header.UserId = FenlaVan.Common.Manager.Big2DBIOManager.GetSetupOption("DefGuestUserId");
                // After the header identity is replaced with the configured guest values, the
                // result is cleared and the document is marked as an Exec request. This path runs
                // no license, session, header, hash or DocGuid step.
                big2Doc.Header.Result = null;
                big2Doc.Header.ProcType = EnumBig2ProcType.Exec;
                big2Doc.Header.ReqType = EnumBig2ReqType.Request;

                Big2Session session = new Big2Session();
                session.NoLoginTx(big2Doc, sessionItems);
            }
            catch (Exception ex)
            {
                Big2Utility.SetError(big2Doc, ex);
            }
        }

        #endregion

        #region Check Closed - Internal Function
        //-------------------------------------------------------------------------------
        // CheckLicense
        //-------------------------------------------------------------------------------
        internal static object _CheckLicenseObject = new object();
        /// <summary>
        /// The license state is static and shared by every session in the process; CheckLicense
        /// only reads it. Every date held here is a yyyyMMdd string, compared as text.
        /// </summary>
        internal static bool _IsCheckedLicense = false;
        internal static bool _IsOkLicense = false;
        internal static string _LicenseType = "";
        internal static string _LicenseJobType = "";
        internal static string _LicenseKey = "";
        internal static string _LicenseExpirDate = "";
        /// <summary>
        /// Maps a JobId to its license expiry as yyyyMMdd; a JobId missing from the map is
        /// unlicensed when the job type is "JOB".
        /// </summary>
        internal static Dictionary<string, string> _IsOkJobLicense = new Dictionary<string, string>();
        internal static void CheckLicense(FenlaVan.Core.Document.Big2Document big2Doc, Dictionary<string, object> sessionItems)
        {
            // Only Simple documents with a Tx are checked; anything else passes without a license
            // check.
            if(big2Doc.Header.DocType != EnumBig2DocType.Simple) return;
            if(big2Doc.Body.Simple == null || big2Doc.Body.Simple.Tx == null) return;

            // Returns when Control is null or when JobId starts with "Sys", which also covers
            // "Sys" itself. A null JobId gets past the first clause and then throws on StartsWith.
            if(!(big2Doc.Body.Simple.Tx.Control != null && big2Doc.Body.Simple.Tx.Control.JobId != "Sys") ||
                big2Doc.Body.Simple.Tx.Control.JobId.StartsWith("Sys")) return;

            // If the license was never checked, the else branch rejects every non-Sys job.
            if(_IsCheckedLicense)
            {
                if(!_IsOkLicense)
                {
                    throw new Big2Exception("Sys-SysLicense", _IsCheckedLicense.ToString() + ":" + _IsOkLicense.ToString());
                }

                // Equal-length digit strings sort in date order, so an expiry equal to today still
                // passes and only an earlier date fails.
                if(String.Compare(_LicenseExpirDate, Big2CommonUtility.GetSystemDateTime().ToString("yyyyMMdd")) < 0)
                {
                    throw new Big2Exception("Sys-SysLicenseExpireDate", _LicenseExpirDate);
                }

                // An expiry earlier than today plus 7 days triggers the notice, for example an
                // expiry three days ahead. The flag is stored before the throw, so only the first
                // such request in a session gets the notice error; later ones continue.
                if(String.Compare(_LicenseExpirDate, Big2CommonUtility.GetSystemDateTime().AddDays(7).ToString("yyyyMMdd")) < 0)
                {
                    if(!sessionItems.ContainsKey("LicenseExpirDateNotice"))
                    {
                        sessionItems["LicenseExpirDateNotice"] = "true";
                        throw new Big2Exception("Sys-SysLicenseExpireDateNotice", _LicenseExpirDate, _LicenseExpirDate);
                    }
                }

                if(_IsCheckedLicense && _IsOkLicense && (_LicenseType == "Express" || _LicenseType == "Community"))
                {
                    // A missing IpAddress becomes "", which is not loopback, so such a request is
                    // blocked unless the user is one of the ids listed below.
                    string ipAddress = sessionItems.ContainsKey("IpAddress") ? (string)sessionItems["IpAddress"] : "";
                    if(ipAddress != "127.0.0.1")
                    {
                        switch (big2Doc.Header.UserId)
                        {
                            case "Admin":
                            case "DA":
                            case "DBA":
                            case "DEV":
                                break;
                            default:
                                throw new Big2Exception("Sys-ExpressLicenseIpaddress", ipAddress);
                        }
                    }
                }

                // Per-job licensing applies only when the job type is "JOB" and the JobId starts
                // with "Big2"; other jobs need no entry in the map.
                if(_LicenseJobType == "JOB" && big2Doc.Body.Simple.Tx.Control.JobId.StartsWith("Big2"))
                {
                    if(!_IsOkJobLicense.ContainsKey(big2Doc.Body.Simple.Tx.Control.JobId))
                    {
                        throw new Big2Exception("Sys-SysJobLicense", big2Doc.Body.Simple.Tx.Control.JobId);
                    }
                    if(String.Compare(_IsOkJobLicense[big2Doc.Body.Simple.Tx.Control.JobId], Big2CommonUtility.GetSystemDateTime().ToString("yyyyMMdd")) < 0)
                    {
                        throw new Big2Exception("Sys-SysJobLicenseExpireDate", _IsOkJobLicense[big2Doc.Body.Simple.Tx.Control.JobId]);
                    }
                }
            }
            else
            {
                throw new Big2Exception("Sys-SysLicense");
            }
        }
        //-------------------------------------------------------------------------------
        // CommonCheck
        //-------------------------------------------------------------------------------
        internal static void SessionCommonCheck(Dictionary<string, object> sessionItems)
        {
            // Login is proven only by a "LoginOnYn" entry whose string form is exactly "Y".
            if(sessionItems == null)
            {
                throw new Big2Exception("Sys-Channel", "User not login  Error");
            }
            if(!sessionItems.ContainsKey("LoginOnYn") || sessionItems["LoginOnYn"].ToString() != "Y")
            {
                throw new Big2Exception("Sys-Channel", "User not login  Error");
            }
        }
        internal static void HeaderCommonCheck(Big2Document big2Doc, Dictionary<string, object> sessionItems)
        {
            if(big2Doc.Header == null) throw new Big2Exception("Sys-Channel", "Not Found Document Header");
            if(big2Doc.Body == null) throw new Big2Exception("Sys-Channel", "Not Found Document Body");

            // The header CoId must equal the CoId stored in the session; a missing session entry
            // is treated as a mismatch.
            if(!sessionItems.ContainsKey("CoId") || sessionItems["CoId"].ToString() != big2Doc.Header.CoId)
                throw new Big2Exception("Sys-Channel", "CoId Mismatch  Error");

            // Passes when the session UserId equals the header UserId, or equals OriginUserId when
            // that is non-null.
            if(!sessionItems.ContainsKey("UserId") || 
                  (sessionItems["UserId"].ToString() != big2Doc.Header.UserId && 
                  (big2Doc.Header.OriginUserId == null || sessionItems["UserId"].ToString() != big2Doc.Header.OriginUserId))
                )
                throw new Big2Exception("Sys-Channel", "User ID Mismatch  Error");

            // Any company other than "CO" is allowed only under the three license types listed;
            // every other license type value is rejected.
            if(big2Doc.Header.CoId != "CO")
            {
                switch (FenlaVan.Common.Manager.Big2DBIOManager.GetLicenseItem("LICENSETYPECD"))
                {
                    case "Enterprise":
                    case "DataCenter":
                    case "Cloud":
                        break;
                    default:
                        throw new Big2Exception("Sys-Channel", "Master CoId Mismatch  Error(LicenseType)");
                }
            }

            // Unless the company option is exactly "False", the session counter is incremented. It
            // must already be a boxed int, or the cast throws; the value is only counted here,
            // never compared.
            if(Big2OptionManager.GetCoOption(big2Doc.Header.CoId, "IsCheckSeqno") != "False")
            {
                sessionItems["DocReqSeqno"] = (int)sessionItems["DocReqSeqno"] + 1;
            }

            // Server time replaces the client's TxDateTime before the MediaType test, so a
            // rejected document still carries the stamp.
            big2Doc.Header.TxDateTime = Big2CommonUtility.GetSystemDateTime();
            if(big2Doc.Header.MediaType != "Channel")
                throw new Big2Exception("Sys-Channel", "MediaType Type is not channel");
        }
        internal static void HeaderPreCheck(Big2Document big2Doc)
        {
            if(big2Doc.Header.ReqType != EnumBig2ReqType.Request)
                throw new Big2Exception("Sys-Channel", "Request Type is  no  Request");
            if(big2Doc.Header.DocType != EnumBig2DocType.Simple)
                throw new Big2Exception("Sys-Channel", "PreExec.Pre Process Type is not Simple Document Type");
            // PreExec and PreExecTempAdd are accepted because their Perform methods call this
            // check before switching ProcType to Pre.
            if(!(big2Doc.Header.ProcType == EnumBig2ProcType.Pre || big2Doc.Header.ProcType == EnumBig2ProcType.PreExec
                || big2Doc.Header.ProcType == EnumBig2ProcType.PreExecTempAdd))
                throw new Big2Exception("Sys-Channel", "PreCheck Proc Type is not in ( 'Pre','PreExec','PreExecTempAdd' )");
        }
        internal static void HeaderExecCheck(Big2Document big2Doc, Dictionary<string, object> sessionItems)
        {
            if(big2Doc.Header.ReqType != EnumBig2ReqType.Request)
                throw new Big2Exception("Sys-Channel", "Request Type is  no  Request");
            if(!(big2Doc.Header.ProcType == EnumBig2ProcType.Exec || big2Doc.Header.ProcType == EnumBig2ProcType.ExecTempAdd))
                throw new Big2Exception("Sys-Channel", "ExecCheck Proc Type is not in 'Exec', 'ExecTempAdd'");

            // The HashWeight set when the session was created is part of every hash input, so a
            // hash from another session does not match.
            if(!sessionItems.ContainsKey("HashWeight"))
                throw new Big2Exception("Sys-Channel", "Hash Weight not foundt in 'Exec'");
            string hashWeight = sessionItems["HashWeight"].ToString();

            if(big2Doc.Header.DocType == EnumBig2DocType.Simple)
            {
                if(big2Doc.Body.Simple == null || big2Doc.Body.Simple.Tx == null)
                    throw new Big2Exception("Sys-Channel", "Simple Doc Type is  null tx");
                CheckHashValue(big2Doc.Body.Simple.Tx, hashWeight);
            }
            else if(big2Doc.Header.DocType == EnumBig2DocType.Complex)
            {
                if(big2Doc.Body.Complex == null || big2Doc.Body.Complex.TxGroup == null)
                    throw new Big2Exception("Sys-Channel", "Complex Doc Type is  null txGroup");
                // In a Complex document every Tx must carry a valid hash; one mismatch rejects the
                // whole document.
                foreach (Big2Tx tx in big2Doc.Body.Complex.TxGroup.Txes)
                {
                    CheckHashValue(tx, hashWeight);
                }
            }
            else if(big2Doc.Header.DocType == EnumBig2DocType.Workflow)
            {
                if(big2Doc.Body.Workflow.TxGroups == null)
                    throw new Big2Exception("Sys-Channel", "Workflow Doc Type is  null TxGroups");
                foreach (Big2TxGroup txGroup in big2Doc.Body.Workflow.TxGroups)
                {
                    if(txGroup.Txes == null)
                        throw new Big2Exception("Sys-Channel", "Workflow Doc Type is  null TxGroup.Txes");
                    foreach (Big2Tx tx in txGroup.Txes)
                    {
                        CheckHashValue(tx, hashWeight);
                    }
                }
            }
            else throw new Big2Exception("Sys-Channel", "Doc Type is  invalid [" + big2Doc.Header.DocType.ToString() + "]");
        }
        /// <summary>
        /// Collects the header approval id and the single approval id shared by the Txes, and
        /// requires the two to be equal. With header "A" and Txes "A", "A", the check passes. Txes
        /// "A" and "B" fail inside the loop. A header with no approval and Txes without approval
        /// ids gives "" on both sides and passes.
        /// </summary>
        internal static void HeaderApproveCheck(Big2Document big2Doc)
        {
            string appId = "";
            string appId2 = "";
            if(big2Doc.Header.Approve != null && big2Doc.Header.Approve.AppId != null) appId = big2Doc.Header.Approve.AppId;
            if(big2Doc.Header.DocType == EnumBig2DocType.Simple)
            {
                // For Simple documents the Tx AppId is taken as is and may be null; null differs
                // from "", so an Approve with no AppId under a header without one fails below.
                if(big2Doc.Body.Simple.Tx.Control.Approve != null) appId2 = big2Doc.Body.Simple.Tx.Control.Approve.AppId;
            }
            else if(big2Doc.Header.DocType == EnumBig2DocType.Complex)
            {
                foreach (Big2Tx tx in big2Doc.Body.Complex.TxGroup.Txes)
                {
                    if(tx.Control.Approve != null && tx.Control.Approve.AppId != null)
                    {
                        if(appId2.Length < 1) appId2 = tx.Control.Approve.AppId;
                        else
                        {
                            if(appId2 != tx.Control.Approve.AppId)
                                throw new Big2Exception("Sys-AppMismatch", "Multiple Approve mismatch");
                        }
                    }
                }
            }
            else if(big2Doc.Header.DocType == EnumBig2DocType.Workflow)
            {
                foreach (Big2TxGroup txGroup in big2Doc.Body.Workflow.TxGroups)
                {
                    foreach (Big2Tx tx in txGroup.Txes)
                    {
                        if(tx.Control.Approve != null && tx.Control.Approve.AppId != null)
                        {
                            if(appId2.Length < 1) appId2 = tx.Control.Approve.AppId;
                            else
                            {
                                if(appId2 != tx.Control.Approve.AppId)
                                    throw new Big2Exception("Sys-AppMismatch", "Multiple Approve mismatch");
                            }
                        }
                    }
                }
            }
            if(appId2 != appId) throw new Big2Exception("Sys-AppMismatch", "Header Approve maimatch Tx Approve");
        }

        /// <summary>
        /// Uses the same test that PerformNoLoginTx repeats, but answers false instead of throwing
        /// so that PerformBig2Document can choose the path.
        /// </summary>
        private static bool IsCheckNoLoginTx(FenlaVan.Core.Document.Big2Document big2Doc)
        {
            if(big2Doc.Header.DocType == EnumBig2DocType.Simple)
            {
                if(big2Doc.Body.Simple != null && big2Doc.Body.Simple.Tx != null && big2Doc.Body.Simple.Tx.Control != null)
                {
                    if(big2Doc.Body.Simple.Tx.Control.JobId == "Sys" && big2Doc.Body.Simple.Tx.Control.TxId.StartsWith("NoLoginTx."))
                        return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Any one of the four markers is enough to stop after Prepare. The throw for non-Simple
        /// documents is not reached from the two callers, because they reject non-Simple documents
        /// earlier.
        /// </summary>
        internal static bool IsPrepareOnly(FenlaVan.Core.Document.Big2Document big2Doc)
        {
            if(big2Doc.Header.DocType == EnumBig2DocType.Simple)
            {
                if(big2Doc.Body.Simple.Tx.Control.Approve != null) return true;
                if(big2Doc.Body.Simple.Tx.Control.ConfirmMsgId != null) return true;
                if(big2Doc.Body.Simple.Tx.Control.NextStage != null) return true;
                if(big2Doc.Header.UploadGuid != null) return true;
            }
            else
            {
                throw new Big2Exception("Sys-Channel", "PreExec.Pre Process Type is not Simple Document Type");
            }
            return false;
        }
        internal static void SetHashValue(FenlaVan.Core.Document.Big2Tx tx, Dictionary<string, object> sessionItems)
        {
            // Needs "HashWeight" in the session; without it the lookup throws and the caller
            // records the error.
            string hashWeight = sessionItems["HashWeight"].ToString();
            string hashValue = ComputeHash(tx, hashWeight);
            tx.Hash = hashValue;
        }
        internal static void CheckHashValue(FenlaVan.Core.Document.Big2Tx tx, string hashWeight)
        {
            if(tx == null) throw new Big2Exception("Sys-Channel", "Tx is null");
            string hashValue = ComputeHash(tx, hashWeight);
            if(tx.Hash != hashValue) throw new Big2Exception("Sys-Channel", "Tx Hash mismatch");
        }
        /// <summary>
        /// Clears tx.Hash so the stored hash is not part of its own input, then serialises a Tx
        /// element with HashWeight followed by the Tx content. The original Hash is restored before
        /// returning, and the result is the Base64 SHA-1 digest.
        /// </summary>
        internal static string ComputeHash(FenlaVan.Core.Document.Big2Tx tx, string hashWeight)
        {
            string txHash = tx.Hash;
            tx.Hash = null;
            using (MemoryStream stream = new MemoryStream())
            {
                // Encoding.Default sets the byte form of the XML, so a stored hash matches only
                // when both computations use the same default encoding.
                using (XmlTextWriter xWriter = new XmlTextWriter(stream, System.Text.Encoding.Default))
                {
                    xWriter.WriteStartElement("", "Tx", "http://schemas.vendor.example/2013/Document");
                    xWriter.WriteElementString("HashWeight", hashWeight);
                    tx.InnerDataWriteContentTo(xWriter);
                    xWriter.WriteEndElement();
                }
                // The XmlTextWriter has been disposed by now, so every byte is flushed; ToArray
                // still works on the closed MemoryStream.
                SHA1 sha1 = SHA1.Create();

                tx.Hash = txHash;
                // SHA-1 gives 20 bytes, so the Base64 hash is always 28 characters long.
                return System.Convert.ToBase64String(sha1.ComputeHash(stream.ToArray()));
            }
        }
        /// <summary>
        /// Concatenates the server date, "CH", CoId, ":", UserId, "N", the session's DateLoginCnt,
        /// "N" and Seqno. For example, CoId "CO", UserId "Admin", DateLoginCnt 3 and Seqno 15 give
        /// the yyyyMMdd date followed by "CHCO:AdminN3N15". A missing "DateLoginCnt" throws.
        /// </summary>
        internal static void SetDocGuid(FenlaVan.Core.Document.Big2Document big2Doc, Dictionary<string, object> sessionItems)
        {
            big2Doc.Header.DocGuid = Big2CommonUtility.GetSystemDateTime().ToString("yyyyMMdd") + "CH" + big2Doc.Header.CoId +
                                    ":" + big2Doc.Header.UserId + "N" + sessionItems["DateLoginCnt"].ToString() +
                                    "N" + big2Doc.Header.Seqno.ToString();
        }

        #endregion
    }
    #endregion
}
