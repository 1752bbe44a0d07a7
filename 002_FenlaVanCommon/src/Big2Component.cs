using System.Collections.Generic;
using System.Data;
using System.IO;
using FenlaVan.Core.Document;

namespace FenlaVan.Common
{
    // 서버 컴포넌트의 기반 클래스 : Big2ServerComponentManager 가 SYSENVMEDIACOMPONENTIMG 의 이미지에서 만들어 값을 넣는다

    public abstract class Big2ComponentLoginPasswdCheckObject
    {
        protected Big2ComponentLoginPasswdCheckObject() { }

        protected Big2ComponentLoginPasswdCheckObject(string coId, string userId, string passwd, string ipAddr, Big2DBIO dbio)
        {
            CoId = coId;
            UserId = userId;
            Passwd = passwd;
            IpAddr = ipAddr;
            DBIO = dbio;
        }

        public string CoId { get; set; }
        public string UserId { get; set; }
        public string Passwd { get; set; }
        public string IpAddr { get; set; }
        public Big2DBIO DBIO { get; set; }

        public abstract void Check();
    }

    public abstract class Big2ComponentLoginAddResObject
    {
        public string CoId { get; set; }
        public string UserId { get; set; }
        public DataSet Ds { get; set; }
        public Big2DBIO DBIO { get; set; }
    }

    public abstract class Big2ComponentAppTypeObject
    {
        public string CoId { get; set; }
        public string UserId { get; set; }
        public DataTable AppReasons { get; set; }
        public Big2DBIO DBIO { get; set; }
    }

    public abstract class Big2ComponentTransactionObject
    {
        public Big2DBObject DbObject { get; set; }
        public Big2Document Document { get; set; }

        public abstract void ExecuteMain();
    }

    public abstract class Big2ComponentDownloadObject
    {
        public Big2DBIO DBIO { get; set; }
        public Dictionary<string, string> KeyValues { get; set; }
        public Stream OutStream { get; set; }
        public Dictionary<string, object> SessionItems { get; set; }

        public abstract void DownloadMain();
    }

    public abstract class Big2ComponentUploadObject
    {
        public Big2DBIO DBIO { get; set; }
        public Dictionary<string, string> KeyValues { get; set; }
        public Stream InStream { get; set; }
        public Dictionary<string, object> SessionItems { get; set; }

        public abstract void UploadMain();
    }

    public abstract class Big2ComponentInnerProcObject
    {
        public Big2DBIO DBIO { get; set; }
        public Dictionary<string, string> KeyValues { get; set; }
        public string Result { get; set; }

        public abstract void InnerProcMain();
    }

    public abstract class Big2ComponentCommonObject
    {
        public Big2DBIO DBIO { get; set; }
        public Dictionary<string, string> KeyValues { get; set; }
    }

    public abstract class Big2ComponentModuleObject
    {
        public Big2DBIO DBIO { get; set; }
    }

    // 다른 연결 정보로 DB 를 쓸 때 (Big2DBIO.SetDBCustom)
    public class Big2DBCustom
    {
        public string ID { get; set; }
        public string DataProviderPhysicalName { get; set; }
        public string ConnectionString { get; set; }
    }
}
