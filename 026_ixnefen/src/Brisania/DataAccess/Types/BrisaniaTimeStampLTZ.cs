/*
 * Stores a point in time as a DateTime together with separately kept calendar parts (year to
 * second, a double millisecond and an int nanosecond), a byte array and a null flag. The static
 * Null instance is the only value whose flag is set. Constructors fill the part fields from their
 * arguments and build the DateTime from the same numbers, except the byte-array and string
 * constructors, which leave every part at zero. Most operators, conversions and arithmetic or
 * comparison members report their arguments to Debug.logMethod when Debug.TRACE is set and then
 * return a default-constructed value, false, zero or null without reading the operands. Apart from
 * the Value property, only ToString, ToUniversalTime and WriteXml read the stored DateTime, and
 * ReadXml rebuilds the whole struct through the DateTime constructor.
 */
using System;
using System.Reflection;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using ixnefen;

namespace Brisania.DataAccess.Types
{
	/// <summary>
	/// BrisaniaTimeStampLTZ
	/// </summary>
	[Serializable()]
	[XmlSchemaProvider("GetXsdType")]
	public partial struct BrisaniaTimeStampLTZ :
								  IComparable,
								  INullable,
								  IXmlSerializable
	{
		#region Public Readonly Static Property

		/// <summary>
		/// BrisaniaTimeStampLTZ.MaxValue
		/// </summary>
		public static readonly BrisaniaTimeStampLTZ MaxValue = new BrisaniaTimeStampLTZ(DateTime.MaxValue);

		/// <summary>
		/// BrisaniaTimeStampLTZ.MinValue
		/// </summary>
		public static readonly BrisaniaTimeStampLTZ MinValue = new BrisaniaTimeStampLTZ(DateTime.MinValue);

		/// <summary>
		/// BrisaniaTimeStampLTZ.Null
		/// </summary>
		public static readonly BrisaniaTimeStampLTZ Null = CreateNull();

		/// <summary>
		/// Starts from the all-zero struct, where binData is null, value is default(DateTime) and
		/// every part is 0, and then sets isNull. No other code in the type sets the flag: every
		/// constructor and ReadXml leave it false. IsNull is therefore true only for Null and
		/// copies of it.
		/// </summary>
		private static BrisaniaTimeStampLTZ CreateNull()
		{
			BrisaniaTimeStampLTZ ts = new BrisaniaTimeStampLTZ();
			ts.isNull = true;
			return ts;
		}

		#endregion

		#region Private Member Field

		/// <summary>
		/// Holds the very array passed to the byte-array constructor; the assignment stores the
		/// reference, so the caller's array is shared. The other constructors store an empty array,
		/// while default and Null instances leave this null.
		/// </summary>
		private byte[]   binData;
		private int      day;
		private int      hour;
		/// <summary>
		/// False on every construction path; only CreateNull sets it, which makes the Null field
		/// the single source of null values.
		/// </summary>
		private bool     isNull;
		/// <summary>
		/// Kept as a double so that the millisecond constructor can hold a fraction such as 12.5.
		/// The DateTime and nanosecond constructors only ever store whole numbers here.
		/// </summary>
		private double   millisecond;
		private int      minute;
		private int      month;
		/// <summary>
		/// Nanoseconds past the second. The DateTime and double constructors derive it as
		/// milliseconds times 1,000,000, and the int constructor takes it as given. Only the int
		/// and double constructors can keep a part smaller than a millisecond.
		/// </summary>
		private int      nanosecond;
		private int      second;
		/// <summary>
		/// The DateTime the parts were built from. For the byte-array and string constructors, and
		/// for default and Null instances, it is default(DateTime), equal to DateTime.MinValue,
		/// while Year, Month and Day stay 0.
		/// </summary>
		private DateTime value;
		private int      year;

		#endregion

		#region Constructor

		///<summary>
		///BrisaniaTimeStampLTZ
		///</summary>
		///<param name="binData">Binary data</param>
		public BrisaniaTimeStampLTZ(byte[] binData)
		{	
			// Stores only the array. Every calendar field stays zero and value stays
			// default(DateTime), so Year returns 0 while Value.Year returns 1.
			this.binData     = binData;
			this.day         = 0;
			this.hour        = 0;
			this.isNull      = false;
			this.millisecond = 0f;
			this.minute      = 0;
			this.month       = 0;
			this.nanosecond  = 0;
			this.second      = 0;
			this.value       = new DateTime();
			this.year        = 0;
            // Tracing comes after every field is assigned, because a struct constructor must
            // assign all fields before it uses this, and this.GetType() does.
            if( Debug.TRACE )
            {
            	Debug.logMethod( this.GetType().Name,
                             	 MethodInfo.GetCurrentMethod().Name,
                             	 binData,
								 "Not implemented.");
            }
		}
		
		/// <summary>
		/// BrisaniaTimeStampLTZ
		/// </summary>
		/// <param name="data">DateTime</param>
		public BrisaniaTimeStampLTZ(DateTime data)
		{	
			// Splits the argument into parts, and ticks below a millisecond survive only in value.
			// For a time 123.4567 ms past the second, millisecond is 123, nanosecond is
			// 123,000,000, and value keeps every tick.
			this.binData     = new Byte[0];
			this.day         = data.Day;
			this.hour        = data.Hour;
			this.isNull      = false;
			this.millisecond = data.Millisecond;
			this.minute      = data.Minute;
			this.month       = data.Month;
			// One millisecond is 1,000,000 ns. Since DateTime.Millisecond is at most 999, the
			// product is at most 999,000,000, well under int.MaxValue.
			this.nanosecond  = data.Millisecond * 1000000;
			this.second      = data.Second;
			// Stored as given, including its Kind. The Kind later decides how ToUniversalTime and
			// WriteXml shift the time.
			this.value       = data;
			this.year        = data.Year;
            if( Debug.TRACE )
            {
            	Debug.logMethod( this.GetType().Name,
                             	 MethodInfo.GetCurrentMethod().Name,
                             	 data);
            }
		}
		
		/// <summary>
		/// BrisaniaTimeStampLTZ
		/// </summary>
		/// <param name="tsStr">string</param>
		public BrisaniaTimeStampLTZ(string tsStr)
		{
			// tsStr reaches only the trace call. The result has zero parts and a default value,
			// the same as the byte-array constructor except that binData is an empty array rather
			// than the caller's.
			this.binData     = new Byte[0];
			this.day         = 0;
			this.hour        = 0;
			this.isNull      = false;
			this.millisecond = 0f;
			this.minute      = 0;
			this.month       = 0;
			this.nanosecond  = 0;
			this.second      = 0;
			this.value       = new DateTime();
			this.year        = 0;
            if( Debug.TRACE )
            {
            	Debug.logMethod( this.GetType().Name,
                             	 MethodInfo.GetCurrentMethod().Name,
                             	 tsStr,
								 "Not implemented.");
            }
		}

		///<summary>
		///BrisaniaTimeStampLTZ
		///</summary>
		///<param name="year">Year</param>
		///<param name="month">Month</param>
		///<param name="day">Day</param>
		public BrisaniaTimeStampLTZ(int year, int month, int day)
		{
			this.binData     = new Byte[0];
			this.day         = day;
			this.hour        = 0;
			this.isNull      = false;
			this.millisecond = 0f;
			this.minute      = 0;
			this.month       = month;
			this.nanosecond  = 0;
			this.second      = 0;
			// DateTime throws ArgumentOutOfRangeException for an impossible combination such as
			// month 13 or February 30, so no instance is produced even though the part fields were
			// already assigned.
			this.value       = new DateTime(year, month, day);
			this.year        = year;
            if( Debug.TRACE )
            {
            	Debug.logMethod( this.GetType().Name,
                             	 MethodInfo.GetCurrentMethod().Name,
                             	 year,
								 month,
								 day);
            }
		}

		///<summary>
		///BrisaniaTimeStampLTZ
		///</summary>
		///<param name="year">Year</param>
		///<param name="month">Month</param>
		///<param name="day">Day</param>
		///<param name="hour">Hour</param>
		///<param name="minute">Minute</param>
		///<param name="second">Second</param>
		public BrisaniaTimeStampLTZ(int year, int month, int day, int hour, int minute, int second)
		{
			this.binData     = new Byte[0];
			this.day         = day;
			this.hour        = hour;
			this.isNull      = false;
			this.millisecond = 0f;
			this.minute      = minute;
			this.month       = month;
			this.nanosecond  = 0;
			this.second      = second;
			// Hour, minute and second must be within 0–23, 0–59 and 0–59, or DateTime throws.
			// Millisecond and nanosecond stay 0 here.
			this.value       = new DateTime(year, month, day, hour, minute, second);
			this.year        = year;
            if( Debug.TRACE )
            {
            	Debug.logMethod( this.GetType().Name,
                             	 MethodInfo.GetCurrentMethod().Name,
                             	 year,
								 month,
								 day,
								 hour,
								 minute,
								 second);
            }
		}

		///<summary>
		///BrisaniaTimeStampLTZ
		///</summary>
		///<param name="year">Year</param>
		///<param name="month">Month</param>
		///<param name="day">Day</param>
		///<param name="hour">Hour</param>
		///<param name="minute">Minute</param>
		///<param name="second">Second</param>
		///<param name="millisecond">Millisecond</param>
		public BrisaniaTimeStampLTZ(int year, int month, int day, int hour, int minute, int second, double millisecond)
		{
			this.binData     = new Byte[0];
			this.day         = day;
			this.hour        = hour;
			this.isNull      = false;
			this.millisecond = millisecond;
			this.minute      = minute;
			this.month       = month;
			// For example, 12.5 ms gives 12,500,000 ns, which keeps the half millisecond that the
			// DateTime below loses. An argument above about 2,147 overflows the int range of this
			// cast before DateTime gets a chance to reject it.
			this.nanosecond  = (int)(millisecond * 1000000);
			this.second      = second;
			// The cast truncates toward zero: 12.5 becomes 12 and 999.9 becomes 999, and both are
			// accepted. Likewise -0.5 becomes 0 and passes, leaving nanosecond at -500,000. A
			// value of 1000.0 makes DateTime throw ArgumentOutOfRangeException.
			this.value       = new DateTime(year, month, day, hour, minute, second, (int)millisecond);
			this.year        = year;
            if( Debug.TRACE )
            {
            	Debug.logMethod( this.GetType().Name,
                             	 MethodInfo.GetCurrentMethod().Name,
                             	 year,
								 month,
								 day,
								 hour,
								 minute,
								 second,
								 millisecond);
            }
		}

		///<summary>
		///BrisaniaTimeStampLTZ
		///</summary>
		///<param name="year">Year</param>
		///<param name="month">Month</param>
		///<param name="day">Day</param>
		///<param name="hour">Hour</param>
		///<param name="minute">Minute</param>
		///<param name="second">Second</param>
		///<param name="nanosecond">Nanosecond</param>
		public BrisaniaTimeStampLTZ(int year, int month, int day, int hour, int minute, int second, int nanosecond)
		{
			this.binData     = new Byte[0];
			this.day         = day;
			this.hour        = hour;
			this.isNull      = false;
			// Integer division happens before widening to double, so 1,500,000 ns gives 1.0, not
			// 1.5. The remainder lives only in the nanosecond field.
			this.millisecond = (nanosecond / 1000000);
			this.minute      = minute;
			this.month       = month;
			this.nanosecond  = nanosecond;
			this.second      = second;
			// Uses the same truncating division. 999,999,999 ns gives 999 ms and is accepted,
			// while 1,000,000,000 gives 1000 and DateTime throws. Any value from -999,999 to -1
			// divides to 0 and passes, leaving a negative nanosecond field.
			this.value       = new DateTime(year, month, day, hour, minute, second, (nanosecond / 1000000));
			this.year        = year;
            if( Debug.TRACE )
            {
            	Debug.logMethod( this.GetType().Name,
                             	 MethodInfo.GetCurrentMethod().Name,
                             	 year,
								 month,
								 day,
								 hour,
								 minute,
								 second,
								 nanosecond);
            }
		}
		#endregion

		#region Public Static Method
		
		/// <summary>
		/// Substract
		/// </summary>
		/// <param name="value1" >BrisaniaTimeStampLTZ</param>
		/// <param name="value2" >BrisaniaIntervalDS</param>
		/// <returns>BrisaniaTimeStampLTZ</returns>
		public static BrisaniaTimeStampLTZ operator -(BrisaniaTimeStampLTZ value1, BrisaniaIntervalDS value2)
		{
			if( Debug.TRACE )
            {
            	Debug.logMethod( MethodInfo.GetCurrentMethod().DeclaringType.Name,
                             	 MethodInfo.GetCurrentMethod().Name,
                             	 value1,
								 value2,
								 "Not implemented.");
            }
            // Returns a default instance, whose isNull is false, whose parts are 0 and whose value
            // is DateTime.MinValue, whatever the operands are. It does not return Null.
            return new BrisaniaTimeStampLTZ();
		}
		
		/// <summary>
		/// Substract
		/// </summary>
		/// <param name="value1" >BrisaniaTimeStampLTZ</param>
		/// <param name="value2" >BrisaniaIntervalYM</param>
		/// <returns>BrisaniaTimeStampLTZ</returns>
		public static BrisaniaTimeStampLTZ operator -(BrisaniaTimeStampLTZ value1, BrisaniaIntervalYM value2)
		{
			if( Debug.TRACE )
            {
            	Debug.logMethod( MethodInfo.GetCurrentMethod().DeclaringType.Name,
                             	 MethodInfo.GetCurrentMethod().Name,
                             	 value1,
								 value2,
								 "Not implemented.");
            }
            // The year-month interval is only traced, and the result is the same default instance
            // as the other subtraction operators give.
            return new BrisaniaTimeStampLTZ();
		}

		/// <summary>
		/// Substract
		/// </summary>
		/// <param name="value1" >BrisaniaTimeStampLTZ</param>
		/// <param name="value2" >TimeSpan</param>
		/// <returns>BrisaniaTimeStampLTZ</returns>
		public static BrisaniaTimeStampLTZ operator -(BrisaniaTimeStampLTZ value1, TimeSpan value2)
		{
			if( Debug.TRACE )
            {
            	Debug.logMethod( MethodInfo.GetCurrentMethod().DeclaringType.Name,
                             	 MethodInfo.GetCurrentMethod().Name,
                             	 value1,
								 value2,
								 "Not implemented.");
            }
            // The TimeSpan is only traced, and value1.Value is not shifted by it.
            return new BrisaniaTimeStampLTZ();
		}
		
		/// <summary>
		/// Not Equals
		/// </summary>
		/// <param name="value1" >BrisaniaTimeStampLTZ</param>
		/// <param name="value2" >BrisaniaTimeStampLTZ</param>
		/// <returns>boolean</returns>
		public static bool operator !=(BrisaniaTimeStampLTZ value1, BrisaniaTimeStampLTZ value2)
		{
			if( Debug.TRACE )
            {
            	Debug.logMethod( MethodInfo.GetCurrentMethod().DeclaringType.Name,
                             	 MethodInfo.GetCurrentMethod().Name,
                             	 value1,
								 value2,
								 "Not implemented.");
            }
            // Returns false for every pair. Together with == also returning false, both a == b and
            // a != b are false for the same pair, even a value compared with itself.
            return false;
		}
		
		/// <summary>
		/// Plus
		/// </summary>
		/// <param name="value1" >BrisaniaTimeStampLTZ</param>
		/// <param name="value2" >BrisaniaIntervalDS</param>
		/// <returns>BrisaniaTimeStampLTZ</returns>
		public static BrisaniaTimeStampLTZ operator +(BrisaniaTimeStampLTZ value1, BrisaniaIntervalDS value2)
		{
			if( Debug.TRACE )
            {
            	Debug.logMethod( MethodInfo.GetCurrentMethod().DeclaringType.Name,
                             	 MethodInfo.GetCurrentMethod().Name,
                             	 value1,
								 value2,
								 "Not implemented.");
            }
            // The interval is not added; callers get the default instance, not value1 moved
            // forward.
            return new BrisaniaTimeStampLTZ();
		}
		
		/// <summary>
		/// Plus
		/// </summary>
		/// <param name="value1" >BrisaniaTimeStampLTZ</param>
		/// <param name="value2" >BrisaniaIntervalYM</param>
		/// <returns>BrisaniaTimeStampLTZ</returns>
		public static BrisaniaTimeStampLTZ operator +(BrisaniaTimeStampLTZ value1, BrisaniaIntervalYM value2)
		{
			if( Debug.TRACE )
            {
            	Debug.logMethod( MethodInfo.GetCurrentMethod().DeclaringType.Name,
                             	 MethodInfo.GetCurrentMethod().Name,
                             	 value1,
								 value2,
								 "Not implemented.");
            }
            // Gives the same default result as the other addition operators, regardless of the
            // year-month interval.
            return new BrisaniaTimeStampLTZ();
		}

		/// <summary>
		/// Plus
		/// </summary>
		/// <param name="value1" >BrisaniaTimeStampLTZ</param>
		/// <param name="value2" >TimeSpan</param>
		/// <returns>BrisaniaTimeStampLTZ</returns>
		public static BrisaniaTimeStampLTZ operator +(BrisaniaTimeStampLTZ value1, TimeSpan value2)
		{
			if( Debug.TRACE )
            {
            	Debug.logMethod( MethodInfo.GetCurrentMethod().DeclaringType.Name,
                             	 MethodInfo.GetCurrentMethod().Name,
                             	 value1,
								 value2,
								 "Not implemented.");
            }
            // The TimeSpan is only traced. To shift the time, work on the Value property's
            // DateTime and construct a new instance from it.
            return new BrisaniaTimeStampLTZ();
		}
		
		/// <summary>
		/// Less Than
		/// </summary>
		/// <param name="value1" >BrisaniaTimeStampLTZ</param>
		/// <param name="value2" >BrisaniaTimeStampLTZ</param>
		/// <returns>boolean</returns>
		public static bool operator <(BrisaniaTimeStampLTZ value1, BrisaniaTimeStampLTZ value2)
		{
			if( Debug.TRACE )
            {
            	Debug.logMethod( MethodInfo.GetCurrentMethod().DeclaringType.Name,
                             	 MethodInfo.GetCurrentMethod().Name,
                             	 value1,
								 value2,
								 "Not implemented.");
            }
            // Returns false for every pair, so a < b and b < a are both false even when the stored
            // DateTimes differ.
            return false;
		}
		
		/// <summary>
		/// Less Than or Equal
		/// </summary>
		/// <param name="value1" >BrisaniaTimeStampLTZ</param>
		/// <param name="value2" >BrisaniaTimeStampLTZ</param>
		/// <returns>boolean</returns>
		public static bool operator <=(BrisaniaTimeStampLTZ value1, BrisaniaTimeStampLTZ value2)
		{
			if( Debug.TRACE )
            {
            	Debug.logMethod( MethodInfo.GetCurrentMethod().DeclaringType.Name,
                             	 MethodInfo.GetCurrentMethod().Name,
                             	 value1,
								 value2,
								 "Not implemented.");
            }
            // Returns false even for a value compared with itself.
            return false;
		}
		
		/// <summary>
		/// Equals
		/// </summary>
		/// <param name="value1">BrisaniaTimeStampLTZ</param>
		/// <param name="value2">BrisaniaTimeStampLTZ</param>
		/// <returns>boolean</returns>
		public static bool operator ==(BrisaniaTimeStampLTZ value1, BrisaniaTimeStampLTZ value2)
		{
			if( Debug.TRACE )
            {
            	Debug.logMethod( MethodInfo.GetCurrentMethod().DeclaringType.Name,
                             	 MethodInfo.GetCurrentMethod().Name,
                             	 value1,
								 value2,
								 "Not implemented.");
            }
            // Compares nothing and returns false, including when both sides are Null or the same
            // instance.
            return false;
		}

		/// <summary>
		/// Greater Than
		/// </summary>
		/// <param name="value1" >BrisaniaTimeStampLTZ</param>
		/// <param name="value2" >BrisaniaTimeStampLTZ</param>
		/// <returns>boolean</returns>
		public static bool operator >(BrisaniaTimeStampLTZ value1, BrisaniaTimeStampLTZ value2)
		{
			if( Debug.TRACE )
            {
            	// Unlike the other operators, this trace call passes a fixed label first and the
            	// type and method names after it, and the operands are not passed at all.
            	Debug.logMethod( "Start Operator ",
                             	 MethodInfo.GetCurrentMethod().DeclaringType.Name,
                             	 MethodInfo.GetCurrentMethod().Name);
            }
            return false;
		}
		
		/// <summary>
		/// Greater Than or Equal
		/// </summary>
		/// <param name="value1" >BrisaniaTimeStampLTZ</param>
		/// <param name="value2" >BrisaniaTimeStampLTZ</param>
		/// <returns>boolean</returns>
		public static bool operator >=(BrisaniaTimeStampLTZ value1, BrisaniaTimeStampLTZ value2)
		{
			if( Debug.TRACE )
            {
            	Debug.logMethod( MethodInfo.GetCurrentMethod().DeclaringType.Name,
                             	 MethodInfo.GetCurrentMethod().Name,
                             	 value1,
								 value2,
								 "Not implemented.");
            }
            // Returns false for every pair, just as the < and <= operators above do.
            return false;
		}
		
		/// <summary>
		/// Explicit
		/// </summary>
		/// <param name="value1" >BrisaniaTimeStamp</param>
		/// <returns>BrisaniaTimeStampLTZ</returns>
		public static explicit operator BrisaniaTimeStampLTZ (BrisaniaTimeStamp value1)
		{
			if( Debug.TRACE )
            {
            	Debug.logMethod( MethodInfo.GetCurrentMethod().DeclaringType.Name,
                             	 MethodInfo.GetCurrentMethod().Name,
                             	 value1,
								 "Not implemented.");
            }
            // The BrisaniaTimeStamp argument is only traced; the cast yields the default instance.
            return new BrisaniaTimeStampLTZ();
		}
		
		/// <summary>
		/// Explicit
		/// </summary>
		/// <param name="value1" >BrisaniaTimeStampLTZ</param>
		/// <returns>DateTime</returns>
		public static explicit operator DateTime(BrisaniaTimeStampLTZ value1)
		{
			if( Debug.TRACE )
            {
            	Debug.logMethod( MethodInfo.GetCurrentMethod().DeclaringType.Name,
                             	 MethodInfo.GetCurrentMethod().Name,
                             	 value1,
								 "Not implemented.");
            }
            // Returns new DateTime(), equal to DateTime.MinValue, without reading value1. The
            // Value property is the member that hands out the stored DateTime.
            return new DateTime();
		}
		
		/// <summary>
		/// Explicit
		/// </summary>
		/// <param name="value1" >BrisaniaTimeStampTZ</param>
		/// <returns>BrisaniaTimeStampLTZ</returns>
		public static explicit operator BrisaniaTimeStampLTZ(BrisaniaTimeStampTZ value1)
		{
			if( Debug.TRACE )
            {
            	Debug.logMethod( MethodInfo.GetCurrentMethod().DeclaringType.Name,
                             	 MethodInfo.GetCurrentMethod().Name,
                             	 value1,
								 "Not implemented.");
            }
            // The BrisaniaTimeStampTZ argument reaches only the trace call, and the result carries
            // no time from it.
            return new BrisaniaTimeStampLTZ();
		}
		
		/// <summary>
		/// Explicit
		/// </summary>
		/// <param name="tsStr" >String</param>
		/// <returns>BrisaniaTimeStampLTZ</returns>
		public static explicit operator BrisaniaTimeStampLTZ(string tsStr)
		{
			if( Debug.TRACE )
            {
            	Debug.logMethod( MethodInfo.GetCurrentMethod().DeclaringType.Name,
                             	 MethodInfo.GetCurrentMethod().Name,
                             	 tsStr,
								 "Not implemented.");
            }
            // Gives the same result as Parse: a default instance with binData null, whereas the
            // string constructor stores an empty array.
            return new BrisaniaTimeStampLTZ();
		}
		
		/// <summary>
		/// Implicit
		/// </summary>
		/// <param name="value1" >DateTime</param>
		/// <returns>BrisaniaTimeStampLTZ</returns>
		public static implicit operator BrisaniaTimeStampLTZ(DateTime value1)
		{
			if( Debug.TRACE )
            {
            	Debug.logMethod( MethodInfo.GetCurrentMethod().DeclaringType.Name,
                             	 MethodInfo.GetCurrentMethod().Name,
                             	 value1,
								 "Not implemented.");
            }
            // Because this conversion is implicit, assigning a DateTime to this type compiles
            // without a cast and yields the default instance. The DateTime constructor is the path
            // that keeps the time.
            return new BrisaniaTimeStampLTZ();
		}
		
		/// <summary>
		/// Implicit
		/// </summary>
		/// <param name="value1" >BrisaniaDate</param>
		/// <returns>BrisaniaTimeStampLTZ</returns>
		public static implicit operator BrisaniaTimeStampLTZ(BrisaniaDate value1)
		{
			if( Debug.TRACE )
            {
            	Debug.logMethod( MethodInfo.GetCurrentMethod().DeclaringType.Name,
                             	 MethodInfo.GetCurrentMethod().Name,
                             	 value1,
								 "Not implemented.");
            }
            // Also implicit, so a BrisaniaDate assigned to this type silently becomes the default
            // instance.
            return new BrisaniaTimeStampLTZ();
		}
		#endregion

		#region Public Member Field
		
		/// <summary>
		/// BrisaniaTimeStampLTZ.BinData
		/// </summary>
		public byte[] BinData
		{
			get
			{
				if(Debug.TRACE)
        		{
        			Debug.logMethod(this.GetType().Name,
        							MethodInfo.GetCurrentMethod().Name,
        							this.binData);
        		}
				// Returns the stored reference itself. Changes made through it show in every copy
				// of the struct that shares the array, and default or Null instances return null
				// here.
				return this.binData;
			}
		}
		
		/// <summary>
		/// BrisaniaTimeStampLTZ.Day
		/// </summary>
		public int Day
		{
			get
			{
				if(Debug.TRACE)
        		{
        			Debug.logMethod(this.GetType().Name,
        							MethodInfo.GetCurrentMethod().Name,
        							this.day);
        		}
				// Returns 0 for instances built from bytes or a string and for default or Null
				// instances, even though Value.Day is 1 for them.
				return this.day;
			}
		}
		
		/// <summary>
		/// BrisaniaTimeStampLTZ.Hour
		/// </summary>
		public int Hour
		{
			get
			{
				if(Debug.TRACE)
        		{
        			Debug.logMethod(this.GetType().Name,
        							MethodInfo.GetCurrentMethod().Name,
        							this.hour);
        		}
				// Returns 0 for the byte-array, string, date-only, default and Null cases.
				return this.hour;
			}
		}
		
		/// <summary>
		/// BrisaniaTimeStampLTZ.IsNull
		/// </summary>
		public bool IsNull
		{
			get
			{
				if(Debug.TRACE)
        		{
        			Debug.logMethod(this.GetType().Name,
        							MethodInfo.GetCurrentMethod().Name,
        							this.isNull);
        		}
				// True only for Null and copies of it, because no constructor or ReadXml sets the
				// flag.
				return this.isNull;
			}
		}

		/// <summary>
		/// BrisaniaTimeStampLTZ.Millisecond
		/// </summary>
		public double Millisecond
		{
			get
			{
				if(Debug.TRACE)
        		{
        			Debug.logMethod(this.GetType().Name,
        							MethodInfo.GetCurrentMethod().Name,
        							this.millisecond);
        		}
				// May carry a fraction only when built by the double-millisecond constructor; the
				// other constructors give whole numbers from 0 to 999.
				return this.millisecond;
			}
		}

		/// <summary>
		/// BrisaniaTimeStampLTZ.Minute
		/// </summary>
		public int Minute
		{
			get
			{
				if(Debug.TRACE)
        		{
        			Debug.logMethod(this.GetType().Name,
        							MethodInfo.GetCurrentMethod().Name,
        							this.minute);
        		}
				// Returns the minute as passed to, or taken by, the constructor.
				return this.minute;
			}
		}
		
		/// <summary>
		/// BrisaniaTimeStampLTZ.Month
		/// </summary>
		public int Month
		{
			get
			{
				if(Debug.TRACE)
        		{
        			Debug.logMethod(this.GetType().Name,
        							MethodInfo.GetCurrentMethod().Name,
        							this.month);
        		}
				// Returns 0 for the byte-array, string, default and Null cases.
				return this.month;
			}
		}
		
		/// <summary>
		/// BrisaniaTimeStampLTZ.Nanosecond
		/// </summary>
		public int Nanosecond
		{
			get
			{
				if(Debug.TRACE)
        		{
        			Debug.logMethod(this.GetType().Name,
        							MethodInfo.GetCurrentMethod().Name,
        							this.nanosecond);
        		}
				// May be negative or hold a part below a millisecond, as the int-nanosecond and
				// double constructors allow. DateTime-built values always hold a multiple of
				// 1,000,000.
				return this.nanosecond;
			}
		}
		
		/// <summary>
		/// BrisaniaTimeStampLTZ.Second
		/// </summary>
		public int Second
		{
			get
			{
				if(Debug.TRACE)
        		{
        			Debug.logMethod(this.GetType().Name,
        							MethodInfo.GetCurrentMethod().Name,
        							this.second);
        		}
				// Returns the second as passed to, or taken by, the constructor.
				return this.second;
			}
		}

		/// <summary>
		/// BrisaniaTimeStampLTZ.Value
		/// </summary>
		public DateTime Value
		{
			get
			{
				if(Debug.TRACE)
        		{
        			Debug.logMethod(this.GetType().Name,
        							MethodInfo.GetCurrentMethod().Name,
        							this.value);
        		}
				// Returns the stored DateTime with all its ticks and its Kind. The explicit cast
				// to DateTime does not go through this property.
				return this.value;
			}
		}
		
		/// <summary>
		/// BrisaniaTimeStampLTZ.Year
		/// </summary>
		public int Year
		{
			get
			{
				if(Debug.TRACE)
        		{
        			Debug.logMethod(this.GetType().Name,
        							MethodInfo.GetCurrentMethod().Name,
        							this.year);
        		}
				// Returns 0 rather than 1 when value is the default DateTime, so Year and
				// Value.Year can disagree.
				return this.year;
			}
		}
		#endregion

		#region Public Member Method
		
		///<summary>
		///BrisaniaTimeStampLTZ.AddDays
		///</summary>
		///<param name="days">Number of days</param>
		///<returns>BrisaniaTimeStampLTZ</returns>
		public BrisaniaTimeStampLTZ AddDays(Double days)
		{
			if(Debug.TRACE)
        	{
        		Debug.logMethod(this.GetType().Name,
        						MethodInfo.GetCurrentMethod().Name,
        						days,
								"Not implemented.");
        	}
        	// Returns a new default instance without reading this instance's fields. Chained calls
        	// such as ts.AddDays(1).AddHours(2) therefore end at the default value.
        	return new BrisaniaTimeStampLTZ();
		}
		
		///<summary>
		///BrisaniaTimeStampLTZ.AddHours
		///</summary>
		///<param name="hours">Number of hours</param>
		///<returns>BrisaniaTimeStampLTZ</returns>
		public BrisaniaTimeStampLTZ AddHours(Double hours)
		{
			if(Debug.TRACE)
        	{
        		Debug.logMethod(this.GetType().Name,
        						MethodInfo.GetCurrentMethod().Name,
        						hours,
								"Not implemented.");
        	}
        	// The hour count is only traced; the result is the default instance.
        	return new BrisaniaTimeStampLTZ();
		}
		
		///<summary>
		///BrisaniaTimeStampLTZ.AddMilliseconds
		///</summary>
		///<param name="milliseconds">Number of milliseconds</param>
		///<returns>BrisaniaTimeStampLTZ</returns>
		public BrisaniaTimeStampLTZ AddMilliseconds(Double milliseconds)
		{
			if(Debug.TRACE)
        	{
        		Debug.logMethod(this.GetType().Name,
        						MethodInfo.GetCurrentMethod().Name,
        						milliseconds,
								"Not implemented.");
        	}
        	// The result is the default instance; this instance's ticks are not moved.
        	return new BrisaniaTimeStampLTZ();
		}
		
		///<summary>
		///BrisaniaTimeStampLTZ.AddMinutes
		///</summary>
		///<param name="minutes">Number of minutes</param>
		///<returns>BrisaniaTimeStampLTZ</returns>
		public BrisaniaTimeStampLTZ AddMinutes(Double minutes)
		{
			if(Debug.TRACE)
        	{
        		Debug.logMethod(this.GetType().Name,
        						MethodInfo.GetCurrentMethod().Name,
        						minutes,
								"Not implemented.");
        	}
        	// The minute count is only traced; the result is the default instance.
        	return new BrisaniaTimeStampLTZ();
		}
		
		///<summary>
		///BrisaniaTimeStampLTZ.AddMonths
		///</summary>
		///<param name="months">Number of months</param>
		///<returns>BrisaniaTimeStampLTZ</returns>
		public BrisaniaTimeStampLTZ AddMonths(long months)
		{
			if(Debug.TRACE)
        	{
        		Debug.logMethod(this.GetType().Name,
        						MethodInfo.GetCurrentMethod().Name,
        						months,
								"Not implemented.");
        	}
        	// Takes a long count, unlike AddYears, and still returns the default instance.
        	return new BrisaniaTimeStampLTZ();
		}

		///<summary>
		///BrisaniaTimeStampLTZ.AddNanoseconds
		///</summary>
		///<param name="nanoseconds">Number of nanoseconds</param>
		///<returns>BrisaniaTimeStampLTZ</returns>
		public BrisaniaTimeStampLTZ AddNanoseconds(long nanoseconds)
		{
			if(Debug.TRACE)
        	{
        		Debug.logMethod(this.GetType().Name,
        						MethodInfo.GetCurrentMethod().Name,
        						nanoseconds,
								"Not implemented.");
        	}
        	// Takes a long count of nanoseconds, only traced; the default instance is returned.
        	return new BrisaniaTimeStampLTZ();
		}

		///<summary>
		///BrisaniaTimeStampLTZ.AddSeconds
		///</summary>
		///<param name="seconds">Number of seconds</param>
		///<returns>BrisaniaTimeStampLTZ</returns>
		public BrisaniaTimeStampLTZ AddSeconds(Double seconds)
		{
			if(Debug.TRACE)
        	{
        		Debug.logMethod(this.GetType().Name,
        						MethodInfo.GetCurrentMethod().Name,
        						seconds,
								"Not implemented.");
        	}
        	// The second count is only traced; the result is the default instance.
        	return new BrisaniaTimeStampLTZ();
		}

		///<summary>
		///BrisaniaTimeStampLTZ.AddYears
		///</summary>
		///<param name="years">Number of years</param>
		///<returns>BrisaniaTimeStampLTZ</returns>
		public BrisaniaTimeStampLTZ AddYears(int years)
		{
			if(Debug.TRACE)
        	{
        		Debug.logMethod(this.GetType().Name,
        						MethodInfo.GetCurrentMethod().Name,
        						years,
								"Not implemented.");
        	}
        	// Takes an int count and returns the default instance.
        	return new BrisaniaTimeStampLTZ();
		}

		///<summary>
		///BrisaniaTimeStampLTZ.CompareTo
		///</summary>
		///<param name="obj">Object to be compared</param>
		///<returns>int</returns>		
		public int CompareTo(object obj)
		{
			if(Debug.TRACE)
        	{
        		Debug.logMethod(this.GetType().Name,
        						MethodInfo.GetCurrentMethod().Name,
        						obj,
								"Not implemented.");
        	}
        	// Returns 0 for any obj, including null or another type. A sort that uses this
        	// comparison sees every value as equal.
        	return 0;
		}
		
		///<summary>
		///BrisaniaTimeStampLTZ.Equals
		///</summary>
		///<param name="obj">Object to be checked</param>
		///<returns>bool</returns>		
		public override bool Equals(object obj)
		{
			if(Debug.TRACE)
        	{
        		Debug.logMethod(this.GetType().Name,
        						MethodInfo.GetCurrentMethod().Name,
        						obj,
								"Not implemented.");
        	}
        	// Returns false for any obj, even a boxed copy of this same value. Hash-based
        	// collections that rely on Equals therefore never find a match.
        	return false;
		}
		
		///<summary>
		///BrisaniaTimeStampLTZ.Equals
		///</summary>
		///<param name="value1">First operand</param>
		///<param name="value2">Second operand</param>
		///<returns>bool</returns>		
		public static bool Equals(BrisaniaTimeStampLTZ value1, BrisaniaTimeStampLTZ value2)
		{
			if(Debug.TRACE)
        	{
        		Debug.logMethod(MethodInfo.GetCurrentMethod().DeclaringType.Name,
        						MethodInfo.GetCurrentMethod().Name,
        						value1,
								value2,
								"Not implemented.");
        	}
        	// Returns false for every pair, just as the == operator does.
        	return false;
		}
		
		///<summary>
		///BrisaniaTimeStampLTZ.GetDaysBetween
		///</summary>
		///<param name="value1">The difference with respect to the timestamp</param>
		///<returns>BrisaniaIntervalDS</returns>
		public BrisaniaIntervalDS GetDaysBetween(BrisaniaTimeStampLTZ value1)
		{
			if(Debug.TRACE)
        	{
        		Debug.logMethod(MethodInfo.GetCurrentMethod().DeclaringType.Name,
        						MethodInfo.GetCurrentMethod().Name,
        						value1,
								"Not implemented.");
        	}
        	// Returns a default BrisaniaIntervalDS whatever value1 is.
        	return new BrisaniaIntervalDS();
		}
		
		///<summary>
		///BrisaniaTimeStampLTZ.GetLocalTimeZoneName
		///</summary>
		///<returns>string</returns>
		public static string GetLocalTimeZoneName()
		{
			if(Debug.TRACE)
        	{
        		Debug.logMethod(MethodInfo.GetCurrentMethod().DeclaringType.Name,
        						MethodInfo.GetCurrentMethod().Name,
								"Not implemented.");
        	}
        	// Returns null, so callers must check for null before using the name.
        	return null;
		}
		
		///<summary>
		///BrisaniaTimeStampLTZ.GetLocalTimeZoneOffset
		///</summary>
		///<returns>TimeSpan</returns>
		public static TimeSpan GetLocalTimeZoneOffset()
		{
			if(Debug.TRACE)
        	{
        		Debug.logMethod(MethodInfo.GetCurrentMethod().DeclaringType.Name,
        						MethodInfo.GetCurrentMethod().Name,
								"Not implemented.");
        	}
        	// new TimeSpan() is zero, so the result is the same on every machine whatever its time
        	// zone.
        	return new TimeSpan();
		}
		
		///<summary>
		///BrisaniaTimeStampLTZ.GetSysDate
		///</summary>
		///<returns>BrisaniaTimeStampLTZ</returns>
		public static BrisaniaTimeStampLTZ GetSysDate()
		{
			if(Debug.TRACE)
        	{
        		Debug.logMethod(MethodInfo.GetCurrentMethod().DeclaringType.Name,
        						MethodInfo.GetCurrentMethod().Name,
								"Not implemented.");
        	}
        	// Returns the default instance, whose Value is DateTime.MinValue; the clock is not
        	// read.
        	return new BrisaniaTimeStampLTZ();
		}

		///<summary>
		///BrisaniaTimeStampLTZ.GetXsdType
		///</summary>
		///<param name="schemaSet">XmlSchemaSet</param>
		///<returns>XmlQualifiedName</returns>
		public static XmlQualifiedName GetXsdType(XmlSchemaSet schemaSet)
		{
			if(Debug.TRACE)
        	{
        		Debug.logMethod(MethodInfo.GetCurrentMethod().DeclaringType.Name,
        						MethodInfo.GetCurrentMethod().Name,
        						schemaSet,
								"Not implemented.");
        	}
        	// Named by the XmlSchemaProvider attribute, so XmlSerializer calls it when it builds a
        	// schema for the type. It adds nothing to schemaSet and returns an XmlQualifiedName
        	// built with no arguments.
        	return new XmlQualifiedName();
		}

		///<summary>
		///BrisaniaTimeStampLTZ.GetYearsBetween
		///</summary>
		///<param name="value1">The difference with respect to the timestamp</param>
		///<returns>BrisaniaIntervalYM</returns>
		public BrisaniaIntervalYM GetYearsBetween(BrisaniaTimeStampLTZ value1)
		{
			if(Debug.TRACE)
        	{
        		Debug.logMethod(MethodInfo.GetCurrentMethod().DeclaringType.Name,
        						MethodInfo.GetCurrentMethod().Name,
        						value1,
								"Not implemented.");
        	}
        	// Returns a default BrisaniaIntervalYM whatever value1 is.
        	return new BrisaniaIntervalYM();
		}

		///<summary>
		///BrisaniaTimeStampLTZ.GreaterThan
		///</summary>
		///<param name="value1">First operand</param>
		///<param name="value2">Second operand</param>
		///<returns>bool</returns>		
		public static bool GreaterThan(BrisaniaTimeStampLTZ value1, BrisaniaTimeStampLTZ value2)
		{
			if(Debug.TRACE)
        	{
        		Debug.logMethod(MethodInfo.GetCurrentMethod().DeclaringType.Name,
        						MethodInfo.GetCurrentMethod().Name,
        						value1,
								value2,
								"Not implemented.");
        	}
        	// Returns false for every pair, like the > operator.
        	return false;
		}

		///<summary>
		///BrisaniaTimeStampLTZ.GreaterThanOrEqual
		///</summary>
		///<param name="value1">First operand</param>
		///<param name="value2">Second operand</param>
		///<returns>bool</returns>		
		public static bool GreaterThanOrEqual(BrisaniaTimeStampLTZ value1, BrisaniaTimeStampLTZ value2)
		{
			if(Debug.TRACE)
        	{
        		Debug.logMethod(MethodInfo.GetCurrentMethod().DeclaringType.Name,
        						MethodInfo.GetCurrentMethod().Name,
        						value1,
								value2,
								"Not implemented.");
        	}
        	// Returns false for every pair, like the >= operator.
        	return false;
		}

		///<summary>
		///BrisaniaTimeStampLTZ.LessThan
		///</summary>
		///<param name="value1">First operand</param>
		///<param name="value2">Second operand</param>
		///<returns>bool</returns>		
		public static bool LessThan(BrisaniaTimeStampLTZ value1, BrisaniaTimeStampLTZ value2)
		{
			if(Debug.TRACE)
        	{
        		Debug.logMethod(MethodInfo.GetCurrentMethod().DeclaringType.Name,
        						MethodInfo.GetCurrentMethod().Name,
        						value1,
								value2,
								"Not implemented.");
        	}
        	// Returns false for every pair, like the < operator.
        	return false;
		}

		///<summary>
		///BrisaniaTimeStampLTZ.LessThanOrEqual
		///</summary>
		///<param name="value1">First operand</param>
		///<param name="value2">Second operand</param>
		///<returns>bool</returns>		
		public static bool LessThanOrEqual(BrisaniaTimeStampLTZ value1, BrisaniaTimeStampLTZ value2)
		{
			if(Debug.TRACE)
        	{
        		Debug.logMethod(MethodInfo.GetCurrentMethod().DeclaringType.Name,
        						MethodInfo.GetCurrentMethod().Name,
        						value1,
								value2,
								"Not implemented.");
        	}
        	// Returns false for every pair, like the <= operator.
        	return false;
		}

		///<summary>
		///BrisaniaTimeStampLTZ.NotEquals
		///</summary>
		///<param name="value1">First operand</param>
		///<param name="value2">Second operand</param>
		///<returns>bool</returns>		
		public static bool NotEquals(BrisaniaTimeStampLTZ value1, BrisaniaTimeStampLTZ value2)
		{
			if(Debug.TRACE)
        	{
        		Debug.logMethod(MethodInfo.GetCurrentMethod().DeclaringType.Name,
        						MethodInfo.GetCurrentMethod().Name,
        						value1,
								value2,
								"Not implemented.");
        	}
        	// Returns false for every pair, so NotEquals and Equals agree on every input.
        	return false;
		}
		
		///<summary>
		///BrisaniaTimeStampLTZ.Parse
		///</summary>
		///<param name="tsStr">String</param>
		///<returns>BrisaniaTimeStampLTZ</returns>		
		public static BrisaniaTimeStampLTZ Parse(string tsStr)
		{
			if(Debug.TRACE)
        	{
        		Debug.logMethod(MethodInfo.GetCurrentMethod().DeclaringType.Name,
        						MethodInfo.GetCurrentMethod().Name,
        						tsStr,
								"Not implemented.");
        	}
        	// tsStr is only traced. The result is the default instance, whose binData is null,
        	// unlike the string constructor's empty array.
        	return new BrisaniaTimeStampLTZ();
		}
		
		///<summary>
		///BrisaniaTimeStampLTZ.SetPrecision
		///</summary>
		///<param name="value1">BrisaniaTimeStampLTZ</param>
		///<param name="fracSecPrecision">Number of digits</param>
		///<returns>BrisaniaTimeStampLTZ</returns>
		public static BrisaniaTimeStampLTZ SetPrecision(BrisaniaTimeStampLTZ value1, int fracSecPrecision)
		{
			if(Debug.TRACE)
        	{
        		Debug.logMethod(MethodInfo.GetCurrentMethod().DeclaringType.Name,
        						MethodInfo.GetCurrentMethod().Name,
        						value1,
								fracSecPrecision,
								"Not implemented.");
        	}
        	// Neither value1 nor fracSecPrecision affects the result, which is the default
        	// instance.
        	return new BrisaniaTimeStampLTZ();
		}

		///<summary>
		///BrisaniaTimeStampLTZ.ToBrisaniaDate
		///</summary>
		///<returns>BrisaniaDate</returns>
		public BrisaniaDate ToBrisaniaDate()
		{
			if(Debug.TRACE)
        	{
        		Debug.logMethod(MethodInfo.GetCurrentMethod().DeclaringType.Name,
        						MethodInfo.GetCurrentMethod().Name,
								"Not implemented.");
        	}
			// Returns a default BrisaniaDate and does not read this instance's fields.
			return new BrisaniaDate();
		}
		
		///<summary>
		///BrisaniaTimeStampLTZ.ToBrisaniaTimeStamp
		///</summary>
		///<returns>BrisaniaTimeStamp</returns>
		public BrisaniaTimeStamp ToBrisaniaTimeStamp()
		{
			if(Debug.TRACE)
        	{
        		Debug.logMethod(MethodInfo.GetCurrentMethod().DeclaringType.Name,
        						MethodInfo.GetCurrentMethod().Name,
								"Not implemented.");
        	}
			// Returns a default BrisaniaTimeStamp and does not read this instance's fields.
			return new BrisaniaTimeStamp();
		}

		///<summary>
		///BrisaniaTimeStampLTZ.ToBrisaniaTimeStampTZ
		///</summary>
		///<returns>BrisaniaTimeStampTZ</returns>
		public BrisaniaTimeStampTZ ToBrisaniaTimeStampTZ()
		{
			if(Debug.TRACE)
        	{
        		Debug.logMethod(MethodInfo.GetCurrentMethod().DeclaringType.Name,
        						MethodInfo.GetCurrentMethod().Name,
								"Not implemented.");
        	}
			// Returns a default BrisaniaTimeStampTZ and does not read this instance's fields.
			return new BrisaniaTimeStampTZ();
		}
		
		///<summary>
		///BrisaniaTimeStampLTZ.ToString
		///</summary>
		///<returns>string</returns>
		public override string ToString()
		{
			if(Debug.TRACE)
        	{
        		Debug.logMethod(MethodInfo.GetCurrentMethod().DeclaringType.Name,
        						MethodInfo.GetCurrentMethod().Name,
								"Not implemented.");
        	}
			// Formats only value with DateTime.ToString, so the text follows the current culture
			// and leaves out milliseconds and nanoseconds. Default and Null instances print
			// DateTime.MinValue, so Null does not print as an empty string.
			return this.value.ToString();
		}
		
		///<summary>
		///BrisaniaTimeStampLTZ.ToUniversalTime
		///</summary>
		///<returns>BrisaniaTimeStampTZ</returns>
		public BrisaniaTimeStampTZ ToUniversalTime()
		{
			if(Debug.TRACE)
        	{
        		Debug.logMethod(MethodInfo.GetCurrentMethod().DeclaringType.Name,
        						MethodInfo.GetCurrentMethod().Name);
        	}
			// DateTime.ToUniversalTime returns a Utc value unchanged and treats Local and
			// Unspecified as local time. Values built from parts have Kind Unspecified, so they
			// are shifted by the machine's offset. The zero offset goes to BrisaniaTimeStampTZ as
			// TimeSpan.Zero's string form, "00:00:00".
			return new BrisaniaTimeStampTZ(this.value.ToUniversalTime(), TimeSpan.Zero.ToString());
		}

		// This method is reserved and should not be used.
		public XmlSchema GetSchema()
		{
			// With XmlSchemaProvider on the type, XmlSerializer takes schema information from
			// GetXsdType instead of this method.
			return null;
		}

		// Read XML
		public void ReadXml(XmlReader reader)
		{
			// Reads the element text as an xsd:dateTime, converts it to local time with Kind
			// Local, and replaces every field through the DateTime constructor, so a read value
			// never has IsNull set. Text that cannot be parsed makes XmlConvert.ToDateTime throw
			// FormatException.
			this = new BrisaniaTimeStampLTZ(XmlConvert.ToDateTime(reader.ReadElementContentAsString(), XmlDateTimeSerializationMode.Local));
		}

		// Write XML
		public void WriteXml(XmlWriter writer)
		{
			// Writes only value, with the local offset: a Utc value is converted to local first,
			// and an Unspecified one is taken as local. Nanosecond, binData and isNull are not
			// written, so Null is read back as a non-null DateTime.MinValue.
			writer.WriteString(XmlConvert.ToString(this.value, XmlDateTimeSerializationMode.Local));
		}
		#endregion
	}
}
