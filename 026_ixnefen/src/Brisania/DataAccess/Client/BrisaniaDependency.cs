/*
 * Models a change-notification registration for Brisania commands, with read-only getters for data
 * source, change flag, id, enabled state, registered query IDs and resources, and user name, plus
 * a static Port shared by every instance. Every constructor and method only writes a trace entry
 * when Debug.TRACE is set and ignores its arguments, so instance fields keep their language
 * defaults: null for strings, lists and rowid info, false for flags. QueryBasedNotification and
 * RowidInfo are the only instance values callers can set.
 */
using System.Reflection;
using System.Collections;
using ixnefen;

namespace Brisania.DataAccess.Client
{
    public class BrisaniaDependency
    {
        private string dataSource;
        private bool hasChanges;
        private string id;
        private bool isEnabled;
        /// <summary>
        /// Static, so one value serves every BrisaniaDependency in the process, and a set through
        /// Port changes what all instances see.
        /// </summary>
        private static int port;
        private bool queryBasedNotification;
        private System.Collections.ArrayList registeredQueryIDs;
        private System.Collections.ArrayList registeredResources;
        private BrisaniaRowidInfo rowidInfo;
        private string userName;

        public BrisaniaDependency()
        {
            if (Debug.TRACE)
            {
                Debug.logMethod("Start Method ", GetType().Name, MethodBase.GetCurrentMethod().Name);
            }
        }
        /// <summary>
        /// The command is neither stored nor inspected, so this builds the same state as the
        /// parameterless constructor.
        /// </summary>
        public BrisaniaDependency(BrisaniaCommand cmd)
        {
            if (Debug.TRACE)
            {
                Debug.logMethod("Start Method ", GetType().Name, MethodBase.GetCurrentMethod().Name);
            }
        }
        /// <summary>
        /// None of the four arguments is stored, so the notify-once flag, timeout and persistence
        /// choice have no effect on the object built here.
        /// </summary>
        public BrisaniaDependency(BrisaniaCommand cmd, bool isNotifiedOnce, long timeout, bool isPersistent)
        {
            if (Debug.TRACE)
            {
                Debug.logMethod("Start Method ", GetType().Name, MethodBase.GetCurrentMethod().Name);
            }
        }

        public string DataSource
        {
            get
            {
                if (Debug.TRACE)
                {
                    Debug.logMethod("Start Property ", GetType().Name, MethodBase.GetCurrentMethod().Name);
                }
                return this.dataSource;
            }
        }
        public bool HasChanges
        {
            get
            {
                if (Debug.TRACE)
                {
                    Debug.logMethod("Start Property ", GetType().Name, MethodBase.GetCurrentMethod().Name);
                }
                return this.hasChanges;
            }
        }
        public string Id
        {
            get
            {
                if (Debug.TRACE)
                {
                    Debug.logMethod("Start Property ", GetType().Name, MethodBase.GetCurrentMethod().Name);
                }
                return this.id;
            }
        }
        public bool IsEnabled
        {
            get
            {
                if (Debug.TRACE)
                {
                    Debug.logMethod("Start Property ", GetType().Name, MethodBase.GetCurrentMethod().Name);
                }
                return this.isEnabled;
            }
        }
        /// <summary>
        /// A static member has no instance to call GetType on, so the trace takes the type name
        /// from the current method's declaring type.
        /// </summary>
        public static int Port
        {
            get
            {
                if (Debug.TRACE)
                {
                    Debug.logMethod("Start Property ", MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name);
                }
                return port;
            }
            set
            {
                if (Debug.TRACE)
                {
                    Debug.logMethod("Start Property ", MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name);
                }
                port = value;
            }
        }
        public bool QueryBasedNotification
        {
            get
            {
                if (Debug.TRACE)
                {
                    Debug.logMethod("Start Property ", GetType().Name, MethodBase.GetCurrentMethod().Name);
                }
                return queryBasedNotification;
            }
            set
            {
                if (Debug.TRACE)
                {
                    Debug.logMethod("Start Property ", GetType().Name, MethodBase.GetCurrentMethod().Name);
                }
                queryBasedNotification = value;
            }
        }
        /// <summary>
        /// Returns the field itself, so callers share the list rather than getting a copy; no code
        /// in this class creates it, so it reads null.
        /// </summary>
        public System.Collections.ArrayList RegisteredQueryIDs
        {
            get
            {
                if (Debug.TRACE)
                {
                    Debug.logMethod("Start Property ", GetType().Name, MethodBase.GetCurrentMethod().Name);
                }
                return registeredQueryIDs;
            }
        }
        public System.Collections.ArrayList RegisteredResources
        {
            get
            {
                if (Debug.TRACE)
                {
                    Debug.logMethod("Start Property ", GetType().Name, MethodBase.GetCurrentMethod().Name);
                }
                return registeredResources;
            }
        }
        public BrisaniaRowidInfo RowidInfo 
        {
            get
            {
                if (Debug.TRACE)
                {
                    Debug.logMethod("Start Property ", GetType().Name, MethodBase.GetCurrentMethod().Name);
                }
                return rowidInfo;
            }
            set
            {
                if (Debug.TRACE)
                {
                    Debug.logMethod("Start Property ", GetType().Name, MethodBase.GetCurrentMethod().Name);
                }
                rowidInfo = value;
            }
        }
        public string UserName
        {
            get
            {
                if (Debug.TRACE)
                {
                    Debug.logMethod("Start Property ", GetType().Name, MethodBase.GetCurrentMethod().Name);
                }
                return this.userName;
            }
        }

        /// <summary>
        /// No member of this class invokes the handlers attached here; FiredEvent does not raise
        /// it.
        /// </summary>
        public event OnChangeEventHandler OnChange;


        /// <summary>
        /// The command is not recorded, so RegisteredQueryIDs and RegisteredResources do not
        /// change.
        /// </summary>
        public void AddCommandDependency(BrisaniaCommand cmd)
        {
            if (Debug.TRACE)
            {
                Debug.logMethod("Start Method ", GetType().Name, MethodBase.GetCurrentMethod().Name);
            }
        }

        public void FiredEvent(BrisaniaNotificationEventArgs e)
        {
            if (Debug.TRACE)
            {
                Debug.logMethod("Start Method ", GetType().Name, MethodBase.GetCurrentMethod().Name);
            }
        }

        /// <summary>
        /// The guid is not used for any lookup: each call returns a new default instance, so two
        /// calls with the same guid give two distinct objects.
        /// </summary>
        public static BrisaniaDependency GetBrisaniaDependency(string guid)
        {
            if (Debug.TRACE)
            {
                Debug.logMethod("Start Method ", MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name);
            }
            return new BrisaniaDependency();
        }

        /// <summary>
        /// Only traces; the connection is not touched and no registration state changes.
        /// </summary>
        public void RemoveRegistration(BrisaniaConnection conn)
        {
            if (Debug.TRACE)
            {
                Debug.logMethod("Start Method ", MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name);
            }
        }
    }
}
