using System;
using System.Collections.Generic;
using System.Data;

using FenlaVan.Core.Document;
using FenlaVan.Core.Job.Format;
using FenlaVan.Common.Manager;

namespace FenlaVan.Common
{
    /// <summary>
    /// Big2JobObject 추상 클래스
    /// Big2 서비스 제공 목적의 Job 객체(Big2JobTx, Big2JobService, Big2JobAfterTranService, Big2JobBatch)
    /// 가 상속한다.
    /// Tx, DBIO 는 설정되지 않을 수도 있으므로 사용에 유의할 것
    /// </summary>
    public abstract class Big2JobObject
    {
        #region 프로퍼티
        /// <summary>
        /// Big2Document
        /// </summary>
        public Big2Document Document { get; protected set; }

        /// <summary>
        /// Job 수행 시 사용되는 Big2Tx
        /// </summary>
        public Big2Tx Tx { get; internal set; }
        /// <summary>
        /// Job 수행 시 사용되는 Big2DBIO
        /// </summary>
        public Big2DBIO DBIO { get; internal set; }
        #endregion

        #region Big2JobObject 내부 Tx를 만드는 메소드
        /// <summary>
        /// SimpleDocument Tx 매개변수의 Document를 복사해 새로운 Document
        /// </summary>
        /// <param name="tx">Big2Tx</param>
        /// <returns>Big2Document</returns>
        internal Big2Document MakeSimpleDocument(Big2Tx tx)
        {
            Big2Document doc = tx.Document;

            doc.Header = (Big2Header)Tx.Document.Header.Clone(doc, true);
            doc.Header.Approve = null;
            doc.Header.Reserve = null;
            doc.Header.Result = null;
            doc.Header.MediaType = "JobTx";
            doc.Header.ReqType = EnumBig2ReqType.Request;
            doc.Header.DocType = EnumBig2DocType.Normal;
            doc.Header.DocTitle = tx.Control.TxName;
            doc.Header.DocGuid += "Tx" + Tx.Document.ParseChildCnt.ToString();

            doc.Header.IsNoNoticeMsg = Tx.Document.Header.IsNoNoticeMsg;

            doc.Body = new Big2Body(doc);
            doc.Body.DocTypeNode = new Big2Simple(doc);
            doc.Body.Simple.Tx = tx;

            return doc;
        }
        #endregion

        #region Call
        /// <summary>
        /// 지정한 모듈ID, 메소드명으로 Big2JobModule을 호출한다
        /// </summary>
        /// <param name="moduleId">모듈ID</param>
        /// <param name="methodName">메소드명</param>
        /// <returns>method return value</returns>
        public object Call(string moduleId, string methodName)
        {
            return Call(moduleId, methodName, (object[])null);
        }
        /// <summary>
        /// 지정한 모듈ID, 메소드명, 메소드의 매개변수들로 Big2JobModule을 호출한다
        /// </summary>
        /// <param name="moduleId">모듈ID</param>
        /// <param name="methodName">메소드명</param>
        /// <param name="args">메소드의 매개변수들</param>
        /// <returns>return 메소드의 리턴값</returns>
        public object Call(string moduleId, string methodName, object[] args)
        {
            return Big2JobModuleManager.Call(Tx, DBIO.JobId, moduleId, methodName, args, DBIO);
        }
        /// <summary>
        /// 지정한 JobID, 모듈ID, 메소드명으로 Big2JobModule을 호출한다
        /// </summary>
        /// <param name="jobId">JobId</param>
        /// <param name="moduleId">모듈ID</param>
        /// <param name="methodName">메소드명</param>
        /// <returns>return 메소드의 리턴값</returns>
        public object Call(string jobId, string moduleId, string methodName)
        {
            return Call(jobId, moduleId, methodName, null);
        }
        /// <summary>
        /// 지정한 JobID, 모듈ID, 메소드명, 메소드의 매개변수들로 Big2JobModule을 호출한다
        /// </summary>
        /// <param name="jobId">JobId</param>
        /// <param name="moduleId">모듈ID</param>
        /// <param name="methodName">메소드명</param>
        /// <param name="args">메소드 매개변수들</param>
        /// <returns>메소드 실행 결과</returns>
        public object Call(string jobId, string moduleId, string methodName, object[] args)
        {
            if (!DBIO.JobId.StartsWith("Sys") &&
                !DBIO.JobId.StartsWith("Big2") &&
                !jobId.StartsWith("Sys") &&
                !jobId.StartsWith("Big2"))
                return Big2JobModuleManager.Call(Tx, jobId, moduleId, methodName, args, DBIO);

            if (!DBIO.JobId.StartsWith("Sys") && jobId != "Sys")
            {
                if (DBIO.JobId != jobId)
                {
                    Dictionary<string, object> shKeyValues = new Dictionary<string, object>();
                    shKeyValues.Add("JOBID", jobId);
                    shKeyValues.Add("JOBFILEKINDCD", "MOD");
                    shKeyValues.Add("JOBFILEID", moduleId);

                    DataTable dtJobUseMod = DBIO.SysDBIO.ExecuteQueryUseCacheNonTx("SYSJOBFILEUSEJOB", "SelectKey3", shKeyValues);
                    if (dtJobUseMod == null || dtJobUseMod.Rows.Count < 1)
                        throw new FenlaVan.Core.Big2Exception("Sys-JobTx", "Invalid Use Job Module[" + jobId + "," + moduleId + "] From Job[" + DBIO.JobId + "]");

                    foreach (DataRow row in dtJobUseMod.Rows)
                    {
                        if (row["STATUSCD"].ToString() != "RDY") continue;
                        if (row["USEJOBID"].ToString() != "*" && row["USEJOBID"].ToString() != DBIO.JobId) continue;

                        return Big2JobModuleManager.Call(Tx, jobId, moduleId, methodName, args, DBIO);
                    }
                    throw new FenlaVan.Core.Big2Exception("Sys-JobTx", "Invalid Use Job Module[" + jobId + "," + moduleId + "] From Job[" + DBIO.JobId + "]");
                }
            }
            return Big2JobModuleManager.Call(Tx, jobId, moduleId, methodName, args, DBIO);
        }
        #endregion

        #region 거래Job코드메소드 호출
        /// <summary>
        /// 내 Job의 거래Job코드 클래스 메소드를 호출하다.
        /// </summary>
        /// <param name="txGroupId">JobTxGroup Id</param>
        /// <param name="methodName">클래스 메소드명</param>
        /// <returns>클래스 메소드 리턴값</returns>
        public object CallJobTxGroupMethod(string txGroupId, string methodName)
        {
            return CallJobTxGroupMethod(txGroupId, methodName, null);
        }

        /// <summary>
        /// 내 Job의 거래Job코드 클래스 메소드를 호출하다.
        /// </summary>
        /// <param name="txGroupId">JobTxGroup Id</param>
        /// <param name="methodName">클래스 메소드명</param>
        /// <param name="args">클래스 메소드 매개변수</param>
        /// <returns>클래스 메소드 리턴값</returns>
        public virtual object CallJobTxGroupMethod(string txGroupId, string methodName, object[] args)
        {
            return Big2JobTxManager.CallJobTxGroupMethod(DBIO.JobId, txGroupId, methodName, args, Document, DBIO);
        }
        #endregion

        #region 실시간 큐 등록 (Queue, ReqquestQueue)
        /// <summary>
        /// Request-Queue에 현재 Big2JobTx를 등록
        /// </summary>
        public void RegistQueue()
        {
            RegistQueueWithRetValue();
        }
        /// <summary>
        /// 지정한 Tx(속한 Job의 작업)를 실시간 큐에 등록한다.
        /// 입력 키항목들에 대한 입력 필드들을 제외한 나머지 필드에 대해서는 Null 값이다.
        /// </summary>
        /// <param name="txId">TX Id</param>
        /// <param name="keyValues">키항목 값</param>
        public void RegistQueueByValue(string txId, Dictionary<string, string> keyValues)
        {
            RegistQueueWithRetValue(txId, keyValues);
        }

        /// <summary>
        /// 지정한 JOB의 해당 TX를 실시간 큐에 등록한다.
        /// 입력 키항목들에 대한 입력 필드들을 제외한 나머지 필드에 대해서는 Null 값이다.
        /// </summary>
        /// <param name="jobId">JOB ID</param>
        /// <param name="txId">TX Id</param>
        /// <param name="keyValues">키항목 값</param>
        public void RegistQueueByValue(string jobId, string txId, Dictionary<string, string> keyValues)
        {
            RegistQueueWithRetValue(jobId, txId, keyValues);
        }

        /// <summary>
        /// 지정한 TX(속한 JOB의 작업)를 실시간 큐에 등록한다.
        /// </summary>
        /// <param name="txId">TX Id</param>
        /// <param name="rowValue">DataRow</param>
        public void RegistQueueByValue(string txId, DataRow rowValue)
        {
            RegistQueueWithRetValue(txId, rowValue);
        }

        /// <summary>
        /// 지정한 JOB의 해당 TX를 실시간 큐에 등록한다.
        /// </summary>
        /// <param name="jobId">JOB ID</param>
        /// <param name="txId">TX Id</param>
        /// <param name="rowValue">DataRow</param>
        public void RegistQueueByValue(string jobId, string txId, DataRow rowValue)
        {
            RegistQueueWithRetValue(jobId, txId, rowValue);
        }

        /// <summary>
        /// 지정한 TX(속한 JOB의 작업)를 실시간 큐에 등록한다.
        /// </summary>
        /// <param name="txId">TX Id</param>
        /// <param name="data">DataSet</param>
        public void RegistQueueByValue(string txId, DataSet data)
        {
            RegistQueueWithRetValue(txId, data);
        }

        /// <summary>
        /// 지정한 JOB의 해당 TX를 실시간 큐에 등록한다.
        /// </summary>
        /// <param name="jobId">JOB ID</param>
        /// <param name="txId">TX Id</param>
        /// <param name="data">DataSet</param>
        public void RegistQueueByValue(string jobId, string txId, DataSet data)
        {
            RegistQueueWithRetValue(jobId, txId, data);
        }

        /// <summary>
        /// 지정한 JOB의 해당 TX를 실시간 큐에 등록한다.
        /// </summary>
        /// <param name="jobId">JOB ID</param>
        /// <param name="txId">TX Id</param>
        /// <param name="data">DataSet</param>
        /// <param name="isNewTransaction">새로운 트랜잭션에서 수행할지 여부</param>
        private void RegistQueue(string jobId, string txId, DataSet data, bool isNewTransaction)
        {
            RegistQueueWithRetValue(jobId, txId, data, isNewTransaction);
        }
        #endregion

        #region Queue, Request-Queue 등록 - 리턴값 사용가능한 메소드들
        /// <summary>
        /// Request-Queue에 현재 Big2JobTx를 등록
        /// 큐의 SeqNo 리턴
        /// </summary>
        public string RegistQueueWithRetValue()
        {
            return Big2QueueManager.AddQueue(Tx.Document, DBIO);
        }
        /// <summary>
        /// Request-Queue에 지정한 JobTx로 등록
        /// 큐의 SeqNo 리턴
        /// 데이타의 키값외 화면에서 입력받은 데이타만 등록
        /// </summary>
        /// <param name="txId"></param>
        /// <param name="keyValues"></param>
        public string RegistQueueWithRetValue(string txId, Dictionary<string, string> keyValues)
        {
            return RegistQueueWithRetValue(Tx.Control.JobId, txId, keyValues);
        }

        /// <summary>
        /// 지정한 JOB의 해당 TX를 큐에 등록한다.
        /// 큐의 SeqNo 리턴
        /// </summary>
        /// <param name="jobId">JOB ID</param>
        /// <param name="txId">TX Id</param>
        /// <param name="keyValues">키항목 값</param>
        /// <returns>큐의 SeqNo</returns>
        public string RegistQueueWithRetValue(string jobId, string txId, Dictionary<string, string> keyValues)
        {
            DataTable dt = new DataTable();
            if (keyValues != null)
            {
                foreach (KeyValuePair<string, string> item in keyValues)
                {
                    dt.Columns.Add(new DataColumn(item.Key));
                }
            }

            DataRow kvRow = dt.NewRow();
            if (keyValues != null)
            {
                foreach (KeyValuePair<string, string> item in keyValues)
                {
                    kvRow[item.Key] = item.Value;
                }
            }
            dt.Rows.Add(kvRow);

            return RegistQueueWithRetValue(jobId, txId, kvRow);
        }
        /// <summary>
        /// Request-Queue에 지정한 JobTx로 등록
        /// 큐의 SeqNo 리턴
        /// 데이타의 키값외 화면에서 입력받은 데이타만 등록
        /// </summary>
        /// <param name="txId"></param>
        /// <param name="rowValue"></param>
        public string RegistQueueWithRetValue(string txId, DataRow rowValue)
        {
            return RegistQueueWithRetValue(Tx.Control.JobId, txId, rowValue);
        }

        /// <summary>
        /// 지정한 JOB의 해당 TX를 큐에 등록한다.
        /// 큐의 SeqNo 리턴
        /// </summary>
        /// <param name="jobId">JOB ID</param>
        /// <param name="txId">TX Id</param>
        /// <param name="rowValue">DataRow</param>
        /// <returns>큐의 SeqNo</returns>
        public string RegistQueueWithRetValue(string jobId, string txId, DataRow rowValue)
        {
            Big2JobFormatTx jobFormatTx = Big2JobFormatManager.GetJobFormatTx(jobId, txId, DBIO);
            DataSet data = jobFormatTx.MakeDataSet();
            DataTable dt = data.Tables[jobFormatTx.DefTableId];
            DataRow row = dt.NewRow();
            dt.Rows.Add(row);
            foreach (DataColumn col in dt.Columns)
            {
                if (rowValue.Table.Columns.Contains(col.ColumnName)) row[col.ColumnName] = rowValue[col.ColumnName];
            }

            return RegistQueueWithRetValue(jobId, txId, data, false);
        }

        /// <summary>
        /// 지정한 TX(속한 JOB의 작업)를 실시간 큐에 등록한다.
        /// </summary>
        /// <param name="txId">TX Id</param>
        /// <param name="data">DataSet</param>
        public string RegistQueueWithRetValue(string txId, DataSet data)
        {
            return RegistQueueWithRetValue(Tx.Control.JobId, txId, data);
        }
        /// <summary>
        /// 지정한 JOB의 해당 TX를 실시간 큐에 등록한다.
        /// 큐의 SeqNo 리턴
        /// </summary>
        /// <param name="jobId">JOB ID</param>
        /// <param name="txId">TX Id</param>
        /// <param name="data">DataSet</param>
        /// <returns>큐의 SeqNo</returns>
        public string RegistQueueWithRetValue(string jobId, string txId, DataSet data)
        {
            return RegistQueueWithRetValue(jobId, txId, data, false);
        }
        /// <summary>
        /// 지정한 JOB의 해당 TX를 실시간 큐에 등록한다.
        /// 큐의 SeqNo 리턴
        /// </summary>
        /// <param name="jobId">JOB ID</param>
        /// <param name="txId">TX Id</param>
        /// <param name="data">DataSet</param>
        /// <param name="isNewTransaction">새로운 트랜잭션에서 수행할지 여부</param>
        /// <returns>큐의 SeqNo</returns>
        private string RegistQueueWithRetValue(string jobId, string txId, DataSet data, bool isNewTransaction)
        {
            Big2Document doc = new Big2Document();
            Big2Tx tx = new Big2Tx(doc, "1");
            tx.Control = new Big2TxControl(doc);
            tx.Control.JobId = jobId;
            tx.Control.TxId = txId;
            tx.Control.TxName = Big2JobTxManager.GetJobTxName(jobId, txId, DBIO);
            tx.Data = data;

            Big2Document newDoc = MakeSimpleDocument(tx);
            if (DBIO.JobId != "Sys" && jobId != "Sys")
            {
                if (DBIO.JobId != jobId)
                {
                    Dictionary<string, object> shKeyValues = new Dictionary<string, object>();
                    shKeyValues.Add("JOBID", jobId);
                    shKeyValues.Add("TXID", txId);
                    shKeyValues.Add("USEJOBID", DBIO.JobId);

                    DataTable dtJobUseTx = DBIO.SysDBIO.ExecuteQueryUseCacheNonTx("SYSJOBTXUSEJOB", "SelectKey3", shKeyValues);
                    if (dtJobUseTx == null || dtJobUseTx.Rows.Count != 1)
                        throw new FenlaVan.Core.Big2Exception("Sys-JobTx", "Invalid Use Job Tx[" + jobId + "," + txId + "] From Job[" + DBIO.JobId + "]");
                    if (dtJobUseTx.Rows[0]["STATUSCD"].ToString() != "RDY")
                        throw new FenlaVan.Core.Big2Exception("Sys-JobTx", "Invalid Use Job Tx[" + jobId + "," + txId + "] From Job[" + DBIO.JobId + "]");
                }
            }

            return Big2QueueManager.AddQueue(doc, DBIO);
        }
        #endregion

        #region Reserve Request-Queue 등록 (Reserve, ReqquestQueue)
        /// <summary>
        /// 실시간예약-큐에 키항목 값을 지정해 예약큐를 등록하고 등록된 시퀀스 번호리턴
        /// </summary>
        /// <param name="txId">TX Id</param>
        /// <param name="keyValues">키항목 값</param>
        /// <param name="txDate">예약일자</param>
        /// <param name="time">예약시각</param>
        public string RegistReserveByValue(string txId, Dictionary<string, string> keyValues, string txDate, string time)
        {
            return RegistReserveByValue(Tx.Control.JobId, txId, null, keyValues, txDate, time);
        }

        /// <summary>
        /// 실시간예약-큐에 키항목 값을 지정해 예약큐를 등록하고 등록된 큐의 시퀀스 번호 리턴
        /// </summary>
        /// <param name="jobId">JOB ID</param>
        /// <param name="txId">TX Id</param>
        /// <param name="keyValues">키항목 값</param>
        /// <param name="txDate">예약일자</param>
        /// <param name="time">예약시각</param>
        public string RegistReserveByValue(string jobId, string txId, Dictionary<string, string> keyValues, string txDate, string time)
        {
            return RegistReserveByValue(jobId, txId, null, keyValues, txDate, time);
        }

        /// <summary>
        /// 실시간예약-큐에 키항목 값을 지정해 예약큐를 등록하고 등록된 큐의 시퀀스 번호 리턴
        /// </summary>
        /// <param name="jobId">JOB ID</param>
        /// <param name="txId">TX Id</param>
        /// <param name="titleAddInfo">추가 Title 정보</param>
        /// <param name="keyValues">키항목 값</param>
        /// <param name="txDate">예약일자</param>
        /// <param name="time">예약시각</param>
        public string RegistReserveByValue(string jobId, string txId, string titleAddInfo, Dictionary<string, string> keyValues, string txDate, string time)
        {
            DataTable dt = new DataTable();
            if (keyValues != null)
            {
                foreach (KeyValuePair<string, string> item in keyValues)
                {
                    dt.Columns.Add(new DataColumn(item.Key));
                }
            }

            DataRow kvRow = dt.NewRow();
            if (keyValues != null)
            {
                foreach (KeyValuePair<string, string> item in keyValues)
                {
                    kvRow[item.Key] = item.Value;
                }
            }
            dt.Rows.Add(kvRow);
            return RegistReserveByValue(jobId, txId, titleAddInfo, kvRow, txDate, time);
        }

        /// <summary>
        /// 실시간예약-큐에 데이타를 지정해 예약큐를 등록하고 등록된 시퀀스 번호 리턴
        /// </summary>
        /// <param name="txId">TX Id</param>
        /// <param name="rowValue">DataRow</param>
        /// <param name="txDate">예약일자</param>
        /// <param name="time">예약시각</param>
        public string RegistReserveByValue(string txId, DataRow rowValue, string txDate, string time)
        {
            return RegistReserveByValue(Tx.Control.JobId, txId, null, rowValue, txDate, time);
        }

        /// <summary>
        /// 실시간예약-큐에 데이타를 지정해 예약큐를 등록하고
        /// 등록된 큐의 시퀀스 번호 리턴
        /// </summary>
        /// <param name="jobId">JOB ID</param>
        /// <param name="txId">TX Id</param>
        /// <param name="rowValue">DataRow</param>
        /// <param name="txDate">예약일자</param>
        /// <param name="time">예약시각</param>
        public string RegistReserveByValue(string jobId, string txId, DataRow rowValue, string txDate, string time)
        {
            return RegistReserveByValue(jobId, txId, null, rowValue, txDate, time);
        }

        /// <summary>
        /// 실시간예약-큐에 데이타를 지정해 예약큐를 등록하고
        /// 등록된 큐의 시퀀스 번호 리턴
        /// </summary>
        /// <param name="jobId">JOB ID</param>
        /// <param name="txId">TX Id</param>
        /// <param name="titleAddInfo">추가 Title 정보</param>
        /// <param name="rowValue">DataRow</param>
        /// <param name="txDate">예약일자</param>
        /// <param name="time">예약시각</param>
        public string RegistReserveByValue(string jobId, string txId, string titleAddInfo, DataRow rowValue, string txDate, string time)
        {
            Big2JobFormatTx jobFormatTx = Big2JobFormatManager.GetJobFormatTx(jobId, txId, DBIO);
            DataSet data = jobFormatTx.MakeDataSet();
            DataTable dt = data.Tables[jobFormatTx.DefTableId];
            DataRow row = dt.NewRow();
            dt.Rows.Add(row);
            foreach (DataColumn col in dt.Columns)
            {
                if (rowValue.Table.Columns.Contains(col.ColumnName)) row[col.ColumnName] = rowValue[col.ColumnName];
            }

            return RegistReserve(jobId, txId, titleAddInfo, data, false, txDate, time);
        }

        /// <summary>
        /// 실시간예약-큐에 데이타를 지정해 예약큐를 등록하고
        /// 등록된 큐의 시퀀스 번호 리턴
        /// </summary>
        /// <param name="txId">TX Id</param>
        /// <param name="ds">DataSet</param>
        /// <param name="txDate">예약일자</param>
        /// <param name="time">예약시각</param>
        public string RegistReserveByValue(string txId, DataSet ds, string txDate, string time)
        {
            return RegistReserve(Tx.Control.JobId, txId, null, ds, false, txDate, time);
        }

        /// <summary>
        /// 실시간예약-큐에 데이타를 지정해 예약큐를 등록하고
        /// 등록된 큐의 시퀀스 번호 리턴
        /// </summary>
        /// <param name="jobId">JOB ID</param>
        /// <param name="txId">TX Id</param>
        /// <param name="ds">DataSet</param>
        /// <param name="txDate">예약일자</param>
        /// <param name="time">예약시각</param>
        public string RegistReserve(string jobId, string txId, DataSet ds, string txDate, string time)
        {
            return RegistReserve(jobId, txId, null, ds, false, txDate, time);
        }

        /// <summary>
        /// 실시간예약-큐에 데이타를 지정해 예약큐를 등록하고
        /// 등록된 큐의 시퀀스 번호 리턴
        /// </summary>
        /// <param name="jobId">JOB ID</param>
        /// <param name="txId">TX Id</param>
        /// <param name="titleAddInfo">추가 Title 정보</param>
        /// <param name="ds">DataSet</param>
        /// <param name="txDate">예약일자</param>
        /// <param name="time">예약시각</param>
        public string RegistReserve(string jobId, string txId, string titleAddInfo, DataSet ds, string txDate, string time)
        {
            return RegistReserve(jobId, txId, titleAddInfo, ds, false, txDate, time);
        }

        /// <summary>
        /// 실시간예약-큐에 데이타를 지정해 예약큐를 등록하고
        /// 등록된 큐의 시퀀스 번호 리턴
        /// </summary>
        /// <param name="jobId">JOB ID</param>
        /// <param name="txId">TX Id</param>
        /// <param name="ds">DataSet</param>
        /// <param name="isNewTransaction">새로운 트랜잭션에서 수행할지 여부</param>
        /// <param name="txDate">예약일자</param>
        /// <param name="time">예약시각</param>
        private string RegistReserve(string jobId, string txId, DataSet ds, bool isNewTransaction, string txDate, string time)
        {
            return RegistReserve(jobId, txId, null, ds, false, txDate, time);
        }

        /// <summary>
        /// 실시간예약-큐에 데이타를 지정해 예약큐를 등록하고 등록된 시퀀스 번호 리턴
        /// </summary>
        /// <param name="jobId">JOB ID</param>
        /// <param name="txId">TX Id</param>
        /// <param name="titleAddInfo">추가 Title 정보</param>
        /// <param name="ds">DataSet</param>
        /// <param name="isNewTransaction">새로운 트랜잭션에서 수행할지 여부</param>
        /// <param name="txDate">예약일자</param>
        /// <param name="time">예약시각</param>
        private string RegistReserve(string jobId, string txId, string titleAddInfo, DataSet ds, bool isNewTransaction, string txDate, string time)
        {
            Big2Document doc = new Big2Document();
            Big2Tx tx = new Big2Tx(doc, "1");
            tx.Control = new Big2TxControl(doc);
            tx.Control.JobId = jobId;
            tx.Control.TxId = txId;
            tx.Control.TxName = Big2JobTxManager.GetJobTxName(jobId, txId, DBIO);
            tx.Data = ds;

            Big2Document newDoc = MakeSimpleDocument(tx);
            if (DBIO.JobId != "Sys" && jobId != "Sys")
            {
                if (DBIO.JobId != jobId)
                {
                    Dictionary<string, object> shKeyValues = new Dictionary<string, object>();
                    shKeyValues.Add("JOBID", jobId);
                    shKeyValues.Add("TXID", txId);
                    shKeyValues.Add("USEJOBID", DBIO.JobId);

                    DataTable dtJobUseTx = DBIO.SysDBIO.ExecuteQueryUseCacheNonTx("SYSJOBTXUSEJOB", "SelectKey3", shKeyValues);
                    if (dtJobUseTx == null || dtJobUseTx.Rows.Count != 1)
                        throw new FenlaVan.Core.Big2Exception("Sys-JobTx", "Invalid Use Job Tx[" + jobId + "," + txId + "] From Job[" + DBIO.JobId + "]");
                    if (dtJobUseTx.Rows[0]["STATUSCD"].ToString() != "RDY")
                        throw new FenlaVan.Core.Big2Exception("Sys-JobTx", "Invalid Use Job Tx[" + jobId + "," + txId + "] From Job[" + DBIO.JobId + "]");
                }
            }

            DataTable dtReserve = DBIO.SysDBIO.GetEmptyTable("SYSOPERRESERVQUEUE");
            DataRow rowQueue = dtReserve.NewRow();
            rowQueue["TXDATE"] = Big2CommonUtility.GetSystemDateTime().ToString("yyyyMMdd");
            rowQueue["SEQNO"] = (decimal)Big2OperLastSeqnoManager.GetLastSeqno("RESERVEQUEUE", DBIO);
            rowQueue["ID"] = Guid.NewGuid().ToString();
            rowQueue["JOBID"] = jobId;
            rowQueue["TXID"] = txId;
            rowQueue["TITLEADDINFO"] = titleAddInfo;
            rowQueue["OPERSTATUSCD"] = "RDY";
            rowQueue["RESERVDATE"] = txDate;
            rowQueue["RESERVHHMMSS"] = time;
            rowQueue["COID"] = Document.Header.CoId;
            rowQueue["USERID"] = Document.Header.UserId;
            rowQueue["SOURCETYPECD"] = Document.Header.MediaType;
            rowQueue["ORIGNDOCGUID"] = Document.Header.DocGuid;
            rowQueue["RETRYCNT"] = 0;
            rowQueue["REGISTDATETIME"] = Big2CommonUtility.GetSystemDateTime();
            dtReserve.Rows.Add(rowQueue);

            DataTable dtReserveDoc = DBIO.SysDBIO.GetEmptyTable("SYSOPERRESERVQUEUEDOC");
            DataRow docRow = dtReserveDoc.NewRow();
            docRow["TXDATE"] = rowQueue["TXDATE"];
            docRow["SEQNO"] = rowQueue["SEQNO"];
            docRow["BIG2DOC"] = doc.Save();
            dtReserveDoc.Rows.Add(docRow);

            DBIO.SysDBIO.UpdateTable("SYSOPERRESERVQUEUE", dtReserve);
            DBIO.SysDBIO.UpdateTable("SYSOPERRESERVQUEUEDOC", dtReserveDoc);

            return rowQueue["SEQNO"].ToString();
        }

        public Big2LargeJobTx CreateBig2LargeJobTx(string jobId, string txId)
        {
            return new Big2LargeJobTx(this, jobId, txId);
        }
        public Big2LargeJobTx CreateBig2LargeJobTx(string jobId, string txId, string titleAddInfo)
        {
            return new Big2LargeJobTx(this, jobId, txId, titleAddInfo);
        }
        public Big2LargeJobTx CreateBig2LargeJobTx(string jobId, string txId, string titleAddInfo, int threadCnt)
        {
            return new Big2LargeJobTx(this, jobId, txId, titleAddInfo, threadCnt);
        }
        public Big2LargeJobTx CreateBig2LargeJobTx(string jobId, string txId, string titleAddInfo, int threadCnt, bool isErrContProc)
        {
            return new Big2LargeJobTx(this, jobId, txId, titleAddInfo, threadCnt, isErrContProc);
        }
        #endregion

        #region 쿼리 조건 생성
        public void AddKeyValueIfNotNullOrEmpty(Dictionary<string, object> columnValues, string keyName, DataRow row)
        {
            AddKeyValueIfNotNullOrEmpty(columnValues, keyName, keyName, row);
        }

        public void AddKeyValueIfNotNullOrEmpty(Dictionary<string, object> columnValues, string keyName, string colName, DataRow row)
        {
            AddKeyValueIfNotNullOrEmpty(columnValues, keyName, row[colName].ToString());
        }
        public void AddKeyValueIfNotNullOrEmpty(Dictionary<string, object> columnValues, string keyName, string keyValue)
        {
            if (keyValue != null && keyValue.Length > 0)
            {
                columnValues.Add(keyName, keyValue);
            }
        }

        public void AddKeyValueWithSearchKindIfNotNullOrEmpty(Dictionary<string, object> columnValues, string keyName, DataRow row)
        {
            AddKeyValueWithSearchKindIfNotNullOrEmpty(columnValues, keyName, keyName, row);
        }

        public void AddKeyValueWithSearchKindIfNotNullOrEmpty(Dictionary<string, object> columnValues, string keyName, string colName, DataRow row)
        {
            AddKeyValueWithSearchKindIfNotNullOrEmpty(columnValues, keyName, row[colName].ToString(), row[colName + "SEARCHKINDCD"].ToString());
        }
        public void AddKeyValueWithSearchKindIfNotNullOrEmpty(Dictionary<string, object> columnValues, string keyName, string keyValue, string searchKindCd)
        {
            if (keyValue != null && keyValue.Length > 0)
            {
                if (keyValue.IndexOf('%') >= 0) throw new FenlaVan.Core.Big2Exception("Sys-InvalidSearchChar");

                string newKeyValue = null;
                switch (searchKindCd.ToLower())
                {
                    case "left": newKeyValue = "%" + keyValue; break;
                    case "right": newKeyValue = keyValue + "%"; break;
                    case "both": newKeyValue = "%" + keyValue + "%"; break;
                    default: newKeyValue = keyValue; break;
                }
                columnValues.Add(keyName, newKeyValue);
            }
        }

        public void AddDateTimeKeyValueIfNotNullOrEmpty(Dictionary<string, object> columnValues, string keyName, DataRow row)
        {
            AddDateTimeKeyValueIfNotNullOrEmpty(columnValues, keyName, keyName, row);
        }

        public void AddDateTimeKeyValueIfNotNullOrEmpty(Dictionary<string, object> columnValues, string keyName, string colName, DataRow row)
        {
            AddDateTimeKeyValueIfNotNullOrEmpty(columnValues, keyName, row[colName].ToString());
        }

        public void AddDateTimeKeyValueIfNotNullOrEmpty(Dictionary<string, object> columnValues, string keyName, string keyValue)
        {
            if (keyValue != null && keyValue.Length > 0)
            {
                columnValues.Add(keyName, DateTime.ParseExact(keyValue, "yyyyMMdd", null));
            }
        }

        public void AddNextDateTimeKeyValueIfNotNullOrEmpty(Dictionary<string, object> columnValues, string keyName, DataRow row)
        {
            AddNextDateTimeKeyValueIfNotNullOrEmpty(columnValues, keyName, keyName, row);
        }

        public void AddNextDateTimeKeyValueIfNotNullOrEmpty(Dictionary<string, object> columnValues, string keyName, string colName, DataRow row)
        {
            AddNextDateTimeKeyValueIfNotNullOrEmpty(columnValues, keyName, row[colName].ToString());
        }
        public void AddNextDateTimeKeyValueIfNotNullOrEmpty(Dictionary<string, object> columnValues, string keyName, string keyValue)
        {
            if (keyValue != null && keyValue.Length > 0)
            {
                columnValues.Add(keyName, DateTime.ParseExact(keyValue, "yyyyMMdd", null).AddDays(1));
            }
        }
        #endregion

        #region Data 생성 및 읽기
        /// <summary>
        /// jobId, txId 에 대한 데이타셋을 작성한다.
        /// </summary>
        /// <param name="jobId">JobId</param>
        /// <param name="txId">TXID</param>
        /// <returns>생성된 데이타셋</returns>
        public DataSet MakeDataSet(string jobId, string txId)
        {
            Big2JobFormatTx jobFormatTx = Big2JobFormatManager.GetJobFormatTx(jobId, txId, DBIO);
            return jobFormatTx.MakeDataSet();
        }

        public DataSet CallJobTxByValue(string txId, Dictionary<string, string> keyValues)
        {
            return CallJobTxByValue(Tx.Control.JobId, txId, keyValues, Tx.Document.Header.ProcType);
        }

        public DataSet CallJobTxByValue(string jobId, string txId, Dictionary<string, string> keyValues)
        {
            return CallJobTxByValue(jobId, txId, keyValues, Tx.Document.Header.ProcType);
        }

        public DataSet CallJobTxByValue(string jobId, string txId, Dictionary<string, string> keyValues, EnumBig2ProcType procType)
        {
            DataTable dt = new DataTable();
            if (keyValues != null)
            {
                foreach (KeyValuePair<string, string> item in keyValues)
                {
                    dt.Columns.Add(new DataColumn(item.Key));
                }
            }

            DataRow kvRow = dt.NewRow();
            if (keyValues != null)
            {
                foreach (KeyValuePair<string, string> item in keyValues)
                {
                    kvRow[item.Key] = item.Value;
                }
            }
            dt.Rows.Add(kvRow);

            return CallJobTxByValue(jobId, txId, kvRow, procType);
        }
        public DataSet CallJobTxByValue(string txId, DataRow rowValue)
        {
            return CallJobTxByValue(Tx.Control.JobId, txId, rowValue, Tx.Document.Header.ProcType);
        }

        public DataSet CallJobTxByValue(string jobId, string txId, DataRow rowValue)
        {
            return CallJobTxByValue(jobId, txId, rowValue, Tx.Document.Header.ProcType);
        }

        public DataSet CallJobTxByValue(string jobId, string txId, DataRow rowValue, EnumBig2ProcType procType)
        {
            Big2JobFormatTx jobFormatTx = Big2JobFormatManager.GetJobFormatTx(jobId, txId, DBIO);
            DataSet data = jobFormatTx.MakeDataSet();
            DataTable dt = data.Tables[jobFormatTx.DefTableId];
            DataRow row = dt.NewRow();
            dt.Rows.Add(row);
            foreach (DataColumn col in dt.Columns)
            {
                if (rowValue.Table.Columns.Contains(col.ColumnName)) row[col.ColumnName] = rowValue[col.ColumnName];
            }
            return CallJobTxSub(jobId, txId, data, procType, false);
        }

        public DataSet CallJobTx(string txId, DataSet data)
        {
            return CallJobTx(Tx.Control.JobId, txId, data, Tx.Document.Header.ProcType);
        }
        public DataSet CallJobTx(string jobId, string txId, DataSet data)
        {
            return CallJobTx(jobId, txId, data, Tx.Document.Header.ProcType);
        }
        public DataSet CallJobTx(string jobId, string txId, DataSet data, EnumBig2ProcType procType)
        {
            return CallJobTxSub(jobId, txId, data, procType, false);
        }

        public DataSet CallJobTxByValueInNewTransaction(string txId, Dictionary<string, string> keyValues)
        {
            return CallJobTxByValueInNewTransaction(Tx.Control.JobId, txId, keyValues, Tx.Document.Header.ProcType);
        }

        public DataSet CallJobTxByValueInNewTransaction(string jobId, string txId, Dictionary<string, string> keyValues)
        {
            return CallJobTxByValueInNewTransaction(jobId, txId, keyValues, Tx.Document.Header.ProcType);
        }

        public DataSet CallJobTxByValueInNewTransaction(string jobId, string txId, Dictionary<string, string> keyValues, EnumBig2ProcType procType)
        {
            DataTable dt = new DataTable();
            if (keyValues != null)
            {
                foreach (KeyValuePair<string, string> item in keyValues)
                {
                    dt.Columns.Add(new DataColumn(item.Key));
                }
            }

            DataRow kvRow = dt.NewRow();
            if (keyValues != null)
            {
                foreach (KeyValuePair<string, string> item in keyValues)
                {
                    kvRow[item.Key] = item.Value;
                }
            }
            dt.Rows.Add(kvRow);

            return CallJobTxByValueInNewTransaction(jobId, txId, kvRow, procType);
        }
        public DataSet CallJobTxByValueInNewTransaction(string txId, DataRow rowValue)
        {
            return CallJobTxByValueInNewTransaction(Tx.Control.JobId, txId, rowValue, Tx.Document.Header.ProcType);
        }

        public DataSet CallJobTxByValueInNewTransaction(string jobId, string txId, DataRow rowValue)
        {
            return CallJobTxByValueInNewTransaction(jobId, txId, rowValue, Tx.Document.Header.ProcType);
        }

        public DataSet CallJobTxByValueInNewTransaction(string jobId, string txId, DataRow rowValue, EnumBig2ProcType procType)
        {
            Big2JobFormatTx jobFormatTx = Big2JobFormatManager.GetJobFormatTx(jobId, txId, DBIO);
            DataSet data = jobFormatTx.MakeDataSet();
            DataTable dt = data.Tables[jobFormatTx.DefTableId];
            DataRow row = dt.NewRow();
            dt.Rows.Add(row);
            foreach (DataColumn col in dt.Columns)
            {
                if (rowValue.Table.Columns.Contains(col.ColumnName)) row[col.ColumnName] = rowValue[col.ColumnName];
            }
            return CallJobTxInNewTransaction(jobId, txId, data, procType);
        }

        public DataSet CallJobTxInNewTransaction(string jobId, string txId, DataSet data)
        {
            return CallJobTxInNewTransaction(jobId, txId, data, Tx.Document.Header.ProcType);
        }

        public DataSet CallJobTxInNewTransaction(string txId, DataSet data, EnumBig2ProcType procType)
        {
            return CallJobTxSub(Tx.Control.JobId, txId, data, procType, true);
        }
        public DataSet CallJobTxInNewTransaction(string jobId, string txId, DataSet data, EnumBig2ProcType procType)
        {
            return CallJobTxSub(jobId, txId, data, procType, true);
        }

        /// <summary>
        /// 현재 Job Tx의 Document로 부터 CallDocument를 생성, 지정된 JobTx의 데이타 셋을 수행결과로 리턴한다.
        /// </summary>
        /// <param name="jobId">JobId</param>
        /// <param name="txId">TxId</param>
        /// <param name="data">입력 데이타</param>
        /// <param name="procType">수행 프로세스 타입 지정</param>
        /// <param name="isNewTransaction">새로운 트랜잭션으로 실행할지 여부</param>
        /// <returns>DataSet</returns>
        ///<remarks>
        /// 실시간 작업의 경우에만 새로운 트랜잭션으로 실행이 가능하다
        /// </remarks>
        private DataSet CallJobTxSub(string jobId, string txId, DataSet data, EnumBig2ProcType procType, bool isNewTransaction)
        {
            if (Tx.Document.Header.ProcType == EnumBig2ProcType.Realtime && procType != EnumBig2ProcType.Realtime)
                throw new FenlaVan.Core.Big2Exception("Sys-CalJobTxProcType");

            Big2Document doc = new Big2Document();
            Big2Tx tx = new Big2Tx(doc, "1");
            tx.Control = new Big2TxControl(doc);
            tx.Control.JobId = jobId;
            tx.Control.TxId = txId;
            tx.Control.TxName = Big2JobTxManager.GetJobTxName(jobId, txId, DBIO);
            tx.Data = data;

            Big2Document newDoc = MakeSimpleDocument(tx);
            newDoc.Header.ProcType = procType;

            if (procType != EnumBig2ProcType.Realtime)
            {
                if (DBIO.JobId.StartsWith("Sys") ||
                    DBIO.JobId.StartsWith("Big2") ||
                    jobId.StartsWith("Sys") ||
                    jobId.StartsWith("Big2"))
                {
                    if (DBIO.JobId != "Sys" && jobId != "Sys")
                    {
                        if (DBIO.JobId != jobId)
                        {
                            Dictionary<string, object> shKeyValues = new Dictionary<string, object>();
                            shKeyValues.Add("JOBID", jobId);
                            shKeyValues.Add("TXID", txId);
                            shKeyValues.Add("USEJOBID", DBIO.JobId);

                            DataTable dtJobUseTx = DBIO.SysDBIO.ExecuteQueryUseCacheNonTx("SYSJOBTXUSEJOB", "SelectKey3", shKeyValues);
                            if (dtJobUseTx == null || dtJobUseTx.Rows.Count != 1)
                                throw new FenlaVan.Core.Big2Exception("Sys-JobTx", "Invalid Use Job Tx[" + jobId + "," + txId + "] From Job[" + DBIO.JobId + "]");
                            if (dtJobUseTx.Rows[0]["STATUSCD"].ToString() != "RDY")
                                throw new FenlaVan.Core.Big2Exception("Sys-JobTx", "Invalid Use Job Tx[" + jobId + "," + txId + "] From Job[" + DBIO.JobId + "]");
                        }
                    }
                }
            }

            if (isNewTransaction)
            {
                if (procType == EnumBig2ProcType.Realtime) Big2TransactionManager.PrepareInNewTransaction(doc, DBIO.DBObject);
                else Big2TransactionManager.ExecuteInNewTransaction(doc, DBIO.DBObject);
            }
            else
            {
                if (procType == EnumBig2ProcType.Realtime) Big2TransactionManager.Prepare(doc, DBIO.DBObject);
                else Big2TransactionManager.Execute(doc, DBIO.DBObject);
            }

            if (FenlaVan.Core.Big2Utility.IsOK(doc))
            {
                return doc.Body.Simple.Tx.Data;
            }
            else
            {
                Big2Result result = doc.Header.Result;
                if (result.Code != "Service-Error") throw new FenlaVan.Core.Big2Exception(result.Code, result.Arguments, result.ToString());
                else throw new Exception(result.Message);
            }
        }
        #endregion

        #region 사용자 환경 옵션 조회
        public string GetCoOption(string jobOptionId)
        {
            return GetCoOption("Sys", jobOptionId);
        }

        public string GetCoOption(string jobId, string jobOptionId)
        {
            return Big2OptionManager.GetCoOption(Tx.Document.Header.CoId, jobId, jobOptionId, DBIO);
        }

        public string GetCoJobOption(string jobId, string jobOptionId)
        {
            return Big2OptionManager.GetCoJobOption(Tx.Document.Header.CoId, jobId, jobOptionId, DBIO);
        }

        public string GetCoJobObjOption(string jobId, string jobObjKindId, string objId, string jobOptionId)
        {
            return Big2OptionManager.GetCoJobObjOption(Tx.Document.Header.CoId, jobId, jobObjKindId, objId, jobOptionId, DBIO);
        }
        #endregion

        #region Job 환경에 대한 마지막 순번 생성
        public int GetJobObjSeqNo(string jobObjKindId, string jobSeqNoTypeCd)
        {
            return GetJobObjSeqNo(Tx.Control.JobId, jobObjKindId, jobSeqNoTypeCd);
        }
        public int GetJobObjSeqNo(string jobId, string jobObjKindId, string jobSeqNoTypeCd)
        {
            return Big2SysCoLastSeqnoManager.GetLastSeqno(Tx.Document.Header.CoId, jobId, jobObjKindId, jobSeqNoTypeCd, DBIO);
        }
        public int GetJobObjSeqNo(string jobObjKindId, string jobSeqNoTypeCd, int cnt)
        {
            return GetJobObjSeqNo(Tx.Control.JobId, jobObjKindId, jobSeqNoTypeCd, cnt);
        }
        public int GetJobObjSeqNo(string jobId, string jobObjKindId, string jobSeqNoTypeCd, int cnt)
        {
            return Big2SysCoLastSeqnoManager.GetLastSeqno(Tx.Document.Header.CoId, jobId, jobObjKindId, jobSeqNoTypeCd, cnt, DBIO);
        }
        #endregion

        #region Job 환경에 대한 마지막 순번 생성
        public int GetJobObjSubSeqNo(string jobObjKindId, string strObjId, string jobSubSeqNoTypeCd)
        {
            return GetJobObjSubSeqNo(Tx.Control.JobId, jobObjKindId, strObjId, jobSubSeqNoTypeCd);
        }
        public int GetJobObjSubSeqNo(string jobId, string jobObjKindId, string strObjId, string jobSubSeqNoTypeCd)
        {
            return Big2SysCoLastSeqnoManager.GetLastObjSubSeqno(Tx.Document.Header.CoId, jobId, jobObjKindId, strObjId, jobSubSeqNoTypeCd, DBIO);
        }
        public int GetJobObjSubSeqNo(string jobObjKindId, string strObjId, string jobSubSeqNoTypeCd, int cnt)
        {
            return GetJobObjSubSeqNo(Tx.Control.JobId, jobObjKindId, strObjId, jobSubSeqNoTypeCd, cnt);
        }
        public int GetJobObjSubSeqNo(string jobId, string jobObjKindId, string strObjId, string jobSubSeqNoTypeCd, int cnt)
        {
            return Big2SysCoLastSeqnoManager.GetLastObjSubSeqno(Tx.Document.Header.CoId, jobId, jobObjKindId, strObjId, jobSubSeqNoTypeCd, cnt, DBIO);
        }
        #endregion

        #region Big2JobCache
        /// <summary>
        /// 서비스에서 TxCache에 cache 추가
        /// </summary>
        /// <param name="id">TxCache ID</param>
        /// <param name="value">Cache에 저장될 객체</param>
        /// <returns>이전 Cache 객체(없으면 null)</returns>
        public object AddTxCache(string id, object value)
        {
            return DBIO.DBObject.AddTxCache(id, value);
        }
        /// <summary>
        /// 서비스에서 TxCache에 cache 제거
        /// </summary>
        /// <param name="id">TxCache ID</param>
        public void RemoveTxCache(string id)
        {
            DBIO.DBObject.RemoveTxCache(id);
        }

        /// <summary>
        /// 서비스에서 TxCache에 객체 가져오기
        /// </summary>
        /// <param name="id">TxCache ID</param>
        /// <returns>Cache에 추가된 객체</returns>
        public object GetTxCache(string id)
        {
            return DBIO.DBObject.GetTxCache(id);
        }
        #endregion
    }
}
