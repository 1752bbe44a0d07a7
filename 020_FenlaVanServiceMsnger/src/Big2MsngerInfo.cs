using System;
using FenlaVan.Common;
using System.Net;
using System.Diagnostics;
using Manager = FenlaVan.Common.Manager;

namespace FenlaVan.Service.Msnger
{
    /// <summary>
    /// 메신저 정보 (Big2MsngerInfo)
    /// </summary>
    public class Big2MsngerInfo
    {
        /// <summary>
        /// 메신저 정보
        /// </summary>
        /// <param name="msnger">메신저서비스</param>
        public Big2MsngerInfo(Big2MsngerService msnger)
        {
            this.Msnger = msnger;
        }

        /// <summary>
        /// 메신저서비스 (Big2MsngerService)
        /// </summary>
        public Big2MsngerService Msnger { get; private set; }
        /// <summary>
        /// 메신저 사용여부 (true/false)
        /// </summary>
        public bool IsUseMessenger { get; private set; }
        /// <summary>
        /// 메신저 호스트 정보 (string)
        /// </summary>
        public string Host { get; private set; }
        /// <summary>
        /// 메신저 서버 호스트 정보 (string)
        /// </summary>
        public string ServerHost { get; private set; }
        /// <summary>
        /// 메신저 서버포트 (int)
        /// </summary>
        public int ServerPortNo { get; private set; }
        /// <summary>
        /// 메신저 서버 EndPoint (EndPoint)
        /// </summary>
        public IPEndPoint ServerIPEndPoint { get; private set; }

        /// <summary>
        ///  메신저 유저 호스트 정보 (string)
        /// </summary>
        public string UserHost { get; private set; }
        /// <summary>
        /// 메신저 유저포트 (int)
        /// </summary>
        public int UserPortNo { get; private set; }
        /// <summary>
        /// 메신저 유저 EndPoint (EndPoint)
        /// </summary>
        public IPEndPoint UserIPEndPoint { get; private set; }

        /// <summary>
        ///  메신저 웹 호스트 정보 (string)
        /// </summary>
        public string WebHost { get; private set; }
        /// <summary>
        /// 메신저 웹포트 (int)
        /// </summary>
        public int WebPortNo { get; private set; }
        /// <summary>
        /// 메신저 웹 EndPoint (EndPoint)
        /// </summary>
        public IPEndPoint WebIPEndPoint { get; private set; }

        /// <summary>
        /// 프로세스ID (string)
        /// </summary>
        public string ProcessID { get; private set; }
        /// <summary>
        /// 정보 초기화 (Initialize)
        /// </summary>
        public void Initialize()
        {
            Console.WriteLine("Big2MsngerInfo");
            this.ProcessID = Process.GetCurrentProcess().Id.ToString();
            this.IsUseMessenger = true;
            if (this.IsUseMessenger)
            {
                this.Host = Manager.Big2DBIOManager.GetSetupOption("MessengerHost");       // DB 설정값
                if (this.Host.Length < 1) this.Host = Manager.Big2DBIOManager.GetSetupOption("SiteName"); // DB 설정값

                this.ServerHost = IPAddress.Any.ToString();
                if (this.ServerHost.Length < 1) this.ServerHost = this.Host;
                this.ServerPortNo = Int32.Parse(Manager.Big2DBIOManager.GetSetupOption("MessengerServerPortNo"));    // DB 설정값

                this.UserHost = IPAddress.Any.ToString();
                if (this.UserHost.Length < 1) this.UserHost = Host;
                this.UserPortNo = Int32.Parse(Manager.Big2DBIOManager.GetSetupOption("MessengerUserPortNo"));       // DB 설정값

                this.WebHost = IPAddress.Any.ToString();
                if (this.WebHost.Length < 1) this.WebHost = Host;
                this.WebPortNo = Int32.Parse(Manager.Big2DBIOManager.GetSetupOption("MessengerWebPortNo"));       // DB 설정값

                Console.WriteLine("ServerHost > " + this.ServerHost);
                Console.WriteLine("ServerPortNo > " + this.ServerPortNo.ToString());
                Console.WriteLine("UserHost > " + this.UserHost);
                Console.WriteLine("UserPortNo > " + this.UserPortNo.ToString());
                Console.WriteLine("WebHost > " + this.WebHost);
                Console.WriteLine("WebPortNo > " + this.WebPortNo.ToString());

                this.ServerIPEndPoint = new IPEndPoint(IPAddress.Any, this.ServerPortNo);
                this.UserIPEndPoint = new IPEndPoint(IPAddress.Any, this.UserPortNo);
                this.WebIPEndPoint = new IPEndPoint(IPAddress.Any, this.WebPortNo);
            }
        }
    }
}
