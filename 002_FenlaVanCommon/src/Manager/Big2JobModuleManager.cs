/*
 * Loads job module assemblies and calls their methods by reflection. GetJobModuleAssembly finds
 * the assembly: in Develop run mode it reads a DLL from a fixed disk folder and caches it in a
 * static dictionary, otherwise it looks up the module in SYSJOBFILE, fetches the stored image and
 * caches the loaded Assembly on that image table. Call builds a class name from job and module,
 * creates and initializes the instance, picks an overload and invokes it under a trace, recording
 * its run time and rethrowing failures as Big2Exception. GetJobModuleTxCommon uses the same lookup
 * for the "JobTx.Common" module's class.
 */
using System.Reflection;
using FenlaVan.Core;
using FenlaVan.Core.Document;

namespace FenlaVan.Common.Manager
{
    public static class Big2JobModuleManager
    {
        static Dictionary<string, Assembly> _DevelopJobModuleAssemblys;

        /// <summary>
        /// Returns null when the module assembly is missing but throws when the class is absent.
        /// For JobId "A01" the class is "FenlaVan.Job.A01.Module.JobTx.Common.A01JobTxCommon".
        /// </summary>
        static public Big2JobTxCommonObject GetJobModuleTxCommon(Big2Tx tx, Big2DBIO dbio)
        {
            Assembly assembly = GetJobModuleAssembly(tx.Control.JobId, "JobTx.Common", dbio);
            if (assembly == null) return null;

            string jobModuleClassFullName = "FenlaVan.Job." + tx.Control.JobId + ".Module.JobTx.Common." + tx.Control.JobId + "JobTxCommon";
            Big2JobTxCommonObject instance = assembly.CreateInstance(jobModuleClassFullName) as Big2JobTxCommonObject;
            if (instance == null) throw new Big2Exception("Sys-JobModule", "Not Found Job[" + tx.Control.JobId + "] TxCommon Class[" + jobModuleClassFullName + "]");

            return instance;
        }

        /// <summary>
        /// Created on first access; keys have the form "jobId^moduleName".
        /// </summary>
        static Dictionary<string, Assembly> DevelopJobModuleAssemblys
        {
            get
            {
                if (_DevelopJobModuleAssemblys == null) _DevelopJobModuleAssemblys = new Dictionary<string, Assembly>();
                return _DevelopJobModuleAssemblys;
            }
        }

        static public object Call(Big2Tx tx, string jobId, string moduleName, string methodName, object[] args, Big2DBIO dbio)
        {
            Assembly jobModuleAssembly = GetJobModuleAssembly(jobId, moduleName, dbio);
            if (jobModuleAssembly == null) throw new Big2Exception("Sys-JobModule", "Not Found Job[" + jobId + "] Module[" + moduleName + "] Assembly");

            // For jobId "A01" and module "Batch.Main" the class is
            // "FenlaVan.Job.A01.Module.Batch.Main.A01BatchMain", with dots removed only from the
            // trailing part.
            string jobModuleClassFullName = "FenlaVan.Job." + jobId + ".Module." + moduleName + "." + jobId + moduleName.Replace(".", "");
            Big2JobModuleObject instance = jobModuleAssembly.CreateInstance(jobModuleClassFullName) as Big2JobModuleObject;
            if (instance == null) throw new Big2Exception("Sys-JobModule", "Not Found Job[" + jobId + "] Module[" + moduleName + "] Class[" + jobModuleClassFullName + "]");

            Big2DBIO newDbio;
            // A "Sys" module gets a new Big2DBIO bound to job id "Sys" over the caller's DBObject;
            // other jobs share the caller's dbio.
            if (jobId == "Sys") newDbio = new Big2DBIO(jobId, dbio.DBObject);
            else                newDbio = dbio;
            instance.ModuleInitialize(tx, newDbio);

            Type objType = instance.GetType();
            MethodInfo method = null;
            List<MethodInfo> methodCandidates = new List<MethodInfo>();
            foreach (MethodInfo mi in objType.GetMethods())
            {
                // A null args array counts as zero parameters.
                if (mi.Name == methodName && mi.GetParameters().Length == (args == null ? 0 : args.Length)) methodCandidates.Add(mi);
            }
            if (methodCandidates.Count == 0) throw new Big2Exception("Sys-JobModule", "Not Found Job[" + jobId + "] Module[" + moduleName + "] Method[" + methodName + "]");
            // A single candidate is taken without checking argument types; a mismatch then fails
            // inside Invoke and surfaces as Sys-CallModule.
            if (methodCandidates.Count == 1) method = methodCandidates[0];
            else
            {
                // A null argument leaves its slot in paramTypes null, so exact lookup by GetMethod
                // cannot be used and FindMethodForArgs chooses among the candidates instead.
                Type[] paramTypes = new Type[args.Length];
                int i = 0;
                bool hasNullArg = false;
                foreach (object arg in args)
                {
                    if (arg == null) hasNullArg = true;
                    else paramTypes[i] = arg.GetType();
                    i++;
                }
                    
                if (hasNullArg) method = Big2ServerComponentManager.FindMethodForArgs(methodCandidates, paramTypes);
                else method = objType.GetMethod(methodName, paramTypes);
                if (method == null) throw new Big2Exception("Sys-JobModule", "Not Found Job[" + jobId + "] Module[" + moduleName + "] Method[" + methodName + "]");
            }
            object result = null;

            // TraceEnd runs in the finally block, so the trace is closed whether the call succeeds
            // or fails.
            string traceId = dbio.DBObject.TraceStart("Module Call", jobId + "-" + moduleName + "-" + methodName);
            try
            {
                DateTime from = DateTime.Now;
                result = method.Invoke(instance, args);

                // Run time is recorded only for successful calls, in whole milliseconds.
                Big2CounterManager.AppendJobModuleProcTime(jobId, moduleName, methodName, (int)DateTime.Now.Subtract(from).TotalMilliseconds);
            }
            catch (TargetInvocationException ee)
            {
                // Reflection wraps the callee's exceptions in TargetInvocationException; a
                // Big2Exception is unwrapped so callers see its own code, anything else is wrapped
                // with its full text.
                if (ee.InnerException is Big2Exception)
                {
                    throw ee.InnerException;
                }
                throw new Big2Exception("Sys-CallModule", "[" + jobId + "-" + moduleName + "-" + methodName + "]" + ee.ToString());
            }
            catch (Big2Exception ee)
            {
                throw ee;
            }
            catch (Exception ee)
            {
                throw new Big2Exception("Sys-CallModule", "[" + jobId + "-" + moduleName + "-" + methodName + "]" + ee.ToString());
            }
            finally
            {
                dbio.DBObject.TraceEnd(traceId);
            }

            return result;
        }

        static public Assembly GetJobModuleAssembly(string jobId, string moduleName, Big2DBIO dbio)
        {
            Assembly assembly = null;

            // 開発モードの場合
            if (Big2Environment.RunMode == EnumBig2RunMode.Develop)
            {
                // A develop-mode assembly stays cached for the life of the process once loaded, so
                // the DLL is read at most once per job and module.
                if (DevelopJobModuleAssemblys.ContainsKey(jobId + "^" + moduleName))
                {
                    assembly = DevelopJobModuleAssemblys[jobId + "^" + moduleName];
                }
                else
                {
                    string jobPath = "C:\\0_FenlaVan_Home\\Bin\\Debug\\Job\\";
                    string assemblyPath = jobPath + jobId + "\\Module\\" + "netstandard2.0" + "\\FenlaVan.Job." + jobId + ".Module." + moduleName + ".dll";
                    byte[] assemblyByte = Big2Utility.GetByteFromFile(assemblyPath);
                    // If the file cannot be read nothing is cached and the lookup falls through to
                    // the database path below.
                    if (assemblyByte != null)
                    {
                        assembly = Assembly.Load(assemblyByte);
                        DevelopJobModuleAssemblys.Add(jobId + "^" + moduleName, assembly);
                    }
                }
            }

            // Reached outside Develop mode, or in Develop mode when no DLL was found on disk.
            if (assembly == null) {
                // ジョブファイルの取得
                Dictionary<string, object> fileCondInput = new Dictionary<string, object>();
                fileCondInput.Add("JOBID", jobId);
                fileCondInput.Add("JOBFILEKINDCD", "MOD");
                fileCondInput.Add("JOBFILEID", moduleName);
            System.Data.DataTable jobFileTable = dbio.SysDBIO.ExecuteQueryUseCacheNonTx("SYSJOBFILE", "SelectKey3", fileCondInput);
                // Zero rows or more than one row both count as not found.
                if (jobFileTable.Rows.Count != 1)
                {
                    // モジュールファイルが見つからなかった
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
                    lock (imgFileTable.ExtendedProperties)
                    {
                        // The second check inside the lock stops two racing threads from both
                        // loading the image, which would also make the second Add throw on the
                        // duplicate key.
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
