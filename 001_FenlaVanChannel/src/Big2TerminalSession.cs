/*
 * Handles one request/response exchange for a channel terminal. It reads a Big2Document from the
 * input stream, decrypting it when an earlier key handshake stored a symmetric algorithm in the
 * session. It then checks the terminal type and terminal against configuration rows, runs login,
 * logoff, prepare or execute against the database, and writes the document back in the form it
 * arrived in. Session state sits in a static dictionary keyed by terminal type id and then
 * terminal id, so every instance built for the same terminal shares one item dictionary across
 * requests. Big2Doc must be set by LoadDocument or SetRequestDocument before any method that reads
 * its header. Check must run before the operation so that TerminalUserMngTypeCd and the session's
 * CoId and UserId are set.
 */
using FenlaVan.Common;
using FenlaVan.Common.Manager;
using FenlaVan.Common.Role;
using FenlaVan.Core;
using FenlaVan.Core.Document;
using FenlaVan.Core.Job.Format;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Net;
using System.IO;
using System.Data;

namespace FenlaVan.Channel
{
    /// <summary>
    /// Each instance serves one terminal, identified by TerminalTypeId and TerminalId, and binds to
    /// that terminal's shared session item dictionary when it is constructed.
    /// </summary>
    internal class Big2TerminalSession : IBig2Object
    {
        /// <summary>
        /// Uses an empty terminal id, so all sessions built through this overload for one terminal
        /// type share the same session entry.
        /// </summary>
        protected internal Big2TerminalSession(System.IO.Stream inStream, System.IO.Stream outStream, string terminalTypeId) : this(inStream, outStream, terminalTypeId, "") { }
        /// <summary>
        /// Null ids become "" because both ids are used as dictionary keys in SetSessionItems, and
        /// a null key would make the Dictionary throw.
        /// </summary>
        protected internal Big2TerminalSession(System.IO.Stream inStream, System.IO.Stream outStream, string terminalTypeId, string terminalId)
        {
            InStream = inStream;
            OutStream = outStream;
            TerminalTypeId = terminalTypeId == null ? "" : terminalTypeId;
            TerminalId = terminalId == null ? "" : terminalId;
            // Must run after the ids are assigned, since SetSessionItems looks up the shared entry
            // by them.
            SetSessionItems();
        }
        protected string TerminalTypeId { get; set; }
        protected string TerminalId { get; set; }
        protected System.IO.Stream InStream { get; set; }
        protected System.IO.Stream OutStream { get; set; }
        /// <summary>
        /// Holds the request and, after an operation, the response that SetResponseDocument writes
        /// out; the operations change its header in place.
        /// </summary>
        protected internal FenlaVan.Core.Document.Big2Document Big2Doc { get; protected set; }
        /// <summary>
        /// The same dictionary object that is stored in the static _SessionItems, so changes made
        /// here persist for later requests from this terminal.
        /// </summary>
        protected internal System.Collections.Generic.Dictionary<string, object> SessionItems { get; protected set; }
        /// <summary>
        /// Set by LoadDocument and SetRequestDocument. SetResponseDocument uses it to answer in the
        /// same form, and CheckTerminalType uses it to reject plain requests when encryption is
        /// required.
        /// </summary>
        protected bool IsEncrypt { get; set; }
        /// <summary>
        /// Taken from the session in LoadDocument and used again in SetResponseDocument, so both
        /// directions use the algorithm agreed in the handshake.
        /// </summary>
        protected System.Security.Cryptography.SymmetricAlgorithm SymAlg { get; set; }
        /// <summary>
        /// Set near the end of CheckTerminalType to NOLOGIN, TRMLOGIN or USERLOGIN. CheckTerminal
        /// and Check read it afterwards, so it is only meaningful after CheckTerminalType has run.
        /// </summary>
        protected internal string TerminalUserMngTypeCd { get; protected set; }
        /// <summary>
        /// Filled through SetBig2DBObject. Each database method reads it right after calling
        /// CreateBig2DBObject with this session, and closes it in its finally block.
        /// </summary>
        protected FenlaVan.Common.Big2DBObject dbObject = null;
        /// <summary>
        /// Gets or creates the two-level entry for this terminal. SessionInit runs only when the
        /// innermost dictionary is created, so a reconnecting terminal keeps its session id,
        /// sequence number and stored algorithm. Example: with type "T1" and terminal "A", the
        /// first instance creates and initialises the entry and a second instance reuses it
        /// unchanged.
        /// </summary>
        private void SetSessionItems()
        {
            // Locks the static dictionary so that two instances created at once for the same
            // terminal cannot both add an entry; ContainsKey followed by Add is not atomic on its
            // own.
            lock (_SessionItems)
            {
                System.Collections.Generic.Dictionary<string, System.Collections.Generic.Dictionary<string, object>> typeItem = null;
                if (!_SessionItems.ContainsKey(this.TerminalTypeId))
                {
                    typeItem = new System.Collections.Generic.Dictionary<string, System.Collections.Generic.Dictionary<string, object>>();
                    _SessionItems.Add(this.TerminalTypeId, typeItem);
                }
                else
                {
                    typeItem = _SessionItems[this.TerminalTypeId];
                }
                System.Collections.Generic.Dictionary<string, object> sessionItem = null;
                if (!typeItem.ContainsKey(this.TerminalId))
                {
                    sessionItem = new System.Collections.Generic.Dictionary<string, object>();
                    typeItem.Add(this.TerminalId, sessionItem);
                    this.SessionInit(sessionItem);
                }
                else
                {
                    sessionItem = typeItem[this.TerminalId];
                }
                this.SessionItems = sessionItem;
            }
        }

        /// <summary>
        /// Resets a session dictionary to its defaults. Clear also removes every other key,
        /// including SymmetricAlgorithm, client info and UserSessionItem, so calling it ends
        /// encryption and drops any stored user sessions.
        /// </summary>
        internal void SessionInit(System.Collections.Generic.Dictionary<string, object> sessionItems)
        {
            sessionItems.Clear();

            sessionItems["CoId"] = "";
            sessionItems["UserId"] = "";
            sessionItems["MediaCd"] = "Win";

            // SessionId and HashWeight start as fresh random GUIDs. A TRMLOGIN terminal therefore
            // only passes the session check in Check after Login has replaced SessionId and
            // returned it in the header.
            sessionItems["SessionId"] = System.Guid.NewGuid().ToString();
            sessionItems["HashWeight"] = System.Guid.NewGuid().ToString();

            sessionItems["LoginDate"] = "";
            sessionItems["DateLoginCnt"] = 0;
            sessionItems["DocReqSeqno"] = 1;
            sessionItems["LoginOnYn"] = "N";

            // Starts at 1, so the first sequenced request after a reset must carry TerminalSeqno 1
            // when the terminal type manages sequence numbers.
            sessionItems["TerminalSeqno"] = 1;
        }
        /// <summary>
        /// Returns the per-user dictionary stored under this terminal's session at UserSessionItem,
        /// then CoId, then UserId, all taken from the current document header. It creates and
        /// initialises any missing level, so Big2Doc must already be loaded.
        /// </summary>
        internal System.Collections.Generic.Dictionary<string, object> GetUserSession()
        {
            System.Collections.Generic.Dictionary<string, object> sessionItem = null;
            // Locks the per-terminal dictionary rather than the static one, so it only serialises
            // callers working on the same terminal.
            lock (this.SessionItems)
            {
                System.Collections.Generic.Dictionary<string, System.Collections.Generic.Dictionary<string, System.Collections.Generic.Dictionary<string, object>>> typeItem = null;
                if (!this.SessionItems.ContainsKey("UserSessionItem"))
                {
                    typeItem = new System.Collections.Generic.Dictionary<string, System.Collections.Generic.Dictionary<string, System.Collections.Generic.Dictionary<string, object>>>();
                    this.SessionItems.Add("UserSessionItem", typeItem);
                }
                else
                {
                    // The value under UserSessionItem must be exactly this nested dictionary type,
                    // or the cast throws InvalidCastException.
                    typeItem = (System.Collections.Generic.Dictionary<string, System.Collections.Generic.Dictionary<string, System.Collections.Generic.Dictionary<string, object>>>)this.SessionItems["UserSessionItem"];
                }
                System.Collections.Generic.Dictionary<string, System.Collections.Generic.Dictionary<string, object>> userItem = null;
                if (!typeItem.ContainsKey(this.Big2Doc.Header.CoId))
                {
                    userItem = new System.Collections.Generic.Dictionary<string, System.Collections.Generic.Dictionary<string, object>>();
                    typeItem.Add(this.Big2Doc.Header.CoId, userItem);
                }
                else
                {
                    userItem = typeItem[this.Big2Doc.Header.CoId];
                }
                if (!userItem.ContainsKey(this.Big2Doc.Header.UserId))
                {
                    sessionItem = new System.Collections.Generic.Dictionary<string, object>();
                    userItem.Add(this.Big2Doc.Header.UserId, sessionItem);
                    this.SessionInit(sessionItem);
                }
                else
                {
                    sessionItem = userItem[this.Big2Doc.Header.UserId];
                }
                return sessionItem;
            }
        }
        /// <summary>
        /// Stores the given dictionary under the CoId and UserId values it holds, replacing any
        /// entry already there. The dictionary itself is stored, so later changes to it are seen by
        /// GetUserSession.
        /// </summary>
        internal void SetUserSession(System.Collections.Generic.Dictionary<string, object> items)
        {
            // Both keys must be present in items; the Dictionary indexer throws
            // KeyNotFoundException otherwise.
            string coId = items["CoId"].ToString();
            string userId = items["UserId"].ToString();
            lock (this.SessionItems)
            {
                System.Collections.Generic.Dictionary<string, System.Collections.Generic.Dictionary<string, System.Collections.Generic.Dictionary<string, object>>> typeItem = null;
                if (!this.SessionItems.ContainsKey("UserSessionItem"))
                {
                    typeItem = new System.Collections.Generic.Dictionary<string, System.Collections.Generic.Dictionary<string, System.Collections.Generic.Dictionary<string, object>>>();
                    this.SessionItems.Add("UserSessionItem", typeItem);
                }
                else
                {
                    typeItem = (System.Collections.Generic.Dictionary<string, System.Collections.Generic.Dictionary<string, System.Collections.Generic.Dictionary<string, object>>>)this.SessionItems["UserSessionItem"];
                }
                System.Collections.Generic.Dictionary<string, System.Collections.Generic.Dictionary<string, object>> userItem = null;
                if (!typeItem.ContainsKey(coId))
                {
                    userItem = new System.Collections.Generic.Dictionary<string, System.Collections.Generic.Dictionary<string, object>>();
                    typeItem.Add(coId, userItem);
                }
                else
                {
                    userItem = typeItem[coId];
                }
                if (!userItem.ContainsKey(userId))
                {
                    userItem.Add(userId, items);
                }
                else
                {
                    userItem[userId] = items;
                }
            }
        }
        /// <summary>
        /// Reads the symmetric algorithm from the input stream, resets the whole session, and
        /// stores the algorithm so that later LoadDocument calls decrypt.
        /// </summary>
        internal virtual void SetKeyHandshake()
        {
            // Read before SessionInit, so if reading from the stream throws, the existing session
            // is left untouched.
            System.Security.Cryptography.SymmetricAlgorithm symAlg = Big2SecurityManager.GetSymmetricAlgorithm(InStream);
            this.SessionInit(this.SessionItems);
            // Must follow SessionInit, because Clear would remove the key; after Clear the Add
            // cannot hit a duplicate.
            this.SessionItems.Add("SymmetricAlgorithm", symAlg);
        }
        /// <summary>
        /// Chooses decryption when the session holds an algorithm from an earlier handshake, and
        /// plain parsing otherwise. It then normalises the transaction data of Simple documents.
        /// </summary>
        internal virtual void LoadDocument()
        {
            if (this.SessionItems != null && this.SessionItems.ContainsKey("SymmetricAlgorithm"))
            {
                IsEncrypt = true;
                this.SymAlg = (System.Security.Cryptography.SymmetricAlgorithm)this.SessionItems["SymmetricAlgorithm"];
                Big2Doc = Big2SecurityManager.GetRequestDocument(this.InStream, this.SymAlg);
            }
            else
            {
                IsEncrypt = false;
                Big2Document xmlDoc = new Big2Document();
                xmlDoc.Load(this.InStream);
                Big2Doc = xmlDoc;
            }
            if (Big2Doc.Header.DocType == EnumBig2DocType.Simple)
            {
                // TxDataCheck opens and closes its own database object, so loading a Simple
                // document already touches the database.
                TxDataCheck(this.Big2Doc);
            }
        }
        /// <summary>
        /// Accepts a document that is already parsed. It is treated as unencrypted, so the response
        /// is written in plain form and Check fails for terminal types with ENCRYPTYN set to Y.
        /// </summary>
        internal virtual void SetRequestDocument(FenlaVan.Core.Document.Big2Document reqDoc)
        {
            IsEncrypt = false;
            Big2Doc = reqDoc;
            if (Big2Doc.Header.DocType == EnumBig2DocType.Simple)
            {
                TxDataCheck(this.Big2Doc);
            }
        }
        /// <summary>
        /// Writes Big2Doc to the output stream, encrypted with the session algorithm only when the
        /// request arrived encrypted.
        /// </summary>
        internal virtual void SetResponseDocument()
        {
            if (IsEncrypt)
            {
                Big2SecurityManager.SetResponseDocument(this.OutStream, this.SymAlg, Big2Doc);
            }
            else
            {
                Big2Doc.Save(OutStream);
            }
        }
        /// <summary>
        /// Copies client details such as TerminalIpAddress and TerminalUserAgent into the session,
        /// adding only keys that are not present yet. A value already stored is kept until
        /// SessionInit clears the session.
        /// </summary>
        internal virtual void SetClientInfo(System.Collections.Generic.Dictionary<string, string> clientInfo)
        {
            foreach (System.Collections.Generic.KeyValuePair<string, string> item in clientInfo)
            {
                if (!this.SessionItems.ContainsKey(item.Key)) SessionItems.Add(item.Key, item.Value);
            }
        }

        /// <summary>
        /// Loads exactly one terminal type row and one terminal row, validates both, and, for
        /// TRMLOGIN terminals, requires the header session id to match the one Login stored. The
        /// database object is closed whether or not a check throws.
        /// </summary>
        internal virtual void Check()
        {
            try
            {
                Big2CommonUtility.CreateBig2DBObject(Big2Doc, this);
                Big2DBIO sysIO = new Big2DBIO("Sys", dbObject);
                System.Collections.Generic.Dictionary<string, object> parms = new System.Collections.Generic.Dictionary<string, object>();
                parms.Add("TERMINALTYPEID", this.Big2Doc.Header.TerminalTypeId);
                System.Data.DataTable dtTerminalType = sysIO.ExecuteQueryUseCacheNonTx("SYSCONFTERMINALTYPE", "SelectKey1", parms);
                // Zero rows and more than one row both fail.
                if (dtTerminalType.Rows.Count != 1) throw new Big2Exception("Sys-TerminalTypeNoDefine");
                System.Data.DataRow rowTerminalType = dtTerminalType.Rows[0];
                // Must run before CheckTerminal because it sets TerminalUserMngTypeCd, which
                // CheckTerminal uses to choose its UserId rule.
                CheckTerminalType(rowTerminalType);
                parms = new System.Collections.Generic.Dictionary<string, object>();
                // The terminal lookup uses the type id from the configuration row;
                // CheckTerminalType has already required it to match the header.
                parms.Add("TERMINALTYPEID", rowTerminalType["TERMINALTYPEID"].ToString());
                parms.Add("TERMINALID", this.Big2Doc.Header.TerminalId);
                System.Data.DataTable dtTerminal = sysIO.ExecuteQueryUseCacheNonTx("SYSCONFTERMINAL", "SelectKey2", parms);
                if (dtTerminal.Rows.Count != 1) throw new Big2Exception("Sys-TerminalNoDefine");
                System.Data.DataRow rowTerminal = dtTerminal.Rows[0];
                CheckTerminal(rowTerminal);
                // Only TRMLOGIN needs a terminal login. NOLOGIN and USERLOGIN pass without a
                // session id comparison here.
                if (this.TerminalUserMngTypeCd == "TRMLOGIN")
                {
                    // None, SessionClear and Logon documents are allowed without a login, so a
                    // terminal can still log on. Example: after Login returns session id X, the
                    // next Simple request must carry TerminalSessionId X.
                    if (this.Big2Doc.Header.DocType != EnumBig2DocType.None && this.Big2Doc.Header.DocType != EnumBig2DocType.SessionClear && this.Big2Doc.Header.DocType != EnumBig2DocType.Logon)
                    {
                        if (!this.SessionItems.ContainsKey("SessionId") || this.SessionItems["SessionId"].ToString() != this.Big2Doc.Header.TerminalSessionId)
                            throw new Big2Exception("Sys-Terminal", "Not Login  Error");
                    }
                }
            }
            finally
            {
                if (dbObject != null)
                {
                    this.dbObject.Close();
                }
            }
        }
        /// <summary>
        /// Validates the terminal type row and the document header in a fixed order: status,
        /// company, sequence number, IP mask, date window, service hours, encryption, header
        /// consistency and management type. CoId and the increased TerminalSeqno are written to the
        /// session before the later checks, so they stay changed even if a later check throws.
        /// </summary>
        internal virtual void CheckTerminalType(System.Data.DataRow rowSYSCONFTERMINALTYPE)
        {
            if (rowSYSCONFTERMINALTYPE["OPENSTATUSCD"].ToString() != "RDY") throw new Big2Exception("Sys-TerminalTypeStatus");
            if (rowSYSCONFTERMINALTYPE["COID"].ToString() != this.Big2Doc.Header.CoId) throw new Big2Exception("Sys-TerminalType", "Coid Mismatch  Error");
            this.SessionItems["CoId"] = this.Big2Doc.Header.CoId;

            // None and SessionClear documents neither check nor advance the sequence number.
            if (this.Big2Doc.Header.DocType != EnumBig2DocType.None && this.Big2Doc.Header.DocType != EnumBig2DocType.SessionClear)
            {
                if (rowSYSCONFTERMINALTYPE["SEQNOMNGYN"].ToString() == "Y")
                {
                    // Compares the two values as strings. Example: session 3 and header 3 pass,
                    // and the session moves to 4, so the next request must carry 4; a header of 5
                    // would throw.
                    if (!this.SessionItems.ContainsKey("TerminalSeqno") || this.SessionItems["TerminalSeqno"].ToString() != this.Big2Doc.Header.TerminalSeqno.ToString())
                    {
                        throw new Big2Exception("Sys-TerminalType", "TerminalSeqno Mismatch  Error");
                    }
                    // The cast expects an int; SessionInit and Login both store an int here.
                    this.SessionItems["TerminalSeqno"] = (int)this.SessionItems["TerminalSeqno"] + 1;
                }
            }

            if (rowSYSCONFTERMINALTYPE["IPMASKUSEYN"].ToString() == "Y")
            {
                // The address comes from the session, filled by SetClientInfo. A missing or
                // unparsable address fails just like one outside the mask.
                string terminalIpAddress = this.SessionItems.ContainsKey("TerminalIpAddress") ? (string)this.SessionItems["TerminalIpAddress"] : "";
                System.Net.IPAddress ipAddress = null;
                System.Net.IPAddress.TryParse(terminalIpAddress, out ipAddress);
                if (ipAddress != null)
                {
                    try
                    {
                        // Any exception from the mask check is turned into the same terminal-type
                        // IP error.
                        Big2CommonUtility.CheckIpAddressMask(ipAddress, rowSYSCONFTERMINALTYPE["IPMASKSTR"].ToString());
                    }
                    catch
                    {
                        throw new Big2Exception("Sys-TerminalType", "Terminal Ip Address Error");
                    }
                }
                else
                    throw new Big2Exception("Sys-TerminalType", "Terminal Ip Address Error");
            }
            // Fixed-width yyyyMMdd strings sort in calendar order, so an ordinal compare works. A
            // start date later than today rejects, a start date equal to today passes, and a blank
            // value turns this bound off.
            if (rowSYSCONFTERMINALTYPE["APPLYSTARTDATE"].ToString().Trim().Length > 0 && string.Compare(rowSYSCONFTERMINALTYPE["APPLYSTARTDATE"].ToString().Trim(), Big2CommonUtility.GetSystemDateTime().ToString("yyyyMMdd")) > 0)
            {
                throw new Big2Exception("Sys-TerminalType", "Apply Start Date [" + rowSYSCONFTERMINALTYPE["APPLYSTARTDATE"].ToString().Trim() + "]");
            }
            // An end date earlier than today rejects; the end date itself still counts as valid.
            if (rowSYSCONFTERMINALTYPE["APPLYENDDATE"].ToString().Trim().Length > 0 && string.Compare(rowSYSCONFTERMINALTYPE["APPLYENDDATE"].ToString().Trim(), Big2CommonUtility.GetSystemDateTime().ToString("yyyyMMdd")) < 0)
            {
                throw new Big2Exception("Sys-TerminalType", "Apply End Date [" + rowSYSCONFTERMINALTYPE["APPLYENDDATE"].ToString().Trim() + "]");
            }
            // Applies the service-hours window using HHmm strings. Example: start 0900 and end
            // 1800 reject 0830 and 1830 but accept 0900 and 1800. A blank bound turns that side
            // off.
            if (rowSYSCONFTERMINALTYPE["SVCABLECHKYN"].ToString() == "Y")
            {
                if (rowSYSCONFTERMINALTYPE["SVCABLESTARTHHMM"].ToString().Trim().Length > 0 && string.Compare(rowSYSCONFTERMINALTYPE["SVCABLESTARTHHMM"].ToString().Trim(), Big2CommonUtility.GetSystemDateTime().ToString("HHmm")) > 0)
                {
                    throw new Big2Exception("Sys-TerminalType", "Service Start Time(HHMM) [" + rowSYSCONFTERMINALTYPE["SVCABLESTARTHHMM"].ToString().Trim() + "]");
                }
                if (rowSYSCONFTERMINALTYPE["SVCABLEENDHHMM"].ToString().Trim().Length > 0 && string.Compare(rowSYSCONFTERMINALTYPE["SVCABLEENDHHMM"].ToString().Trim(), Big2CommonUtility.GetSystemDateTime().ToString("HHmm")) < 0)
                {
                    throw new Big2Exception("Sys-TerminalType", "Service  End Time(HHMM)  [" + rowSYSCONFTERMINALTYPE["SVCABLEENDHHMM"].ToString().Trim() + "]");
                }
            }
            if (rowSYSCONFTERMINALTYPE["ENCRYPTYN"].ToString() == "Y")
            {
                // A terminal type that requires encryption accepts only documents loaded through
                // the handshake path in LoadDocument.
                if (!IsEncrypt)
                {
                    throw new Big2Exception("Sys-TerminalType", "Encrypt");
                }
            }

            // The header must name the terminal type this session was built for, so a document
            // cannot be checked against another type's session.
            if (this.Big2Doc.Header.TerminalTypeId != this.TerminalTypeId) throw new Big2Exception("Sys-Terminal", "TerminalTypeId mismatch");
            // None documents skip the transaction date and media checks, since they are exempt
            // from the rules below.
            if (this.Big2Doc.Header.DocType != EnumBig2DocType.None)
            {
                // Compares calendar days only, so a document dated the previous day is rejected
                // even if it arrives seconds after midnight.
                if (Big2CommonUtility.GetSystemDateTime().ToString("yyyyMMdd") != this.Big2Doc.Header.TxDateTime.ToString("yyyyMMdd")) throw new Big2Exception("Sys-Terminal", "TxDate  Error");
                if (this.Big2Doc.Header.MediaType != "Channel") throw new Big2Exception("Sys-Terminal", "MediaType Type is not channel");
            }
            if (this.Big2Doc.Header.ReqType != EnumBig2ReqType.Request) throw new Big2Exception("Sys-Terminal", "Request Type is  no  Request");
            // Only None, SessionClear, Simple, Logon and Logoff documents are accepted through
            // this check.
            if (this.Big2Doc.Header.DocType != EnumBig2DocType.None && this.Big2Doc.Header.DocType != EnumBig2DocType.SessionClear && this.Big2Doc.Header.DocType != EnumBig2DocType.Simple && this.Big2Doc.Header.DocType != EnumBig2DocType.Logon && this.Big2Doc.Header.DocType != EnumBig2DocType.Logoff) throw new Big2Exception("Sys-Terminal", "PreExec.Pre Process Type is not Simple Document Type");
            // Assigned before the switch validates it, so an unknown code is left in the property
            // when the exception is thrown.
            this.TerminalUserMngTypeCd = rowSYSCONFTERMINALTYPE["TERMINALUSERMNGTYPECD"].ToString();

            switch (this.TerminalUserMngTypeCd)
            {
                case "NOLOGIN":
                case "TRMLOGIN":
                case "USERLOGIN":
                    break;
                default:
                    throw new Big2Exception("Sys-Terminal", "TerminalUserMngTypeCd error");
            }
        }
        /// <summary>
        /// Validates the terminal row: status, UserId, TerminalId, IP mask, date window and service
        /// hours. These apply on top of the same rules already checked at terminal type level, so
        /// both levels must pass.
        /// </summary>
        internal virtual void CheckTerminal(System.Data.DataRow rowSYSCONFTERMINAL)
        {
            if (rowSYSCONFTERMINAL["OPENSTATUSCD"].ToString() != "RDY") throw new Big2Exception("Sys-TerminalStatus");
            // Outside USERLOGIN, the terminal is tied to exactly one user. Under USERLOGIN, a
            // blank USERID lets any user in, and a non-blank one must match. Example: USERID ""
            // with header "u1" passes only under USERLOGIN.
            if (this.TerminalUserMngTypeCd != "USERLOGIN")
            {
                if (rowSYSCONFTERMINAL["USERID"].ToString() != this.Big2Doc.Header.UserId) throw new Big2Exception("Sys-Terminal", "UserId Mismatch  Error");
            }
            else
            {
                if (rowSYSCONFTERMINAL["USERID"].ToString().Length > 0 && rowSYSCONFTERMINAL["USERID"].ToString() != this.Big2Doc.Header.UserId) throw new Big2Exception("Sys-Terminal", "UserId Mismatch  Error");
            }
            // Stored before the TerminalId check, so the session keeps this UserId even if that
            // check fails.
            this.SessionItems["UserId"] = this.Big2Doc.Header.UserId;

            if (this.Big2Doc.Header.TerminalId != this.TerminalId) throw new Big2Exception("Sys-Terminal", "TerminalId mismatch");
            if (rowSYSCONFTERMINAL["IPMASKUSEYN"].ToString() == "Y")
            {
                string terminalIpAddress = this.SessionItems.ContainsKey("TerminalIpAddress") ? (string)this.SessionItems["TerminalIpAddress"] : "";
                System.Net.IPAddress ipAddress = null;
                System.Net.IPAddress.TryParse(terminalIpAddress, out ipAddress);
                if (ipAddress != null)
                {
                    try
                    {
                        Big2CommonUtility.CheckIpAddressMask(ipAddress, rowSYSCONFTERMINAL["IPMASKSTR"].ToString());
                    }
                    catch
                    {
                        throw new Big2Exception("Sys-Terminal", "Terminal Ip Address Error");
                    }
                }
                else
                    throw new Big2Exception("Sys-Terminal", "Terminal Ip Address Error");
            }
            if (rowSYSCONFTERMINAL["APPLYSTARTDATE"].ToString().Trim().Length > 0 && string.Compare(rowSYSCONFTERMINAL["APPLYSTARTDATE"].ToString().Trim(), Big2CommonUtility.GetSystemDateTime().ToString("yyyyMMdd")) > 0)
            {
                throw new Big2Exception("Sys-Terminal", "Apply Start Date [" + rowSYSCONFTERMINAL["APPLYSTARTDATE"].ToString().Trim() + "]");
            }
            if (rowSYSCONFTERMINAL["APPLYENDDATE"].ToString().Trim().Length > 0 && string.Compare(rowSYSCONFTERMINAL["APPLYENDDATE"].ToString().Trim(), Big2CommonUtility.GetSystemDateTime().ToString("yyyyMMdd")) < 0)
            {
                throw new Big2Exception("Sys-Terminal", "Apply End Date [" + rowSYSCONFTERMINAL["APPLYENDDATE"].ToString().Trim() + "]");
            }
            if (rowSYSCONFTERMINAL["SVCABLECHKYN"].ToString() == "Y")
            {
                if (rowSYSCONFTERMINAL["SVCABLESTARTHHMM"].ToString().Trim().Length > 0 && string.Compare(rowSYSCONFTERMINAL["SVCABLESTARTHHMM"].ToString().Trim(), Big2CommonUtility.GetSystemDateTime().ToString("HHmm")) > 0)
                {
                    throw new Big2Exception("Sys-Terminal", "Service Start Time(HHMM) [" + rowSYSCONFTERMINAL["SVCABLESTARTHHMM"].ToString().Trim() + "]");
                }
                if (rowSYSCONFTERMINAL["SVCABLEENDHHMM"].ToString().Trim().Length > 0 && string.Compare(rowSYSCONFTERMINAL["SVCABLEENDHHMM"].ToString().Trim(), Big2CommonUtility.GetSystemDateTime().ToString("HHmm")) < 0)
                {
                    throw new Big2Exception("Sys-Terminal", "Service  End Time(HHMM)  [" + rowSYSCONFTERMINAL["SVCABLEENDHHMM"].ToString().Trim() + "]");
                }
            }
        }
        /// <summary>
        /// Sets dbObject. Each database method reads the field right after calling
        /// CreateBig2DBObject with this session.
        /// </summary>
        public void SetBig2DBObject(FenlaVan.Common.Big2DBObject obj)
        {
            dbObject = obj;
        }
        /// <summary>
        /// Checks the terminal's password and records the result in the database. A wrong password
        /// raises the error count and throws. A correct one resets the count, updates the daily
        /// login count, writes a history row, and gives the session a new login session id that is
        /// also returned in the response header.
        /// </summary>
        internal void Login()
        {
            Big2DBIO sysIO = null;
            try
            {
                DateTime dtStart = DateTime.Now;
                Big2CommonUtility.CreateBig2DBObject(Big2Doc, this);
                sysIO = new Big2DBIO("Sys", this.dbObject);
                System.Collections.Generic.Dictionary<string, object> parmList = new System.Collections.Generic.Dictionary<string, object>();
                System.Data.DataTable terminalTypeInfo = null, terminalInfo = null, terminalLoginInfo = null;

                parmList = new System.Collections.Generic.Dictionary<string, object>();
                parmList.Add("TERMINALTYPEID", Big2Doc.Header.TerminalTypeId);
                terminalTypeInfo = sysIO.ExecuteQueryUseCacheNonTx("SYSCONFTERMINALTYPE", "SelectKey1", parmList);
                if (terminalTypeInfo.Rows.Count != 1)
                {
                    throw new Big2Exception("Sys-TerminalTypeNoDefine");
                }
                DataRow rowTerminalType = terminalTypeInfo.Rows[0];

                parmList = new System.Collections.Generic.Dictionary<string, object>();
                parmList.Add("TERMINALTYPEID", rowTerminalType["TERMINALTYPEID"].ToString());
                parmList.Add("TERMINALID", Big2Doc.Header.TerminalId);
                terminalInfo = sysIO.ExecuteQueryUseCacheNonTx("SYSCONFTERMINAL", "SelectKey2", parmList);
                if (terminalInfo.Rows.Count != 1)
                {
                    throw new Big2Exception("Sys-TerminalNoDefine");
                }
                DataRow rowTerminal = terminalInfo.Rows[0];
                // Read without the cache, unlike the configuration rows, because the error and
                // login counters here change with each attempt.
                terminalLoginInfo = sysIO.ExecuteQueryNonTx("SYSCONFTERMINALLOGININFO", "SelectKey2", parmList);
                DataRow rowTerminalLogin = null;
                // With no login record yet, a new row is built with zero counters and added to the
                // same table that is later passed to UpdateTable.
                if (terminalLoginInfo.Rows.Count < 1)
                {
                    rowTerminalLogin = terminalLoginInfo.NewRow();
                    rowTerminalLogin["TERMINALTYPEID"] = rowTerminal["TERMINALTYPEID"];
                    rowTerminalLogin["TERMINALID"] = rowTerminal["TERMINALID"];
                    rowTerminalLogin["ID"] = System.Guid.NewGuid().ToString();
                    rowTerminalLogin["PASSWDERRCNT"] = 0;
                    rowTerminalLogin["LOGINYN"] = "N";
                    rowTerminalLogin["LOGINDATE"] = "";
                    rowTerminalLogin["DATELOGINCNT"] = 0;
                    rowTerminalLogin["LOGINDATETIME"] = Big2CommonUtility.GetSystemDateTime();
                    rowTerminalLogin["IPADDR"] = "";
                    rowTerminalLogin["LOGINSESSIONID"] = "";
                    rowTerminalLogin["USERAGENTSTR"] = "";
                    rowTerminalLogin["MODIFYPROTECTHASH"] = "hash";
                    terminalLoginInfo.Rows.Add(rowTerminalLogin);
                }
                else
                {
                    rowTerminalLogin = terminalLoginInfo.Rows[0];
                }
                Int32 maxPasswdErrCnt = Convert.ToInt32(rowTerminalType["MAXPASSWDERRCNT"]);
                decimal passwdErrCnt = Convert.ToDecimal(rowTerminalLogin["PASSWDERRCNT"]);
                // Locks out only when the count is greater than the maximum. Example: with maximum
                // 5, a count of 6 with the last attempt 3 minutes ago is rejected, 6 minutes ago
                // proceeds, and a count of 5 is never locked out.
                if (passwdErrCnt > 0 && passwdErrCnt > maxPasswdErrCnt)
                {
                    // Measured from LOGINDATETIME of the last recorded attempt. Requests rejected
                    // here do not update it, so the window is not extended by them.
                    if ((Big2CommonUtility.GetSystemDateTime() - (DateTime)rowTerminalLogin["LOGINDATETIME"]).TotalMinutes < 5)
                        throw new Big2Exception("Sys-Terminal", "LoginPasswdErrCnt");
                }
                // The password must arrive in the first row of a table named Default in the login
                // body; each missing level throws its own error.
                if (this.Big2Doc.Body == null || this.Big2Doc.Body.Login == null)
                    throw new Big2Exception("Sys-Terminal", "LoginFormat Is null login body");
                DataSet loginFormatDataSet = this.Big2Doc.Body.Login.Data;
                if (loginFormatDataSet == null || !loginFormatDataSet.Tables.Contains("Default"))
                    throw new Big2Exception("Sys-Terminal", "LoginFormat Is not found table");
                DataTable loginFormatTable = loginFormatDataSet.Tables["Default"];
                if (loginFormatTable.Rows.Count < 1)
                    throw new Big2Exception("Sys-Terminal", "LoginFormat Is not found row");
                DataRow loginFormatRow = loginFormatTable.Rows[0];
                string passwd = loginFormatRow["PASSWD"].ToString();

                // The push is paired with the pop in the finally block, so it is undone even when
                // the password check throws.
                sysIO.PushConnections();
                try
                {
                    // The first five characters of the stored value serve as the key. Example: a
                    // stored value of length 12 gives its first 5 characters; a value of length 5
                    // or less gives "".
                    string clientKey = rowTerminal["PASSWD"].ToString().Length > 5 ? rowTerminal["PASSWD"].ToString().Substring(0, 5) : "";
                    var encryptOldPasswd = Big2SecurityManager.EncryptPasswordForOld(clientKey, this.Big2Doc.Header.TerminalTypeId, this.Big2Doc.Header.TerminalId, passwd);
                    if (rowTerminal["PASSWD"].ToString() != encryptOldPasswd)
                    {
                        // The increased error count is committed before the exception is thrown,
                        // so failed attempts persist even though the login fails.
                        sysIO.BeginTransaction();
                        rowTerminalLogin["PASSWDERRCNT"] = Convert.ToDecimal(rowTerminalLogin["PASSWDERRCNT"]) + 1;
                        rowTerminalLogin["LOGINDATETIME"] = Big2CommonUtility.GetSystemDateTime();
                        sysIO.UpdateTable("SYSCONFTERMINALLOGININFO", terminalLoginInfo);
                        sysIO.Commit();
                        throw new Big2Exception("Sys-Terminal", "Login");
                    }
                    else
                    {
                        sysIO.BeginTransaction();
                        rowTerminalLogin["LOGINYN"] = "Y";
                        // Counts logins per day. Example: LOGINDATE equal to today with count 2
                        // becomes 3; any other LOGINDATE is replaced by today and the count
                        // restarts at 1.
                        if (rowTerminalLogin["LOGINDATE"].ToString() == Big2CommonUtility.GetSystemDateTime().ToString("yyyyMMdd"))
                        {
                            rowTerminalLogin["DATELOGINCNT"] = Convert.ToDecimal(rowTerminalLogin["DATELOGINCNT"]) + 1;
                        }
                        else
                        {
                            rowTerminalLogin["LOGINDATE"] = Big2CommonUtility.GetSystemDateTime().ToString("yyyyMMdd");
                            rowTerminalLogin["DATELOGINCNT"] = 1;
                        }
                        rowTerminalLogin["PASSWDERRCNT"] = 0;
                        rowTerminalLogin["LOGINDATETIME"] = Big2CommonUtility.GetSystemDateTime();
                        rowTerminalLogin["USERAGENTSTR"] = this.SessionItems.ContainsKey("TerminalUserAgent") ? (string)this.SessionItems["TerminalUserAgent"] : "";
                        string ipAddress = this.SessionItems.ContainsKey("TerminalIpAddress") ? (string)this.SessionItems["TerminalIpAddress"] : "";
                        rowTerminalLogin["IPADDR"] = ipAddress;
                        // A new id for each successful login. It becomes SessionId in the session
                        // and TerminalSessionId in the header, which Check compares for TRMLOGIN
                        // terminals.
                        rowTerminalLogin["LOGINSESSIONID"] = System.Guid.NewGuid().ToString();
                        rowTerminalLogin["MODIFYPROTECTHASH"] = "hash";

                        // Each successful login adds one history row, written in the same
                        // transaction as the login info update.
                        System.Data.DataTable terminalLoginHisInfo = sysIO.GetEmptyTable("SYSCONFTERMINALLOGINHIS");
                        System.Data.DataRow rowTerminalLoginHis = terminalLoginHisInfo.NewRow();
                        rowTerminalLoginHis["TERMINALTYPEID"] = rowTerminal["TERMINALTYPEID"];
                        rowTerminalLoginHis["TXDATE"] = Big2CommonUtility.GetSystemDateTime().ToString("yyyyMMdd");
                        rowTerminalLoginHis["TERMINALID"] = rowTerminal["TERMINALID"];
                        rowTerminalLoginHis["LOGINDATETIME"] = Big2CommonUtility.GetSystemDateTime();
                        rowTerminalLoginHis["IPADDR"] = ipAddress;
                        rowTerminalLoginHis["USERAGENTSTR"] = this.SessionItems.ContainsKey("TerminalUserAgent") ? (string)this.SessionItems["TerminalUserAgent"] : "";
                        rowTerminalLoginHis["MODIFYPROTECTHASH"] = "hash";
                        terminalLoginHisInfo.Rows.Add(rowTerminalLoginHis);

                        sysIO.UpdateTable("SYSCONFTERMINALLOGINHIS", terminalLoginHisInfo);
                        sysIO.UpdateTable("SYSCONFTERMINALLOGININFO", terminalLoginInfo);
                        sysIO.Commit();
                        
                        // The session changes only after Commit succeeds, so a database failure
                        // leaves the previous session id in place.
                        this.SessionItems["SessionId"] = rowTerminalLogin["LOGINSESSIONID"].ToString();
                        this.Big2Doc.Header.TerminalSessionId = rowTerminalLogin["LOGINSESSIONID"].ToString();
                        this.SessionItems["HashWeight"] = System.Guid.NewGuid().ToString();

                        this.SessionItems["LoginDate"] = rowTerminalLogin["LOGINDATE"].ToString();
                        // Stored as a string here, while SessionInit stores an int, so code that
                        // reads this key should not assume one type.
                        this.SessionItems["DateLoginCnt"] = rowTerminalLogin["DATELOGINCNT"].ToString();
                        this.SessionItems["DocReqSeqno"] = 1;
                        this.SessionItems["LoginOnYn"] = "Y";
                        // Reset to 1, so the next sequenced request after login must carry
                        // TerminalSeqno 1.
                        this.SessionItems["TerminalSeqno"] = 1;
                    }
                }
                finally
                {
                    sysIO.PopConnections();
                }
                Big2CounterManager.AppendEtcProcTime("TerminalLogin", "", (int)DateTime.Now.Subtract(dtStart).TotalMilliseconds);
                // The document is turned into the response in place: request type, timestamp and
                // an OK result.
                this.Big2Doc.Header.ReqType = EnumBig2ReqType.Response;
                this.Big2Doc.Header.TxDateTime = FenlaVan.Common.Big2CommonUtility.GetSystemDateTime();
                Big2Utility.SetOK(this.Big2Doc);
            }
            finally
            {
                if (dbObject != null)
                {
                    this.dbObject.Close();
                }
            }
        }
        /// <summary>
        /// Marks the terminal's login record as logged off and clears the session id, so Check no
        /// longer matches the old login's id. With no login record, the session is left as is and
        /// the response is still OK.
        /// </summary>
        internal void Logoff()
        {
            Big2DBIO sysIO = null;
            try
            {
                DateTime dtStart = DateTime.Now;
                Big2CommonUtility.CreateBig2DBObject(Big2Doc, this);
                sysIO = new Big2DBIO("Sys", this.dbObject);

                System.Collections.Generic.Dictionary<string, object> parmList = new System.Collections.Generic.Dictionary<string, object>();
                parmList.Add("TERMINALTYPEID", this.Big2Doc.Header.TerminalTypeId);
                parmList.Add("TERMINALID", this.Big2Doc.Header.TerminalId);
                System.Data.DataTable terminalLoginInfo = sysIO.ExecuteQuery("SYSCONFTERMINALLOGININFO", "SelectKey2", parmList);
                System.Data.DataRow rowTerminalLogin = null;
                if (terminalLoginInfo.Rows.Count > 0)
                {
                    rowTerminalLogin = terminalLoginInfo.Rows[0];
                    sysIO.BeginTransaction();
                    rowTerminalLogin["LOGINYN"] = "N";
                    sysIO.UpdateTable("SYSCONFTERMINALLOGININFO", terminalLoginInfo);
                    sysIO.Commit();
                    this.SessionItems["SessionId"] = "";
                    this.SessionItems["LoginOnYn"] = "N";
                }
                Big2CounterManager.AppendEtcProcTime("TerminalLogoff", "", (int)DateTime.Now.Subtract(dtStart).TotalMilliseconds);
                this.Big2Doc.Header.ReqType = EnumBig2ReqType.Response;
                Big2Utility.SetOK(this.Big2Doc);
            }
            finally
            {
                if (dbObject != null)
                {
                    this.dbObject.Close();
                }
            }
        }
        /// <summary>
        /// Runs only the prepare phase for a Simple document. It checks licence, session and
        /// header, assigns a document GUID, prepares, and then stamps a hash into the transaction.
        /// Any exception becomes an error result in the document instead of reaching the caller.
        /// </summary>
        internal void PerformPre()
        {
            try
            {
                Big2Channel.CheckLicense(this.Big2Doc, this.SessionItems);

                if (this.Big2Doc.Header.DocType != EnumBig2DocType.Simple)
                    throw new Big2Exception("Sys-PreDocType", "Prepare is only Simple Doc Type [" + this.Big2Doc.Header.DocType.ToString() + "]");

                Big2Channel.SessionCommonCheck(this.SessionItems);
                Big2Channel.HeaderCommonCheck(this.Big2Doc, this.SessionItems);
                Big2Channel.HeaderPreCheck(this.Big2Doc);
                Big2Channel.SetDocGuid(this.Big2Doc, this.SessionItems);
                this.Prepare();

                // Reached only if Prepare did not throw; an exception skips the hash and goes to
                // SetError.
                Big2Channel.SetHashValue(this.Big2Doc.Body.Simple.Tx, this.SessionItems);
            }
            catch (System.Exception e)
            {
                Big2Utility.SetError(this.Big2Doc, e);
            }
        }
        /// <summary>
        /// Runs the execute phase after the common checks plus the exec and approval header checks.
        /// It has no document type check of its own; TerminalTypeRoleAndAuthCheck inside Execute
        /// throws for non-Simple documents.
        /// </summary>
        internal void PerformExec()
        {
            try
            {
                Big2Channel.CheckLicense(this.Big2Doc, this.SessionItems);

                Big2Channel.SessionCommonCheck(this.SessionItems);
                Big2Channel.HeaderCommonCheck(this.Big2Doc, this.SessionItems);
                Big2Channel.HeaderExecCheck(this.Big2Doc, this.SessionItems);
                Big2Channel.SetDocGuid(this.Big2Doc, this.SessionItems);
                Big2Channel.HeaderApproveCheck(this.Big2Doc);
                this.Execute();
            }
            catch (System.Exception e)
            {
                Big2Utility.SetError(this.Big2Doc, e);
            }
        }
        /// <summary>
        /// Prepares and then, unless the document is prepare-only, executes in the same call. The
        /// execute step runs only when the prepare result is OK.
        /// </summary>
        internal void PreExecute()
        {
            try
            {
                Big2Channel.CheckLicense(this.Big2Doc, this.SessionItems);

                if (this.Big2Doc.Header.DocType != EnumBig2DocType.Simple)
                    throw new Big2Exception("Sys-PreDocType", "Prepare is only Simple Doc Type [" + this.Big2Doc.Header.DocType.ToString() + "]");

                Big2Channel.SessionCommonCheck(this.SessionItems);
                Big2Channel.HeaderCommonCheck(this.Big2Doc, this.SessionItems);
                Big2Channel.HeaderPreCheck(this.Big2Doc);
                // ProcType is set to Pre before Prepare, so TerminalTypeRoleAndAuthCheck takes its
                // approval-building branch rather than the Exec AppId check.
                this.Big2Doc.Header.ProcType = EnumBig2ProcType.Pre;
                this.Prepare();
                if (Big2Utility.IsOK(this.Big2Doc))
                {
                    if (Big2Channel.IsPrepareOnly(this.Big2Doc))
                    {
                        Big2Channel.SetHashValue(this.Big2Doc.Body.Simple.Tx, this.SessionItems);
                    }
                    else
                    {
                        // Clears the prepare result so the document carries only Execute's result.
                        // ReqType goes back to Request because Prepare set it to Response.
                        this.Big2Doc.Header.Result = null;
                        this.Big2Doc.Header.ProcType = EnumBig2ProcType.Exec;
                        this.Big2Doc.Header.ReqType = EnumBig2ReqType.Request;
                        Big2Channel.SetDocGuid(this.Big2Doc, this.SessionItems);
                        this.Execute();
                    }
                }
            }
            catch (System.Exception e)
            {
                Big2Utility.SetError(this.Big2Doc, e);
            }
        }
        /// <summary>
        /// Opens a database object, attaches it to the document, starts a transaction and tracing,
        /// checks the company and terminal type roles, and hands the document to the transaction
        /// manager. No commit is made here; the object is closed in the finally block.
        /// </summary>
        internal void Prepare()
        {
            string tracingId = null;
            try
            {
                Big2CommonUtility.CreateBig2DBObject(Big2Doc, this);
                this.Big2Doc.Big2DBObject = dbObject;
                dbObject.BeginTransaction();
                dbObject.IsTrace = this.Big2Doc.Header.IsTrace;
                // SessionInit and Login always set HashWeight, so this key is present for any
                // session created through this class.
                dbObject.HashWeight = this.SessionItems["HashWeight"].ToString();
                tracingId = dbObject.TraceStart("Channel", "Prepare");
                this.UserEnableCheck(this.Big2Doc, this.SessionItems, dbObject);
                this.TerminalTypeRoleAndAuthCheck(Big2Doc, dbObject);
                Big2TransactionManager.Prepare(this.Big2Doc, dbObject);
                this.Big2Doc.Header.ReqType = EnumBig2ReqType.Response;
            }
            finally
            {
                if (dbObject != null)
                {
                    // tracingId is still null if a step before TraceStart threw.
                    dbObject.TraceEnd(tracingId);
                    dbObject.Close();
                }
            }
        }
        /// <summary>
        /// Same set-up and checks as Prepare, but runs the transaction and commits only when the
        /// result code is 00000000. UpdateTable is called after the commit decision in either case.
        /// </summary>
        internal void Execute()
        {
            string tracingId = null;
            try
            {
                Big2CommonUtility.CreateBig2DBObject(Big2Doc, this);
                dbObject.BeginTransaction();
                dbObject.IsTrace = this.Big2Doc.Header.IsTrace;
                dbObject.HashWeight = this.SessionItems["HashWeight"].ToString();
                tracingId = dbObject.TraceStart("Channel", "Execute");
                this.UserEnableCheck(this.Big2Doc, this.SessionItems, dbObject);
                this.TerminalTypeRoleAndAuthCheck(Big2Doc, dbObject);
                Big2TransactionManager.Execute(this.Big2Doc, dbObject);
                this.Big2Doc.Header.ReqType = EnumBig2ReqType.Response;
                // Example: result code 00000000 commits; any other code reaches Close without a
                // commit.
                if (this.Big2Doc.Header.Result.Code == "00000000") dbObject.Commit();
                dbObject.UpdateTable();
            }
            finally
            {
                if (dbObject != null)
                {
                    dbObject.TraceEnd(tracingId);
                    this.dbObject.Close();
                }
            }
        }
        /// <summary>
        /// Requires exactly one SYSCO row for the document's CoId and a status accepted by
        /// IsEnableSTATUSCD; it checks the company, not an individual user.
        /// </summary>
        internal void UserEnableCheck(Big2Document newDoc, System.Collections.Generic.Dictionary<string, object> sessionItems, Big2DBObject dbObject)
        {
            System.Collections.Generic.Dictionary<string, object> parmList = new System.Collections.Generic.Dictionary<string, object>();
            parmList.Add("COID", newDoc.Header.CoId);
            System.Data.DataTable coInfo = dbObject.SysDBIO.ExecuteQueryUseCacheNonTx("SYSCO", "SelectKey1", parmList);
            if (coInfo == null || coInfo.Rows.Count != 1)
            {
                throw new Big2Exception("Sys-CoNotFound", "Company Id Not Found  Error");
            }
            System.Data.DataRow row = coInfo.Rows[0];
            if (!Big2CommonUtility.IsEnableSTATUSCD(row["STATUSCD"].ToString()))
                throw new Big2Exception("Sys-CoStatus", "Company is status Error");
        }
        /// <summary>
        /// Loads the roles of this terminal type and asks CheckAuthRole for the auth type of the
        /// transaction's job and tx. D denies unless the job is Sys, A requires approval handling,
        /// and any other value passes. Documents that are not Simple are rejected.
        /// </summary>
        internal void TerminalTypeRoleAndAuthCheck(Big2Document newDoc, Big2DBObject dbObject)
        {
            System.Collections.Generic.Dictionary<string, Big2Role> userAuthRoles = null;
            userAuthRoles = Big2RoleManager.GetTerminalTypeRoles(this.Big2Doc.Header.CoId, this.TerminalTypeId, dbObject.SysDBIO);
            if (newDoc.Header.DocType == EnumBig2DocType.Simple)
            {
                Big2Tx tx = newDoc.Body.Simple.Tx;
                string authType = Big2RoleManager.CheckAuthRole(newDoc.Header.CoId, tx.Control.JobId, tx.Control.TxId, userAuthRoles, dbObject.SysDBIO);
                // Example: D for job Sys passes, while D for any other job throws Sys-UserAuth.
                if (authType == "D" && tx.Control.JobId != "Sys")
                    throw new Big2Exception("Sys-UserAuth", "Job[" + tx.Control.JobId + "] Tx[" + tx.Control.TxId + "]");
                if (authType == "A")
                {
                    string oAuthUseType, relTaskDirectEditAbleYn, useTypeOpinion, useTypeAppLine, useTypeAttachFile;
                    string appId = Big2ApproveManager.GetProcessIdWithUseType(newDoc.Header.CoId, tx.Control.JobId, tx.Control.TxId, dbObject.SysDBIO,
                        out oAuthUseType, out relTaskDirectEditAbleYn, out useTypeOpinion, out useTypeAppLine, out useTypeAttachFile);
                    // Under Exec, the header must already carry an approval whose AppId equals the
                    // configured process id; a missing approval fails the same way as a different
                    // id.
                    if (newDoc.Header.ProcType == EnumBig2ProcType.Exec)
                    {
                        if (newDoc.Header.Approve == null || newDoc.Header.Approve.AppId != appId)
                            throw new Big2Exception("Sys-MismatchAppId", "Job[" + tx.Control.JobId + "] Tx[" + tx.Control.TxId + "]");
                    }
                    else
                    {
                        Big2Approve approve = new Big2Approve(newDoc);
                        // Enum.Parse ignores case but throws ArgumentException for a name that is
                        // not in EnumBig2UseType.
                        approve.RelTaskUseType = (EnumBig2UseType)Enum.Parse(typeof(EnumBig2UseType), oAuthUseType, true);
                        approve.IsRelTaskDirectEditAble = (relTaskDirectEditAbleYn == "Y" ? true : false);
                        approve.OpinionUseType = (EnumBig2UseType)Enum.Parse(typeof(EnumBig2UseType), useTypeOpinion, true);
                        approve.AppLineUseType = (EnumBig2UseType)Enum.Parse(typeof(EnumBig2UseType), useTypeAppLine, true);
                        approve.AttachFileUseType = (EnumBig2UseType)Enum.Parse(typeof(EnumBig2UseType), useTypeAttachFile, true);
                        tx.Control.Approve = approve;
                        approve.AppId = appId;

                    }
                }
            }
            else
                throw new Big2Exception("Sys-DocType");
        }
        /// <summary>
        /// Brings the transaction data in line with the job's format. Each template table and
        /// column is added if missing, with its type taken from the template. Existing tables,
        /// columns and extra client data are kept, and the default table gets at least one row.
        /// Example: template table T with columns A and B plus request table T with only A results
        /// in B being added.
        /// </summary>
        internal virtual void TxDataCheck(Big2Document newDoc)
        {
            try
            {
                Big2CommonUtility.CreateBig2DBObject(Big2Doc, this);
                Big2DBIO sysIO = new Big2DBIO("Sys", this.dbObject);

                Big2Tx tx = newDoc.Body.Simple.Tx;
                Big2JobFormatTx jobTxFormatList = Big2JobFormatManager.GetJobFormatTx(tx.Control.JobId, tx.Control.TxId, sysIO);
                System.Data.DataSet txDataList = jobTxFormatList.MakeDataSet();
                // Renaming first lets data sent under DEFAULT_TABLE be found under the format's
                // DefTableId name by the merge loop and by the lookup below.
                if (tx.Data.Tables.Contains("DEFAULT_TABLE"))
                    tx.Data.Tables["DEFAULT_TABLE"].TableName = jobTxFormatList.DefTableId;
                foreach (System.Data.DataTable txDataTable in txDataList.Tables)
                {
                    System.Data.DataTable destTable = null;
                    if (tx.Data.Tables.Contains(txDataTable.TableName))
                        destTable = tx.Data.Tables[txDataTable.TableName];
                    else
                    {
                        destTable = new System.Data.DataTable(txDataTable.TableName);
                        tx.Data.Tables.Add(destTable);
                    }
                    foreach (System.Data.DataColumn col in txDataTable.Columns)
                    {
                        if (!destTable.Columns.Contains(col.ColumnName))
                        {
                            destTable.Columns.Add(new System.Data.DataColumn(col.ColumnName, col.DataType));
                        }
                    }
                }
                System.Data.DataTable defTable = tx.Data.Tables[jobTxFormatList.DefTableId];
                // An empty default table gets one blank row, so it never leaves here with zero
                // rows.
                if (defTable.Rows.Count < 1) defTable.Rows.Add(defTable.NewRow());
            }
            finally
            {
                if (dbObject != null)
                {
                    this.dbObject.Close();
                }
            }
        }
        /// <summary>
        /// Process-wide session store keyed by terminal type id, then terminal id. Entries are
        /// added here and never removed. SetSessionItems locks this dictionary, while
        /// GetUserSession and SetUserSession lock the per-terminal dictionaries instead.
        /// </summary>
        static System.Collections.Generic.Dictionary<string, System.Collections.Generic.Dictionary<string, System.Collections.Generic.Dictionary<string, object>>> _SessionItems = new System.Collections.Generic.Dictionary<string, System.Collections.Generic.Dictionary<string, System.Collections.Generic.Dictionary<string, object>>>();
    }
}
