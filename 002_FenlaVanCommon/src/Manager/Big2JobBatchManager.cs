/*
 * Resolves a job's batch class at run time and returns an initialized instance of it. GetJobBatch
 * gets the assembly from GetJobBatchAssembly, builds the class name from the job and batch IDs,
 * creates the instance and calls Initialize on it. In Develop run mode the assembly comes from a
 * local DLL. Otherwise it comes from the SYSJOBFILE and SYSJOBIMG records through
 * Big2JobManager.GetJobImageTableOrg, and the loaded assembly is kept on the image table's
 * ExtendedProperties under "Assembly" for later calls that receive the same table.
 */
using System.Reflection;
using FenlaVan.Core;

namespace FenlaVan.Common.Manager
{
    public static class Big2JobBatchManager
    {
        public static Big2JobBatchObject GetJobBatch(string jobId, string batchId, string coId, string userId, Big2DBIO dbio)
        {
            Assembly batAssembly = GetJobBatchAssembly(jobId, batchId, dbio);
            if (batAssembly == null) return null;

            // For job "J01" and batch "B02" this gives "FenlaVan.Job.J01.Batch.B02.J01B02".
            string jobBatClassFullName = "FenlaVan.Job." + jobId + ".Batch." + batchId + "." + jobId + batchId;
            Big2JobBatchObject bat = batAssembly.CreateInstance(jobBatClassFullName) as Big2JobBatchObject;
            // CreateInstance gives null when the type is absent, and the as cast gives null when
            // it is not a Big2JobBatchObject; both throw here, whereas a missing assembly returns
            // null.
            if (bat == null) throw new Big2Exception("Sys-JobBatch", "Not Found Job[" + jobId + "] Batch[" + batchId + "] Class[" + jobBatClassFullName + "]");

            // Initialize runs before the object is returned, so callers receive it already bound
            // to the company, user and dbio.
            bat.Initialize(coId, userId, dbio);
            return bat;
        }

        public static Assembly GetJobBatchAssembly(string jobId, string batchId, Big2DBIO dbio)
        {
            Assembly assembly = null;

            // 開発モードの場合
            if (Big2Environment.RunMode == EnumBig2RunMode.Develop)
            {
                string jobPath = "C:\\0_FenlaVan_Home\\Bin\\Debug\\Job\\";
                string assemblyPath = jobPath + jobId + "\\Batch\\" + "netstandard2.0" + "\\FenlaVan.Job." + jobId + ".Batch." + batchId + ".dll";
                // If GetByteFromFile yields null, assembly stays null and the database path below
                // is taken, so Develop mode falls back to stored images.
                byte[] assemblyByte = Big2Utility.GetByteFromFile(assemblyPath);
                if (assemblyByte != null)
                {
                    assembly = Assembly.Load(assemblyByte);
                }
            }

            if (assembly == null) {
                // ジョブファイルの取得
                Dictionary<string, object> fileCondInput = new Dictionary<string, object>();
                fileCondInput.Add("JOBID", jobId);
                fileCondInput.Add("JOBFILEKINDCD", "BAT");
                fileCondInput.Add("JOBFILEID", batchId);
                System.Data.DataTable jobFileTable = dbio.SysDBIO.ExecuteQueryUseCacheNonTx("SYSJOBFILE", "SelectKey3", fileCondInput);
                // Zero rows and several matching rows both return null rather than throwing.
                if (jobFileTable.Rows.Count != 1)
                {
                    // バッチファイルが見つからなかった
                    return null;
                }

                // ジョブファイルを取得
                string jobFileId = jobFileTable.Rows[0]["ID"].ToString();
                System.Data.DataTable imgFileTable = Big2JobManager.GetJobImageTableOrg(jobId, "JOBFILE", jobFileId, dbio);
                if (imgFileTable.Rows.Count != 1)
                {
                    // ジョブファイルファイルが見つからなかった
                    return null;
                }

                // Assembly の取得
                if (imgFileTable.ExtendedProperties.ContainsKey("Assembly"))
                {
                    // キャシュからAssemblyを取得
                    assembly = (Assembly)imgFileTable.ExtendedProperties["Assembly"];
                }
                else
                {
                    // The check is done twice: the outer test skips the lock once the assembly is
                    // cached, and the inner test stops a thread that waited on the lock from
                    // loading the bytes again or calling Add on an existing key, which would
                    // throw.
                    lock (imgFileTable.ExtendedProperties)
                    {
                        if (imgFileTable.ExtendedProperties.ContainsKey("Assembly"))
                        {
                            // キャシュからAssemblyを取得
                            assembly = (Assembly)imgFileTable.ExtendedProperties["Assembly"];
                        }
                        else
                        {
                            byte[] imageByte = (byte[])imgFileTable.Rows[0]["IMG"];
                            assembly = Assembly.Load(imageByte);

                            imgFileTable.ExtendedProperties.Add("Assembly", assembly);
                        }
                    }
                }
            }
            return assembly;
        }
    }
}
