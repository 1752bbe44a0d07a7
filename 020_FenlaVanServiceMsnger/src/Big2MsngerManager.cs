/*
 * Keeps a registry of connected messenger endpoints in a three-level dictionary keyed by endpoint
 * type name, upper ID and ID. Adding an endpoint whose three keys are already registered closes
 * the old connection if it is still connected and replaces it. Lookups walk the same levels and
 * return null at the first missing key. Both methods lock the outer dictionary, so their reads and
 * writes are serialized.
 */
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using FenlaVan.Msnger;

namespace FenlaVan.Service.Msnger
{
    /// <summary>
    /// 메신저연결관리자 (Big2MsngerManager)
    /// </summary>
    public class Big2MsngerManager
    {
        /// <summary>
        /// 메신저연결관리자 (Big2MsngerManager)
        /// </summary>
        public Big2MsngerManager()
        {
            // Created once here and not reassigned in this class, which the lock taken on it in
            // both methods relies on.
            this.EndPointNodeList = new Dictionary<string, Dictionary<string, Dictionary<string, Big2MsngerServiceEndPoint>>>();
        }

        /// <summary>
        /// 메신저EndPoint 목록 (유형 / 상위ID / ID 별 Big2MsngerServiceEndPoint)
        /// </summary>
        Dictionary<string, Dictionary<string, Dictionary<string, Big2MsngerServiceEndPoint>>> EndPointNodeList { get; set; }

        /// <summary>
        /// 메신저EndPoint 추가하기 (AddServiceEndPointNode)
        /// </summary>
        /// <param name="endPointNode">추가할 EndPoint</param>
        /// <returns>추가 여부</returns>
        public bool AddServiceEndPointNode(Big2MsngerServiceEndPoint endPointNode)
        {
            // Locking the outer dictionary also covers the inner levels, since they are only
            // reached through it.
            lock (this.EndPointNodeList)
            {
                #region [EndPointList]
                // Missing levels are created on demand, so the first endpoint under a new type or
                // upper ID builds the path; neither method ever removes a level, even an empty
                // one.
                Dictionary<string, Dictionary<string, Big2MsngerServiceEndPoint>> endPointUpperList = null;
                // The type level is keyed by the enum's ToString name, e.g. EnumEndPointType.USR
                // becomes "USR", so lookups must pass that same string.
                if (this.EndPointNodeList.ContainsKey(endPointNode.EndPointType.ToString()))
                {
                    endPointUpperList = this.EndPointNodeList[endPointNode.EndPointType.ToString()];
                }
                else
                {
                    endPointUpperList = new Dictionary<string, Dictionary<string, Big2MsngerServiceEndPoint>>();
                    this.EndPointNodeList.Add(endPointNode.EndPointType.ToString(), endPointUpperList);
                }
                #endregion

                #region [EndPointUpperList]
                Dictionary<string, Big2MsngerServiceEndPoint> endPointIdList = null;
                if (endPointUpperList.ContainsKey(endPointNode.EndPointUpperId))
                {
                    endPointIdList = endPointUpperList[endPointNode.EndPointUpperId];
                }
                else
                {
                    endPointIdList = new Dictionary<string, Big2MsngerServiceEndPoint>();
                    endPointUpperList.Add(endPointNode.EndPointUpperId, endPointIdList);
                }
                #endregion

                #region [EndPointId]
                // A duplicate ID replaces the old entry rather than failing, so the method always
                // returns true.
                if (endPointIdList.ContainsKey(endPointNode.EndPointId))
                {
                    // The old endpoint is closed only if its socket reports connected; any
                    // exception from the check or the close is swallowed so the replacement still
                    // goes ahead.
                    try { if (endPointIdList[endPointNode.EndPointId].Socket.Connected) endPointIdList[endPointNode.EndPointId].Close(); } catch (Exception) { }
                    endPointIdList.Remove(endPointNode.EndPointId);
                }
                #endregion

                endPointIdList.Add(endPointNode.EndPointId, endPointNode);
                return true;
            }
        }

        /// <summary>
        /// 메신저EndPoint가져오기 (GetServiceEndPointNode)
        /// </summary>
        /// <param name="endPointType">EndPoint 유형</param>
        /// <param name="endPointUpperId">EndPoint 상위ID</param>
        /// <param name="endPointId">EndPoint ID</param>
        /// <returns>찾은 EndPoint, 없으면 null</returns>
        public Big2MsngerServiceEndPoint GetServiceEndPointNode(string endPointType, string endPointUpperId, string endPointId)
        {
            // Returns null when any of the three keys is missing; keys must match exactly, since
            // the dictionaries use the default string comparer.
            lock (this.EndPointNodeList)
            {
                if (this.EndPointNodeList.ContainsKey(endPointType))
                {
                    Dictionary<string, Dictionary<string, Big2MsngerServiceEndPoint>> endPointUpperList = this.EndPointNodeList[endPointType];
                    if (endPointUpperList.ContainsKey(endPointUpperId))
                    {
                        Dictionary<string, Big2MsngerServiceEndPoint> endPointIdList = endPointUpperList[endPointUpperId];
                        if (endPointIdList.ContainsKey(endPointId))
                            return endPointIdList[endPointId];
                        else return null;
                    }
                    else return null;
                }
                else return null;
            }
        }
    }
}
