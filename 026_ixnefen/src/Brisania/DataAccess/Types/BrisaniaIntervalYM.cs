/*
 * Defines a nullable value type for an interval of years and months, kept as a total month count
 * (value) together with its split into whole years and leftover months. Only the (long) and (int,
 * int) constructors fill those three fields, and the Null instance from CreateNull is the only one
 * whose isNull flag is true. Every constructor, operator, property and static helper first checks
 * Debug.TRACE and, when it is set, passes its type name, the current method name and its arguments
 * to Debug.logMethod before returning. XML serialization goes through IXmlSerializable, with the
 * XmlSchemaProvider attribute naming the static GetXsdType method as the schema source.
 */
using System;
using System.Reflection;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using ixnefen;

using Brisania.DataAccess.Client;

namespace Brisania.DataAccess.Types
{
    /// <summary>
    /// XmlSchemaProvider makes XmlSerializer call the static GetXsdType method for the schema type
    /// name rather than using GetSchema, and Serializable lets the fields, including binData, take
    /// part in runtime serialization.
    /// </summary>
    [Serializable]
    [XmlSchemaProvider("GetXsdType")]
    public struct BrisaniaIntervalYM : IComparable, INullable, IXmlSerializable
    {
        /// <summary>
        /// Built with the (years, months) constructor, so Value is 12 * 999999999 + 11 =
        /// 11999999999 months, well beyond the int range.
        /// </summary>
        public static readonly BrisaniaIntervalYM MaxValue = new BrisaniaIntervalYM(999999999, 11);
        /// <summary>
        /// Both parts are negative, which matches how the long constructor splits a negative total:
        /// each part takes the sign of the total.
        /// </summary>
        public static readonly BrisaniaIntervalYM MinValue = new BrisaniaIntervalYM(-999999999, -11);
        /// <summary>
        /// Static fields are initialized in textual order, and CreateNull reads none of the other
        /// statics, so its position here does not matter.
        /// </summary>
        public static readonly BrisaniaIntervalYM Null = CreateNull();
        /// <summary>
        /// Never assigned, so it is the default struct: every number is zero, isNull is false and
        /// binData is null, not the empty array that most public constructors store.
        /// </summary>
        public static readonly BrisaniaIntervalYM Zero;

        /// <summary>
        /// The byte[] constructor stores the caller's array reference, the double, long, string and
        /// (int, int) constructors store a new empty array, and default instances such as Zero and
        /// Null leave it null.
        /// </summary>
        private byte[] binData;
        private bool isNull;
        /// <summary>
        /// The remainder part of the interval. From the long constructor it lies in -11..11, but
        /// the (int, int) constructor stores its argument unchanged, so (1, 14) keeps Months 14
        /// with Value 26.
        /// </summary>
        private int months;
        /// <summary>
        /// Only the double constructor sets this, and it leaves value, years and months at zero.
        /// </summary>
        private double totalYears;
        /// <summary>
        /// Total length in months. Value and ToString both read this field.
        /// </summary>
        private long value;
        private int years;

        /// <summary>
        /// Needed because every public constructor sets isNull to false. Starting from the default
        /// struct gives zero for every number and null for binData.
        /// </summary>
        private static BrisaniaIntervalYM CreateNull()
        {
            BrisaniaIntervalYM interval = new BrisaniaIntervalYM();
            interval.isNull = true;
            return interval;
        }

        public BrisaniaIntervalYM(byte[] binData)
        {
            this.binData = binData;
            isNull = false;
            months = 0;
            totalYears = 0;
            value = 0;
            years = 0;

            // The reflection lookup for the method name sits inside the guard, so no reflection
            // happens when tracing is off.
            if (Debug.TRACE)
            {
                Debug.logMethod(this.GetType().Name, MethodInfo.GetCurrentMethod().Name, binData, "Not implemented.");
            }
        }

        public BrisaniaIntervalYM(double totalYears)
        {
            binData = new byte[0];
            isNull = false;
            months = 0;
            this.totalYears = totalYears;
            value = 0;
            years = 0;

            if (Debug.TRACE)
            {
                Debug.logMethod(this.GetType().Name, MethodInfo.GetCurrentMethod().Name, totalYears, "Not implemented.");
            }
        }

        /// <summary>
        /// Integer division and % truncate toward zero, so 27 gives years 2 and months 3, and -27
        /// gives years -2 and months -3. Each part therefore has the sign of the total.
        /// </summary>
        public BrisaniaIntervalYM(long totalMonths)
        {
            binData = new byte[0];
            isNull = false;
            months = (int)(totalMonths % 12);
            totalYears = 0;
            value = totalMonths;
            // In the default unchecked context, a quotient beyond the int range wraps when cast.
            // Totals up to 12 * 999999999 + 11, the MaxValue total, fit.
            years = (int)(totalMonths / 12);

            if (Debug.TRACE)
            {
                Debug.logMethod(this.GetType().Name, MethodInfo.GetCurrentMethod().Name, totalMonths, "Not implemented.");
            }
        }

        public BrisaniaIntervalYM(string intervalStr)
        {
            binData = new byte[0];
            isNull = false;
            months = 0;
            totalYears = 0;
            value = 0;
            years = 0;

            if (Debug.TRACE)
            {
                Debug.logMethod(this.GetType().Name, MethodInfo.GetCurrentMethod().Name, "Not implemented.", intervalStr);
            }
        }

        /// <summary>
        /// Sets value from the parts and keeps both arguments as given, so callers should pass
        /// months already in -11..11 with the same sign as years to match the long constructor's
        /// split.
        /// </summary>
        public BrisaniaIntervalYM(int years, int months)
        {
            binData = new byte[0];
            isNull = false;
            this.months = months;
            totalYears = 0;
            // Casting years to long before multiplying keeps the product from overflowing int: for
            // MaxValue, 12 * 999999999 would exceed int.MaxValue, but here it gives 11999999988 +
            // 11. Example: (2, 3) gives 27.
            value = 12 * (long)years + months;
            this.years = years;

            if (Debug.TRACE)
            {
                Debug.logMethod(this.GetType().Name, MethodInfo.GetCurrentMethod().Name, years, months);
            }
        }

        public static BrisaniaIntervalYM operator -(BrisaniaIntervalYM value1)
        {
            // Static members have no this, so the type name comes from the declaring type of the
            // current method.
            if (Debug.TRACE)
            {
                Debug.logMethod(MethodInfo.GetCurrentMethod().DeclaringType.Name, MethodInfo.GetCurrentMethod().Name, value1, "Not implemented");
            }
            return new BrisaniaIntervalYM();
        }

        public static BrisaniaIntervalYM operator -(BrisaniaIntervalYM value1, BrisaniaIntervalYM value2)
        {
            if (Debug.TRACE)
            {
                Debug.logMethod(MethodInfo.GetCurrentMethod().DeclaringType.Name, MethodInfo.GetCurrentMethod().Name, value1, value2, "Not implemented");
            }
            return new BrisaniaIntervalYM();
        }

        public static Boolean operator !=(BrisaniaIntervalYM value1, BrisaniaIntervalYM value2)
        {
            if (Debug.TRACE)
            {
                Debug.logMethod(MethodInfo.GetCurrentMethod().DeclaringType.Name, MethodInfo.GetCurrentMethod().Name, value1, value2, "Not implemented");
            }
            return false;
        }

        public static BrisaniaIntervalYM operator *(BrisaniaIntervalYM value1, int multiplier)
        {
            if (Debug.TRACE)
            {
                Debug.logMethod(MethodInfo.GetCurrentMethod().DeclaringType.Name, MethodInfo.GetCurrentMethod().Name, value1, multiplier, "Not implemented");
            }
            return new BrisaniaIntervalYM();
        }

        public static BrisaniaIntervalYM operator /(BrisaniaIntervalYM value1, int divisor)
        {
            if (Debug.TRACE)
            {
                Debug.logMethod(MethodInfo.GetCurrentMethod().DeclaringType.Name, MethodInfo.GetCurrentMethod().Name, value1, divisor, "Not implemented");
            }
            return new BrisaniaIntervalYM();
        }

        public static BrisaniaIntervalYM operator +(BrisaniaIntervalYM value1, BrisaniaIntervalYM value2)
        {
            if (Debug.TRACE)
            {
                Debug.logMethod(MethodInfo.GetCurrentMethod().DeclaringType.Name, MethodInfo.GetCurrentMethod().Name, value1, value2, "Not implemented");
            }
            return new BrisaniaIntervalYM();
        }

        public static Boolean operator <(BrisaniaIntervalYM value1, BrisaniaIntervalYM value2)
        {
            if (Debug.TRACE)
            {
                Debug.logMethod(MethodInfo.GetCurrentMethod().DeclaringType.Name, MethodInfo.GetCurrentMethod().Name, value1, value2, "Not implemented");
            }
            return false;
        }

        public static Boolean operator <=(BrisaniaIntervalYM value1, BrisaniaIntervalYM value2)
        {
            if (Debug.TRACE)
            {
                Debug.logMethod(MethodInfo.GetCurrentMethod().DeclaringType.Name, MethodInfo.GetCurrentMethod().Name, value1, value2, "Not implemented");
            }
            return false;
        }

        public static Boolean operator ==(BrisaniaIntervalYM value1, BrisaniaIntervalYM value2)
        {
            if (Debug.TRACE)
            {
                Debug.logMethod(MethodInfo.GetCurrentMethod().DeclaringType.Name, MethodInfo.GetCurrentMethod().Name, value1, value2, "Not implemented");
            }
            return false;
        }

        public static Boolean operator >(BrisaniaIntervalYM value1, BrisaniaIntervalYM value2)
        {
            if (Debug.TRACE)
            {
                Debug.logMethod(MethodInfo.GetCurrentMethod().DeclaringType.Name, MethodInfo.GetCurrentMethod().Name, value1, value2, "Not implemented");
            }
            return false;
        }

        public static Boolean operator >=(BrisaniaIntervalYM value1, BrisaniaIntervalYM value2)
        {
            if (Debug.TRACE)
            {
                Debug.logMethod(MethodInfo.GetCurrentMethod().DeclaringType.Name, MethodInfo.GetCurrentMethod().Name, value1, value2, "Not implemented");
            }
            return false;
        }

        public static explicit operator long(BrisaniaIntervalYM value1)
        {
            if (Debug.TRACE)
            {
                Debug.logMethod(MethodInfo.GetCurrentMethod().DeclaringType.Name, MethodInfo.GetCurrentMethod().Name, value1, "Not implemented");
            }
            return 0;
        }

        public static explicit operator BrisaniaIntervalYM(String intervalStr)
        {
            if (Debug.TRACE)
            {
                Debug.logMethod(MethodInfo.GetCurrentMethod().DeclaringType.Name, MethodInfo.GetCurrentMethod().Name, intervalStr, "Not implemented");
            }
            return new BrisaniaIntervalYM();
        }

        /// <summary>
        /// Being implicit, this conversion runs for an assignment such as BrisaniaIntervalYM x =
        /// 27L, in place of the long constructor.
        /// </summary>
        public static implicit operator BrisaniaIntervalYM(long months)
        {
            if (Debug.TRACE)
            {
                Debug.logMethod(MethodInfo.GetCurrentMethod().DeclaringType.Name, MethodInfo.GetCurrentMethod().Name, months, "Not implemented");
            }
            return new BrisaniaIntervalYM();
        }

        /// <summary>
        /// Returns the stored array itself, so changes made by the caller show up in this instance.
        /// Zero and Null return null here.
        /// </summary>
        public byte[] BinData
        {
            get
            {
                if (Debug.TRACE)
                {
                    Debug.logMethod(this.GetType().Name, MethodInfo.GetCurrentMethod().Name, binData, "Not implemented");
                }
                return binData;
            }
        }

        /// <summary>
        /// True only for the Null field and its copies. Default instances such as Zero return
        /// false.
        /// </summary>
        public Boolean IsNull
        {
            get
            {
                if (Debug.TRACE)
                {
                    Debug.logMethod(this.GetType().Name, MethodInfo.GetCurrentMethod().Name, isNull);
                }
                return isNull;
            }
        }

        /// <summary>
        /// Filled only by the long and (int, int) constructors. From the long constructor it
        /// carries the sign of the total: -27 months gives -3.
        /// </summary>
        public int Months
        {
            get
            {
                if (Debug.TRACE)
                {
                    Debug.logMethod(this.GetType().Name, MethodInfo.GetCurrentMethod().Name, months);
                }
                return months;
            }
        }

        public Double TotalYears
        {
            get
            {
                if (Debug.TRACE)
                {
                    Debug.logMethod(this.GetType().Name, MethodInfo.GetCurrentMethod().Name, totalYears, "Not implemented");
                }
                return totalYears;
            }
        }

        /// <summary>
        /// The total month count, for example 27 for an interval of 2 years and 3 months, or
        /// 11999999999 for MaxValue.
        /// </summary>
        public long Value
        {
            get
            {
                if (Debug.TRACE)
                {
                    Debug.logMethod(this.GetType().Name, MethodInfo.GetCurrentMethod().Name, value);
                }
                return value;
            }
        }

        /// <summary>
        /// The whole-year part, truncated toward zero by the long constructor, so 27 months gives
        /// 2.
        /// </summary>
        public int Years
        {
            get
            {
                if (Debug.TRACE)
                {
                    Debug.logMethod(this.GetType().Name, MethodInfo.GetCurrentMethod().Name, years);
                }
                return years;
            }
        }

        public int CompareTo(Object obj)
        {
            if (Debug.TRACE)
            {
                Debug.logMethod(this.GetType().Name, MethodInfo.GetCurrentMethod().Name, obj, "Not implemented");
            }
            return 0;
        }

        public override bool Equals(Object obj)
        {
            if (Debug.TRACE)
            {
                Debug.logMethod(this.GetType().Name, MethodInfo.GetCurrentMethod().Name, obj, "Not implemented");
            }
            return false;
        }

        public static Boolean Equals(BrisaniaIntervalYM value1, BrisaniaIntervalYM value2)
        {
            if (Debug.TRACE)
            {
                Debug.logMethod(MethodInfo.GetCurrentMethod().DeclaringType.Name, MethodInfo.GetCurrentMethod().Name, value1, value2, "Not implemented");
            }
            return false;
        }

        public static XmlQualifiedName GetXsdType(XmlSchemaSet schemaSet)
        {
            if (Debug.TRACE)
            {
                Debug.logMethod(MethodInfo.GetCurrentMethod().DeclaringType.Name, MethodInfo.GetCurrentMethod().Name, schemaSet, "Not implemented");
            }
            return new XmlQualifiedName();
        }

        public static Boolean GreaterThan(BrisaniaIntervalYM value1, BrisaniaIntervalYM value2)
        {
            if (Debug.TRACE)
            {
                Debug.logMethod(MethodInfo.GetCurrentMethod().DeclaringType.Name, MethodInfo.GetCurrentMethod().Name, value1, value2, "Not implemented");
            }
            return false;
        }

        public static Boolean GreaterThanOrEqual(BrisaniaIntervalYM value1, BrisaniaIntervalYM value2)
        {
            if (Debug.TRACE)
            {
                Debug.logMethod(MethodInfo.GetCurrentMethod().DeclaringType.Name, MethodInfo.GetCurrentMethod().Name, value1, value2, "Not implemented");
            }
            return false;
        }

        public static Boolean LessThan(BrisaniaIntervalYM value1, BrisaniaIntervalYM value2)
        {
            if (Debug.TRACE)
            {
                Debug.logMethod(MethodInfo.GetCurrentMethod().DeclaringType.Name, MethodInfo.GetCurrentMethod().Name, value1, value2, "Not implemented");
            }
            return false;
        }

        public static Boolean LessThanOrEqual(BrisaniaIntervalYM value1, BrisaniaIntervalYM value2)
        {
            if (Debug.TRACE)
            {
                Debug.logMethod(MethodInfo.GetCurrentMethod().DeclaringType.Name, MethodInfo.GetCurrentMethod().Name, value1, value2, "Not implemented");
            }
            return false;
        }

        public static Boolean NotEquals(BrisaniaIntervalYM value1, BrisaniaIntervalYM value2)
        {
            if (Debug.TRACE)
            {
                Debug.logMethod(MethodInfo.GetCurrentMethod().DeclaringType.Name, MethodInfo.GetCurrentMethod().Name, value1, value2, "Not implemented");
            }
            return false;
        }

        public static BrisaniaIntervalYM Parse(String intervalStr)
        {
            if (Debug.TRACE)
            {
                Debug.logMethod(MethodInfo.GetCurrentMethod().DeclaringType.Name, MethodInfo.GetCurrentMethod().Name, intervalStr, "Not implemented");
            }
            return new BrisaniaIntervalYM();
        }

        public static BrisaniaIntervalYM SetPrecision(BrisaniaIntervalYM value1, int dayPrecision, int fracSecPrecision)
        {
            if (Debug.TRACE)
            {
                Debug.logMethod(MethodInfo.GetCurrentMethod().DeclaringType.Name, MethodInfo.GetCurrentMethod().Name, value1, dayPrecision, fracSecPrecision, "Not implemented");
            }
            return new BrisaniaIntervalYM();
        }

        /// <summary>
        /// Formats only the total month count, so (2, 3) prints "27". Null and Zero both print "0".
        /// </summary>
        public override String ToString()
        {
            if (Debug.TRACE)
            {
                Debug.logMethod(MethodInfo.GetCurrentMethod().DeclaringType.Name, MethodInfo.GetCurrentMethod().Name);
            }

            return value.ToString();
        }

        /// <summary>
        /// Returns null as IXmlSerializable expects when a type supplies its schema through
        /// XmlSchemaProvider.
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
    }
}
