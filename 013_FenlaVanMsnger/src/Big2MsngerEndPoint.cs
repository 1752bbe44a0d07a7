using System;
using System.Net.Sockets;

namespace FenlaVan.Msnger
{
    /// <summary>
    /// 메시지 송수신자 일반
    /// </summary>
    public class Big2MsngerEndPoint : Big2MsngerNode
    {
        public Big2MsngerEndPoint(Big2MsngerListener listener, EnumEndPointType endPointType)
        {
            Listener = listener;
            EndPointStatus = EnumEndPointStatus.Accept;
            EndPointType = endPointType;
        }

        /// <summary>
        /// EndPoint 상태 ( 접속처리 중 / 접속처리 완료 )
        /// </summary>
        public EnumEndPointStatus EndPointStatus { get; set; }
        /// <summary>
        /// 메시지서버 Listener
        /// </summary>
        public Big2MsngerListener Listener { get; private set; }

        /// <summary>
        /// 메시지 송수신자의 TcpSocket을 Setting 한 후 비동기 수신상태로 대기시킨다
        /// </summary>
        public virtual void Start()
        {
            LingerOption lo = new LingerOption(true, 1);
            this.Socket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.Linger, lo);/* 블록킹 대기 1초 (LINGER_OPTION) */

            this.Socket.NoDelay = true;

            AsyncRecvHeaderStart(this);
        }

        /// <summary>
        /// 메시지 송수신자의 식별 그룹 ID ( 인증로그인(위변조 검증 완료)시 또는 타겟 메시지 수신 시 EndPoint에 Setting 한다 )
        /// </summary>
        public string EndPointUpperId { get; protected set; }
        /// <summary>
        ///  메시지 송수신자의 식별 ID ( 인증로그인(위변조 검증 완료)시 또는 타겟 메시지 수신 시 EndPoint에 Setting 한다 )
        /// </summary>
        public string EndPointId { get; protected set; }

        /// <summary>
        /// 수신 메시지 Sequence를 Check 한다
        /// </summary>
        /// <param name="node">수신한 Big2MsngerEndPoint 객체</param>
        protected virtual void RecvMsgCheck(Big2MsngerEndPoint node)
        {
            if (node.EndPointStatus == EnumEndPointStatus.Accept)
            {
                if (node.MsngerHeader.MessageType != Big2MsngerConstant.HEADER_TARGET_LGN)
                {
                    throw new System.Exception("Message Header Source MessageType Mismatch");
                }
                if (node.EndPointType.ToString() != node.MsngerHeader.SourceType)
                {
                    throw new System.Exception("Message Header Source EndPointType Mismatch");
                }

                node.EndPointUpperId = node.MsngerHeader.SourceUpperId;
                node.EndPointId = node.MsngerHeader.SourceId;

                node.EndPointStatus = EnumEndPointStatus.Handshake;
            }
            else
            {
                if (node.MsngerHeader.MessageType == "MSG")
                {
                    if (node.EndPointType.ToString() != node.MsngerHeader.SourceType)
                    {
                        throw new System.Exception("Message Header Source EndPointType Mismatch");
                    }
                    if (node.EndPointUpperId != node.MsngerHeader.SourceUpperId)
                    {
                        throw new System.Exception("Message Header Source EndPointUpperId Mismatch");
                    }
                    if (node.EndPointId != node.MsngerHeader.SourceId)
                    {
                        throw new System.Exception("Message Header Source EndPointId Mismatch");
                    }
                }
                else if (node.MsngerHeader.MessageType == "RSM")
                {
                    if (node.EndPointType.ToString() != node.MsngerHeader.TargetType)
                    {
                        throw new System.Exception("Message Header Source EndPointType Mismatch");
                    }
                    if (node.EndPointUpperId != node.MsngerHeader.TargetUpperId)
                    {
                        throw new System.Exception("Message Header Source EndPointUpperId Mismatch");
                    }
                    if (node.EndPointId != node.MsngerHeader.TargetId)
                    {
                        throw new System.Exception("Message Header Source EndPointId Mismatch");
                    }
                }
                else
                {
                    throw new System.Exception("Message Header Source MessageType Mismatch");
                }
            }
        }

        /// <summary>
        /// 메모리 해제 및 자원 반납
        /// </summary>
        public override void Close()
        {
            base.Close();

            if (this.Listener != null)
            {
                this.Listener.SetIdleMsngerEndPoint(this);
            }
        }
    }
}
