/*
 * Implements the client side of the database wire protocol over one TbStream: connecting and
 * logging on, running statements and array batches, fetching rows, reading and writing LOBs and
 * LONG values, XA transaction branches, and direct path loading. Most operations follow one
 * pattern: lock the stream, write a request through TbMsgSend or the stream's MsgWriter, read one
 * reply with readMsg, and switch on its type. An EREPLY becomes an exception and an unexpected
 * type becomes a protocol error. createStream must run before logon, which walks the connect,
 * authenticate and session handshake and stores the server and session data on the
 * BrisaniaConnection. The DataTypeConverter taken from that connection does all encoding and
 * decoding, the isXa and isLocalTx flags switch execution to commit mode 0, and close releases the
 * stream and resets the connection.
 */
using System;
using System.Text;
using System.IO;
using System.Data;
using Brisania.DataAccess.Client;
using ixnefen.msg.common;
using ixnefen.msg;
using ixnefen.err;
using ixnefen.data;
using ixnefen.data.charset;
using ixnefen.data.lob;
using ixnefen.data.binder;
using ixnefen.util;
using ixnefen.rset;
using ixnefen.tx;
using ixnefen.dpl;
using ixnefen.dbconst;

namespace ixnefen.comm
{
    /// <summary>
    /// This class provides BrisaniaConnection with Communication layer
    /// </summary>
    public class IxneFenType4 : IxneFen, TbBlobAccessor, TbLobAccessor, TbClobAccessor
    {
        /// <summary>
        /// The connection this transport serves. It supplies host, port, credentials and the type
        /// converter, and it receives server and session data during logon. close() resets it and
        /// sets it to null.
        /// </summary>
        public BrisaniaConnection conn;

        /// <summary>
        /// The single socket stream, used as the lock object for almost every request/reply
        /// exchange, so one thread's request and the reply read for it cannot interleave with
        /// another thread's traffic. It is null before createStream and after close.
        /// </summary>
        public TbStream stream;

        /// <summary>
        /// Converter shared with the connection. logonConnectReply sets its server charsets, and
        /// after that it is used for column metadata, LOB character conversion and LONG decoding.
        /// </summary>
        public DataTypeConverter typeConverter;

        public BrisaniaDataReader dr;

        private bool logonWithNewPassword;

        /// <summary>
        /// Set by xaOpen and cleared by xaEnd. While it is true, executeDirect and processExecute
        /// send commit mode 0 instead of 1.
        /// </summary>
        internal bool isXa = false;

        /// <summary>
        /// Same effect on the commit mode as isXa, controlled through the isLocalTX property.
        /// </summary>
        internal bool isLocalTx = false;

        public override bool isXA()
        {
            return isXa;
        }

        public override bool isLocalTX
        {
            get
            {
                return isLocalTx;
            }
            set
            {
                isLocalTx = value;
            }
        }

        public override TbStream Stream
        {
            get
            {
                return stream;
            }
        }

        private string currentSql = null;

        protected internal override BrisaniaConnection BrisaniaConnection
        {
            get
            {
                return conn;
            }
        }

        public override bool LogonWithNewPassword
        {
            set
            {
                logonWithNewPassword = value;
            }
        }

        /// <summary>
        /// Initialize a newly created instance of IxneFen 
        /// </summary>
        public IxneFenType4()
        {
            if (Debug.TRACE)
                Debug.logMethod("IxneFenType4", (object[])null);
        }

        /// <summary>
        /// Initialize a newly created instance of IxneFen
        /// </summary>
        /// <param name="conn">Value of BrisaniaConnection</param>
        public IxneFenType4(BrisaniaConnection conn)
        {
            if (Debug.TRACE)
                Debug.logMethod(GetType().Name, new object[] { 
                    System.Reflection.MethodBase.GetCurrentMethod().Name, conn });

            // The converter reference is taken from conn here, so conn must be non-null. The
            // parameterless constructor leaves conn and typeConverter null, and createStream would
            // then fail when it reads conn.Info.
            this.conn = conn;
            this.typeConverter = conn.TypeConverter;
        }

        /// <summary>
        /// Create a stream, use connection information.
        /// </summary>
        public override void createStream()
        {
            if (Debug.TRACE)
                Debug.logMethod(GetType().Name, new object[] { 
                    System.Reflection.MethodBase.GetCurrentMethod().Name});
            
            // The loop body runs once: each branch either breaks after building a TbStream from
            // the host and port in conn.Info, or rethrows. Convert.ToInt32 parses the port, so a
            // non-numeric port raises a FormatException before any socket work.
            while (true)
            {
                // When a stream already exists, the replacement is built while holding the old
                // stream's lock. A thread in the middle of an exchange on the old stream therefore
                // finishes before the field changes.
                if (stream != null)
                {
                    lock (stream)
                    {
                        try
                        {
                            stream = new TbStream(
                                conn.Info.Host,
                                Convert.ToInt32(conn.Info.Port),
                                typeConverter);
                            break;
                        }
                        catch (Exception e)
                        {
                            if (Debug.TRACE)
                                Debug.log("IxneFen.createStream (FAILED TO CONNECT " +
                                    conn.Info.Host + ":" + conn.Info.Port + ")");
                            throw e;
                        }
                    }
                }
                else
                {
                    // First connection: only BrisaniaException is caught for tracing, and other
                    // exception types propagate without a trace line.
                    try
                    {
                        stream = new TbStream(
                            conn.Info.Host,
                            Convert.ToInt32(conn.Info.Port),
                            typeConverter);
                    }
                    catch (BrisaniaException)
                    {
                        if (Debug.TRACE)
                            Debug.log("IxneFen.createStream (FAILED TO CONNECT " +
                                conn.Info.Host + ":" + conn.Info.Port + ")");
                        throw;
                    }
                    break;
                }

            }
            if (Debug.TRACE)
                Debug.log("IxneFen.createStream (CONNECTED TO " +
                    conn.Info.Host + ":" + conn.Info.Port + ")");
        }

        /// <summary>
        /// Logon
        /// logon includes the following procedure
        /// authentication step1, setting client information, 
        /// authentication step2 with identification, session key exchange
        /// </summary>
        public override void logon()
        {
            if (Debug.TRACE)
                Debug.logMethod(GetType().Name, new object[] { 
                    System.Reflection.MethodBase.GetCurrentMethod().Name});

            // Handshake loop in which the server speaks first. CONNECT_REPLY stores server info
            // and triggers the phase-one auth request, then the loop reads again. SESS_INFO_REPLY
            // stores the session data and ends logon. EREPLY throws an authentication failure.
            // stream must already be set by createStream, because lock on a null reference throws.
            lock (this)
            {

                while (true)
                {
                    lock (stream)
                    {
                        TbMsg msg = stream.readMsg();

                        switch (msg.MsgType)
                        {
                            case MTYPE.CONNECT_REPLY:

                                // logonConnectReply either returns true or throws, for example
                                // when the server's protocol major version is below 2.
                                if (!logonConnectReply((TbMsgConnectReply)msg))
                                {
                                    return;
                                }

                                logonAuthRequest();
                                continue;

                            case MTYPE.SESS_INFO_REPLY:
                                logonSessInfoReply((TbMsgSessInfoReply)msg);

                                return;

                            case MTYPE.EREPLY:
                                logonEreply(msg);

                                return;

                            // throwProtocolError always throws, so an unknown message type ends
                            // logon with an exception.
                            default:
                                throwProtocolError(msg.MsgType);

                                continue;
                        }
                    }
                }
            }
        }

        private void logonAuthRequest()
        {
            if (Debug.TRACE)
                Debug.logMethod(GetType().Name, new object[] { 
                    System.Reflection.MethodBase.GetCurrentMethod().Name });

            // Credentials and the target database come from the connection info. When DbName is
            // set it is sent, and ServiceName goes in the same position only when DbName is null.
            string username = conn.Info.UserId;
            string password = conn.Info.Password;
            string dbname = conn.Info.DbName;
            string service = conn.Info.ServiceName;

            string applicationName = AppDomain.CurrentDomain.FriendlyName;
            string osuser = System.Environment.UserName;
            string machine = System.Environment.MachineName;

            // Seven client-info slots are allocated and five are filled. The other two stay
            // default-constructed, and because the count handed to AUTH_REQ_WITH_VER is
            // clntInfoArr.Length, all seven are passed on.
            TbClntInfoParam[] clntInfoArr = new TbClntInfoParam[7];
            for (int i = 0; i < 7; i++)
            {
                clntInfoArr[i] = new TbClntInfoParam();
            }
            // The client details are the process id, the application domain name, a null third
            // value, the OS user name and the machine name.
            clntInfoArr[0].set_Renamed(TbClntInfoParam.CLNT_SPID, System.Diagnostics.Process.GetCurrentProcess().Id.ToString());
            clntInfoArr[1].set_Renamed(TbClntInfoParam.CLNT_SAID, applicationName);

            clntInfoArr[2].set_Renamed(TbClntInfoParam.CLNT_PMID, null);
            clntInfoArr[3].set_Renamed(TbClntInfoParam.CLNT_TID, osuser);
            clntInfoArr[4].set_Renamed(TbClntInfoParam.CLNT_CID, machine);

            // ready for nls param
            int nlsParamCnt = 0;
            // Eleven NLS slots are allocated and the first eight are given names. Only language
            // and time zone receive values, taken from the current thread culture and the local
            // standard time zone name. nlsParamCnt, still 0, is passed as its own argument beside
            // nlsParamArr.Length, which is 11.
            TbNlsParam[] nlsParamArr = new TbNlsParam[11];
            for (int i = 0; i < 11; i++)
            {
                nlsParamArr[i] = new TbNlsParam();
            }
            nlsParamArr[0].set_Renamed(TbNlsParam.NLS_DATE_FMT, null);
            nlsParamArr[1].set_Renamed(TbNlsParam.NLS_TIMESTAMP_FMT, null);
            nlsParamArr[2].set_Renamed(TbNlsParam.NLS_TIMESTAMP_TZ_FMT, null);
            nlsParamArr[3].set_Renamed(TbNlsParam.NLS_TERRITORY, null);
            nlsParamArr[4].set_Renamed(TbNlsParam.NLS_LAGUAGE, CharsetMetaData.getNLSLanguage(System.Threading.Thread.CurrentThread.CurrentCulture));
            nlsParamArr[5].set_Renamed(TbNlsParam.NLS_SORT, null);
            nlsParamArr[6].set_Renamed(TbNlsParam.NLS_COMP, null);
            nlsParamArr[7].set_Renamed(TbNlsParam.NLS_TIME_ZONE, ZoneInfo.convertStandardTimeZoneID(TimeZone.CurrentTimeZone.StandardName));

            if (Debug.TRACE)
                Debug.logMethod("Auth args", new object[]{
                    username, 
                    dbname,
                    clntInfoArr[0].clntParamVal,
                    clntInfoArr[1].clntParamVal,
                    clntInfoArr[2].clntParamVal,
                    clntInfoArr[3].clntParamVal,
                    clntInfoArr[4].clntParamVal,
                    nlsParamArr[0].nlsParamVal,
                    nlsParamArr[1].nlsParamVal,
                    nlsParamArr[2].nlsParamVal,
                    nlsParamArr[3].nlsParamVal,
                    nlsParamArr[4].nlsParamVal,
                    nlsParamArr[5].nlsParamVal,
                    nlsParamArr[6].nlsParamVal,
                    nlsParamArr[7].nlsParamVal} );

            // Sends the phase-one auth request with the protocol minor version and the time zone
            // region id. No reply is read here: the logon loop reads the next message.
            if (dbname != null)
                TbMsgSend.AUTH_REQ_WITH_VER(
                    stream,
                    TbMsgAuthRequest.PHASE_ONE,
                    DBConst.PROTOCOL_MINOR,
                    nlsParamCnt,
                    username,
                    dbname,
                    password,
                    clntInfoArr.Length,
                    clntInfoArr,
                    nlsParamArr.Length,
                    nlsParamArr,
                    TbMsgAuthRequest.TIMEZONE_RGN_ID);
            else
                TbMsgSend.AUTH_REQ_WITH_VER(
                    stream,
                    TbMsgAuthRequest.PHASE_ONE,
                    DBConst.PROTOCOL_MINOR,
                    nlsParamCnt,
                    username,
                    service,
                    password,
                    clntInfoArr.Length,
                    clntInfoArr,
                    nlsParamArr.Length,
                    nlsParamArr,
                    TbMsgAuthRequest.TIMEZONE_RGN_ID);
        }

        /// <summary>
        /// Disconnect from brisania server
        /// </summary>
        public override void close()
        {
            // The stream is closed under its own lock, so an exchange already in progress finishes
            // first. The inner null check covers a thread that closed it while this one waited. A
            // TbOdpException from closing is swallowed so the connection is still reset.
            try
            {
                if (stream != null)
                {
                    lock (stream)
                    {
                        if (stream != null)
                        {
                            stream.close();
                            stream = null;
                        }
                    }
                }
            }
            catch (TbOdpException)
            {
            }
            // The connection is reset and detached. After close both stream and conn are null, so
            // any later exchange through this object fails.
            if (conn != null)
            {
                conn.reset();
                conn = null;
            }
        }

        public override TbOdpException getErrorMessage(int code, TbMsg reply)
        {
            // Callers pass only EREPLY messages, because the reply is cast to TbMsgEreply. A flag
            // of int.MinValue is handled as a disconnect: close() runs before the exception is
            // built, which also nulls conn and stream. The exception is returned, not thrown, so
            // the caller decides whether to throw it.
            TbMsgEreply msg = (TbMsgEreply)reply;
            if (msg.flag == int.MinValue)
            {
                if (Debug.TRACE)
                    Debug.log("IxneFen.getErrorMessage (DISCONNECTED)");

                close();
            }
            return msg.getException(code);
        }

        private void logonEreply(TbMsg msg)
        {
            if (Debug.TRACE)
                Debug.logMethod(GetType().Name, new object[] { 
                    System.Reflection.MethodBase.GetCurrentMethod().Name, conn, msg });

            ConnectionInfo connInfo = conn.Info;

            // Every error during logon surfaces as the exception built with the
            // authentication-failure code.
            TbOdpException e = getErrorMessage(TbError.SVR_AUTHENTICATION_FAIL, msg);
            throw e;
        }

        private void logonSessInfoReply(TbMsgSessInfoReply msg)
        {
            if (Debug.TRACE)
                Debug.logMethod(GetType().Name, new object[] { 
                    System.Reflection.MethodBase.GetCurrentMethod().Name, conn, msg });

            // Stores the server's session id and serial number, which dumpCallStack later reads
            // through conn.SessionId, plus the NLS date and timestamp formats the server reports.
            conn.SessionId = msg.sessionId;
            conn.SerialNo = msg.serialNo;
            conn.NLSDate = msg.nlsData[TbMsgSessInfoReply.NLS_DATE_FMT].nlsParamVal;
            conn.NLSTimestamp = msg.nlsData[TbMsgSessInfoReply.NLS_TIMESTAMP_FMT].nlsParamVal;
        }
        
        private bool logonConnectReply(TbMsgConnectReply reply)
        {
            if (Debug.TRACE)
                Debug.logMethod(GetType().Name, new object[] { 
                    System.Reflection.MethodBase.GetCurrentMethod().Name, conn, reply });

            // Servers reporting a protocol major version below 2 are rejected before any
            // connection state is changed.
            if (reply.protocolMajor < 2)
            {
                throw TbError.newSQLException(TbError.UNSUPPORTED_SVR_VERSION);
            }

            // ServerInfo is stored on the connection before setCharset reads the connection's
            // server charsets. From then on every encode and decode in this class uses those
            // charsets. setMaxDFRCharCount is called only after they are known.
            ServerInfo serverInfo = new ServerInfo(reply.charset,
                reply.ncharset,
                reply.svrIsBigendian,
                reply.svrIsNanobase,
                reply.TBMajor,
                reply.TBMinor,
                reply.TBProductName,
                reply.TBProductVersion,
                reply.protocolMajor,
                reply.protocolMinor);
            conn.ServerInfo = serverInfo;
            conn.MthrPid = reply.mthrPid;
            typeConverter.setCharset(conn.ServerCharSet, conn.ServerNCharSet);
            conn.setMaxDFRCharCount();

            return true;
        }

        public override void closeCursor(TbResultSet rs, int cursorId)
        {
            if (Debug.TRACE)
                Debug.logMethod("IxneFen.closeCursor", new object[] {
                    conn, Convert.ToString(cursorId) });

            // Sends the close-cursor request and waits for its reply under one lock. OK is
            // accepted, EREPLY throws with the close-cursor code, and any other type is a protocol
            // error.
            lock (stream)
            {
                TbMsgSend.CLOSE_CSR(stream, cursorId);

                TbMsg msg = stream.readMsg();

                switch (msg.MsgType)
                {
                    case MTYPE.OK_REPLY:
                        justOKReply((TbMsgOkReply)msg);
                        break;

                    case MTYPE.EREPLY:
                        throwEreply(TbError.SVR_CLOSE_CURSOR_FAIL, msg);
                        break;

                    default:
                        throwProtocolError(msg.MsgType);
                        break;

                }
            }
        }

        public override int executeDirect(BrisaniaCommand stmt, string sql)
        {
            int updateCnt = -1;
            int clob2Blob = 0;
            int commitMode;

            if (Debug.TRACE)
                Debug.logMethod("IxneFen.executeDirect", new object[] { conn, stmt });

            // commitMode is 1 only when autocommit is on and neither an XA branch nor a local
            // transaction is active, and 0 otherwise. Example: autocommit on with isLocalTx true
            // gives 0.
            if ((conn.getAutoCommit() == false) || isXa || isLocalTx)
            {
                commitMode = 0;
            }
            else
            {
                commitMode = 1;
            }

            lock (stream)
            {
                // One EXECDIR request carries the commit mode, the command's prefetch size and the
                // SQL text. The type of the single reply decides the return value.
                TbMsgSend.EXECDIR(stream, commitMode, stmt.PreFetchSize, sql);

                TbMsg msg = stream.readMsg();

                switch (msg.MsgType)
                {
                    // A plain OK returns TbStatement.OBJECT_STATEMENT for PSM statements and the
                    // uninitialized update count for others.
                    case MTYPE.OK_REPLY:
                        justOKReply((TbMsgOkReply)msg);

                        if (TbSQLTypeScanner.isPSMStmt(stmt.SqlType))
                        {
                            updateCnt = TbStatement.OBJECT_STATEMENT;
                        }
                        else
                        {
                            updateCnt = DmiConstants.UNINIT_UPDATECNT;
                        }

                        break;

                    // CLIENT_SYNC reports 0 affected rows.
                    case MTYPE.CLIENT_SYNC:
                        updateCnt = 0;
                        break;

                    // A count reply attaches a BrisaniaDataReader to the command and returns the
                    // count rebuilt from two 32-bit halves.
                    case MTYPE.EXECUTE_FETCH_COUNT_REPLY:
                        updateCnt = executeCountReply(
                            stmt, (TbMsgExecuteCountReply)msg);
                        break;

                    case MTYPE.EXECUTE_DIRECT_NONPL_REPLY:
                    case MTYPE.EXECUTE_DIRECT_PL_REPLY:
                        updateCnt = DmiConstants.UNINIT_UPDATECNT;
                        break;

                    // A prefetch reply carries the first rows with it, and they become the
                    // command's data reader.
                    case MTYPE.EXECUTE_DIRECT_FETCH_REPLY:
                        updateCnt = executePrefetchReply(
                            stmt, (TbMsgExecutePrefetchReply)msg);
                        break;

                    // Runs inside this lock. An INVALID_PPID error re-runs executeDirect on the
                    // same thread, which can re-enter the lock, and any other error is thrown.
                    case MTYPE.EREPLY:
                        updateCnt = executeDirectEreply(stmt, sql, msg);
                        break;

                    default:
                        throwProtocolError(msg.MsgType);

                        break;

                }
            }
            return updateCnt;
        }


        public override void executeCancel(int sessionId, int serialNo)
        {
            if (Debug.TRACE)
                Debug.logMethod("IxneFen.executeCancel", new object[] { 
                    conn, sessionId, serialNo });

            if (Debug.TRACE)
                Debug.logMethod("IxneFen.executeCancel", new object[] { 
                    currentSql, conn, sessionId, serialNo });

            // The cancel request is written without taking the stream lock and no reply is read
            // here. It can therefore be issued while another thread holds the lock waiting on an
            // execute reply.
            TbMsgSend.STMTCANCEL(stream, sessionId, serialNo, 0);
        }

        public override int prepareExecute(BrisaniaCommand stmt, string sql, int rowIndex)
        {
            int returnValue = 0;

            if (Debug.TRACE)
                Debug.logMethod("IxneFen.prepareExecute", new object[] { 
                    conn, stmt, sql, rowIndex });

            // processExecute writes and flushes the request by SQL text, because havePPID is false
            // here. The reply is read under the same lock, so no other exchange can come between
            // them.
            lock (stream)
            {
                processExecute(stmt, sql, rowIndex, false);

                TbMsg msg = stream.readMsg();

                switch (msg.MsgType)
                {
                    // OK returns 1 for a PSM statement and 0 otherwise.
                    case MTYPE.OK_REPLY:
                        justOKReply((TbMsgOkReply)msg);

                        if (TbSQLTypeScanner.isPSMStmt(stmt.SqlType))
                        {
                            returnValue = 1;
                        }
                        else
                        {
                            returnValue = 0;
                        }

                        break;

                    case MTYPE.CLIENT_SYNC:
                        returnValue = 0;

                        break;

                    // Count, prefetch, result-set and PSM-prefetch replies each carry a PPID,
                    // which is copied onto the command before the reply is handled. The helper's
                    // return value becomes this method's result.
                    case MTYPE.EXECUTE_FETCH_COUNT_REPLY:
                        TbMsgExecuteCountReply executeCntMsg =
                            (TbMsgExecuteCountReply)msg;

                        stmt.PPID = executeCntMsg.ppid;
                        returnValue = executeCountReply(stmt, executeCntMsg);

                        break;

                    case MTYPE.EXECUTE_FETCH_PL_REPLY:
                        TbMsgExecutePrefetchReply execPrefetchMsg =
                            (TbMsgExecutePrefetchReply)msg;

                        stmt.PPID = execPrefetchMsg.ppid;
                        returnValue = executePrefetchReply(stmt, execPrefetchMsg);
                        break;

                    case MTYPE.EXECUTE_RSET_REPLY:
                        TbMsgExecuteRsetReply execRsetMsg = 
                            (TbMsgExecuteRsetReply)msg;

                        stmt.PPID = execRsetMsg.ppid;
                        returnValue = executeRsetReply(stmt, execRsetMsg);

                        break;

                    // NEED_DATA starts the put-data exchange for deferred parameters.
                    // executeNeedDataReply reads every further reply itself and returns the final
                    // result.
                    case MTYPE.EXECUTE_NEED_DATA_REPLY:

                        returnValue = executeNeedDataReply(msg, stmt, rowIndex);
                        break;

                    // Both procedure-call reply types copy their out values into the command's
                    // non-input parameters by position.
                    case MTYPE.EXECUTE_PL_REPLY:
                        TbMsgExecutePsmReply psmMsg = (TbMsgExecutePsmReply)msg;

                        returnValue = executeCallReply(
                            stmt, rowIndex, psmMsg.paramData);

                        break;

                    case MTYPE.EXECUTE_FETCH_PL_FETCH_REPLY:
                        TbMsgExecutePsmPrefetchReply psmPrefetchMsg =
                            (TbMsgExecutePsmPrefetchReply)msg;

                        stmt.PPID = psmPrefetchMsg.ppid;
                        returnValue = executePsmPrefetchReply(
                            stmt, rowIndex, psmPrefetchMsg);

                        break;

                    case MTYPE.ORA_PL_REPLY:
                        TbMsgExecuteCallReply callMsg = (TbMsgExecuteCallReply)msg;

                        returnValue = executeCallReply(
                            stmt, rowIndex, callMsg.paramData);

                        break;

                    // A UDT reply assigns whole associative-array out values to the non-input
                    // parameters.
                    case MTYPE.EXECUTE_UDT_PL_REPLY:
                        TbMsgExecuteUdtPsmReply udtPsmMsg =
                            (TbMsgExecuteUdtPsmReply)msg;

                        returnValue = executeUdtPsmReply(
                            stmt, rowIndex, udtPsmMsg);

                        break;

                    case MTYPE.EREPLY:
                        throwEreply(TbError.SVR_EXECUTE_FAIL, msg);

                        break;

                    default:
                        throwProtocolError(msg.MsgType);
                        break;

                }
            }
            return returnValue;
        }


        public override int[] prepareBatchExecute(
            BrisaniaCommand stmt, string sql, int startIndex, int endIndex, int flag)
        {
            if (Debug.TRACE)
                Debug.logMethod("IxneFen.batchUpdate", new object[] { 
                    conn, stmt, Convert.ToString(startIndex), 
                    Convert.ToString(endIndex), Convert.ToString(flag)});

            int protocolBindFlags;
            int metaPos;
            int dataPos;

            int batchCnt = 0;
            // Each row carries totalBindCnt parameter values, and there are batchTotal rows in
            // all. Every row is serialized into one growing message that is flushed in pieces once
            // it passes BATCH_SEND_SIZE.
            int totalBindCnt = stmt.RealBindParamCount;
            int batchTotal = stmt.ArrayBindCount;
            bool isFirstBatch = true;

            // The incoming flag is replaced with these two bits. batchUpdateFlush adds the
            // remote-commit and continuation bits for each piece.
            flag = (TbStatement.ALLOW_VARIOUS_ARRAY_PARAMS |
                TbStatement.ALLOW_DUP_BINDS_ON_PS);

            lock (stream)
            {
                /* 1. 프로토콜 메타 정보를 기록*/
                TbStreamDataWriter curWriteBuf = stream.MsgWriter;
                // The message begins with the message type, a zero int, a zero long and then the
                // padded SQL text. A null SQL string is sent as empty.
                stream.startWritingPacketData();

                curWriteBuf.writeInt(TbMsgHeader.TB_TX_EXEC_BIND, 4);
                curWriteBuf.writeInt(0, 4);
                curWriteBuf.writeLong(0, 8);                                       // for DWF
                curWriteBuf.writeLenAndDBEncodedPadString((sql != null) ? sql : "");

                // metaPos marks a 20-byte block reserved for five ints that batchUpdateFlush
                // writes once a piece's row count is known: total rows, rows in this piece,
                // parameters per row, flags, and rows times parameters.
                metaPos = curWriteBuf.BufferedDataSize;
                curWriteBuf.makeBufferAvailable(20);
                curWriteBuf.moveOffset(20);

                // dataPos is where row data starts. After each flush the writer is rewound here,
                // so the header, SQL and reserved block are reused for the next piece.
                dataPos = curWriteBuf.BufferedDataSize;
                /* 2. 바인드 변수에 바인드된 값을 기록 */
                for (int i = 0; i < stmt.ArrayBindCount; i++)
                {
                    for (int j = 0; j < totalBindCnt; j++)
                    {
                        // Each value is preceded by a flags int whose bits above the low byte hold
                        // the parameter's TbDbType shifted left by 8. Example: TbDbType 3 gives
                        // 0x300, which is OR'd with MSG_NO_ACTION_AT_ALL.
                        protocolBindFlags = TbOraDialect.MSG_NO_ACTION_AT_ALL | ((stmt.Parameters[j].TbDbType << 8) & ~0xFF);
                        curWriteBuf.writeInt(protocolBindFlags, 4);

                        // A row marked NullInsert in the parameter's ArrayBindStatus is serialized
                        // by the shared null binder instead of the parameter's own handler.
                        if (stmt.Parameters[j].ArrayBindStatus != null &&
                            stmt.Parameters[j].ArrayBindStatus[i] == BrisaniaParameterStatus.NullInsert)
                        {
                            StaticBinder.nullBinder.bind(conn, stmt, curWriteBuf, i, j);
                        }
                        else
                        {
                            stmt.Parameters[j].SerializeHandler.bind(
                                conn, stmt, curWriteBuf, i, j);
                        }
                    }

                    batchCnt++;

                    // The size check runs after a whole row, so a piece always ends on a row
                    // boundary and can exceed BATCH_SEND_SIZE by up to one row. Example: with 100
                    // rows and the limit crossed at row 40, the first piece holds 40 rows in the
                    // first-batch form, and later pieces are flagged as continuations.
                    if (curWriteBuf.BufferedDataSize > DriverConstants.BATCH_SEND_SIZE)
                    {
                        batchUpdateFlush(stmt, metaPos, batchTotal, batchCnt,
                            flag, isFirstBatch);

                        isFirstBatch = false;
                        batchCnt = 0;
                        curWriteBuf.CurDataSize = dataPos;
                    }
                }

                // The final flush always runs when nothing was sent yet, even for zero rows, so
                // the server gets at least one message. Otherwise it runs only when row data lies
                // past dataPos.
                if (isFirstBatch || (curWriteBuf.BufferedDataSize - dataPos) > 0)
                    batchUpdateFlush(stmt, metaPos, batchTotal, batchCnt,
                        flag, isFirstBatch);

                // A single reply is read, after the last piece. Its per-row counts become the
                // returned array.
                TbMsg msg = stream.readMsg();
                switch (msg.MsgType)
                {
                    case MTYPE.BATCH_UPDATE_REPLY:
                        return batchUpdateReply((TbMsgBatchUpdateReply)msg, batchTotal, totalBindCnt);

                    case MTYPE.EREPLY:
                        throwEreply(TbError.SVR_BATCHUPDATE_FAIL, msg);
                        break;

                    default:
                        throwProtocolError(msg.MsgType);
                        break;

                }
            }
            return null;
        }

        private void batchUpdateFlush(BrisaniaCommand stmt, int offset, int totalBatchCount,
            int currentBatchCount, int flag, bool isFirstBatch)
        {
            if (Debug.TRACE)
                Debug.logMethod("IxneFen.batchUpdateFlush", new object[] { 
                    conn, stmt, Convert.ToString(offset), 
                    Convert.ToString(totalBatchCount), Convert.ToString(currentBatchCount), 
                    Convert.ToString(flag), isFirstBatch});

            // Writes the reserved meta block at offset, patches the header's data size and
            // flushes. The writer must still hold the packet started by the calling batch method,
            // with its write position after the last row.
            int bindParamCnt = stmt.RealBindParamCount;

            TbStreamDataWriter dataWriter = stream.MsgWriter;

            /* total array bind count */
            dataWriter.reWriteInt(offset, totalBatchCount, 4);

            /* batch count */
            dataWriter.reWriteInt(offset + 4, currentBatchCount, 4);

            /* bind param count */
            dataWriter.reWriteInt(offset + 8, bindParamCnt, 4);

            // With autocommit on, every piece requests a remote commit. Every piece after the
            // first also carries CONT_BATCH_UPDATE.
            if (conn.getAutoCommit())
                flag |= TbStatement.REMOTE_COMMIT_REQ;
            if (isFirstBatch == false)
                flag |= DPL.CONT_BATCH_UPDATE;

            dataWriter.reWriteInt(offset + 12, flag, 4);

            // The last slot holds the value count for this piece. Example: 40 rows of 3 parameters
            // writes 120.
            dataWriter.reWriteInt(offset + 16, currentBatchCount * bindParamCnt, 4);

            // The header's data size is the whole buffered message minus the header itself.
            dataWriter.reWriteInt(
                TbMsgHeader.HDR_DATA_SIZE_OFFSET,
                dataWriter.BufferedDataSize - TbMsgHeader.HDR_SIZE,
                TbMsgHeader.HDR_DATA_SIZE_SIZE);
            stream.flush();
        }

        public override int[] prepareBatchExecute2(
            BrisaniaCommand stmt, string sql, int startIndex, int endIndex, int flag)
        {
            if (Debug.TRACE)
                Debug.logMethod("IxneFen.batchUpdate2", new object[] { 
                    conn, stmt, Convert.ToString(startIndex), 
                    Convert.ToString(endIndex), Convert.ToString(flag)});

            int batchParamMetaOffset;
            int batchParamDataOffset;
            int batchCnt = 0;
            int totalBindCnt = stmt.RealBindParamCount;
            int batchTotal = stmt.ArrayBindCount;
            bool isFirstBatch = true;

            // NO ARRAY & NO PSM
            flag = (TbStatement.ALLOW_VARIOUS_ARRAY_PARAMS | TbStatement.ALLOW_DUP_BINDS_ON_PS);

            // Uses the same piecewise batching as prepareBatchExecute, but adds a per-parameter
            // metadata section and writes row values through bindBatch2. The caller's flag is
            // again replaced by the two ALLOW bits.
            int protocolBindFlags = 0;

            lock (stream)
            {
                /* 1. write protocol meta data */
                TbStreamDataWriter curWriteBuf = stream.MsgWriter;
                // Begins with the message type, a zero int, a zero long and the padded SQL. A
                // 24-byte block is then reserved for the six ints batchUpdate2Flush writes.
                stream.startWritingPacketData();

                curWriteBuf.writeInt(TbMsgHeader.TB_TX_EXEC_BATCH_UPDATE_2, 4);
                curWriteBuf.writeInt(0, 4);
                curWriteBuf.writeLong(0, 8);
                curWriteBuf.writeLenAndDBEncodedPadString((sql != null) ? sql : "");

                batchParamMetaOffset = curWriteBuf.BufferedDataSize;
                curWriteBuf.makeBufferAvailable(24);
                curWriteBuf.moveOffset(24);

                /* 2. write bind meta data */
                for (int i = 0; i < totalBindCnt; i++)
                {
                    // Bind metadata for each parameter: its name or an empty string, a flags int
                    // with the TbDbType in the bits above the low byte, and four zero ints.
                    if (stmt.Parameters[i].ParameterName != null)
                    {
                        curWriteBuf.writeLenAndDBEncodedPadString(stmt.Parameters[i].ParameterName);
                    }
                    else
                    {
                        curWriteBuf.writeLenAndDBEncodedPadString("");
                    }

                    protocolBindFlags = TbOraDialect.MSG_NO_LIST_SIZE | ((stmt.Parameters[i].TbDbType << 8) & ~0xFF);

                    curWriteBuf.writeInt(protocolBindFlags, 4);
                    curWriteBuf.writeInt(0, 4);
                    curWriteBuf.writeInt(0, 4);
                    curWriteBuf.writeInt(0, 4);
                    curWriteBuf.writeInt(0, 4);
                }

                // A 4-byte length slot comes before the row data, and batchUpdate2Flush fills it
                // with the size of everything written after it.
                batchParamDataOffset = curWriteBuf.BufferedDataSize;
                curWriteBuf.makeBufferAvailable(4);
                curWriteBuf.moveOffset(4);


                /* 3. write bind list data */
                for (int i = 0; i < stmt.ArrayBindCount; i++)
                {
                    for (int j = 0; j < totalBindCnt; j++)
                    {
                        stmt.Parameters[j].SerializeHandler.bindBatch2(
                            conn, stmt, curWriteBuf, i, j);
                    }

                    batchCnt++;

                    // The piece limit here is twice BATCH_SEND_SIZE. After a flush the writer is
                    // rewound to just past the length slot, which keeps the header, SQL, bind
                    // metadata and slot for the next piece.
                    if (curWriteBuf.BufferedDataSize > (DriverConstants.BATCH_SEND_SIZE << 1))
                    {
                        batchUpdate2Flush(stmt, batchParamMetaOffset, batchParamDataOffset,
                            batchTotal, batchCnt, flag, isFirstBatch);

                        isFirstBatch = false;
                        batchCnt = 0;
                        curWriteBuf.CurDataSize = batchParamDataOffset + 4;

                    }
                }

                if (isFirstBatch || (curWriteBuf.BufferedDataSize - batchParamDataOffset > 0))
                    batchUpdate2Flush(stmt, batchParamMetaOffset, batchParamDataOffset, batchTotal, batchCnt,
                        flag, isFirstBatch);

                // One reply after the last piece carries the per-row counts for the whole batch.
                TbMsg msg = stream.readMsg();
                switch (msg.MsgType)
                {
                    case MTYPE.BATCH_UPDATE_REPLY:
                        return batchUpdateReply((TbMsgBatchUpdateReply)msg, batchTotal, totalBindCnt);

                    case MTYPE.EREPLY:
                        throwEreply(TbError.SVR_BATCHUPDATE_FAIL, msg);
                        break;

                    default:
                        throwProtocolError(msg.MsgType);
                        break;

                }
            }
            return null;
        }


        private void batchUpdate2Flush(BrisaniaCommand stmt,
            int batchMetaOffset, int paramDataOffset, int totalBatchCount,
            int currentBatchCount, int flag, bool isFirstBatch)
        {
            if (Debug.TRACE)
                Debug.logMethod("IxneFen.batchUpdateFlush", new object[] { 
                    conn, stmt, Convert.ToString(batchMetaOffset), 
                    Convert.ToString(paramDataOffset), Convert.ToString(totalBatchCount), 
                    Convert.ToString(currentBatchCount), Convert.ToString(flag), isFirstBatch});

            // Fills the six reserved ints at batchMetaOffset, writes the data length into the slot
            // at paramDataOffset, pads, patches the header size and flushes, in that order.
            int bindParamCnt = stmt.RealBindParamCount;

            TbStreamDataWriter dataWriter = stream.MsgWriter;

            /* total array count */
            dataWriter.reWriteInt(batchMetaOffset, totalBatchCount, 4);

            /* batch cnt */
            dataWriter.reWriteInt(batchMetaOffset + 4, currentBatchCount, 4);

            /* column cnt */
            dataWriter.reWriteInt(batchMetaOffset + 8, bindParamCnt, 4);

            if (conn.getAutoCommit())
                flag |= TbStatement.REMOTE_COMMIT_REQ;
            if (isFirstBatch == false)
                flag |= DPL.CONT_BATCH_UPDATE;

            // The flag goes at offset 12, and the next two slots receive 0 and the bind parameter
            // count.
            dataWriter.reWriteInt(batchMetaOffset + 12, flag, 4);

            /* row value pos */
            dataWriter.reWriteInt(batchMetaOffset + 16, 0, 4);

            /* row value meta pos */
            dataWriter.reWriteInt(batchMetaOffset + 20, bindParamCnt, 4);

            /* fill null indicator for column meta */
            dataWriter.reWriteInt(
                paramDataOffset,
                dataWriter.BufferedDataSize - paramDataOffset - 4,
                4);
            // The slot at paramDataOffset receives the number of bytes written after it, and
            // writePadding is given the same number. Example: a slot at 200 with 1204 bytes
            // buffered gives 1000.
            dataWriter.writePadding(
                dataWriter.BufferedDataSize - paramDataOffset - 4);

            // write data size in header
            dataWriter.reWriteInt(
                TbMsgHeader.HDR_DATA_SIZE_OFFSET,
                dataWriter.BufferedDataSize - TbMsgHeader.HDR_SIZE,
                TbMsgHeader.HDR_DATA_SIZE_SIZE);
            stream.flush();
        }

        public override void commit()
        {
            if (Debug.TRACE)
                Debug.logMethod("IxneFen.commit", new object[] { conn });

            // Plain commit exchange. OK is accepted and its warnings are only traced, EREPLY
            // throws with the commit-failure code, and anything else is a protocol error.
            lock (stream)
            {
                TbMsgSend.COMMIT(stream);
                TbMsg msg = stream.readMsg();

                switch (msg.MsgType)
                {
                    case MTYPE.OK_REPLY:
                        justOKReply((TbMsgOkReply)msg);
                        break;

                    case MTYPE.EREPLY:
                        throwEreply(TbError.SVR_COMMIT_FAIL, msg);
                        break;

                    default:
                        throwProtocolError(msg.MsgType);
                        break;
                }
            }

        }

        public override void rollback()
        {
            if (Debug.TRACE)
                Debug.logMethod("IxneFen.rollback", new object[] { conn });

            lock (stream)
            {
                // ROLLBACK is sent with a null second argument and gets the same reply handling as
                // commit.
                TbMsgSend.ROLLBACK(stream, null);

                TbMsg msg = stream.readMsg();

                switch (msg.MsgType)
                {
                    case MTYPE.OK_REPLY:
                        justOKReply((TbMsgOkReply)msg);
                        break;

                    case MTYPE.EREPLY:
                        throwEreply(TbError.SVR_ROLLBACK_FAIL, msg);
                        break;

                    default:
                        throwProtocolError(msg.MsgType);
                        break;
                }
            }

        }

        public override void resetSession()
        {
            if (Debug.TRACE)
                Debug.logMethod("IxneFen.resetSession", new object[] { conn });

            lock (stream)
            {
                // Asks the server to reset the session, with the same OK, EREPLY and
                // protocol-error handling as commit.
                TbMsgSend.RESET_SESS(stream);
                TbMsg msg = stream.readMsg();

                switch (msg.MsgType)
                {
                    case MTYPE.OK_REPLY:
                        justOKReply((TbMsgOkReply)msg);
                        break;

                    case MTYPE.EREPLY:
                        throwEreply(TbError.SVR_ROLLBACK_FAIL, msg);
                        break;

                    default:
                        throwProtocolError(msg.MsgType);
                        break;
                }
            }
        }

    #region PRIVATE FUNCTIONS

    /// <summary>
    /// Send process packet
    /// </summary>
    /// <param name="stmt">Prepared statement</param>
    /// <param name="havePPID">True if statement has ppid</param>
    private void processExecute(
        BrisaniaCommand stmt, string sql, int rowIndex, bool havePPID)
    {
        if (Debug.TRACE)
            Debug.logMethod("IxneFen.processExecute", new object[] { 
                stmt, sql, rowIndex, havePPID });

        int commitMode;
        int protocolType;

        // Builds and flushes one execute request without reading any reply. The caller must hold
        // the stream lock and read the reply, as prepareExecute does. havePPID chooses between
        // sending the prepared-statement id and sending the SQL text, and a UDT column switches to
        // the UDT message types.
        TbStreamDataWriter curWriteBuf = stream.MsgWriter;

        // Same commit-mode rule as executeDirect.
        if ((conn.getAutoCommit() == false) || isXa || isLocalTx)
        {
            commitMode = 0;
        }
        else
        {
            commitMode = 1;
        }

        int bindParamCnt = stmt.RealBindParamCount;

        stream.startWritingPacketData();

        if (havePPID)
        {
            if (stmt.IsContainUdtCol)
                curWriteBuf.writeInt(TbOraDialect.TB_TX_EXEC_PROC_UDT, 4);
            else
                curWriteBuf.writeInt(TbOraDialect.TB_TX_EXEC_PPID, 4);
        }
        else
        {
            if (stmt.IsContainUdtCol)
                curWriteBuf.writeInt(TbOraDialect.TB_TX_EXEC_PROC_UDT_SQL, 4);
            else
                curWriteBuf.writeInt(TbOraDialect.TB_TX_EXEC_SQL, 4);
        }
        // A zero int and a zero long fill out the fixed header before the statement reference.
        curWriteBuf.writeInt(0, 4);
        curWriteBuf.writeLong(0, 8);                                                        // for DWF

        if (havePPID)
        {
            curWriteBuf.writeBytes(stmt.PPID);
        }
        else
        {
            curWriteBuf.writeLenAndDBEncodedPadString((sql != null) ? sql : "");
        }
        // The commit mode, prefetch size and bind parameter count follow the PPID or SQL.
        curWriteBuf.writeInt(commitMode, 4);
        curWriteBuf.writeInt(stmt.PreFetchSize, 4);

        curWriteBuf.writeInt(bindParamCnt, 4);

        for (int j = 0; j < bindParamCnt; j++)
        {
            // An unbound parameter aborts the build with MU_ALL_PARAM_NOT_BOUND before anything is
            // flushed.
            if (stmt.Parameters[j].SerializeHandler == null)
                throw TbError.newSQLException(TbError.MU_ALL_PARAM_NOT_BOUND);

            // The low byte holds the parameter direction and the bits above it hold the TbDbType.
            // Example: direction 2 and type 3 give 0x302.
            protocolType = ((int)stmt.Parameters[j].TbDirection & 0xFF) | ((stmt.Parameters[j].TbDbType << 8) & ~0xFF);
            curWriteBuf.writeInt(protocolType, 4);

            stmt.Parameters[j].SerializeHandler.bind(conn, stmt, curWriteBuf, rowIndex, j);

            // In UDT statements, each scalar parameter that is not bound through the null binder
            // gets an extra zero int after its value.
            if (stmt.Parameters[j].SerializeHandler != StaticBinder.nullBinder &&
                stmt.IsContainUdtCol &&
                stmt.Parameters[j].CollectionType == BrisaniaCollectionType.None)
                curWriteBuf.writeInt(0, 4);
        }

        // write data size in header
        curWriteBuf.reWriteInt(
            TbMsgHeader.HDR_DATA_SIZE_OFFSET,
            curWriteBuf.BufferedDataSize - TbMsgHeader.HDR_SIZE,
            TbMsgHeader.HDR_DATA_SIZE_SIZE);
        // The header data size is patched only after every parameter is written, and then the
        // packet is sent.
        stream.flush();
    }

    private void dumpCallStack()
    {
        if (Debug.TRACE)
            Debug.logMethod("dumpCallStack", new object[] { conn });

        // Opens a second connection from the same connection string and runs an alter system dump
        // callstack statement naming this session's id. Any failure is traced and swallowed, and
        // the helper connection and command are disposed in finally.
        BrisaniaConnection dbcon = null;
        BrisaniaCommand stmt = null;

        try
        {
            dbcon = new BrisaniaConnection(conn.ConnectionString);
            dbcon.Open();

            stmt = new BrisaniaCommand(
                "alter system dump callstack " + conn.SessionId,
                dbcon);

            stmt.ExecuteNonQuery();

            return;
        }
        catch (Exception e)
        {
            if (Debug.TRACE)
                Debug.log("dumpCallStack failed: " + e.Message);

            return;
        }
        finally
        {
            if (dbcon != null)
            {
                dbcon.Close();
                dbcon.Dispose();
            }
            if (stmt != null)
            {
                stmt.Dispose();
            }
        }
    }


    private int executeCountReply(BrisaniaCommand stmt, TbMsgExecuteCountReply reply)
    {
        if (Debug.TRACE)
            Debug.logMethod("IxneFen.executeCountReply", new object[] { 
                conn, stmt, reply });

        // Rebuilds the 64-bit count from two ints: the high word is masked to 32 bits and shifted
        // left. Example: cntHigh 0 and cntLow 7 give 7. The result is cast to int for both the
        // data reader and the return value.
        long cnt = (((0xFFFFFFFFL) & (long)reply.cntHigh) << 32)
            + ((-1L) & reply.cntLow);
        BrisaniaDataReader dataReader = new BrisaniaDataReader(stmt, (int)cnt);
        stmt.DataReader = dataReader;

        return (int)cnt;
    }


    private int executePrefetchReply(BrisaniaCommand stmt, TbMsgExecutePrefetchReply reply)
    {
        if (Debug.TRACE)
            Debug.logMethod("IxneFen.executePrefetchReply", new object[] { 
                conn, stmt, reply });

        // Hidden columns travel with the row data but are left out of the visible count given to
        // the result set. Metadata is built with the full reply.colCnt.
        int colCnt = reply.colCnt - reply.hiddenColCnt;

        TbResultSet rs = TbResultSetFactory.buildResultSet(stmt,
            reply.csrId, colCnt, reply.hiddenColCnt);

        // The row bytes follow the reply on the stream, so they must be read now under the
        // caller's lock, before any other message. Example: a rowChunkSize of 4096 reads exactly
        // 4096 bytes into the buffer taken from the result set.
        sbyte[] chunk = rs.getRowChunk(reply.rowChunkSize);

        stream.readChunkData(chunk, reply.rowChunkSize);

        typeConverter.buildColumnMetadata(
            reply.colMeta, rs, reply.colCnt, stmt.Connection);

        // Completion is set to 0 and then to the reply's value, and after that the row table is
        // built from rowCnt rows in the chunk.
        rs.setFetchCompleted(0);
        rs.setFetchCompleted(reply.isFetchCompleted);
        rs.buildRowTable(reply.rowCnt, chunk);

        BrisaniaDataReader dataReader = new BrisaniaDataReader(stmt, rs);
        stmt.DataReader = dataReader;

        return DmiConstants.UNINIT_UPDATECNT;
    }


    private int executeNeedDataReply(TbMsg reply, BrisaniaCommand stmt, int rowIndex)
    {
        if (Debug.TRACE)
            Debug.logMethod("IxneFen.executeNeedDataReply", new object[] { 
                conn, stmt });

        TbMsg msg = reply;

        // cn is the cursor id sent with each data piece, and needDataCnt caps the rounds at the
        // number of deferred parameters.
        int cn = stmt.CurCsrId;
        int needDataCnt;

        needDataCnt = stmt.Parameters.DefferdParameterCnt;

        TbStreamDataWriter dataWriter = stream.MsgWriter;

        /* PUT_DATA 요청 처리 */
        while (needDataCnt > 0)
        {
            // Each round answers the server's request for the parameter at paramIndex. That
            // parameter must be marked deferred, or the call fails with
            // INTERNAL_INVALID_DEFERRED_PARAM.
            int needDataParamIndex = 
                ((TbMsgExecuteNeedDataReply)msg).paramIndex;

            if (!stmt.Parameters[needDataParamIndex].IsDeffered )
                throw TbError.newSQLException(
                    TbError.INTERNAL_INVALID_DEFERRED_PARAM,
                    (stmt.Parameters[needDataParamIndex]).ToString());

            // The PUT_DATA message holds the type, a zero int, a zero long, the parameter index
            // and the cursor id, then the value written by the parameter's bindDFR.
            stream.startWritingPacketData();

            dataWriter.writeInt(TbOraDialect.MTYPE_PUT_DATA, 4);
            dataWriter.writeInt(0, 4);
            dataWriter.writeLong(0, 8);

            dataWriter.writeInt(needDataParamIndex, 4);
            dataWriter.writeInt(cn, 4);

            stmt.Parameters[needDataParamIndex].SerializeHandler.bindDFR(
                stmt.Connection, 
                stmt,
                dataWriter,
                rowIndex,
                needDataParamIndex);

            // After the value, a PUT_DATA with an empty byte array and length 0 is sent for the
            // same parameter and cursor.
            TbMsgSend.PUT_DATA(
                stream,
                needDataParamIndex,
                cn,
                new sbyte[0],
                0);

            // Another NEED_DATA reply updates the command's cursor id and starts the next round.
            // EREPLY throws, and any other reply ends the loop and is dispatched below. Example:
            // two deferred parameters allow up to two rounds, and the reply after them is the
            // execute result.
            msg = stream.readMsg();

            if (msg.MsgType == MTYPE.EXECUTE_NEED_DATA_REPLY)
            {
                stmt.CurCsrId = ((TbMsgExecuteNeedDataReply)msg).csrId;

                needDataCnt--;
                continue;
            }
            else if (msg.MsgType == MTYPE.EREPLY)
            {
                throwEreply(TbError.SVR_EXECUTE_FAIL, msg);
            }
            break;
        }

        // The final reply is handled much as in prepareExecute, except that an OK for a PSM
        // statement returns DmiConstants.OBJECT_STATEMENT. A NEED_DATA still pending after the
        // count runs out falls to the protocol error.
        switch (msg.MsgType)
        {
            case MTYPE.EXECUTE_PL_REPLY:
                TbMsgExecutePsmReply psmMsg = (TbMsgExecutePsmReply)msg;

                return executeCallReply(stmt, rowIndex, psmMsg.paramData);

            case MTYPE.ORA_PL_REPLY:
                TbMsgExecuteCallReply callMsg = (TbMsgExecuteCallReply)msg;

                return executeCallReply(stmt, rowIndex, callMsg.paramData);

            case MTYPE.EXECUTE_FETCH_COUNT_REPLY:
                return executeCountReply(
                    stmt, (TbMsgExecuteCountReply)msg);

            case MTYPE.OK_REPLY:
                justOKReply((TbMsgOkReply)msg);

                if (TbSQLTypeScanner.isPSMStmt(stmt.SqlType))
                {
                    return DmiConstants.OBJECT_STATEMENT;
                }

                return 0;

            case MTYPE.EXECUTE_RSET_REPLY:
                return executeRsetReply(
                    stmt, (TbMsgExecuteRsetReply)msg);

            case MTYPE.EXECUTE_FETCH_PL_REPLY:
                TbMsgExecutePrefetchReply execPrefetchMsg =
                    (TbMsgExecutePrefetchReply)msg;

                stmt.PPID = execPrefetchMsg.ppid;

                return executePrefetchReply(stmt, execPrefetchMsg);

            case MTYPE.EXECUTE_FETCH_PL_FETCH_REPLY:
                TbMsgExecutePsmPrefetchReply psmPrefetchMsg =
                    (TbMsgExecutePsmPrefetchReply)msg;

                stmt.PPID = psmPrefetchMsg.ppid;

                return executePsmPrefetchReply(
                    stmt, rowIndex, psmPrefetchMsg);

            default:
                throwProtocolError(msg.MsgType);

                break;
        }
        return 0;
    }
            
    private int executeRsetReply(BrisaniaCommand stmt, TbMsgExecuteRsetReply reply)
    {
        if (Debug.TRACE)
            Debug.logMethod("IxneFen.executeRsetReply", new object[] { 
                conn, stmt, reply });

        // The converter builds a result set from the column metadata, then fetch reads its first
        // rows. fetch locks stream again, which works because the caller already holds that lock
        // on the same thread.
        TbResultSet rs = typeConverter.toResultSet(
            reply.colCnt, reply.hiddenColCnt, reply.csrId, reply.colMeta, stmt);
        fetch(stmt, (TbResultSetBase)rs);

        BrisaniaDataReader dataReader = new BrisaniaDataReader(stmt, rs);
        stmt.DataReader = dataReader;

        // Returns the affected count from the reply, not a row count.
        return reply.affectedCnt;
    }

    private int executeCallReply(
        BrisaniaCommand pstmt, int rowIndex, TbOutParam[] paramData)
    {
        if (Debug.TRACE)
            Debug.logMethod("IxneFen.executeCallReply", new object[] { 
                conn, pstmt, Convert.ToString(rowIndex) });

        int outParamIndex = -1;
        int psmParamCnt = paramData == null ? 0 : paramData.Length;
        int paramCnt = pstmt.RealBindParamCount;

        // The number of returned values must equal the Out, Return and InOut parameter count. A
        // null paramData counts as zero, so it passes only when there are no such parameters, and
        // the method then returns at once.
        if ((pstmt.Parameters.OutParameterCnt + pstmt.Parameters.ReturnParameterCnt +
            pstmt.Parameters.InOutParameterCnt) != psmParamCnt)
            throw TbError.newSQLException(TbError.MU_OUT_PARAMETER_MISMATCH);

        if (paramData == null)
            return DmiConstants.UNINIT_UPDATECNT;

        // Values are matched to parameters in order, skipping Input ones. Example: directions In,
        // Out, In, InOut with two values fill indexes 1 and 3.
        for (int count = 0; count < psmParamCnt; count++)
        {
            outParamIndex++;

            while (outParamIndex < paramCnt &&
                pstmt.Parameters[outParamIndex].Direction
                    == ParameterDirection.Input)
            {
                outParamIndex++;
            }

            // Running past the last parameter means there are more values than non-input
            // parameters.
            if (outParamIndex >= paramCnt)
                throw TbError.newSQLException(
                    TbError.MU_OUT_PARAMETER_MISMATCH);

            pstmt.Parameters[outParamIndex].Value = paramData[count].value_Renamed;
        }
        return DmiConstants.UNINIT_UPDATECNT;
    }

    public override TbResultSet describeCSR(BrisaniaCommand pstmt, int csrId)
    {
        if (Debug.TRACE)
            Debug.logMethod("IxneFen.getColumnDescribes", new object[] { 
                conn, pstmt, Convert.ToString(csrId) });

        lock (stream)
        {
            // Asks the server to describe an open cursor. The prefetch-style reply's metadata and
            // row chunk build a new result set, which is returned without attaching a data reader.
            TbMsgSend.DESCRIBE_CSR(stream, csrId);

            TbMsg msg = stream.readMsg();

            switch (msg.MsgType)
            {
                case MTYPE.EXECUTE_FETCH_PL_REPLY:
                    return doDescribeCSRPrefetch(
                        pstmt, (TbMsgExecutePrefetchReply)msg);

                case MTYPE.EREPLY:
                    throwEreply(TbError.SVR_GET_COLUMN_DESC_FAIL, msg);

                    break;

                default:
                    throwProtocolError(msg.MsgType);

                    break;
            }
        }

        return null;
    }


    private int executePsmPrefetchReply(
        BrisaniaCommand cstmt, int rowIndex, TbMsgExecutePsmPrefetchReply reply)
    {
        if (Debug.TRACE)
            Debug.logMethod("IxneFen.executePsmPrefetchReply", 
                new object[] { conn, cstmt, Convert.ToString(rowIndex) });

        TbOutParam[] paramData = reply.paramData;

        int outParamIndex = -1;
        int psmParamCnt = paramData == null ? 0 : paramData.Length;
        int paramCnt = cstmt.RealBindParamCount;

        // Uses the same count check and positional out-value copy as executeCallReply. A null
        // paramData returns OBJECT_STATEMENT straight away.
        if ((cstmt.Parameters.OutParameterCnt + cstmt.Parameters.ReturnParameterCnt + 
            cstmt.Parameters.InOutParameterCnt)!= psmParamCnt)
            throw TbError.newSQLException(TbError.MU_OUT_PARAMETER_MISMATCH);

        if (paramData == null)
            return DmiConstants.OBJECT_STATEMENT;


        bool onlyOutRefCursor = true;

        for (int count = 0; count < psmParamCnt; count++)
        {
            outParamIndex++;
            
            while (outParamIndex < paramCnt &&
                cstmt.Parameters[outParamIndex].Direction 
                    == ParameterDirection.Input)
            {
                outParamIndex++;
            }

            if (outParamIndex >= paramCnt)
                throw TbError.newSQLException(TbError.MU_OUT_PARAMETER_MISMATCH);

            cstmt.Parameters[outParamIndex].Value = paramData[count].value_Renamed;

            if (onlyOutRefCursor == true &&
                paramData[count].dataType == 16)
                onlyOutRefCursor = false;
        }

        // After the out values are copied, the result set described by the reply is built. Its row
        // chunk, which follows the message on the stream, is read and attached as the command's
        // data reader.
        TbResultSet rs = typeConverter.toResultSet(
            reply.colCnt, reply.hiddenColCnt, reply.csrId, reply.colMeta, cstmt);

        sbyte[] chunk = rs.getRowChunk(reply.rowChunkSize);
                                
        stream.readChunkData(chunk, reply.rowChunkSize);
        rs.setFetchCompleted(reply.isFetchCompleted);
        rs.buildRowTable(reply.rowCnt, chunk);

        BrisaniaDataReader dataReader = new BrisaniaDataReader(cstmt, rs);
        cstmt.DataReader = dataReader;
     
        return DmiConstants.OBJECT_STATEMENT;
    }

    private int executeUdtPsmReply(BrisaniaCommand pstmt, int rowIndex, TbMsgExecuteUdtPsmReply replyMsg)
    {
        if (Debug.TRACE)
            Debug.logMethod("IxneFen.executeUdtPsmReply", new object[] { 
                conn, pstmt, Convert.ToString(rowIndex) });

        TbOutParamAssArray[] paramData = replyMsg.paramData;

        int outParamIndex = -1;
        int psmParamCnt = paramData == null ? 0 : paramData.Length;
        int paramCnt = pstmt.RealBindParamCount;

        // Associative-array parameters that have no status array get one of length Size before any
        // value is assigned.
        for (int i = 0; i < paramCnt; i++)
        {
            if (pstmt.Parameters[i].CollectionType == BrisaniaCollectionType.PLSQLAssociativeArray)
            {
                if (pstmt.Parameters[i].ArrayBindStatus == null)
                    pstmt.Parameters[i].ArrayBindStatus = new BrisaniaParameterStatus[pstmt.Parameters[i].Size];
            }
        }

        if ((pstmt.Parameters.OutParameterCnt + pstmt.Parameters.ReturnParameterCnt +
            pstmt.Parameters.InOutParameterCnt) != psmParamCnt)
            throw TbError.newSQLException(TbError.MU_OUT_PARAMETER_MISMATCH);

        if (paramData == null)
            return DmiConstants.UNINIT_UPDATECNT;

        // Values map to non-Input parameters in order, as in executeCallReply, and each parameter
        // receives the TbOutParamAssArray object itself.
        for (int count = 0; count < psmParamCnt; count++)
        {
            outParamIndex++;

            while (outParamIndex < paramCnt &&
                pstmt.Parameters[outParamIndex].Direction
                    == ParameterDirection.Input)
            {
                outParamIndex++;
            }
            pstmt.Parameters[outParamIndex].Value = paramData[count];
        }
        return DmiConstants.UNINIT_UPDATECNT;
    }

    private void fetchReply(
        BrisaniaCommand stmt, TbMsgFetchReply reply, TbResultSetBase rs)
    {
        if (Debug.TRACE)
            Debug.logMethod("IxneFen.fetchReply", new object[] { 
                conn, stmt, reply, rs });

        // Reads the rowChunkSize bytes that follow the reply into the result set's chunk buffer,
        // records completion, and builds the row table of rowCnt rows.
        sbyte[] chunk = rs.getRowChunk(reply.rowChunkSize);
        stream.readChunkData(chunk, reply.rowChunkSize);
        rs.setFetchCompleted(reply.isFetchCompleted);
        rs.buildRowTable(reply.rowCnt, chunk);
    }

    private TbResultSet doDescribeCSRPrefetch(
        BrisaniaCommand stmt, TbMsgExecutePrefetchReply reply)
    {
        // Missing column metadata fails with MU_NO_META_DATA. The result set is sized by
        // colMeta.Length with no hidden columns.
        if (reply.colMeta == null)
            throw TbError.newSQLException(TbError.MU_NO_META_DATA);

        TbResultSet rs = TbResultSetFactory.buildResultSet(
            stmt, reply.csrId, reply.colMeta.Length, 0);

        typeConverter.buildColumnMetadata(
            reply.colMeta, rs, reply.colMeta.Length, stmt.Connection);

        sbyte[] chunk = rs.getRowChunk(reply.rowChunkSize);

        stream.readChunkData(chunk, reply.rowChunkSize);

        rs.setFetchCompleted(reply.isFetchCompleted);
        rs.buildRowTable(reply.rowCnt, chunk);

        return rs;
    }

    private void justOKReply(TbMsgOkReply msg)
    {
        // Only traces when a non-empty warning is present; the warning is not passed on to the
        // caller.
        if ((msg.warningMsg != null) && (msg.warningMsg.Length > 0))
            if (Debug.TRACE)
                Debug.logMethod("IxneFen.justOKReply warningMsg", new object[] { });
    }
    #endregion

    #region PUBLIC FUNCTIONS

    public override void fetch(BrisaniaCommand stmt, TbResultSetBase rs)
    {
        if (Debug.TRACE)
            Debug.logMethod("IxneFen.fetch", new object[] { conn, stmt });

        lock (stream)
        {
            // A PreparedFetchCnt above 0 lets a reply be read without sending a request. At 0 or
            // below, a FETCH is sent and the counter restarts at minus the fetch size. Example:
            // counter 0 and fetch size 100 sends a request and stores -101 after the reply;
            // counter 2 sends nothing and stores 1.
            int fetchSize = rs.getFetchSize();
            int prepFetchCnt = rs.PreparedFetchCnt;

            if (prepFetchCnt <= 0)
            {
                TbMsgSend.FETCH(stream, rs.CursorId, fetchSize);
                prepFetchCnt = fetchSize * -1;
            }

            TbMsg msg = stream.readMsg();

            switch (msg.MsgType)
            {
                case MTYPE.FETCH_REPLY:
                    fetchReply(stmt, (TbMsgFetchReply)msg, rs);
                    prepFetchCnt--;

                    break;

                // A server error is raised through throwEreply with the fetch-failure code, and in
                // that case the counter is not written back.
                case MTYPE.EREPLY:
                    getErrorMessage(TbError.SVR_FETCH_FAIL, msg);
                    throwEreply(TbError.SVR_FETCH_FAIL, msg);

                    break;

                default:
                    throwProtocolError(msg.MsgType);

                    break;
            }

            rs.PreparedFetchCnt = prepFetchCnt;
        }
    }
    #endregion

    #region comm_ex.cpp

    private int executeDirectEreply(BrisaniaCommand stmt, string sql, TbMsg reply)
    {
        if (Debug.TRACE)
            Debug.logMethod("IxneFen.executeDirectEreply", 
                new object[] { conn, stmt, sql, reply });

        // getErrorMessage may close the transport if the reply reports a disconnect. An
        // INVALID_PPID error sends the same SQL again through executeDirect. Other errors are
        // thrown with any chained exception's text appended on a new line.
        TbOdpException oe = getErrorMessage(TbError.SVR_EXECUTE_FAIL, reply);

        if (oe.ErrorCode == TbOraError.INVALID_PPID)
        {
            if (Debug.TRACE)
                Debug.log("IxneFen.executeDirectEreply (INVALID_PPID_DETECTED)");

            return executeDirect(stmt, sql);
        }

        string errorMsg = oe.Message;

        if (oe.getNextException() != null)
            errorMsg = errorMsg + Environment.NewLine + oe.getNextException();

        throw new BrisaniaException(oe.ErrorCode, errorMsg);
    }

    private void throwEreply(int errorCode, TbMsg msg)
    {
        if (Debug.TRACE)
            Debug.logMethod("IxneFen.throwEreply", new object[] { 
                conn, Convert.ToString(errorCode), msg });

        // Always throws: the reply becomes a BrisaniaException carrying the server's error code,
        // and the text of a chained exception, if present, is appended on a new line.
        TbOdpException oe = getErrorMessage(errorCode, msg);

        string errorMsg = oe.Message;

        if (oe.getNextException() != null)
            errorMsg = errorMsg + Environment.NewLine + oe.getNextException();

        throw new BrisaniaException(oe.ErrorCode, errorMsg);
    }

    private void throwProtocolError(int msgType)
    {
        // Always throws, reporting the unexpected message type.
        throw TbError.newSQLException(
            TbError.INTERNAL_COMM_PROTOCOL_ERROR_INVALID_MSG_TYPE, msgType);
    }
    #endregion

    #region COMM_BIND_EXEC_BATCH
    private int[] batchUpdateReply(TbMsgBatchUpdateReply replyMsg, int batchCnt, int bindParamCnt)
    {
        if (Debug.TRACE)
            Debug.logMethod("IxneFen.batchUpdateReply", new object[] { 
                conn, Convert.ToString(batchCnt), Convert.ToString(bindParamCnt),
                Convert.ToString(replyMsg.executedCnt), Convert.ToString(
                    replyMsg.affectedCnt != null ? replyMsg.affectedCnt.Length : 0)});

        // Returns one count per executed row, sized by executedCnt rather than the requested row
        // count. Without per-row counts every entry is TbStatement.EXECUTE_NOBIND. Example:
        // executedCnt 3 with counts 1, 0 and 2 returns [1, 0, 2].
        int[] counts = new int[replyMsg.executedCnt];

        if (replyMsg.affectedCnt == null)
        {
            for (int i = 0; i < replyMsg.executedCnt; i++)
                counts[i] = TbStatement.EXECUTE_NOBIND;
        }
        else
        {
            for (int i = 0; i < replyMsg.executedCnt; i++)
                counts[i] = replyMsg.affectedCnt[i].cnt;
        }

        return counts;
    }

    #endregion

    #region TPR_LOB
    public override long length(TbLob lob)
    {
        // lobLength reports bytes, and for character LOBs the value is divided by
        // UCS2MaxBytesPerChar. Example: 20 bytes at 2 bytes per char gives 10.
        long length = lobLength(lob);

        if (!(lob is TbBlob))
        {
            length /= typeConverter.UCS2MaxBytesPerChar;
        }
        return length;
    }
    private bool lobClose(TbLob lob)
    {
        if (Debug.TRACE)
            Debug.logMethod("IxneFen.lobClose", new object[] { conn, lob });

        lock (stream)
        {
            // The server answers with an updated locator, which replaces the LOB's own.
            TbMsgSend.LOB_CLOSE(stream, lob.Locator, lob.LocatorLength);

            TbMsg msg = stream.readMsg();

            switch (msg.MsgType)
            {
                case MTYPE.LOB_CLOSE_REPLY:
                    TbMsgLobCloseReply closeMsg = msg as TbMsgLobCloseReply;

                    lob.Locator = closeMsg.slobLoc;

                    return true;

                case MTYPE.EREPLY:
                    throw getErrorMessage(TbError.SVR_LOB_CLOSE_FAIL, msg);

                default:
                    throwProtocolError(msg.MsgType);

                    break;
            }
        }
        return false;
    }
    private sbyte[] lobCreateTemporary(int type)
    {
        if (Debug.TRACE)
            Debug.logMethod("IxneFen.lobCreateTemporary", new object[] { 
                conn, Convert.ToString(type) });

        lock (stream)
        {
            // Returns the locator bytes of a new temporary LOB of the given type. A server error
            // is thrown as the exception built by getErrorMessage.
            TbMsgSend.LOB_CREATE_TEMP(stream, type);

            TbMsg msg = stream.readMsg();

            switch (msg.MsgType)
            {
                case MTYPE.LOB_CREATE_TEMP_REPLY:
                    TbMsgLobCreateTempReply tempMsg = (TbMsgLobCreateTempReply)msg;

                    return tempMsg.slobLoc;

                case MTYPE.EREPLY:
                    throw getErrorMessage(
                        TbError.SVR_LOB_CREATE_TEMP_FAIL, msg);

                default:
                    throwProtocolError(msg.MsgType);

                    break;
            }
        }
        return null;
    }
    private void lobFreeTemporary(TbLob lob)
    {
        if (Debug.TRACE)
            Debug.logMethod("IxneFen.lobFreeTemporary", new object[] { conn, lob });

        lock (stream)
        {
            // Deletes the temporary LOB named by its locator; only an OK reply is accepted.
            TbMsgSend.LOB_DELETE_TEMP(stream, lob.Locator, lob.LocatorLength);

            TbMsg msg = stream.readMsg();

            switch (msg.MsgType)
            {
                case MTYPE.OK_REPLY:
                    justOKReply((TbMsgOkReply)msg);

                    break;

                case MTYPE.EREPLY:
                    throw getErrorMessage(TbError.SVR_LOB_DELETE_TEMP_FAIL,
                        msg);

                default:
                    throwProtocolError(msg.MsgType);

                    break;
            }
        }
    }
    private long lobLength(TbLob lob)
    {
        if (Debug.TRACE)
            Debug.logMethod("IxneFen.lobLength", new object[] { conn, lob });

        // Inline LOBs report their stored length without a server round trip.
        if (lob.Inline)
        {
            return lob.IlobLength;
        }

        lock (stream)
        {
            TbMsgSend.LOB_LENGTH(stream, lob.Locator, lob.LocatorLength);

            TbMsg msg = stream.readMsg();

            switch (msg.MsgType)
            {
                case MTYPE.LOB_LENGTH_REPLY:
                    TbMsgLobLengthReply lenMsg =
                        (TbMsgLobLengthReply)msg;

                    // The length is rebuilt from two 32-bit halves. Example: lenHigh 1 and lenLow
                    // 5 give 4294967301.
                    return (((0xFFFFFFFFL) & lenMsg.lenHigh) << 32)
                        | ((-1L) & lenMsg.lenLow);

                case MTYPE.EREPLY:
                    throw getErrorMessage(TbError.SVR_LOB_GET_LENGTH_FAIL, msg);

                default:
                    throwProtocolError(msg.MsgType);

                    break;
            }
        }
        return 0;
    }
    private bool lobOpen(TbLob lob, int mode)
    {
        if (Debug.TRACE)
            Debug.logMethod("IxneFen.lobOpen", new object[] { 
                conn, lob, Convert.ToString(mode) });

        lock (stream)
        {
            // The mode comes straight from the caller, and the locator in the reply replaces the
            // LOB's.
            TbMsgSend.LOB_OPEN(stream, mode, lob.Locator, lob.LocatorLength);

            TbMsg msg = stream.readMsg();

            switch (msg.MsgType)
            {
                case MTYPE.LOB_OPEN_REPLY:
                    TbMsgLobOpenReply openMsg = 
                        (TbMsgLobOpenReply)msg;

                    lob.Locator = openMsg.slobLoc;

                    return true;

                case MTYPE.EREPLY:
                    throw getErrorMessage(TbError.SVR_LOB_OPEN_FAIL, msg);

                default:
                    throwProtocolError(msg.MsgType);

                    break;
            }
        }
        return false;
    }
    private long lobPosition(TbLob lob, string searchStr, long start)
    {
        if (Debug.TRACE)
            Debug.logMethod("IxneFen.lobPosition", new object[] { 
                conn, lob, searchStr, Convert.ToString(start) });

        {
            lock (stream)
            {
                // The 64-bit start is split into high and low 32-bit ints, and the offset found is
                // rebuilt the same way. Example: start 0x100000005 sends 1 and 5.
                TbMsgSend.LOB_INSTR(
                    stream,
                    (int)(start >> 32), (int)(start & ((long)0xFFFFFFFF)),
                    lob.Locator, lob.LocatorLength, searchStr);

                TbMsg instrMsg = stream.readMsg();

                switch (instrMsg.MsgType)
                {
                    case MTYPE.LOB_INSTR_REPLY:
                        TbMsgLobInstrReply instrReply = 
                            (TbMsgLobInstrReply)instrMsg;

                        return ((((long)0xFFFFFFFF) & instrReply.offsetHigh) << 32)
                            + (((long)-1) & instrReply.offsetLow);

                    case MTYPE.EREPLY:
                        throw getErrorMessage(
                            TbError.SVR_LOB_INSTR_FAIL, instrMsg);

                    default:
                        throwProtocolError(instrMsg.MsgType);

                        break;
                }
            }
        }
        return 0;
    }
    private long lobPosition(TbLob lob, TbLob searchLob, long start)
    {
        if (Debug.TRACE)
            Debug.logMethod("IxneFen.lobPosition", 
                new object[] { conn, lob, searchLob, Convert.ToString(start) });

        lock (stream)
        {
            // Uses the same start split as the string form, but searches for another LOB given by
            // its locator.
            TbMsgSend.LOB_INLOB(
                stream,
                (int)(start >> 32),
                (int)(start & ((long)0xFFFFFFFF)),
                lob.Locator, lob.LocatorLength,
                searchLob.Locator, searchLob.LocatorLength);

            TbMsg msg = stream.readMsg();

            switch (msg.MsgType)
            {
                case MTYPE.LOB_INLOB_REPLY:
                    TbMsgLobInlobReply inlobReply = 
                        (TbMsgLobInlobReply)msg;

                    return ((((long)0xFFFFFFFF) & inlobReply.offsetHigh) << 32)
                        + (((long)-1) & inlobReply.offsetLow);

                case MTYPE.EREPLY:
                    throw getErrorMessage(TbError.SVR_LOB_INLOB_FAIL, msg);

                default:
                    throwProtocolError(msg.MsgType);

                    break;
            }
        }
        return 0;
    }

    private int lobRead(TbLob lob,
        long pos,
        char[] cbuf, sbyte[] bbuf, long bufOffset,
        int len)
    {
        if (Debug.TRACE)
            Debug.logMethod("IxneFen.lobRead", new object[] { 
                conn, lob, Convert.ToString(pos),
                cbuf, bbuf, Convert.ToString(bufOffset), Convert.ToString(len)});

        // Inline LOBs are read locally by readIlob, using the shared converter.
        if (lob.Inline)
        {
            return lob.readIlob((int)pos, cbuf, bbuf, (int)bufOffset, len, typeConverter);
        }

        // pos is split into its high and low 32-bit halves for the request. Example: pos 40 sends
        // 0 and 40.
        int piecePos = (int)(pos >> 32) ;
        int pieceLen = (int)(pos & ((long)0xFFFFFFFF));

        lock (stream)
        {
            TbMsgSend.LOB_READ(
                stream, piecePos, pieceLen,
                len, lob.Locator, lob.LocatorLength);

            TbMsg msg = stream.readMsg();

            switch (msg.MsgType)
            {
                case MTYPE.LOB_READ_REPLY:
                    // lobReadReply copies the returned data into cbuf or bbuf and returns the
                    // amount it produced.
                    return lobReadReply((TbMsgLobReadReply)msg,
                        lob, pos, cbuf, bbuf, bufOffset, len);

                case MTYPE.EREPLY:
                    throw getErrorMessage(TbError.SVR_LOB_READ_FAIL, msg);

                default:
                    throwProtocolError(msg.MsgType);

                    break;
            }
        }
        return 0;
    }

    private int lobReadReply(TbMsgLobReadReply reply,
        TbLob lob,
        long pos,
        char[] cbuf, sbyte[] bbuf, long bufOffset,
        int len)
    {
        if (Debug.TRACE)
            Debug.logMethod("IxneFen.lobReadReply", new object[] { 
                conn, reply, lob, Convert.ToString(pos),
                cbuf, bbuf, Convert.ToString(bufOffset), Convert.ToString(len)});

        int readLen = 0;

        if (reply.data != null)
        {
            readLen = reply.data.Length;
        }

        // A short read marks the end of the stream: EndOfStream stays false only when exactly len
        // bytes come back. Example: len 8000 with 3000 bytes returned sets it to true.
        if (readLen == len)
            lob.EndOfStream = false;
        else
            lob.EndOfStream = true;

        if (readLen <= 0)
            return 0;

        // Character LOBs decode the fixed-width bytes into cbuf from bufOffset, limited by the
        // room left in cbuf, and return a char count. Binary LOBs copy bytes into bbuf and return
        // the byte count.
        if (lob is TbClob || lob is TbNClob)
        {
            return typeConverter.fixedBytesToChars(
                reply.data, 0, readLen, cbuf, (int)bufOffset,
                (int)(cbuf.Length - bufOffset));
        }

        Array.Copy(reply.data, 0, bbuf, (int)bufOffset, readLen);
        return readLen;
    }
    private void lobTruncate(TbLob lob, long len)
    {
        if (Debug.TRACE)
            Debug.logMethod("IxneFen.lobTruncate", new object[] { 
                conn, lob, Convert.ToString(len) });

        // The new length is split into two 32-bit ints, and the reply supplies a replacement
        // locator.
        int truncHigh = (int)(len >> 32);
        int truncLow = (int)(len & ((long)0xFFFFFFFF));

        lock (stream)
        {
            TbMsgSend.LOB_TRUNC(
                stream, truncHigh, truncLow,
                lob.Locator, lob.LocatorLength);

            TbMsg msg = stream.readMsg();

            switch (msg.MsgType) {
                case MTYPE.LOB_TRUNC_REPLY:
                    TbMsgLobTruncReply truncMsg = (TbMsgLobTruncReply)msg;

                    lob.Locator = truncMsg.slobLoc;

                    break;

                case MTYPE.EREPLY:
                    throw getErrorMessage(TbError.SVR_LOB_TRUNC_FAIL, msg);

                default:
                    throwProtocolError(msg.MsgType);

                    break;
            }
        }

    }
    private void lobWrite(TbLob lob,
        long pos, 
        char[] cbuf, sbyte[] bbuf, long bufOffset, long len, 
        int packetPos)
    {
        if (Debug.TRACE)
            Debug.logMethod("IxneFen.lobWrite", new object[] { 
                conn, lob, Convert.ToString(pos),
                cbuf, bbuf, Convert.ToString(bufOffset),
                Convert.ToString(len), Convert.ToString(packetPos) });

        int piecePos = (int)(pos >> 32);
        int pieceLen = (int)(pos & ((long)0xFFFFFFFF));
        int writeByteSize = 0;
        sbyte[] writeByteBuf = null;

        // Character LOBs are encoded into a buffer of UCS2MaxBytesPerChar times the char count,
        // and that full size is sent. Example: 100 chars at 2 bytes each send 200 bytes.
        if (lob is TbClob || lob is TbNClob)
        {
            int maxByteSize = typeConverter.UCS2MaxBytesPerChar * (int)len;
            
            writeByteBuf = new sbyte[maxByteSize];
            writeByteSize = maxByteSize;

            typeConverter.charsToFixedBytes(
                cbuf, (int)bufOffset, (int)len,
                writeByteBuf, 0, writeByteSize);
        }
        else
        {
            // Binary data is copied into a buffer followed by TbCommon padding, while
            // writeByteSize stays the unpadded length.
            int padLen = TbCommon.getPadLength((int)len);

            writeByteBuf = new sbyte[(int)len + padLen];
            writeByteSize = (int)len;

            Array.Copy(bbuf, (int)bufOffset, writeByteBuf, 0, (int)len);
            TbCommon.writePadding(writeByteBuf, (int)len, padLen);
        }

        lock (stream)
        {
            // packetPos carries the FIRST_REQ and LAST_REQ bits set by the write methods. The
            // reply is either OK or a LOB_WRITE_REPLY that may carry a new locator.
            TbMsgSend.LOB_WRITE(
                stream,
                piecePos, pieceLen, packetPos,
                lob.Locator, lob.LocatorLength,
                writeByteBuf, writeByteSize);

            TbMsg msg = stream.readMsg();

            switch (msg.MsgType)
            {
                case MTYPE.OK_REPLY:
                    justOKReply((TbMsgOkReply)msg);

                    break;

                case MTYPE.LOB_WRITE_REPLY:
                    lobWriteReply(lob, (TbMsgLobWriteReply)msg, packetPos);

                    break;

                case MTYPE.EREPLY:
                    throw getErrorMessage(TbError.SVR_LOB_WRITE_FAIL, msg);

                default:
                    throwProtocolError(msg.MsgType);

                    break;
            }
        }
    }

    private void lobWriteReply(TbLob lob,
        TbMsgLobWriteReply reply, int packetPos)
    {
        if (Debug.TRACE)
            Debug.logMethod("IxneFen.lobWriteReply", new object[] { 
                conn, lob, reply, Convert.ToString(packetPos) });

        // The locator is replaced only when the 0x02000000 bit of packetPos is set; otherwise the
        // reply is ignored.
        if ((packetPos & 0x02000000) == 0)
            return;

        lob.Locator = reply.slobLoc;
    }
    #endregion

    #region TPI_LOB
    /* open a lob with read-only or read-write
     * @param mode BrisaniaClob.MODE_READONLY or BrisaniaClob.MODE_READWRITE
     * @return boolean if open was success then true othwise false.
     */
    public override bool open(TbLob lob, int mode)
    {
        return lobOpen(lob, mode);
    }

    public override long position(TbBlob blob, sbyte[] searchByte, long start)
    {
        // The search bytes are turned into a string by the shared converter before the server
        // search, and the byte offset is returned as is.
        char[] searchChars = new char[searchByte.Length];
        int charCnt = typeConverter.bytesToChars(
            searchByte, 0, searchByte.Length, searchChars, 0, searchChars.Length);
        return lobPosition(blob, new string(searchChars, 0, charCnt), start);
    }
    public override long position(TbClobBase clob, char[] searchStr, long start)
    {
        // The server offset is in bytes, and dividing by UCS2MaxBytesPerChar turns it into chars.
        return lobPosition(clob, new string(searchStr), start)
             / typeConverter.UCS2MaxBytesPerChar;
    }
    public override long position(TbLob lob, TbLob searchLob, long start)
    {
        // The result is divided for any source LOB that is not a BLOB.
        long result = lobPosition(lob, searchLob, start);

        if (!(lob is TbBlob))
            result /= typeConverter.UCS2MaxBytesPerChar;

        return result;
    }

    public override long read(TbBlob blob,
                long pos, sbyte[] buffer, long bufOffset, long len)
    {
        if (Debug.TRACE)
            Debug.logMethod("IxneFen.read", new object[] { 
                conn, blob, Convert.ToString(pos),
                buffer, Convert.ToString(bufOffset), Convert.ToString(len)});

        // Reads in pieces of at most TbLob.MaxChunkSize and stops when len bytes are read or a
        // piece comes back short. Example: len of 2.5 chunks requests a full piece, another full
        // piece, then half.
        int readUnit = 0;
        int readLen = 0;
        long totalReadLen = 0;
        do
        {
            if ((len - totalReadLen) >= TbLob.MaxChunkSize)
                readUnit = TbLob.MaxChunkSize;
            else
                readUnit = (int)(len - totalReadLen);

            readLen = lobRead(blob, pos + totalReadLen,
                null, buffer, bufOffset + totalReadLen, readUnit);
            totalReadLen += readLen;
        }
        while (len > totalReadLen && readUnit == readLen);

        return totalReadLen;
    }
    public override long read(TbClobBase clob, long pos,
        char[] buffer, long bufOffset, long len)
    {
        if (Debug.TRACE)
            Debug.logMethod("IxneFen.read", new object[] { 
                conn, clob, Convert.ToString(pos),
                Convert.ToString(len), Convert.ToString(bufOffset), buffer });

        int readUnit = 0;
        int readLen = 0;
        long totalReadLen = 0;
        // Positions and sizes are in chars of a fixed 2 bytes each. The byte position starts at
        // pos times 2, and each request asks for readUnit times 2 bytes. Example: pos 10 starts at
        // byte 20. The loop ends after len chars or when lobRead marks the end of the stream.
        int charSize = 2;
        long bytePos = pos * charSize;
        int chunkSize = TbLob.MaxChunkSize / charSize;
        do {
            if ((len - totalReadLen) >= chunkSize)
                readUnit = chunkSize;
            else
                readUnit = (int)(len - totalReadLen);

            readLen = lobRead(clob, bytePos,
                    buffer, null, bufOffset + totalReadLen, readUnit * charSize);

            totalReadLen += readLen;
            bytePos += readLen * charSize;
        }
        while (len > totalReadLen && !clob.EndOfStream);

        return totalReadLen;
    }
    public override long write(TbBlob blob,
        long pos, sbyte[] buffer, long bufOffset, long len)
    {
        bool firstReq = true;
        bool lastReq = false;
        int writeUnit = 0;
        long totalWriteLen = 0;
        int packetPos = 0;

        // Data of up to one chunk goes in a single write flagged both FIRST_REQ and LAST_REQ.
        if (len <= TbLob.MaxChunkSize)
        {
            lobWrite(
                blob, pos, null, buffer, bufOffset, len,
                (int)(TbMsgLobWriteRequest.FIRST_REQ | TbMsgLobWriteRequest.LAST_REQ));

            return len;
        }

        // Longer data goes in MaxChunkSize pieces, of which there are always at least two. The
        // first carries FIRST_REQ, the last carries LAST_REQ, and middle pieces carry neither.
        // Example: 2.5 chunks gives three writes flagged FIRST_REQ, none and LAST_REQ.
        while (len > totalWriteLen)
        {
            if ((len - totalWriteLen) > TbLob.MaxChunkSize)
                writeUnit = TbLob.MaxChunkSize;
            else
            {
                writeUnit = (int)(len - totalWriteLen);
                lastReq = true;
            }

            packetPos = 0;

            if (firstReq)
                packetPos |= TbMsgLobWriteRequest.FIRST_REQ;
            else
            {
                if (lastReq)
                    packetPos |= TbMsgLobWriteRequest.LAST_REQ;
            }

            try
            {
                lobWrite(blob, pos + totalWriteLen, null, buffer,
                    bufOffset + totalWriteLen, writeUnit, packetPos);
            }
            catch (Exception e)
            {
                throw e;
            }

            totalWriteLen += writeUnit;
            firstReq = false;
        }
        
        
        return totalWriteLen;
    }

    public override long write(TbClobBase clob,
        long pos, char[] buffer, long bufOffset, long len)
    {
        bool firstReq = true;
        bool lastReq = false;
        int writeUnit = 0;
        long totalWriteLen = 0;
        int packetPos = 0;
        // Uses the same piece and flag scheme as the BLOB write, counted in chars with chunks of
        // MaxChunkSize / 2. The byte position advances 2 bytes per char written.
        int charSize = 2;
        int chunkSize = TbLob.MaxChunkSize / charSize;

        long bytePos = pos * charSize;

        if (len <= chunkSize)
        {
            lobWrite(
                clob, bytePos, buffer, null, bufOffset, len,
                (int)(TbMsgLobWriteRequest.FIRST_REQ | TbMsgLobWriteRequest.LAST_REQ));

            return len;
        }

        while (len > totalWriteLen)
        {
            if ((len - totalWriteLen) > chunkSize)
                writeUnit = chunkSize;
            else
            {
                writeUnit = (int)(len - totalWriteLen);
                lastReq = true;
            }

            packetPos = 0;

            if (firstReq)
                packetPos |= TbMsgLobWriteRequest.FIRST_REQ;
            else
            {
                if (lastReq)
                    packetPos |= TbMsgLobWriteRequest.LAST_REQ;
            }

            try
            {
                lobWrite(clob, bytePos, buffer, null, bufOffset + totalWriteLen, writeUnit, packetPos);;

            }
            catch (BrisaniaException e)
            {
                throw e;
            }

            totalWriteLen += writeUnit;
            bytePos = bytePos + writeUnit * charSize;
            

            firstReq = false;
        }
        return totalWriteLen;
    }
    /* it does not support for temporary lob other than empty lob
     * in TbClob.truncate()
     * @see BrisaniaClob.truncate()
     */
    public override void truncate(TbLob lob, long len)
    {
        // Converts a char length into bytes: NCLOBs use MaxBytesPerNChar, other CLOBs use
        // UCS2MaxBytesPerChar, and BLOB lengths pass unchanged. NCLOB is tested first, so it wins
        // for a type that matches both.
        if (lob is TbNClob)
        {
            len *= typeConverter.MaxBytesPerNChar;
        }
        else if (lob is TbClob)
        {
            len *= typeConverter.UCS2MaxBytesPerChar;
        }

        lobTruncate(lob, len);
    }
    /* free a temporary lob created previously */
    public override void freeTemporary(TbLob lob)
    {
        lobFreeTemporary(lob);
    }

    public override sbyte[] createTemporaryBlob()
    {
        // Each create method returns the locator of a new temporary LOB of its type.
        return lobCreateTemporary(TbLob.TYPE_BLOB);
    }

    public override sbyte[] createTemporaryClob()
    {
        return lobCreateTemporary(TbLob.TYPE_CLOB);
    }

    public override sbyte[] createTemporaryNClob()
    {
        return lobCreateTemporary(TbLob.TYPE_NCLOB);
    }

    public override bool close(TbLob lob)
    {
        return lobClose(lob);
    }

    public override string readLong(sbyte[] locator)
    {
        if (Debug.TRACE)
            Debug.logMethod("IxneFen.readLong", new object[] { conn, locator });

        // Reads a LONG value in LONG_BUFFER_SIZE pieces until a reply has isLastData set. Each
        // reply returns the locator for the next request, so it is copied back before the loop
        // repeats.
        StringBuilder retString = new StringBuilder();

        TbMsgLongReadReply readMsg = null;

        // Up to three bytes of a multibyte character cut off at the end of one piece are held in
        // fragment and placed in front of the next piece.
        sbyte[] fragment = new sbyte[3];
        int fragCnt = 0;
        sbyte[] tmp;
        char[] tmpChars = new char[DataTypeConverter.LONG_BUFFER_SIZE];

        do
        {
            lock (stream)
            {
                TbMsgSend.LONG_READ(
                    stream, DataTypeConverter.LONG_BUFFER_SIZE,
                    locator, locator.Length);

                TbMsg msg = stream.readMsg();

                switch (msg.MsgType)
                {
                    case MTYPE.LONG_READ_REPLY:
                        readMsg = (TbMsgLongReadReply)msg;

                        locator = new sbyte[readMsg.longLoc.Length];

                        Array.Copy(
                            readMsg.longLoc, 0,
                            locator, 0,
                            locator.Length);

                        if (readMsg.data != null && readMsg.data.Length != 0)
                        {
                            if (fragCnt > 0)
                            {
                                tmp = new sbyte[readMsg.data.Length + fragCnt];
                                Array.Copy(fragment, 0, tmp, 0, fragCnt);
                                Array.Copy(
                                    readMsg.data, 0,
                                    tmp, fragCnt,
                                    readMsg.data.Length);
                                fragCnt = 0;
                            }
                            else
                                tmp = readMsg.data;

                            // An ending position past the last index means the final character is
                            // incomplete. Its bytes from the leading byte onward are saved in
                            // fragment for the next reply.
                            int endBytePos = typeConverter.getEndingBytePos(
                                tmp, tmp.Length - 1);

                            if (endBytePos > tmp.Length - 1)
                            {
                                endBytePos = typeConverter.getLeadingBytePos(
                                    tmp, tmp.Length - 1);
                                fragCnt = tmp.Length - endBytePos;
                                Array.Copy(
                                    tmp, endBytePos, fragment, 0, fragCnt);
                            }

                            // The decoded chars are appended to the result in arrival order.
                            int retValue = typeConverter.bytesToChars(
                                tmp, 0,
                                endBytePos + 1,
                                tmpChars, 0, endBytePos + 1);

                            retString.Append(tmpChars, 0, retValue);
                        }

                        break;

                    case MTYPE.EREPLY:
                        throw getErrorMessage(TbError.SVR_LONG_READ_FAIL, msg);

                    default:
                        throwProtocolError(msg.MsgType);

                        break;
                }
            }
        }
        while (readMsg.isLastData == 0);

        return retString.ToString();
    }

    public override sbyte[] readLongRaw(sbyte[] locator)
    {
        if (Debug.TRACE)
            Debug.logMethod("IxneFen.readLongRaw", new object[] { conn, locator });

        // Collects the raw bytes of each reply into a memory stream until isLastData is set,
        // copying back the returned locator each time, and returns them as sbyte[].
        MemoryStream retStream = new MemoryStream();

        TbMsgLongReadReply readMsg = null;

        do
        {
            lock (stream)
            {
                TbMsgSend.LONG_READ(
                    stream, DataTypeConverter.LONG_BUFFER_SIZE,
                    locator, locator.Length);

                TbMsg msg = stream.readMsg();

                switch (msg.MsgType)
                {
                    case MTYPE.LONG_READ_REPLY:
                        readMsg = (TbMsgLongReadReply)msg;


                        locator = new sbyte[readMsg.longLoc.Length];
                        Array.Copy(
                            readMsg.longLoc, 0,
                            locator, 0,
                            locator.Length);

                        retStream.Write(
                            SupportClass.ToByteArray(readMsg.data),
                            0,
                            readMsg.data.Length);

                        break;

                    case MTYPE.EREPLY:
                        throw getErrorMessage(
                            TbError.SVR_LONG_READ_FAIL, msg);

                    default:
                        throwProtocolError(msg.MsgType);

                        break;
                }
            }
        }
        while (readMsg.isLastData == 0);

        return SupportClass.ToSByteArray(retStream.ToArray());
    }


    public override void ping()
    {
        if (Debug.TRACE)
            Debug.logMethod("IxneFen.ping", new object[] { conn });

        // Sends a ping and expects an OK; an error reply throws with the backend-error code.
        lock (stream)
        {
            TbMsg msg;

            try
            {
                TbMsgSend.TB_PING(stream, 0);
                msg = stream.readMsg();
            }
            catch
            {
                throw;
            }

            switch (msg.MsgType)
            {
                case MTYPE.OK_REPLY:
                    justOKReply((TbMsgOkReply)msg);

                    break;

                case MTYPE.EREPLY:
                    throwEreply(TbError.SVR_BACKEND_ERROR, msg);

                    break;

                default:
                    throwProtocolError(msg.MsgType);

                    break;
            }
        }
    }
    #endregion

    #region TxComm

    public override void xaCommit(
        TbXID xid,
        int flag)
    {
        if (Debug.TRACE)
        {
            Debug.logMethod("IxneFen.xaCommit",
                new object[] {
                    " RM: " + xid.m_rmGuid.ToString(),
                    " TX: " + xid.m_txnGuid,
                    " branchNum: " + xid.m_branchNum.ToString(),
                    " flag: " + Convert.ToString(flag)});
        }
        // The XA request carries the serialized XID. An error reply becomes a TbXAException with a
        // mapped code, and a TbOdpException raised during the exchange is rewrapped as XAER_PROTO.
        sbyte[] serializedXid = xid.getSerializedXid();

        lock (stream)
        {
            try
            {
                TbMsgSend.XA(stream,
                    TbMsgXARequest.COMMIT,
                    flag, serializedXid, serializedXid.Length, 0);

                TbMsg msg = stream.readMsg();

                switch (msg.MsgType)
                {
                    case MTYPE.OK_REPLY:

                        return;

                    case MTYPE.EREPLY:
                        doXAErrorReply(TbError.SVR_XA_COMMIT_ERROR, msg);
                        return;

                    default:
                        throw new TbXAException(TbXAException.XAER_PROTO,
                            "Invalid protocol: " + msg.MsgType);
                }
            }
            catch (TbOdpException e)
            {
                throw new TbXAException(
                    TbXAException.XAER_PROTO,
                    e.Message);
            }
        }
    }

    public override void xaEnd(
        TbXID xid,
        int flag)
    {
        if(Debug.TRACE)
        {
            Debug.logMethod("IxneFen.xaEnd", 
                    new object[] { 
                            " RM: " + xid.m_rmGuid.ToString(), 
                            " TX: " + xid.m_txnGuid, 
                            " branchNum: " + xid.m_branchNum.ToString(), 
                            " flag: " + Convert.ToString( flag)    });
        }
        sbyte[] serializedXid = xid.getSerializedXid();

        // isXa is cleared before the request is sent, so later statements go back to the
        // autocommit-based commit mode even if ending the branch fails.
        isXa = false;

        lock (stream)
        {
            try
            {
                TbMsgSend.XA(
                    stream, TbMsgXARequest.END, flag, serializedXid,
                    serializedXid.Length, 0);

                TbMsg msg = stream.readMsg();

                switch (msg.MsgType)
                {
                    case MTYPE.OK_REPLY:
                        return;

                    case MTYPE.EREPLY:
                        doXAErrorReply(TbError.SVR_XA_END_ERROR, msg);
                        return;

                    default:
                        throw new TbXAException(TbXAException.XAER_PROTO,
                                                "Invalid protocol: " +
                                                msg.MsgType);
                }
            }
            catch (TbOdpException e)
            {
                throw new TbXAException(TbXAException.XAER_PROTO, e.Message);
            }
        }

    }

    public override void xaOpen()
    {
        if (Debug.TRACE)
            Debug.logMethod("IxneFen.xaOpen", new object[] { conn });

        // isXa is set before the request, so statements after xaOpen run with commit mode 0. Both
        // OK and EREPLY return normally, and only an unknown reply type is an error.
        isXa = true;

        TbMsg reply = null;

        lock (stream)
        {
            try
            {
                TbMsgSend.XA_OPEN(stream, 0, 500, 60, 0);

                reply = stream.readMsg();

                switch (reply.MsgType)
                {
                    case MTYPE.OK_REPLY:
                        return;

                    case MTYPE.EREPLY:
                        return;

                    default:
                        throw TbError.newSQLException(
                            TbError.INTERNAL_COMM_PROTOCOL_ERROR_INVALID_PROTOCOL,
                            reply.MsgType);
                }
            }
            catch (TbOdpException)
            {
                throw TbError.newSQLException(
                    TbError.INTERNAL_COMM_PROTOCOL_ERROR_INVALID_PROTOCOL,
                    reply.MsgType);
            }
        }
    }

    public override void xaClose()
    {
        if (Debug.TRACE)
            Debug.logMethod("IxneFen.xaClose", new object[] { conn });

        TbMsg reply = null;

        lock (stream)
        {
            try
            {
                // Handles replies the same way as xaOpen, so an error reply is not raised. isXa is
                // left unchanged.
                TbMsgSend.XA_CLOSE(stream, 0);
                reply = stream.readMsg();

                switch (reply.MsgType)
                {
                    case MTYPE.OK_REPLY:
                        return;

                    case MTYPE.EREPLY:
                        return;

                    default:
                        throw TbError.newSQLException(
                            TbError.INTERNAL_COMM_PROTOCOL_ERROR_INVALID_PROTOCOL,
                            reply.MsgType);
                }
            }
            catch (TbOdpException)
            {
                throw TbError.newSQLException(
                    TbError.INTERNAL_COMM_PROTOCOL_ERROR_INVALID_PROTOCOL,
                    reply.MsgType);
            }
        }
    }

    public override int xaPrepare(TbXID xid)
    {
        if (Debug.TRACE)
        {
            Debug.logMethod("IxneFen.xaPrepare", new object[] { 
                    " RM: " + xid.m_rmGuid.ToString(), 
                    " TX: " + xid.m_txnGuid, 
                    " branchNum: " + xid.m_branchNum.ToString() });
        }
        sbyte[] serializedXid = xid.getSerializedXid();

        lock (stream)
        {
            try
            {
                TbMsgSend.XA(stream, TbOraDialect.TX_PREPARE, 0, serializedXid,
                    serializedXid.Length, 0);

                TbMsg msg = stream.readMsg();

                switch (msg.MsgType)
                {
                    // Returns 0 on OK. On an error reply, XAER_RDONLY or XAER_NOTA are returned as
                    // results, and other mapped codes are thrown.
                    case MTYPE.OK_REPLY:
                        return 0;

                    case MTYPE.EREPLY:
                        return doXAPrepareErrorReply(msg);

                    default:
                        throw TbError.newSQLException(
                            TbError.INTERNAL_COMM_PROTOCOL_ERROR_INVALID_PROTOCOL,
                            msg.MsgType);
                }
            }
            catch (TbOdpException e)
            {
                throw new TbXAException(TbXAException.XAER_PROTO, e.Message);
            }
        }
    }

    public override void xaRollback(
        TbXID xid,
        int flag)
    {
        if (Debug.TRACE)
        {
            Debug.logMethod("IxneFen.xaRollback", 
                new object[] {
                    " RM: " + xid.m_rmGuid.ToString(),
                    " TX: " + xid.m_txnGuid,
                    " branchNum: " + xid.m_branchNum.ToString(), 
                    " flag: " + Convert.ToString(flag)   });
        }
        sbyte[] serializedXid = xid.getSerializedXid();

        lock (stream)
        {
            try
            {
                // Same exchange as xaCommit, but with the ROLLBACK request.
                TbMsgSend.XA(stream,
                    TbMsgXARequest.ROLLBACK,
                    flag, serializedXid, serializedXid.Length, 0);

                TbMsg msg = stream.readMsg();

                switch (msg.MsgType)
                {
                    case MTYPE.OK_REPLY:

                        return;

                    case MTYPE.EREPLY:
                        doXAErrorReply(
                            TbError.SVR_XA_ROLLBACK_ERROR,
                            msg);

                        return;

                    default:
                        throw TbError.newSQLException(
                            TbError.INTERNAL_COMM_PROTOCOL_ERROR_INVALID_PROTOCOL,
                            msg.MsgType);
                }

            }
            catch (TbOdpException e)
            {
                throw new TbXAException(TbXAException.XAER_PROTO, e.Message);
            }
        }
    }

    public override void xaStart(
        TbXID xid,
        int flag)
    {
        if (Debug.TRACE)
        {
            Debug.logMethod("IxneFen.xaStart", new object[] { 
                    " RM: " + xid.m_rmGuid.ToString(), 
                    " TX: " + xid.m_txnGuid,
                    " branchNum: " + xid.m_branchNum.ToString(), 
                    " flag: " + Convert.ToString(flag)});
        }
        sbyte[] serializedXid = xid.getSerializedXid();

        lock (stream)
        {
            try
            {
                // The 0x10000 bit is split out of flag: the flag argument has it cleared, and the
                // last argument carries only that bit. Example: flag 0x10001 sends 1 and 0x10000.
                TbMsgSend.XA(stream,
                    TbMsgXARequest.START,
                    flag & ~0x10000,
                    serializedXid,
                    serializedXid.Length,
                    flag & 0x10000
                    );

                TbMsg msg = stream.readMsg();

                switch (msg.MsgType)
                {
                    case MTYPE.OK_REPLY:
                        return;

                    case MTYPE.EREPLY:
                        doXAErrorReply(
                            TbError.SVR_XA_START_ERROR,
                            msg);
                        return;

                    default:
                        throw TbError.newSQLException(
                            TbError.INTERNAL_COMM_PROTOCOL_ERROR_INVALID_PROTOCOL,
                            msg.MsgType);
                }
            }
            catch (TbOdpException e)
            {
                throw new TbXAException(TbXAException.XAER_PROTO, e.Message);
            }
        }
    }

    private void doXAErrorReply(
        int errorCode,
        TbMsg msg)
    {
        if (Debug.TRACE)
        {
            Debug.logMethod("IxneFen.doXAErrorReply", new object[] { conn });
        }
        // Always throws a TbXAException whose code comes from mappingXAErrorCode.
        TbOdpException oe = getErrorMessage(
               errorCode,
               msg);
        throw new TbXAException(
            mappingXAErrorCode(oe.ErrorCode),
            oe.Message);
    }

    private int doXAPrepareErrorReply(TbMsg msg)
    {
        if (Debug.TRACE)
        {
            Debug.logMethod("IxneFen.doXAPrepareErrorReply", new object[] { conn });
        }
        // A TbOdpException raised while turning the reply into an exception is caught, and
        // XAER_PROTO is returned instead.
        try
        {
            TbOdpException oe = getErrorMessage(
                    TbError.SVR_XA_PREPARE_ERROR,
                    msg);

            if (mappingXAErrorCode(oe.ErrorCode)
                    == TbXAException.XAER_RDONLY)
            {
                return TbXAException.XAER_RDONLY;
            }
            else if (mappingXAErrorCode(oe.ErrorCode)
                    == TbXAException.XAER_NOTA)
            {
                return TbXAException.XAER_NOTA;
            }

            throw new TbXAException(
                mappingXAErrorCode(oe.ErrorCode),
                oe.Message);

        }
        catch (TbOdpException)
        {
        }

        return TbXAException.XAER_PROTO;
    }

    private int mappingXAErrorCode(int code)
    {
        // Translates server error codes into XA codes; any code not listed maps to XAER_PROTO.
        switch (code)
        {
            case -25001:
                return TbXAException.XAER_PROTO;

            case -25005:
                return -5;

            case -25002:
                return TbXAException.XAER_NOTA;

            case -25007:
                return TbXAException.XAER_RDONLY;

            case -25008:
                return -8;

            case -25010:
                return 7;

            case -25011:
                return 6;

            case -25012:
                return 5;

            case -25009:
                return -3;

            case -25003:
                return -9;

            case -25004:
                return -2;

            case -25006:
                return 100;

            case -25013:
                return 4;

            default:
                return TbXAException.XAER_PROTO;
        }
    }


    #endregion

    #region DIRECT PATH LOAD

    public override void dirPathAbort()
    {
        if (Debug.TRACE)
            Debug.logMethod("IxneFen.dirPathAbort", new object[] { conn });

        lock (stream)
        {
            // Aborts the direct path load with the usual OK, EREPLY and protocol-error handling.
            TbMsgSend.DPL_ABORT(stream);

            TbMsg msg = stream.readMsg();

            switch (msg.MsgType)
            {
                case MTYPE.OK_REPLY:
                    justOKReply((TbMsgOkReply)msg);

                    break;

                case MTYPE.EREPLY:
                    throwEreply(TbError.SVR_DPL_ABORT, msg);

                    break;

                default:
                    throwProtocolError(msg.MsgType);

                    break;
            }
        }
    }
    
    public override void dirPathDataSave(int action)
    {
        if (Debug.TRACE)
            Debug.logMethod("IxneFen.dirPathDataSave", 
                new object[] { conn, action });
        
        lock (stream)
        {
            // The action value is passed to the server unchanged, with the same reply handling as
            // dirPathAbort.
            TbMsgSend.DPL_DATASAVE(stream, action);

            TbMsg msg = stream.readMsg();

            switch (msg.MsgType)
            {
                case MTYPE.OK_REPLY:
                    justOKReply((TbMsgOkReply)msg);

                    break;

                case MTYPE.EREPLY:
                    throwEreply(TbError.SVR_DPL_DATASAVE, msg);

                    break;

                default:
                    throwProtocolError(msg.MsgType);

                    break;
            }
        }
    }

    public override void dirPathFinish()
    {
        if (Debug.TRACE)
            Debug.logMethod("IxneFen.dirPathFinish", new object[] { conn });

        lock (stream)
        {
            // Finishes the direct path load; only OK is accepted.
            TbMsgSend.DPL_FINISH(stream);

            TbMsg msg = stream.readMsg();

            switch (msg.MsgType)
            {
                case MTYPE.OK_REPLY:
                    justOKReply((TbMsgOkReply)msg);

                    break;

                case MTYPE.EREPLY:
                    throwEreply(TbError.SVR_DPL_FINISH, msg);

                    break;

                default:
                    throwProtocolError(msg.MsgType);

                    break;
            }
        }
    }

    public override void dirPathFlushRow()
    {
        if (Debug.TRACE)
            Debug.logMethod("IxneFen.dirPathFinish", new object[] { conn });

        lock (stream)
        {
            // Requests a row flush for the direct path load; only OK is accepted.
            TbMsgSend.DPL_FLUSH_ROW(stream);

            TbMsg msg = stream.readMsg();

            switch (msg.MsgType)
            {
                case MTYPE.OK_REPLY:
                    justOKReply((TbMsgOkReply)msg);

                    break;

                case MTYPE.EREPLY:
                    throwEreply(TbError.SVR_DPL_FLUSH_ROW, msg);

                    break;

                default:
                    throwProtocolError(msg.MsgType);

                    break;
            }
        }
    }

    public override void dirPathLoadStream(TbDirPathStream dirPathStream, TbStreamDataWriter writer, int partialFlag)
    {
        if (Debug.TRACE)
            Debug.logMethod("IxneFen.dirPathLoadStream",
                new object[] { conn, partialFlag.ToString() });
        
        lock (stream)
        {
            try
            {
                // The caller has already filled writer with the load data. Here its header and DPL
                // fields are patched in place: the message type, a zero QPS size, the partial
                // flag, and the size of the data from DPL_PARAM_INFO_OFFSET onward.
                writer.reWriteInt(TbMsgHeader.HDR_MSG_TYPE_OFFSET, TbOraDialect.MTYPE_DPL_LOAD_STREAM, 4);
                writer.reWriteLong(TbMsgHeader.HDR_QPS_SIZE_OFFSET, 0, TbMsgHeader.HDR_QPS_SIZE_SIZE);
                writer.reWriteInt(DPL.PARTIAL_FLAG_OFFSET, partialFlag, 4);
                writer.reWriteInt(DPL.INFO_SIZE_OFFSET, writer.BufferedDataSize - TbDirPathStream.DPL_PARAM_INFO_OFFSET, 4);
                // Four padding bytes are appended before the header data size is computed, so that
                // size includes them.
                writer.putPadding(4);
                writer.reWriteInt(TbMsgHeader.HDR_DATA_SIZE_OFFSET, writer.BufferedDataSize - TbMsgHeader.HDR_SIZE,
                            TbMsgHeader.HDR_DATA_SIZE_SIZE);
                stream.flush(writer);
            }
            finally
            {
                // The DPL buffer is cleared even when flushing fails, so the next load starts
                // empty.
                writer.clearDPLBuffer();
            }

            TbMsg msg = stream.readMsg();

            switch (msg.MsgType)
            {
                case MTYPE.DPL_LOAD_STREAM_REPLY:
                    TbMsgDplLoadStreamReply loadReply = (TbMsgDplLoadStreamReply)msg;
                    int rowCnt = loadReply.rowCnt;
                    int returnCode = loadReply.returnCode;

                    // Row counts are added before the return code is checked, so a failed load
                    // still records them.
                    dirPathStream.addRowCnt(rowCnt);
                    dirPathStream.addTotalRowCnt(rowCnt);
                    dirPathStream.setReturnCode(returnCode);

                    if (returnCode == TbDirPathStream.DPL_LOAD_STREAM_FAIL)
                    {
                        throw loadReply.getException(TbError.SVR_DPL_LOADSTREAM);
                    }

                    break;

                case MTYPE.EREPLY:
                    throwEreply(TbError.SVR_DPL_LOADSTREAM, msg);

                    break;

                default:
                    throwProtocolError(msg.MsgType);

                    break;
            }
        }
    }

    public override void dirPathPrepare(TbDirPathStream dplStream)
    {
        if (Debug.TRACE)
            Debug.logMethod("IxneFen.prepareDirPathLoad", new object[] { conn, dplStream });

        TbDirPathMetaData dplMetaData = dplStream.DPLMetaData;
        int colCnt = dplMetaData.ColumnCnt;

        TbColNameList[] columnInfos = new TbColNameList[colCnt];

        // Column names are taken from 1-based positions in the metadata.
        for (int i = 0; i < colCnt; i++)
        {
            columnInfos[i] = new TbColNameList();
            columnInfos[i].set_Renamed(dplMetaData.getColumn(i + 1));
        }

        // The logging flag follows the metadata's LogFlag.
        int logFlag = (dplMetaData.LogFlag == TbDirPathMetaData.LOG) ? TbMsgDplPrepare.LOG_FLAG_LOGGING : TbMsgDplPrepare.LOG_FLAG_NOLOGGING; 

        lock (stream)
        {
            TbMsgSend.DPL_PREPARE(stream, 
                logFlag, 
                dplMetaData.Schema, dplMetaData.Table, 
                colCnt, columnInfos);

            TbMsg msg = stream.readMsg();

            switch (msg.MsgType)
            {
                case MTYPE.DPL_PREPARE_REPLY:

                    // The server must describe exactly the requested number of columns, or the
                    // call fails with SVR_DPL_COLUMN_CNT_MISMATCH. The returned descriptions are
                    // stored on the stream's metadata.
                    if (colCnt != ((TbMsgDplPrepareReply)msg).colMeta.Length)
                        throw TbError.newSQLException(TbError.SVR_DPL_COLUMN_CNT_MISMATCH); 

                    TbColumnDesc[] c_msg =((TbMsgDplPrepareReply)msg).colMeta;
                    dplStream.DPLMetaData.ColumnMetas = c_msg;
                    break;

                case MTYPE.EREPLY:
                    throwEreply(TbError.SVR_DPL_PREPARE, msg);

                    break;

                default:
                    throwProtocolError(msg.MsgType);

                    break;
            }
        }
    }

    public override void dirPathPrepareParallel(TbDirPathStream dplStream)
    {
        if (Debug.TRACE)
            Debug.logMethod("IxneFen.dirPathPrepareParallel", new object[] { conn, dplStream });

        TbDirPathMetaData dplMetaData = dplStream.DPLMetaData;
        int colCnt = dplMetaData.ColumnCnt;

        TbColNameList[] columnInfos = new TbColNameList[colCnt];

        for (int i = 0; i < colCnt; i++)
        {
            columnInfos[i] = new TbColNameList();
            columnInfos[i].set_Renamed(dplMetaData.getColumn(i + 1));
        }

        int logFlag = (dplMetaData.LogFlag == TbDirPathMetaData.LOG) ? TbMsgDplPrepare.LOG_FLAG_LOGGING : TbMsgDplPrepare.LOG_FLAG_NOLOGGING;
        // Adds a parallel flag and the target partition to the prepare request; reply handling
        // matches dirPathPrepare.
        int parallelFlag = (dplMetaData.ParallelFlag == TbDirPathMetaData.PARALLEL ? TbMsgDplPrepare.PARALLEL_FLAG : TbMsgDplPrepare.NON_PARALLEL); 

        lock (stream)
        {
            TbMsgSend.DPL_PREPARE_PARALLEL(stream,
                logFlag, 
                parallelFlag,
                dplMetaData.Schema, dplMetaData.Table,
                dplMetaData.Partition,
                colCnt, columnInfos);

            TbMsg msg = stream.readMsg();

            switch (msg.MsgType)
            {
                case MTYPE.DPL_PREPARE_REPLY:

                    if (colCnt != ((TbMsgDplPrepareReply)msg).colMeta.Length)
                        throw TbError.newSQLException(TbError.SVR_DPL_COLUMN_CNT_MISMATCH);

                    TbColumnDesc[] c_msg = ((TbMsgDplPrepareReply)msg).colMeta;
                    dplStream.DPLMetaData.ColumnMetas = c_msg;
                    break;

                case MTYPE.EREPLY:
                    throwEreply(TbError.SVR_DPL_PREPARE, msg);

                    break;

                default:
                    throwProtocolError(msg.MsgType);

                    break;
            }
        }
    }
    #endregion
    }
}
