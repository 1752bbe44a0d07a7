/*
 * Stores a date-time as an 8-byte array: the century and the two-digit year, each offset by 100,
 * then month, day, hour, minute and second, and a closing zero. Constructors fill it from parts or
 * from milliseconds after 1970-01-01. Getters decode each field, and ToString renders yyyy-MM-dd
 * HH:mm:ss.
 */
using System;
using System.Globalization;

namespace ixnefen.data
{
	public class TbDate
	{
		internal const short OFFSET_CENTURY = 0;
		internal const short OFFSET_YEAR = 1;
		internal const short OFFSET_MONTH = 2;
		internal const short OFFSET_DAY_OF_MONTH = 3;
		internal const short OFFSET_HOUR_OF_DAY = 4;
		internal const short OFFSET_MINUTE = 5;
		internal const short OFFSET_SECOND = 6;
		internal static readonly short OFFSET_DATE_END = (short)(OFFSET_SECOND + 1);
		public const char DELIMITER_DATE = '-';
		public const char DELIMITER_TIME = ':';
		public const char DELIMITER_BLANK = ' ';
		private sbyte[] data;
		public virtual sbyte[] Bytes
		{
			get
			{
				return data;
			}
		}

		/// <summary>
		/// Keeps the given array itself, so Bytes returns that same array and later changes are
		/// shared. Only length 8 is accepted.
		/// </summary>
		public TbDate(sbyte[] data)
		{
			if(data == null)
			{
				throw new System.ArgumentException("data should not be null");
			}
			if(data.Length != 8)
			{
				throw new System.ArgumentException("invalid array size");
			}
			this.data = data;
		}

		public TbDate(int year, int month, int dayOfMonth, int hourOfDay, int minutes, int seconds)
		{
			this.data = new sbyte[8];

			// Year 2050 gives century 120 and year byte 150. Values above 127 wrap to negative
			// sbytes, which the getters undo by masking with 0xFF.
			data[OFFSET_CENTURY] = (sbyte)(year / 100 + 100); // it makes an array starting from 100.
			data[OFFSET_YEAR] = (sbyte)(year % 100 + 100);
			data[OFFSET_MONTH] = (sbyte)(month); // start index from 1
			data[OFFSET_DAY_OF_MONTH] = (sbyte)(dayOfMonth);
			data[OFFSET_HOUR_OF_DAY] = (sbyte)(hourOfDay);
			data[OFFSET_MINUTE] = (sbyte)(minutes);
			data[OFFSET_SECOND] = (sbyte)(seconds);
			data[OFFSET_DATE_END] = 0x00;
		}

		/// <summary>
		/// Adds the milliseconds to midnight 1970-01-01 with no time-zone conversion, then splits
		/// the result the same way the part-wise constructor does.
		/// </summary>
		public TbDate(long time)
		{
			this.data = new sbyte[8];
          
			new System.Globalization.GregorianCalendar();
          
			System.DateTime calendarDate = new System.DateTime(1970, 1, 1);
			System.TimeSpan timeSpanTime = TimeSpan.FromMilliseconds(time);
			calendarDate = calendarDate.Add(timeSpanTime);
        
			int year = calendarDate.Year;
			int month = calendarDate.Month;
			int dayOfMonth = calendarDate.Day;
			int hourOfDay = calendarDate.Hour;
			int minutes = calendarDate.Minute;
			int seconds = calendarDate.Second;

			data[OFFSET_CENTURY] = (sbyte)(year / 100 + 100); // it makes an array starting from 100.
			data[OFFSET_YEAR] = (sbyte)(year % 100 + 100);
			data[OFFSET_MONTH] = (sbyte)(month); // start index from 1
			data[OFFSET_DAY_OF_MONTH] = (sbyte)(dayOfMonth);
			data[OFFSET_HOUR_OF_DAY] = (sbyte)(hourOfDay);
			data[OFFSET_MINUTE] = (sbyte)(minutes);
			data[OFFSET_SECOND] = (sbyte)(seconds);
			data[OFFSET_DATE_END] = 0x00;
		}

		public virtual int Year
		{
			get
			{
				int century = (0xFF & data[OFFSET_CENTURY]);
				int year = (0xFF & data[OFFSET_YEAR]);
				// Reverses the encoding: bytes 120 and 150 give (120 - 100) * 100 + (150 - 100) =
				// 2050.
				return (century - 100) * 100 + (year - 100);
			}
		}
		public virtual int Month
		{
			get
			{
				return (0xFF & data[OFFSET_MONTH]);
			}
		}

		public virtual int DayOfMonth
		{
			get
			{
				return (0xFF & data[OFFSET_DAY_OF_MONTH]);
			}
		}

		public virtual int HourOfDay
		{
			get
			{
				return (0xFF & data[OFFSET_HOUR_OF_DAY]);
			}
		}

		public virtual int Minutes
		{
			get
			{
				return (0xFF & data[OFFSET_MINUTE]);
			}
		}

		public virtual int Seconds
		{
			get
			{
				return (0xFF & data[OFFSET_SECOND]);
			}
		}

	    /// <summary>
	    /// Writes into a 20-character buffer. Years below 10000 are padded to four digits and
	    /// larger ones are written in full, for example 2024-03-05 07:08:09.
	    /// </summary>
	    public override String ToString()
		{
			char[] buffer = new char[20];
			int offset = 0;

			int year = Year;
			if(year < 10000)
			{
				offset += writeFormattedInt(buffer, offset, 4, Year);
			}
			else
			{
				String yearString = Convert.ToString(year);
				for(int i = 0; i < yearString.Length; ++i)
				{
					buffer[offset + i] = yearString[i];
				}
				offset += yearString.Length;
			}

			buffer[offset++] = TbDate.DELIMITER_DATE;
			offset += writeFormattedInt(buffer, offset, 2, Month);
			buffer[offset++] = TbDate.DELIMITER_DATE;
			offset += writeFormattedInt(buffer, offset, 2, DayOfMonth);
			buffer[offset++] = TbDate.DELIMITER_BLANK;
			offset += writeFormattedInt(buffer, offset, 2, HourOfDay);
			buffer[offset++] = TbDate.DELIMITER_TIME;
			offset += writeFormattedInt(buffer, offset, 2, Minutes);
			buffer[offset++] = TbDate.DELIMITER_TIME;
			offset += writeFormattedInt(buffer, offset, 2, Seconds);
			return new String(buffer, 0, offset);
		}

		/// <summary>
		/// This function returns expectedLength that is expected to increase offset value.
		/// If each informational value is shorter than expected, zero-pad is added.
		/// </summary>
		private static int writeFormattedInt(char[] buffer, int offset, int expectedLength, int value)
		{
			// Fills digits from right to left, so a short value is zero-padded and a long one
			// keeps only its low digits. With width 2, 7 becomes 07 and 123 becomes 23.
			for(int i = offset + expectedLength - 1; i >= offset; i--)
			{
				int digit = value % 10;
				buffer[i] = (char)('0' + digit);
				value /= 10;
			}
			return expectedLength;
		}
	}
}
