/*
 * Finds the format definition of one transaction of a job. The first GetJobFormatTx splits a
 * transaction ID with Big2Utility.ParseTryTxId, then either stays in the given job or follows a
 * call into another job. The second loads the job's format for a transaction management group and
 * picks the entry for the sub-transaction. That format is read from a local XML file in Develop
 * run mode, or else from the group's TXFORMAT image, and it is cached on the image table's
 * ExtendedProperties under "Format".
 */
using FenlaVan.Core;
using FenlaVan.Core.Document;
using FenlaVan.Core.Job.Format;

namespace FenlaVan.Common.Manager
{
    public static class Big2JobFormatManager
    {
        public static Big2JobFormatTx GetJobFormatTx(string jobId, string txId, Big2DBIO dbio)
        {
            string txMngGroupId;
            string subTxId;
            string callSubTxId;
            string callJobId;

            // An ID that ParseTryTxId cannot parse ends in an exception, not a null result.
            if (!Big2Utility.ParseTryTxId(txId, out txMngGroupId, out subTxId, out callSubTxId, out callJobId))
            {
                throw new Big2Exception("Sys-InvalidTxId");
            }

            // When callJobId is set, the parts shift: the called job is searched, subTxId acts as
            // the group ID and callSubTxId as the sub-transaction ID.
            if (callJobId != null) return GetJobFormatTx(callJobId, subTxId, callSubTxId, dbio);
            else                   return GetJobFormatTx(jobId, txMngGroupId, subTxId, dbio);
        }

        public static Big2JobFormatTx GetJobFormatTx(string jobId, string txMngGroupId, string subTxId, Big2DBIO dbio)
        {
            // 開発モードの場合
            Big2JobFormat jobFormat = null;
            if (Big2Environment.RunMode == EnumBig2RunMode.Develop)
            {
                string jobPath = "C:\\0_FenlaVan_Home\\Bin\\Debug\\Job\\";
                string jobFormatPath = jobPath + jobId + "\\Format\\" + "FenlaVan.Job." + jobId + ".Tx." + txMngGroupId + ".Format" + ".xml";
                // A missing file leaves jobFormat null, so the database path is taken.
                if (System.IO.File.Exists(jobFormatPath))
                {
                    jobFormat = new Big2JobFormat();
                    using (FileStream fs = new FileStream(jobFormatPath, FileMode.Open, FileAccess.Read))
                    {
                        jobFormat.Load(fs);
                    }
                }
            }

            if (jobFormat == null)
            {
                Dictionary<string, object> txMngGroupCondInput = new Dictionary<string, object>();
                txMngGroupCondInput.Add("JOBID", jobId);
                txMngGroupCondInput.Add("TXMNGGROUPID", txMngGroupId);
                System.Data.DataTable txMngGroup = dbio.SysDBIO.ExecuteQueryUseCacheNonTx("SYSJOBTXMNGGROUP", "SelectKey2", txMngGroupCondInput);
                // Unlike the batch lookup, a missing or duplicate group row throws here instead of
                // returning null.
                if (txMngGroup.Rows.Count != 1)
                {
                    throw new Big2Exception("Sys-JobTxMngGroup", "Not Found Job[" + jobId + "] TxMngGroup[" + txMngGroupId + "]");
                }

                // The object ID of the TXFORMAT image is the group row's ID, not the group ID
                // itself.
                System.Data.DataTable fileTable = Big2JobManager.GetJobImageTableOrg(jobId, "TXFORMAT", txMngGroup.Rows[0]["ID"].ToString(), dbio);
                if (fileTable.ExtendedProperties.ContainsKey("Format"))
                {
                    jobFormat = (Big2JobFormat)fileTable.ExtendedProperties["Format"];
                }
                else
                {
                    // Same two-step check as the batch assembly cache: rechecking inside the lock
                    // keeps concurrent callers from parsing the image twice or adding the "Format"
                    // key twice.
                    lock (fileTable.ExtendedProperties)
                    {
                        if (fileTable.ExtendedProperties.ContainsKey("Format"))
                        {
                            jobFormat = (Big2JobFormat)fileTable.ExtendedProperties["Format"];
                        }
                        else
                        {
                            byte[] image = (byte[])fileTable.Rows[0]["IMG"];
                            jobFormat = new Big2JobFormat();

                            using (MemoryStream ms = new MemoryStream(image))
                            {
                                jobFormat.Load(ms);
                            }

                            fileTable.ExtendedProperties.Add("Format", jobFormat);
                        }
                    }
                }
            }
            
            // Entries are keyed by group and sub-transaction joined with a dot, e.g. group "G1"
            // and sub "S2" look up "G1.S2".
            Big2JobFormatTx jobFormatTx = jobFormat.GetJobFormatTx(txMngGroupId + "." + subTxId);
            if (jobFormatTx == null)
            {
                throw new Big2Exception("Sys-JobTx", "Not Found Job[" + jobId + "] TxMngGroupId[" + txMngGroupId + "] Format Tx[" + (txMngGroupId + "." + subTxId) + "]");
            }

            return jobFormatTx;
        }
    }
}
