using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;

using FenlaVan.Core;
using FenlaVan.Core.Document;
using FenlaVan.Core.Job.Format;
using FenlaVan.Common;
using FenlaVan.Common.Manager;

namespace FenlaVan.Component.Server.InnerProc
{
    /// <summary>
    /// InnerProc 컴포넌트의 공통 : 문서를 자기 DB 객체의 트랜잭션에서 Big2TransactionManager.Execute 로 실행한다 (001 Big2Session.Execute 와 같이).
    /// 처리 행(OPERSTATUSCD)은 성공이면 같은 트랜잭션에서 FIN(완료), 실패면 되돌린 뒤 ERR(오류) 로 바꾼다.
    /// </summary>
    internal class Big2InnerProcTxRunner : IBig2Object
    {
        private Big2DBObject dbObject = null;

        public void SetBig2DBObject(Big2DBObject obj)
        {
            this.dbObject = obj;
        }

        // 테이블의 행(키)과 그 문서(docTableId 의 BIG2DOC)를 읽어, 아직 RDY 이면 한 번 실행한다
        internal static void ExecuteStored(string tableId, string docTableId, string sqlId, Dictionary<string, object> keyValues, Big2DBIO sysDBIO)
        {
            DataTable statusTable = GetRow(tableId, sqlId, keyValues, sysDBIO);
            if (statusTable.Rows[0]["OPERSTATUSCD"].ToString() != "RDY") return;   // 이미 처리했다

            Execute(() => LoadDocument(GetRow(docTableId, sqlId, keyValues, sysDBIO)), tableId, statusTable, sysDBIO);
        }

        internal static DataTable GetRow(string tableId, string sqlId, Dictionary<string, object> keyValues, Big2DBIO sysDBIO)
        {
            DataTable table = sysDBIO.ExecuteQueryNonTx(tableId, sqlId, keyValues);
            if (table.Rows.Count != 1) throw new Big2Exception("Sys-NotFoundInnerProcRow", tableId + "^" + string.Join("^", keyValues.Values));
            return table;
        }

        // BIG2DOC 칼럼(Big2Document.Save())의 문서
        internal static Big2Document LoadDocument(DataTable docTable)
        {
            Big2Document doc = new Big2Document();
            using (MemoryStream stream = new MemoryStream(Encoding.UTF8.GetBytes(docTable.Rows[0]["BIG2DOC"].ToString())))
                doc.Load(stream);
            return doc;
        }

        // 업무 Tx 하나의 문서 (일배치, 타이머) : 포맷의 빈 DataSet 의 기본 테이블 한 행에 같은 이름의 칼럼 값
        internal static Big2Document MakeDocument(string coId, string jobId, string txId, Dictionary<string, object> colValues, Big2DBIO dbio)
        {
            Big2Document doc = new Big2Document();
            doc.Header.CoId = coId;
            doc.Header.UserId = "Sys";
            doc.Header.DocGuid = Guid.NewGuid().ToString();
            doc.Header.DocType = EnumBig2DocType.Simple;
            doc.Header.MediaType = "JobTx";
            doc.Header.TxDateTime = Big2CommonUtility.GetSystemDateTime();

            Big2Tx tx = new Big2Tx(doc, "1");
            tx.Control = new Big2TxControl(doc);
            tx.Control.JobId = jobId;
            tx.Control.TxId = txId;

            Big2JobFormatTx formatTx = Big2JobFormatManager.GetJobFormatTx(jobId, txId, dbio);
            tx.Data = formatTx.MakeDataSet();
            if (formatTx.DefTableId != null)
            {
                DataTable defTable = tx.Data.Tables[formatTx.DefTableId];
                DataRow row = defTable.NewRow();
                foreach (KeyValuePair<string, object> item in colValues)
                {
                    if (defTable.Columns.Contains(item.Key)) row[item.Key] = item.Value;
                }
                defTable.Rows.Add(row);
            }

            doc.Body.DocTypeNode = new Big2Simple(doc);
            doc.Body.Simple.Tx = tx;
            return doc;
        }

        // 문서를 실행하고 statusTable 의 행을 FIN / ERR 로 바꾼다 (null 이면 실행만).
        // 실패는 그 결과 코드의 Big2Exception 으로 던진다 : Big2Channel.InnerProc 이 이벤트 로그에 남기고 웹 호스트가 코드를 답한다
        internal static void Execute(Func<Big2Document> getDocument, string tableId, DataTable statusTable, Big2DBIO sysDBIO)
        {
            Big2Document doc = new Big2Document();
            try
            {
                doc = getDocument();
                doc.Header.ProcType = EnumBig2ProcType.Execute;
                doc.Header.ReqType = EnumBig2ReqType.Request;
                doc.Header.Result = null;

                Big2InnerProcTxRunner runner = new Big2InnerProcTxRunner();
                Big2CommonUtility.CreateBig2DBObject(doc, runner);
                try
                {
                    runner.dbObject.BeginTransaction();

                    Big2TransactionManager.Execute(doc, runner.dbObject);

                    if (Big2Utility.IsOK(doc))
                    {
                        if (statusTable != null)
                        {
                            SetStatus(statusTable, "FIN");
                            runner.dbObject.SysDBIO.UpdateTable(tableId, statusTable);
                        }
                        runner.dbObject.Commit();
                    }

                    runner.dbObject.UpdateTable();
                }
                finally
                {
                    runner.dbObject.Close();
                }
            }
            catch (Exception ex)
            {
                doc.SetError(ex);
            }

            if (Big2Utility.IsOK(doc)) return;

            if (statusTable != null)
            {
                SetStatus(statusTable, "ERR");
                sysDBIO.UpdateTable(tableId, statusTable);
            }
            Big2Result result = doc.Header.Result;
            throw new Big2Exception(result.Code, result.Arguments, result.ToString());
        }

        internal static void SetStatus(DataTable statusTable, string status)
        {
            statusTable.Rows[0]["OPERSTATUSCD"] = status;
            statusTable.Rows[0]["LASTUPDATEDATETIME"] = Big2CommonUtility.GetSystemDateTime();
        }
    }
}
