/*
 * Holds one nullable timestamp-with-time-zone value: a DateTime, a broken-out copy of its calendar
 * and sub-second parts, and the UTC offset kept as text. Each constructor assigns every field
 * once, and the fields are never changed afterwards. When no zone is given, the text is the
 * machine's current UTC offset. When a zone string is given and it contains a plus sign, its first
 * character is dropped. Equality reads the DateTime, the null flag and the zone text; hashing and
 * text output read only the DateTime. The component fields are only handed back through read-only
 * properties. Every traced member passes its name and arguments to ixnefen.Debug.logMethod only
 * when ixnefen.Debug.TRACE is set.
 */
using System;
using System.Xml;
using System.Reflection;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Resources;


namespace Brisania.DataAccess.Types
{
	/// <summary>
	/// Serializable lets binary formatters copy every field, including binData and the broken-out
	/// components. XmlSchemaProvider names the static GetXsdType method, which XmlSerializer finds
	/// by reflection when it needs a schema type for this struct.
	/// </summary>
	[Serializable()]
	[XmlSchemaProvider("GetXsdType")]
	public struct BrisaniaTimeStampTZ : IComparable, INullable, System.Xml.Serialization.IXmlSerializable
	{
		#region Public Fields

		/// <summary>
		/// Both limits go through the DateTime constructor, so their components mirror
		/// DateTime.MaxValue and DateTime.MinValue. Their zone text is the local offset read when
		/// the type is first initialised, not a fixed value.
		/// </summary>
		public static readonly BrisaniaTimeStampTZ MaxValue = new BrisaniaTimeStampTZ(DateTime.MaxValue);
		public static readonly BrisaniaTimeStampTZ MinValue = new BrisaniaTimeStampTZ(DateTime.MinValue);
		/// <summary>
		/// Null is the instance here whose isNull flag is set. It starts from the parameterless
		/// struct, so its value is DateTime.MinValue and its timeZone and binData are null, not
		/// text and an empty array as the constructors leave them.
		/// </summary>
		public static readonly BrisaniaTimeStampTZ Null = CreateNull();

		/// <summary>
		/// A helper is needed because none of the constructors set isNull to true.
		/// default(BrisaniaTimeStampTZ) differs from the result only in that flag, and the ==
		/// operator compares the flag, so the two are not equal.
		/// </summary>
		private static BrisaniaTimeStampTZ CreateNull()
		{
			BrisaniaTimeStampTZ result = new BrisaniaTimeStampTZ();
			result.isNull = true;
			return result;
		}

		#endregion
		#region Private Members

		/// <summary>
		/// Every constructor except the byte[] one sets this to a new empty array. The byte[]
		/// constructor stores the caller's array reference itself, so later writes to that array
		/// show through BinData.
		/// </summary>
		private byte[] binData;
		/// <summary>
		/// This DateTime is what ==, GetHashCode, ToString and ToUniversalTime read. The component
		/// fields beside it are taken at construction and are never refreshed from it.
		/// </summary>
		private DateTime value;
		// Extra Properties
		private int year, month, day, hour, minute, second, nanosecond;
		/// <summary>
		/// A double so the constructors taking a double millisecond can keep a fraction such as
		/// 12.5. value only receives the truncated 12.
		/// </summary>
		private double millisecond;
		/// <summary>
		/// Compared by ordinal string equality in ==, so "09:00:00" and "09:00" count as different
		/// zones even though they name the same offset.
		/// </summary>
		private string timeZone;
		/// <summary>
		/// False from every constructor. Only the Null field, copies of it, and anything else that
		/// writes the field directly carry true.
		/// </summary>
		private bool isNull;

		#endregion
		#region Constructors

		// Constructor that has byte[]
		public BrisaniaTimeStampTZ(byte[] binData)
		{
			this.binData = binData;
			this.day = 0;
			this.hour = 0;
			this.isNull = false;
			this.millisecond = 0;
			this.minute = 0;
			this.month = 0;
			this.nanosecond = 0;
			this.second = 0;
			this.timeZone = System.TimeZone.CurrentTimeZone.GetUtcOffset(DateTime.Now).ToString();
			this.value = new DateTime();
			this.year = 0;

			if (ixnefen.Debug.TRACE) { ixnefen.Debug.logMethod(this.GetType().Name, new object[] { MethodInfo.GetCurrentMethod().Name, binData, "Not implemented." }); }
		}

		// Constructor that has DateTime
		public BrisaniaTimeStampTZ(DateTime data)
		{
			this.binData = new byte[0];
			// The parts are copied straight from data. Its Kind is not copied to a field of its
			// own but stays inside value.
			this.day = data.Day;
			this.hour = data.Hour;
			this.isNull = false;
			this.millisecond = data.Millisecond;
			this.minute = data.Minute;
			this.month = data.Month;
			// Only whole milliseconds survive, because the DateTime's 100 ns ticks are read
			// through Millisecond alone. For example, 10:00:00.1234567 gives millisecond 123 and
			// nanosecond 123,000,000. The largest result, 999,000,000, fits in an int.
			this.nanosecond = data.Millisecond * 1000000;
			this.second = data.Second;
			this.value = data;
			this.year = data.Year;
			// The offset is looked up for DateTime.Now, not for data. A value lying across a
			// daylight-saving change from today therefore still gets today's offset.
			// TimeSpan.ToString gives text such as "01:00:00" or "-05:00:00", with no plus sign.
			this.timeZone = System.TimeZone.CurrentTimeZone.GetUtcOffset(DateTime.Now).ToString();

			// The argument array is built only inside the TRACE check, so with tracing off the
			// constructor costs no allocation for logging.
			if (ixnefen.Debug.TRACE) { ixnefen.Debug.logMethod(this.GetType().Name, new object[] { MethodInfo.GetCurrentMethod().Name, data }); }
		}

		// Constructor that has string
		public BrisaniaTimeStampTZ(string tsStr)
		{
			this.binData = new byte[0];
			this.day = 0;
			this.hour = 0;
			this.isNull = false;
			this.millisecond = 0;
			this.minute = 0;
			this.month = 0;
			this.nanosecond = 0;
			this.second = 0;
			this.value = new DateTime();
			this.year = 0;
			this.timeZone = System.TimeZone.CurrentTimeZone.GetUtcOffset(DateTime.Now).ToString();

			if (ixnefen.Debug.TRACE) { ixnefen.Debug.logMethod(this.GetType().Name, new object[] { MethodInfo.GetCurrentMethod().Name, tsStr, "Not implemented." }); }
		}

		// Constructor having the DateTime and the UTC; DateTime and offset having the type string
		public BrisaniaTimeStampTZ(DateTime data, string timeZone)
		{
			this.binData = new byte[0];
			this.day = data.Day;
			this.hour = data.Hour;
			this.isNull = false;
			this.millisecond = data.Millisecond;
			this.minute = data.Minute;
			this.month = data.Month;
			this.nanosecond = data.Millisecond * 1000000;
			this.second = data.Second;
			this.value = data;
			this.year = data.Year;
			// If the text contains a plus sign anywhere, its first character is cut off:
			// "+09:00:00" becomes "09:00:00", which matches the form of the local-offset
			// constructors. "-05:00:00" is stored unchanged. A null timeZone makes Contains throw
			// NullReferenceException, so the constructor does not complete.
			this.timeZone = timeZone.Contains("+") ? timeZone.Substring(1) : timeZone;

			if (ixnefen.Debug.TRACE) { ixnefen.Debug.logMethod(this.GetType().Name, new object[] { MethodInfo.GetCurrentMethod().Name, data, timeZone }); }
		}

		// Constructor that has integer type variables, year, month, day
		public BrisaniaTimeStampTZ(int year, int month, int day)
		{
			this.binData = new byte[0];
			this.day = day;
			this.hour = 0;
			this.isNull = false;
			this.millisecond = 0;
			this.minute = 0;
			this.month = month;
			this.nanosecond = 0;
			this.second = 0;
			this.timeZone = System.TimeZone.CurrentTimeZone.GetUtcOffset(DateTime.Now).ToString();
			// The DateTime constructor checks the date and throws ArgumentOutOfRangeException, for
			// example for month 13 or day 31 in a 30-day month. The time of day is midnight, and
			// Kind is Unspecified.
			this.value = new DateTime(year, month, day);
			this.year = year;

			if (ixnefen.Debug.TRACE) { ixnefen.Debug.logMethod(this.GetType().Name, new object[] { MethodInfo.GetCurrentMethod().Name, year, month, day }); }
		}

		// Constructor that has integer type variables, year, month, day with UTC
		public BrisaniaTimeStampTZ(int year, int month, int day, string timeZone)
		{
			this.binData = new byte[0];
			this.day = day;
			this.hour = 0;
			this.isNull = false;
			this.millisecond = 0;
			this.minute = 0;
			this.month = month;
			this.nanosecond = 0;
			this.second = 0;
			// Same plus-sign handling as the DateTime-and-zone constructor: a leading "+" is
			// removed and a minus sign is kept.
			this.timeZone = timeZone.Contains("+") ? timeZone.Substring(1) : timeZone;
			this.value = new DateTime(year, month, day);
			this.year = year;

			if (ixnefen.Debug.TRACE) { ixnefen.Debug.logMethod(this.GetType().Name, new object[] { MethodInfo.GetCurrentMethod().Name, year, month, day, timeZone }); }
		}

		// Constructor that has integer type variables of the number of year, month, day, hour, minute, second
		public BrisaniaTimeStampTZ(int year, int month, int day, int hour, int minute, int second)
		{
			this.binData = new byte[0];
			this.day = day;
			this.hour = hour;
			this.isNull = false;
			this.millisecond = 0;
			this.minute = minute;
			this.month = month;
			this.nanosecond = 0;
			this.second = second;
			// Hour 24, minute 60 or second 60 make the DateTime constructor throw, so a leap
			// second cannot be expressed here even though the int fields would hold it.
			this.value = new DateTime(year, month, day, hour, minute, second);
			this.year = year;
			this.timeZone = System.TimeZone.CurrentTimeZone.GetUtcOffset(DateTime.Now).ToString();

			if (ixnefen.Debug.TRACE) { ixnefen.Debug.logMethod(this.GetType().Name, new object[] { MethodInfo.GetCurrentMethod().Name, year, month, day, hour, minute, second }); }
		}

		// Constructor that has integer type variables of year, month, day, hour, minute, second, and double type variable of millisecond
		public BrisaniaTimeStampTZ(int year, int month, int day, int hour, int minute, int second, double millisecond)
		{
			this.binData = new byte[0];
			this.day = day;
			this.hour = hour;
			this.isNull = false;
			this.millisecond = millisecond;
			this.minute = minute;
			this.month = month;
			// The nanosecond count keeps the fraction that value loses. Millisecond 12.75 gives
			// nanosecond 12,750,000, while value gets (int)12.75 = 12 ms. The cast truncates
			// toward zero, so 999.9 passes as 999 and -0.5 passes as 0; 1000.0 or more throws in
			// the DateTime constructor.
			this.nanosecond = (int)(millisecond * 1000000);
			this.second = second;
			this.value = new DateTime(year, month, day, hour, minute, second, (int)millisecond);
			this.year = year;
			this.timeZone = System.TimeZone.CurrentTimeZone.GetUtcOffset(DateTime.Now).ToString();

			if (ixnefen.Debug.TRACE) { ixnefen.Debug.logMethod(this.GetType().Name, new object[] { MethodInfo.GetCurrentMethod().Name, year, month, day, hour, minute, second, millisecond }); }
		}

		// Constructor that has integer type variables of year, month, day, hour, minute, second, and int type variable of nanosecond
		public BrisaniaTimeStampTZ(int year, int month, int day, int hour, int minute, int second, int nanosecond)
		{
			this.binData = new byte[0];
			this.day = day;
			this.hour = hour;
			this.isNull = false;
			// Integer division drops the sub-millisecond part. Nanosecond 12,345,678 gives
			// millisecond 12 and value ends in .012, while Nanosecond still reports 12,345,678.
			// Counts from 1,000,000,000 upward make the millisecond argument 1000 or more, so the
			// DateTime call throws.
			this.millisecond = nanosecond / 1000000;
			this.minute = minute;
			this.month = month;
			this.nanosecond = nanosecond;
			this.second = second;
			this.value = new DateTime(year, month, day, hour, minute, second, nanosecond / 1000000);
			this.year = year;
			this.timeZone = System.TimeZone.CurrentTimeZone.GetUtcOffset(DateTime.Now).ToString();

			if (ixnefen.Debug.TRACE) { ixnefen.Debug.logMethod(this.GetType().Name, new object[] { MethodInfo.GetCurrentMethod().Name, year, month, day, hour, minute, second, nanosecond }); }
		}

		// Constructor that has integer type variable and UTC of year, month, day, hour, minute, second
		public BrisaniaTimeStampTZ(int year, int month, int day, int hour, int minute, int second, string timeZone)
		{
			this.binData = new byte[0];
			this.day = day;
			this.hour = hour;
			this.isNull = false;
			this.millisecond = 0;
			this.minute = minute;
			this.month = month;
			this.nanosecond = 0;
			this.second = second;
			this.value = new DateTime(year, month, day, hour, minute, second);
			this.year = year;
			// A timeZone without a plus sign, such as "00:00:00" or "-03:00:00", is stored exactly
			// as given.
			this.timeZone = timeZone.Contains("+") ? timeZone.Substring(1) : timeZone;

			if (ixnefen.Debug.TRACE) { ixnefen.Debug.logMethod(this.GetType().Name, new object[] { MethodInfo.GetCurrentMethod().Name, year, month, day, hour, minute, second, timeZone }); }
		}

		// Constructor that has integer numbers, year, month, day, hour, minute, second and double type variable of millisecond and UTC
		public BrisaniaTimeStampTZ(int year, int month, int day, int hour, int minute, int second, double millisecond, string timeZone)
		{
			this.binData = new byte[0];
			this.day = day;
			this.hour = hour;
			this.isNull = false;
			this.millisecond = millisecond;
			this.minute = minute;
			this.month = month;
			// Worked the same way as the double-millisecond constructor without a zone: 5.5 ms
			// gives nanosecond 5,500,000 and a DateTime of 5 ms.
			this.nanosecond = (int)(millisecond * 1000000);
			this.second = second;
			this.value = new DateTime(year, month, day, hour, minute, second, (int)millisecond);
			this.year = year;
			this.timeZone = timeZone.Contains("+") ? timeZone.Substring(1) : timeZone;

			if (ixnefen.Debug.TRACE) { ixnefen.Debug.logMethod(this.GetType().Name, new object[] { MethodInfo.GetCurrentMethod().Name, year, month, day, hour, minute, second, millisecond, timeZone }); }
		}

		// Constructor that has integer numbers, year, month, day, hour, minute, second and int type variable of nanosecond and UTC
		public BrisaniaTimeStampTZ(int year, int month, int day, int hour, int minute, int second, int nanosecond, string timeZone)
		{
			this.binData = new byte[0];
			this.day = day;
			this.hour = hour;
			this.isNull = false;
			// As in the nanosecond constructor without a zone, this is integer division:
			// 999,999,999 ns gives millisecond 999, and the remaining 999,999 ns live only in the
			// nanosecond field.
			this.millisecond = nanosecond / 1000000;
			this.minute = minute;
			this.month = month;
			this.nanosecond = nanosecond;
			this.second = second;
			this.value = new DateTime(year, month, day, hour, minute, second, nanosecond / 1000000);
			this.year = year;
			this.timeZone = timeZone.Contains("+") ? timeZone.Substring(1) : timeZone;

			if (ixnefen.Debug.TRACE) { ixnefen.Debug.logMethod(this.GetType().Name, new object[] { MethodInfo.GetCurrentMethod().Name, year, month, day, hour, minute, second, nanosecond, timeZone }); }
		}

		#endregion
		#region Operator Overload

		// Minus - BrisaniaIntervalDS
		public static BrisaniaTimeStampTZ operator -(BrisaniaTimeStampTZ value1, BrisaniaIntervalDS value2)
		{
			if (ixnefen.Debug.TRACE) { ixnefen.Debug.logMethod(MethodInfo.GetCurrentMethod().DeclaringType.Name, new object[] { MethodInfo.GetCurrentMethod().Name, value1, value2, "Not implemented." }); }
			return default(BrisaniaTimeStampTZ);
		}

		// Minus - BrisaniaIntervalYM
		public static BrisaniaTimeStampTZ operator -(BrisaniaTimeStampTZ value1, BrisaniaIntervalYM value2)
		{
			if (ixnefen.Debug.TRACE) { ixnefen.Debug.logMethod(MethodInfo.GetCurrentMethod().DeclaringType.Name, new object[] { MethodInfo.GetCurrentMethod().Name, value1, value2, "Not implemented." }); }
			return default(BrisaniaTimeStampTZ);
		}

		// Minus (TimeSpan)
		public static BrisaniaTimeStampTZ operator -(BrisaniaTimeStampTZ value1, TimeSpan value2)
		{
			if (ixnefen.Debug.TRACE) { ixnefen.Debug.logMethod(MethodInfo.GetCurrentMethod().DeclaringType.Name, new object[] { MethodInfo.GetCurrentMethod().Name, value1, value2, "Not implemented." }); }
			return default(BrisaniaTimeStampTZ);
		}

		// NotEqual
		public static bool operator !=(BrisaniaTimeStampTZ value1, BrisaniaTimeStampTZ value2)
		{
			if (ixnefen.Debug.TRACE) { ixnefen.Debug.logMethod(MethodInfo.GetCurrentMethod().DeclaringType.Name, new object[] { MethodInfo.GetCurrentMethod().Name, value1, value2, "Not implemented." }); }
			// Defined as the negation of ==, so it follows the same three-part comparison of null
			// flag, DateTime and zone text.
			return !(value1 == value2);
		}

		// Plus (Left Operand) BrisaniaIntervalDS
		public static BrisaniaTimeStampTZ operator +(BrisaniaTimeStampTZ value1, BrisaniaIntervalDS value2)
		{
			if (ixnefen.Debug.TRACE) { ixnefen.Debug.logMethod(MethodInfo.GetCurrentMethod().DeclaringType.Name, new object[] { MethodInfo.GetCurrentMethod().Name, value1, value2, "Not implemented." }); }
			return default(BrisaniaTimeStampTZ);
		}

		// Plus (Left Operand) BrisaniaIntervalYM
		public static BrisaniaTimeStampTZ operator +(BrisaniaTimeStampTZ value1, BrisaniaIntervalYM value2)
		{
			if (ixnefen.Debug.TRACE) { ixnefen.Debug.logMethod(MethodInfo.GetCurrentMethod().DeclaringType.Name, new object[] { MethodInfo.GetCurrentMethod().Name, value1, value2, "Not implemented." }); }
			return default(BrisaniaTimeStampTZ);
		}

		// Plus (Left Operand) TimeSpan
		public static BrisaniaTimeStampTZ operator +(BrisaniaTimeStampTZ value1, TimeSpan value2)
		{
			if (ixnefen.Debug.TRACE) { ixnefen.Debug.logMethod(MethodInfo.GetCurrentMethod().DeclaringType.Name, new object[] { MethodInfo.GetCurrentMethod().Name, value1, value2, "Not implemented." }); }
			return default(BrisaniaTimeStampTZ);
		}

		// Less Than
		public static bool operator <(BrisaniaTimeStampTZ value1, BrisaniaTimeStampTZ value2)
		{
			if (ixnefen.Debug.TRACE) { ixnefen.Debug.logMethod(MethodInfo.GetCurrentMethod().DeclaringType.Name, new object[] { MethodInfo.GetCurrentMethod().Name, value1, value2, "Not implemented." }); }
			return false;
		}

		// Less Than Equal
		public static bool operator <=(BrisaniaTimeStampTZ value1, BrisaniaTimeStampTZ value2)
		{
			if (ixnefen.Debug.TRACE) { ixnefen.Debug.logMethod(MethodInfo.GetCurrentMethod().DeclaringType.Name, new object[] { MethodInfo.GetCurrentMethod().Name, value1, value2, "Not implemented." }); }
			return false;
		}

		// Equal
		public static bool operator ==(BrisaniaTimeStampTZ value1, BrisaniaTimeStampTZ value2)
		{
			if (ixnefen.Debug.TRACE) { ixnefen.Debug.logMethod(MethodInfo.GetCurrentMethod().DeclaringType.Name, new object[] { MethodInfo.GetCurrentMethod().Name, value1, value2, "Not implemented." }); }
			// DateTime equality compares ticks only and ignores Kind, so a Utc and a Local value
			// with the same clock reading are equal when the zone text matches. binData and the
			// component fields are not compared, so nanosecond 12,345,678 and 12,000,000 with the
			// same millisecond are equal. Two Null values are equal because both have MinValue and
			// a null zone.
			return value1.isNull == value2.isNull && value1.value == value2.value && value1.timeZone == value2.timeZone;
		}

		// Greater Than
		public static bool operator >(BrisaniaTimeStampTZ value1, BrisaniaTimeStampTZ value2)
		{
			if (ixnefen.Debug.TRACE) { ixnefen.Debug.logMethod("Start Operator ", new object[] { MethodInfo.GetCurrentMethod().DeclaringType.Name, MethodInfo.GetCurrentMethod().Name }); }
			return false;
		}

		// Greater Than Equal
		public static bool operator >=(BrisaniaTimeStampTZ value1, BrisaniaTimeStampTZ value2)
		{
			if (ixnefen.Debug.TRACE) { ixnefen.Debug.logMethod(MethodInfo.GetCurrentMethod().DeclaringType.Name, new object[] { MethodInfo.GetCurrentMethod().Name, value1, value2, "Not implemented." }); }
			return false;
		}

		// Cast BrisaniaTimeStamp to BrisaniaTimeStampTZ (Explicit)
		public static explicit operator BrisaniaTimeStampTZ(BrisaniaTimeStamp value1)
		{
			if (ixnefen.Debug.TRACE) { ixnefen.Debug.logMethod(MethodInfo.GetCurrentMethod().DeclaringType.Name, new object[] { MethodInfo.GetCurrentMethod().Name, value1, "Not implemented." }); }
			return default(BrisaniaTimeStampTZ);
		}

		// Cast BrisaniaTimeStampLTZ to BrisaniaTimeStampTZ (Explicit)
		public static explicit operator BrisaniaTimeStampTZ(BrisaniaTimeStampLTZ value1)
		{
			if (ixnefen.Debug.TRACE) { ixnefen.Debug.logMethod(MethodInfo.GetCurrentMethod().DeclaringType.Name, new object[] { MethodInfo.GetCurrentMethod().Name, value1, "Not implemented." }); }
			return default(BrisaniaTimeStampTZ);
		}

		// Cast BrisaniaTimeStampTZ to System.DateTime (Explicit)
		public static explicit operator DateTime(BrisaniaTimeStampTZ value1)
		{
			if (ixnefen.Debug.TRACE) { ixnefen.Debug.logMethod(MethodInfo.GetCurrentMethod().DeclaringType.Name, new object[] { MethodInfo.GetCurrentMethod().Name, value1, "Not implemented." }); }
			return default(DateTime);
		}

		// Cast String to BrisaniaTimeStampTZ (Explicit)
		public static explicit operator BrisaniaTimeStampTZ(string tsStr)
		{
			if (ixnefen.Debug.TRACE) { ixnefen.Debug.logMethod(MethodInfo.GetCurrentMethod().DeclaringType.Name, new object[] { MethodInfo.GetCurrentMethod().Name, tsStr, "Not implemented." }); }
			return default(BrisaniaTimeStampTZ);
		}

		// Cast System.DateTime to BrisaniaTimeStampTZ (Implicit)
		public static implicit operator BrisaniaTimeStampTZ(DateTime value1)
		{
			if (ixnefen.Debug.TRACE) { ixnefen.Debug.logMethod(MethodInfo.GetCurrentMethod().DeclaringType.Name, new object[] { MethodInfo.GetCurrentMethod().Name, value1, "Not implemented." }); }
			return default(BrisaniaTimeStampTZ);
		}

		// Cast BrisaniaDate to BrisaniaTimeStampTZ (Implicit)
		public static implicit operator BrisaniaTimeStampTZ(BrisaniaDate value1)
		{
			if (ixnefen.Debug.TRACE) { ixnefen.Debug.logMethod(MethodInfo.GetCurrentMethod().DeclaringType.Name, new object[] { MethodInfo.GetCurrentMethod().Name, value1, "Not implemented." }); }
			return default(BrisaniaTimeStampTZ);
		}
		#endregion
		#region Properties

		/// <summary>
		/// Returns the stored array itself, not a copy. For instances built from a DateTime or from
		/// numbers, it is a zero-length array.
		/// </summary>
		public byte[] BinData
		{
			get
			{
				// Inside a property, MethodInfo.GetCurrentMethod().Name is the accessor name, for
				// example "get_BinData", so that is what reaches the trace log.
				if (ixnefen.Debug.TRACE) { ixnefen.Debug.logMethod(this.GetType().Name, new object[] { MethodInfo.GetCurrentMethod().Name, binData }); }
				return binData;
			}
		}
		
		public int Day
		{
			get
			{
				if (ixnefen.Debug.TRACE) { ixnefen.Debug.logMethod(this.GetType().Name, new object[] { MethodInfo.GetCurrentMethod().Name, day }); }
				return day;
			}
		}
		
		public int Hour
		{
			get
			{
				if (ixnefen.Debug.TRACE) { ixnefen.Debug.logMethod(this.GetType().Name, new object[] { MethodInfo.GetCurrentMethod().Name, hour }); }
				return hour;
			}
		}

		/// <summary>
		/// None of the constructors set this, so it is true only for Null and values copied from
		/// it. A null instance still returns its parts, with value DateTime.MinValue.
		/// </summary>
		public bool IsNull
		{
			get
			{
				if (ixnefen.Debug.TRACE) { ixnefen.Debug.logMethod(this.GetType().Name, new object[] { MethodInfo.GetCurrentMethod().Name, isNull }); }
				return isNull;
			}
		}

		/// <summary>
		/// Carries a fraction only when a double-millisecond constructor was used. The nanosecond
		/// constructors give a whole number from integer division.
		/// </summary>
		public double Millisecond
		{
			get
			{
				if (ixnefen.Debug.TRACE) { ixnefen.Debug.logMethod(this.GetType().Name, new object[] { MethodInfo.GetCurrentMethod().Name, millisecond }); }
				return millisecond;
			}
		}
		
		public int Minute
		{
			get
			{
				if (ixnefen.Debug.TRACE) { ixnefen.Debug.logMethod(this.GetType().Name, new object[] { MethodInfo.GetCurrentMethod().Name, minute }); }
				return minute;
			}
		}

		public int Month
		{
			get
			{
				if (ixnefen.Debug.TRACE) { ixnefen.Debug.logMethod(this.GetType().Name, new object[] { MethodInfo.GetCurrentMethod().Name, month }); }
				return month;
			}
		}
		
		/// <summary>
		/// Counts nanoseconds within the current second, ranging from 0 to 999,999,999 for the
		/// constructors that go through DateTime. From the DateTime constructors it is always a
		/// multiple of 1,000,000.
		/// </summary>
		public int Nanosecond
		{
			get
			{
				if (ixnefen.Debug.TRACE) { ixnefen.Debug.logMethod(this.GetType().Name, new object[] { MethodInfo.GetCurrentMethod().Name, nanosecond }); }
				return nanosecond;
			}
		}
		
		public int Second
		{
			get
			{
				if (ixnefen.Debug.TRACE) { ixnefen.Debug.logMethod(this.GetType().Name, new object[] { MethodInfo.GetCurrentMethod().Name, second }); }
				return second;
			}
		}

		/// <summary>
		/// Text as stored by the constructor: local-offset text, caller text without its first
		/// character when it contained "+", or null for the Null instance.
		/// </summary>
		public string TimeZone
		{
			get
			{
				if (ixnefen.Debug.TRACE) { ixnefen.Debug.logMethod(this.GetType().Name, new object[] { MethodInfo.GetCurrentMethod().Name, timeZone }); }
				return timeZone;
			}
		}

		/// <summary>
		/// Kind is kept from a DateTime passed in; the numeric constructors produce Kind
		/// Unspecified. ToUniversalTime depends on that Kind.
		/// </summary>
		public DateTime Value
		{
			get
			{
				if (ixnefen.Debug.TRACE) { ixnefen.Debug.logMethod(this.GetType().Name, new object[] { MethodInfo.GetCurrentMethod().Name, value }); }
				return value;
			}
		}

		public int Year
		{
			get
			{
				if (ixnefen.Debug.TRACE) { ixnefen.Debug.logMethod(this.GetType().Name, new object[] { MethodInfo.GetCurrentMethod().Name, year }); }
				return year;
			}
		}

		#endregion
		#region Methods

		public BrisaniaTimeStampTZ AddDays(double days)
		{
			if (ixnefen.Debug.TRACE) { ixnefen.Debug.logMethod(this.GetType().Name, new object[] { MethodInfo.GetCurrentMethod().Name, days, "Not implemented." }); }
			return default(BrisaniaTimeStampTZ);
		}

		public BrisaniaTimeStampTZ AddHours(double hours)
		{
			if (ixnefen.Debug.TRACE) { ixnefen.Debug.logMethod(this.GetType().Name, new object[] { MethodInfo.GetCurrentMethod().Name, hours, "Not implemented." }); }
			return default(BrisaniaTimeStampTZ);
		}

		public BrisaniaTimeStampTZ AddMilliseconds(double milliseconds)
		{
			if (ixnefen.Debug.TRACE) { ixnefen.Debug.logMethod(this.GetType().Name, new object[] { MethodInfo.GetCurrentMethod().Name, milliseconds, "Not implemented." }); }
			return default(BrisaniaTimeStampTZ);
		}

		public BrisaniaTimeStampTZ AddMinutes(double minutes)
		{
			if (ixnefen.Debug.TRACE) { ixnefen.Debug.logMethod(this.GetType().Name, new object[] { MethodInfo.GetCurrentMethod().Name, minutes, "Not implemented." }); }
			return default(BrisaniaTimeStampTZ);
		}

		public BrisaniaTimeStampTZ AddMonths(long months)
		{
			if (ixnefen.Debug.TRACE) { ixnefen.Debug.logMethod(this.GetType().Name, new object[] { MethodInfo.GetCurrentMethod().Name, months, "Not implemented." }); }
			return default(BrisaniaTimeStampTZ);
		}

		public BrisaniaTimeStampTZ AddNanoseconds(long nanoseconds)
		{
			if (ixnefen.Debug.TRACE) { ixnefen.Debug.logMethod(this.GetType().Name, new object[] { MethodInfo.GetCurrentMethod().Name, nanoseconds, "Not implemented." }); }
			return default(BrisaniaTimeStampTZ);
		}

		public BrisaniaTimeStampTZ AddSeconds(double seconds)
		{
			if (ixnefen.Debug.TRACE) { ixnefen.Debug.logMethod(this.GetType().Name, new object[] { MethodInfo.GetCurrentMethod().Name, seconds, "Not implemented." }); }
			return default(BrisaniaTimeStampTZ);
		}

		public BrisaniaTimeStampTZ AddYears(int years)
		{
			if (ixnefen.Debug.TRACE) { ixnefen.Debug.logMethod(this.GetType().Name, new object[] { MethodInfo.GetCurrentMethod().Name, years, "Not implemented." }); }
			return default(BrisaniaTimeStampTZ);
		}

		public int CompareTo(object obj)
		{
			if (ixnefen.Debug.TRACE) { ixnefen.Debug.logMethod(this.GetType().Name, new object[] { MethodInfo.GetCurrentMethod().Name, obj, "Not implemented." }); }
			return 0;
		}
		
		/// <summary>
		/// The is check runs before the unboxing cast, so null or a boxed value of another type
		/// returns false instead of throwing InvalidCastException. Otherwise the result is exactly
		/// that of ==.
		/// </summary>
		public override bool Equals(object obj)
		{
			if (ixnefen.Debug.TRACE) { ixnefen.Debug.logMethod(this.GetType().Name, new object[] { MethodInfo.GetCurrentMethod().Name, obj, "Not implemented." }); }
			return obj is BrisaniaTimeStampTZ && this == (BrisaniaTimeStampTZ)obj;
		}

		/// <summary>
		/// Hashing only value stays consistent with ==, because instances that compare equal share
		/// the same DateTime. Instances that differ only in zone text or null flag get the same
		/// hash; Null and default(BrisaniaTimeStampTZ) are one such pair.
		/// </summary>
		public override int GetHashCode()
		{
			return this.value.GetHashCode();
		}

		public static bool Equals(BrisaniaTimeStampTZ value1, BrisaniaTimeStampTZ value2)
		{
			if (ixnefen.Debug.TRACE) { ixnefen.Debug.logMethod(MethodInfo.GetCurrentMethod().DeclaringType.Name, new object[] { MethodInfo.GetCurrentMethod().Name, value1, value2, "Not implemented." }); }
			return false;
		}

		public BrisaniaIntervalDS GetDaysBetween(BrisaniaTimeStampTZ value1)
		{
			if (ixnefen.Debug.TRACE) { ixnefen.Debug.logMethod(MethodInfo.GetCurrentMethod().DeclaringType.Name, new object[] { MethodInfo.GetCurrentMethod().Name, value1, "Not implemented." }); }
			return default(BrisaniaIntervalDS);
		}

		public static BrisaniaTimeStampTZ GetSysDate()
		{
			if (ixnefen.Debug.TRACE) { ixnefen.Debug.logMethod(MethodInfo.GetCurrentMethod().DeclaringType.Name, new object[] { MethodInfo.GetCurrentMethod().Name, "Not implemented." }); }
			return default(BrisaniaTimeStampTZ);
		}

		public TimeSpan GetTimeZoneOffset()
		{
			if (ixnefen.Debug.TRACE) { ixnefen.Debug.logMethod(MethodInfo.GetCurrentMethod().DeclaringType.Name, new object[] { MethodInfo.GetCurrentMethod().Name, "Not implemented." }); }
			return default(TimeSpan);
		}

		public static XmlQualifiedName GetXsdType(XmlSchemaSet schemaSet)
		{
			if (ixnefen.Debug.TRACE) { ixnefen.Debug.logMethod(MethodInfo.GetCurrentMethod().DeclaringType.Name, new object[] { MethodInfo.GetCurrentMethod().Name, schemaSet, "Not implemented." }); }
			return new XmlQualifiedName();
		}

		public BrisaniaIntervalYM GetYearsBetween(BrisaniaTimeStampTZ value1)
		{
			if (ixnefen.Debug.TRACE) { ixnefen.Debug.logMethod(MethodInfo.GetCurrentMethod().DeclaringType.Name, new object[] { MethodInfo.GetCurrentMethod().Name, value1, "Not implemented." }); }
			return default(BrisaniaIntervalYM);
		}

		public static bool GreaterThan(BrisaniaTimeStampTZ value1, BrisaniaTimeStampTZ value2)
		{
			if (ixnefen.Debug.TRACE) { ixnefen.Debug.logMethod(MethodInfo.GetCurrentMethod().DeclaringType.Name, new object[] { MethodInfo.GetCurrentMethod().Name, value1, value2, "Not implemented." }); }
			return false;
		}

		public static bool GreaterThanOrEqual(BrisaniaTimeStampTZ value1, BrisaniaTimeStampTZ value2)
		{
			if (ixnefen.Debug.TRACE) { ixnefen.Debug.logMethod(MethodInfo.GetCurrentMethod().DeclaringType.Name, new object[] { MethodInfo.GetCurrentMethod().Name, value1, value2, "Not implemented." }); }
			return false;
		}

		public static bool LessThan(BrisaniaTimeStampTZ value1, BrisaniaTimeStampTZ value2)
		{
			if (ixnefen.Debug.TRACE) { ixnefen.Debug.logMethod(MethodInfo.GetCurrentMethod().DeclaringType.Name, new object[] { MethodInfo.GetCurrentMethod().Name, value1, value2, "Not implemented." }); }
			return false;
		}

		public static bool LessThanOrEqual(BrisaniaTimeStampTZ value1, BrisaniaTimeStampTZ value2)
		{
			if (ixnefen.Debug.TRACE) { ixnefen.Debug.logMethod(MethodInfo.GetCurrentMethod().DeclaringType.Name, new object[] { MethodInfo.GetCurrentMethod().Name, value1, value2, "Not implemented." }); }
			return false;
		}

		public static bool NotEquals(BrisaniaTimeStampTZ value1, BrisaniaTimeStampTZ value2)
		{
			if (ixnefen.Debug.TRACE) { ixnefen.Debug.logMethod(MethodInfo.GetCurrentMethod().DeclaringType.Name, new object[] { MethodInfo.GetCurrentMethod().Name, value1, value2, "Not implemented." }); }
			return false;
		}

		public static BrisaniaTimeStampTZ Parse(string tsStr)
		{
			if (ixnefen.Debug.TRACE) { ixnefen.Debug.logMethod(MethodInfo.GetCurrentMethod().DeclaringType.Name, new object[] { MethodInfo.GetCurrentMethod().Name, tsStr, "Not implemented." }); }
			return default(BrisaniaTimeStampTZ);
		}

		public static BrisaniaTimeStampTZ SetPrecision(BrisaniaTimeStampTZ value1, int fracSecPrecision)
		{
			if (ixnefen.Debug.TRACE) { ixnefen.Debug.logMethod(MethodInfo.GetCurrentMethod().DeclaringType.Name, new object[] { MethodInfo.GetCurrentMethod().Name, value1, fracSecPrecision, "Not implemented." }); }
			return default(BrisaniaTimeStampTZ);
		}

		public BrisaniaTimeStampLTZ ToLocalTime()
		{
			if (ixnefen.Debug.TRACE) { ixnefen.Debug.logMethod(MethodInfo.GetCurrentMethod().DeclaringType.Name, new object[] { MethodInfo.GetCurrentMethod().Name, "Not implemented." }); }
			return default(BrisaniaTimeStampLTZ);
		}

		public BrisaniaDate ToBrisaniaDate()
		{
			if (ixnefen.Debug.TRACE) { ixnefen.Debug.logMethod(MethodInfo.GetCurrentMethod().DeclaringType.Name, new object[] { MethodInfo.GetCurrentMethod().Name, "Not implemented." }); }
			return default(BrisaniaDate);
		}

		public BrisaniaTimeStamp ToBrisaniaTimeStamp()
		{
			if (ixnefen.Debug.TRACE) { ixnefen.Debug.logMethod(MethodInfo.GetCurrentMethod().DeclaringType.Name, new object[] { MethodInfo.GetCurrentMethod().Name, "Not implemented." }); }
			return default(BrisaniaTimeStamp);
		}

		public BrisaniaTimeStampLTZ ToBrisaniaTimeStampLTZ()
		{
			if (ixnefen.Debug.TRACE) { ixnefen.Debug.logMethod(MethodInfo.GetCurrentMethod().DeclaringType.Name, new object[] { MethodInfo.GetCurrentMethod().Name, "Not implemented." }); }
			return default(BrisaniaTimeStampLTZ);
		}

		/// <summary>
		/// Only the DateTime is printed, in the current culture's default format. The zone text and
		/// any sub-second digits do not appear, and Null prints DateTime.MinValue like any other
		/// instance.
		/// </summary>
		public override string ToString()
		{
			if (ixnefen.Debug.TRACE) { ixnefen.Debug.logMethod(MethodInfo.GetCurrentMethod().DeclaringType.Name, new object[] { MethodInfo.GetCurrentMethod().Name, "Not implemented." }); }
			return this.value.ToString();
		}

		/// <summary>
		/// DateTime.ToUniversalTime leaves a Utc value unchanged and treats Local and Unspecified
		/// as machine-local. For example, Local 18:00 on a machine at +09:00 becomes 09:00 the same
		/// day. The result goes through the DateTime-and-zone constructor with TimeSpan.Zero text
		/// "00:00:00". So nanoseconds below a millisecond are dropped, and a Null source gives an
		/// instance whose isNull is false.
		/// </summary>
		public BrisaniaTimeStampTZ ToUniversalTime()
		{
			if (ixnefen.Debug.TRACE) { ixnefen.Debug.logMethod(MethodInfo.GetCurrentMethod().DeclaringType.Name, new object[] { MethodInfo.GetCurrentMethod().Name }); }
			return new BrisaniaTimeStampTZ(this.value.ToUniversalTime(), TimeSpan.Zero.ToString());
		} 

		#endregion
		#region For Implements of System.Xml.Serialization.IXmlSerializable

		public XmlSchema GetSchema()
		{
			throw new System.NotImplementedException();
		}

		public void ReadXml(XmlReader reader)
		{
			throw new System.NotImplementedException();
		}

		public void WriteXml(XmlWriter writer)
		{
			throw new System.NotImplementedException();
		}

		#endregion
	}
}
