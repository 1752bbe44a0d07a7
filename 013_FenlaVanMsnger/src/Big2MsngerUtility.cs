/*
 * Sets up a direct socket to a target through the messenger server. It picks a host string from
 * setup options, sends that host and the listener's port to the target through the messenger
 * client, and then waits for the target to connect back to the listener. The listener must already
 * be listening before the request goes out. The first connection it accepts is checked against the
 * expected source identity, and the returned endpoint has TCP keep-alive enabled.
 */
using System;
using System.Collections.Generic;

using System.Net.Sockets;

using FenlaVan.Core;
using FenlaVan.Common.Manager;

namespace FenlaVan.Msnger
{
    /// <summary>
    /// IO Control Access Class
    /// </summary>
    public class Big2MsngerUtility
    {
        #region public method
        #region GetTargetSocket
        /// <summary>
        /// 메신저 서버를 통해 대상에게 접속을 요청하고 접속한 대상 소켓을 얻는다.
        /// </summary>
        /// <param name="msngerClient">에이전트 관리자 서버와의 통신을 담당하는 소켓</param>
        /// <param name="msngerListener">대상의 접속을 받을 리스너</param>
        /// <param name="endPointType">대상 소켓종류</param>
        /// <param name="targetUpperId">대상 상위 ID</param>
        /// <param name="targetId">대상 ID</param>
        /// <param name="recvSourceUpperId">접속한 대상의 확인용 상위 ID</param>
        /// <param name="recvSourceId">접속한 대상의 확인용 ID</param>
        /// <returns>대상 소켓</returns>
        public static Big2MsngerEndPoint GetTargetSocket(Big2MsngerClient msngerClient, Big2MsngerListener msngerListener, EnumEndPointType endPointType, string targetUpperId, string targetId, string recvSourceUpperId, string recvSourceId)
        {
            // Falls back from MessengerWebHost to MessengerHost to SiteName. Each step is taken
            // only when the previous value is blank after trimming.
            string hostListenType = Big2DBIOManager.GetSetupOption("MessengerWebHost").Trim();
            if (hostListenType.Length < 1)
            {
                hostListenType = Big2DBIOManager.GetSetupOption("MessengerHost").Trim();
            }
            if (hostListenType.Length < 1)
            {
                hostListenType = Big2DBIOManager.GetSetupOption("SiteName").Trim();
            }
            // The request body is the host and the listening port separated by a space, for
            // example host "srv01" and port 7000 give "srv01 7000".
            string bodyListen = hostListenType + " " + msngerListener.ListenPortNo.ToString();
            //대상 소켓 생성
            msngerClient.SendMessage(endPointType.ToString(), targetUpperId, targetId, bodyListen);
            msngerClient.Recv();
            // Any non-blank response code from the server counts as a refused request.
            if (msngerClient.MsngerHeader.RsCode.Trim().Length > 0)
            {
                throw new Big2Exception("Sys-MsngerListenErr");
            }
            List<Socket> listSocketTempSck = new List<Socket> { msngerListener.ListenSock };
            // Select removes sockets that are not ready, so an empty list means no connection
            // arrived. The timeout is in microseconds, so 3000000 is 3 seconds.
            Socket.Select(listSocketTempSck, null, null, 3000000);
            if (listSocketTempSck.Count < 1)
            {//소켓연결 리스트리스너는 3초까지 감시한다.
                throw new Big2Exception("Sys-MsngerListenTimeOut");
            }
            Big2MsngerEndPoint msngerRemoteEP = msngerListener.GetMsngerEndPoint(endPointType);
            // Only one connection is accepted, after which the listener is closed.
            msngerRemoteEP.Socket = msngerListener.ListenSock.Accept();//msngerListener 자원 처리.
            msngerListener.Close();

            msngerRemoteEP.Recv();
            // The connected peer must identify itself by type, upper ID and ID in its first
            // message before it is handed back.
            if (msngerRemoteEP.MsngerHeader.SourceType != endPointType.ToString()
                || msngerRemoteEP.MsngerHeader.SourceUpperId != recvSourceUpperId
                || msngerRemoteEP.MsngerHeader.SourceId != recvSourceId)
            {
                // The accepted socket is closed before throwing, so a mismatched peer is not left
                // connected.
                msngerRemoteEP.Socket.Close();
                throw new Big2Exception("Sys-MsngerListenIsNotRemoteEP");
            }

            int size = 4;
            uint onoff = 1;
            uint interval = 10000; // milliseconds 
            uint retry = 10000; // milliseconds

            byte[] keepInAlive = new byte[size * 3];
            Array.Copy(BitConverter.GetBytes(onoff), 0, keepInAlive, 0, size);
            Array.Copy(BitConverter.GetBytes(interval), 0, keepInAlive, size, size);
            Array.Copy(BitConverter.GetBytes(retry), 0, keepInAlive, size * 2, size);
            // Keep-alive is turned on at socket level. The 10000 ms values are divided by 1000, so
            // the first probe comes after 10 idle seconds and probes repeat every 10 seconds.
            msngerRemoteEP.Socket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.KeepAlive, true);
            msngerRemoteEP.Socket.SetSocketOption(SocketOptionLevel.Tcp, SocketOptionName.TcpKeepAliveTime, (int)(interval / 1000));
            msngerRemoteEP.Socket.SetSocketOption(SocketOptionLevel.Tcp, SocketOptionName.TcpKeepAliveInterval, (int)(retry / 1000));
            return msngerRemoteEP;
        }
        #endregion GetTargetSocket
        #endregion public method
    }
}
