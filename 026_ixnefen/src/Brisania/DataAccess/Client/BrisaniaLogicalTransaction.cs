/*
 * Exposes a transaction's data source, user id and two three-state flags through get-only
 * properties that optionally trace and then return their fields. The two GetOutcome overloads log
 * their entry through the same ixnefen.Debug call when tracing is on.
 */
using System;
using System.Reflection;

namespace Brisania.DataAccess.Client
{

	public class BrisaniaLogicalTransaction : IDisposable
	{
		/// <summary>
		/// Committed and userCallCompleted are bool?, so null is a third state beside true and
		/// false; reading .Value on a null result throws InvalidOperationException, so callers
		/// should check HasValue first.
		/// </summary>
		private bool? committed;
		private string dataSource;
		private bool? userCallCompleted;
		private string userId;

		public bool? Committed
		{
			get
			{
				if (ixnefen.Debug.TRACE)
					ixnefen.Debug.logMethod("Start Property ", new object[] { GetType().Name, MethodBase.GetCurrentMethod().Name });
				return committed;
			}
		}
		public string DataSource
		{
			get
			{
				if (ixnefen.Debug.TRACE)
					ixnefen.Debug.logMethod("Start Property ", new object[] { GetType().Name, MethodBase.GetCurrentMethod().Name });
				return dataSource;
			}
		}
		public bool? UserCallCompleted
		{
			get
			{
				if (ixnefen.Debug.TRACE)
					ixnefen.Debug.logMethod("Start Property ", new object[] { GetType().Name, MethodBase.GetCurrentMethod().Name });
				return userCallCompleted;
			}
		}
		public string UserId
		{
			get
			{
				if (ixnefen.Debug.TRACE)
					ixnefen.Debug.logMethod("Start Property ", new object[] { GetType().Name, MethodBase.GetCurrentMethod().Name });
				return userId;
			}
		}
		public void Dispose()
		{

		}

		public void GetOutcome()
		{
			if (ixnefen.Debug.TRACE)
				ixnefen.Debug.logMethod("Start Method ", new object[] { GetType().Name, MethodBase.GetCurrentMethod().Name });
		}

		public void GetOutcome(string userid, string password, string dataSource)
		{
			if (ixnefen.Debug.TRACE)
				ixnefen.Debug.logMethod("Start Method ", new object[] { GetType().Name, MethodBase.GetCurrentMethod().Name });
		}
	}
}
