using FenlaVan.Msnger;
using System.Net;

namespace FenlaVan.Service.Msnger
{
    /// <summary>
    /// 메신저서비스Listener (Big2MsngerServiceListener)
    /// </summary>
    public class Big2MsngerServiceListener : Big2MsngerListener
    {
        /// <summary>
        /// Big2MsngerServiceListener (생성자)
        /// </summary>
        public Big2MsngerServiceListener(Big2Msnger msnger, IPEndPoint ep, EnumEndPointType endPointType) : base(ep)
        {
            this.Msnger = msnger;
            base.EndPointType = endPointType;
        }

        /// <summary>
        /// 메신저 (Big2Msnger)
        /// </summary>
        public Big2Msnger Msnger { get; protected set; }

        /// <summary>
        /// 메신저EndPoint 접속이 발생했을때 EndPoint를 반환함 (GetMsngerEndPoint)
        /// </summary>
        /// <returns>새 Big2MsngerServiceEndPoint</returns>
        public override Big2MsngerEndPoint GetMsngerEndPoint(EnumEndPointType endPointType)
        {
            return new Big2MsngerServiceEndPoint(this, endPointType);
        }
    }
}
