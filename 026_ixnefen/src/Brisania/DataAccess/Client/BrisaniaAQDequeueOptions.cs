/*
 * Holds the settings for a dequeue call as a mutable bag of values that a caller fills in before
 * use. Each property is a plain getter and setter; neither validates nor converts anything, and
 * each writes a trace entry first when Debug.TRACE is set. Fields that are never assigned keep
 * their type defaults: null strings and arrays, zero Wait, false ProviderSpecificType and the zero
 * value of each enum. Clone returns a shallow copy, so a clone and its source share the same
 * MessageId array.
 */
using System;
using System.Data.Common;
using System.Reflection;
using ixnefen;
using Brisania.DataAccess.Client;
using Brisania.DataAccess.Types;

namespace Brisania.DataAccess.Client
{
	public sealed class BrisaniaAQDequeueOptions : System.ICloneable
	{
		private string consumerName;
		private string correlation;
		private BrisaniaAQMessageDeliveryMode deliveryMode;
		private BrisaniaAQDequeueMode dequeueMode;
		/// <summary>
		/// Holds the reference the caller passed in, without copying it; Clone copies the reference
		/// too, so both objects point at one array.
		/// </summary>
		private byte[] messageId;
		private BrisaniaAQNavigationMode navigationMode;
		private bool providerSpecificType;
		private BrisaniaAQVisibilityMode visibility;
		/// <summary>
		/// Defaults to 0, and the setter takes any int, negative ones included, without a range
		/// check.
		/// </summary>
		private int wait;

		// Constructors
		public BrisaniaAQDequeueOptions()
		{
			// The log call runs only when the flag is on, so the reflection lookup of the method
			// name costs nothing otherwise.
			if (Debug.TRACE)
			{
				Debug.logMethod("Start Method ", this.GetType().Name, MethodBase.GetCurrentMethod().Name);
			}
		}

		// Public instance properties
		public string ConsumerName
		{
			get
			{
				if (Debug.TRACE)
				{
					Debug.logMethod("Start Property ", this.GetType().Name, MethodBase.GetCurrentMethod().Name);
				}

				return consumerName;
			}
			set
			{
				if (Debug.TRACE)
				{
					Debug.logMethod("Start Property ", this.GetType().Name, MethodBase.GetCurrentMethod().Name);
				}

				consumerName = value;
			}
		}

		public string Correlation
		{
			get
			{
				if (Debug.TRACE)
				{
					Debug.logMethod("Start Property ", this.GetType().Name, MethodBase.GetCurrentMethod().Name);
				}

				return correlation;
			}
			set
			{
				if (Debug.TRACE)
				{
					Debug.logMethod("Start Property ", this.GetType().Name, MethodBase.GetCurrentMethod().Name);
				}

				correlation = value;
			}
		}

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

		public BrisaniaAQDequeueMode DequeueMode
		{
			get
			{
				if (Debug.TRACE)
				{
					Debug.logMethod("Start Property ", this.GetType().Name, MethodBase.GetCurrentMethod().Name);
				}

				return dequeueMode;
			}
			set
			{
				if (Debug.TRACE)
				{
					Debug.logMethod("Start Property ", this.GetType().Name, MethodBase.GetCurrentMethod().Name);
				}

				dequeueMode = value;
			}
		}

		public byte[] MessageId
		{
			get
			{
				if (Debug.TRACE)
				{
					Debug.logMethod("Start Property ", this.GetType().Name, MethodBase.GetCurrentMethod().Name);
				}

				return messageId;
			}
			set
			{
				if (Debug.TRACE)
				{
					Debug.logMethod("Start Property ", this.GetType().Name, MethodBase.GetCurrentMethod().Name);
				}

				// Stores the caller's array as is, so later edits to its elements by the caller
				// show through this property.
				messageId = value;
			}
		}

		public BrisaniaAQNavigationMode NavigationMode
		{
			get
			{
				if (Debug.TRACE)
				{
					Debug.logMethod("Start Property ", this.GetType().Name, MethodBase.GetCurrentMethod().Name);
				}

				return navigationMode;
			}
			set
			{
				if (Debug.TRACE)
				{
					Debug.logMethod("Start Property ", this.GetType().Name, MethodBase.GetCurrentMethod().Name);
				}

				navigationMode = value;
			}
		}

		public bool ProviderSpecificType
		{
			get
			{
				if (Debug.TRACE)
				{
					Debug.logMethod("Start Property ", this.GetType().Name, MethodBase.GetCurrentMethod().Name);
				}

				return providerSpecificType;
			}
			set
			{
				if (Debug.TRACE)
				{
					Debug.logMethod("Start Property ", this.GetType().Name, MethodBase.GetCurrentMethod().Name);
				}

				providerSpecificType = value;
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

		public int Wait
		{
			get
			{
				if (Debug.TRACE)
				{
					Debug.logMethod("Start Property ", this.GetType().Name, MethodBase.GetCurrentMethod().Name);
				}

				return wait;
			}
			set
			{
				if (Debug.TRACE)
				{
					Debug.logMethod("Start Property ", this.GetType().Name, MethodBase.GetCurrentMethod().Name);
				}

				// Stored unchanged; any meaning for zero or negative values is left to the code
				// that reads it.
				wait = value;
			}
		}

		public object Clone()
		{
			// MemberwiseClone copies every field value: strings and the enum and bool values carry
			// over unchanged, while the messageId array is shared rather than duplicated. The
			// clone is made without a trace entry and without running the constructor.
			return MemberwiseClone();
		}
	}
}
