using System;
using System.Collections.Generic;
using System.Data;

using FenlaVan.Core;
using FenlaVan.Core.Document;
using FenlaVan.Common;
using FenlaVan.Common.Manager;

namespace FenlaVan.Channel
{
    /// <summary>
    /// 로그인 문서(Body.Login.Data 의 Default 테이블 LOGINID, PASSWD)로 사용자를 확인하고 세션을 연다
    /// </summary>
    public class Big2Login : IBig2Object
    {
        private Big2DBObject dbObject = null;

        public void SetBig2DBObject(Big2DBObject obj)
        {
            this.dbObject = obj;
        }

        internal void Login(Big2Document big2Doc, Dictionary<string, object> sessionItems)
        {
            DateTime startTime = DateTime.Now;
            if (big2Doc.Body == null || big2Doc.Body.Login == null || big2Doc.Body.Login.Data == null ||
                !big2Doc.Body.Login.Data.Tables.Contains("Default") || big2Doc.Body.Login.Data.Tables["Default"].Rows.Count < 1)
                throw new Big2Exception("Sys-Login");

            DataRow loginRow = big2Doc.Body.Login.Data.Tables["Default"].Rows[0];
            string coId = big2Doc.Header.CoId ?? "CO";
            string userId = loginRow["LOGINID"].ToString();
            string ipAddress = sessionItems.ContainsKey("IpAddress") ? (string)sessionItems["IpAddress"] : "";

            try
            {
                Big2CommonUtility.CreateBig2DBObject(coId, this);
                Big2DBIO sysDBIO = new Big2DBIO("Sys", this.dbObject);

                new Big2LoginPasswdCheck(coId, userId, loginRow["PASSWD"].ToString(), ipAddress, sysDBIO).Check();

                Dictionary<string, object> sqlParameterObj = new Dictionary<string, object>();
                sqlParameterObj.Add("COID", coId);
                sqlParameterObj.Add("USERID", userId);
                DataTable userLoginInfoTable = sysDBIO.ExecuteQuery("SYSCOUSERLOGININFO", "SelectKey2", sqlParameterObj);
                DataRow userLoginInfoRow;
                if (userLoginInfoTable.Rows.Count < 1)
                {
                    userLoginInfoRow = userLoginInfoTable.NewRow();
                    userLoginInfoRow["COID"] = coId;
                    userLoginInfoRow["USERID"] = userId;
                    userLoginInfoRow["LOGINDATE"] = "";
                    userLoginInfoRow["DATELOGINCNT"] = 0;
                    userLoginInfoTable.Rows.Add(userLoginInfoRow);
                }
                else
                {
                    userLoginInfoRow = userLoginInfoTable.Rows[0];
                }

                string today = Big2CommonUtility.GetSystemDateTime().ToString("yyyyMMdd");
                if (userLoginInfoRow["LOGINDATE"].ToString() == today)
                    userLoginInfoRow["DATELOGINCNT"] = Convert.ToDecimal(userLoginInfoRow["DATELOGINCNT"]) + 1;
                else
                {
                    userLoginInfoRow["LOGINDATE"] = today;
                    userLoginInfoRow["DATELOGINCNT"] = 1;
                }
                userLoginInfoRow["LOGINYN"] = "Y";
                userLoginInfoRow["PASSWDERRCNT"] = 0;
                userLoginInfoRow["LOGINDATETIME"] = Big2CommonUtility.GetSystemDateTime();
                userLoginInfoRow["IPADDR"] = ipAddress;
                userLoginInfoRow["USERAGENTSTR"] = sessionItems.ContainsKey("UserAgent") ? (string)sessionItems["UserAgent"] : "";
                userLoginInfoRow["LOGINSESSIONID"] = Guid.NewGuid().ToString();
                userLoginInfoRow["MODIFYPROTECTHASH"] = "hash";

                sysDBIO.BeginTransaction();
                sysDBIO.UpdateTable("SYSCOUSERLOGININFO", userLoginInfoTable);
                sysDBIO.Commit();

                sessionItems["CoId"] = coId;
                sessionItems["UserId"] = userId;
                sessionItems["SessionId"] = userLoginInfoRow["LOGINSESSIONID"].ToString();
                sessionItems["HashWeight"] = Guid.NewGuid().ToString();
                sessionItems["LoginDate"] = userLoginInfoRow["LOGINDATE"].ToString();
                sessionItems["DateLoginCnt"] = userLoginInfoRow["DATELOGINCNT"].ToString();
                sessionItems["DocReqSeqno"] = 1;
                sessionItems["LoginOnYn"] = "Y";

                big2Doc.Header.CoId = coId;
                big2Doc.Header.UserId = userId;
                big2Doc.Header.ReqType = EnumBig2ReqType.ServerResponse;
                Big2Utility.SetOK(big2Doc);

                Big2CounterManager.AppendEtcProcTime("Login", "", (int)DateTime.Now.Subtract(startTime).TotalMilliseconds);
            }
            finally
            {
                if (this.dbObject != null) this.dbObject.Close();
            }
        }
    }
}
