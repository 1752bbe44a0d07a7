/*
 * Frames messages over a TCP socket in two formats: a fixed 250-byte header followed by a body
 * whose length the header gives, and an 80-byte header that can be followed by a body and then a
 * file stream. Receiving works either through an asynchronous chain or through the blocking reads
 * in Recv and RecvE2EMsg. In the chain, AsyncRecvHeaderStart starts a header read, AsyncRecvHeader
 * loops until 250 bytes arrive and then hands off to AsyncRecv for the body, and both paths end in
 * the overridable RecvFinished. Asynchronous sending copies a node's header and body into this
 * node's send buffers and marks it Busy, then chains AsyncSendHeader, AsyncSend and SendFinished,
 * which drains queued header/body pairs before going back to Idle. The request and response
 * builders write fixed-width text headers straight to the socket with blocking Send calls, and
 * Close detaches the socket atomically.
 */
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.IO;
using System.Threading;
using System.Text;

using FenlaVan.Core;

namespace FenlaVan.Msnger
{
    #region EnumEndPointType
    /// <summary>
    /// 소켓종류
    /// </summary>
    public enum EnumEndPointType
    {
        /// <summary>
        /// User
        /// </summary>
        USR,
        /// <summary>
        /// Server
        /// </summary>
        SVR,
        /// <summary>
        /// MsngerSvr
        /// </summary>
        MSN,
        /// <summary>
        /// WebHost
        /// </summary>
        WEB
    }
    #endregion EnumEndPointType

    #region EnumEndPointSendStatus
    /// <summary>
    /// 전송상태
    /// </summary>
    public enum EnumEndPointSendStatus
    {
        /// <summary>
        /// 소켓이 사용중
        /// </summary>
        Busy,
        /// <summary>
        /// 소켓이 놀고 있음.
        /// </summary>
        Idle,
    }
    #endregion EnumEndPointSendStatus

    #region EnumEndPointStatus
    /// <summary>
    /// 소켓 연결 상태
    /// </summary>
    public enum EnumEndPointStatus
    {
        /// <summary>
        /// 접속
        /// </summary>
        Accept,
        /// <summary>
        /// SSL Handshake 완료
        /// </summary>
        Handshake,
    }
    #endregion EnumEndPointStatus
    
    #region class Big2MsngerNode
    /// <summary>
    /// 좋은 소켓
    /// </summary>
    public abstract class Big2MsngerNode
    {
        #region Member Field(s)

        /// <summary>
        /// Set once through the Socket property; only Close clears it, and that is what allows a
        /// new socket to be assigned afterwards.
        /// </summary>
        private Socket _Socket;
        /// <summary>
        /// Null means no encoding was chosen, and the EpEncoding getter then returns
        /// Encoding.Default.
        /// </summary>
        private Encoding _EpEncoding = null;

        /// <summary>
        /// Receive buffer sized for the 250-byte header; RecvE2EMsg uses only its first 80 bytes.
        /// Asynchronous sends take the header to send from the source node's copy of this buffer,
        /// so its contents are overwritten by that node's next receive.
        /// </summary>
        private byte[] _HeaderBuff = new byte[250];

        /// <summary>
        /// Holds this node's own copy of the header currently being sent, so the source buffer can
        /// be reused while the send is in flight.
        /// </summary>
        private byte[] _SendHeaderBuff = new byte[250];
        #endregion

        #region Constructor(s)
        /// <summary>
        /// 생성자
        /// </summary>
        public Big2MsngerNode()
        {
            // Starting Idle lets the first AsyncSendHeaderStart send at once instead of queuing.
            EndPointSendStatus = EnumEndPointSendStatus.Idle;
            // Holds header and body arrays in alternating order, one pair per waiting message;
            // SendFinished depends on that pairing.
            SendQueue = new Queue<byte[]>();
        }
        #endregion Constructor(s)

        #region public property(s)
        #region public property EndPointType
        /// <summary>
        /// 소켓종류
        /// </summary>
        public EnumEndPointType EndPointType { get; protected internal set; }
        #endregion EndPointType

        #region public property Socket
        /// <summary>
        /// 소켓
        /// </summary>
        public Socket Socket
        {
            get
            {
                return _Socket;
            }
            set
            {
                // Assigning over a live socket is refused. After Close swaps the field to null
                // through Interlocked.Exchange, a new socket may be assigned.
                if (_Socket != null)
                    throw new Exception("Is Not Null Socket");
                _Socket = value;
            }
        }
        #endregion Socket

        #region public property EndPointSendStatus
        /// <summary>
        /// 소켓 전송상태
        /// </summary>
        public EnumEndPointSendStatus EndPointSendStatus { get; protected internal set; }
        #endregion EndPointSendStatus

        #region public property TempFileName
        /// <summary>
        /// 전문성격에 따라 받을때 임시파일명
        /// </summary>
        public string TempFileName { get; private set; }
        #endregion TempFileName

        #region public property MessageDateTime
        /// <summary>
        /// 전문 발송 시간
        /// </summary>
        public DateTime MessageDateTime { get; private set; }
        #endregion MessageDateTime

        #region public property MessageNo
        /// <summary>
        /// 전문 일련번호
        /// </summary>
        public int MessageNo { get; private set; }
        #endregion MessageNo

        #region public property HeaderBuff
        /// <summary>
        /// 수신 헤더 버퍼
        /// </summary>
        public byte[] HeaderBuff { get { return _HeaderBuff; } }
        #endregion HeaderBuff

        #region public property HeaderOffset
        /// <summary>
        /// 수신 헤더 길이
        /// </summary>
        public int HeaderOffset { get; protected set; }
        #endregion HeaderOffset

        #region public property BodyBuff
        /// <summary>
        /// 수신 전문 버퍼
        /// </summary>
        public byte[] BodyBuff { get; set; }
        #endregion BodyBuff

        #region public property BodyOffset
        /// <summary>
        /// 수신 전문 길이
        /// </summary>
        public int BodyOffset { get; protected set; }
        #endregion BodyOffset

        #region public property SendHeaderBuff
        /// <summary>
        /// 발신 헤더 버퍼
        /// </summary>
        public byte[] SendHeaderBuff { get { return _SendHeaderBuff; } }
        #endregion SendHeaderBuff

        #region public property SendHeaderOffset
        /// <summary>
        /// 발신 헤더 길이
        /// </summary>
        public int SendHeaderOffset { get; protected set; }
        #endregion SendHeaderOffset

        #region public property SendBodyBuff
        /// <summary>
        /// 발신 전문 버퍼
        /// </summary>
        public byte[] SendBodyBuff { get; set; }
        #endregion SendBodyBuff

        #region public property SendBodyOffset
        /// <summary>
        /// 발신 전문 길이
        /// </summary>
        public int SendBodyOffset { get; protected set; }
        #endregion SendBodyOffset

        #region private property SendQueue
        /// <summary>
        /// 발신 전문 큐
        /// </summary>
        private Queue<byte[]> SendQueue { get; set; }
        #endregion SendQueue

        #region public property RecvAsyncResult
        /// <summary>
        /// 비동기식 수신결과
        /// </summary>
        public IAsyncResult RecvAsyncResult { get; protected set; }
        #endregion RecvAsyncResult

        #region public property SendAsyncResult
        /// <summary>
        /// 비동기식 발신결과
        /// </summary>
        public IAsyncResult SendAsyncResult { get; protected set; }
        #endregion SendAsyncResult

        #region public property MsngerHeader
        /// <summary>
        /// 수신 메세지 헤더
        /// </summary>
        public Big2MsngerHeader MsngerHeader { get; protected set; }
        #endregion MsngerHeader

        #region public property MsngerE2EMsgHeader
        /// <summary>
        /// 수신 E2E 메시지 헤더
        /// </summary>
        public Big2MsngerE2EMsgHeader MsngerE2EMsgHeader { get; protected set; }
        #endregion MsngerE2EMsgHeader

        #region public property EpEncoding
        /// <summary>
        /// 문자셋
        /// </summary>
        public Encoding EpEncoding
        {
            get
            {
                // The fallback is not stored, so a later SetEpEncoding still takes effect.
                if (_EpEncoding == null)
                {
                    return Encoding.Default;
                }
                return _EpEncoding;
            }
            private set
            {
                _EpEncoding = value;
            }
        }
        #region public method SetEpEncoding(string)
        /// <summary>
        /// 문자셋 지정
        /// </summary>
        /// <param name="hanEncodingTypeName">문자셋</param>
        public void SetEpEncoding(string hanEncodingTypeName)
        {
            // An empty name selects Encoding.Default, and any other name goes to
            // Encoding.GetEncoding, which throws for names it does not know; a null name fails on
            // Length. The chosen encoding sets the byte counts used for padding in SendMsgResponse
            // and the byte conversion of headers and bodies in the E2E methods.
            EpEncoding = hanEncodingTypeName.Length < 1 ? Encoding.Default : Encoding.GetEncoding(hanEncodingTypeName);
        }
        #endregion SetEpEncoding
        #endregion EpEncoding
        #endregion public property(s)
        
        #region public method(s)
        #region AsyncRecvHeaderStart
        /// <summary>
        /// 비동기식 수신 시작
        /// </summary>
        /// <param name="node">대상소켓</param>
        public virtual void AsyncRecvHeaderStart(Big2MsngerNode node)
        {
            try
            {
                // Both offsets are reset here because the callbacks add received counts to them;
                // stale values would make the reads start partway into the buffers.
                node.HeaderOffset = 0;
                node.BodyOffset = 0;
                if (node.Socket == null)
                    throw new Exception("AsyncRecvHeaderStart Socket Is Null Error");

                // Reads into the node passed in, which need not be this instance; that node
                // travels as the async state, and the callback is bound to it.
                node.RecvAsyncResult = node.Socket.BeginReceive(node.HeaderBuff, node.HeaderOffset
                                , node.HeaderBuff.Length - node.HeaderOffset, SocketFlags.None
                                , new AsyncCallback(node.AsyncRecvHeader), node);
            }
            catch (Exception ex)
            {
                // Any failure to start, including a null socket, reaches the caller as this
                // generic exception.
                throw new Exception("AsyncRecvHeaderStart Error");
            }
        }
        #endregion AsyncRecvHeaderStart

        #region AsyncRecvHeader
        /// <summary>
        /// 헤더 비동기 수신(콜백)
        /// </summary>
        /// <param name="ar">결과</param>
        public virtual void AsyncRecvHeader(IAsyncResult ar)
        {
            // The state object is the node whose socket and buffers this read belongs to.
            Big2MsngerNode node = (Big2MsngerNode)ar.AsyncState;
            try
            {
                // EndReceive throws once the socket is closed, and after Close the Socket property
                // is null. Both cases land in the catch, which calls Close again; that second call
                // is harmless because the exchange then returns null.
                int cnt = node.Socket.EndReceive(ar);
                // Zero bytes means the peer shut down the connection.
                if (cnt <= 0)
                {//종료.
                    node.Close();
                    return;
                }
                node.HeaderOffset += cnt;
                // TCP may deliver the header in pieces. For example, a first read of 100 bytes
                // leaves 150, so the read resumes at offset 100 asking for 150 until all 250 are
                // in.
                if (node.HeaderOffset < 250)
                {
                    node.RecvAsyncResult = node.Socket.BeginReceive(node.HeaderBuff, node.HeaderOffset
                                    , node.HeaderBuff.Length - node.HeaderOffset
                                    , SocketFlags.None
                                    , new AsyncCallback(node.AsyncRecvHeader), node);
                    return;
                }
                // The header is parsed only after all 250 bytes are present, and its BodyLength
                // decides whether a body follows.
                node.MsngerHeader = new Big2MsngerHeader(node.HeaderBuff, node.HeaderOffset);
                if (node.MsngerHeader.BodyLength > 0)
                {
                    // A fresh array is allocated for each message, so a body already handed to
                    // RecvFinished or queued for sending is not overwritten by the next message.
                    node.BodyBuff = new byte[node.MsngerHeader.BodyLength];
                    node.RecvAsyncResult = node.Socket.BeginReceive(node.BodyBuff, node.BodyOffset
                            , node.BodyBuff.Length - node.BodyOffset
                            , SocketFlags.None, new AsyncCallback(node.AsyncRecv), node);
                    return;
                }
                else
                {
                    // A null body marks a header-only message for RecvFinished.
                    node.BodyBuff = null;
                    // The base RecvFinished does nothing, and no further receive is started here,
                    // so the chain stops after this message unless an override starts the next
                    // header read. It is called on this instance with node as the argument.
                    RecvFinished(node);
                }
            }
            catch (Exception ex)
            {
                //종료..
                node.Close();
            }
        }
        #endregion AsyncRecvHeader

        #region AsyncRecv
        /// <summary>
        /// 본문 비동기 수신(콜백) ..
        /// </summary>
        /// <param name="ar">결과</param>
        public virtual void AsyncRecv(IAsyncResult ar)
        {
            // Same state object as in the header callback; BodyBuff was sized from that node's
            // parsed header.
            Big2MsngerNode node = (Big2MsngerNode)ar.AsyncState;
            try
            {
                // A closed or detached socket throws here and ends in the catch, which closes the
                // node.
                int cnt = node.Socket.EndReceive(ar);
                if (cnt <= 0)
                {//종료..
                    node.Close();
                    return;
                }
                node.BodyOffset += cnt;
                // Each read asks only for the bytes still missing, so reading stops exactly at
                // BodyLength and never consumes bytes of the following message.
                if (node.BodyOffset < node.BodyBuff.Length)
                {
                    node.RecvAsyncResult = node.Socket.BeginReceive(node.BodyBuff, node.BodyOffset
                            , node.BodyBuff.Length - node.BodyOffset, SocketFlags.None,
                            new AsyncCallback(node.AsyncRecv), node);
                    return;
                }

                // Reached only when the body is complete.
                RecvFinished(node);
            }
            catch (Exception ex)
            {
                //종료..
                node.Close();
            }
        }
        #endregion AsyncRecv

        #region AsyncSendHeaderStart
        /// <summary>
        /// 비동기식 발신 시작.
        /// </summary>
        /// <param name="node">대상소켓</param>
        public virtual void AsyncSendHeaderStart(Big2MsngerNode node)
        {
            try
            {
                // Locking on this serializes the Busy check against SendFinished, whose callers
                // run it under a lock on the node. The callback state below is this, so in that
                // path the node is this same instance.
                lock (this)
                {
                    // Sending uses this instance's socket while the header and body come from the
                    // parameter node, so a message received on one node can be sent out through
                    // another.
                    if (Socket == null)
                    {
                        throw new Exception("AsyncSendHeaderStart Socket Is Null Error");
                    }
                    if (EndPointSendStatus == EnumEndPointSendStatus.Busy)
                    {//앞 전문 발신 중 : 큐에 넣는다 (SendFinished 가 보낸다)
                        // The header is cloned because the source node's HeaderBuff is refilled by
                        // its next receive. The body array is queued by reference, so the caller
                        // must not change it afterwards. A null body is queued as is and later
                        // sent as a header-only message.
                        SendQueue.Enqueue((byte[])node.HeaderBuff.Clone());
                        SendQueue.Enqueue(node.BodyBuff);
                        return;
                    }
                    // Busy stays set until SendFinished finds the queue empty, so every call made
                    // in the meantime is queued in arrival order.
                    EndPointSendStatus = EnumEndPointSendStatus.Busy;
                    node.HeaderBuff.CopyTo(SendHeaderBuff, 0);
                    SendBodyBuff = node.BodyBuff;
                    //전문 발신..
                    SendHeaderOffset = 0;
                    SendBodyOffset = 0;

                    // Only the header goes out here; AsyncSendHeader sends the body once all 250
                    // header bytes are out.
                    SendAsyncResult = Socket.BeginSend(SendHeaderBuff, SendHeaderOffset
                                    , SendHeaderBuff.Length - SendHeaderOffset, SocketFlags.None
                                    , new AsyncCallback(AsyncSendHeader), this);
                }
            }
            catch (Exception ex)
            {
                // Failures here, including a null socket, surface as one generic exception.
                throw new Exception("AsyncRecvHeaderStart Error");
            }
        }
        #endregion AsyncSendHeaderStart

        #region AsyncSendHeader
        /// <summary>
        /// 헤더 비동기 발신(콜백)
        /// </summary>
        /// <param name="ar">결과</param>
        public virtual void AsyncSendHeader(IAsyncResult ar)
        {
            Big2MsngerNode node = (Big2MsngerNode)ar.AsyncState;
            try
            {
                // A zero count or a failed send closes the node. Exceptions are caught rather than
                // left to escape the callback thread, where an unhandled exception would end the
                // process.
                int cnt = node.Socket.EndSend(ar);
                if (cnt <= 0)
                {//종료..
                    node.Close();
                    return;
                }
                node.SendHeaderOffset += cnt;
                // Send may accept fewer bytes than asked, so the remainder is sent again from the
                // advanced offset until all 250 bytes have gone.
                if (node.SendHeaderOffset < 250)
                {
                    node.SendAsyncResult = node.Socket.BeginSend(node.SendHeaderBuff, node.SendHeaderOffset
                            , node.SendHeaderBuff.Length - node.SendHeaderOffset, SocketFlags.None
                            , new AsyncCallback(node.AsyncSendHeader), node);
                    return;
                }
                //전문  발신..

                if (SendBodyBuff != null && SendBodyBuff.Length > 0)
                {
                    // The body is sent in its own chain through AsyncSend, starting from the
                    // offset of zero set by AsyncSendHeaderStart or SendFinished.
                    node.RecvAsyncResult = node.Socket.BeginSend(node.SendBodyBuff, node.SendBodyOffset
                        , node.SendBodyBuff.Length - node.SendBodyOffset, SocketFlags.None, new AsyncCallback(node.AsyncSend), node);
                }
                else
                {
                    // A header-only message completes here. SendFinished runs under the node's
                    // lock to match the lock taken in AsyncSendHeaderStart.
                    lock (node) SendFinished(node);
                    return;
                }
            }
            catch (Exception ex)
            {
                //종료..
                node.Close();
            }
        }
        #endregion AsyncSendHeader

        #region AsyncSend
        /// <summary>
        /// 본문 비동기 발신(콜백) ..
        /// </summary>
        /// <param name="ar">결과</param>
        public virtual void AsyncSend(IAsyncResult ar)
        {
            Big2MsngerNode node = (Big2MsngerNode)ar.AsyncState;
            try
            {
                // As with the header, a zero count or an exception closes the node.
                int cnt = node.Socket.EndSend(ar);
                if (cnt <= 0)
                {//종료..
                    node.Close();
                    return;
                }
                node.SendBodyOffset += cnt;
                // Like the header, the body is sent again from the advanced offset until its whole
                // length has gone out.
                if (node.SendBodyOffset < node.SendBodyBuff.Length)
                {
                    node.RecvAsyncResult = node.Socket.BeginSend(node.SendBodyBuff, node.SendBodyOffset
                                    , node.SendBodyBuff.Length - node.SendBodyOffset
                                    , SocketFlags.None, new AsyncCallback(node.AsyncSend), node);
                    return;
                }
                // Completing the body hands over to SendFinished, which either starts the next
                // queued message or returns the node to Idle.
                lock (node) SendFinished(node);
            }
            catch (Exception ex)
            {
                node.Close();
            }
        }
        #endregion AsyncSend

        #region Recv
        /// <summary>
        /// 수신(Blocking)
        /// </summary>
        public virtual void Recv()
        {
            try
            {
                HeaderOffset = 0;
                BodyOffset = 0;
                // The socket is switched to non-blocking so the loop can poll with short sleeps
                // and give up instead of waiting forever.
                Socket.Blocking = false;
                int retryCnt = 0;
                while (true)
                {//수신 헤더 250 byte
                    SocketError msgSocketError;
                    // With the out SocketError overload, a non-blocking socket that has no data
                    // yet returns 0 with WouldBlock instead of throwing.
                    int cnt = Socket.Receive(HeaderBuff, HeaderOffset, HeaderBuff.Length - HeaderOffset, SocketFlags.None, out msgSocketError);
                    if (cnt == 0)
                    {
                        // Zero with any other status, such as Success after the peer closes, is
                        // treated as a receive error.
                        if (msgSocketError != SocketError.WouldBlock)
                        {
                            throw new Big2Exception("Sys-TcpRecvError");
                        }
                        // retryCnt counts consecutive empty polls taken 100 ms apart. The check
                        // throws on the poll after the 101st sleep, which is roughly ten seconds
                        // without data.
                        if (retryCnt > 100)//10초 Time Out
                        {
                            throw new Big2Exception("Sys-TcpRecvTimeOut");
                        }
                        retryCnt += 1;
                        Thread.Sleep(100);
                        continue;
                    }
                    else if (cnt < 0)
                    {
                        throw new Big2Exception("Sys-TcpRecvError");
                    }
                    // Any data resets the counter, so the limit applies to silence between chunks
                    // rather than to the whole message.
                    retryCnt = 0;
                    HeaderOffset += cnt;
                    if (HeaderOffset >= 250)
                    {
                        break;
                    }
                }
                // As in the async path, the header is parsed only after all 250 bytes have
                // arrived.
                MsngerHeader = new Big2MsngerHeader(HeaderBuff, HeaderOffset);
                // The body stays null when the header announces no body.
                BodyBuff = null;
                if (MsngerHeader.BodyLength > 0)
                {
                    retryCnt = 0;
                    BodyBuff = new byte[MsngerHeader.BodyLength];
                    while (true)
                    {
                        SocketError msgSocketError;
                        // Asks only for the missing bytes, so reading stops at the message
                        // boundary.
                        int cnt = Socket.Receive(BodyBuff, BodyOffset, BodyBuff.Length - BodyOffset, SocketFlags.None, out msgSocketError);
                        if (cnt == 0)
                        {
                            if (msgSocketError != SocketError.WouldBlock)
                            {
                                throw new Big2Exception("Sys-TcpRecvError");
                            }
                            if (retryCnt > 100)//10초 Time Out
                            {
                                throw new Big2Exception("Sys-TcpRecvTimeOut");
                            }
                            retryCnt += 1;
                            Thread.Sleep(100);
                            continue;
                        }
                        else if (cnt < 0)
                        {
                            throw new Big2Exception("Sys-TcpRecvError");
                        }
                        retryCnt = 0;
                        BodyOffset += cnt;
                        if (BodyOffset >= MsngerHeader.BodyLength)
                        {
                            break;
                        }
                    }
                }
                // Blocking mode is restored only on success; on failure the socket is closed
                // instead.
                Socket.Blocking = true;
            }
            catch (Exception ex)
            {//에러
                // Close detaches and closes the socket before the exception is rethrown, so the
                // caller is left with a node that has no socket.
                Close();
                throw ex;
            }
        }
        #endregion Recv

        #region RecvE2EMsg
        /// <summary>
        /// 수신E2E(Blocking)
        /// </summary>
        public virtual void RecvE2EMsg()
        {
            try
            {
                // Resets per-message state. TempFileName is emptied so that a message without a
                // file reports no file name.
                HeaderOffset = 0;
                BodyOffset = 0;
                BodyBuff = null;
                TempFileName = "";
                // Unlike Recv, this reads in blocking mode with no time limit.
                Socket.Blocking = true;
                //수신 헤더 80 byte
                while (true)
                {
                    SocketError msgSocketError;
                    // Reads only up to byte 80 of the shared header buffer, matching the
                    // 80-character headers built by the E2E send methods.
                    int cnt = Socket.Receive(HeaderBuff, HeaderOffset, 80 - HeaderOffset, SocketFlags.None, out msgSocketError);
                    if (cnt <= 0)
                    {
                        throw new Big2Exception("Sys-TcpRecvError");
                    }
                    HeaderOffset += cnt;
                    if (HeaderOffset >= 80)
                    {
                        break;
                    }
                }
                // The parsed header supplies BodyLength and FileLength, which drive the body phase
                // and the file phase below.
                MsngerE2EMsgHeader = new Big2MsngerE2EMsgHeader(HeaderBuff, HeaderOffset);
                if (MsngerE2EMsgHeader.BodyLength > 0)
                {//Body 수신
                    BodyBuff = new byte[MsngerE2EMsgHeader.BodyLength];
                    while (true)
                    {
                        SocketError msgSocketError;
                        int cnt = Socket.Receive(BodyBuff, BodyOffset, BodyBuff.Length - BodyOffset, SocketFlags.None, out msgSocketError);
                        if (cnt <= 0)
                        {
                            throw new Big2Exception("Sys-TcpRecvError");
                        }
                        BodyOffset += cnt;
                        if (BodyOffset >= MsngerE2EMsgHeader.BodyLength)
                        {
                            break;
                        }
                    }
                }
                if (MsngerE2EMsgHeader.FileLength > 0)
                {//File 수신
                    // Each file gets a unique name built from the date and a new GUID. The path
                    // starts at the root of the current drive or file system.
                    TempFileName = "/Big2/MsngerClient/TEMP_" + DateTime.Now.ToString("yyyyMMdd") + "_" + Guid.NewGuid().ToString();
                    if (!Directory.Exists(Path.GetDirectoryName(TempFileName)))
                    {
                        Directory.CreateDirectory(Path.GetDirectoryName(TempFileName));
                    }
                    byte[] b = new byte[5000];
                    Int64 cntFile = 0;
                    // CreateNew fails if the name already exists, so an existing file is never
                    // overwritten.
                    using (FileStream fs = File.Open(TempFileName, FileMode.CreateNew, FileAccess.Write))
                    {
                        while (true)
                        {
                            // Each read asks for at most 5000 bytes and never more than what
                            // remains. For example, a 12000-byte file is requested as 5000, 5000,
                            // then 2000, which leaves any following data on the socket. The cast
                            // to int holds because len is capped at 5000.
                            Int64 len = MsngerE2EMsgHeader.FileLength - cntFile;
                            if (len > b.Length)
                            {
                                len = b.Length;
                            }
                            SocketError msgSocketError;
                            int readedBytes = Socket.Receive(b, 0, ((int)len), SocketFlags.None, out msgSocketError);
                            if (readedBytes <= 0)
                            {
                                throw new Big2Exception("Sys-TcpRecvError");
                            }

                            fs.Write(b, 0, readedBytes);
                            cntFile += readedBytes;
                            if (cntFile >= MsngerE2EMsgHeader.FileLength)
                            {
                                break;
                            }
                        }
                    }
                }
                Socket.Blocking = true;
            }
            catch (Exception ex)
            {//에러
                // Closes the socket object directly instead of going through Close, so the Socket
                // property still returns the closed socket, and the setter keeps rejecting a new
                // one until Close runs.
                if (Socket != null)
                {
                    Socket.Close();
                }
                // The original exception is not passed on; callers see only this message.
                throw new Exception("SocketClose");
            }
        }
        #endregion RecvE2EMsg

        #region SendMsgResponse
        /// <summary>
        /// 받은 메세지에 대한 응답 송신
        /// </summary>
        /// <param name="msngerHeader">받은 헤더 정보</param>
        /// <param name="rsCode">응답코드</param>
        public virtual void SendMsgResponse(Big2MsngerHeader msngerHeader, string rsCode)
        {
            // Builds the response header as text: "BIG2:RS", the first character of the received
            // MessageType, the current time, the six-digit message number, then the source and
            // target types and ids. Each id is padded with spaces to 50 bytes in EpEncoding,
            // counted in bytes so a double-byte character takes two; for example, the id "AB" gets
            // 48 spaces. An id longer than 50 bytes yields a negative count, and new string
            // throws.
            string strSend = "BIG2:RS" + msngerHeader.MessageType.Substring(0, 1)
                        + DateTime.Now.ToString("yyyyMMddHHmmss")
                        + msngerHeader.MessageNo.ToString("000000")
                        + msngerHeader.SourceType
                        + msngerHeader.SourceUpperId
                        + (new string(' ', (50 - EpEncoding.GetByteCount(msngerHeader.SourceUpperId))))
                        + msngerHeader.SourceId
                        + (new string(' ', (50 - EpEncoding.GetByteCount(msngerHeader.SourceId))))
                        + msngerHeader.TargetType
                        + msngerHeader.TargetUpperId
                        + (new string(' ', (50 - EpEncoding.GetByteCount(msngerHeader.TargetUpperId))))
                        + msngerHeader.TargetId
                        + (new string(' ', (50 - EpEncoding.GetByteCount(msngerHeader.TargetId))))
                        + "0000000"
                        + (rsCode + new string(' ', 9)).Substring(0, 9);

            // Using the same encoding keeps each padded id field at 50 bytes. rsCode was padded or
            // cut to 9 characters, so "OK" becomes "OK" followed by seven spaces.
            byte[] byteResponse = EpEncoding.GetBytes(strSend);
            // A blocking Send normally sends everything; a short count is still treated as a
            // failure, and the node is closed.
            if (Socket.Send(byteResponse, 0, byteResponse.Length, SocketFlags.None) < byteResponse.Length)
            {
                Close();
                throw new Exception("Send Error : cnt < length");
            }
        }
        #endregion SendMsgResponse

        #region SendE2EMsgResponse
        /// <summary>
        /// E2E 응답 송신
        /// </summary>
        /// <param name="command">command</param>
        /// <param name="sender">송신자 구분</param>
        /// <param name="rsCode">응답코드</param>
        public virtual void SendE2EMsgResponse(string command, string sender, string rsCode)
        {
            // Delegates with an empty body, so only the header is sent, with a body length of
            // zero.
            SendE2EMsgResponse(command, sender, rsCode, "");
        }
        #region SendE2EMsgResponse(11)
        /// <summary>
        /// E2E 응답 송신 (본문 포함)
        /// </summary>
        /// <param name="command">command</param>
        /// <param name="sender">송신자 구분</param>
        /// <param name="rsCode">응답코드</param>
        /// <param name="strBody">응답 본문</param>
        public virtual void SendE2EMsgResponse(string command, string sender, string rsCode, string strBody)
        {
            // The body is converted first so that its byte length, not its character count, goes
            // into the header.
            byte[] byteBody = EpEncoding.GetBytes(strBody);
            // The fixed header is 5 + 14 time + 6 zeros + 20 command + 1 sender + "RES" + 6 code +
            // 10 length + 15 zeros, which totals 80 characters. Command and sender are padded or
            // cut by characters, so the header is 80 bytes only when they encode one byte per
            // character. The code is padded with '0', so "1" becomes "100000"; a 37-byte body
            // gives "0000000037".
            string strSend = "BIG2:"
                        + DateTime.Now.ToString("yyyyMMddHHmmss")
                        + "000000"
                        + (command + new string(' ', 20)).Substring(0, 20)
                        + (sender + new string(' ', 1)).Substring(0, 1)
                        + "RES"
                        + (rsCode + new string('0', 6)).Substring(0, 6)
                        + byteBody.Length.ToString(new string('0', 10))
                        + new string('0', 15);

            byte[] byteResponse = EpEncoding.GetBytes(strSend);
            if (Socket.Send(byteResponse, 0, byteResponse.Length, SocketFlags.None) < byteResponse.Length)
            {
                // On a short send the socket is closed directly rather than through Close, and the
                // body is never sent.
                if (Socket != null)
                {
                    Socket.Close();
                }
                throw new Exception("SocketClose");
            }
            // The body is sent as a second Send after the header, and only when it is not empty.
            if (byteBody.Length > 0)
            {
                if (Socket.Send(byteBody, 0, byteBody.Length, SocketFlags.None) < byteBody.Length)
                {
                    if (Socket != null)
                    {
                        Socket.Close();
                    }
                    throw new Exception("SocketClose");
                }
            }
        }
        #endregion SendE2EMsgResponse(11)
        #endregion SendE2EMsgResponse
        
        #region SendE2EMsgRequest(MsgBody)
        /// <summary>
        /// MSGBODY 메세지 송신 ..
        /// </summary>
        /// <param name="command">command string</param>
        /// <param name="sender">송신자 조직 타입 구분 자  -1 : WEB 0 : DBIO 1 : UTIL</param>
        public virtual void SendE2EMsgRequest(string command, string sender)
        {
            // No body and no file, so only the header is sent, with both lengths zero.
            SendE2EMsgRequest(command, sender, "", null);
        }
        /// <summary>
        /// MSGBODY 메세지 송신 ..
        /// </summary>
        /// <param name="command">command string</param>
        /// <param name="sender">송신자 조직 타입 구분 자  -1 : WEB 0 : DBIO 1 : UTIL</param>
        /// <param name="strBody">request str body (not UTF-8)</param>
        public virtual void SendE2EMsgRequest(string command, string sender, string strBody)
        {
            // Body without a file; a null fileName skips both file steps.
            SendE2EMsgRequest(command, sender, strBody, null);
        }
        #region SendE2EMsgRequest
        /// <summary>
        /// MSGBODY + FILE 메세지 송신
        /// </summary>
        /// <param name="command">command</param>
        /// <param name="sender">송신자 조직 타입 구분 자  -1 : WEB 0 : DBIO 1 : UTIL</param>
        /// <param name="strBody">request str body (not UTF-8)</param>
        /// <param name="fileName">파일</param>
        public virtual void SendE2EMsgRequest(string command, string sender, string strBody, string fileName)
        {
            // strBody must not be null, because Encoding.GetBytes throws on a null string.
            byte[] byteBody = EpEncoding.GetBytes(strBody);
            Int64 lengthFile = 0;
            // A null fileName means no file. A name that does not exist closes the socket and
            // throws before anything is sent.
            if (fileName != null)
            {
                if (File.Exists(fileName))
                {
                    // The file is opened once here just to read its length for the header, then
                    // opened again below to stream it.
                    using (FileStream fs = File.Open(fileName, FileMode.Open, FileAccess.Read))
                    {
                        lengthFile = fs.Length;
                    }
                }
                else
                {
                    if (Socket != null)
                    {
                        Socket.Close();
                    }
                    throw new Exception("SocketClose");
                }
            }
            // Same 80-character layout as the response, with "REQ" and a zero code in place of
            // "RES" and the response code, and the file length written as 15 digits; for example,
            // a 1234567-byte file gives "000000001234567".
            string strSend = "BIG2:"
                        + DateTime.Now.ToString("yyyyMMddHHmmss")
                        + "000000"
                        + (command + new string(' ', 20)).Substring(0, 20)
                        + (sender + new string(' ', 1)).Substring(0, 1)
                        + "REQ000000"
                        + byteBody.Length.ToString(new string('0', 10))
                        + lengthFile.ToString(new string('0', 15));

            byte[] byteRequest = EpEncoding.GetBytes(strSend);

            // Header, body and file go out as consecutive writes with no separator, so the
            // receiver must split them using the two lengths in the header, as RecvE2EMsg does.
            int cnt = Socket.Send(byteRequest, 0, byteRequest.Length, SocketFlags.None);

            if (cnt < byteRequest.Length)
            {
                if (Socket != null)
                {
                    Socket.Close();
                }
                throw new Exception("SocketClose");
            }

            if (byteBody.Length > 0)
            {
                cnt = Socket.Send(byteBody, 0, byteBody.Length, SocketFlags.None);
                if (cnt < byteBody.Length)
                {
                    if (Socket != null)
                    {
                        Socket.Close();
                    }
                    throw new Exception("SocketClose");
                }
            }

            //File 송신
            if (fileName != null)
            {
                using (FileStream fs = File.Open(fileName, FileMode.Open, FileAccess.Read))
                {
                    byte[] b = new byte[5000];
                    // Reads up to 5000 bytes at a time and sends exactly the count that was read;
                    // a read of 0 marks the end of the file. The number of bytes streamed is what
                    // the file holds now, not the length written in the header.
                    while (true)
                    {
                        cnt = fs.Read(b, 0, b.Length);
                        if (cnt < 1)
                        {
                            break;
                        }
                        if (Socket.Send(b, 0, cnt, SocketFlags.None) < cnt)
                        {
                            if (Socket != null)
                            {
                                Socket.Close();
                            }
                            throw new Exception("SocketClose");
                        }
                    }
                }
            }
        }
        #endregion SendE2EMsgRequest
        #endregion SendE2EMsgRequest

        #region SendFinished
        /// <summary>
        /// 전송 완료
        /// </summary>
        /// <param name="node">대상소켓</param>
        public virtual void SendFinished(Big2MsngerNode node)
        {
            // Entries are always queued in header/body pairs, so more than one entry means at
            // least one whole message is waiting.
            if (SendQueue.Count > 1)
            {
                byte[] headerBuff = SendQueue.Dequeue();
                byte[] bodyBuff = SendQueue.Dequeue();
                // The queued header is copied into this node's send buffer, just as
                // AsyncSendHeaderStart does for a direct send.
                headerBuff.CopyTo(SendHeaderBuff, 0);
                SendBodyBuff = bodyBuff;
                SendHeaderOffset = 0;
                SendBodyOffset = 0;
                // The next message is sent on this instance's socket while the status stays Busy,
                // so new calls keep queuing behind it.
                SendAsyncResult = Socket.BeginSend(SendHeaderBuff, SendHeaderOffset
                                    , SendHeaderBuff.Length - SendHeaderOffset, SocketFlags.None
                                    , new AsyncCallback(AsyncSendHeader), this);
                return;
            }
            // Idle is set only once the queue is empty; the next AsyncSendHeaderStart then sends
            // directly.
            node.EndPointSendStatus = EnumEndPointSendStatus.Idle;
        }
        #endregion SendFinished

        #region RecvFinished
        /// <summary>
        /// 수신 완료
        /// </summary>
        /// <param name="node">대상소켓</param>
        public virtual void RecvFinished(Big2MsngerNode node)
        {
        }
        #endregion RecvFinished
        
        #region Close
        /// <summary>
        /// 소켓 종료
        /// </summary>
        public virtual void Close()
        {
            // Interlocked.Exchange takes the socket and leaves null in one step, so when several
            // callbacks fail at once, only one of them gets the socket to close.
            Socket socket = Interlocked.Exchange(ref _Socket, null);
            if (socket != null)
                socket.Close();
            // Forces a full garbage collection on every close.
            GC.Collect();
        }
        #endregion Close
        #endregion public method(s)
    }
    #endregion class Big2MsngerNode
}
