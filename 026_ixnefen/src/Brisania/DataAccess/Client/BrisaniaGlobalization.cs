/*
 * Holds a set of globalization settings as sixteen string fields and one bool, each exposed
 * through a read/write property that stores and returns the value unchanged. When
 * ixnefen.Debug.TRACE is set, every property accessor and static method first writes a trace entry
 * through ixnefen.Debug.logMethod. Clone produces a copy that callers can change without touching
 * the source. The static GetClientInfo and GetThreadInfo overloads that return a value hand back a
 * new instance whose fields are all at their defaults.
 */
using System;
using System.Globalization;
using System.Reflection;

namespace Brisania.DataAccess.Client
{
    /// <summary>
    /// Sealed, so GetType().Name inside the accessors always yields "BrisaniaGlobalization".
    /// </summary>
    public sealed class BrisaniaGlobalization : ICloneable, IDisposable
	{
		/// <summary>
		/// Every string field starts as null and stays null until its property setter runs, because
		/// no constructor or initializer assigns it.
		/// </summary>
		private string calendar;
		private string clientCharacterSet;
		private string comparison;
		private string currency;
		private string dateFormat;
		private string dateLanguage;
		private string dualCurrency;
		private string isoCurrency;
		private string language;
		private string lengthSemantics;
		/// <summary>
		/// As a bool this field starts as false, so the matching property reads false on any
		/// instance that has not set it.
		/// </summary>
		private bool nCharConversionException;
		private string numericCharacters;
		private string sort;
		private string territory;
		private string timeStampFormat;
		private string timeStampTZFormat;
		private string timeZone;

		/// <summary>
		/// Every property here follows the same two-step pattern of an optional trace entry
		/// followed by a plain field read or write. Nothing checks or normalizes the value, so
		/// null, empty or malformed strings are stored exactly as given.
		/// </summary>
		public string Calendar
		{
			get
			{
				// Testing TRACE first means the argument array and the reflection lookup are only
				// built when tracing is on. For this getter the entry carries the type name plus
				// the accessor name that MethodBase.GetCurrentMethod reports, which is
				// "get_Calendar".
				if (ixnefen.Debug.TRACE)
					ixnefen.Debug.logMethod("Start Property ", new object[] { GetType().Name, MethodBase.GetCurrentMethod().Name });
				return calendar;
			}
			set
			{
				// In a setter the reflected name has the "set_" prefix, so this entry logs
				// "set_Calendar" and can be told apart from a read.
				if (ixnefen.Debug.TRACE)
					ixnefen.Debug.logMethod("Start Property ", new object[] { GetType().Name, MethodBase.GetCurrentMethod().Name });
				// The new value replaces the old one with no change notification, and a later
				// Clone picks up whatever is stored at that moment.
				calendar = value;
			}
		}

		public string ClientCharacterSet
		{
			get
			{
				if (ixnefen.Debug.TRACE)
					ixnefen.Debug.logMethod("Start Property ", new object[] { GetType().Name, MethodBase.GetCurrentMethod().Name });
				return clientCharacterSet;
			}
			set
			{
				if (ixnefen.Debug.TRACE)
					ixnefen.Debug.logMethod("Start Property ", new object[] { GetType().Name, MethodBase.GetCurrentMethod().Name });
				clientCharacterSet = value;
			}
		}

		public string Comparison
		{
			get
			{
				if (ixnefen.Debug.TRACE)
					ixnefen.Debug.logMethod("Start Property ", new object[] { GetType().Name, MethodBase.GetCurrentMethod().Name });
				return comparison;
			}
			set
			{
				if (ixnefen.Debug.TRACE)
					ixnefen.Debug.logMethod("Start Property ", new object[] { GetType().Name, MethodBase.GetCurrentMethod().Name });
				comparison = value;
			}
		}

		public string Currency
		{
			get
			{
				if (ixnefen.Debug.TRACE)
					ixnefen.Debug.logMethod("Start Property ", new object[] { GetType().Name, MethodBase.GetCurrentMethod().Name });
				return currency;
			}
			set
			{
				if (ixnefen.Debug.TRACE)
					ixnefen.Debug.logMethod("Start Property ", new object[] { GetType().Name, MethodBase.GetCurrentMethod().Name });
				currency = value;
			}
		}

		public string DateFormat
		{
			get
			{
				if (ixnefen.Debug.TRACE)
					ixnefen.Debug.logMethod("Start Property ", new object[] { GetType().Name, MethodBase.GetCurrentMethod().Name });
				return dateFormat;
			}
			set
			{
				if (ixnefen.Debug.TRACE)
					ixnefen.Debug.logMethod("Start Property ", new object[] { GetType().Name, MethodBase.GetCurrentMethod().Name });
				dateFormat = value;
			}
		}

		public string DateLanguage
		{
			get
			{
				if (ixnefen.Debug.TRACE)
					ixnefen.Debug.logMethod("Start Property ", new object[] { GetType().Name, MethodBase.GetCurrentMethod().Name });
				return dateLanguage;
			}
			set
			{
				if (ixnefen.Debug.TRACE)
					ixnefen.Debug.logMethod("Start Property ", new object[] { GetType().Name, MethodBase.GetCurrentMethod().Name });
				dateLanguage = value;
			}
		}

		public string DualCurrency
		{
			get
			{
				if (ixnefen.Debug.TRACE)
					ixnefen.Debug.logMethod("Start Property ", new object[] { GetType().Name, MethodBase.GetCurrentMethod().Name });
				return dualCurrency;
			}
			set
			{
				if (ixnefen.Debug.TRACE)
					ixnefen.Debug.logMethod("Start Property ", new object[] { GetType().Name, MethodBase.GetCurrentMethod().Name });
				dualCurrency = value;
			}
		}

		public string ISOCurrency
		{
			get
			{
				if (ixnefen.Debug.TRACE)
					ixnefen.Debug.logMethod("Start Property ", new object[] { GetType().Name, MethodBase.GetCurrentMethod().Name });
				return isoCurrency;
			}
			set
			{
				if (ixnefen.Debug.TRACE)
					ixnefen.Debug.logMethod("Start Property ", new object[] { GetType().Name, MethodBase.GetCurrentMethod().Name });
				isoCurrency = value;
			}
		}

		public string Language
		{
			get
			{
				if (ixnefen.Debug.TRACE)
					ixnefen.Debug.logMethod("Start Property ", new object[] { GetType().Name, MethodBase.GetCurrentMethod().Name });
				return language;
			}
			set
			{
				if (ixnefen.Debug.TRACE)
					ixnefen.Debug.logMethod("Start Property ", new object[] { GetType().Name, MethodBase.GetCurrentMethod().Name });
				language = value;
			}
		}

		public string LengthSemantics
		{
			get
			{
				if (ixnefen.Debug.TRACE)
					ixnefen.Debug.logMethod("Start Property ", new object[] { GetType().Name, MethodBase.GetCurrentMethod().Name });
				return lengthSemantics;
			}
			set
			{
				if (ixnefen.Debug.TRACE)
					ixnefen.Debug.logMethod("Start Property ", new object[] { GetType().Name, MethodBase.GetCurrentMethod().Name });
				lengthSemantics = value;
			}
		}

		/// <summary>
		/// Unlike the other properties, this one holds a bool and not a string. Reading it on a
		/// fresh instance returns false.
		/// </summary>
		public bool NCharConversionException
		{
			get
			{
				// The same trace pattern applies here, so a read logs
				// "get_NCharConversionException".
				if (ixnefen.Debug.TRACE)
					ixnefen.Debug.logMethod("Start Property ", new object[] { GetType().Name, MethodBase.GetCurrentMethod().Name });
				return nCharConversionException;
			}
			set
			{
				if (ixnefen.Debug.TRACE)
					ixnefen.Debug.logMethod("Start Property ", new object[] { GetType().Name, MethodBase.GetCurrentMethod().Name });
				nCharConversionException = value;
			}
		}

		public string NumericCharacters
		{
			get
			{
				if (ixnefen.Debug.TRACE)
					ixnefen.Debug.logMethod("Start Property ", new object[] { GetType().Name, MethodBase.GetCurrentMethod().Name });
				return numericCharacters;
			}
			set
			{
				if (ixnefen.Debug.TRACE)
					ixnefen.Debug.logMethod("Start Property ", new object[] { GetType().Name, MethodBase.GetCurrentMethod().Name });
				numericCharacters = value;
			}
		}

		public string Sort
		{
			get
			{
				if (ixnefen.Debug.TRACE)
					ixnefen.Debug.logMethod("Start Property ", new object[] { GetType().Name, MethodBase.GetCurrentMethod().Name });
				return sort;
			}
			set
			{
				if (ixnefen.Debug.TRACE)
					ixnefen.Debug.logMethod("Start Property ", new object[] { GetType().Name, MethodBase.GetCurrentMethod().Name });
				sort = value;
			}
		}

		public string Territory
		{
			get
			{
				if (ixnefen.Debug.TRACE)
					ixnefen.Debug.logMethod("Start Property ", new object[] { GetType().Name, MethodBase.GetCurrentMethod().Name });
				return territory;
			}
			set
			{
				if (ixnefen.Debug.TRACE)
					ixnefen.Debug.logMethod("Start Property ", new object[] { GetType().Name, MethodBase.GetCurrentMethod().Name });
				territory = value;
			}
		}

		public string TimeStampFormat
		{
			get
			{
				if (ixnefen.Debug.TRACE)
					ixnefen.Debug.logMethod("Start Property ", new object[] { GetType().Name, MethodBase.GetCurrentMethod().Name });
				return timeStampFormat;
			}
			set
			{
				if (ixnefen.Debug.TRACE)
					ixnefen.Debug.logMethod("Start Property ", new object[] { GetType().Name, MethodBase.GetCurrentMethod().Name });
				timeStampFormat = value;
			}
		}

		public string TimeStampTZFormat
		{
			get
			{
				if (ixnefen.Debug.TRACE)
					ixnefen.Debug.logMethod("Start Property ", new object[] { GetType().Name, MethodBase.GetCurrentMethod().Name });
				return timeStampTZFormat;
			}
			set
			{
				if (ixnefen.Debug.TRACE)
					ixnefen.Debug.logMethod("Start Property ", new object[] { GetType().Name, MethodBase.GetCurrentMethod().Name });
				timeStampTZFormat = value;
			}
		}

		/// <summary>
		/// This is the last of the settings properties. Like the others, it stores a string as-is
		/// and does not turn it into a TimeZoneInfo or any other time-zone object.
		/// </summary>
		public string TimeZone
		{
			get
			{
				if (ixnefen.Debug.TRACE)
					ixnefen.Debug.logMethod("Start Property ", new object[] { GetType().Name, MethodBase.GetCurrentMethod().Name });
				return timeZone;
			}
			set
			{
				if (ixnefen.Debug.TRACE)
					ixnefen.Debug.logMethod("Start Property ", new object[] { GetType().Name, MethodBase.GetCurrentMethod().Name });
				timeZone = value;
			}
		}

		/// <summary>
		/// MemberwiseClone copies each field. The fields are immutable strings and a bool, so
		/// setting a property on the copy leaves the original unchanged. The result is typed
		/// object, so callers cast it back to BrisaniaGlobalization. Unlike the properties, this
		/// method writes no trace entry.
		/// </summary>
		public object Clone()
        {
            return MemberwiseClone();
        }

		public void Dispose()
		{
			
		}

        /// <summary>
        /// A static method has no instance to call GetType on, so the trace entry takes the class
        /// name from DeclaringType instead.
        /// </summary>
        public static BrisaniaGlobalization GetClientInfo()
        {	
			if (ixnefen.Debug.TRACE)
				ixnefen.Debug.logMethod("Start Method ", new object[] { MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name });
			// A new instance is built on each call, so two calls return distinct objects with
			// every string null and the bool false.
			return new BrisaniaGlobalization();
        }

        public static void GetClientInfo(BrisaniaGlobalization oraGlob)
        {
			if (ixnefen.Debug.TRACE)
				ixnefen.Debug.logMethod("Start Method ", new object[] { MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name });
        }

        /// <summary>
        /// This works the same way as the value-returning GetClientInfo: it writes the same kind of
        /// trace entry and returns a fresh instance with default fields.
        /// </summary>
        public static BrisaniaGlobalization GetThreadInfo()
        {
			if (ixnefen.Debug.TRACE)
				ixnefen.Debug.logMethod("Start Method ", new object[] { MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name });
           // Changing the returned object affects only that object, because each call creates its
           // own instance.
           return new BrisaniaGlobalization();
        }

        public static void GetThreadInfo(BrisaniaGlobalization oraGlob)
        {
			if (ixnefen.Debug.TRACE)
				ixnefen.Debug.logMethod("Start Method ", new object[] { MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name });
        }

        public static void SetThreadInfo(BrisaniaGlobalization oraGlob)
        {
			if (ixnefen.Debug.TRACE)
				ixnefen.Debug.logMethod("Start Method ", new object[] { MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name });
        }
    }
}
