using FenlaVan.Core;
using FenlaVan.Data;
using System.Data;

namespace FenlaVan.Common.Manager
{

    /// <summary>
    /// 빅2연산마지막순번 관리자
    /// </summary>
    public static class Big2OperLastSeqnoManager
    {
        /// <summary>
        /// 마지막 순번 구하기
        /// </summary>
        /// <param name="coId">회사ID</param>
        /// <param name="objKindCD">개체종류코드</param>
        /// <param name="dbio">DBIO</param>
        /// <returns>마지막 순번</returns>
        public static int GetLastSeqno(string coId, string objKindCD, Big2DBIOJob dbio)
        {
            return GetLastSeqno(coId, objKindCD, 1, dbio.DBObject);
        }


        /// <summary>
        /// 마지막 순번 구하기
        /// </summary>
        /// <param name="coId">회사ID</param>
        /// <param name="objKindCD">개체종류코드</param>
        /// <param name="cnt">카운트</param>
        /// <param name="dbio">DBIO</param>
        /// <returns>마지막 순번</returns>
        public static int GetLastSeqno(string coId, string objKindCD, int cnt, Big2DBIOJob dbio)
        {
            return GetLastSeqno(coId, objKindCD, cnt, dbio.DBObject);
        }


        /// <summary>
        /// 마지막 순번 구하기
        /// </summary>
        /// <param name="coId">회사ID</param>
        /// <param name="objKindCD">개체종류코드</param>
        /// <param name="dbio">DBIO</param>
        /// <returns>마지막 순번</returns>
        public static int GetLastSeqno(string coId, string objKindCD, Big2DBIO dbio)
        {
            return GetLastSeqno(coId, objKindCD, 1, dbio.DBObject);
        }


        /// <summary>
        /// 마지막 순번 구하기
        /// </summary>
        /// <param name="coId">회사ID</param>
        /// <param name="objKindCD">개체종류코드</param>
        /// <param name="cnt">카운트</param>
        /// <param name="dbio">DBIO</param>
        /// <returns>마지막 순번</returns>
        public static int GetLastSeqno(string coId, string objKindCD, int cnt, Big2DBIO dbio)
        {
            return GetLastSeqno(coId, objKindCD, cnt, dbio.DBObject);
        }


        /// <summary>
        /// 마지막 순번 구하기
        /// </summary>
        /// <param name="coId">회사ID</param>
        /// <param name="objKindCD">개체종류코드</param>
        /// <param name="dbObject">업무DBObject 객체</param>
        /// <returns>마지막 순번</returns>
        public static int GetLastSeqno(string coId, string objKindCD, Big2DBObject dbObject)
        {
            return GetLastSeqno(coId, objKindCD, 1, dbObject);
        }


        /// <summary>
        /// 마지막 순번 구하기
        /// </summary>
        /// <param name="objKindCD">개체종류코드</param>
        /// <param name="dbio">DBIO</param>
        /// <returns>마지막 순번</returns>
        public static int GetLastSeqno(string objKindCD, Big2DBIOJob dbio)
        {
            return GetLastSeqno(objKindCD, 1, dbio.DBObject);
        }


        /// <summary>
        /// 마지막 순번 구하기
        /// </summary>
        /// <param name="objKindCD">개체종류코드</param>
        /// <param name="cnt">카운트</param>
        /// <param name="dbio">DBIO</param>
        /// <returns>마지막 순번</returns>
        public static int GetLastSeqno(string objKindCD, int cnt, Big2DBIOJob dbio)
        {
            return GetLastSeqno(objKindCD, cnt, dbio.DBObject);
        }


        /// <summary>
        /// 마지막 순번 구하기
        /// </summary>
        /// <param name="objKindCD">개체종류코드</param>
        /// <param name="dbio">DBIO</param>
        /// <returns>마지막 순번</returns>
        public static int GetLastSeqno(string objKindCD, Big2DBIO dbio)
        {
            return GetLastSeqno(objKindCD, 1, dbio.DBObject);
        }


        /// <summary>
        /// 마지막 순번 구하기
        /// </summary>
        /// <param name="objKindCD">개체종류코드</param>
        /// <param name="cnt">카운트</param>
        /// <param name="dbio">DBIO</param>
        /// <returns>마지막 순번</returns>
        public static int GetLastSeqno(string objKindCD, int cnt, Big2DBIO dbio)
        {
            return GetLastSeqno(objKindCD, cnt, dbio.DBObject);
        }


        /// <summary>
        /// 마지막 순번 구하기
        /// </summary>
        /// <param name="objKindCD">객체종류코드</param>
        /// <param name="dbObject">업무DBObject 객체</param>
        /// <returns>마지막 순번</returns>
        public static int GetLastSeqno(string objKindCD, Big2DBObject dbObject)
        {
            return GetLastSeqno(objKindCD, 1, dbObject);
        }


        /// <summary>
        /// 마지막 순번 구하기
        /// </summary>
        /// <param name="objKindCD">객체 종류코드</param>
        /// <param name="cnt">카운트</param>
        /// <param name="dbObject">업무DBObject 객체</param>
        /// <returns>마지막 순번</returns>
        public static int GetLastSeqno(string objKindCD, int cnt, Big2DBObject dbObject)
        {
            return GetLastSeqno("***", objKindCD, cnt, dbObject);
        }


        /// <summary>
        /// 마지막 순번 구하기
        /// </summary>
        /// <param name="coId">회사ID</param>
        /// <param name="objKindCD">개체종류코드</param>
        /// <param name="cnt">카운트</param>
        /// <param name="dbObject">업무DBObject</param>
        /// <returns>마지막 순번</returns>
        public static int GetLastSeqno(string coId, string objKindCD, int cnt, Big2DBObject dbObject)
        {
            Dictionary<string, object> cond = new();
            cond.Add("COID", coId);
            cond.Add("OBJKINDCD", objKindCD);


            dbObject.PushConnections();
            try
            {
                decimal retSeqno = 1;
                dbObject.BeginTransaction();

                DataTable dtOperSeqno = dbObject.SysDBIO.ExecuteQueryForUpdate("SYSOPERSEQNO", "SelectKey2", cond);
                DataRow drOperSeqno;

                if (dtOperSeqno == null || dtOperSeqno.Rows.Count != 1)
                {
                    dtOperSeqno = dbObject.SysDBIO.GetEmptyTable("SYSOPERSEQNO");
                    drOperSeqno = dtOperSeqno.NewRow();
                    drOperSeqno["COID"] = coId;
                    drOperSeqno["OBJKINDCD"] = objKindCD;
                    drOperSeqno["TXDATE"] = Big2CommonUtility.GetSystemDateTime().ToString("yyyyMMdd");
                    drOperSeqno["LASTSEQNO"] = retSeqno + cnt;
                    drOperSeqno["REGISTDATETIME"] = Big2CommonUtility.GetSystemDateTime();
                    drOperSeqno["LASTUPDATEDATETIME"] = Big2CommonUtility.GetSystemDateTime();

                    dtOperSeqno.Rows.Add(drOperSeqno);
                }
                else
                {
                    drOperSeqno = dtOperSeqno.Rows[0];

                    if (drOperSeqno["TXDATE"].ToString() != Big2CommonUtility.GetSystemDateTime().ToString("yyyyMMdd"))
                    {
                        drOperSeqno["TXDATE"] = Big2CommonUtility.GetSystemDateTime().ToString("yyyyMMdd");
                        drOperSeqno["LASTSEQNO"] = retSeqno + cnt;
                    }
                    else
                    {
                        retSeqno = Convert.ToDecimal(drOperSeqno["LASTSEQNO"]);
                        drOperSeqno["LASTSEQNO"] = retSeqno + cnt;
                    }

                }
                drOperSeqno["LASTUPDATEDATETIME"] = Big2CommonUtility.GetSystemDateTime();
                drOperSeqno["MODIFYPROTECTHASH"] = "hash";
                dbObject.SysDBIO.UpdateTable("SYSOPERSEQNO", dtOperSeqno);
                dbObject.Commit();

                return (int)retSeqno;
            }
            finally
            {
                dbObject.PopConnections();
            }

        }
    }
}
