using System;
using FenlaVan.Common;
using FenlaVan.Common.Manager;

namespace FenlaVan.Channel
{
    /// <summary>
    /// 업로드 스타일에 맞는 서버 컴포넌트를 찾아 업로드 스트림을 처리하는 매개 역활
    /// </summary>
    public class Big2Upload : IBig2Object
    {
        private Big2DBObject dbObject = null;

        #region << Construct

        /// <summary>
        /// 생성자 1
        /// </summary>
        /// <param name="uploadStyle"></param>
        /// <param name="keyValues"></param>
        /// <param name="inStream"></param>
        /// <param name="sessionItems"></param>
        internal Big2Upload(string uploadStyle, System.Collections.Generic.Dictionary<string, string> keyValues, System.IO.Stream inStream, System.Collections.Generic.Dictionary<string, object> sessionItems)
        {
            this.UploadStyle = uploadStyle;
            this.KeyValues = keyValues;
            this.InStream = inStream;
            this.SessionItems = sessionItems;
        }

        #endregion

        #region << Properties

        internal string UploadStyle { get; private set; }

        internal System.Collections.Generic.Dictionary<string, string> KeyValues { get; private set; }

        internal System.IO.Stream InStream { get; private set; }

        internal System.Collections.Generic.Dictionary<string, object> SessionItems { get; private set; }

        #endregion

        #region << Methodss

        /// <summary>
		/// Big2DBObject 오브젝트 셋팅 함수
		/// </summary>
		/// <param name="obj">Big2DBObject</param>
		public void SetBig2DBObject(Big2DBObject obj)
		{
			this.dbObject = obj;
		}

        /// <summary>
        /// 업로드 처리
        /// </summary>
        internal void Upload()
        {
            try
            {
                DateTime start = DateTime.Now;

                ////DB 오브젝트 생성 후 셋팅
                Big2CommonUtility.CreateBig2DBObject("", this);

                ////Sys 키로 Big2DBIO 객체 생성
                Big2DBIO sysDBIO = new Big2DBIO("Sys", this.dbObject);

                ////업로드를 처리할 컴포넌트 객체 생성
                Big2ComponentUploadObject upload = Big2ServerComponentManager.GetUpload(this.UploadStyle, this.KeyValues, this.InStream, this.SessionItems, sysDBIO);

                ////서버단 업로드 처리
                upload.UploadMain();

                Big2CounterManager.AppendEtcProcTime("Upload", this.UploadStyle, (int)DateTime.Now.Subtract(start).TotalMilliseconds);
            }
            finally
            {
                if (this.dbObject != null) this.dbObject.Close();
            }
        }

        #endregion
    }
}
