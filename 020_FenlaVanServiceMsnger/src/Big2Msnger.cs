using FenlaVan.Msnger;
using System;
using System.Threading;
using FenlaVan.Common;

namespace FenlaVan.Service.Msnger
{
    /// <summary>
    /// 메신저 Big2Msnger (메신저 노드)
    /// </summary>
    public class Big2Msnger : IBig2Object
    {
        Big2DBObject dbObject = null;
        /// <summary>
        /// Big2Msnger (생성자)
        /// </summary>
        public Big2Msnger(Big2MsngerService msngerService)
        {
            this.MsngerService = msngerService;
            this.MsngerManager = new Big2MsngerManager();
        }
        /// <summary>
        /// 메신저서비스 (Big2MsngerService)
        /// </summary>
        public Big2MsngerService MsngerService { get; private set; }
        /// <summary>
        /// 메신저 매니저 (Big2MsngerManager)
        /// </summary>
        public Big2MsngerManager MsngerManager { get; private set; }
        /// <summary>
        /// 서버 쓰레드 (Thread)
        /// </summary>
        Thread ServerThread { get; set; }
        /// <summary>
        /// 유저 쓰레드 (Thread)
        /// </summary>
        Thread UserThread { get; set; }
        /// <summary>
        /// WEB 쓰레드 (Thread)
        /// </summary>
        Thread WebThread { get; set; }
        /// <summary>
        /// 시작 (Start)
        /// </summary>
        public void Start(bool isBackground)
        {
            // 서버포트
            ThreadPool.QueueUserWorkItem(new WaitCallback(ServerStart));
            // 유저포트
            ThreadPool.QueueUserWorkItem(new WaitCallback(UserStart));
            // 웹포트
            ThreadPool.QueueUserWorkItem(new WaitCallback(WebStart));
        }
        /// <summary>
        /// 서버 시작 (ServerStart)
        /// </summary>
        public void ServerStart(Object stateInfo)
        {
            DateTime t1 = DateTime.Now;
            this.ServerThread = Thread.CurrentThread;

            Big2MsngerServiceListener listener = new Big2MsngerServiceListener(this, this.MsngerService.MsngerInfo.ServerIPEndPoint, EnumEndPointType.SVR);
            listener.ListenStart();
        }
        /// <summary>
        /// 사용자 시작 (UserStart)
        /// </summary>
        public void UserStart(Object stateInfo)
        {
            DateTime t1 = DateTime.Now;
            this.UserThread = Thread.CurrentThread;
            Big2MsngerServiceListener listener = new Big2MsngerServiceListener(this, this.MsngerService.MsngerInfo.UserIPEndPoint, EnumEndPointType.USR);
            listener.ListenStart();
        }
        /// <summary>
        /// 웹 시작 (WebStart)
        /// </summary>
        public void WebStart(Object stateInfo)
        {
            DateTime t1 = DateTime.Now;
            this.WebThread = Thread.CurrentThread;
            Big2MsngerServiceListener listener = new Big2MsngerServiceListener(this, this.MsngerService.MsngerInfo.WebIPEndPoint, EnumEndPointType.WEB);
            listener.ListenStart();
        }
        /// <summary>
        /// 중지 (Stop)
        /// </summary>
        public void Stop()
        {
            if (this.ServerThread != null)
                this.ServerThread.Abort();
            if (this.UserThread != null)
                this.UserThread.Abort();
            if (this.WebThread != null)
                this.WebThread.Abort();
        }
        /// <summary>
        /// SetBig2DBObject (데이터베이스 오브젝트를 설정함)
        /// </summary>
        /// <param name="obj">데이터베이스 오브젝트</param>
        public void SetBig2DBObject(Big2DBObject obj)
        {
            this.dbObject = obj;
        }
    }
}
