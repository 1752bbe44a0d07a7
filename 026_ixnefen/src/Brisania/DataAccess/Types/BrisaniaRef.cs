/*
 * Defines a reference value tied to a BrisaniaConnection, with members for reading, locking,
 * updating, flushing and deleting the object it points to. Every constructor, property getter and
 * method follows one pattern: when Debug.TRACE is set, it reports entry through Debug.logMethod
 * with a prefix, the runtime type name and the current method name. It then returns a fixed value
 * or nothing. The class declares no instance fields, so calls need no set order and no result
 * depends on the constructor arguments.
 */
using System;
using System.Reflection;
using ixnefen;
using Brisania.DataAccess.Client;

namespace Brisania.DataAccess.Types
{
    /// <summary>
    /// Deriving from MarshalByRefObject means code in another AppDomain reaches an instance through
    /// a proxy rather than receiving a copy.
    /// </summary>
    public sealed class BrisaniaRef : MarshalByRefObject, IDisposable, ICloneable, INullable
    {
        /// <summary>
        /// Created once when the type initializes and shared by every caller, so anything that uses
        /// this instance sees the same object.
        /// </summary>
        public static readonly BrisaniaRef Null = new BrisaniaRef(null, (string)null);

        /// <summary>
        /// The connection and hex string are not stored, so building a reference from them has no
        /// effect beyond the optional trace entry.
        /// </summary>
        public BrisaniaRef(BrisaniaConnection con, string hexStr)
        {
            // Checking the flag first means the reflection lookup through GetCurrentMethod only
            // runs when tracing is on; every member below repeats this guard for the same reason.
            if (Debug.TRACE)
            {
                Debug.logMethod("Start Method ", this.GetType().Name, MethodInfo.GetCurrentMethod().Name);
            }
        }

        /// <summary>
        /// Like the two-argument constructor, it keeps none of its arguments.
        /// </summary>
        public BrisaniaRef(BrisaniaConnection con, string udtTypeName, string objTabName)
        {
            if (Debug.TRACE)
            {
                Debug.logMethod("Start Method ", this.GetType().Name, MethodInfo.GetCurrentMethod().Name);
            }
        }

        /// <summary>
        /// Inside a getter the current method name is the accessor's name, so tracing this property
        /// logs "Start Property ", "BrisaniaRef" and "get_Connection".
        /// </summary>
        public BrisaniaConnection Connection
        {
            get
            {
                if (Debug.TRACE)
                {
                    Debug.logMethod("Start Property ", this.GetType().Name, MethodInfo.GetCurrentMethod().Name);
                }

                return null; // stub
            }
        }

        /// <summary>
        /// The trace entry for this getter is written with the "Start Method " prefix, not "Start
        /// Property ".
        /// </summary>
        public Boolean HasChanges
        {
            get
            {
                if (Debug.TRACE)
                {
                    Debug.logMethod("Start Method ", this.GetType().Name, MethodInfo.GetCurrentMethod().Name);
                }

                return false; // stub
            }
        }

        public Boolean IsLocked
        {
            get
            {
                if (Debug.TRACE)
                {
                    Debug.logMethod("Start Property ", this.GetType().Name, MethodInfo.GetCurrentMethod().Name);
                }

                return false; // stub
            }
        }

        /// <summary>
        /// Returns false for every instance, including the shared Null one.
        /// </summary>
        public Boolean IsNull
        {
            get
            {
                if (Debug.TRACE)
                {
                    Debug.logMethod("Start Property ", this.GetType().Name, MethodInfo.GetCurrentMethod().Name);
                }

                return false; // stub
            }
        }

        public string ObjectTableName
        {
            get
            {
                if (Debug.TRACE)
                {
                    Debug.logMethod("Start Property ", this.GetType().Name, MethodInfo.GetCurrentMethod().Name);
                }

                return null; // stub
            }
        }

        public string Value
        {
            get
            {
                if (Debug.TRACE)
                {
                    Debug.logMethod("Start Property ", this.GetType().Name, MethodInfo.GetCurrentMethod().Name);
                }

                return null; // stub
            }
        }

        /// <summary>
        /// The result is a new plain Object, not a BrisaniaRef.
        /// </summary>
        public Object Clone()
        {
            if (Debug.TRACE)
            {
                Debug.logMethod("Start Method ", this.GetType().Name, MethodInfo.GetCurrentMethod().Name);
            }

            return new Object(); // stub
        }

        public void Delete(Boolean bFlush)
        {
            if (Debug.TRACE)
            {
                Debug.logMethod("Start Method ", this.GetType().Name, MethodInfo.GetCurrentMethod().Name);
            }
        }

        public void Dispose()
        {
            if (Debug.TRACE)
            {
                Debug.logMethod("Start Method ", this.GetType().Name, MethodInfo.GetCurrentMethod().Name);
            }
        }

        public void Flush()
        {
            if (Debug.TRACE)
            {
                Debug.logMethod("Start Method ", this.GetType().Name, MethodInfo.GetCurrentMethod().Name);
            }
        }

        /// <summary>
        /// Both overloads log the same method name, "GetCustomObject", so a trace cannot tell which
        /// one ran.
        /// </summary>
        public Object GetCustomObject(BrisaniaUdtFetchOption fetchOption)
        {
            if (Debug.TRACE)
            {
                Debug.logMethod("Start Method ", this.GetType().Name, MethodInfo.GetCurrentMethod().Name);
            }

            return new Object(); // stub
        }

        /// <summary>
        /// The depthLevel argument is not read.
        /// </summary>
        public Object GetCustomObject(BrisaniaUdtFetchOption fetchOption, int depthLevel)
        {
            if (Debug.TRACE)
            {
                Debug.logMethod("Start Method ", this.GetType().Name, MethodInfo.GetCurrentMethod().Name);
            }

            return new Object(); // stub
        }

        /// <summary>
        /// Both overloads log "GetCustomObjectForUpdate", and neither reads bWait or depthLevel.
        /// </summary>
        public Object GetCustomObjectForUpdate(Boolean bWait)
        {
            if (Debug.TRACE)
            {
                Debug.logMethod("Start Method ", this.GetType().Name, MethodInfo.GetCurrentMethod().Name);
            }

            return new Object(); // stub
        }

        public Object GetCustomObjectForUpdate(Boolean bWait, int depthLevel)
        {
            if (Debug.TRACE)
            {
                Debug.logMethod("Start Method ", this.GetType().Name, MethodInfo.GetCurrentMethod().Name);
            }

            return new Object(); // stub
        }

        /// <summary>
        /// Returns false for any argument, including a null argument or this instance itself.
        /// </summary>
        public Boolean IsEqual(BrisaniaRef oraRef)
        {
            if (Debug.TRACE)
            {
                Debug.logMethod("Start Method ", this.GetType().Name, MethodInfo.GetCurrentMethod().Name);
            }

            return false;
        }

        /// <summary>
        /// Returns false whether wait is true or false.
        /// </summary>
        public Boolean Lock(Boolean wait)
        {
            if (Debug.TRACE)
            {
                Debug.logMethod("Start Method ", this.GetType().Name, MethodInfo.GetCurrentMethod().Name);
            }

            return false;
        }

        /// <summary>
        /// Neither customObject nor bFlush is read, so the call only traces.
        /// </summary>
        public void Update(Object customObject, Boolean bFlush)
        {
            if (Debug.TRACE)
            {
                Debug.logMethod("Start Method ", this.GetType().Name, MethodInfo.GetCurrentMethod().Name);
            }
        }
    }
}
