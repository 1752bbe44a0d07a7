/*
 * Static entry points that a terminal transport calls with raw streams. Each builds a
 * Big2TerminalSession over the streams it is given, then does the key handshake, a download or
 * upload, or a document request. RequestTerminal loads the request document and checks the
 * session. It then dispatches on the terminal's user management type, either to the terminal
 * session's own methods or to Big2Channel with per-user session items, and writes the response
 * document back. Errors are logged as event-log entries and rethrown, except session check
 * failures, which go back inside the response document.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Runtime.Serialization.Formatters.Binary;

using FenlaVan.Common;
using FenlaVan.Common.Manager;
using FenlaVan.Core.Document;
using FenlaVan.Core;

namespace FenlaVan.Channel
{
    static public class Big2Terminal
    {
        public const string DEFAULT_TABLE_NAME = "DEFAULT_TABLE";

        /// <summary>
        /// Writes what Big2SecurityManager.GetKeyExchangeAlgorithm produces directly to outStream.
        /// </summary>
        static public void GetAsymmetricAlgorithm(Stream outStream)
        {
            Big2SecurityManager.GetKeyExchangeAlgorithm(outStream);
        }

        /// <summary>
        /// Completes the terminal's key handshake over both streams. It then writes the terminal
        /// type's common component list to the same output stream as a BinaryFormatter-serialized
        /// DataSet.
        /// </summary>
        static public void SetKeyHandshake(string terminalTypeId, string terminalId, Stream inStream, Stream outStream)
        {
            DateTime beginDateTime = DateTime.Now;

            try
            {
                Big2TerminalSession terminalSession = new Big2TerminalSession(inStream, outStream, terminalTypeId, terminalId);

                terminalSession.SetKeyHandshake();

                Big2CommonComponent commonComponent = new Big2CommonComponent();

                System.Data.DataSet resultDs = commonComponent.GetCommonComponentList(terminalTypeId);

                BinaryFormatter ser = new BinaryFormatter();

                // Binary remoting format is set before serializing, so the DataSet is written in
                // its binary form, not its XML form.
                resultDs.RemotingFormat = System.Data.SerializationFormat.Binary;
                ser.Serialize(outStream, resultDs);
            }
            catch (Exception e)
            {
                // Logged under the "RequestTerminalNoLogin" label and then rethrown to the
                // transport.
                Big2EventManager.AddEventLog(EnumBig2EventLevel.Error, "Channel", "RequestTerminalNoLogin", "Big2Channel.RequestTerminalNoLogin", e.ToString());
                throw e;
            }
        }

        /// <summary>
        /// The style "CommonComponent" is served by Big2CommonComponent. Any other style string is
        /// passed to Big2Download, which gets the terminal session's items.
        /// </summary>
        static public void Download(string terminalTypeId, string terminalId, string downloadStyle, Dictionary<string, string> keyValues, Stream outStream)
        {
            DateTime beginDateTime = DateTime.Now;

            try
            {
                // No input stream is needed for a download, so the session is built with only an
                // output stream.
                Big2TerminalSession terminalSession = new Big2TerminalSession(null, outStream, terminalTypeId, terminalId);

                if (downloadStyle == "CommonComponent")
                {
                    Big2CommonComponent commonComponent = new Big2CommonComponent();
                    commonComponent.GetCommonComponent(keyValues, outStream, terminalSession.SessionItems);
                }
                else
                {
                    Big2Download big2Download = new Big2Download(downloadStyle, keyValues, outStream, terminalSession.SessionItems);

                    big2Download.Download();
                }
            }
            catch (Exception e)
            {
                Big2EventManager.AddEventLog(EnumBig2EventLevel.Error, "Channel", "Download", "Big2Channel.Download", e.ToString());
                throw e;
            }
        }

        static public void Upload(string terminalTypeId, string terminalId, string uploadStyle, Dictionary<string, string> keyValues, Stream inStream)
        {
            DateTime beginDateTime = DateTime.Now;

            try
            {
                // Uploads read only, so the session is built without an output stream.
                Big2TerminalSession terminalSession = new Big2TerminalSession(inStream, null, terminalTypeId, terminalId);

                Big2Upload big2Upload = new Big2Upload(uploadStyle, keyValues, inStream, terminalSession.SessionItems);

                big2Upload.Upload();
            }
            catch (Exception e)
            {
                Big2EventManager.AddEventLog(EnumBig2EventLevel.Error, "Channel", "Upload", "Big2Channel.Upload", e.ToString());
                throw e;
            }
        }


        /// <summary>
        /// Returns "OK" whenever it does not throw, and a request that failed inside the dispatch
        /// also returns "OK". The real outcome travels in the response document written by
        /// SetResponseDocument.
        /// </summary>
        static public string RequestTerminal(string terminalTypeId, string terminalId, Stream inStream, Stream outStream, Dictionary<string, string> clientInfo)
        {
            DateTime beginDateTime = DateTime.Now;

            try
            {
                Big2TerminalSession terminalSession = new Big2TerminalSession(inStream, outStream, terminalTypeId, terminalId);

                terminalSession.LoadDocument();

                // Client info is set after the document loads and before Check runs.
                terminalSession.SetClientInfo(clientInfo);

                #region Check

                try
                {
                    terminalSession.Check();
                }
                catch (Exception sessionException)
                {
                    // A failed Check turns into an error in the response document, and nothing is
                    // dispatched.
                    Big2Utility.SetError(terminalSession.Big2Doc, sessionException);
                    terminalSession.SetResponseDocument();
                    return "OK";
                }

                #endregion Check

                #region MngType

                // NOLOGIN terminals accept only SimpleMessage documents and are served by the
                // terminal session itself, with no user login.
                if (terminalSession.TerminalUserMngTypeCd == "NOLOGIN")
                {
                    if (terminalSession.Big2Doc.Header.DocType != EnumBig2DocType.SimpleMessage)
                        Big2Utility.SetError(terminalSession.Big2Doc, new Big2Exception("Sys-Terminal", string.Format("DocType[{0}] is Error", terminalSession.Big2Doc.Header.DocType.ToString())));
                    else
                    switch (terminalSession.Big2Doc.Header.ProcType)
                    {
                        case EnumBig2ProcType.Inquiry:
                            terminalSession.Prepare();
                            break;
                        case EnumBig2ProcType.Execute:
                            terminalSession.Execute();
                            break;
                        // Approve requests are routed to PreExecute.
                        case EnumBig2ProcType.Approve:
                            terminalSession.PreExecute();
                            break;
                        default:
                            Big2Utility.SetError(terminalSession.Big2Doc, new Big2Exception("Sys-Terminal", string.Format("ProcType[{0}] is Error", terminalSession.Big2Doc.Header.ProcType.ToString())));
                            break;
                    }

                }
                else if (terminalSession.TerminalUserMngTypeCd == "USERLOGIN")
                {
                    // USERLOGIN keeps a per-user session. A logon starts from a fresh dictionary
                    // that SessionInit fills before Big2Channel.PerformLogin, and the result is
                    // stored back on the terminal session.
                    if (terminalSession.Big2Doc.Header.DocType == EnumBig2DocType.Logon)
                    {
                        Dictionary<string, object> sessionItems = new Dictionary<string, object>();

                        terminalSession.SessionInit(sessionItems);

                        Big2Channel.PerformLogin(terminalSession.Big2Doc, sessionItems);

                        terminalSession.SetUserSession(sessionItems);
                    }
                    else if (terminalSession.Big2Doc.Header.DocType == EnumBig2DocType.Logoff)
                    {
                        // Logoff and the requests after it reuse the stored user session items.
                        Dictionary<string, object> sessionItems = terminalSession.GetUserSession();

                        Big2Channel.PerformLogoff(terminalSession.Big2Doc, sessionItems);
                    }
                    else
                    {
                        Dictionary<string, object> sessionItems = terminalSession.GetUserSession();

                        switch (terminalSession.Big2Doc.Header.ProcType)
                        {
                            case EnumBig2ProcType.Inquiry:
                                Big2Channel.PerformPre(terminalSession.Big2Doc, sessionItems);
                                break;
                            case EnumBig2ProcType.Execute:
                                Big2Channel.PerformExec(terminalSession.Big2Doc, sessionItems);
                                break;
                            case EnumBig2ProcType.Approve:
                                Big2Channel.PerformPreExec(terminalSession.Big2Doc, sessionItems);
                                break;
                            default:
                                Big2Utility.SetError(terminalSession.Big2Doc, new Big2Exception("Sys-Terminal", string.Format("ProcType[{0}] is Error", terminalSession.Big2Doc.Header.ProcType.ToString())));
                                break;
                        }
                    }
                }
                else if (terminalSession.TerminalUserMngTypeCd == "TRMLOGIN")
                {
                    // TRMLOGIN terminals log in as the terminal itself through the terminal
                    // session.
                    if (terminalSession.Big2Doc.Header.DocType == EnumBig2DocType.Logon)
                    {
                        terminalSession.Login();
                    }
                    else if (terminalSession.Big2Doc.Header.DocType == EnumBig2DocType.Logoff)
                    {
                        terminalSession.Logoff();
                    }
                    else
                    {
                        switch (terminalSession.Big2Doc.Header.ProcType)
                        {
                            case EnumBig2ProcType.Inquiry:
                                terminalSession.Prepare();
                                break;
                            case EnumBig2ProcType.Execute:
                                terminalSession.Execute();
                                break;
                            case EnumBig2ProcType.Approve:
                                terminalSession.PreExecute();
                                break;
                            default:
                                Big2Utility.SetError(terminalSession.Big2Doc, new Big2Exception("Sys-Terminal", string.Format("ProcType[{0}] is Error", terminalSession.Big2Doc.Header.ProcType.ToString())));
                                break;
                        }
                    }
                }

                #endregion MngType

                // Any other management type skips dispatch, and the loaded document is written
                // back as it is.
                terminalSession.SetResponseDocument();
            }
            catch (Exception e)
            {
                // Failures in loading, dispatch or writing the response are logged and rethrown,
                // so no "OK" is returned for them.
                Big2EventManager.AddEventLog(EnumBig2EventLevel.Error, "Channel", "RequestTerminal", "Big2Channel.RequestTerminal", e.ToString());
                throw e;
            }

            return "OK";
        }
    }
}
