using System;
using System.Collections.Generic;
using System.Data;
using System.IO;

using FenlaVan.Core;
using FenlaVan.Common;

namespace FenlaVan.Channel
{
    /// <summary>
    /// 매체(MediaCd)의 공통 컴포넌트 목록과 이미지 (SYSENVMEDIACOMPONENTIMG)
    /// </summary>
    public class Big2CommonComponent : IBig2Object
    {
        private Big2DBObject dbObject = null;

        public void SetBig2DBObject(Big2DBObject obj)
        {
            this.dbObject = obj;
        }

        internal DataSet GetCommonComponentList(string mediaCd)
        {
            try
            {
                Big2CommonUtility.CreateBig2DBObject("", this);
                Big2DBIO sysDBIO = new Big2DBIO("Sys", this.dbObject);

                Dictionary<string, object> keyValues = new Dictionary<string, object>();
                keyValues.Add("MEDIAKINDCD", mediaCd);
                DataTable dt = sysDBIO.ExecuteQueryNonTx("SYSENVMEDIACOMPONENTIMG", "SelectListByMedia", keyValues);
                dt.TableName = "CommonComponent";
                DataSet ds = new DataSet();
                ds.Tables.Add(dt);
                return ds;
            }
            finally
            {
                if (this.dbObject != null) this.dbObject.Close();
            }
        }

        // keyValues : ComponentKindId, ComponentId (매체는 핸드쉐이크 때의 MediaCd)
        internal void GetCommonComponent(Dictionary<string, string> keyValues, Stream outStream, Dictionary<string, object> sessionItems)
        {
            try
            {
                Big2CommonUtility.CreateBig2DBObject("", this);
                Big2DBIO sysDBIO = new Big2DBIO("Sys", this.dbObject);

                if (sessionItems == null || !sessionItems.ContainsKey("MediaCd"))
                    throw new Big2Exception("Sys-NotFoundComponent", keyValues["ComponentKindId"] + "." + keyValues["ComponentId"]);
                Dictionary<string, object> sqlKeyValues = new Dictionary<string, object>();
                sqlKeyValues.Add("MEDIAKINDCD", sessionItems["MediaCd"]);
                sqlKeyValues.Add("COMPONENTKINDID", keyValues["ComponentKindId"]);
                sqlKeyValues.Add("COMPONENTID", keyValues["ComponentId"]);
                DataTable dt = sysDBIO.ExecuteQueryUseCacheOrgNonTx("SYSENVMEDIACOMPONENTIMG", "SelectKey3", sqlKeyValues);
                if (dt.Rows.Count != 1)
                    throw new Big2Exception("Sys-NotFoundComponent", keyValues["ComponentKindId"] + "." + keyValues["ComponentId"]);

                byte[] img = (byte[])dt.Rows[0]["IMG"];
                outStream.Write(img, 0, img.Length);
            }
            finally
            {
                if (this.dbObject != null) this.dbObject.Close();
            }
        }
    }
}
