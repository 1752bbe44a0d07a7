using System;
using FenlaVan.Msnger;

namespace FenlaVan.Service.Msnger
{
    /// <summary>
    /// 메신저서비스EndPoint (Big2MsngerServiceEndPoint) : 접속한 클라이언트 하나의 수신/중계
    /// </summary>
    public class Big2MsngerServiceEndPoint : Big2MsngerEndPoint
    {
        /// <summary>
        /// 대상 미등록 응답코드
        /// </summary>
        public const string RSCODE_NO_TARGET = "NOTARGET";

        /// <summary>
        /// Big2MsngerServiceEndPoint (생성자)
        /// </summary>
        public Big2MsngerServiceEndPoint(Big2MsngerServiceListener listener, EnumEndPointType endPointType) : base(listener, endPointType)
        {
        }

        /// <summary>
        /// 수신 완료 (RecvFinished) : LGN 은 등록, MSG 는 타겟에게, RSM 은 원 송신자에게 중계한 후 다음 헤더를 수신한다
        /// </summary>
        /// <param name="node">수신한 EndPoint</param>
        public override void RecvFinished(Big2MsngerNode node)
        {
            Big2MsngerServiceEndPoint endPoint = (Big2MsngerServiceEndPoint)node;
            RecvMsgCheck(endPoint);   // 불일치 시 Exception → 호출자(AsyncRecvHeader/AsyncRecv)가 접속 종료

            Big2MsngerManager manager = ((Big2MsngerServiceListener)endPoint.Listener).Msnger.MsngerManager;
            Big2MsngerHeader header = endPoint.MsngerHeader;
            if (header.MessageType == Big2MsngerConstant.HEADER_TARGET_LGN)
            {
                manager.AddServiceEndPointNode(endPoint);
            }
            else
            {
                bool isMsg = header.MessageType == "MSG";
                Big2MsngerServiceEndPoint target = isMsg
                    ? manager.GetServiceEndPointNode(header.TargetType, header.TargetUpperId, header.TargetId)
                    : manager.GetServiceEndPointNode(header.SourceType, header.SourceUpperId, header.SourceId);
                bool isSent = false;
                if (target != null && target.Socket != null)
                {
                    try
                    {
                        target.AsyncSendHeaderStart(endPoint);
                        isSent = true;
                    }
                    catch (Exception) { }
                }
                if (!isSent && isMsg)
                {// 타겟 미등록(또는 종료) : 송신자에게 응답코드로 알린다
                    endPoint.SendMsgResponse(header, RSCODE_NO_TARGET);
                }
            }

            AsyncRecvHeaderStart(endPoint);
        }
    }
}
