/*
 * Holds a day-to-second interval as separate day, hour, minute, second and fraction fields, plus
 * an optional TimeSpan and total-day count, and marks a database null through a private flag. Each
 * constructor assigns the fields straight from its arguments, and only the TimeSpan constructor
 * fills value, so intervals built from components keep value at TimeSpan.Zero. ToString relies on
 * that split: it formats the components itself when value is zero but a component is set, and
 * otherwise defers to TimeSpan.ToString. Most members first log their name and arguments through
 * Debug.logMethod when Debug.TRACE is on.
 */
using System;
using System.Reflection;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Brisania.DataAccess.Client;
using ixnefen;

namespace Brisania.DataAccess.Types
{
	/// <summary>
	/// The XmlSchemaProvider attribute makes XmlSerializer call the static GetXsdType method for
	/// the schema type, instead of calling GetSchema on an instance.
	/// </summary>
	[Serializable]
	[XmlSchemaProvider("GetXsdType")]
	public struct BrisaniaIntervalDS : IComparable, INullable, IXmlSerializable
	{
		/// <summary>
		/// The literals are all int, so overload resolution picks the nanosecond constructor over
		/// the millisecond one: nanoseconds is 999999999, milliseconds is 0, and value stays
		/// TimeSpan.Zero.
		/// </summary>
		public static readonly BrisaniaIntervalDS MaxValue = new BrisaniaIntervalDS(999999999, 23, 59, 59, 999999999);
		/// <summary>
		/// Every component is negative here, including hours, minutes and seconds, and ToString
		/// prints each with its own sign.
		/// </summary>
		public static readonly BrisaniaIntervalDS MinValue = new BrisaniaIntervalDS(-999999999, -23, -59, -59, -999999999);

		/// <summary>
		/// Built through CreateNull, because no public constructor can set isNull to true.
		/// </summary>
		public static readonly BrisaniaIntervalDS Null = CreateNull();
		/// <summary>
		/// Left as the default struct: every number is zero, binData is null rather than an empty
		/// array, and isNull is false.
		/// </summary>
		public static readonly BrisaniaIntervalDS Zero;

		/// <summary>
		/// Holds the caller's array only when the byte[] constructor is used; the other
		/// constructors store a fresh empty array.
		/// </summary>
		private byte[] binData;
		private int days;
		private int hours;
		private bool isNull;
		/// <summary>
		/// Filled only by the millisecond and TimeSpan constructors; an instance from the
		/// nanosecond constructor reports 0 here even when nanoseconds is set.
		/// </summary>
		private double milliseconds;
		private int minutes;
		/// <summary>
		/// Derived from milliseconds by the millisecond and TimeSpan constructors, and taken as
		/// given by the nanosecond constructor.
		/// </summary>
		private int nanoseconds;
		private int seconds;
		/// <summary>
		/// Set only by the double and TimeSpan constructors; instances built from components keep
		/// 0.
		/// </summary>
		private double totalDays;
		/// <summary>
		/// Anything other than TimeSpan.Zero here makes ToString use TimeSpan formatting and ignore
		/// the separate components.
		/// </summary>
		private TimeSpan value;

		/// <summary>
		/// Starts from the all-zero default, so a null instance also carries zero components and a
		/// null binData.
		/// </summary>
		private static BrisaniaIntervalDS CreateNull()
		{
			BrisaniaIntervalDS interval = new BrisaniaIntervalDS();
			interval.isNull = true;
			return interval;
		}

		/// <summary>
		/// Stores the array reference as passed, not a copy, so later changes to the caller's array
		/// show through BinData. Each struct constructor assigns every field before using this,
		/// which the compiler requires before calling GetType.
		/// </summary>
		public BrisaniaIntervalDS(byte[] binData)
		{
			this.binData = binData;
			this.days = 0;
			this.hours = 0;
			this.isNull = false;
			this.milliseconds = 0;
			this.minutes = 0;
			this.nanoseconds = 0;
			this.seconds = 0;
			this.totalDays = 0;
			this.value = new TimeSpan();

			if (Debug.TRACE)
				Debug.logMethod(this.GetType().Name, MethodBase.GetCurrentMethod().Name, binData, "Not implemented.");
		}

		/// <summary>
		/// Only totalDays is kept; the components and value stay zero, so ToString on such an
		/// instance prints "00:00:00".
		/// </summary>
		public BrisaniaIntervalDS(double totalDays)
		{
			this.binData = new byte[0];
			this.days = 0;
			this.hours = 0;
			this.isNull = false;
			this.milliseconds = 0;
			this.minutes = 0;
			this.nanoseconds = 0;
			this.seconds = 0;
			this.totalDays = totalDays;
			this.value = new TimeSpan();

			if (Debug.TRACE)
				Debug.logMethod(this.GetType().Name, MethodBase.GetCurrentMethod().Name, totalDays, "Not implemented.");
		}

		public BrisaniaIntervalDS(string intervalStr)
		{
			this.binData = new byte[0];
			this.days = 0;
			this.hours = 0;
			this.isNull = false;
			this.milliseconds = 0;
			this.minutes = 0;
			this.nanoseconds = 0;
			this.seconds = 0;
			this.totalDays = 0;
			this.value = new TimeSpan();

			if (Debug.TRACE)
				Debug.logMethod(this.GetType().Name, MethodBase.GetCurrentMethod().Name, intervalStr, "Not implemented.");
		}

		/// <summary>
		/// The components come from TimeSpan's normalized parts. For 1 day 2:03:04.5678 the fields
		/// become days 1, hours 2, minutes 3, seconds 4, milliseconds 567 and nanoseconds
		/// 567000000. Ticks below one millisecond are dropped from nanoseconds but remain in value
		/// and totalDays.
		/// </summary>
		public BrisaniaIntervalDS(TimeSpan data)
		{
			this.binData = new byte[0];
			this.days = data.Days;
			this.hours = data.Hours;
			this.isNull = false;
			this.milliseconds = data.Milliseconds;
			this.minutes = data.Minutes;
			// TimeSpan.Milliseconds lies between -999 and 999, so the product stays inside int
			// range.
			this.nanoseconds = data.Milliseconds * 1000000;
			this.seconds = data.Seconds;
			this.totalDays = data.TotalDays;
			this.value = data;

			if (Debug.TRACE)
				Debug.logMethod(this.GetType().Name, MethodBase.GetCurrentMethod().Name, data);
		}

		/// <summary>
		/// Picked when the fifth argument is a double; an int fifth argument selects the nanosecond
		/// overload instead. No range checks are made, so hours of 30 stay 30.
		/// </summary>
		public BrisaniaIntervalDS(int days, int hours, int minutes, int seconds, double milliseconds)
		{
			this.binData = new byte[0];
			this.days = days;
			this.hours = hours;
			this.isNull = false;
			this.milliseconds = milliseconds;
			this.minutes = minutes;
			// The cast truncates toward zero: 1.5 ms gives 1500000 and 0.0000004 ms gives 0. The
			// product fits an int only while milliseconds stays below about 2147.48 in absolute
			// value.
			this.nanoseconds = (int)(milliseconds * 1000000);
			this.seconds = seconds;
			this.totalDays = 0;
			this.value = new TimeSpan();

			if (Debug.TRACE)
				Debug.logMethod(this.GetType().Name, MethodBase.GetCurrentMethod().Name, days, hours, minutes, seconds, milliseconds);
		}

		/// <summary>
		/// Milliseconds is left at 0 and not derived from nanoseconds, so the two fields can
		/// disagree for instances built this way.
		/// </summary>
		public BrisaniaIntervalDS(int days, int hours, int minutes, int seconds, int nanoseconds)
		{
			this.binData = new byte[0];
			this.days = days;
			this.hours = hours;
			this.isNull = false;
			this.milliseconds = 0;
			this.minutes = minutes;
			this.nanoseconds = nanoseconds;
			this.seconds = seconds;
			this.totalDays = 0;
			this.value = new TimeSpan();

			if (Debug.TRACE)
				Debug.logMethod(this.GetType().Name, MethodBase.GetCurrentMethod().Name, days, hours, minutes, seconds, nanoseconds, "Not Implemented");
		}

		public static BrisaniaIntervalDS operator -(BrisaniaIntervalDS value1)
		{
			if (Debug.TRACE)
				Debug.logMethod(MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, value1, "Not implemented");

			return new BrisaniaIntervalDS();
		}

		public static BrisaniaIntervalDS operator -(BrisaniaIntervalDS value1, BrisaniaIntervalDS value2)
		{
			if (Debug.TRACE)
				Debug.logMethod(MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, value1, value2, "Not implemented");

			return new BrisaniaIntervalDS();
		}

		public static bool operator !=(BrisaniaIntervalDS value1, BrisaniaIntervalDS value2)
		{
			if (Debug.TRACE)
				Debug.logMethod(MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, value1, value2, "Not implemented");

			return false;
		}

		public static BrisaniaIntervalDS operator *(BrisaniaIntervalDS value1, int multiplier)
		{
			if (Debug.TRACE)
				Debug.logMethod(MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, value1, multiplier, "Not implemented");

			return new BrisaniaIntervalDS();
		}

		public static BrisaniaIntervalDS operator /(BrisaniaIntervalDS value1, int divisor)
		{
			if (Debug.TRACE)
				Debug.logMethod(MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, value1, divisor, "Not implemented");

			return new BrisaniaIntervalDS();
		}

		public static BrisaniaIntervalDS operator +(BrisaniaIntervalDS value1, BrisaniaIntervalDS value2)
		{
			if (Debug.TRACE)
				Debug.logMethod(MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, value1, value2, "Not implemented");

			return new BrisaniaIntervalDS();
		}

		public static bool operator <(BrisaniaIntervalDS value1, BrisaniaIntervalDS value2)
		{
			if (Debug.TRACE)
				Debug.logMethod(MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, value1, value2, "Not implemented");

			return false;
		}

		public static bool operator <=(BrisaniaIntervalDS value1, BrisaniaIntervalDS value2)
		{
			if (Debug.TRACE)
				Debug.logMethod(MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, value1, value2, "Not implemented");

			return false;
		}

		public static bool operator ==(BrisaniaIntervalDS value1, BrisaniaIntervalDS value2)
		{
			if (Debug.TRACE)
				Debug.logMethod(MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, value1, value2, "Not implemented");

			return false;
		}

		public static bool operator >(BrisaniaIntervalDS value1, BrisaniaIntervalDS value2)
		{
			if (Debug.TRACE)
				Debug.logMethod(MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, value1, value2, "Not implemented");

			return false;
		}

		public static bool operator >=(BrisaniaIntervalDS value1, BrisaniaIntervalDS value2)
		{
			if (Debug.TRACE)
				Debug.logMethod(MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, value1, value2, "Not implemented");

			return false;
		}

		public static explicit operator TimeSpan(BrisaniaIntervalDS value1)
		{
			if (Debug.TRACE)
				Debug.logMethod(MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, value1, "Not implemented");

			return new TimeSpan();
		}

		public static explicit operator BrisaniaIntervalDS(string intervalStr)
		{
			if (Debug.TRACE)
				Debug.logMethod(MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, intervalStr, "Not implemented");

			return new BrisaniaIntervalDS();
		}

		public static implicit operator BrisaniaIntervalDS(TimeSpan value1)
		{
			if (Debug.TRACE)
				Debug.logMethod(MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, value1, "Not implemented");

			return new BrisaniaIntervalDS();
		}

		/// <summary>
		/// Returns the stored array itself, so a caller who writes into it changes this instance's
		/// data.
		/// </summary>
		public byte[] BinData
		{
			get
			{
				if (Debug.TRACE)
					Debug.logMethod(this.GetType().Name, MethodBase.GetCurrentMethod().Name, binData, "Not implemented");

				return this.binData;
			}
		}

		/// <summary>
		/// Returns the component as stored; for component-built instances no normalization is
		/// applied, so 48 hours stays 48 hours with days 0.
		/// </summary>
		public int Days
		{
			get
			{
				if (Debug.TRACE)
					Debug.logMethod(this.GetType().Name, MethodBase.GetCurrentMethod().Name, this.days);

				return this.days;
			}
		}

		public int Hours
		{
			get
			{
				if (Debug.TRACE)
					Debug.logMethod(this.GetType().Name, MethodBase.GetCurrentMethod().Name, this.hours);

				return this.hours;
			}
		}

		/// <summary>
		/// True only for the Null instance, since CreateNull is the only code that sets the flag.
		/// </summary>
		public bool IsNull
		{
			get
			{
				if (Debug.TRACE)
					Debug.logMethod(this.GetType().Name, MethodBase.GetCurrentMethod().Name, this.isNull);

				return this.isNull;
			}
		}

		public double Milliseconds
		{
			get
			{
				if (Debug.TRACE)
					Debug.logMethod(this.GetType().Name, MethodBase.GetCurrentMethod().Name, this.milliseconds);

				return this.milliseconds;
			}
		}

		public int Minutes
		{
			get
			{
				if (Debug.TRACE)
					Debug.logMethod(this.GetType().Name, MethodBase.GetCurrentMethod().Name, this.minutes);

				return this.minutes;
			}
		}

		public int Nanoseconds
		{
			get
			{
				if (Debug.TRACE)
					Debug.logMethod(this.GetType().Name, MethodBase.GetCurrentMethod().Name, this.nanoseconds);

				return this.nanoseconds;
			}
		}

		public int Seconds
		{
			get
			{
				if (Debug.TRACE)
					Debug.logMethod(this.GetType().Name, MethodBase.GetCurrentMethod().Name, this.seconds);

				return this.seconds;
			}
		}

		/// <summary>
		/// Reads 0 for instances built from components or bytes, because those constructors never
		/// compute it.
		/// </summary>
		public double TotalDays
		{
			get
			{
				if (Debug.TRACE)
					Debug.logMethod(this.GetType().Name, MethodBase.GetCurrentMethod().Name, this.totalDays, "Not implemented");

				return this.totalDays;
			}
		}

		/// <summary>
		/// TimeSpan.Zero for every instance not made by the TimeSpan constructor, including
		/// MaxValue and MinValue.
		/// </summary>
		public TimeSpan Value
		{
			get
			{
				if (Debug.TRACE)
					Debug.logMethod(this.GetType().Name, MethodBase.GetCurrentMethod().Name, this.value, "Not implemented");

				return this.value;
			}
		}

		public int CompareTo(object obj)
		{
			if (Debug.TRACE)
				Debug.logMethod(this.GetType().Name, MethodBase.GetCurrentMethod().Name, obj, "Not implemented");

			return 0;
		}

		public override bool Equals(object obj)
		{
			if (Debug.TRACE)
				Debug.logMethod(this.GetType().Name, MethodBase.GetCurrentMethod().Name, obj, "Not implemented");

			return false;
		}

		public static bool Equals(BrisaniaIntervalDS value1, BrisaniaIntervalDS value2)
		{
			if (Debug.TRACE)
				Debug.logMethod(MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, value1, value2, "Not implemented");

			return false;
		}

		public static XmlQualifiedName GetXsdType(XmlSchemaSet schemaSet)
		{
			if (Debug.TRACE)
				Debug.logMethod(MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, schemaSet, "Not implemented");

			return new XmlQualifiedName();
		}

		public static bool GreaterThan(BrisaniaIntervalDS value1, BrisaniaIntervalDS value2)
		{
			if (Debug.TRACE)
				Debug.logMethod(MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, value1, value2, "Not implemented");

			return false;
		}

		public static bool GreaterThanOrEqual(BrisaniaIntervalDS value1, BrisaniaIntervalDS value2)
		{
			if (Debug.TRACE)
				Debug.logMethod(MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, value1, value2, "Not implemented");

			return false;
		}

		public static bool LessThan(BrisaniaIntervalDS value1, BrisaniaIntervalDS value2)
		{
			if (Debug.TRACE)
				Debug.logMethod(MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, value1, value2, "Not implemented");

			return false;
		}

		public static bool LessThanOrEqual(BrisaniaIntervalDS value1, BrisaniaIntervalDS value2)
		{
			if (Debug.TRACE)
				Debug.logMethod(MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, value1, value2, "Not implemented");

			return false;
		}

		public static bool NotEquals(BrisaniaIntervalDS value1, BrisaniaIntervalDS value2)
		{
			if (Debug.TRACE)
				Debug.logMethod(MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, value1, value2, "Not implemented");

			return false;
		}

		public static BrisaniaIntervalDS Parse(string intervalStr)
		{
			if (Debug.TRACE)
				Debug.logMethod(MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, intervalStr, "Not implemented");

			return new BrisaniaIntervalDS();
		}

		public static BrisaniaIntervalDS SetPrecision(BrisaniaIntervalDS value1, int dayPrecision, int fracSecPrecision)
		{
            if (Debug.TRACE)
                Debug.logMethod(MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, value1, dayPrecision, fracSecPrecision, "Not implemented");

            return new BrisaniaIntervalDS();
		}

        public override string ToString()
        {
            if (Debug.TRACE)
                Debug.logMethod(MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name);

            // Components are checked only when value is zero, because a nonzero value comes from
            // the TimeSpan constructor and its components repeat it. MaxValue takes this branch
            // and prints "999999999.23:59:59.999999999". Milliseconds is not tested, so an
            // interval whose milliseconds truncated to 0 nanoseconds falls through and prints
            // "00:00:00".
            if (value == TimeSpan.Zero && (days != 0 || hours != 0 || minutes != 0 || seconds != 0 || nanoseconds != 0))
                return string.Format("{0}.{1:00}:{2:00}:{3:00}.{4:000000000}", days, hours, minutes, seconds, nanoseconds);

            // Reached for Zero, Null and TimeSpan-built instances; Null therefore prints
            // "00:00:00" like Zero, and a TimeSpan of 1.02:03:04.5678 prints as
            // "1.02:03:04.5678000".
            return value.ToString();
        }

		#region IXmlSerializable Members

		/// <summary>
		/// Returning null follows the IXmlSerializable convention; the schema type comes from the
		/// XmlSchemaProvider attribute instead.
		/// </summary>
		public XmlSchema GetSchema()
		{
			return null;
		}

		public void ReadXml(XmlReader reader)
		{
		}

		public void WriteXml(XmlWriter writer)
		{
		}

		#endregion IXmlSerializable Members
	}
}
