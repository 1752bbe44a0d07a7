/*
 * Queues a transaction for later batch execution by writing three records: a batch header in
 * SYSOPERBATCH, the serialized document in SYSOPERBATCHDOC, and an entry in SYSOPEREXECPROGQUEUE
 * that asks a separate executable to run that batch. The shorter overloads forward to the
 * five-argument form and pass null for the title and option values they lack. The header and
 * document rows share the key COID, TXDATE and SEQNO, and the queue entry's argument repeats that
 * key. All rows are built in memory and written together at the end.
 */
using FenlaVan.Core.Document;


namespace FenlaVan.Common.Manager
{
    public class Big2BatchJobTxManager
    {

        /// <summary>
        /// Batch Job의 Tx를 Queue에 등록한다.
        /// </summary>
        public static void RegistBatchJobTx( Big2Tx tx, Big2DBIO dbio )
        {
            Big2BatchJobTxManager.RegistBatchJobTx( tx, false, null, dbio, null );
        }


        /// <summary>
        /// Batch Job의 Tx를 Queue에 등록한다.
        /// </summary>
        public static void RegistBatchJobTx( Big2Tx tx, bool isSync, Big2DBIO dbio )
        {
            Big2BatchJobTxManager.RegistBatchJobTx( tx, isSync, null, dbio, null );
        }

        /// <summary>
        /// Batch Job의 Tx를 Queue에 등록한다.
        /// </summary>
        public static void RegistBatchJobTx( Big2Tx tx, bool isSync, Big2DBIO dbio, string operOptionKeyValue )
        {
            Big2BatchJobTxManager.RegistBatchJobTx( tx, isSync, null, dbio, operOptionKeyValue );
        }

        /// <summary>
        /// Batch Job의 Tx를 Queue에 등록한다.
        /// </summary>
        public static void RegistBatchJobTx( Big2Tx tx, bool isSync, string titleAddInfo, Big2DBIO dbio, string operOptionKeyValue )
        {
            //Child Batch Job Count Up
            dbio.DBObject.ChildBatchCntUp();

            // Empty tables only supply the schemas, and nothing reaches the database until the
            // UpdateTable calls at the end.
            System.Data.DataTable operbatchTable = dbio.SysDBIO.GetEmptyTable("SYSOPERBATCH" );
            System.Data.DataTable operbatchdocTable = dbio.SysDBIO.GetEmptyTable("SYSOPERBATCHDOC");

            // TXDATE is the system date as an eight-character yyyyMMdd string, and all three rows
            // use it.
            string txDate = Big2CommonUtility.GetSystemDateTime().ToString("yyyyMMdd");
            // The batch number comes from a per-company counter named BATCH. The queue row draws
            // its own number from the separate EXECPROC counter.
            decimal seqno = Big2OperLastSeqnoManager.GetLastSeqno( tx.Document.Header.CoId, "BATCH", dbio.SysDBIO.DBObject );

            // SYSOPERBATCH
            System.Data.DataRow row = operbatchTable.NewRow();
            row["COID"] = tx.Document.Header.CoId; 
            row["TXDATE"] = txDate; 
            row["SEQNO"] = seqno;
            row["ID"] = System.Guid.NewGuid().ToString();
            row["OPERSTATUSCD"] = "RDY"; // 준비
            row["USERID"] = tx.Document.Header.UserId;
            row["RETRYCNT"] = 0;
            // The flag is inverted: a header that suppresses notice messages stores N, and any
            // other header stores Y.
            row["NOTICEMSGYN"] = tx.Document.Header.IsNoNoticeMsg ? "N" : "Y";
            row["SOURCETYPECD"] = tx.Document.Header.MediaType.ToString();
            row["OPEROPTIONKEYVALUE"] = operOptionKeyValue;
            row["JOBID"] = tx.Control.JobId;
            row["TXID"] = tx.Control.TxId; 
            row["TITLEADDINFO"] = titleAddInfo;
            row["ARG"] = System.DBNull.Value;
            // The origin document GUID is copied only when the database object carries a document
            // with a header. Otherwise the new row's default value stays.
            if( dbio.DBObject != null && dbio.DBObject.Document != null && dbio.DBObject.Document.Header != null ) {
                row["ORIGNDOCGUID"] = dbio.DBObject.Document.Header.DocGuid;
            }
            row["HOSTID"] = "*";
            row["REGISTDATETIME"] = Big2CommonUtility.GetSystemDateTime();
            operbatchTable.Rows.Add( row );

            // SYSOPERBATCHDOC
            System.Data.DataRow doc = operbatchdocTable.NewRow();
            doc["COID"] = row["COID"];
            doc["TXDATE"] = row["TXDATE"]; 
            doc["SEQNO"] = row["SEQNO"];
            // The whole transaction document is stored in serialized form under the same key as
            // the header.
            doc["BIG2DOC"] = tx.Document.Save();
            operbatchdocTable.Rows.Add( doc );

            // The batch key is registered with the database access object before any table is
            // written.
            dbio.AddAsyncProc( "BATCH", tx.Document.Header.CoId, txDate, seqno );

            // SYSOPEREXECPROGQUEUE
            System.Data.DataTable queueTable = dbio.SysDBIO.GetEmptyTable("SYSOPEREXECPROGQUEUE" );

            System.Data.DataRow execProgQueueRow = queueTable.NewRow();
            execProgQueueRow["TXDATE"] = row["TXDATE"]; 
            execProgQueueRow["SEQNO"] = Big2OperLastSeqnoManager.GetLastSeqno( "EXECPROC", dbio.SysDBIO );
            execProgQueueRow["ID"] = System.Guid.NewGuid().ToString();
            execProgQueueRow["OPERSTATUSCD"] = "RDY";
            execProgQueueRow["COID"] = row["COID"];
            execProgQueueRow["USERID"] = tx.Document.Header.UserId;
            execProgQueueRow["EXECPROGRAM"] = "FenlaVan.Server.Batch.exe";
            execProgQueueRow["PATH"] = @".\";
            if( dbio.DBObject != null && dbio.DBObject.Document != null && dbio.DBObject.Document.Header != null ) {
                execProgQueueRow["ORIGNDOCGUID"] = dbio.DBObject.Document.Header.DocGuid;
            }
            // The argument is company, date and batch number separated by spaces, so company C1
            // with batch number 15 gives C1, the yyyyMMdd date, then 15. It uses the header's
            // SEQNO, not the queue row's own.
            execProgQueueRow["ARG"] = execProgQueueRow["COID"]?.ToString() + " " + execProgQueueRow["TXDATE"]?.ToString() + " " + row["SEQNO"]?.ToString();
            execProgQueueRow["RETRYCNT"] = 0;

            // Only the exact string True pins the entry to this machine's host name. Any other
            // value leaves it as *.
            if( Big2DBIOManager.GetSetupOption("IsSameWasAndServiceServerProc") == "True" ) {
                execProgQueueRow["PROCESSHOST"] = System.Net.Dns.GetHostName();
            } else {
                execProgQueueRow["PROCESSHOST"] = "*";
            }

            execProgQueueRow["REGISTDATETIME"] = Big2CommonUtility.GetSystemDateTime();

            queueTable.Rows.Add( execProgQueueRow );

            // The header goes first, then its document, and the queue entry is written last.
            dbio.SysDBIO.UpdateTable( "SYSOPERBATCH", operbatchTable );
            dbio.SysDBIO.UpdateTable( "SYSOPERBATCHDOC", operbatchdocTable );
            dbio.SysDBIO.UpdateTable( "SYSOPEREXECPROGQUEUE", queueTable );
        }
    }
}
