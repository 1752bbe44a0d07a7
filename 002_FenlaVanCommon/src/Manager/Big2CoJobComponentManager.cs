/*
 * Loads per-company job component assemblies and invokes a named public method on them through
 * reflection. Both Call overloads resolve the assembly, create the component class at a fixed type
 * name, initialise it with or without a transaction, and hand it to CallProc.
 * GetCoJobComponentAssembly reads the component row, prefers a locally built DLL in test run mode,
 * and otherwise loads the assembly image stored in SYSCOIMG. CallProc chooses among same-named
 * methods, runs the call inside a trace span, records its duration, and turns failures into
 * Big2Exception.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;

using FenlaVan.Core;
using FenlaVan.Core.Document;


namespace FenlaVan.Common.Manager
{
    public static class Big2CoJobComponentManager
    {

        /// <summary>
        /// This overload initialises the module with a null transaction. It returns null without
        /// error when the component or its image does not resolve to exactly one row.
        /// </summary>
        public static object Call( string coid, string jobId, string coCoponentId, string methodName, object[] args, Big2DBIO dbio )
        {
            Assembly assembly = GetCoJobComponentAssembly( coid, jobId, coCoponentId, dbio );
            
            if( assembly == null ) {
                return null;
            }

            // The class sits at a fixed name, so job SAL and component C01 give
            // FenlaVan.CoJobComponent.SAL.C01.Big2CoJobComponent.
            string typeFullName = "FenlaVan.CoJobComponent." + jobId + "." + coCoponentId + ".Big2CoJobComponent";

            Big2JobModuleObject obj = assembly.CreateInstance( typeFullName ) as Big2JobModuleObject;

            // Because the as cast yields null, a missing class and a class not deriving from
            // Big2JobModuleObject both end here.
            if(obj == null ) {
                throw new Big2Exception("Sys-CallCoJobComponent", "Not Found Job[" + jobId + "] CoComponent[" + coCoponentId + "] Class[" + typeFullName + "]" );
            }

            obj.ModuleInitialize( null, dbio );

            return CallProc( obj, jobId, coCoponentId, methodName, args, dbio );
        }

        /// <summary>
        /// This overload takes the company from the transaction header and initialises the module
        /// with that transaction.
        /// </summary>
        public static object Call( Big2Tx tx, string jobId, string coCoponentId, string methodName, object[] args, Big2DBIO dbio )
        {
            Assembly assembly = GetCoJobComponentAssembly( tx.Document.Header.CoId, jobId, coCoponentId, dbio );
            
            if( assembly == null ) {
                return null;
            }

            string typeFullName = "FenlaVan.CoJobComponent." + jobId + "." + coCoponentId + ".Big2CoJobComponent";

            Big2JobModuleObject obj = assembly.CreateInstance( typeFullName ) as Big2JobModuleObject;

            if( obj == null ) {
                throw new Big2Exception("Sys-CallCoJobComponent", "Not Found Job[" + jobId + "] CoComponent[" + coCoponentId + "] Class[" + typeFullName + "]" );
            }

            obj.ModuleInitialize( tx, dbio );

            return CallProc( obj, jobId, coCoponentId, methodName, args, dbio );
        }

        private static object CallProc( Big2JobModuleObject obj, string jobId, string coCoponentId, string methodName, object[] args, Big2DBIO dbio )
        {
            // 멤버 타입을 이용해서 반영될 클래스의 타입을 가져온다.
            Type objType = obj.GetType();
            MethodInfo objMethodInfo = null;
            List<MethodInfo> objMethodInfoList = new List<MethodInfo>();

            MethodInfo[] methodInfoArr = objType.GetMethods();

            foreach( MethodInfo methodInfo in methodInfoArr ) {
                if( methodInfo.Name == methodName ) {
                    objMethodInfoList.Add( methodInfo );
                }
            }

            // A single public method with the name is used whatever the arguments. Overloads are
            // only told apart when there are several.
            if( objMethodInfoList.Count == 0 ) {
                throw new Big2Exception( "Sys-CallCoJobComponent", "Not Found Job[" + jobId + "] CoComponent[" + coCoponentId + "] Method[" + methodName + "]" );
            } else if( objMethodInfoList.Count == 1 ) {
                objMethodInfo = objMethodInfoList[0];
            } else {
                // Overloads are resolved from the runtime type of each supplied argument.
                Type[] argTypeArr = new Type[args.Length];
                int argPos = 0;
                foreach( object argObj in args ) {
                    argTypeArr[argPos] = argObj.GetType();
                    argPos++;
                }
                objMethodInfo = objType.GetMethod( methodName, argTypeArr );

                if( objMethodInfo == null ) {
                    throw new Big2Exception( "Sys-CallCoJobComponent", "Not Found Job[" + jobId + "] CoComponent[" + coCoponentId + "] Method[" + methodName + "]" );
                }
            }
            object result = null;

            string traceId = dbio.DBObject.TraceStart( "CoJobComponent Call", jobId + "-" + coCoponentId + "-" + methodName );
            try {

                DateTime procTime = DateTime.Now;
                // Elapsed time is recorded only when the call returns normally, truncated to whole
                // milliseconds.
                result = objMethodInfo.Invoke( obj, args );// 메서드를 실행한다.

                Big2CounterManager.AppendJobModuleProcTime( jobId, coCoponentId, methodName, (int)DateTime.Now.Subtract( procTime ).TotalMilliseconds );

            } catch( TargetInvocationException ex ) {
                if( ex.InnerException is Big2Exception ) {
                    throw ex.InnerException;
                } else {
                    throw new Big2Exception( "Sys-CallCoJobComponent", "[" + jobId + "-" + coCoponentId + "-" + methodName + "]" + ex.ToString() );
                }
            } catch( Big2Exception ex ) {
                throw ex;
            } catch( Exception ex ) {
                throw new Big2Exception( "Sys-CallCoJobComponent", "[" + jobId + "-" + coCoponentId + "-" + methodName + "]" + ex.ToString() );
            } finally {
                // The trace span is closed on every path, including failures.
                dbio.DBObject.TraceEnd( traceId );
            }
            return result;
        }

        public static Assembly GetCoJobComponentAssembly( string coId, string jobId, string coCoponentId, Big2DBIO dbio )
        {
            
            Dictionary<string, object> inParam = new Dictionary<string, object>();
            inParam.Add( "COID", coId );
            inParam.Add( "JOBID", jobId );
            inParam.Add( "COCOMPONENTID", coCoponentId );
            
            // Exactly one row must match the company, job and component ids. Zero or several rows
            // make the method return null.
            DataTable cojobComponentData = dbio.SysDBIO.ExecuteQueryUseCacheNonTx( "SYSCOJOBCOMPONENT", "SelectKey3", inParam );

            if( cojobComponentData.Rows.Count != 1 ) {
                return null;
            }
            
            DataRow row = cojobComponentData.Rows[0];
            
            Assembly cojobComponentAssembly = null;

            // In test run mode a DLL named from job, component and the row's FILENAME is tried
            // first. If that file yields no bytes, the stored image is used instead.
            if( Big2Environment.RunMode == EnumBig2RunMode.Test ) {
                string fileName = row["FILENAME"].ToString();

                string file = @"C:\0_FenlaVan_Home\Bin\Debug\CoJobComponent\" + jobId + @"\netstandard2.0\FenlaVan.CoJobComponent." + jobId + "." + coCoponentId + "." + fileName + ".dll";

                byte[] fileByte = Big2Utility.GetByteFromFile(file);

                if (fileByte != null)
                {
                    cojobComponentAssembly = System.Reflection.Assembly.Load(fileByte);
                }
            }

            if( cojobComponentAssembly == null ) {
                // The stored image is looked up by the component row's ID under object kind
                // COCOMPONENT.
                inParam = new Dictionary<string, object>();
                inParam.Add( "COID", coId );
                inParam.Add( "OBJKINDCD", "COCOMPONENT" );
                inParam.Add( "OBJID", row["ID"] );

                DataTable dt = dbio.SysDBIO.ExecuteQueryUseCacheNonTx( "SYSCOIMG", "SelectKey3", inParam );

                if( dt.Rows.Count != 1 ) {
                    return null;
                }

                // The loaded assembly is kept in the result table's ExtendedProperties, so the
                // same table object returned again reuses it instead of loading it again. The
                // second check inside the lock keeps two threads from both loading and adding it.
                if( dt.ExtendedProperties.ContainsKey( "Assembly" ) ) {
                    cojobComponentAssembly = (Assembly)dt.ExtendedProperties["Assembly"];
                } else {
                    lock( dt.ExtendedProperties ) {
                        if( dt.ExtendedProperties.ContainsKey( "Assembly" ) ) {
                            cojobComponentAssembly = (Assembly)dt.ExtendedProperties["Assembly"];
                        } else {
                            byte[] img = (byte[])dt.Rows[0]["IMG"];
                            cojobComponentAssembly = System.Reflection.Assembly.Load( img );
                            dt.ExtendedProperties.Add( "Assembly", cojobComponentAssembly );
                        }
                    }
                }
            }
            return cojobComponentAssembly;
        }
    }
}
