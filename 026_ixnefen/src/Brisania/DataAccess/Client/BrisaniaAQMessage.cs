/*
 * Describes one queue message: a payload plus the data that travels with it. Correlation, Delay,
 * ExceptionQueue, Expiration, Payload, Priority, Recipients and SenderId have setters that store
 * values unchanged. DeliveryMode, DequeueAttempts, EnqueueTime, MessageId, OriginalMessageId,
 * State and TransactionGroup have only getters, and no member of the class assigns their fields,
 * so they report type defaults unless something outside these members fills them in. Every
 * accessor writes a trace entry first when Debug.TRACE is set, and unlike the option classes this
 * one offers no Clone.
 */
using System;
using System.Data.Common;
using System.Reflection;
using ixnefen;
using Brisania.DataAccess.Client;
using Brisania.DataAccess.Types;

namespace Brisania.DataAccess.Client
{
	public sealed class BrisaniaAQMessage
	{
		private string correlation;
		private int delay;
		/// <summary>
		/// Has no setter here, unlike the enqueue and dequeue options, so it reads as the zero enum
		/// value unless it is assigned elsewhere.
		/// </summary>
		private BrisaniaAQMessageDeliveryMode deliveryMode;
		private int dequeueAttempts;
		/// <summary>
		/// Unassigned, this reads as default(DateTime), which is DateTime.MinValue.
		/// </summary>
		private DateTime enqueueTime;
		private string exceptionQueue;
		private int expiration;
		private byte[] messageId;
		private byte[] originalMessageId;
		/// <summary>
		/// Typed as object, so neither the constructor nor the setter restricts what kind of value
		/// is stored; null is accepted.
		/// </summary>
		private object payload;
		private int priority;
		/// <summary>
		/// Stored as the reference the caller passed in; the array is not copied and its entries
		/// are not checked for null.
		/// </summary>
		private BrisaniaAQAgent[] recipients;
		private BrisaniaAQAgent senderId;
		private BrisaniaAQMessageState state;
		private string transactionGroup;

		// Constructors
		public BrisaniaAQMessage()
		{
			// The parameterless form leaves Payload null until its setter is used.
			if (Debug.TRACE)
			{
				Debug.logMethod("Start Method ", this.GetType().Name, MethodBase.GetCurrentMethod().Name);
			}
		}

		public BrisaniaAQMessage(object payload)
		{
			if (Debug.TRACE)
			{
				Debug.logMethod("Start Method ", this.GetType().Name, MethodBase.GetCurrentMethod().Name);
			}

			// The assignment comes after the trace check, so the payload is stored whether or not
			// tracing is on.
			this.payload = payload;
		}

		// Public instance properties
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

		public int Delay
		{
			get
			{
				if (Debug.TRACE)
				{
					Debug.logMethod("Start Property ", this.GetType().Name, MethodBase.GetCurrentMethod().Name);
				}

				return delay;
			}
			set
			{
				if (Debug.TRACE)
				{
					Debug.logMethod("Start Property ", this.GetType().Name, MethodBase.GetCurrentMethod().Name);
				}

				// Stored unchanged with no range check, so zero, negative or very large values all
				// pass through.
				delay = value;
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
		}

		public int DequeueAttempts
		{
			get
			{
				if (Debug.TRACE)
				{
					Debug.logMethod("Start Property ", this.GetType().Name, MethodBase.GetCurrentMethod().Name);
				}

				return dequeueAttempts;
			}
		}

		public DateTime EnqueueTime
		{
			get
			{
				if (Debug.TRACE)
				{
					Debug.logMethod("Start Property ", this.GetType().Name, MethodBase.GetCurrentMethod().Name);
				}

				return enqueueTime;
			}
		}

		public string ExceptionQueue
		{
			get
			{
				if (Debug.TRACE)
				{
					Debug.logMethod("Start Property ", this.GetType().Name, MethodBase.GetCurrentMethod().Name);
				}

				return exceptionQueue;
			}
			set
			{
				if (Debug.TRACE)
				{
					Debug.logMethod("Start Property ", this.GetType().Name, MethodBase.GetCurrentMethod().Name);
				}

				exceptionQueue = value;
			}
		}

		public int Expiration
		{
			get
			{
				if (Debug.TRACE)
				{
					Debug.logMethod("Start Property ", this.GetType().Name, MethodBase.GetCurrentMethod().Name);
				}

				return expiration;
			}
			set
			{
				if (Debug.TRACE)
				{
					Debug.logMethod("Start Property ", this.GetType().Name, MethodBase.GetCurrentMethod().Name);
				}

				// Like Delay, any int is kept as given; any meaning for special values is left to
				// the code that reads it.
				expiration = value;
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

				// Returns the internal array itself, so a caller who changes its elements changes
				// what this message reports.
				return messageId;
			}
		}

		public byte[] OriginalMessageId
		{
			get
			{
				if (Debug.TRACE)
				{
					Debug.logMethod("Start Property ", this.GetType().Name, MethodBase.GetCurrentMethod().Name);
				}

				return originalMessageId;
			}
		}

		public object Payload
		{
			get
			{
				if (Debug.TRACE)
				{
					Debug.logMethod("Start Property ", this.GetType().Name, MethodBase.GetCurrentMethod().Name);
				}

				return payload;
			}
			set
			{
				if (Debug.TRACE)
				{
					Debug.logMethod("Start Property ", this.GetType().Name, MethodBase.GetCurrentMethod().Name);
				}

				payload = value;
			}
		}

		public int Priority
		{
			get
			{
				if (Debug.TRACE)
				{
					Debug.logMethod("Start Property ", this.GetType().Name, MethodBase.GetCurrentMethod().Name);
				}

				return priority;
			}
			set
			{
				if (Debug.TRACE)
				{
					Debug.logMethod("Start Property ", this.GetType().Name, MethodBase.GetCurrentMethod().Name);
				}

				// No bounds are applied; the value is kept exactly as the caller set it.
				priority = value;
			}
		}

		public BrisaniaAQAgent[] Recipients
		{
			get
			{
				if (Debug.TRACE)
				{
					Debug.logMethod("Start Property ", this.GetType().Name, MethodBase.GetCurrentMethod().Name);
				}

				return recipients;
			}
			set
			{
				if (Debug.TRACE)
				{
					Debug.logMethod("Start Property ", this.GetType().Name, MethodBase.GetCurrentMethod().Name);
				}

				// Replaces the whole array reference, and later changes the caller makes to that
				// array show through the getter.
				recipients = value;
			}
		}

		public BrisaniaAQAgent SenderId
		{
			get
			{
				if (Debug.TRACE)
				{
					Debug.logMethod("Start Property ", this.GetType().Name, MethodBase.GetCurrentMethod().Name);
				}

				return senderId;
			}
			set
			{
				if (Debug.TRACE)
				{
					Debug.logMethod("Start Property ", this.GetType().Name, MethodBase.GetCurrentMethod().Name);
				}

				// A single BrisaniaAQAgent reference; null is accepted and leaves the message with
				// no sender.
				senderId = value;
			}
		}

		public BrisaniaAQMessageState State
		{
			get
			{
				if (Debug.TRACE)
				{
					Debug.logMethod("Start Property ", this.GetType().Name, MethodBase.GetCurrentMethod().Name);
				}

				// Read-only, and with no setter in this class it stays at the enum's zero value
				// unless assigned elsewhere.
				return state;
			}
		}

		public string TransactionGroup
		{
			get
			{
				if (Debug.TRACE)
				{
					Debug.logMethod("Start Property ", this.GetType().Name, MethodBase.GetCurrentMethod().Name);
				}

				// Null unless assigned elsewhere, since nothing in this class sets the field.
				return transactionGroup;
			}
		}
	}
}
