/*
 * Passes notification details to handlers through five get-only properties: a DataTable of
 * details, an info value, resource names, a source and a type. Each getter logs its entry through
 * ixnefen.Debug when TRACE is on and then returns its field unchanged.
 */
using System;
using System.Data;
using System.Reflection;

namespace Brisania.DataAccess.Client
{
    public class BrisaniaNotificationEventArgs : EventArgs
    {
		private DataTable details;
		private BrisaniaNotificationInfo info;
		/// <summary>
		/// ResourceNames returns the stored array itself, not a copy, so a handler that changes an
		/// element changes it for every other reader of the same args object; Details shares its
		/// DataTable the same way.
		/// </summary>
		private string[] resourceNames;
		private BrisaniaNotificationSource source;
		private BrisaniaNotificationType type;

		public DataTable Details
		{
			get
			{
				if (ixnefen.Debug.TRACE)
					ixnefen.Debug.logMethod("Start Property ", new object[] { GetType().Name, MethodBase.GetCurrentMethod().Name });
				return details;
			}
		}
		public BrisaniaNotificationInfo Info
		{
			get
			{
				if (ixnefen.Debug.TRACE)
					ixnefen.Debug.logMethod("Start Property ", new object[] { GetType().Name, MethodBase.GetCurrentMethod().Name });
				return info;
			}
		}
		public string[] ResourceNames
		{
			get
			{
				if (ixnefen.Debug.TRACE)
					ixnefen.Debug.logMethod("Start Property ", new object[] { GetType().Name, MethodBase.GetCurrentMethod().Name });
				return resourceNames;
			}
		}
		public BrisaniaNotificationSource Source
		{
			get
			{
				if (ixnefen.Debug.TRACE)
					ixnefen.Debug.logMethod("Start Property ", new object[] { GetType().Name, MethodBase.GetCurrentMethod().Name });
				return source;
			}
		}
		public BrisaniaNotificationType Type
		{
			get
			{
				if (ixnefen.Debug.TRACE)
					ixnefen.Debug.logMethod("Start Property ", new object[] { GetType().Name, MethodBase.GetCurrentMethod().Name });
				return type;
			}
		}
    }
}
