using System;
using System.Net;
using System.Net.Sockets;

namespace FenlaVan.Msnger
{
    /// <summary>
    /// 메시지 서버에 접속하는 클라이언트측 기본 클래스
    /// </summary>
    public class Big2MsngerClient : Big2MsngerNode
    {
        /// <summary>
        /// 클라이언트 메시지 송수신 생성자
        /// </summary>
        /// <param name="sourceType">송신자 유형 (SVR : 서버 , USR : 사용자 , WEB : 사용자 , MSN : 메시지서버)</param>
        /// <param name="sourceUpperId">송신자 식별 그룹 ID</param>
        /// <param name="sourceId">송신자 식별 ID</param>
        /// <param name="serverHost">메시지 서버 IP 주소</param>
        /// <param name="serverPortNo">메시지 서버 Port 번호</param>
        public Big2MsngerClient(string sourceType, string sourceUpperId, string sourceId, string serverHost, int serverPortNo)
        {
            SourceType = sourceType;
            SourceUpperId = sourceUpperId;
            SourceId = sourceId;
            // Only the first IPv4 address is used, because ConnectAndLogin always opens an
            // InterNetwork socket. If the host resolves only to IPv6, the check below throws.
            foreach (IPAddress address in Dns.GetHostAddresses(serverHost))
            {
                if (address.AddressFamily == AddressFamily.InterNetwork)
                {
                    ServerIPEndPoint = new IPEndPoint(address, serverPortNo);
                    break;
                }
            }
            if (ServerIPEndPoint == null)
            {
                throw new Exception("Sys-MsngerHost");  /* 메시지서버 연결 실패 !!! */
            }
        }

        /// <summary>
        /// 송신자 유형 (SVR : 서버 , USR : 사용자 , WEB : 사용자 , MSN : 메시지서버)
        /// </summary>
        public string SourceType { get; private set; }
        /// <summary>
        /// 송신자 식별 그룹 ID
        /// </summary>
        public string SourceUpperId { get; private set; }
        /// <summary>
        /// 송신자 식별 ID
        /// </summary>
        public string SourceId { get; private set; }
        /// <summary>
        /// 메시지 서버 연결 정보
        /// </summary>
        public IPEndPoint ServerIPEndPoint { get; protected set; }

        /// <summary>
        /// Fits a string into a fixed-width header field of exactly byteLength UTF-8 bytes: it
        /// trims whole characters from the end until the string fits, then pads with spaces. For
        /// example, a two-character Hangul ID is 6 bytes and gets 44 spaces to reach 50. A null
        /// value throws.
        /// </summary>
        private static string PadRightBytes(string value, int byteLength)
        {
            int length = value.Length;
            while (System.Text.Encoding.UTF8.GetByteCount(value.Substring(0, length)) > byteLength)
            {
                length--;
                // If the character now left last is a high surrogate, it is dropped too. This
                // keeps a surrogate pair from being split in half, which would otherwise encode as
                // a replacement character.
                if (length > 0 && char.IsHighSurrogate(value[length - 1])) length--;
            }
            string text = value.Substring(0, length);
            return text + new string(' ', byteLength - System.Text.Encoding.UTF8.GetByteCount(text));
        }

        /// <summary>
        /// 메시지 서버에 연결하여 로그온 처리 한다
        /// </summary>
        public virtual void ConnectAndLogin()
        {
            try
            {
                Socket = new Socket(System.Net.Sockets.AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);

                LingerOption lo = new LingerOption(true, 10);
                // With linger on, Close blocks for up to 10 seconds while unsent data is flushed,
                // instead of returning at once.
                Socket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.Linger, lo);  /* 블록킹 대기 10초 (LINGER_OPTION) */

                Socket.Connect(ServerIPEndPoint);

                Login();
            }
            catch (System.Exception)
            {
                // Any failure in connecting or in Login's send is replaced by this one exception,
                // and the original cause is not kept.
                throw new System.Exception("AsyncRecvHeaderStart Error");  /* 메시지서버 연결 실패 !!! */
            }
        }

        /// <summary>
        /// 메시지 서버에 로그온 처리 한다
        /// </summary>
        public virtual void Login()
        {
            // Every field is fixed-width, so the server can slice the header by position.
            // SourceType and the target type constant are not padded, so their length goes
            // directly into the header layout.
            string message = Big2MsngerConstant.MSG_PREFIX  // Message Header Prefix               ( "NORRIVAN:" )
                           + Big2MsngerConstant.HEADER_TARGET_LGN                                   // Source Service Type                  ( "LGN" , "MSG" , "LBM" )
                           + DateTime.Now.ToString("yyyyMMddHHmmss")                                // Message Date                         ( 일자 + 시간 14 자리 )
                           + "000000"                                                               // Message No                           ( 전문번호 6 자리 )
                           + SourceType                                                             // Message Source Type                  ( "SVR", "USR", "WEB", "MSN" )
                           + PadRightBytes(SourceUpperId, 50)                                       // Message Source UserId(UpperId)       ( 최대 50 Byte 문자열 )
                           + PadRightBytes(SourceId, 50)                                            // Message Source UserId                ( 최대 50 Byte 문자열 )
                           + Big2MsngerConstant.HEADER_TARGET_MSN                                   // Message Target Type                  ( "SVR", "USR", "MSN" )
                           + (new string(' ', 50))                                                  // Message Target UserId(UpperId)       ( 최대 50 Byte 문자열 )
                           + (new string(' ', 50))                                                  // Message Target UserId                ( 최대 50 Byte 문자열 )
                           + ("0000000")                                                            // Message Header 를 제외한 Message Length   ( 7 Byte 숫자형 ) - LGN 은 0 으로 처리
                           + (new string(' ', 9))                                                   // Reserved(예비-Header 사이즈 250 Byte 고정)( 9 Byte 문자열 )
                           ;

            byte[] buff = System.Text.Encoding.UTF8.GetBytes(message);

            if (Socket.Send(buff, 0, buff.Length, SocketFlags.None) < buff.Length)
            {
                Close();
                throw new Exception("Send Error : cnt < length");
            }
        }

        /// <summary>
        /// 메시지 서버에 메시지를 전송한다
        /// </summary>
        /// <param name="targetType">타겟 유형 (SVR : 서버 , USR : 사용자 , WEB : 사용자 , MSN : 메시지서버)</param>
        /// <param name="targetUpperId">타겟 식별 그룹 ID</param>
        /// <param name="targetId">타겟 식별 ID</param>
        public virtual void SendMessage(string targetType, string targetUpperId, string targetId)
        {
            // These overloads default to today's date, message number 0 and an empty body. With an
            // empty body only the header is sent, with a length of "0000000".
            SendMessage(DateTime.Now.ToString("yyyyMMdd"), 0, targetType, targetUpperId, targetId, "");
        }
        /// <summary>
        /// 메시지 서버에 메시지를 전송한다
        /// </summary>
        /// <param name="targetType">타겟 유형 (SVR : 서버 , USR : 사용자 , WEB : 사용자 , MSN : 메시지서버)</param>
        /// <param name="targetUpperId">타겟 식별 그룹 ID</param>
        /// <param name="targetId">타겟 식별 ID</param>
        /// <param name="msg">메시지 내용</param>
        public virtual void SendMessage(string targetType, string targetUpperId, string targetId, string msg)
        {
            SendMessage(DateTime.Now.ToString("yyyyMMdd"), 0, targetType, targetUpperId, targetId, msg);
        }
        /// <summary>
        /// 메시지 서버에 메시지를 전송한다
        /// </summary>
        /// <param name="txDate">전문일자 (yyyyMMdd)</param>
        /// <param name="msgNo">전문번호 (0 ~ 999,999 , 타겟에게 전문번호 없이 전송할 때는 0)</param>
        /// <param name="targetType">타겟 유형 (SVR : 서버 , USR : 사용자 , WEB : 사용자 , MSN : 메시지서버)</param>
        /// <param name="targetUpperId">타겟 식별 그룹 ID</param>
        /// <param name="targetId">타겟 식별 ID</param>
        public virtual void SendMessage(string txDate, decimal msgNo, string targetType, string targetUpperId, string targetId)
        {
            SendMessage(txDate, msgNo, targetType, targetUpperId, targetId, "");
        }
        /// <summary>
        /// 메시지 서버에 메시지를 전송한다
        /// </summary>
        /// <param name="txDate">전문일자 (yyyyMMdd)</param>
        /// <param name="msgNo">전문번호 (0 ~ 999,999 , 타겟에게 전문번호 없이 전송할 때는 0)</param>
        /// <param name="targetType">타겟 유형 (SVR : 서버 , USR : 사용자 , WEB : 사용자 , MSN : 메시지서버)</param>
        /// <param name="targetUpperId">타겟 식별 그룹 ID</param>
        /// <param name="targetId">타겟 식별 ID</param>
        /// <param name="msg">메시지 내용</param>
        public virtual void SendMessage(string txDate, decimal msgNo, string targetType, string targetUpperId, string targetId, string msg)
        {
            byte[] body = System.Text.Encoding.UTF8.GetBytes(msg);
            // A txDate shorter than 8 characters is right-filled with '0', and a longer one is cut
            // to 8. For example, a 6-character value gets "00" appended. The time part below is
            // always the current clock, even when txDate names another day.
            string date = (txDate.Length < 8 ? (txDate + "00000000").Substring(0, 8) : txDate.Substring(0, 8));
            // msgNo must stay within 0 to 999,999 to fill exactly 6 digits. For example, 42
            // becomes "000042".
            string txNo = msgNo.ToString("000000");
            string message = Big2MsngerConstant.MSG_PREFIX       // Message Header Prefix               ( "NORRIVAN:" )
                           + "MSG"                                                                  // Source Service Type                  ( "LGN" , "MSG" , "LBM" )
                           + date                                                                   // Message Date                         ( 일자 + 시간 14 자리 )
                           + DateTime.Now.ToString("HHmmss")                                        // Message Time                         ( 일자 + 시간 14 자리 )
                           + txNo                                                                   // Message No                           ( 전문번호 6 자리 )
                           + SourceType                                                             // Message Source Type                  ( "SVR", "USR", "WEB", "MSN" )
                           + PadRightBytes(SourceUpperId, 50)                                       // Message Source UserId(UpperId)       ( 최대 50 Byte 문자열 )
                           + PadRightBytes(SourceId, 50)                                            // Message Source UserId                ( 최대 50 Byte 문자열 )
                           + targetType                                                             // Message Target Type                  ( "SVR", "USR", "MSN" )
                           + PadRightBytes(targetUpperId, 50)                                       // Message Target UserId(UpperId)       ( 최대 50 Byte 문자열 )
                           + PadRightBytes(targetId, 50)                                            // Message Target UserId                ( 최대 50 Byte 문자열 )
                           + body.Length.ToString("0000000")                                        // Message Header 를 제외한 Message Length   ( 7 Byte 숫자형 )
                           + (new string(' ', 9))                                                   // Reserved(예비-Header 사이즈 250 Byte 고정)( 9 Byte 문자열 )
                           ;

            byte[] buff = System.Text.Encoding.UTF8.GetBytes(message);

            // The header and body go out as two separate sends. A short send on either one closes
            // the node, so the server is never left waiting on a half-written frame from this
            // connection.
            if (Socket.Send(buff, 0, buff.Length, SocketFlags.None) < buff.Length)
            {
                Close();
                throw new Exception("Send Error : cnt < length");
            }
            if (Socket.Send(body, 0, body.Length, SocketFlags.None) < body.Length)
            {
                Close();
                throw new Exception("Send Error : cnt < length");
            }
        }
    }
}
