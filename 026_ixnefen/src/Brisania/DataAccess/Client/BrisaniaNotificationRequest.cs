/*
 * Holds the settings of a notification request in six read-write properties covering grouping
 * interval, grouping on or off, grouping type, notify-once, persistence and timeout. Every
 * accessor, getter or setter, logs its entry when ixnefen.Debug.TRACE is on and then reads or
 * writes its field directly, storing each value exactly as given. The properties are independent:
 * setting one never changes another, so they can be set in any order.
 */
using System.Reflection;

namespace Brisania.DataAccess.Client
{
    public class BrisaniaNotificationRequest
    {
		/// <summary>
		/// Without initializers these fields start at their defaults: zero for the interval and the
		/// timeout, false for the three flags.
		/// </summary>
		private int groupingInterval;
		private bool groupingNotificationEnabled;
		private BrisaniaAQNotificationGroupingType groupingType;
		private bool isNotifiedOnce;
		private bool isPersistent;
		private long timeout;

		public int GroupingInterval
		{
			get
			{
				if (ixnefen.Debug.TRACE)
					ixnefen.Debug.logMethod("Start Property ", new object[] { GetType().Name, MethodBase.GetCurrentMethod().Name });
				return groupingInterval;
			}
			set
			{
				// In a setter MethodBase.GetCurrentMethod().Name yields the set_ accessor name,
				// e.g. set_GroupingInterval, so the trace tells reads and writes apart.
				if (ixnefen.Debug.TRACE)
					ixnefen.Debug.logMethod("Start Property ", new object[] { GetType().Name, MethodBase.GetCurrentMethod().Name });
				groupingInterval = value;
			}
		}
		public bool GroupingNotificationEnabled
		{
			get
			{
				if (ixnefen.Debug.TRACE)
					ixnefen.Debug.logMethod("Start Property ", new object[] { GetType().Name, MethodBase.GetCurrentMethod().Name });
				return groupingNotificationEnabled;
			}
			set
			{
				if (ixnefen.Debug.TRACE)
					ixnefen.Debug.logMethod("Start Property ", new object[] { GetType().Name, MethodBase.GetCurrentMethod().Name });
				groupingNotificationEnabled = value;
			}
		}
		public BrisaniaAQNotificationGroupingType GroupingType
		{
			get
			{
				if (ixnefen.Debug.TRACE)
					ixnefen.Debug.logMethod("Start Property ", new object[] { GetType().Name, MethodBase.GetCurrentMethod().Name });
				return groupingType;
			}
			set
			{
				if (ixnefen.Debug.TRACE)
					ixnefen.Debug.logMethod("Start Property ", new object[] { GetType().Name, MethodBase.GetCurrentMethod().Name });
				groupingType = value;
			}
		}
		public bool IsNotifiedOnce
		{
			get
			{
				if (ixnefen.Debug.TRACE)
					ixnefen.Debug.logMethod("Start Property ", new object[] { GetType().Name, MethodBase.GetCurrentMethod().Name });
				return isNotifiedOnce;
			}
			set
			{
				if (ixnefen.Debug.TRACE)
					ixnefen.Debug.logMethod("Start Property ", new object[] { GetType().Name, MethodBase.GetCurrentMethod().Name });
				isNotifiedOnce = value;
			}
		}
		public bool IsPersistent
		{
			get
			{
				if (ixnefen.Debug.TRACE)
					ixnefen.Debug.logMethod("Start Property ", new object[] { GetType().Name, MethodBase.GetCurrentMethod().Name });
				return isPersistent;
			}
			set
			{
				if (ixnefen.Debug.TRACE)
					ixnefen.Debug.logMethod("Start Property ", new object[] { GetType().Name, MethodBase.GetCurrentMethod().Name });
				isPersistent = value;
			}
		}
		public long Timeout
		{
			get
			{
				if (ixnefen.Debug.TRACE)
					ixnefen.Debug.logMethod("Start Property ", new object[] { GetType().Name, MethodBase.GetCurrentMethod().Name });
				return timeout;
			}
			// Timeout is a long and is stored without conversion, so a read returns the last value
			// written, e.g. set 30 then get 30.
			set
			{
				if (ixnefen.Debug.TRACE)
					ixnefen.Debug.logMethod("Start Property ", new object[] { GetType().Name, MethodBase.GetCurrentMethod().Name });
				timeout = value;
			}
		}
    }
}
