using System;
using System.Collections.Generic;
using System.Data;
using System.Net;
using System.Text;
using FenlaVan.Core;
using FenlaVan.Core.Document;

namespace FenlaVan.Common
{
    public static class Big2CommonUtility
    {
        public static DateTime GetSystemDateTime()
        {
            return DateTime.Now;
        }

        // 처리 객체에 새 DB 객체를 건넨다
        public static void CreateBig2DBObject(string coId, IBig2Object obj)
        {
            obj.SetBig2DBObject(new Big2DBObject(coId));
        }

        public static void CreateBig2DBObject(Big2Document big2Doc, IBig2Object obj)
        {
            obj.SetBig2DBObject(new Big2DBObject(big2Doc));
        }

        public static bool IsEnableSTATUSCD(string statusCd)
        {
            return statusCd == "RDY";
        }

        // 개방 상태 : 전체(RDY), 조회만(INQONLY), 시스템만(SYSONLY)
        public static bool IsEnableOPENSTATUSCD(string openStatusCd)
        {
            return openStatusCd == "RDY" || openStatusCd == "INQONLY" || openStatusCd == "SYSONLY";
        }

        // 마스크 "a.b.c.d/n" 밖의 주소이면 오류
        public static void CheckIpAddressMask(IPAddress ipAddress, string ipMask)
        {
            if (!IPNetwork.Parse(ipMask.Trim()).Contains(ipAddress))
                throw new Big2Exception("Sys-IpAddressMask", ipAddress.ToString());
        }

        // 새 트랜잭션에서 등록된 비동기 처리(배치, 대용량)를 결과 인자에 덧붙인다
        public static void SetResultForAsync(Big2Document big2Doc, string[] asyncProcs)
        {
            if (asyncProcs == null || asyncProcs.Length == 0 || !Big2Utility.IsOK(big2Doc)) return;
            string asyncInfo = "AsyncProc=" + string.Join(",", asyncProcs);
            big2Doc.Header.Result.Arguments = big2Doc.Header.Result.Arguments == null ? asyncInfo : big2Doc.Header.Result.Arguments + ";" + asyncInfo;
        }

        // 수정된 행의 바뀐 칼럼 : "칼럼명 : 이전값 -> 새값" 을 ", " 로 잇는다
        public static string MakeChgContents(string coId, string jobId, DataRow row, bool isNullCheck, Dictionary<string, string> colNames, Big2DBIO dbio)
        {
            if (row.RowState != DataRowState.Modified) return null;
            StringBuilder contents = new StringBuilder();
            foreach (DataColumn col in row.Table.Columns)
            {
                if (colNames != null && !colNames.ContainsKey(col.ColumnName)) continue;
                object orgValue = row[col, DataRowVersion.Original];
                object curValue = row[col, DataRowVersion.Current];
                string orgText = orgValue == DBNull.Value ? null : orgValue.ToString();
                string curText = curValue == DBNull.Value ? null : curValue.ToString();
                if (orgText == curText) continue;
                if (!isNullCheck && string.IsNullOrEmpty(orgText) && string.IsNullOrEmpty(curText)) continue;
                if (contents.Length > 0) contents.Append(", ");
                string colName = colNames != null && colNames[col.ColumnName] != null ? colNames[col.ColumnName] : col.ColumnName;
                contents.Append(colName).Append(" : ").Append(orgText).Append(" -> ").Append(curText);
            }
            return contents.ToString();
        }
    }
}
