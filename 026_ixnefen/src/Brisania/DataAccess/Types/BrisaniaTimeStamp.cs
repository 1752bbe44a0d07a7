/*
 * Represents a timestamp as a value type that keeps a System.DateTime together with its calendar
 * parts in separate fields, plus a null marker so the value can stand for a database NULL through
 * INullable. Every constructor assigns every field. The constructors that take a DateTime or
 * calendar numbers derive the parts and the DateTime from those arguments. The read-only
 * properties hand back the stored fields, so nothing is recomputed after construction. Millisecond
 * and Nanosecond both describe the whole fraction of the second, at two scales. When Debug.TRACE
 * is set, most members pass their type name, member name and arguments to Debug.logMethod before
 * returning.
 */
using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Data.SqlTypes;
using System.Reflection;

using ixnefen;

namespace Brisania.DataAccess.Types
{
	/// <summary>
	/// XmlSerializer calls the public static method named in XmlSchemaProvider, here GetXsdType, to
	/// learn the schema type of this struct instead of relying on GetSchema.
	/// </summary>
	[XmlSchemaProvider("GetXsdType")]
	[Serializable]
	public struct BrisaniaTimeStamp: IComparable, INullable, IXmlSerializable
	{
		/// <summary>
		/// Built from DateTime.MaxValue, so Millisecond is 999 and Nanosecond is 999,000,000; ticks
		/// finer than a millisecond survive only in Value.
		/// </summary>
		public static readonly BrisaniaTimeStamp MaxValue = new BrisaniaTimeStamp(System.DateTime.MaxValue);
		public static readonly BrisaniaTimeStamp MinValue = new BrisaniaTimeStamp(System.DateTime.MinValue);
		/// <summary>
		/// Static readonly initializers run in textual order. CreateNull starts from the default
		/// struct, so every number is zero, binData is null and value is the default DateTime, and
		/// then it sets isNull.
		/// </summary>
		public static readonly BrisaniaTimeStamp Null = CreateNull();

		private static BrisaniaTimeStamp CreateNull()
		{
			BrisaniaTimeStamp ts = new BrisaniaTimeStamp();
			ts.isNull = true;
			return ts;
		}

		/// <summary>
		/// The byte-array constructor holds the caller's array here, the other constructors an
		/// empty array, and the default struct and Null leave it null.
		/// </summary>
		private byte[] binData;
		private int day;
		private int hour;
		private bool isNull;
		/// <summary>
		/// A double so that the fractional milliseconds passed to the double overload are kept; the
		/// other constructors store whole numbers here.
		/// </summary>
		private double millisecond;
		private int minute;
		private int month;
		/// <summary>
		/// The whole fraction of the second in nanoseconds, not only the part below a millisecond:
		/// 250 ms gives 250,000,000. The range 0 to 999,999,999 fits in an int.
		/// </summary>
		private int nanosecond;
		private int second;
		/// <summary>
		/// The DateTime the other parts were read from or built from; when it came from a caller it
		/// can carry ticks finer than any of the separate fields.
		/// </summary>
		private System.DateTime value;
		private int year;

		/// <summary>
		/// A struct constructor has to assign every field before it returns, which is why each
		/// constructor lists all of them. The array reference is kept, not copied, so later changes
		/// by the caller show through BinData.
		/// </summary>
		public BrisaniaTimeStamp(byte[] binData)
		{
			this.binData = binData;
			day = 0;
			hour = 0;
			isNull = false;
			millisecond = 0;
			minute = 0;
			month = 0;
			nanosecond = 0;
			second = 0;
			value = new DateTime();
			year = 0;

			if (Debug.TRACE)
			{
				Debug.logMethod(GetType().Name, MethodBase.GetCurrentMethod().Name, binData, "Not implemented.");
			}
		}

		/// <summary>
		/// Worked example: a DateTime of 14:05:09.250 gives millisecond 250.0 and nanosecond 250 *
		/// 1,000,000 = 250,000,000, and the original DateTime is kept whole in value.
		/// </summary>
		public BrisaniaTimeStamp(System.DateTime data)
		{
			binData = new byte[] { };
			day = data.Day;
			hour = data.Hour;
			isNull = false;
			millisecond = data.Millisecond;
			minute = data.Minute;
			month = data.Month;
			nanosecond = data.Millisecond * 1000000;
			second = data.Second;
			value = data;
			year = data.Year;

			if (Debug.TRACE)
			{
				Debug.logMethod(GetType().Name, MethodBase.GetCurrentMethod().Name, data);
			}
		}

		public BrisaniaTimeStamp(string tsStr)
		{
			binData = new byte[] { };
			day = 0;
			hour = 0;
			isNull = false;
			millisecond = 0;
			minute = 0;
			month = 0;
			nanosecond = 0;
			second = 0;
			value = new DateTime();
			year = 0;

			if (Debug.TRACE)
			{
				Debug.logMethod(GetType().Name, MethodBase.GetCurrentMethod().Name, tsStr, "Not implemented.");
			}
		}

		/// <summary>
		/// The time parts are zero and value falls at midnight. DateTime throws
		/// ArgumentOutOfRangeException for impossible dates such as month 13 or 30 February, so no
		/// instance is produced.
		/// </summary>
		public BrisaniaTimeStamp(int year, int month, int day)
		{
			binData = new byte[] { };
			this.day = day;
			hour = 0;
			isNull = false;
			millisecond = 0;
			minute = 0;
			this.month = month;
			nanosecond = 0;
			second = 0;
			value = new System.DateTime(year, month, day);
			this.year = year;

			if (Debug.TRACE)
			{
				Debug.logMethod(GetType().Name, MethodBase.GetCurrentMethod().Name, year, month, day);
			}
		}

		/// <summary>
		/// The DateTime constructor checks the ranges: hour 0–23, minute and second 0–59.
		/// Milliseconds stay zero.
		/// </summary>
		public BrisaniaTimeStamp(int year, int month, int day, int hour, int minute, int second)
		{
			binData = new byte[] { };
			this.day = day;
			this.hour = hour;
			isNull = false;
			millisecond = 0;
			this.minute = minute;
			this.month = month;
			nanosecond = 0;
			this.second = second;
			value = new System.DateTime(year, month, day, hour, minute, second);
			this.year = year;

			if (Debug.TRACE)
			{
				Debug.logMethod(GetType().Name, MethodBase.GetCurrentMethod().Name, year, month, day, hour, minute, second);
			}
		}

		/// <summary>
		/// Worked example: millisecond 12.5 gives nanosecond (int)(12.5 * 1,000,000) = 12,500,000.
		/// value receives (int)12.5 = 12 ms, while Millisecond still returns 12.5. A millisecond
		/// that truncates outside 0–999 makes the DateTime constructor throw.
		/// </summary>
		public BrisaniaTimeStamp(int year, int month, int day, int hour, int minute, int second, double millisecond)
		{
			binData = new byte[] { };
			this.day = day;
			this.hour = hour;
			isNull = false;
			this.millisecond = millisecond;
			this.minute = minute;
			this.month = month;
			nanosecond = (int)(millisecond * 1000000);
			this.second = second;
			value = new System.DateTime(year, month, day, hour, minute, second, (int)millisecond);
			this.year = year;

			if (Debug.TRACE)
			{
				Debug.logMethod(GetType().Name, MethodBase.GetCurrentMethod().Name, year, month, day, hour, minute, second, millisecond);
			}
		}

		/// <summary>
		/// An int seventh argument binds to this overload, not the double one, so passing 5 means 5
		/// ns, and 5.0 is needed for 5 ms. Worked example: 123,456,789 ns gives 123 ms by integer
		/// division, stored as 123.0, and the remaining 456,789 ns exist only in nanosecond.
		/// Division truncates toward zero, so -5 yields 0 ms and is accepted, while -1,000,000
		/// yields -1 and the DateTime constructor throws.
		/// </summary>
		public BrisaniaTimeStamp(int year, int month, int day, int hour, int minute, int second, int nanosecond)
		{
			binData = new byte[] { };
			this.day = day;
			this.hour = hour;
			isNull = false;
			millisecond = (nanosecond / 1000000);
			this.minute = minute;
			this.month = month;
			this.nanosecond = nanosecond;
			this.second = second;
			value = new System.DateTime(year, month, day, hour, minute, second, nanosecond / 1000000);
			this.year = year;

			if (Debug.TRACE)
			{
				Debug.logMethod(GetType().Name, MethodBase.GetCurrentMethod().Name, year, month, day, hour, minute, second, nanosecond);
			}
		}

		/// <summary>
		/// Static members have no instance to call GetType() on, so they take the type name from
		/// the current method's DeclaringType. For operators the reported member name is the
		/// metadata name, such as op_Subtraction.
		/// </summary>
		public static BrisaniaTimeStamp operator -(BrisaniaTimeStamp value1, BrisaniaIntervalDS value2)
		{
			if (Debug.TRACE)
			{
				Debug.logMethod(MethodInfo.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, value1, value2, "Not implemented.");
			}
			return new BrisaniaTimeStamp();
		}
		public static BrisaniaTimeStamp operator -(BrisaniaTimeStamp value1, BrisaniaIntervalYM value2)
		{
			if (Debug.TRACE)
			{
				Debug.logMethod(MethodInfo.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, value1, value2, "Not implemented.");
			}
			return new BrisaniaTimeStamp();
		}
		public static BrisaniaTimeStamp operator -(BrisaniaTimeStamp value1, System.TimeSpan value2)
		{
			if (Debug.TRACE)
			{
				Debug.logMethod(MethodInfo.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, value1, value2, "Not implemented.");
			}
			return new BrisaniaTimeStamp();
		}
		/// <summary>
		/// C# requires these operators in pairs: == with !=, &lt; with &gt;, and &lt;= with &gt;=.
		/// </summary>
		public static bool operator !=(BrisaniaTimeStamp value1, BrisaniaTimeStamp value2)
		{
			if (Debug.TRACE)
			{
				Debug.logMethod(MethodInfo.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, value1, value2, "Not implemented.");
			}
			return false;
		}
		public static BrisaniaTimeStamp operator +(BrisaniaTimeStamp value1, BrisaniaIntervalDS value2)
		{
			if (Debug.TRACE)
			{
				Debug.logMethod(MethodInfo.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, value1, value2, "Not implemented.");
			}
			return new BrisaniaTimeStamp();
		}
		public static BrisaniaTimeStamp operator +(BrisaniaTimeStamp value1, BrisaniaIntervalYM value2)
		{
			if (Debug.TRACE)
			{
				Debug.logMethod(MethodInfo.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, value1, value2, "Not implemented.");
			}
			return new BrisaniaTimeStamp();
		}
		public static BrisaniaTimeStamp operator +(BrisaniaTimeStamp value1, TimeSpan value2)
		{
			if (Debug.TRACE)
			{
				Debug.logMethod(MethodInfo.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, value1, value2, "Not implemented.");
			}
			return new BrisaniaTimeStamp();
		}
		public static bool operator <(BrisaniaTimeStamp value1, BrisaniaTimeStamp value2)
		{
			if (Debug.TRACE)
			{
				Debug.logMethod(MethodInfo.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, value1, value2, "Not implemented.");
			}
			return false;
		}
		public static bool operator <=(BrisaniaTimeStamp value1, BrisaniaTimeStamp value2)
		{
			if (Debug.TRACE)
			{
				Debug.logMethod(MethodInfo.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, MethodInfo.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name);
			}
			return false;
		}
		public static bool operator ==(BrisaniaTimeStamp value1, BrisaniaTimeStamp value2)
		{
			if (Debug.TRACE)
			{
				Debug.logMethod(MethodInfo.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, value1, value2, "Not implemented.");
			}
			return false;
		}
		public static bool operator >(BrisaniaTimeStamp value1, BrisaniaTimeStamp value2)
		{
			if (Debug.TRACE)
			{
				Debug.logMethod(MethodInfo.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, value1, value2, "Not implemented.");
			}
			return false;
		}

		public static bool operator >=(BrisaniaTimeStamp value1, BrisaniaTimeStamp value2)
		{
			if (Debug.TRACE)
			{
				Debug.logMethod(MethodInfo.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, value1, value2, "Not implemented.");
			}
			return false;
		}
		/// <summary>
		/// Explicit conversions run only with a cast written out, such as (DateTime)ts.
		/// </summary>
		public static explicit operator System.DateTime(BrisaniaTimeStamp value1)
		{
			if (Debug.TRACE)
			{
				Debug.logMethod(MethodInfo.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, value1, "Not implemented.");
			}
			return new DateTime();
		}
		public static explicit operator BrisaniaTimeStamp(BrisaniaTimeStampLTZ value1)
		{
			if (Debug.TRACE)
			{
				Debug.logMethod(MethodInfo.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, value1, "Not implemented.");
			}
			return new BrisaniaTimeStamp();
		}
		public static explicit operator BrisaniaTimeStamp(BrisaniaTimeStampTZ value1)
		{
			if (Debug.TRACE)
			{
				Debug.logMethod(MethodInfo.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, value1, "Not implemented.");
			}
			return new BrisaniaTimeStamp();
		}
		public static explicit operator BrisaniaTimeStamp(string tsStr)
		{
			if (Debug.TRACE)
			{
				Debug.logMethod(MethodInfo.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, tsStr, "Not implemented.");
			}
			return new BrisaniaTimeStamp();
		}
		/// <summary>
		/// Because this conversion is implicit, an assignment such as BrisaniaTimeStamp t =
		/// someDateTime, or passing a DateTime where this type is expected, goes through this
		/// operator rather than through the DateTime constructor.
		/// </summary>
		public static implicit operator BrisaniaTimeStamp(System.DateTime value1)
		{
			if (Debug.TRACE)
			{
				Debug.logMethod(MethodInfo.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, value1, "Not implemented.");
			}
			return new BrisaniaTimeStamp();
		}

		public static implicit operator BrisaniaTimeStamp(BrisaniaDate value1)
		{
			if (Debug.TRACE)
			{
				Debug.logMethod(MethodInfo.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, value1, "Not implemented.");
			}
			return new BrisaniaTimeStamp();
		}
		/// <summary>
		/// Returns the stored array itself, so a caller that changes its contents changes what
		/// every copy of this struct sees. It is null for Null and for the default struct.
		/// </summary>
		public byte[] BinData
		{
			get
			{
				// GetType() on a struct boxes a copy to read its runtime type; this happens only
				// when tracing is on.
				if (Debug.TRACE)
				{
					Debug.logMethod(GetType().Name, MethodBase.GetCurrentMethod().Name, binData);
				}
				return binData;
			}
		}
		public int Day
		{
			get
			{
				if (Debug.TRACE)
				{
					Debug.logMethod(GetType().Name, MethodBase.GetCurrentMethod().Name, day);
				}
				return day;
			}
		}
		public int Hour
		{
			get
			{
				if (Debug.TRACE)
				{
					Debug.logMethod(GetType().Name, MethodBase.GetCurrentMethod().Name, hour);
				}
				return hour;
			}
		}
		/// <summary>
		/// Required by INullable. It is true only for Null and copies of it; new
		/// BrisaniaTimeStamp() reports false even though all its parts are zero.
		/// </summary>
		public bool IsNull
		{
			get
			{
				if (Debug.TRACE)
				{
					Debug.logMethod(GetType().Name, MethodBase.GetCurrentMethod().Name, isNull);
				}
				return isNull;
			}
		}
		/// <summary>
		/// Has a fractional part only when the value was built by the double-millisecond
		/// constructor.
		/// </summary>
		public double Millisecond
		{
			get
			{
				if (Debug.TRACE)
				{
					Debug.logMethod(GetType().Name, MethodBase.GetCurrentMethod().Name, millisecond);
				}
				return millisecond;
			}
		}
		public int Minute
		{
			get
			{
				if (Debug.TRACE)
				{
					Debug.logMethod(GetType().Name, MethodBase.GetCurrentMethod().Name, minute);
				}
				return minute;
			}
		}
		public int Month
		{
			get
			{
				if (Debug.TRACE)
				{
					Debug.logMethod(GetType().Name, MethodBase.GetCurrentMethod().Name, month);
				}
				return month;
			}
		}
		/// <summary>
		/// Covers the full fraction of the second, so a DateTime with 250 ms reports 250,000,000
		/// here, not 0.
		/// </summary>
		public int Nanosecond
		{
			get
			{
				if (Debug.TRACE)
				{
					Debug.logMethod(GetType().Name, MethodBase.GetCurrentMethod().Name, nanosecond);
				}
				return nanosecond;
			}
		}
		public int Second
		{
			get
			{
				if (Debug.TRACE)
				{
					Debug.logMethod(GetType().Name, MethodBase.GetCurrentMethod().Name, second);
				}
				return second;
			}
		}
		/// <summary>
		/// For Null and the default struct this is the default DateTime, midnight on 1 January of
		/// year 1, not an exception.
		/// </summary>
		public System.DateTime Value
		{
			get
			{
				if (Debug.TRACE)
				{
					Debug.logMethod(GetType().Name, MethodBase.GetCurrentMethod().Name, value);
				}
				return value;
			}
		}
		public int Year
		{
			get
			{
				if (Debug.TRACE)
				{
					Debug.logMethod(GetType().Name, MethodBase.GetCurrentMethod().Name, year);
				}
				return year;
			}
		}
		public BrisaniaTimeStamp AddDays(double days)
		{
			if (Debug.TRACE)
			{
				Debug.logMethod(GetType().Name, MethodBase.GetCurrentMethod().Name, days, "Not implemented.");
			}
			return new BrisaniaTimeStamp();
		}
		public BrisaniaTimeStamp AddHours(double hours)
		{
			if (Debug.TRACE)
			{
				Debug.logMethod(GetType().Name, MethodBase.GetCurrentMethod().Name, hours, "Not implemented.");
			}
			return new BrisaniaTimeStamp();
		}
		public BrisaniaTimeStamp AddMilliseconds(double milliseconds)
		{
			if (Debug.TRACE)
			{
				Debug.logMethod(GetType().Name, MethodBase.GetCurrentMethod().Name, milliseconds, "Not implemented.");
			}
			return new BrisaniaTimeStamp();
		}
		public BrisaniaTimeStamp AddMinutes(double minutes)
		{
			if (Debug.TRACE)
			{
				Debug.logMethod(GetType().Name, MethodBase.GetCurrentMethod().Name, minutes, "Not implemented.");
			}
			return new BrisaniaTimeStamp();
		}
		public BrisaniaTimeStamp AddMonths(long months)
		{
			if (Debug.TRACE)
			{
				Debug.logMethod(GetType().Name, MethodBase.GetCurrentMethod().Name, months, "Not implemented.");
			}
			return new BrisaniaTimeStamp();
		}
		public BrisaniaTimeStamp AddNanoseconds(long nanoseconds)
		{
			if (Debug.TRACE)
			{
				Debug.logMethod(GetType().Name, MethodBase.GetCurrentMethod().Name, nanoseconds, "Not implemented.");
			}
			return new BrisaniaTimeStamp();
		}
		public BrisaniaTimeStamp AddSeconds(double seconds)
		{
			if (Debug.TRACE)
			{
				Debug.logMethod(GetType().Name, MethodBase.GetCurrentMethod().Name, seconds, "Not implemented.");
			}
			return new BrisaniaTimeStamp();
		}
		public BrisaniaTimeStamp AddYears(int years)
		{
			if (Debug.TRACE)
			{
				Debug.logMethod(GetType().Name, MethodBase.GetCurrentMethod().Name, years, "Not implemented.");
			}
			return new BrisaniaTimeStamp();
		}
		/// <summary>
		/// IComparable passes the other operand as object, so a BrisaniaTimeStamp argument arrives
		/// boxed.
		/// </summary>
		public int CompareTo(object obj)
		{
			if (Debug.TRACE)
			{
				Debug.logMethod(GetType().Name, MethodBase.GetCurrentMethod().Name, obj, "Not implemented.");
			}
			return 0;
		}
		public override bool Equals(object obj)
		{
			if (Debug.TRACE)
			{
				Debug.logMethod(GetType().Name, MethodBase.GetCurrentMethod().Name, obj, "Not implemented.");
			}
			return false;
		}
		/// <summary>
		/// A call with two BrisaniaTimeStamp arguments binds to this overload rather than to
		/// object.Equals(object, object), because its parameter types match exactly.
		/// </summary>
		public static bool Equals(BrisaniaTimeStamp value1, BrisaniaTimeStamp value2)
		{
			if (Debug.TRACE)
			{
				Debug.logMethod(MethodInfo.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, value1, value2, "Not implemented.");
			}
			return false;
		}
		public BrisaniaIntervalDS GetDaysBetween(BrisaniaTimeStamp value1)
		{
			if (Debug.TRACE)
			{
				Debug.logMethod(MethodInfo.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, value1, "Not implemented.");
			}
			return new BrisaniaIntervalDS();
		}
		public static BrisaniaTimeStamp GetSysDate()
		{
			if (Debug.TRACE)
			{
				Debug.logMethod(MethodInfo.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, "Not implemented.");
			}
			return new BrisaniaTimeStamp();
		}
		/// <summary>
		/// XmlSchemaProvider requires this method to be public and static, take an XmlSchemaSet and
		/// return the qualified name of the type's schema.
		/// </summary>
		public static XmlQualifiedName GetXsdType(XmlSchemaSet schemaSet)
		{
			if (Debug.TRACE)
			{
				Debug.logMethod(MethodInfo.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, schemaSet, "Not implemented.");
			}
			return new XmlQualifiedName();
		}
		public BrisaniaIntervalYM GetYearsBetween(BrisaniaTimeStamp value1)
		{
			if (Debug.TRACE)
			{
				Debug.logMethod(MethodInfo.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, value1, "Not implemented.");
			}
			return new BrisaniaIntervalYM();
		}
		public static bool GreaterThan(BrisaniaTimeStamp value1, BrisaniaTimeStamp value2)
		{
			if (Debug.TRACE)
			{
				Debug.logMethod(MethodInfo.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, value1, value2, "Not implemented.");
			}
			return false;
		}
		public static bool GreaterThanOrEqual(BrisaniaTimeStamp value1, BrisaniaTimeStamp value2)
		{
			if (Debug.TRACE)
			{
				Debug.logMethod(MethodInfo.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, value1, value2, "Not implemented.");
			}
			return false;
		}
		public static bool LessThan(BrisaniaTimeStamp value1, BrisaniaTimeStamp value2)
		{
			if (Debug.TRACE)
			{
				Debug.logMethod(MethodInfo.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, value1, value2, "Not implemented.");
			}
			return false;
		}
		public static bool LessThanOrEqual(BrisaniaTimeStamp value1, BrisaniaTimeStamp value2)
		{
			if (Debug.TRACE)
			{
				Debug.logMethod(MethodInfo.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, value1, value2, "Not implemented.");
			}
			return false;
		}
		public static bool NotEquals(BrisaniaTimeStamp value1, BrisaniaTimeStamp value2)
		{
			if (Debug.TRACE)
			{
				Debug.logMethod(MethodInfo.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, value1, value2, "Not implemented.");
			}
			return false;
		}
		public static BrisaniaTimeStamp Parse(string tsStr)
		{
			if (Debug.TRACE)
			{
				Debug.logMethod(MethodInfo.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, tsStr, "Not implemented.");
			}
			return new BrisaniaTimeStamp();
		}
		public static BrisaniaTimeStamp SetPrecision(BrisaniaTimeStamp value1, int fracSecPrecision)
		{
			if (Debug.TRACE)
			{
				Debug.logMethod(MethodInfo.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, value1, fracSecPrecision, "Not implemented.");
			}
			return new BrisaniaTimeStamp();
		}
		public BrisaniaDate ToBrisaniaDate()
		{
			if (Debug.TRACE)
			{
				Debug.logMethod(MethodInfo.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, "Not implemented.");
			}
			return new BrisaniaDate();
		}
		public BrisaniaTimeStampLTZ ToBrisaniaTimeStampLTZ()
		{
			if (Debug.TRACE)
			{
				Debug.logMethod(MethodInfo.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, "Not implemented.");
			}
			return new BrisaniaTimeStampLTZ();
		}
		public BrisaniaTimeStampTZ ToBrisaniaTimeStampTZ()
		{
			if (Debug.TRACE)
			{
				Debug.logMethod(MethodInfo.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, "Not implemented.");
			}
			return new BrisaniaTimeStampTZ();
		}
		/// <summary>
		/// Formats only value, using DateTime.ToString and the current culture, so nanosecond
		/// detail below the millisecond never appears. Null formats as the default DateTime rather
		/// than as a null marker.
		/// </summary>
		public override string ToString()
		{
			if (Debug.TRACE)
			{
				Debug.logMethod(MethodInfo.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, "Not implemented.");
			}
			return value.ToString();
		}
		/// <summary>
		/// IXmlSerializable expects null here when a schema provider supplies the schema, as
		/// GetXsdType is registered to do through the attribute.
		/// </summary>
		public System.Xml.Schema.XmlSchema GetSchema()
		{
			return null;
		}
		public void ReadXml(System.Xml.XmlReader reader)
		{
		}
		public void WriteXml(System.Xml.XmlWriter writer)
		{
		}
	}
}
