using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;

namespace FenlaVan.Msnger
{
    /// <summary>
    /// 클라이언트의 메시지 송수신을 처리하는 서버측 Listener
    /// </summary>
    public class Big2MsngerListener : Big2MsngerNode
    {
        public Big2MsngerListener(IPEndPoint ep)
        {
            this.IPEndPoint = ep;
        }

        /// <summary>
        /// Listen 대기 IPEndPoint 정보
        /// </summary>
        public IPEndPoint IPEndPoint { get; private set; }
        /// <summary>
        /// Listen Socket
        /// </summary>
        public Socket ListenSock { get; protected set; }
        /// <summary>
        /// Listen IPAddress
        /// </summary>
        public string ListenIPAddress { get { return ListenSock != null ? (ListenSock.LocalEndPoint as IPEndPoint).Address.ToString() : null; } }
        /// <summary>
        /// Listen 포트 번호
        /// </summary>
        public int ListenPortNo { get { return ListenSock != null ? (ListenSock.LocalEndPoint as IPEndPoint).Port : -1; } }
        /// <summary>
        /// 비동기 Accept를 처리하기 위한 AsyncResult 객체
        /// </summary>
        public IAsyncResult AcceptAsyncResult { get; protected set; }
        /// <summary>
        /// 비동기 Accept 처리 후 전달받은 Socket 객체( AsyncAccept(IAsyncResult ar) 메소드에서 Setting )
        /// </summary>
        public Socket AcceptSock { get; protected set; }

        private List<Big2MsngerEndPoint> _listIdleBig2MsngerEndPoint = new List<Big2MsngerEndPoint>();

        /// <summary>
        /// Listen IPEndPoint 설정 후 Bind , Listen 처리 한다 
        /// </summary>
        public virtual void Listen()
        {
            try
            {
                this.ListenSock = new Socket(System.Net.Sockets.AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);

                this.ListenSock.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.IpTimeToLive, 1);

                //IPEndPoint 설정
                this.ListenSock.Bind(this.IPEndPoint);

                this.ListenSock.Listen(5);
            }
            catch (System.Exception)
            {
                this.Close();
                throw;
            }
        }

        /// <summary>
        /// Listen 처리 후 Blocking Accept 를 처리한다
        /// </summary>
        public virtual void ListenStart()
        {
            this.Listen();

            this.StartAccept();
        }

        /// <summary>
        /// Blocking Accept 를 처리한다
        /// </summary>
        public virtual void StartAccept()
        {
            try
            {
                //ListenSock Accept 대기 상태
                while (true)
                {
                    //Accept 이면 다음 처리
                    Socket sock = this.ListenSock.Accept();

                    try
                    {
                        //대기 EndPoint 목록에서 꺼내오거나 새 Big2MsngerEndPoint Object를 생성
                        Big2MsngerEndPoint endPoint = this.GetMsngerEndPoint(this.EndPointType);

                        //TcpSocket Set
                        endPoint.Socket = sock;

                        //socket naggle 처리 (true : naggling off 모드)
                        //아주 작은 패킷을 여러번 전송할 경우는 naggle 알고리즘이 전송 조각을 모으기 때문에 지연이 발생한다
                        //for 문으로 send 할 경우 속도가 느려진다
                        sock.NoDelay = true;

                        endPoint.Socket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.KeepAlive, true);

                        endPoint.Start();
                    }
                    catch (System.Exception)
                    {
                        if (sock != null && sock.Connected)
                        {
                            sock.Close();
                        }
                    }
                }
            }
            catch (System.Exception)
            {
                this.Close();
            }
        }

        /// <summary>
        /// Listen 처리 후 비동기 Accept 를 처리한다
        /// </summary>
        public virtual void AsyncAcceptStart(Big2MsngerListener node)
        {
            try
            {
                //지정된 곳에서 Accept 시작 : IAsyncResult는 미리 지정한 node.AcceptAsyncResult에 대입
                //Socket.Accept 를 동기 방식으로 호출하면, 새로운 연결이 들어올 때까지는 메소드가 반환되지 않습니다. 
                //비동기로 호출하려면 BeginAccept를 호출하면 됩니다. BeginAccept는 즉시 반환됩니다. 
                //BeginAccept를 호출할 때 한번만 지정하여, 비동기 방식으로 받아들일 수 있는 유입되는 연결에 대한 처리를 수행한다.
                node.AcceptAsyncResult = node.ListenSock.BeginAccept(new AsyncCallback(node.AsyncAccept), node);
            }
            catch (System.Exception)
            {
                throw new System.Exception("AsyncAcceptStart Error");
            }
        }

        /// <summary>
        /// AsyncCallback에 Setting되어있는 비동기 Accept 처리 이후 받은 Socket을 처리한다
        /// </summary>
        public virtual void AsyncAccept(IAsyncResult ar)
        {
            Big2MsngerListener node = (Big2MsngerListener)ar.AsyncState;
            try
            {
                //EndAccept(IAsyncResult)를 호출한다.
                Socket sock = node.ListenSock.EndAccept(ar);
                if (sock == null)
                {
                    node.Close();
                }
                else
                {
                    this.AcceptSock = sock;
                    Big2MsngerEndPoint endPoint = node.GetMsngerEndPoint(node.EndPointType);
                    endPoint.Socket = sock;
                    endPoint.Start();
                    node.AsyncAcceptStart(node);
                }
            }
            catch (System.Exception)
            {
                node.Close();
            }
        }

        /// <summary>
        /// Listen Socket을 종료시킨다
        /// </summary>
        public virtual void Stop()
        {
            if (this.ListenSock != null)
            {
                this.Close();
            }
        }

        /// <summary>
        /// 메시지 송수신 EndPoint 처리
        /// </summary>
        /// <param name="endPointType">송수신자 유형</param>
        /// <returns></returns>
        public virtual Big2MsngerEndPoint GetMsngerEndPoint(EnumEndPointType endPointType)
        {
            //대기 상태 EndPointList 가 존재할 시
            if (_listIdleBig2MsngerEndPoint.Count > 0)
            {
                Big2MsngerEndPoint node = _listIdleBig2MsngerEndPoint[0];

                _listIdleBig2MsngerEndPoint.Remove(node);

                node.EndPointStatus = EnumEndPointStatus.Accept;
                node.EndPointType = endPointType;

                return node;
            }
            else
            {
                return new Big2MsngerEndPoint(this, endPointType);
            }
        }

        /// <summary>
        /// 대기 상태 EndPointList에 반납
        /// </summary>
        /// <param name="endPoint">접속 종료된 EndPoint</param>
        public virtual void SetIdleMsngerEndPoint(Big2MsngerEndPoint endPoint)
        {
            if (_listIdleBig2MsngerEndPoint.Contains(endPoint) == false)
            {
                _listIdleBig2MsngerEndPoint.Add(endPoint);
            }
        }

        /// <summary>
        /// 메모리 해제 및 자원 반납
        /// </summary>
        public override void Close()
        {
            if (this.ListenSock != null)
            {
                this.ListenSock.Close();
            }
            base.Close();
        }
    }
}
