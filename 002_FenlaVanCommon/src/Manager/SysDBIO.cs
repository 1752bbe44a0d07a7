/*
 * Stores, reads and moves uploaded files, reads company options, and queues documents for server
 * processing, using the system database and the file system. Temp store reads query
 * SYSOPERTEMPIMGSTORE between a PushConnections and PopConnections pair. File methods build paths
 * from the UploadTempDir or UploadFileDir option, read through Big2OptionManager. Temp file names
 * come from GetTempFileName with today's system date, so a file saved under an earlier date's name
 * is not found. Big2QueueManager writes one SYSOPERQUEUE row and one SYSOPERQUEUEDOC row that
 * share TXDATE and SEQNO.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace FenlaVan.Common.Manager
{
    // 일시 저장소의 이미지 파일 Manager
    public static class Big2OperTempStoreManager
    {
        // 일시 저장소의 이미지 파일 목록 조회
        public static List<string> GetTempStoreImageFileTotPathList(string coId, string userId, string fileGroupId, Big2DBIO dbio)
        {
            // Unwraps the DBObject from the Big2DBIO and runs the same lookup as the Big2DBObject
            // overload.
            return GetTempStoreImageFileTotPathList(coId, userId, fileGroupId, dbio.DBObject);
        }

        // 일시 저장소의 이미지 파일 목록 조회
        public static List<string> GetTempStoreImageFileTotPathList(string coId, string userId, string fileGroupId, Big2DBObject dbObject)
        {
            List<string> files = new List<string>();

            Dictionary<string, object> key = new Dictionary<string, object>();
            key.Add("COID", coId);
            key.Add("USERID", userId);
            key.Add("FILEGROUPID", fileGroupId);

            // Paired with PopConnections in the finally block, so the connection state is restored
            // even when the query throws.
            dbObject.PushConnections();
            try
            {
                var dtt = dbObject.SysDBIO.ExecuteQuery("SYSOPERTEMPIMGSTORE", "SelectByUserIdAndFileGroupId", key);

                // Paths are added in the order the query returns them; with no matching rows the
                // result is an empty list, not an exception.
                foreach (DataRow dtr in dtt.Rows)
                {
                    files.Add(dtr["FILETOTPATH"].ToString());
                }
            }
            finally
            {
                dbObject.PopConnections();
            }
            return files;
        }

        // 일시 저장소의 이미지 파일(BYTE[]) 조회
        public static byte[] GetTempStoreImage(string coId, string userId, string fileGroupId, string filePath, Big2DBIO dbio)
        {
            return GetTempStoreImage(coId, userId, fileGroupId, filePath, dbio.DBObject);
        }

        // 일시 저장소의 이미지 파일(BYTE[]) 조회
        public static byte[] GetTempStoreImage(string coId, string userId, string fileGroupId, string filePath, Big2DBObject dbObject)
        {
            Dictionary<string, object> key = new Dictionary<string, object>();
            key.Add("COID", coId);
            key.Add("USERID", userId);
            key.Add("FILEGROUPID", fileGroupId);
            key.Add("FILETOTPATH", filePath);

            dbObject.PushConnections();
            try
            {
                var dtt = dbObject.SysDBIO.ExecuteQuery("SYSOPERTEMPIMGSTORE", "SelectByFilePath", key);
                // Unlike the list lookup, a missing row is an error here; if several rows match,
                // only the first is used.
                if (dtt.Rows.Count < 1) throw new FenlaVan.Core.Big2Exception("Sys-NoExistOperTempStore");

                // The IMG column value is cast straight to byte[] and returned.
                return ((byte[])dtt.Rows[0]["IMG"]);
            }
            finally
            {
                dbObject.PopConnections();
            }
        }

        // 일시 저장소의 이미지 파일 이동
        public static void MoveFileTempToStore(string coId, string userId, string fileGroupId, string fromFileName, string toFolderName, string toFileName)
        {
            // Passes isForce as true, so an existing target file is moved to a backup name instead
            // of causing an error.
            MoveFileTempToStore(coId, userId, fileGroupId, fromFileName, toFolderName, toFileName, true);
        }

        // 일시 저장소의 이미지 파일 이동
        public static void MoveFileTempToStore(string coId, string userId, string fileGroupId, string fromFileName, string toFolderName, string toFileName, bool isForce)
        {
            string rootPath = Big2OptionManager.GetCoOption(coId, "UploadTempDir");

            // The source name is rebuilt from today's date plus the company, user, group and
            // original file name, matching the temp naming in GetTempFileName.
            string orgFilePath = rootPath + "/" + GetTempFileName(Big2CommonUtility.GetSystemDateTime().ToString("yyyyMMdd"), coId, userId, fileGroupId, fromFileName);

            // CreateDirectory also creates any missing parent folders.
            if (!Directory.Exists(toFolderName)) Directory.CreateDirectory(toFolderName);

            string newFilePath = toFolderName + "/" + toFileName;

            if (File.Exists(newFilePath))
            {
                if (!isForce) throw new FenlaVan.Core.Big2Exception("Sys-ExistFileInMove");

                string bakFilePath = null;

                // Finds the first free suffix from .bak0 to .bak99; for example, if target.bak0
                // and target.bak1 exist, the old file becomes target.bak2.
                for (int idx = 0; idx < 100; idx++)
                {
                    if (!File.Exists(newFilePath + ".bak" + idx.ToString()))
                    {
                        bakFilePath = newFilePath + ".bak" + idx.ToString();
                        break;
                    }
                }

                // All 100 backup names are taken; this is thrown before any file is moved.
                if (bakFilePath == null) throw new FenlaVan.Core.Big2Exception("Sys-OverBakupFileCount");

                // The existing target must be moved aside first, because File.Move without
                // overwrite throws when the destination exists.
                File.Move(newFilePath, bakFilePath);
            }

            // Runs after the backup, so if this move throws, the previous target remains under its
            // .bak name.
            File.Move(orgFilePath, newFilePath);
        }

        // Base64(MD5(File)) 얻기
        public static string GetFileHash(string coId, string userId, string fileGroupId, string filePath, out long length)
        {
            string rootPath = Big2OptionManager.GetCoOption(coId, "UploadTempDir");

            // Uses the same date-based temp name as MoveFileTempToStore, so hashing finds the file
            // only under today's name.
            string tempFilePath = rootPath + "/" + GetTempFileName(Big2CommonUtility.GetSystemDateTime().ToString("yyyyMMdd"), coId, userId, fileGroupId, filePath);

            if (File.Exists(tempFilePath))
            {
                using (FileStream fs = File.Open(tempFilePath, FileMode.Open, FileAccess.Read))
                {
                    // length is set only when the file exists; otherwise the method throws and the
                    // out value is not used.
                    length = fs.Length;

                    var md5 = MD5.Create();

                    // MD5 produces 16 bytes, which Base64 encodes as a 24-character string.
                    return Convert.ToBase64String(md5.ComputeHash(fs));
                }
            }

            throw new FenlaVan.Core.Big2Exception("Sys-FileNotFound");
        }

        // Base64(MD5(File)) 얻기
        public static string GetFileHash(string folderName, string fileName, out long length)
        {
            // Unlike the temp overload, this hashes a file at an explicit folder and name.
            string filePath = folderName + "/" + fileName;

            if (File.Exists(filePath))
            {
                using (FileStream fs = File.Open(filePath, FileMode.Open, FileAccess.Read))
                {
                    length = fs.Length;

                    var md5 = MD5.Create();

                    return Convert.ToBase64String(md5.ComputeHash(fs));
                }
            }

            throw new FenlaVan.Core.Big2Exception("Sys-FileNotFound");
        }

        // File의 seqno에 해당하는 1000000bytes의 byte[]를 읽음(seqno는 0부터 시작함)
        // cnt는 읽은 바이트수 즉, 마지막 프레임만 1000000이 아닌 값이 나옴
        public static byte[] GetFileImage(string folderName, string fileName, long seqno, out int cnt)
        {
            string filePath = folderName + "/" + fileName;

            if (File.Exists(filePath))
            {
                using (FileStream fs = File.Open(filePath, FileMode.Open, FileAccess.Read))
                {
                    long fileLength = fs.Length;
                    // Ceiling division by the chunk size; a 2,500,000-byte file gives (2,499,999 /
                    // 1,000,000) + 1 = 3 chunks, numbered 0 to 2. An empty file gives 1, because
                    // -1 / 1,000,000 truncates to 0.
                    long totSeqno = ((fileLength - 1) / 1000000) + 1;

                    // seqno must lie in 0 to totSeqno - 1.
                    if (!(seqno < totSeqno)) throw new FenlaVan.Core.Big2Exception("Sys-OverFileSeqno");

                    // For seqno 2 the read starts at byte 2,000,000.
                    long seekSize = seqno * 1000000;

                    fs.Seek(seekSize, SeekOrigin.Begin);

                    // The returned buffer is always 1,000,000 bytes; callers must use only the
                    // first cnt bytes. In the example above the last chunk holds 500,000 real
                    // bytes followed by zeros.
                    byte[] buf = new byte[1000000];

                    // cnt is the count returned by this single Read call; for an empty file it is
                    // 0.
                    cnt = fs.Read(buf, 0, 1000000);
                    if (cnt < 0) throw new FenlaVan.Core.Big2Exception("Sys-FileReadSizeErr");

                    return buf;
                }
            }

            throw new FenlaVan.Core.Big2Exception("Sys-FileNotFound");
        }

        // 임시파일명을 얻음
        public static string GetTempFileName(string strYYYYMMDD, string strCOID, string strUSERID, string strFILEGROUPID, string strFILEPATH)
        {
            // Group id and file path are joined with an underscore before hashing, so the same
            // path in different groups gives different names.
            byte[] buf = Encoding.UTF8.GetBytes(strFILEGROUPID + "_" + strFILEPATH);

            var md5 = MD5.Create();

            byte[] md5buf = md5.ComputeHash(buf);

            // Produces date_coId_userId_byteCount_hash. For example, group "G1" and path "a.jpg"
            // hash "G1_a.jpg" (8 UTF-8 bytes), giving date_coId_userId_8_ followed by 32 uppercase
            // hex digits once the dashes are removed.
            return strYYYYMMDD + "_" + strCOID + "_" + strUSERID + "_" + buf.Length.ToString() + "_" + BitConverter.ToString(md5buf).Replace("-", "");
        }

        /// <summary>
        /// Builds the upload folder for a table under the current date, as
        /// root/TABLEID/yyyy/yyyyMMdd.
        /// </summary>
        public static string GetFolderName(string coId, string strJOBID, string strTABLEID)
        {
            string rootPath = Big2OptionManager.GetCoOption(coId, "UploadFileDir");
            // A job-level UploadFileDir overrides the company-level one; both are read, but only
            // one is used.
            string rootPathJob = Big2OptionManager.GetCoJobOption(coId, strJOBID, "UploadFileDir");

            string tt = Big2CommonUtility.GetSystemDateTime().ToString("yyyyMMdd");

            // Substring(0, 4) takes the year from the yyyyMMdd string.
            if (string.IsNullOrEmpty(rootPathJob)) return rootPath + "/" + strTABLEID + "/" + tt.Substring(0, 4) + "/" + tt;
            else return rootPathJob + "/" + strTABLEID + "/" + tt.Substring(0, 4) + "/" + tt;
        }
    }

    // 옵션 Manager
    public static class Big2OptionManager
    {
        // Co 레벨 옵션을 얻는다. (Big2Sys는 여기에 속하지 않는다.) - Sys 옵션을 얻기 때문에 jobId를 Sys로 한다.
        public static string GetCoOption(string coId, string jobOptionId)
        {
            // Company options are stored under the job id "Sys".
            return GetCoOption(coId, "Sys", jobOptionId);
        }

        // Co 레벨 옵션을 얻는다. (Big2Sys는 여기에 속하지 않는다.) - Sys가 Master DB에서 옵션을 얻기 때문에 jobId를 Sys로 한다.
        public static string GetCoOption(string coId, string jobId, string jobOptionId)
        {
            // Each call creates a new Big2DBObject for the "CO" connection.
            Big2DBObject dbObject = new Big2DBObject("CO");
            return GetCoOption(coId, "Sys", jobOptionId, dbObject);
        }

        // Co 레벨 옵션을 얻는다. (Big2Sys는 여기에 속하지 않는다.) - Sys 옵션을 얻기 때문에 jobId를 Sys로 한다.
        public static string GetCoOption(string coId, string jobOptionId, Big2DBIO dbio)
        {
            return GetCoOption(coId, "Sys", jobOptionId, dbio.DBObject);
        }

        // Co 레벨 옵션을 얻는다. (Big2Sys는 여기에 속하지 않는다.)
        public static string GetCoOption(string coId, string jobId, string jobOptionId, Big2DBIO dbio)
        {
            return GetCoOption(coId, jobId, jobOptionId, dbio.DBObject);
        }

        // Co 레벨 옵션을 얻는다. (Big2Sys는 여기에 속하지 않는다.)
        public static string GetCoOption(string coId, string jobId, string jobOptionId, Big2DBObject dbObject)
        {
            Dictionary<string, object> key = new Dictionary<string, object>();
            key.Add("COID", coId);
            key.Add("JOBID", jobId);
            key.Add("JOBOPTIONID", jobOptionId);

            // 쿼리실행
            var dtt = dbObject.SysDBIO.ExecuteQueryUseCacheNonTx("SYSCOOPTIONVALUE", "SelectKey3", key);

            // Only exactly one row with a non-null value is used; no row, several rows or a null
            // value fall back to the basic value for the job and option.
            if (dtt.Rows.Count == 1 && !dtt.Rows[0].IsNull("OPTIONVALUE")) return dtt.Rows[0]["OPTIONVALUE"].ToString();
            else return Big2DBIOManager.GetOptionBasicValue(jobId, jobOptionId);
        }

        // Co 레벨 옵션을 얻는다 (Big2Sys는 여기에 속하지 않는다.)
        public static string GetCoJobOption(string coId, string jobId, string jobOptionId)
        {
            Big2DBObject dbObject = new Big2DBObject("CO");
            return GetCoJobOption(coId, jobId, jobOptionId, dbObject);
        }

        // Co 레벨 옵션을 얻는다 (Big2Sys는 여기에 속하지 않는다.)
        public static string GetCoJobOption(string coId, string jobId, string jobOptionId, Big2DBIO dbio)
        {
            return GetCoJobOption(coId, jobId, jobOptionId, dbio.DBObject);
        }

        // Co 레벨 옵션을 얻는다 (Big2Sys는 여기에 속하지 않는다.)
        public static string GetCoJobOption(string coId, string jobId, string jobOptionId, Big2DBObject dbObject)
        {
            Dictionary<string, object> key = new Dictionary<string, object>();
            key.Add("COID", coId);
            key.Add("JOBID", jobId);
            key.Add("JOBOPTIONID", jobOptionId);

            // 쿼리실행
            var dtt = dbObject.SysDBIO.ExecuteQueryUseCacheNonTx("SYSCOOPTIONVALUE", "SelectKey3", key);

            // The fallback result is what GetFolderName tests with IsNullOrEmpty to decide whether
            // a job-level folder applies.
            if (dtt.Rows.Count == 1 && !dtt.Rows[0].IsNull("OPTIONVALUE")) return dtt.Rows[0]["OPTIONVALUE"].ToString();
            else return Big2DBIOManager.GetOptionBasicValue(jobId, jobOptionId);
        }

        // Co의 Job 별 Object Kind 별 Object 별 옵션을 얻는다.
        public static string GetCoJobObjOption(string coId, string jobId, string jobObjKindId, string objId, string jobOptionId)
        {
            Big2DBObject dbObject = new Big2DBObject("CO");
            return GetCoJobObjOption(coId, jobId, jobObjKindId, objId, jobOptionId, dbObject);
        }

        /// <summary>
        /// Unwraps the DBObject from the Big2DBIO and runs the object-level lookup.
        /// </summary>
        public static string GetCoJobObjOption(string coId, string jobId, string jobObjKindId, string objId, string jobOptionId, Big2DBIO dbio)
        {
            return GetCoJobObjOption(coId, jobId, jobObjKindId, objId, jobOptionId, dbio.DBObject);
        }

        /// <summary>
        /// Reads an option set for one object of one object kind under a job.
        /// </summary>
        public static string GetCoJobObjOption(string coId, string jobId, string jobObjKindId, string objId, string jobOptionId, Big2DBObject dbObject)
        {
            Dictionary<string, object> key = new Dictionary<string, object>();
            key.Add("COID", coId);
            key.Add("JOBID", jobId);
            key.Add("JOBOBJKINDID", jobObjKindId);
            key.Add("OBJID", objId);
            key.Add("JOBOPTIONID", jobOptionId);

            // 쿼리실행
            var dtt = dbObject.SysDBIO.ExecuteQueryUseCacheNonTx("BIG2SYSCOOPTIONVALUE", "SelectKey5", key);

            if (dtt.Rows.Count == 1 && !dtt.Rows[0].IsNull("OPTIONVALUE")) return dtt.Rows[0]["OPTIONVALUE"].ToString();
            else return Big2DBIOManager.GetOptionBasicValue(jobId, jobOptionId);
        }
    }

    // 서버 큐 관리 Manager
    public static class Big2QueueManager
    {
        // 서버 큐에 처리 대기 중인 트랜잭션을 등록한다. (Big2SVCClient의 경우만 사용한다. 코어에서는 Big2OperQueueManager를 사용한다.)
        public static string AddQueue(FenlaVan.Core.Document.Big2Document big2Doc, Big2DBIO dbio)
        {
            // Queues the document with no option key value, which leaves OPEROPTIONKEYVALUE null.
            return AddQueue(big2Doc, dbio, null);
        }

        // 서버 큐에 처리 대기 중인 트랜잭션을 등록한다. (Big2SVCClient의 경우만 사용한다. 코어에서는 Big2OperQueueManager를 사용한다.)
        public static string AddQueue(FenlaVan.Core.Document.Big2Document big2Doc, Big2DBIO dbio, string operOptionKeyValue)
        {
            // The empty table gives the SYSOPERQUEUE column schema for the new row.
            var dtt = dbio.SysDBIO.GetEmptyTable("SYSOPERQUEUE");
            var dtr = dtt.NewRow();

            // The next QUEUE sequence number becomes SEQNO and is also the string returned to the
            // caller.
            decimal seqNo = Big2OperLastSeqnoManager.GetLastSeqno("QUEUE", dbio.DBObject);

            dtr["TXDATE"] = Big2CommonUtility.GetSystemDateTime().ToString("yyyyMMdd");
            dtr["SEQNO"] = seqNo;
            dtr["ID"] = Guid.NewGuid().ToString();

            // Only MSGREQ documents supply JOBID and TXID; for other types those columns are left
            // unset.
            var simpleTx = big2Doc.Header.DocType == FenlaVan.Core.Document.EnumBig2DocType.MSGREQ ? big2Doc.Body.Simple.Tx : null;

            if (simpleTx != null)
            {
                dtr["JOBID"] = simpleTx.Control.JobId;
                dtr["TXID"] = simpleTx.Control.TxId;
            }

            dtr["OPERSTATUSCD"] = "RDY";
            dtr["COID"] = big2Doc.Header.CoId;
            dtr["USERID"] = big2Doc.Header.UserId;
            dtr["OPERSTATUSCD"] = "RDY";
            dtr["SOURCETYPECD"] = big2Doc.Header.MediaType.ToString();

            dtr["OPEROPTIONKEYVALUE"] = operOptionKeyValue;

            // ORIGNDOCGUID is set only when the current DBObject carries a document with a header.
            if (dbio.DBObject != null && dbio.DBObject.Document != null && dbio.DBObject.Document.Header != null) dtr["ORIGNDOCGUID"] = dbio.DBObject.Document.Header.DocGuid;

            dtr["RETRYCNT"] = 0;
            dtr["REGISTDATETIME"] = Big2CommonUtility.GetSystemDateTime();
            dtt.Rows.Add(dtr);

            var dtt2 = dbio.SysDBIO.GetEmptyTable("SYSOPERQUEUEDOC");
            var dtr2 = dtt2.NewRow();

            // The document row reuses the queue row's TXDATE and SEQNO, which link the two tables.
            dtr2["TXDATE"] = dtr["TXDATE"];
            dtr2["SEQNO"] = dtr["SEQNO"];
            // Stores the serialized form of the whole document.
            dtr2["BIG2DOC"] = big2Doc.Save();
            dtt2.Rows.Add(dtr2);

            // The queue row is written before its document row; both writes go through the same
            // SysDBIO.
            dbio.SysDBIO.UpdateTable("SYSOPERQUEUE", dtt);
            dbio.SysDBIO.UpdateTable("SYSOPERQUEUEDOC", dtt2);

            return seqNo.ToString();
        }
    }
}
