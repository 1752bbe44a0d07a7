/*
 * Holds the two settings for an enqueue call, delivery mode and visibility, behind getters and
 * setters that only log when Debug.TRACE is on and then read or store the field. Clone returns a
 * shallow copy of both values.
 */
using System;
using System.Data.Common;
using System.Reflection;
using ixnefen;
using Brisania.DataAccess.Client;
using Brisania.DataAccess.Types;

namespace Brisania.DataAccess.Client
{
	public sealed class BrisaniaAQEnqueueOptions : System.ICloneable
	{
		// Constructors
		public BrisaniaAQEnqueueOptions()
		{
			if (Debug.TRACE)
			{
				Debug.logMethod("Start Method ", this.GetType().Name, MethodBase.GetCurrentMethod().Name);
			}
		}

		// Public instance properties
		public BrisaniaAQMessageDeliveryMode DeliveryMode
		{
			get
			{
				if (Debug.TRACE)
				{
					Debug.logMethod("Start Property ", this.GetType().Name, MethodBase.GetCurrentMethod().Name);
				}

				return deliveryMode;
			}
			set
			{
				if (Debug.TRACE)
				{
					Debug.logMethod("Start Property ", this.GetType().Name, MethodBase.GetCurrentMethod().Name);
				}

				deliveryMode = value;
			}
		}

		public BrisaniaAQVisibilityMode Visibility
		{
			get
			{
				if (Debug.TRACE)
				{
					Debug.logMethod("Start Property ", this.GetType().Name, MethodBase.GetCurrentMethod().Name);
				}

				return visibility;
			}
			set
			{
				if (Debug.TRACE)
				{
					Debug.logMethod("Start Property ", this.GetType().Name, MethodBase.GetCurrentMethod().Name);
				}

				visibility = value;
			}
		}

		public object Clone()
		{
			// The fields declared below are copied as they stand, and the constructor is not run
			// for the copy.
			return this.MemberwiseClone();
		}

		/// <summary>
		/// Declared after the members that use them; until a setter runs, both hold their type's
		/// default value.
		/// </summary>
		private BrisaniaAQMessageDeliveryMode deliveryMode;
		private BrisaniaAQVisibilityMode visibility;
	}
}
