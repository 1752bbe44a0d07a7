/*
 * Carries the details of an HA event to its handlers as nine read-only values: database domain
 * name, database name, host, instance, reason, service name, source, status and time. Each value
 * sits in a private field and is exposed by a get-only property that returns the field unchanged,
 * so reading one property never affects another and the properties can be read in any order. Every
 * getter first checks ixnefen.Debug.TRACE and, when it is on, logs its own entry before returning.
 */
using System;
using System.Reflection;

namespace Brisania.DataAccess.Client
{
    public sealed class BrisaniaHAEventArgs : EventArgs
    {
        /// <summary>
        /// None of the getters copies or transforms these fields, so string references come back
        /// exactly as stored.
        /// </summary>
        private string databaseDomainName;
        private string databaseName;
        private string hostName;
        private string instanceName;
        private string reason;
        private string serviceName;
        private BrisaniaHAEventSource source;
        private BrisaniaHAEventStatus status;
        /// <summary>
        /// DateTime is a struct, so Time never returns null; a field left at its default reads as
        /// DateTime.MinValue.
        /// </summary>
        private DateTime time;

        public string DatabaseDomainName
        {
            get
            {
                // Tracing runs before the return and only when TRACE is true; inside a getter
                // MethodBase.GetCurrentMethod().Name gives the accessor name, e.g.
                // get_DatabaseDomainName, and GetType().Name is always BrisaniaHAEventArgs because
                // the class is sealed.
                if (ixnefen.Debug.TRACE)
                    ixnefen.Debug.logMethod("Start Property ", new object[] { GetType().Name, MethodBase.GetCurrentMethod().Name });
                return databaseDomainName;
            }
        }

        public string DatabaseName
        {
            get
            {
                if (ixnefen.Debug.TRACE)
                    ixnefen.Debug.logMethod("Start Property ", new object[] { GetType().Name, MethodBase.GetCurrentMethod().Name });
                return databaseName;
            }
        }

        public string HostName
        {
            get
            {
                if (ixnefen.Debug.TRACE)
                    ixnefen.Debug.logMethod("Start Property ", new object[] { GetType().Name, MethodBase.GetCurrentMethod().Name });
                return hostName;
            }
        }

        public string InstanceName
        {
            get
            {
                if (ixnefen.Debug.TRACE)
                    ixnefen.Debug.logMethod("Start Property ", new object[] { GetType().Name, MethodBase.GetCurrentMethod().Name });
                return instanceName;
            }
        }

        public string Reason
        {
            get
            {
                if (ixnefen.Debug.TRACE)
                    ixnefen.Debug.logMethod("Start Property ", new object[] { GetType().Name, MethodBase.GetCurrentMethod().Name });
                return reason;
            }
        }

        public string ServiceName
        {
            get
            {
                if (ixnefen.Debug.TRACE)
                    ixnefen.Debug.logMethod("Start Property ", new object[] { GetType().Name, MethodBase.GetCurrentMethod().Name });
                return serviceName;
            }
        }

        public BrisaniaHAEventSource Source
        {
            get
            {
                if (ixnefen.Debug.TRACE)
                    ixnefen.Debug.logMethod("Start Property ", new object[] { GetType().Name, MethodBase.GetCurrentMethod().Name });
                return source;
            }
        }

        public BrisaniaHAEventStatus Status
        {
            get
            {
                if (ixnefen.Debug.TRACE)
                    ixnefen.Debug.logMethod("Start Property ", new object[] { GetType().Name, MethodBase.GetCurrentMethod().Name });
                return status;
            }
        }

        public DateTime Time
        {
            get
            {
                if (ixnefen.Debug.TRACE)
                    ixnefen.Debug.logMethod("Start Property ", new object[] { GetType().Name, MethodBase.GetCurrentMethod().Name });
                return time;
            }
        }
    }
}
