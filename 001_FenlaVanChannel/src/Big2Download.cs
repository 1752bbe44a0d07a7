using System;
using System.Collections.Generic;
using System.IO;

using FenlaVan.Common;
using FenlaVan.Common.Manager;

namespace FenlaVan.Channel
{
    /// <summary>
    /// 다운로드 스타일에 맞는 서버 컴포넌트를 찾아 다운로드 스트림을 처리하는 매개 역활
    /// </summary>
    public class Big2Download : IBig2Object
    {
        private Big2DBObject dbObject = null;

        internal Big2Download(string downloadStyle, Dictionary<string, string> keyValues, Stream outStream, Dictionary<string, object> sessionItems)
        {
            this.DownloadStyle = downloadStyle;
            this.KeyValues = keyValues;
            this.OutStream = outStream;
            this.SessionItems = sessionItems;
        }

        internal string DownloadStyle { get; private set; }
        internal Dictionary<string, string> KeyValues { get; private set; }
        internal Stream OutStream { get; private set; }
        internal Dictionary<string, object> SessionItems { get; private set; }

        public void SetBig2DBObject(Big2DBObject obj)
        {
            this.dbObject = obj;
        }

        internal void Download()
        {
            try
            {
                DateTime start = DateTime.Now;
                Big2CommonUtility.CreateBig2DBObject("", this);
                Big2DBIO sysDBIO = new Big2DBIO("Sys", this.dbObject);

                Big2ComponentDownloadObject download = Big2ServerComponentManager.GetDownload(this.DownloadStyle, this.KeyValues, this.OutStream, this.SessionItems, sysDBIO);
                download.DownloadMain();

                Big2CounterManager.AppendEtcProcTime("Download", this.DownloadStyle, (int)DateTime.Now.Subtract(start).TotalMilliseconds);
            }
            finally
            {
                if (this.dbObject != null) this.dbObject.Close();
            }
        }
    }
}
