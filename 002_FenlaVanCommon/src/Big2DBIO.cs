using System;
using System.Collections.Generic;
using System.Data;
using FenlaVan.Common.Cache;

namespace FenlaVan.Common
{
    /// <summary>
    /// Big2 DB Input Output 처리 클래스
    /// DB Table 정보 등
    /// DB Connection , Command, DataAdapter 등
    /// DB Transaction
    /// DB Common Table 처리
    /// COA Table, Schema 정보 관련 처리
    /// DB Object Cache 처리 등
    /// 본 클래스는 실제 정보만을 가지고 있으며,
    /// 이 정보를 이용한 처리는 "Big2DBIOCommon" 클래스에 구현한다.
    /// </summary>
    public class Big2DBIO
    {
        /// <summary>
        /// DB 공통 자원에 대한 부모 
        /// </summary>
        Big2DBIO _SysDBIO = null;
        /// <summary>
        /// Job 자원 영역
        /// </summary>
        Dictionary<string, Big2DBIOJob> _DBIOJobs = null;
        /// <summary>
        /// 시스템 작업 자원 영역
        /// </summary>
        Big2DBIOSys _DBIOSysJob = null;
        /// <summary>
        /// 생성자
        /// </summary>
        public Big2DBIO(string jobId, Big2DBObject dbObject)
              : this(null, jobId, dbObject)
        {
        }
        /// <summary>
        /// 생성자
        /// </summary>
        protected Big2DBIO(Big2DBIO parent, string jobId, Big2DBObject dbObject)
        {
            this.Parent = parent;
            this.JobId = jobId;
            this.DBObject = dbObject;
        }
        /// <summary>
        /// Job 정보
        /// </summary>
        public string JobId { get; private set; }
        /// <summary>
        /// DB Object
        /// </summary>
        internal Big2DBObject DBObject { get; private set; }
        /// <summary>
        /// 부모
        /// </summary>
        public Big2DBIO Parent { get; private set; }
        /// <summary>
        /// DB 공통 자원에 대한 부모 
        /// </summary>
        internal Big2DBIO SysDBIO
        {
            get
            {
                if (this._SysDBIO == null)
                {
                    if (this.JobId == "Sys")
                        this._SysDBIO = this;
                    else
                        this._SysDBIO = new Big2DBIO(this, "Sys", this.DBObject);
                }
                return this._SysDBIO;
            }
        }
        /// <summary>
        /// 다른 Job 자원 영역
        /// </summary>
        Dictionary<string, Big2DBIOJob> DBIOJobs
        {
            get
            {
                if (this._DBIOJobs == null)
                    this._DBIOJobs = new Dictionary<string, Big2DBIOJob>();
                return this._DBIOJobs;
            }
        }
        /// <summary>
        /// Job 자원 영역
        /// </summary>
        public Big2DBIOJob DBIOJob(string jobId)
        {
            if (this.JobId == jobId)
                return new Big2DBIOJob(this, jobId, this.DBObject);
            else if (this.DBIOJobs.ContainsKey(jobId))
                return this.DBIOJobs[jobId];
            else
            {
                Big2DBIOJob dbioJob = new Big2DBIOJob(this, jobId, this.DBObject);
                this.DBIOJobs.Add(jobId, dbioJob);
                return dbioJob;
            }
        }
        /// <summary>
        /// 시스템 작업 자원 영역
        /// </summary>
        public Big2DBIOSys DBIOSysJob()
        {
            if (this._DBIOSysJob == null)
                this._DBIOSysJob = new Big2DBIOSys(this, this.DBObject);
            return this._DBIOSysJob;
        }
        /// <summary>
        /// DBIO 사전 준비(Pool에서 connection꺼내기)
        /// </summary>
        public void PushConnections()
        {
            this.DBObject.PushConnections();
        }
        /// <summary>
        /// DBIO 사후 정리(Pool에서 connection반납하기)
        /// </summary>
        public void PopConnections()
        {
            this.DBObject.PopConnections();
        }

        /// <summary>
        /// 스키마 정보 요청
        /// </summary>
        public DataTable GetSchemaTable(string tableId)
        {
            return Big2CacheDBIO.GetSchemaTable(this.JobId, tableId, this.DBObject);
        }
        /// <summary>
        /// 스키마 정보 요청
        /// </summary>
        public DataTable GetSchemaTableNonTx(string tableId)
        {
            this.DBObject.PushConnections();
            try
            {
                return GetSchemaTable(tableId);
            }
            finally
            {
                this.DBObject.PopConnections();
            }
        }

        /// <summary>
        /// Empty 테이블 정보 요청
        /// </summary>
        public DataTable GetEmptyTable(string tableId)
        {
            string tracekeyId = this.DBObject.TraceStartForDBIO("DBIO GetEmptyTable", this.JobId, tableId);
            DataTable dt = Big2CacheDBIO.GetEmptyTable(this.JobId, tableId, this.DBObject);
            this.DBObject.TraceEnd(tracekeyId);
            return dt;
        }

        /// <summary>
        /// 테이블 수정
        /// </summary>
        public void UpdateTable(string tableId, DataTable dt)
        {
            string tracekeyId = this.DBObject.TraceStartForDBIO("DBIO UpdateTable", this.JobId, tableId);
            Big2CacheDBIO.UpdateTable(this.JobId, tableId, dt, this.DBObject);
            this.DBObject.TraceEnd(tracekeyId);
        }
        /// <summary>
        /// 테이블 수정
        /// </summary>
        public void UpdateTable(string tableId, DataTable dt, string insertSqlId, string updateSqlId, string deleteSqlId)
        {
            string tracekeyId = this.DBObject.TraceStartForDBIO("DBIO UpdateTable", this.JobId, tableId);
            Big2CacheDBIO.UpdateTable(this.JobId, tableId, dt, insertSqlId, updateSqlId, deleteSqlId, this.DBObject);
            this.DBObject.TraceEnd(tracekeyId);
        }

        /// <summary>
        /// ADO .NET의 DataReader 이용 조회 
        ///   DataReader는 DataTable보다 빠르게 조회 결과를 얻을 수 있으나
        ///   커넥션을 연결한 상태로 있어야 하므로
        ///   만일 조회 건수가 많은 경우 DB Connection 부족 문제가 발생할 수 있음
        ///   이럴 경우 ExecuteQuery 함수 이용(오라클 DB로 확장시 이 곳만 바꿔주면 될 수 있음)
        /// </summary>
        public IDataReader ExecuteReader(string tableId, string sqlId)
        {
            return ExecuteReader(tableId, sqlId, null, null);
        }
        /// <summary>
        /// ADO .NET의 DataReader 이용 조회 
        /// </summary>
        public IDataReader ExecuteReader(string tableId, string sqlId, Dictionary<string, string> argValues)
        {
            return ExecuteReader(tableId, sqlId, argValues, null);
        }
        /// <summary>
        /// ADO .NET의 DataReader 이용 조회 
        /// </summary>
        public IDataReader ExecuteReader(string tableId, string sqlId, Dictionary<string, object> columnValues)
        {
            return ExecuteReader(tableId, sqlId, null, columnValues);
        }
        /// <summary>
        /// ADO .NET의 DataReader 이용 조회 
        /// </summary>
        public IDataReader ExecuteReader(string tableId, string sqlId, Dictionary<string, string> argValues, Dictionary<string, object> columnValues)
        {
            string tracekeyId = this.DBObject.TraceStartForDBIO("DBIO ExecuteReader", this.JobId, tableId + "-" + sqlId);
            IDataReader dr = Big2CacheDBIO.ExecuteReader(this.JobId, tableId, sqlId, argValues, columnValues, this.DBObject);
            this.DBObject.TraceEnd(tracekeyId);
            return dr;
        }

        /// <summary>
        /// DataTable 이용 조회 
        ///  -캐쉬를 이용하므로 빠르게 조회 결과를 얻을 수 있으나
        ///   DataReader 함수에 비해 메모리 사용료가 많음 (캐쉬는 이로 인해 비움 처리 필요)
        /// </summary>
        public DataTable ExecuteQueryUseCache(string tableId, string sqlId)
        {
            return ExecuteQueryUseCache(tableId, sqlId, null);
        }
        /// <summary>
        /// DataTable 이용 조회 
        /// </summary>
        public DataTable ExecuteQueryUseCache(string tableId, string sqlId, Dictionary<string, object> columnValues)
        {
            string tracekeyId = this.DBObject.TraceStartForDBIO("DBIO ExecuteQueryUseCache", this.JobId, tableId + "-" + sqlId);
            DataTable dt = Big2CacheDBIO.ExecuteQueryUseCache(this.JobId, tableId, sqlId, columnValues, this.DBObject);
            this.DBObject.TraceEnd(tracekeyId);
            return dt;
        }
        /// <summary>
        /// DataTable 이용 조회 
        /// </summary>
        public DataTable ExecuteQueryUseCacheOrg(string tableId, string sqlId)
        {
            return ExecuteQueryUseCacheOrg(tableId, sqlId, null);
        }
        /// <summary>
        /// DataTable 이용 조회 
        /// </summary>
        public DataTable ExecuteQueryUseCacheOrg(string tableId, string sqlId, Dictionary<string, object> columnValues)
        {
            string tracekeyId = this.DBObject.TraceStartForDBIO("DBIO ExecuteQueryUseCacheOrg", this.JobId, tableId + "-" + sqlId);
            DataTable dt = Big2CacheDBIO.ExecuteQueryUseCacheOrg(this.JobId, tableId, sqlId, columnValues, this.DBObject);
            this.DBObject.TraceEnd(tracekeyId);
            return dt;
        }
        /// <summary>
        /// DataTable 이용 조회  Non TX
        /// </summary>
        public DataTable ExecuteQueryUseCacheNonTx(string tableId, string sqlId)
        {
            return ExecuteQueryUseCacheNonTx(tableId, sqlId, null);
        }
        /// <summary>
        /// DataTable 이용 조회  Non TX
        /// </summary>
        public DataTable ExecuteQueryUseCacheNonTx(string tableId, string sqlId, Dictionary<string, object> columnValues)
        {
            string tracekeyId = this.DBObject.TraceStartForDBIO("DBIO ExecuteQueryUseCacheNonTx", this.JobId, tableId + "-" + sqlId);
            DataTable dt =  Big2CacheDBIO.ExecuteQueryUseCacheNonTx(this.JobId, tableId, sqlId, columnValues, this.DBObject);
            this.DBObject.TraceEnd(tracekeyId);
            return dt;
        }
        /// <summary>
        /// DataTable 이용 조회  Non TX
        /// </summary>
        public DataTable ExecuteQueryUseCacheOrgNonTx(string tableId, string sqlId)
        {
            return ExecuteQueryUseCacheOrgNonTx(tableId, sqlId, null);
        }
        /// <summary>
        /// DataTable 이용 조회  Non TX
        /// </summary>
        public DataTable ExecuteQueryUseCacheOrgNonTx(string tableId, string sqlId, Dictionary<string, object> columnValues)
        {
            string tracekeyId = this.DBObject.TraceStartForDBIO("DBIO ExecuteQueryUseCacheOrgNonTx", this.JobId, tableId + "-" + sqlId);
            DataTable dt = Big2CacheDBIO.ExecuteQueryUseCacheOrgNonTx(this.JobId, tableId, sqlId, columnValues, this.DBObject);
            this.DBObject.TraceEnd(tracekeyId);
            return dt;
        }

        /// <summary>
        /// ADO .NET의 DataTable 이용 조회 
        /// </summary>
        public DataTable ExecuteQuery(string tableId, string sqlId)
        {
            return ExecuteQuery(tableId, sqlId, null, null);
        }
        /// <summary>
        /// ADO .NET의 DataTable 이용 조회 
        /// </summary>
        public DataTable ExecuteQuery(string tableId, string sqlId, Dictionary<string, string> argValues)
        {
            return ExecuteQuery(tableId, sqlId, argValues, null);
        }
        /// <summary>
        /// ADO .NET의 DataTable 이용 조회 
        /// </summary>
        public DataTable ExecuteQuery(string tableId, string sqlId, Dictionary<string, object> columnValues)
        {
            return ExecuteQuery(tableId, sqlId, null, columnValues);
        }
        /// <summary>
        /// ADO .NET의 DataTable 이용 조회 
        /// </summary>
        public DataTable ExecuteQuery(string tableId, string sqlId, Dictionary<string, string> argValues, Dictionary<string, object> columnValues)
        {
            string tracekeyId = this.DBObject.TraceStartForDBIO("DBIO ExecuteQuery", this.JobId, tableId + "-" + sqlId);
            DataTable dt = Big2CacheDBIO.ExecuteQuery(this.JobId, tableId, sqlId, argValues, columnValues, this.DBObject);
            this.DBObject.TraceEnd(tracekeyId);
            return dt;
        }
        /// <summary>
        /// ADO .NET의 DataTable 이용 조회 
        /// </summary>
        public void ExecuteQuery(string tableId, DataTable dt, string sqlId)
        {
            ExecuteQuery(tableId, dt, sqlId, null, null);
        }
        /// <summary>
        /// ADO .NET의 DataTable 이용 조회 
        /// </summary>
        public void ExecuteQuery(string tableId, DataTable dt, string sqlId, Dictionary<string, string> argValues)
        {
            ExecuteQuery(tableId, dt, sqlId, argValues, null);
        }
        /// <summary>
        /// ADO .NET의 DataTable 이용 조회 
        /// </summary>
        public void ExecuteQuery(string tableId, DataTable dt, string sqlId, Dictionary<string, object> columnValues)
        {
            ExecuteQuery(tableId, dt, sqlId, null, columnValues);
        }
        /// <summary>
        /// ADO .NET의 DataTable 이용 조회 
        /// </summary>
        public void ExecuteQuery(string tableId, DataTable dt, string sqlId, Dictionary<string, string> argValues, Dictionary<string, object> columnValues)
        {
            string tracekeyId = this.DBObject.TraceStartForDBIO("DBIO ExecuteQuery", this.JobId, tableId + "-" + sqlId);
            Big2CacheDBIO.ExecuteQuery(this.JobId, tableId, dt, sqlId, argValues, columnValues, this.DBObject);
            this.DBObject.TraceEnd(tracekeyId);
        }
        /// <summary>
        /// ADO .NET의 DataTable 이용 조회 
        /// </summary>
        public void ExecuteQueryJoinNonTx(DataTable dt, string tableId, string sqlId)
        {
            ExecuteQueryJoinNonTx(dt, tableId, sqlId, null, null);
        }
        /// <summary>
        /// ADO .NET의 DataTable 이용 조회 
        /// </summary>
        public void ExecuteQueryJoinNonTx(DataTable dt, string tableId, string sqlId, Dictionary<string, string> argValues)
        {
            ExecuteQueryJoinNonTx(dt, tableId, sqlId, argValues, null);
        }
        /// <summary>
        /// ADO .NET의 DataTable 이용 조회 
        /// </summary>
        public void ExecuteQueryJoinNonTx(DataTable dt, string tableId, string sqlId, Dictionary<string, object> columnValues)
        {
            ExecuteQueryJoinNonTx(dt, tableId, sqlId, null, columnValues);
        }
        /// <summary>
        /// ADO .NET의 DataTable 이용 조회 
        /// </summary>
        public void ExecuteQueryJoinNonTx(DataTable dt, string tableId, string sqlId, Dictionary<string, string> argValues, Dictionary<string, object> columnValues)
        {
            string tracekeyId = this.DBObject.TraceStartForDBIO("DBIO ExecuteQueryJoinNonTx", this.JobId, tableId + "-" + sqlId);
            Big2CacheDBIO.ExecuteQueryJoinNonTx(this.JobId, dt, tableId, sqlId, argValues, columnValues, this.DBObject);
            this.DBObject.TraceEnd(tracekeyId);
        }

        /// <summary>
        /// ADO .NET의 DataSet 이용 조회 
        /// </summary>
        public DataSet ExecuteQueryDataSet(string tableId, string sqlId)
        {
            return ExecuteQueryDataSet(tableId, sqlId, null, null);
        }
        /// <summary>
        /// ADO .NET의 DataSet 이용 조회 
        /// </summary>
        public DataSet ExecuteQueryDataSet(string tableId, string sqlId, Dictionary<string, string> argValues)
        {
            return ExecuteQueryDataSet(tableId, sqlId, argValues, null);
        }
        /// <summary>
        /// ADO .NET의 DataSet 이용 조회 
        /// </summary>
        public DataSet ExecuteQueryDataSet(string tableId, string sqlId, Dictionary<string, object> columnValues)
        {
            return ExecuteQueryDataSet(tableId, sqlId, null, columnValues);
        }
        /// <summary>
        /// ADO .NET의 DataSet 이용 조회
        /// </summary>
        public DataSet ExecuteQueryDataSet(string tableId, string sqlId, Dictionary<string, string> argValues, Dictionary<string, object> columnValues)
        {
            string tracekeyId = this.DBObject.TraceStartForDBIO("DBIO ExecuteQueryDataSet", this.JobId, tableId + "-" + sqlId);
            DataSet ds = Big2CacheDBIO.ExecuteQueryDataSet(this.JobId, tableId, sqlId, argValues, columnValues, this.DBObject);
            this.DBObject.TraceEnd(tracekeyId);
            return ds;
        }

        /// <summary>
        /// ADO .NET의 DataTable 이용 조회 (Update 가능한 커서 이용, ex. Mssql Open Key 기능) 
        /// Mssql 등의 DB에서는 Update 가능한 커서가 별도로 존재하므로 조회나 수정 시 전용 함수 사용 가능,
        /// Oracle 등의 DB에서는 별도의 조회 전용 함수를 가지지 않으므로  ExecuteQuery 함수를 대신 이용
        /// </summary>
        public DataTable ExecuteQueryForUpdate(string tableId, string sqlId)
        {
            return ExecuteQueryForUpdate(tableId, sqlId, null, null);
        }
        /// <summary>
        /// ADO .NET의 DataTable 이용 조회 (Update 가능한 커서 이용, ex. Mssql Open Key 기능) 
        /// </summary>
        public DataTable ExecuteQueryForUpdate(string tableId, string sqlId, Dictionary<string, string> argValues)
        {
            return ExecuteQueryForUpdate(tableId, sqlId, argValues, null);
        }
        /// <summary>
        /// ADO .NET의 DataTable 이용 조회 (Update 가능한 커서 이용, ex. Mssql Open Key 기능) 
        /// </summary>
        public DataTable ExecuteQueryForUpdate(string tableId, string sqlId, Dictionary<string, object> columnValues)
        {
            return ExecuteQueryForUpdate(tableId, sqlId, null, columnValues);
        }
        /// <summary>
        /// ADO .NET의 DataTable 이용 조회 (Update 가능한 커서 이용, ex. Mssql Open Key 기능) 
        /// </summary>
        public DataTable ExecuteQueryForUpdate(string tableId, string sqlId, Dictionary<string, string> argValues, Dictionary<string, object> columnValues)
        {
            string tracekeyId = this.DBObject.TraceStartForDBIO("DBIO ExecuteQueryForUpdate", this.JobId, tableId + "-" + sqlId);
            DataTable dt = Big2CacheDBIO.ExecuteQueryForUpdate(this.JobId, tableId, sqlId, argValues, columnValues, this.DBObject);
            this.DBObject.TraceEnd(tracekeyId);
            return dt;
        }

        /// <summary>
        /// 수행 후 건수 만큼 결과를 가짐 (Insert, Update, Delete 문 수행 시 유용) 
        /// </summary>
        public int ExecuteNonQuery(string tableId, string sqlId)
        {
            return ExecuteNonQuery(tableId, sqlId, null, null);
        }
        /// <summary>
        /// 수행 후 건수 만큼 결과를 가짐 (Insert, Update, Delete 문 수행 시 유용) 
        /// </summary>
        public int ExecuteNonQuery(string tableId, string sqlId, Dictionary<string, string> argValues)
        {
            return ExecuteNonQuery(tableId, sqlId, argValues, null);
        }
        /// <summary>
        /// 수행 후 건수 만큼 결과를 가짐 (Insert, Update, Delete 문 수행 시 유용) 
        /// </summary>
        public int ExecuteNonQuery(string tableId, string sqlId, Dictionary<string, object> columnValues)
        {
            return ExecuteNonQuery(tableId, sqlId, null, columnValues);
        }
        /// <summary>
        /// 수행 후 건수 만큼 결과를 가짐 (Insert, Update, Delete 문 수행 시 유용) 
        /// </summary>
        public int ExecuteNonQuery(string tableId, string sqlId, Dictionary<string, string> argValues, Dictionary<string, object> columnValues)
        {
            string tracekeyId = this.DBObject.TraceStartForDBIO("DBIO ExecuteNonQuery", this.JobId, tableId + "-" + sqlId);
            int executeCount = Big2CacheDBIO.ExecuteNonQuery(this.JobId, tableId, sqlId, argValues, columnValues, this.DBObject);
            this.DBObject.TraceEnd(tracekeyId);
            return executeCount;
        }
        
        /// <summary>
        /// 수행 후 첫번째 Column의 첫번째 Row를 Object 형태로 돌려줌(Sum, Max 조회시 유용) 
        /// </summary>
        public object ExecuteScalar(string tableId, string sqlId)
        {
            return ExecuteScalar(tableId, sqlId, null, null);
        }
        /// <summary>
        /// 수행 후 첫번째 Column의 첫번째 Row를 Object 형태로 돌려줌(Sum, Max 조회시 유용) 
        /// </summary>
        public object ExecuteScalar(string tableId, string sqlId, Dictionary<string, string> argValues)
        {
            return ExecuteScalar(tableId, sqlId, argValues, null);
        }
        /// <summary>
        /// 수행 후 첫번째 Column의 첫번째 Row를 Object 형태로 돌려줌(Sum, Max 조회시 유용) 
        /// </summary>
        public object ExecuteScalar(string tableId, string sqlId, Dictionary<string, object> columnValues)
        {
            return ExecuteScalar(tableId, sqlId, null, columnValues);
        }
        /// <summary>
        /// 수행 후 첫번째 Column의 첫번째 Row를 Object 형태로 돌려줌(Sum, Max 조회시 유용) 
        /// </summary>
        public object ExecuteScalar(string tableId, string sqlId, Dictionary<string, string> argValues, Dictionary<string, object> columnValues)
        {
            string tracekeyId = this.DBObject.TraceStartForDBIO("DBIO ExecuteScalar", this.JobId, tableId + "-" + sqlId);
            object obj = Big2CacheDBIO.ExecuteScalar(this.JobId, tableId, sqlId, argValues, columnValues, this.DBObject);
            this.DBObject.TraceEnd(tracekeyId);
            return obj;
        }
        /// <summary>
        /// ADO .NET의 DataTable 이용 조회 (Non Tx)
        /// </summary>
        public DataTable ExecuteQueryNonTx(string tableId, string sqlId)
        {
            return ExecuteQueryNonTx(tableId, sqlId, null, null);
        }
        /// <summary>
        /// ADO .NET의 DataTable 이용 조회 (Non Tx)
        /// </summary>
        public DataTable ExecuteQueryNonTx(string tableId, string sqlId, Dictionary<string, string> argValues)
        {
            return ExecuteQueryNonTx(tableId, sqlId, argValues, null);
        }
        /// <summary>
        /// ADO .NET의 DataTable 이용 조회 (Non Tx)
        /// </summary>
        public DataTable ExecuteQueryNonTx(string tableId, string sqlId, Dictionary<string, object> columnValues)
        {
            return ExecuteQueryNonTx(tableId, sqlId, null, columnValues);
        }
        /// <summary>
        /// ADO .NET의 DataTable 이용 조회 (Non Tx)
        /// </summary>
        public DataTable ExecuteQueryNonTx(string tableId, string sqlId, Dictionary<string, string> argValues, Dictionary<string, object> columnValues)
        {
            string tracekeyId = this.DBObject.TraceStartForDBIO("DBIO ExecuteQueryNonTx", this.JobId, tableId + "-" + sqlId);
            this.DBObject.PushConnections();
            try
            {
                DataTable dt = Big2CacheDBIO.ExecuteQuery(this.JobId, tableId, sqlId, argValues, columnValues, this.DBObject);
                return dt;
            }
            finally
            {
                this.DBObject.PopConnections();
                this.DBObject.TraceEnd(tracekeyId);
            }
        }
        /// <summary>
        /// ADO .NET의 DataTable 이용 조회 (Non Tx)
        /// </summary>
        public void ExecuteQueryNonTx(string tableId, DataTable dt, string sqlId)
        {
            ExecuteQueryNonTx(tableId, dt, sqlId, null, null);
        }
        /// <summary>
        /// ADO .NET의 DataTable 이용 조회 (Non Tx)
        /// </summary>
        public void ExecuteQueryNonTx(string tableId, DataTable dt, string sqlId, Dictionary<string, string> argValues)
        {
            ExecuteQueryNonTx(tableId, dt, sqlId, argValues, null);
        }
        /// <summary>
        /// ADO .NET의 DataTable 이용 조회 (Non Tx)
        /// </summary>
        public void ExecuteQueryNonTx(string tableId, DataTable dt, string sqlId, Dictionary<string, object> columnValues)
        {
            ExecuteQueryNonTx(tableId, dt, sqlId, null, columnValues);
        }
        /// <summary>
        /// ADO .NET의 DataTable 이용 조회 (Non Tx)
        /// </summary>
        public void ExecuteQueryNonTx(string tableId, DataTable dt, string sqlId, Dictionary<string, string> argValues, Dictionary<string, object> columnValues)
        {
            string tracekeyId = this.DBObject.TraceStartForDBIO("DBIO ExecuteQueryNonTx", this.JobId, tableId + "-" + sqlId);
            this.DBObject.PushConnections();
            try
            {
                Big2CacheDBIO.ExecuteQuery(this.JobId, tableId, dt, sqlId, argValues, columnValues, this.DBObject);
            }
            finally
            {
                this.DBObject.PopConnections();
                this.DBObject.TraceEnd(tracekeyId);
            }
        }

        /// <summary>
        /// DB Version 정보 요청
        /// </summary>
        public string GetVersion()
        {
            string tracekeyId = this.DBObject.TraceStart("DBIO GetVersion", "");
            string VoucherId = Big2CacheDBIO.GetVersion(this.JobId, this.DBObject);
            this.DBObject.TraceEnd(tracekeyId);
            return VoucherId;
        }
        /// <summary>
        /// Character Set 정보 요청
        /// </summary>
        public string GetCharSet()
        {
            string tracekeyId = this.DBObject.TraceStart("DBIO GetCharSet", "");
            string VoucherId = Big2CacheDBIO.GetCharSet(this.JobId, this.DBObject);
            this.DBObject.TraceEnd(tracekeyId);
            return VoucherId;
        }
        /// <summary>
        /// 시스템 Query 수행(Tx)
        /// </summary>
        public DataTable ExecuteSystemQuery(string sqlId)
        {
            return ExecuteSystemQuery(sqlId, null, null);
        }
        /// <summary>
        /// 시스템 Query 수행(Tx)
        /// </summary>
        public DataTable ExecuteSystemQuery(string sqlId, Dictionary<string, string> argValues)
        {
            return ExecuteSystemQuery(sqlId, argValues, null);
        }
        /// <summary>
        /// 시스템 Query 수행(Tx)
        /// </summary>
        public DataTable ExecuteSystemQuery(string sqlId, Dictionary<string, object> columnValues)
        {
            return ExecuteSystemQuery(sqlId, null, columnValues);
        }
        /// <summary>
        /// 시스템 Query 수행(Tx)
        /// </summary>
        public DataTable ExecuteSystemQuery(string sqlId, Dictionary<string, string> argValues, Dictionary<string, object> columnValues)
        {
            string tracekeyId = this.DBObject.TraceStart("DBIO ExecuteSystemQuery", sqlId);
            DataTable dt = new DataTable("SYSTEM");
            ExecuteSystemQuery(dt, sqlId, argValues, columnValues);
            this.DBObject.TraceEnd(tracekeyId);
            return dt;
        }
        /// <summary>
        /// 시스템 Query 수행(Tx)
        /// </summary>
        public void ExecuteSystemQuery(DataTable dt, string sqlId)
        {
            ExecuteSystemQuery(dt, sqlId, null, null);
        }
        /// <summary>
        /// 시스템 Query 수행(Tx)
        /// </summary>
        public void ExecuteSystemQuery(DataTable dt, string sqlId, Dictionary<string, string> argValues)
        {
            ExecuteSystemQuery(dt, sqlId, argValues, null);
        }
        /// <summary>
        /// 시스템 Query 수행(Tx)
        /// </summary>
        public void ExecuteSystemQuery(DataTable dt, string sqlId, Dictionary<string, object> columnValues)
        {
            ExecuteSystemQuery(dt, sqlId, null, columnValues);
        }
        /// <summary>
        /// 시스템 Query 수행(Tx)
        /// </summary>
        public void ExecuteSystemQuery(DataTable dt, string sqlId, Dictionary<string, string> argValues, Dictionary<string, object> columnValues)
        {
            string tracekeyId = this.DBObject.TraceStart("DBIO ExecuteSystemQuery", sqlId);
            Big2CacheDBIO.ExecuteSystemQuery(JobId, dt, sqlId, argValues, columnValues, this.DBObject);
            this.DBObject.TraceEnd(tracekeyId);
        }
        /// <summary>
        /// 시스템 Query 수행(Non Tx)
        /// </summary>
        public DataTable ExecuteSystemQueryNonTx(string sqlId)
        {
            return ExecuteSystemQueryNonTx(sqlId, null, null);
        }
        /// <summary>
        /// 시스템 Query 수행(Non Tx)
        /// </summary>
        public DataTable ExecuteSystemQueryNonTx(string sqlId, Dictionary<string, string> argValues)
        {
            return ExecuteSystemQueryNonTx(sqlId, argValues, null);
        }
        /// <summary>
        /// 시스템 Query 수행(Non Tx)
        /// </summary>
        public DataTable ExecuteSystemQueryNonTx(string sqlId, Dictionary<string, object> columnValues)
        {
            return ExecuteSystemQueryNonTx(sqlId, null, columnValues);
        }
        /// <summary>
        /// 시스템 Query 수행(Non Tx)
        /// </summary>
        public DataTable ExecuteSystemQueryNonTx(string sqlId, Dictionary<string, string> argValues, Dictionary<string, object> columnValues)
        {
            DataTable dt = new DataTable("SYSTEM");
            ExecuteSystemQueryNonTx(dt, sqlId, argValues, columnValues);
            return dt;
        }
        /// <summary>
        /// 시스템 Query 수행(Non Tx)
        /// </summary>
        public void ExecuteSystemQueryNonTx(DataTable dt, string sqlId)
        {
            ExecuteSystemQueryNonTx(dt, sqlId, null, null);
        }
        /// <summary>
        /// 시스템 Query 수행(Non Tx)
        /// </summary>
        public void ExecuteSystemQueryNonTx(DataTable dt, string sqlId, Dictionary<string, string> argValues)
        {
            ExecuteSystemQueryNonTx(dt, sqlId, argValues, null);
        }
        /// <summary>
        /// 시스템 Query 수행(Non Tx)
        /// </summary>
        public void ExecuteSystemQueryNonTx(DataTable dt, string sqlId, Dictionary<string, object> columnValues)
        {
            ExecuteSystemQueryNonTx(dt, sqlId, null, columnValues);
        }
        /// <summary>
        /// 시스템 Query 수행(Non Tx)
        /// </summary>
        public void ExecuteSystemQueryNonTx(DataTable dt, string sqlId, Dictionary<string, string> argValues, Dictionary<string, object> columnValues)
        {
            string tracekeyId = this.DBObject.TraceStart("DBIO ExecuteSystemQueryNonTx", sqlId);
            this.DBObject.PushConnections();
            try
            {
                Big2CacheDBIO.ExecuteSystemQuery(JobId, dt, sqlId, argValues, columnValues, this.DBObject);
            }
            finally
            {
                this.DBObject.PopConnections();
                this.DBObject.TraceEnd(tracekeyId);
            }
        }
                
        /// <summary>
        /// Command Direct 테이블 수정
        /// </summary>
        public void UpdateTableDirect(string tableId, DataTable dt, string insertSqlId, string updateSqlId, string deleteSqlId)
        {
            string tracekeyId = this.DBObject.TraceStartForDBIO("DBIO UpdateTableDirect", this.JobId, tableId);
            Big2CacheDBIO.UpdateTableDirect(this.JobId, tableId, dt, insertSqlId, updateSqlId, deleteSqlId, this.DBObject);
            this.DBObject.TraceEnd(tracekeyId);
        }
        /// <summary>
        /// Command Direct 테이블 수정(2010년 추가메서드(TX) NON_TX구분)
        /// </summary>
        public void UpdateTableDirectSimple(string tableId, DataTable dt, string insertSqlId, string updateSqlId, string deleteSqlId)
        {
          UpdateTableDirectSimple(tableId, dt, insertSqlId, updateSqlId, deleteSqlId, new List<string>());
        }
        /// <summary>
        /// Command Direct 테이블 수정(2010년 추가메서드(TX) NON_TX구분)
        /// </summary>
        public void UpdateTableDirectSimple(string tableId, DataTable dt, string insertSqlId, string updateSqlId, string deleteSqlId, List<string> listNumberTypeColName)
        {
            string tracekeyId = this.DBObject.TraceStartForDBIO("DBIO UpdateTableDirectSimple", this.JobId, tableId);
            Big2CacheDBIO.UpdateTableDirectSimple(this.JobId, tableId, dt, insertSqlId, updateSqlId, deleteSqlId, listNumberTypeColName, this.DBObject);
            this.DBObject.TraceEnd(tracekeyId);
        }
        
       
        /// <summary>
        /// Command Direct 이용 조회
        /// </summary>
        public DataTable ExecuteDirectQuery(string sqlcmd)
        {
            return ExecuteDirectQuery(sqlcmd, null);
        }
        /// <summary>
        /// Command Direct 이용 조회(argTable는 TEMP MEMORY DB을 이용하며 이를 이용한 Insert Inner 조인 기능이 가능해짐)
        /// </summary>
        public DataTable ExecuteDirectQuery(string sqlcmd, DataTable argTable)
        {
            string tracekeyId = this.DBObject.TraceStart("DBIO ExecuteDirectQuery", "Direct");
            DataTable dt = Big2CacheDBIO.ExecuteDirectQuery(this.JobId, sqlcmd, argTable, this.DBObject);
            this.DBObject.TraceEnd(tracekeyId);
            return dt;
        }
        /// <summary>
        /// Command Direct 이용 조회
        /// </summary>
        public void ExecuteDirectQuery(DataTable dt, string sqlcmd)
        {
            ExecuteDirectQuery(dt, sqlcmd, null);
        }
        /// <summary>
        /// Command Direct 이용 조회(argTable는 TEMP MEMORY DB을 이용하며 이를 이용한 Insert Inner 조인 기능이 가능해짐)
        /// </summary>
        public void ExecuteDirectQuery(DataTable dt, string sqlcmd, DataTable argTable)
        {
            string tracekeyId = this.DBObject.TraceStart("DBIO ExecuteDirectQuery", "Direct");
            Big2CacheDBIO.ExecuteDirectQuery(this.JobId, dt, sqlcmd, argTable, this.DBObject);
            this.DBObject.TraceEnd(tracekeyId);
        }
        /// <summary>
        /// Command Direct 이용 조회(2010년 추가메서드)
        /// </summary>
        public void ExecuteDirectQuerySimple(DataTable dt, string sqlcmd, List<string> listNumberTypeColName)
        {
            string tracekeyId = this.DBObject.TraceStart("DBIO ExecuteDirectQuerySimple", "Direct");
            Big2CacheDBIO.ExecuteDirectQuerySimple(this.JobId, dt, sqlcmd, listNumberTypeColName, this.DBObject);
            this.DBObject.TraceEnd(tracekeyId);
        }

        /// <summary>
        /// Command Direct 이용 명령
        /// </summary>
        public Int32 ExecuteDirectNonQuery(string sqlcmd)
        {
            return ExecuteDirectNonQuery(sqlcmd, null);
        }
        /// <summary>
        /// Command Direct 이용 명령(argTable는 TEMP MEMORY DB을 이용하며 이를 이용한 Insert Inner 조인 기능이 가능해짐)
        /// </summary>
        public Int32 ExecuteDirectNonQuery(string sqlcmd, DataTable argTable)
        {
            string tracekeyId = this.DBObject.TraceStart("DBIO ExecuteDirectNonQuery", "Direct");
            Int32 cnt = Big2CacheDBIO.ExecuteDirectNonQuery(this.JobId, sqlcmd, argTable, this.DBObject);
            this.DBObject.TraceEnd(tracekeyId);
            return cnt;
        }
        /// <summary>
        /// Command Direct 이용 Scalar 값 조회 (함수 등)
        /// </summary>
        public Object ExecuteDirectScalar(string sqlcmd)
        {
            return ExecuteDirectScalar(sqlcmd, null);
        }
        /// <summary>
        /// Command Direct 이용 Scalar 값 조회 (함수 등)(argTable는 TEMP MEMORY DB을 이용하며 이를 이용한 Insert Inner 조인 기능이 가능해짐)
        /// </summary>
        public Object ExecuteDirectScalar(string sqlcmd, DataTable argTable)
        {
            string tracekeyId = this.DBObject.TraceStart("DBIO ExecuteDirectScalar", "Direct");
            Object scalarVal = Big2CacheDBIO.ExecuteDirectScalar(this.JobId, sqlcmd, argTable, this.DBObject);
            this.DBObject.TraceEnd(tracekeyId);
            return scalarVal;
        }

        /// <summary>
        /// Command Direct 이용 조회 DataReader
        /// </summary>
        public IDataReader ExecuteDirectReader(string sqlcmd)
        {
            string tracekeyId = this.DBObject.TraceStart("DBIO ExecuteDirectReader", "Direct");
            IDataReader dr = Big2CacheDBIO.ExecuteDirectReader(this.JobId, sqlcmd, this.DBObject);
            this.DBObject.TraceEnd(tracekeyId);
            return dr;
        }

        /// <summary>
        /// Command Direct 이용 조회 DataSet
        /// </summary>
        public DataSet ExecuteDirectQueryDataSet(string sqlcmd)
        {
            string tracekeyId = this.DBObject.TraceStart("DBIO ExecuteDirectQueryDataSet", "Direct");
            DataSet ds = Big2CacheDBIO.ExecuteDirectQueryDataSet(this.JobId, sqlcmd, this.DBObject);
            this.DBObject.TraceEnd(tracekeyId);
            return ds;
        }

        /// <summary>
        /// 하나의 DBIO 인스턴스 내에서 DBCustom 속성을 변경시 사용
        /// </summary>
        public void SetDBCustom(Big2DBCustom dbCustom)
        {
            this.DBObject.SetDBCustom(dbCustom);            
        }

        /// <summary>
        /// 하나의 DBIO 인스턴스 내에서 SetDBCustom으로 변경시킨 내용을 원복하는 함수
        /// </summary>
        public void ResetDBCustom()
        {
            this.DBObject.ResetDBCustom();
        }

        ///<summary>
        ///범용 수정 비동기 프로시져
        ///</summary>
        public void AddAsyncProc(string objKindCd, string coId, string txDate, decimal seqno)
        {
            this.DBObject.AddAsyncProc(objKindCd, coId, txDate, seqno);
        }

        /// <summary>
        /// 트랜잭션 시작
        /// </summary>
        public void BeginTransaction()
        {
            this.DBObject.BeginTransaction();
        }
        /// <summary>
        /// 트랜잭션 시작
        /// </summary>
        public void BeginTransaction(System.Data.IsolationLevel isolationLevel)
        {
            this.DBObject.BeginTransaction(isolationLevel);
        }
        /// <summary>
        /// 실행 결과 최종 반영
        /// </summary>
        public void Commit()
        {
            this.DBObject.Commit();
        }
        /// <summary>
        /// 실행 결과 반영 전 단계로 원상 복귀
        /// </summary>
        public void Rollback()
        {
            this.DBObject.Rollback();
        }
    }
}
