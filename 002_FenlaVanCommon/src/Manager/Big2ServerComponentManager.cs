/*
 * Turns a component kind code and id into a live server component: it finds the assembly for that
 * pair, creates a class whose full name is built from the same two strings, and fills the new
 * object's properties from the caller's arguments. Every factory method, and Call, goes through
 * GetServerComponentAssembly. In develop-service run mode that method first uses a static
 * per-process dictionary or a DLL on disk. Otherwise it reads the assembly image from a system
 * table and keeps the loaded Assembly in that DataTable's ExtendedProperties for reuse. Call also
 * picks and invokes a public method on a module component by reflection.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.IO;
using System.Data;

using FenlaVan.Core;
using FenlaVan.Core.Document;
using FenlaVan.Common;

namespace FenlaVan.Common.Manager
{
    /*******************************************************************************************

		서버 컴포넌트 관리자
		
	********************************************************************************************/
    public static class Big2ServerComponentManager
    {
        /// <summary>
        /// Keyed by kind code and id joined with "^", for example "Upload^X"; entries are added
        /// only in develop-service run mode and are never removed, so a rebuilt DLL is not picked
        /// up until the process restarts.
        /// </summary>
        private static Dictionary<string, Assembly> _DevelopServerComponentAssemblys;

        public static Big2ComponentLoginPasswdCheckObject GetLoginPasswdCheck(string serverLoginPasswdCheckStyle, string coId, string userId, string passwd, string ipaddr, Big2DBIO dbio)
        {
            Assembly asm;
           
            asm = GetServerComponentAssembly("Login", serverLoginPasswdCheckStyle, dbio);
    
            // For style "X" this becomes "FenlaVan.Component.Server.Login.X.ServerLoginX".
            // CreateInstance yields null when the type is missing, and the "as" cast yields null
            // when it does not derive from the expected base, so both cases end in the exception
            // below.
            string classStr = "FenlaVan.Component.Server.Login." + serverLoginPasswdCheckStyle + ".ServerLogin" + serverLoginPasswdCheckStyle;
            Big2ComponentLoginPasswdCheckObject result = asm.CreateInstance(classStr) as Big2ComponentLoginPasswdCheckObject;
            if (result == null) throw new Big2Exception("Sys-Compoent", "Not Found LoginStyle[" + serverLoginPasswdCheckStyle + "]  Class[" + classStr + "]");
            // Properties are set after construction, so the component's constructor cannot rely on
            // CoId, UserId, Passwd, IpAddr or DBIO.
            result.CoId = coId;
            result.UserId = userId;
            result.Passwd = passwd;
            result.IpAddr = ipaddr;
            result.DBIO = dbio;
            return result;
        }
        
        public static Big2ComponentLoginAddResObject GetLoginAddRes(string serverLoginAddResStyle, string coId, string userId, DataSet ds, Big2DBIO dbio)
        {
            Assembly asm;
            asm = GetServerComponentAssembly("LoginAddRes", serverLoginAddResStyle, dbio);

            string classStr = "FenlaVan.Component.Server.LoginAddRes." + serverLoginAddResStyle + ".ServerLoginAddRes" + serverLoginAddResStyle;
            Big2ComponentLoginAddResObject result = asm.CreateInstance(classStr) as Big2ComponentLoginAddResObject;
            // Unlike the other factories, a missing class is not an error here, so callers must
            // handle a null result.
            if (result == null) return null;
            result.CoId = coId;
            result.UserId = userId;
            result.Ds = ds;
            result.DBIO = dbio;
            return result;
        }

        public static Big2ComponentAppTypeObject GetAppType(string appTypeId, string coId, string userId, DataTable AppReasons, Big2DBIO dbio)
        {
            Assembly asm;
           
            asm = GetServerComponentAssembly("AppType", appTypeId, dbio);
    
            string classStr = "FenlaVan.Component.Server.AppType." + appTypeId + ".ServerAppType" + appTypeId;
            Big2ComponentAppTypeObject result = asm.CreateInstance(classStr) as Big2ComponentAppTypeObject;
            if (result == null) throw new Big2Exception("Sys-Compoent", "Not Found ApprType Id[" + appTypeId + "]  Class[" + classStr + "]");
            result.DBIO = dbio;
            result.CoId = coId;
            result.UserId = userId;
            result.AppReasons = AppReasons;
            return result;
        }

        public static Big2ComponentTransactionObject GetTransactionObject(string transactionTypeId, Big2Document big2Doc, Big2DBObject dbObject)
        {
            Assembly asm;

            // The assembly lookup uses the database object's SysDBIO, while the component itself
            // receives the whole dbObject and the document.
            asm = GetServerComponentAssembly("Transaction", transactionTypeId, dbObject.SysDBIO);

            string classStr = "FenlaVan.Component.Server.Transaction." + transactionTypeId + ".ServerTransaction" + transactionTypeId;
            Big2ComponentTransactionObject result = asm.CreateInstance(classStr) as Big2ComponentTransactionObject;
            if (result == null) throw new Big2Exception("Sys-Compoent", "Not Found TransactionType Id[" + transactionTypeId + "]  Class[" + classStr + "]");
            result.DbObject = dbObject;
            result.Document = big2Doc;
            return result;
        }

        public static Big2ComponentDownloadObject GetDownload(string downloadStyle, Dictionary<string, string> keyValues, Stream outStream, Dictionary<string, object> sessionItems, Big2DBIO dbio)
        {
            Assembly asm;
            asm = GetServerComponentAssembly("Download", downloadStyle, dbio);

            string classStr = "FenlaVan.Component.Server.Download." + downloadStyle + ".ServerDownload" + downloadStyle;
            Big2ComponentDownloadObject result = asm.CreateInstance(classStr) as Big2ComponentDownloadObject;
            if (result == null) throw new Big2Exception("Sys-Compoent", "Not Found Download [" + downloadStyle + "]  Class[" + classStr + "]");
            result.DBIO = dbio;
            result.KeyValues = keyValues;
            result.OutStream = outStream;
            result.SessionItems = sessionItems;
            return result;
        }

        public static Big2ComponentUploadObject GetUpload(string uploadStyle, Dictionary<string, string> keyValues, Stream inStream, Dictionary<string, object> sessionItems, Big2DBIO dbio)
        {
            Assembly asm;
            asm = GetServerComponentAssembly("Upload", uploadStyle, dbio);

            string classStr = "FenlaVan.Component.Server.Upload." + uploadStyle + ".ServerUpload" + uploadStyle;
            Big2ComponentUploadObject result = asm.CreateInstance(classStr) as Big2ComponentUploadObject;
            if (result == null) throw new Big2Exception("Sys-Compoent", "Not Found Upload [" + uploadStyle + "]  Class[" + classStr + "]");
            result.DBIO = dbio;
            result.KeyValues = keyValues;
            result.InStream = inStream;
            result.SessionItems = sessionItems;
            return result;
        }
        public static Big2ComponentInnerProcObject GetInnerProc(string innerProcStyle, Dictionary<string, string> keyValues, Big2DBIO dbio)
        {
            Assembly asm;
            asm = GetServerComponentAssembly("InnerProc", innerProcStyle, dbio);

            string classStr = "FenlaVan.Component.Server.InnerProc." + innerProcStyle + ".ServerInnerProc" + innerProcStyle;
            Big2ComponentInnerProcObject result = asm.CreateInstance(classStr) as Big2ComponentInnerProcObject;
            if (result == null) throw new Big2Exception("Sys-Compoent", "Not Found InnerProc [" + innerProcStyle + "]  Class[" + classStr + "]");
            result.DBIO = dbio;
            result.KeyValues = keyValues;
            return result;
        }

        public static Big2ComponentCommonObject GetCommon(string componentKindId, string componentId, Dictionary<string, string> keyValues, Big2DBIO dbio)
        {
            Assembly asm;
           
            asm = GetServerComponentAssembly(componentKindId, componentId, dbio);

            // The class name follows the same pattern for any kind: kind "K" with id "I" gives
            // "FenlaVan.Component.Server.K.I.ServerKI", and the assembly is looked up with the
            // same pair.
            string classStr = "FenlaVan.Component.Server." + componentKindId + "." + componentId + ".Server" + componentKindId + componentId;

            Big2ComponentCommonObject result = asm.CreateInstance(classStr) as Big2ComponentCommonObject;
            if (result == null) throw new Big2Exception("Sys-Compoent", "Not Found Common [" + componentKindId + "," + componentId + "]  Class[" + classStr + "]");
            result.DBIO = dbio;
            result.KeyValues = keyValues;
            return result;
        }

        /// <summary>
        /// Returns the invoked method's return value, or null for a void method; args is passed
        /// straight to Invoke, so its length and order must match the chosen method's parameters.
        /// </summary>
        public static object Call(string moduleName, string methodName, Object[] args, Big2DBIO dbio)
        {
            Assembly asm;
          
            asm = GetServerComponentAssembly("Module", moduleName, dbio);

            string classStr = "FenlaVan.Component.Server.Module." + moduleName + ".ServerModule" + moduleName;

            Big2ComponentModuleObject result = asm.CreateInstance(classStr) as Big2ComponentModuleObject;
            if (result == null) throw new Big2Exception("Sys-Compoent", "Not Found Module[" + moduleName + "] Class[" + classStr + "]");
            result.DBIO = dbio;

            Type type = result.GetType();

            MethodInfo method = null;
            List<MethodInfo> matchMethodInfos = new List<MethodInfo>();

            // GetMethods lists public instance and static methods, including inherited ones, so
            // any public method with this name can be matched.
            MethodInfo[] methods = type.GetMethods();
            foreach (MethodInfo eachMethod in methods)
            {
                if (eachMethod.Name == methodName) matchMethodInfos.Add(eachMethod);
            }
            if (matchMethodInfos.Count == 0) throw new Big2Exception("Sys-Compoent", "Not Found Module[" + moduleName + "] Method[" + methodName + "]");

            // With a single name match the arguments are not checked here; a count or type
            // mismatch surfaces as an exception from Invoke and is wrapped as Sys-CallModule
            // below.
            if (matchMethodInfos.Count == 1) method = matchMethodInfos[0];
            else
            {
                // Each null argument leaves a null slot in argTypes, which is why the search below
                // splits on hasNullArg.
                Type[] argTypes = new Type[args.Length];
                int i = 0;
                bool hasNullArg = false;
                foreach (object arg in args)
                {
                    if (arg == null) hasNullArg = true;
                    else argTypes[i] = arg.GetType();
                    i++;
                }
                // Type.GetMethod rejects a type array containing null, so calls with null
                // arguments use the manual matcher instead of the binder.
                if (hasNullArg) method = FindMethodForArgs(matchMethodInfos, argTypes);
                else method = type.GetMethod(methodName, argTypes);
                if (method == null) throw new Big2Exception("Sys-Compoent", "Not Found Module[" + moduleName + "] Method[" + methodName + "]");
            }

            object returnObj = null;
            try
            {
                // Exceptions thrown inside the component method arrive wrapped in
                // TargetInvocationException.
                returnObj = method.Invoke(result, args);
            }
            catch (TargetInvocationException e)
            {
                // A Big2Exception raised by the component is unwrapped so callers see its own code
                // and message; any other inner failure becomes Sys-CallComponentModule carrying
                // the full wrapper text.
                if (e.InnerException is Big2Exception)
                {
                    throw e.InnerException;
                }
                throw new Big2Exception("Sys-CallComponentModule", e.ToString());
            }
            catch (Big2Exception e)
            {
                // Keeps a Big2Exception from being rewrapped by the general catch that follows.
                throw e;
            }
            catch (Exception e)
            {
                throw new Big2Exception("Sys-CallModule", e.ToString());
            }

            return returnObj;
        }
                
        /// <summary>
        /// Returns the first candidate, in list order, whose parameter count equals the argument
        /// count and whose every parameter accepts the matching argument. Example: with M(int,
        /// string) and M(string, string) and argument types (null, String), the first is rejected
        /// because int cannot take null, and the second is returned. Returns null when no candidate
        /// fits.
        /// </summary>
        internal static MethodInfo FindMethodForArgs(List<MethodInfo> candidates, Type[] argTypes)
        {
            foreach (MethodInfo candidate in candidates)
            {
                ParameterInfo[] ps = candidate.GetParameters();
                if (ps.Length != argTypes.Length) continue;
                bool ok = true;
                for (int j = 0; j < ps.Length && ok; j++)
                {
                    Type pt = ps[j].ParameterType;
                    // A null argument fits a reference type or a Nullable<T> such as int?, but not
                    // a plain value type such as int.
                    if (argTypes[j] == null) ok = !pt.IsValueType || Nullable.GetUnderlyingType(pt) != null;
                    else ok = pt.IsAssignableFrom(argTypes[j]);
                }
                if (ok) return candidate;
            }
            return null;
        }

        static private Dictionary<string, Assembly> DevelopServerComponentAssemblys
        {
            // The dictionary is created on first use.
            get { if (_DevelopServerComponentAssemblys == null) _DevelopServerComponentAssemblys = new Dictionary<string, Assembly>(); return _DevelopServerComponentAssemblys; }
        }

        /// <summary>
        /// Returns the assembly for the kind and id. Outside develop-service mode, or when the
        /// develop DLL could not be read, the result comes from the database; it throws
        /// Sys-NotFoundComponent unless exactly one image row exists.
        /// </summary>
        public static Assembly GetServerComponentAssembly(string componentKindCd, string componentId, Big2DBIO dbio)
        {
            Assembly asm = null;
            // Visual Studio Debug
            if (Big2Environment.RunMode == EnumBig2RunMode.DevelopService)
            {
                if (DevelopServerComponentAssemblys.ContainsKey(componentKindCd + "^" + componentId))
                {
                    asm = DevelopServerComponentAssemblys[componentKindCd + "^" + componentId];
                }
                else
                {
                    // The DLL path is fixed and built from the kind and id. When GetByteFromFile
                    // yields null, nothing is cached and the code falls through to the database
                    // lookup.
                    string componentF = @"C:\0_FenlaVan_Home\Bin\Debug\Component\netstandard2.0\FenlaVan.Component.Server." + componentKindCd + "." + componentId + ".dll";
                    byte[] asmBuf = Big2Utility.GetByteFromFile(componentF);
                    if (asmBuf != null)
                    {
                        asm = Assembly.Load(asmBuf);
                        DevelopServerComponentAssemblys.Add(componentKindCd + "^" + componentId, asm);
                    }
                }
            }
            // Reached in every run mode other than develop-service, and in develop-service mode
            // when the DLL file produced no bytes.
            if (asm == null)
            {
                // The query is filtered by media kind "Server" plus the component kind and id,
                // through the SYSENVMEDIACOMPONENTIMG "SelectKey3" statement.
                Dictionary<string, object> keyValues = new Dictionary<string, object>();
                keyValues.Add("MEDIAKINDCD", "Server");
                keyValues.Add("COMPONENTKINDID", componentKindCd);
                keyValues.Add("COMPONENTID", componentId);
                DataTable scompImgDt = dbio.SysDBIO.ExecuteQueryUseCacheOrgNonTx("SYSENVMEDIACOMPONENTIMG", "SelectKey3", keyValues);
                // Zero rows and duplicate rows both count as not found.
                if (scompImgDt.Rows.Count != 1) throw new Big2Exception("Sys-NotFoundComponent", "Not Found Component Media[Server] Component Kind[" + componentKindCd + "] Component[" + componentId + "]");
                
                // The unlocked check serves the common case, where the Assembly is already
                // attached. The check is repeated inside the lock so that only one thread loads
                // the image for a given table. Loading the same bytes a second time would create a
                // separate Assembly object.
                if (scompImgDt.ExtendedProperties.ContainsKey("Assembly"))
                {
                    asm = (Assembly)scompImgDt.ExtendedProperties["Assembly"];
                }
                else
                {
                    lock (scompImgDt.ExtendedProperties)
                    {
                        if (scompImgDt.ExtendedProperties.ContainsKey("Assembly"))
                        {
                            asm = (Assembly)scompImgDt.ExtendedProperties["Assembly"];
                        }
                        else
                        {
                            // The IMG column holds the raw assembly image; the Assembly loaded
                            // from it is attached to the table, so a later call that receives the
                            // same table instance reuses it instead of loading again.
                            byte[] asmBuf = (byte[])scompImgDt.Rows[0]["IMG"];
                            asm = Assembly.Load(asmBuf);
                            scompImgDt.ExtendedProperties.Add("Assembly", asm);
                        }
                    }
                }
            }
            // On the database path this is never null, because failures throw above; on the
            // develop path it is the dictionary entry or the DLL that was just loaded.
            return asm;
        }
    }
}
