using System;
using System.Data;
using System.Collections.Generic;
using System.Data.Common;

using FenlaVan.Core;
using FenlaVan.Core.Document;
using Manager = FenlaVan.Common.Manager;
using FenlaVan.Core.Job.Format;
using FenlaVan.Data;
using Newtonsoft.Json;

namespace FenlaVan.Common
{
    public abstract class Big2JobTxObject : Big2JobObject
    {
        /// <summary>
        /// Prepare 단계 메인 로직
        /// </summary>
        public abstract void PrepareMain();

        /// <summary>
        /// Execute 단계 메인 로직
        /// </summary>
        public abstract void ExecuteMain();

        /// <summary>
        /// JOB 트랜젝션 Control 정보
        /// </summary>
        public Big2TxControl Control { get; private set; }

        /// <summary>
        /// JOB 트랜젝션 DataSet
        /// </summary>
        public DataSet Data { get; private set; }

        /// <summary>
        /// 기본 테이블
        /// </summary>
        public DataTable DefTable { get; private set; }

        /// <summary>
        /// 기본 테이블의 첫번째 Row
        /// </summary>
        public DataRow DefTableRow { get; private set; }

        /// <summary>
        /// JOB 포맷 Tx 객체
        /// </summary>
        public Big2JobFormatTx TxFormat { get; private set; }

        /// <summary>
        /// XML 형식의 JOB 트랜젝션 문서 객체를 전달 받아 문서 객체 안의 정보를 이용하여 JOB 트랜젝션 객체에서 모든 로직 수행을 위한 작업을 수행한다.
        /// </summary>
        /// <param name="big2Document">JOB 트랜젝션 문서 객체</param>
        /// <param name="dbio">시스템 DBIO 객체</param>
        internal void TxInitialize(Big2Document big2Document, Big2DBIO dbio)
        {
            if (big2Document.Header.DocType == EnumBig2DocType.AdHoc)
            {
                Big2Tx tx = big2Document.Body.Simple.Tx;
                Big2JobFormatTx jobFormatTx = Manager.Big2JobFormatManager.GetJobFormatTx(tx.Control.JobId, tx.Control.TxId, dbio);
                TxInitialize(tx, jobFormatTx, dbio);
            }
            else
            {
                this.Document = big2Document;
                this.DBIO = dbio;
            }
        }

        /// <summary>
        /// JOB 트랜젝션 문서 DOM에서 필요한 태그를 찾아 JOB 트랜젝션 객체에 설정한다.
        /// </summary>
        /// <param name="tx">JOB 트랜젝션 문서 DOM 객체</param>
        /// <param name="jobFormatTx">JOB 포맷 Tx 객체</param>
        /// <param name="dbio">시스템 DBIO 객체</param>
        internal void TxInitialize(Big2Tx tx, Big2JobFormatTx jobFormatTx, Big2DBIO dbio)
        {
            this.Document = tx.Document;
            this.Tx = tx;

            this.Control = tx.Control;
            this.Data = tx.Data;

            this.DBIO = dbio;
            this.TxFormat = jobFormatTx;

            if (TxFormat.DefTableId != null)
            {
                if (this.Data == null)
                    throw new Big2Exception("Sys-JobTx", "Not Found Tx DataSet JobTx[" + tx.Control.JobId + "." + tx.Control.TxId + "]]");

                this.DefTable = Data.Tables[TxFormat.DefTableId];
                if (this.DefTable == null)
                    throw new Big2Exception("Sys-JobTx", "Not Found Tx DataSet Default Table  JobTx[" + tx.Control.JobId + "." + tx.Control.TxId + "]]");

                if (this.DefTable.Rows.Count < 1)
                    throw new Big2Exception("Sys-JobTx", "Not Found Tx DataSet Default Table Row JobTx[" + tx.Control.JobId + "." + tx.Control.TxId + "]]");

                this.DefTableRow = this.DefTable.Rows[0];

            }

        }

        // Next Tx 처리를 위한 컨펌 메시지를 설정하는 메소드
        public void SetInputComfirmMessage(string msgId)
        {
            EnumBig2EditableMode tempEditable = DBIO.DBObject.EditableMode;
            DBIO.DBObject.EditableMode = EnumBig2EditableMode.Editable;

            Control.ConfirmMsgId = msgId;

            DBIO.DBObject.EditableMode = tempEditable;
        }

        /// <summary>
        /// ProdReady 단계에서 다음단계를 요청하는 메소드
        /// </summary>
        /// <param name="nextStageName">다음단계 StageName</param>
        public void NextPrepareStage(string nextStageName)
        {
            EnumBig2EditableMode tempEditable = DBIO.DBObject.EditableMode;
            DBIO.DBObject.EditableMode = EnumBig2EditableMode.Editable;

            Control.NextStage = nextStageName;

            DBIO.DBObject.EditableMode = tempEditable;
        }

        /// <summary>
        /// 포맷 체크
        /// </summary>
        public void FormatCheck()
        {
            try
            {
                TxFormat.FormatCheck(this.Data);
            }
            catch (Big2Exception exp)
            {
                // 로그인 사용자와 입력자의 언어셋 종류가 다를 경우 , 테이블명, 칼럼명의 에러시, 에러 메시지를 입력자의 언어셋 종류 의 것으로 바꾸어 에러 메시지를 표시한다.
                if (exp.TableId != null && exp.ColId != null
                        && Document.Header.LangKindCd != FenlaVan.Common.Manager.Big2JobManager.GetJobLangKindCd(Tx.Control.JobId, DBIO))
                {
                    string errMsg = FenlaVan.Common.Manager.Big2LangManager.GetJobTableColName(Tx.Control.JobId, exp.TableId, exp.ColId, Document.Header.LangKindCd, DBIO, exp.Arguments);
                    throw new Big2Exception(exp.Code, errMsg, exp.AddInfo);
                }
                else
                {
                    throw exp;
                }
            }
        }

        public void AddApprove(string ReasonId)
        {
            AddApprove(ReasonId, null);
        }

        public void AddApprove(string ReasonId, String appAddInfo)
        {
            // Pre 모드인지 체크
            if (!Document.Header.ProcType.Equals(EnumBig2ProcType.Pre))
                throw new Big2Exception("Sys-JobTx", string.Format("Command is not Pre in SetApprove"));

            EnumBig2EditableMode tempEditable = DBIO.DBObject.EditableMode;
            DBIO.DBObject.EditableMode = EnumBig2EditableMode.Editable;

            // 결재 노드가 없으면 추가 한다
            if (Tx.Control.Approve == null)
            {
                FenlaVan.Core.Document.Big2Approve only = new FenlaVan.Core.Document.Big2Approve(Document);
                string dealTaskUseType = null, dealDetailUseType = null, opinionUseType = null, appLineUseType = null, attachFileUseType = null;
                only.AppId = FenlaVan.Common.Manager.Big2ApproveManager.GetProcessIdWithUseType(Document.Header.CoId, Control.JobId, Control.TxId, DBIO.SysDBIO, out dealTaskUseType, out dealDetailUseType, out opinionUseType, out appLineUseType, out attachFileUseType);
                only.RelTaskUseType = (EnumBig2UseType)Enum.Parse(typeof(EnumBig2UseType), dealTaskUseType, true);
                only.OpinionUseType = (EnumBig2UseType)Enum.Parse(typeof(EnumBig2UseType), opinionUseType, true);
                only.AppLineUseType = (EnumBig2UseType)Enum.Parse(typeof(EnumBig2UseType), appLineUseType, true);
                only.AttachFileUseType = (EnumBig2UseType)Enum.Parse(typeof(EnumBig2UseType), attachFileUseType, true);
                Tx.Control.Approve = only;
            }

            // 결재 사유를 추가한다
            FenlaVan.Core.Document.Big2AppReason reason = new FenlaVan.Core.Document.Big2AppReason(Document);
            reason.ReasonId = ReasonId;
            reason.AddInfo = appAddInfo;
            reason.Reason = FenlaVan.Common.Manager.Big2JobManager.GetJobMsgByCode(ReasonId, null, "Caution", Document.Header.LangKindCd, DBIO);
            Tx.Control.Approve.AddAppReason(reason);

            DBIO.DBObject.EditableMode = tempEditable;
        }

        protected void PrepareLargeProc(DataTable tableSource, string txId, string strEDITREASON, string strSVCREQID)
        {
            string userAuth = Manager.Big2RoleManager.CheckUserAuthRole(Document.Header.CoId, Document.Header.UserId, Control.JobId, txId, DBIO);
            if (userAuth == "D")
                throw new Big2Exception("Sys-UserAuth");
            else if (userAuth == "A")
            {
                AddApprove("UserAuth");
            }

            if (txId.EndsWith(".Crud.Delete"))
                SetInputComfirmMessage("Sys-DeleteJobTx");

            foreach (DataRow row in tableSource.Rows)
            {
                row["LARGE_STAT"] = "Success";
                row["LARGE_ERRMSG"] = "";
            }
        }

        protected void ExecuteLargeProc(DataTable table, string txId, string strEDITREASON, string strSVCREQID)
        {
            ExecuteLargeProc("", table, txId, strEDITREASON, strSVCREQID, true);
        }

        protected void ExecuteLargeProc(DataTable table, string txId, string strEDITREASON, string strSVCREQID, bool isCheckStat)
        {
            ExecuteLargeProc("", table, txId, strEDITREASON, strSVCREQID, isCheckStat);
        }

        protected void ExecuteLargeProc(string largeAddInfo, DataTable table, string txId, string strEDITREASON, string strSVCREQID)
        {
            ExecuteLargeProc(largeAddInfo, table, txId, strEDITREASON, strSVCREQID, true);
        }

        protected void ExecuteLargeProc(string largeAddInfo, DataTable table, string txId, string strEDITREASON, string strSVCREQID, bool isCheckStat)
        {
            Big2LargeJobTx largeJobTx = CreateBig2LargeJobTx(Tx.Control.JobId, txId, largeAddInfo);

            Big2JobFormatTx txFormat = FenlaVan.Common.Manager.Big2JobFormatManager.GetJobFormatTx(this.Control.JobId, txId, this.DBIO);
            foreach (DataRow row in table.Rows)
            {
                // 상세내용 버튼을 활성하기 위해 Data Table에 LARGE_STAT(String), LARGE_ERRMSG(String) 칼럼 존재해야 함
                if (isCheckStat && row["LARGE_STAT"].ToString() != "Success")
                    throw new Big2Exception("Sys-IsErrorLargeProc");

                DataSet ds = txFormat.MakeDataSet();
                DataTable newTable = ds.Tables[txFormat.DefTableId];
                Big2JobFormatTable formatTable = txFormat.Tables[txFormat.DefTableId];

                DataRow newRow = newTable.NewRow();

                foreach (Big2JobFormatColumn formatCol in formatTable.Columns.Values)
                {
                    if (table.Columns.Contains(formatCol.Id))
                    {
                        newRow[formatCol.Id] = row[formatCol.Id];
                    }
                }

                newTable.Rows.Add(newRow);

                foreach (DataRelation dataRelation in ds.Relations)
                {
                    if (dataRelation.ParentTable == newTable)
                    {
                        DataRow[] subRows = row.GetChildRows(dataRelation.RelationName);
                        if (subRows.Length > 0)
                            this.MakeLargeProcDataSet(ds, dataRelation.ChildTable.TableName, subRows[0].Table, subRows, txFormat);
                    }
                }

                largeJobTx.AddTx(Control.JobId, txId, ds, Document.Header.UploadGuid);
            }

            largeJobTx.Regist();
        }

        /// <summary>
        /// 대용량 JOB Tx 정보
        /// </summary>
        public Big2LargeJobTx LargeJobTx
        {
            get { return _largeJobtx; }
        }

        /// <summary>
        /// 대용량 JOB Tx 만들기
        /// </summary>
        /// <param name="jobId">JOB ID</param>
        /// <param name="txId">TX ID</param>
        protected void CreateLargeProc(string jobId, string txId)
        {
            this._largeJobtx = this.CreateBig2LargeJobTx(jobId, txId);
        }

        /// <summary>
        /// 대용량 JOB Tx 만들기
        /// </summary>
        /// <param name="jobId">JOB ID</param>
        /// <param name="txId">TX ID</param>
        /// <param name="titleAddInfo">JOB별로 보여주는 화면 최상단에 부가정보</param>
        protected void CreateLargeProc(string jobId, string txId, string titleAddInfo)
        {
            this._largeJobtx = this.CreateBig2LargeJobTx(jobId, txId, titleAddInfo);
        }

        /// <summary>
        /// 대용량 JOB Tx 만들기
        /// </summary>
        /// <param name="jobId">JOB ID</param>
        /// <param name="txId">TX ID</param>
        /// <param name="titleAddInfo">JOB별로 보여주는 화면 최상단에 부가정보</param>
        /// <param name="threadCnt">쓰레드 수</param>
        protected void CreateLargeProc(string jobId, string txId, string titleAddInfo, int threadCnt)
        {
            this._largeJobtx = this.CreateBig2LargeJobTx(jobId, txId, titleAddInfo, threadCnt);
        }

        /// <summary>
        /// 대용량 JOB Tx 만들기
        /// </summary>
        /// <param name="jobId">JOB ID</param>
        /// <param name="txId">TX ID</param>
        /// <param name="titleAddInfo">JOB별로 보여주는 화면 최상단에 부가정보</param>
        /// <param name="threadCnt">쓰레드 수</param>
        /// <param name="isErrContProc">오류발생시 다음 진행여부</param>
        protected void CreateLargeProc(string jobId, string txId, string titleAddInfo, int threadCnt, bool isErrContProc)
        {
            this._largeJobtx = this.CreateBig2LargeJobTx(jobId, txId, titleAddInfo, threadCnt, isErrContProc);
        }

        /// <summary>
        /// Grid(DataTable)의 정보를 이용하여 하부 JobTx에 DataSet을 보낸다.
        /// </summary>
        /// <param name="table">Grid(DataTable) 정보</param>
        /// <param name="txId">TX ID 정보</param>
        protected void AddLargeProc(DataTable table, string txId, string strEDITREASON, string strSVCREQID, bool isCheckStat)
        {
            AddLargeProc(table, txId, strEDITREASON, strSVCREQID, isCheckStat, true);
        }

        /// <summary>
        /// Grid(DataTable)의 정보를 이용하여 하부 JobTx에 DataSet을 보낸다.
        /// </summary>
        /// <param name="table">Grid(DataTable) 정보</param>
        /// <param name="txId">TX ID 정보</param>
        /// <param name="isErrContProc">오류발생시 다음 진행여부</param>
        protected void AddLargeProc(DataTable table, string txId, string strEDITREASON, string strSVCREQID, bool isCheckStat, bool isErrContProc)
        {
            if (this._largeJobtx == null)
                throw new Big2Exception("Sys-IsErrorLargeProcInNull");

            Big2JobFormatTx txFormat = FenlaVan.Common.Manager.Big2JobFormatManager.GetJobFormatTx(this.Control.JobId, txId, this.DBIO);
            foreach (DataRow row in table.Rows)
            {
                // 상세내용 버튼을 활성하기 위해 Data Table에 LARGE_STAT(String), LARGE_ERRMSG(String) 칼럼 존재해야 함
                if (isCheckStat && row["LARGE_STAT"].ToString() != "Success")
                    throw new Big2Exception("Sys-IsErrorLargeProc");

                DataSet ds = txFormat.MakeDataSet();
                DataTable newTable = ds.Tables[txFormat.DefTableId];
                Big2JobFormatTable formatTable = txFormat.Tables[txFormat.DefTableId];

                DataRow newRow = newTable.NewRow();

                foreach (Big2JobFormatColumn formatCol in formatTable.Columns.Values)
                {
                    if (table.Columns.Contains(formatCol.Id))
                    {
                        newRow[formatCol.Id] = row[formatCol.Id];
                    }
                }

                newTable.Rows.Add(newRow);

                foreach (DataRelation dataRelation in ds.Relations)
                {
                    if (dataRelation.ParentTable == newTable)
                    {
                        DataRow[] subRows = row.GetChildRows(dataRelation.RelationName);
                        if (subRows.Length > 0)
                            this.MakeLargeProcDataSet(ds, dataRelation.ChildTable.TableName, subRows[0].Table, subRows, txFormat);
                    }
                }

                this._largeJobtx.AddTx(Control.JobId, txId, ds, Document.Header.UploadGuid, isErrContProc);
            }
        }

        /// <summary>
        /// 대용량 JOB Tx 등록
        /// </summary>
        protected void RegistLargeProc()
        {
            if (this._largeJobtx == null)
                throw new Big2Exception("Sys-IsErrorLargeProcInNull");

            this._largeJobtx.Regist();
            this._largeJobtx = null;    // 대용량Tx 제거
        }

        /// <summary>
        /// 계층형 DataRelation 정보를 이용하여 Table(DataTable)） 정보를 DataSet에 맵핑하는 메소드 
        /// </summary>
        /// <param name="dsTarget"></param>
        /// <param name="tableName"></param>
        /// <param name="tableSource"></param>
        /// <param name="rowSources"></param>
        /// <param name="jobFormatTx"></param>
        private void MakeLargeProcDataSet(DataSet dsTarget, string tableName, DataTable tableSource, DataRow[] rowSources, Big2JobFormatTx jobFormatTx)
        {
            DataTable targetTable = dsTarget.Tables[tableName];
            Big2JobFormatTable formatTable = jobFormatTx.Tables[tableName];

            foreach (DataRow subrow in rowSources)
            {
                DataRow newRow = targetTable.NewRow();

                foreach (Big2JobFormatColumn formatCol in formatTable.Columns.Values)
                {
                    if (tableSource.Columns.Contains(formatCol.Id))
                    {
                        newRow[formatCol.Id] = subrow[formatCol.Id];
                    }
                }

                targetTable.Rows.Add(newRow);
            }

            foreach (DataRelation dataRelation in dsTarget.Relations)
            {
                if (dataRelation.ParentTable == targetTable)
                {
                    foreach (DataRow subrow in rowSources)
                    {
                        DataRow[] subRows = subrow.GetChildRows(dataRelation.RelationName);
                        if (subRows.Length > 0)
                            this.MakeLargeProcDataSet(dsTarget, dataRelation.ChildTable.TableName, subRows[0].Table, subRows, jobFormatTx);
                    }
                }
            }
        }

        /// <summary>
        /// TxData 정보 삭제
        /// </summary>
        protected void TxDataClear()
        {
            if (this.Data != null)
            {
                Dictionary<string, DataTable> dicRemoveTables = new Dictionary<string, DataTable>();
                foreach (DataRelation rel in this.Data.Relations)
                    this.TxDataClear(rel, dicRemoveTables);

                foreach (DataTable table in this.Data.Tables)
                {
                    if (!dicRemoveTables.ContainsKey(table.TableName))
                    {
                        table.Rows.Clear();
                    }
                }
            }
        }

        private void TxDataClear(DataRelation rel, Dictionary<string, DataTable> dicRemoveTables)
        {
            foreach (DataRelation subRel in this.Data.Relations)
            {
                if (rel.ChildTable == subRel.ParentTable)
                    this.TxDataClear(subRel, dicRemoveTables);
            }

            if (!dicRemoveTables.ContainsKey(rel.ChildTable.TableName))
            {
                dicRemoveTables.Add(rel.ChildTable.TableName, rel.ChildTable);
                rel.ChildTable.Rows.Clear();
            }
        }

        /// <summary>
        /// 임시 사용권쌍 생성 
        /// OOSQL API(BIG2SVCUTILDO=>ExecuteSqlCmd)에서 UserObjAcl 정보를 생성하기 위해서 UserObjAcl정보를 생성해 놓는다.
        /// OOSQL API를 직접 수행하는 경우는 UserAcl 정보가 생성되지 않는다
        /// </summary>
        /// <param name="strCOLUMNNAME">변환전 ID(Sub_Table_Value, Sub_Table2_Value, Sub_Table3_Value</param>
        /// <param name="strARGUMENTNAME">변환후 ID</param>
        /// <param name="strJOBOBJKINDID">사용권종류</param>
        /// <param name="columnValues">WHERE문의 실제 데이타 정보</param>
        /// <param name="argumentValues">WHERE문에의 객체별 전역 SysSql Query</param>
        public void RegistUserObjAclForSqlCmd(string strCOLUMNNAME, string strARGUMENTNAME, string strJOBOBJKINDID,
                                                              Dictionary<string, object> columnValues, Dictionary<string, string> argumentValues)
        {
            RegistUserObjAclForSqlCmd(Tx.Control.JobId, strCOLUMNNAME, strARGUMENTNAME, strJOBOBJKINDID, columnValues, argumentValues);
        }

        /// <summary>
        /// 임시 사용권쌍 생성 
        /// OOSQL API(BIG2SVCUTILDO=>ExecuteSqlCmd)에서 UserObjAcl 정보를 생성하기 위해서 UserObjAcl정보를 생성해 놓는다.
        /// OOSQL API를 직접 수행하는 경우는 UserAcl 정보가 생성되지 않는다
        /// </summary>
        /// <param name="strJOBID">SVCID</param>
        /// <param name="strCOLUMNNAME">변환전 ID(Sub_Table_Value, Sub_Table2_Value, Sub_Table3_Value</param>
        /// <param name="strARGUMENTNAME">변환후 ID</param>
        /// <param name="strJOBOBJKINDID">사용권종류</param>
        /// <param name="columnValues">WHERE문의 실제 데이타 정보</param>
        /// <param name="argumentValues">WHERE문에의 객체별 전역 SysSql Query</param>
        public void RegistUserObjAclForSqlCmd(string strJOBID, string strCOLUMNNAME, string strARGUMENTNAME, string strJOBOBJKINDID,
                                                              Dictionary<string, object> columnValues, Dictionary<string, string> argumentValues)
        {
            FenlaVan.Common.Manager.Big2UserObjAclManager.RegistUserObjAclForSqlCmd(Tx.Document.Header.CoId, Tx.Document.Header.UserId, strJOBID, strJOBOBJKINDID, strCOLUMNNAME, strARGUMENTNAME, columnValues, argumentValues, DBIO);
        }

        /// <summary>
        /// 사용자 관심 객체임시등록  
        /// OOSQL API(BIG2SVCUTILDO=>ExecuteSqlCmd)에서 UserObjAcl 정보를 생성하기 위해서 UserObjAcl정보를 생성해 놓는다.
        /// OOSQL API를 직접 수행하는 경우는 UserAcl 정보가 생성되지 않는다
        /// </summary>
        /// <param name="strARGNAME">OOSQL 수행결과 ObjId 변환후 ID</param>
        /// <param name="strJOBOBJKINDID">업무객체종류ID</param>
        /// <param name="columnValues">WHERE문의 실제 데이타 정보</param>
        /// <param name="argumentValues">WHERE문에의 객체별 전역 SysSql Query</param>
        public void RegistUserFavoriteObjForSql(string strARGNAME, string strJOBOBJKINDID, Dictionary<string, object> columnValues, Dictionary<string, string> argumentValues)
        {
            RegistUserFavoriteObjForSql(strARGNAME, Tx.Control.JobId, strJOBOBJKINDID, columnValues, argumentValues);
        }

        /// <summary>
        /// 사용자 관심 객체임시등록  
        /// OOSQL API(BIG2SVCUTILDO=>ExecuteSqlCmd)에서 UserObjAcl 정보를 생성하기 위해서 UserObjAcl정보를 생성해 놓는다.
        /// OOSQL API를 직접 수행하는 경우는 UserAcl 정보가 생성되지 않는다
        /// </summary>
        /// <param name="strARGNAME">OOSQL 수행결과 ObjId 변환후 ID</param>
        /// <param name="strJOBID">SVCID</param>
        /// <param name="strJOBOBJKINDID">업무객체종류ID</param>
        /// <param name="columnValues">WHERE문의 실제 데이타 정보</param>
        /// <param name="argumentValues">WHERE문에의 객체별 전역 SysSql Query</param>
        public void RegistUserFavoriteObjForSql(string strARGNAME, string strJOBID, string strJOBOBJKINDID, Dictionary<string, object> columnValues, Dictionary<string, string> argumentValues)
        {
            columnValues.Add("FAVORITE01__TYPE_VARCHAR", Document.Header.CoId);
            columnValues.Add("FAVORITE02__TYPE_VARCHAR", strJOBID);
            columnValues.Add("FAVORITE03__TYPE_VARCHAR", strJOBOBJKINDID);
            columnValues.Add("FAVORITE04__TYPE_VARCHAR", Document.Header.UserId);

            // 사용자 관심 객체 가져오는 SysSql Query 등록 
            string strUserFavoriteObjSql = "( SELECT OBJID \r\n" +
                                           " FROM BIG2SYSCOJOBFAVRTOBJ \r\n" +
                                           "WHERE COID       = @FAVORITE01__TYPE_VARCHAR\r\n" +
                                           "   AND JOBID            = @FAVORITE02__TYPE_VARCHAR\r\n" +
                                           "   AND JOBOBJKINDID = @FAVORITE03__TYPE_VARCHAR\r\n" +
                                           "   AND USERID          = @FAVORITE04__TYPE_VARCHAR )";

            argumentValues.Add(strARGNAME, strUserFavoriteObjSql);
        }

        private int _ParseChildCnt = 0;
        private int ParseChildCnt
        {
            get
            {
                return _ParseChildCnt;
            }

            set
            {
                _ParseChildCnt = value;
            }
        }

        #region 배치 트랜젝션 관련 추가 기능 ====================================================
        /// <summary>
        /// 배치 JOB 여부
        /// </summary>
        public bool IsBatchJobTx
        {
            get { return _IsBatchJobTx; }
        }

        /// <summary>
        /// 배치 JOB으로 ExecuteMain 실행
        /// </summary>
        internal void BatchJobTxExecuteMain()
        {
            this._IsBatchJobTx = true;
            this.ExecuteMain();
        }

        /// <summary>
        /// 배치 JOB Tx 등록
        /// </summary>
        protected void RegistBatchJobTx()
        {
            if (Document.Header.MediaType == "Channel")
                FenlaVan.Common.Manager.Big2BatchJobTxManager.RegistBatchJobTx(Tx, DBIO);
            else
                FenlaVan.Common.Manager.Big2BatchJobTxManager.RegistBatchJobTx(Tx, true, DBIO);
        }

        private bool _IsBatchJobTx = false;
        #endregion 배치 트랜젝션 관련 추가 기능 ====================================================

        /// <summary>
        /// JobTxGroup Method 호출
        /// </summary>
        /// <param name="txGroupId">JobTxGroup 아이디</param>
        /// <param name="methodName">JobTxGroup Method 명</param>
        /// <param name="args">Method Paracmter</param>
        /// <returns></returns>
        public override object CallJobTxGroupMethod(string txGroupId, string methodName, object[] args)
        {
            // JobTxGropup 메소드를 업무에서 호출
            return Manager.Big2JobTxManager.CallJobTxGroupMethod(
                    DBIO.JobId, txGroupId, methodName, args, Document, DBIO);
        }

        #region Big2LargeJobTx
        /// <summary>
        /// 대용량JobTx 정보
        /// </summary>
        private Big2LargeJobTx _largeJobtx = null;
        #endregion
    }
}
