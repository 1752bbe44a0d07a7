/*
 * Wraps a DateTime in a serializable value type for the data-access layer, keeping its year,
 * month, day, hour, minute and second in separate fields and adding a flag for a null database
 * value. The constructors set the parts and the DateTime together, and no member shown changes
 * them afterwards. The comparisons, equality members, hash code, day difference and text form read
 * only the DateTime field, so the parts and the null flag play no part in ordering. The named
 * static helpers forward to the operators, and nearly every member passes its name and arguments
 * to ixnefen.Debug.logMethod when ixnefen.Debug.TRACE is set.
 */
using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

/**
 * BrisaniaDate
 * -- SQL92date time type으로 Class와 NET DateTime Class와 mapping
 */
namespace Brisania.DataAccess.Types
{
    /// <summary>
    /// The XmlSchemaProvider attribute makes XmlSerializer call the static GetXsdType method to get
    /// the schema type for this struct, instead of building one from its fields.
    /// </summary>
    [Serializable()]
    [XmlSchemaProvider("GetXsdType")]
    public struct BrisaniaDate : IComparable, INullable
    {
        // Fields
        public static readonly BrisaniaDate MaxValue = new BrisaniaDate(DateTime.MaxValue);
        /// <summary>
        /// MinValue goes through the DateTime constructor, so its parts are read from
        /// DateTime.MinValue and its byte array is empty. Null is built differently and leaves the
        /// byte array null.
        /// </summary>
        public static readonly BrisaniaDate MinValue = new BrisaniaDate(DateTime.MinValue);
        /// <summary>
        /// Null holds a zero-tick DateTime, which equals DateTime.MinValue. So Null == MinValue
        /// returns true and both give the same hash code, and callers must read IsNull to tell them
        /// apart.
        /// </summary>
        public static readonly BrisaniaDate Null = CreateNull();
        /// <summary>
        /// The DateTime, string and integer constructors set this to an empty array. Null and a
        /// default instance leave it null.
        /// </summary>
        private byte[] binData;
        private int day;
        private int hour;
        /// <summary>
        /// Only CreateNull sets this to true, and every public constructor sets it to false.
        /// </summary>
        private bool isNull;
        private int minute;
        private int month;
        private int second;
        /// <summary>
        /// This holds the full DateTime. It is the only field that the operators, CompareTo,
        /// Equals, GetHashCode, GetDaysBetween and ToString read, and the int fields repeat its
        /// parts for the getters.
        /// </summary>
        private DateTime value;
        private int year;

        /// <summary>
        /// new BrisaniaDate() is the default struct: every int is 0, binData is null and value is a
        /// zero-tick DateTime. Only the flag is then changed.
        /// </summary>
        private static BrisaniaDate CreateNull()
        {
            BrisaniaDate date = new BrisaniaDate();
            date.isNull = true;
            return date;
        }

        // Constructors
        public BrisaniaDate(byte[] binData)
        {
            this.binData = binData;
            this.day = 0;
            this.hour = 0;
            this.isNull = false;
            this.minute = 0;
            this.month = 0;
            this.second = 0;
            this.value = new DateTime();
            this.year = 0;

            if (ixnefen.Debug.TRACE) ixnefen.Debug.logMethod(this.GetType().Name, System.Reflection.MethodBase.GetCurrentMethod().Name, binData, "Not implemented.");
        }

        /// <summary>
        /// Copies data unchanged, including its milliseconds and Kind. Two instances with the same
        /// six parts can therefore compare unequal when their sub-second ticks differ.
        /// </summary>
        public BrisaniaDate(DateTime data)
        {
            this.binData = new byte[0];
            this.day = data.Day;
            this.hour = data.Hour;
            this.isNull = false;
            this.minute = data.Minute;
            this.month = data.Month;
            this.second = data.Second;
            this.value = data;
            this.year = data.Year;

            // When TRACE is set, the type name, this constructor's name and the argument go to
            // logMethod, and the other members follow the same pattern.
            if (ixnefen.Debug.TRACE) ixnefen.Debug.logMethod(this.GetType().Name, System.Reflection.MethodBase.GetCurrentMethod().Name, data);
        }

        public BrisaniaDate(string datStr)
        {
            // Convert.ToDateTime reads the text under the current culture, so the same string can
            // give different results under other settings. Text it cannot read raises
            // FormatException, while a null string gives the parts of DateTime.MinValue.
            DateTime dateTime = Convert.ToDateTime(datStr);

            this.binData = new byte[0];
            this.day = dateTime.Day;
            this.hour = dateTime.Hour;
            this.isNull = false;
            this.minute = dateTime.Minute;
            this.month = dateTime.Month;
            this.second = dateTime.Second;
            // value is rebuilt from six parts, which drops the sub-second ticks and the Kind. For
            // example, a parsed time of 10:15:30.750 is stored as 10:15:30, whereas Parse keeps
            // the .750.
            this.value = new DateTime(dateTime.Year, dateTime.Month, dateTime.Day,
                                        dateTime.Hour, dateTime.Minute, dateTime.Second);
            this.year = dateTime.Year;

            if (ixnefen.Debug.TRACE) ixnefen.Debug.logMethod(this.GetType().Name, System.Reflection.MethodBase.GetCurrentMethod().Name, datStr);
        }

        /// <summary>
        /// The time parts are zero and value is midnight of the given day. DateTime throws
        /// ArgumentOutOfRangeException for an impossible day, such as month 13 or day 31 of month
        /// 4.
        /// </summary>
        public BrisaniaDate(int year, int month, int day)
        {
            this.binData = new byte[0];
            this.day = day;
            this.hour = 0;
            this.isNull = false;
            this.minute = 0;
            this.month = month;
            this.second = 0;
            this.value = new DateTime(year, month, day);
            this.year = year;

            if (ixnefen.Debug.TRACE) ixnefen.Debug.logMethod(this.GetType().Name, System.Reflection.MethodBase.GetCurrentMethod().Name, year, month, day);
        }

        /// <summary>
        /// DateTime checks the time parts too, so hour 24 or second 60 throws
        /// ArgumentOutOfRangeException and no instance is made.
        /// </summary>
        public BrisaniaDate(int year, int month, int day, int hour, int minute, int second)
        {
            this.binData = new byte[0];
            this.day = day;
            this.hour = hour;
            this.isNull = false;
            this.minute = minute;
            this.month = month;
            this.second = second;
            this.value = new DateTime(year, month, day, hour, minute, second);
            this.year = year;

            if (ixnefen.Debug.TRACE) ixnefen.Debug.logMethod(this.GetType().Name, System.Reflection.MethodBase.GetCurrentMethod().Name, year, month, day, hour, minute, second);
        }

        // Overload Operators
        public static bool operator !=(BrisaniaDate value1, BrisaniaDate value2)
        {
            if (ixnefen.Debug.TRACE) ixnefen.Debug.logMethod(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name, value1, value2);

            // Only value is compared, so isNull and binData never affect the result. The
            // relational operators below use the same rule.
            return value1.value != value2.value;
        }

        public static bool operator <(BrisaniaDate value1, BrisaniaDate value2)
        {
            if (ixnefen.Debug.TRACE) ixnefen.Debug.logMethod(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name, value1, value2);

            return value1.value < value2.value;
        }

        public static bool operator <=(BrisaniaDate value1, BrisaniaDate value2)
        {
            if (ixnefen.Debug.TRACE) ixnefen.Debug.logMethod(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name, value1, value2);

            return value1.value <= value2.value;
        }

        public static bool operator ==(BrisaniaDate value1, BrisaniaDate value2)
        {
            if (ixnefen.Debug.TRACE) ixnefen.Debug.logMethod(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name, value1, value2);

            return value1.value == value2.value;
        }

        public static bool operator >(BrisaniaDate value1, BrisaniaDate value2)
        {
            if (ixnefen.Debug.TRACE) ixnefen.Debug.logMethod(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name, value1, value2);

            return value1.value > value2.value;
        }

        public static bool operator >=(BrisaniaDate value1, BrisaniaDate value2)
        {
            if (ixnefen.Debug.TRACE) ixnefen.Debug.logMethod(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name, value1, value2);

            return value1.value >= value2.value;
        }

        // Conversion Operators
        public static explicit operator BrisaniaDate(DateTime value1)
        {
            if (ixnefen.Debug.TRACE) ixnefen.Debug.logMethod(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name, value1);

            // Goes through the DateTime constructor, so the result keeps its milliseconds and
            // Kind.
            return new BrisaniaDate(value1);
        }

        public static explicit operator DateTime(BrisaniaDate value1)
        {
            if (ixnefen.Debug.TRACE) ixnefen.Debug.logMethod(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name, value1, "Not implemented.");

            return new DateTime();
        }

        public static explicit operator BrisaniaDate(BrisaniaTimeStamp value1)
        {
            if (ixnefen.Debug.TRACE) ixnefen.Debug.logMethod(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name, value1, "Not implemented.");

            return new BrisaniaDate();
        }

        public static explicit operator BrisaniaDate(string dateStr)
        {
            if (ixnefen.Debug.TRACE) ixnefen.Debug.logMethod(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name, dateStr, "Not implemented.");

            return new BrisaniaDate();
        }

        // Properties
        public byte[] BinData
        {
            get
            {
                if (ixnefen.Debug.TRACE) ixnefen.Debug.logMethod(this.GetType().Name, System.Reflection.MethodBase.GetCurrentMethod().Name, binData, "Not implemented.");

                return binData;
            }
        }

        public int Day
        {
            get
            {
                // Returns the stored part, which the DateTime, string and integer constructors
                // take from the same source as value.
                if (ixnefen.Debug.TRACE) ixnefen.Debug.logMethod(this.GetType().Name, System.Reflection.MethodBase.GetCurrentMethod().Name, day);

                return day;
            }
        }

        public int Hour
        {
            get
            {
                if (ixnefen.Debug.TRACE) ixnefen.Debug.logMethod(this.GetType().Name, System.Reflection.MethodBase.GetCurrentMethod().Name, hour);

                return hour;
            }
        }

        public bool IsNull
        {
            // Returns true for Null and its copies. An instance made with new BrisaniaDate()
            // returns false even though its fields match Null's.
            get
            {
                if (ixnefen.Debug.TRACE) ixnefen.Debug.logMethod(this.GetType().Name, System.Reflection.MethodBase.GetCurrentMethod().Name, isNull, "Not implemented.");

                return isNull;
            }
        }

        public int Minute
        {
            get
            {
                if (ixnefen.Debug.TRACE) ixnefen.Debug.logMethod(this.GetType().Name, System.Reflection.MethodBase.GetCurrentMethod().Name, minute);

                return minute;
            }
        }

        public int Month
        {
            get
            {
                if (ixnefen.Debug.TRACE) ixnefen.Debug.logMethod(this.GetType().Name, System.Reflection.MethodBase.GetCurrentMethod().Name, month);

                return month;
            }
        }

        public int Second
        {
            get
            {
                if (ixnefen.Debug.TRACE) ixnefen.Debug.logMethod(this.GetType().Name, System.Reflection.MethodBase.GetCurrentMethod().Name, second);

                return second;
            }
        }

        public DateTime Value
        {
            get
            {
                // For Null this returns the zero-tick DateTime and does not throw.
                if (ixnefen.Debug.TRACE) ixnefen.Debug.logMethod(this.GetType().Name, System.Reflection.MethodBase.GetCurrentMethod().Name, value);

                return value;
            }
        }

        public int Year
        {
            get
            {
                if (ixnefen.Debug.TRACE) ixnefen.Debug.logMethod(this.GetType().Name, System.Reflection.MethodBase.GetCurrentMethod().Name, year);

                return year;
            }
        }

        // public Method
        public int CompareTo(object obj)
        {
            if (ixnefen.Debug.TRACE) ixnefen.Debug.logMethod(this.GetType().Name, System.Reflection.MethodBase.GetCurrentMethod().Name, obj);

            // obj is unboxed as BrisaniaDate, so null throws NullReferenceException and any other
            // type throws InvalidCastException.
            return this.value.CompareTo(((BrisaniaDate)obj).value);
        }

        public override bool Equals(object obj)
        {
            if (ixnefen.Debug.TRACE) ixnefen.Debug.logMethod(this.GetType().Name, System.Reflection.MethodBase.GetCurrentMethod().Name, obj);

            // obj is cast the same way as in CompareTo, so null or another type throws. The check
            // then defers to ==, which writes a second trace entry.
            return this == (BrisaniaDate)obj;
        }

        public override int GetHashCode()
        {
            // The hash comes from value alone, the same field == compares, so equal instances hash
            // alike. This member makes no trace call.
            return this.value.GetHashCode();
        }

        public static bool Equals(BrisaniaDate value1, BrisaniaDate value2)
        {
            if (ixnefen.Debug.TRACE) ixnefen.Debug.logMethod(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name, value1, value2);

            // Forwards to ==, so with TRACE on, one call writes two log entries.
            return (value1 == value2);
        }

        public int GetDaysBetween(BrisaniaDate value1)
        {
            if (ixnefen.Debug.TRACE) ixnefen.Debug.logMethod(this.GetType().Name, System.Reflection.MethodBase.GetCurrentMethod().Name, value1);

            // The time of day is dropped from both sides before subtracting, and the result is
            // positive when this instance is later. For example, this at 00:01 and an argument at
            // 23:59 of the day before give 1, not 0.
            return (this.value.Date - value1.value.Date).Days;
        }

        public static BrisaniaDate GetSysDate()
        {
            if (ixnefen.Debug.TRACE) ixnefen.Debug.logMethod(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name, "Not implemented.");

            return new BrisaniaDate();
        }

        public static XmlQualifiedName GetXsdType(XmlSchemaSet schemaSet)
        {
            if (ixnefen.Debug.TRACE) ixnefen.Debug.logMethod(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name, schemaSet);

            // schemaSet is ignored and the xs:dateTime name in the XML Schema namespace is
            // returned, so serializers describe the struct as a plain dateTime.
            return new XmlQualifiedName("dateTime", "http://www.w3.org/2001/XMLSchema");
        }

        public static bool GreaterThan(BrisaniaDate value1, BrisaniaDate value2)
        {
            if (ixnefen.Debug.TRACE) ixnefen.Debug.logMethod(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name, value1, value2);

            // Like the other named helpers below, this forwards to the matching operator and so
            // compares only value.
            return (value1 > value2);
        }

        public static bool GreaterThanOrEqual(BrisaniaDate value1, BrisaniaDate value2)
        {
            if (ixnefen.Debug.TRACE) ixnefen.Debug.logMethod(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name, value1, value2);

            return (value1 >= value2);
        }

        public static bool LessThan(BrisaniaDate value1, BrisaniaDate value2)
        {
            if (ixnefen.Debug.TRACE) ixnefen.Debug.logMethod(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name, value1, value2);

            return (value1 < value2);
        }

        public static bool LessThanOrEqual(BrisaniaDate value1, BrisaniaDate value2)
        {
            if (ixnefen.Debug.TRACE) ixnefen.Debug.logMethod(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name, value1, value2);

            return (value1 <= value2);
        }

        public static bool NotEquals(BrisaniaDate value1, BrisaniaDate value2)
        {
            if (ixnefen.Debug.TRACE) ixnefen.Debug.logMethod(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name, value1, value2);

            return (value1 != value2);
        }

        public static BrisaniaDate Parse(string datStr)
        {
            if (ixnefen.Debug.TRACE) ixnefen.Debug.logMethod(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name, datStr);
            // DateTime.Parse uses the current culture: null throws ArgumentNullException and
            // unreadable text throws FormatException. Unlike the string constructor, this path
            // keeps milliseconds and Kind, because the DateTime constructor copies the value as it
            // is.
            return new BrisaniaDate(DateTime.Parse(datStr));
        }

        public BrisaniaTimeStamp ToBrisaniaTimeStamp()
        {
            if (ixnefen.Debug.TRACE) ixnefen.Debug.logMethod(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name);
            // Passes the full value, time of day included. For Null this is the zero-tick
            // DateTime.
            return new BrisaniaTimeStamp(this.value);
        }

        public override string ToString()
        {
            if (ixnefen.Debug.TRACE) ixnefen.Debug.logMethod(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name);
            // Uses DateTime's default format for the current culture, so the text includes a time
            // even for instances built from a year, month and day.
            return this.value.ToString();
        }
    }
}
