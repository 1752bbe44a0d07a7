/*
 * Carries a failover event and failover type to event handlers. Both are read-only and no member
 * of this class assigns them, so each getter returns its enum's zero value. The getters only add a
 * trace entry when Debug.TRACE is on.
 */
using System;
using System.Reflection;
using ixnefen;

namespace Brisania.DataAccess.Client
{
    public sealed class BrisaniaFailoverEventArgs : EventArgs
    {
        private FailoverEvent failoverEvent;
        private FailoverType failoverType;

        public FailoverEvent FailoverEvent
        {
            get
            {
                if (Debug.TRACE == true)
                {
                    Debug.logMethod("Start Property ", GetType().Name, MethodBase.GetCurrentMethod().Name);
                }
                return failoverEvent;
            }
        }

        public FailoverType FailoverType
        {
            get
            {
                if (Debug.TRACE == true)
                {
                    Debug.logMethod("Start Property ", GetType().Name, MethodBase.GetCurrentMethod().Name);
                }
                return failoverType;
            }
        }
    }

}
