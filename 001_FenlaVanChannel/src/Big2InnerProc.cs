using System;
using System.Collections.Generic;
using System.Linq;

using FenlaVan.Core;
using FenlaVan.Common;
using FenlaVan.Common.Manager;

namespace FenlaVan.Channel
{
    /// <summary>
    /// 서비스가 보낸 내부 처리 요청 : 검증값을 확인하고 InnerProc 서버 컴포넌트를 실행한다
    /// </summary>
    public class Big2InnerProc : IBig2Object
    {
        private Big2DBObject dbObject = null;

        internal Big2InnerProc(string innerProcStyle, Dictionary<string, string> keyValues, string checkValue)
        {
            this.InnerProcStyle = innerProcStyle;
            this.KeyValues = keyValues;
            this.CheckValue = checkValue;
        }

        internal string InnerProcStyle { get; private set; }
        internal Dictionary<string, string> KeyValues { get; private set; }
        internal string CheckValue { get; private set; }
        internal string Result { get; private set; }

        public void SetBig2DBObject(Big2DBObject obj)
        {
            this.dbObject = obj;
        }

        internal void Execute()
        {
            // 보낸 쪽과 같이 "키=값;키=값" 의 검증값
            string source = string.Join(";", this.KeyValues.Select(kv => kv.Key + "=" + kv.Value));
            if (this.CheckValue != Big2InnerProcManager.GetInnerProcCheckValue(source))
                throw new Big2Exception("Sys-InnerProcCheckValue", this.InnerProcStyle);

            try
            {
                DateTime start = DateTime.Now;
                Big2CommonUtility.CreateBig2DBObject(this.KeyValues.ContainsKey("CoId") ? this.KeyValues["CoId"] : "", this);
                Big2DBIO sysDBIO = new Big2DBIO("Sys", this.dbObject);

                Big2ComponentInnerProcObject innerProc = Big2ServerComponentManager.GetInnerProc(this.InnerProcStyle, this.KeyValues, sysDBIO);
                innerProc.InnerProcMain();
                this.Result = innerProc.Result;

                Big2CounterManager.AppendEtcProcTime("InnerProc", this.InnerProcStyle, (int)DateTime.Now.Subtract(start).TotalMilliseconds);
            }
            finally
            {
                if (this.dbObject != null) this.dbObject.Close();
            }
        }
    }
}
