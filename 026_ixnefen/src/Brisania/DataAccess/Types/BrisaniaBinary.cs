/*
 * Wraps a byte array as a nullable binary value with comparison semantics in which a wrapper
 * holding a null array counts as Null. The comparison operators, and the named static methods
 * built on them (GreaterThan, LessThan, Equals and the rest), all route through the private
 * PerformCompareByte. PerformCompareByte orders arrays byte by byte and ignores trailing zero
 * bytes in the longer array. The implicit conversion from byte[] and the explicit cast back share
 * the caller's array rather than copying it. When Debug.TRACE is set, most members first pass
 * their type name, member name and arguments to Debug.logMethod.
 */
using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using ixnefen;

namespace Brisania.DataAccess.Types
{
    /// <summary>
    /// XmlSchemaProvider names GetXsdType as the static method the XML serializer calls to obtain
    /// this type's schema name.
    /// </summary>
    [Serializable,XmlSchemaProvider("GetXsdType")]
    public struct BrisaniaBinary : IComparable,INullable,IXmlSerializable
    {

        /// <summary>
        /// As the default struct value, its array is null, so IsNull is true. Every ==, &lt;,
        /// &lt;=, &gt; and &gt;= comparison involving it returns false, and != returns true.
        /// </summary>
        public static readonly BrisaniaBinary Null;
        
        private bool isNull;
        /// <summary>
        /// This is captured at construction for the trace output only; the Length property reads
        /// the array directly.
        /// </summary>
        private int length;
        private byte[] value;

        public BrisaniaBinary(byte[] data)
        {
            this.isNull = false;
            // A null array gives length 0. Because IsNull tests the stored array, the result is a
            // Null instance.
            this.length = data == null ? 0 : data.Length;
            this.value = data;
            if (Debug.TRACE) Debug.logMethod(GetType().Name, System.Reflection.MethodInfo.GetCurrentMethod().Name, data);
        }

        public static bool operator !=(BrisaniaBinary value1, BrisaniaBinary value2)
        {
            if (Debug.TRACE) Debug.logMethod(System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodInfo.GetCurrentMethod().Name, value1, value2);
            // Because == is false whenever either side is Null, this returns true for any Null
            // operand, even when both are Null.
            return !(value1 == value2);
        }

        public static BrisaniaBinary operator +(BrisaniaBinary value1, BrisaniaBinary value2)
        {
            if (Debug.TRACE) Debug.logMethod(System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodInfo.GetCurrentMethod().Name, value1, value2, "Not implemented.");
            return new BrisaniaBinary();
        }

        public static bool operator <(BrisaniaBinary value1, BrisaniaBinary value2)
        {
            if (Debug.TRACE) Debug.logMethod(System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodInfo.GetCurrentMethod().Name, value1, value2);

            // Any comparison involving Null returns false before the bytes are examined, so
            // neither the < nor the >= branch holds for Null.
            if (value1.IsNull || value2.IsNull)
            {
                return false;
            }
            else if (PerformCompareByte(value1.Value, value2.Value) == "LT")
            {
                return true;
            }
            else
            {
                return false;
            }
            
        }

        public static bool operator <=(BrisaniaBinary value1, BrisaniaBinary value2)
        {
            if (Debug.TRACE) Debug.logMethod(System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodInfo.GetCurrentMethod().Name, value1, value2);

            if (value1.IsNull || value2.IsNull)
            {
                return false;
            }
            else
            {
                // The result is stored once so that both the "LT" and "EQ" outcomes can be tested
                // without comparing twice.
                string compareResult = PerformCompareByte(value1.Value, value2.Value);
                if (compareResult == "LT" || compareResult == "EQ")
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }

        }

        public static bool operator ==(BrisaniaBinary value1, BrisaniaBinary value2)
        {
            if (Debug.TRACE) Debug.logMethod(System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodInfo.GetCurrentMethod().Name, value1, value2);

            // Two Null operands are not equal under this operator. Only the instance
            // Equals(object) treats a pair of Nulls as equal.
            if(value1.IsNull || value2.IsNull)
            {
                return false;
            }
            else if (PerformCompareByte(value1.Value, value2.Value) == "EQ")
            {
                return true;
            }
            else
            {
                return false;
            }

        }

        public static bool operator >(BrisaniaBinary value1, BrisaniaBinary value2)
        {
            if (Debug.TRACE) Debug.logMethod(System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodInfo.GetCurrentMethod().Name, value1, value2);

            if (value1.IsNull || value2.IsNull)
            {
                return false;
            }
            else if (PerformCompareByte(value1.Value, value2.Value) == "GT")
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public static bool operator >=(BrisaniaBinary value1, BrisaniaBinary value2)
        {
            if (Debug.TRACE) Debug.logMethod(System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodInfo.GetCurrentMethod().Name, value1, value2);

            if (value1.IsNull || value2.IsNull)
            {
                return false;
            }
            else if(PerformCompareByte(value1.Value, value2.Value) == "GT" || PerformCompareByte(value1.Value, value2.Value) == "EQ")
            {
                return true;
            }
            else
            {
                return false;
            }

        }

        /// <summary>
        /// Returns "LT", "GT" or "EQ" for x relative to y. The first differing byte within the
        /// shorter length decides, comparing each byte as an unsigned value. For example, {1,3}
        /// against {1,2,9} gives "GT" at index 1. Both arrays must be non-null; callers check
        /// IsNull first.
        /// </summary>
        private static string PerformCompareByte(byte[] x, byte[] y)
        {
            // Only the common prefix can be compared pairwise. Bytes beyond it are handled by the
            // zero check below.
            int loop_count = x.Length < y.Length ? x.Length : y.Length;
            int i;
            for (i = 0; i < loop_count; i++)
            {
                if (x[i] != y[i])
                {
                    if (x[i] < y[i])
                    {
                        return "LT";
                    }
                    else
                    {
                        return "GT";
                    }
                }
            }

            // When the prefix matched and the lengths are the same, the arrays hold identical
            // bytes.
            if(x.Length == y.Length)
            {
                return "EQ";
            }
            
            // Missing bytes in the shorter array count as zero. For example, {1,2} against
            // {1,2,0,0} gives "EQ", while {1,2} against {1,2,0,5} gives "LT" because of the 5 at
            // index 3.
            byte defaultValue = 0x00;
            if(x.Length < y.Length)
            {
                // The first nonzero extra byte in y makes x the smaller value.
                for (i = loop_count; i < y.Length; i++)
                {
                    if(y[i] != defaultValue)
                    {
                        return "LT";
                    }
                }
            }
            else
            {
                // The first nonzero extra byte in x makes x the larger value.
                for (i = loop_count; i < x.Length; i++)
                {
                    if (x[i] != defaultValue)
                    {
                        return "GT";
                    }
                }
            }

            // All extra bytes were zero, so the arrays compare as equal despite their different
            // lengths.
            return "EQ";

        }

        public static explicit operator byte[](BrisaniaBinary value1)
        {
            if (Debug.TRACE) Debug.logMethod(System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodInfo.GetCurrentMethod().Name, value1);

            // This returns the stored array reference itself, so changes to the result are visible
            // through this wrapper. A Null instance yields null.
            return (byte[])value1.value;
        }

        public static implicit operator BrisaniaBinary(byte[] value1)
        {
            if (Debug.TRACE) Debug.logMethod(System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodInfo.GetCurrentMethod().Name, value1);

            // A null array converts to a Null instance rather than throwing.
            return new BrisaniaBinary(value1);
        }

        public bool IsNull
        {
            get
            {
                if (Debug.TRACE) Debug.logMethod(GetType().Name, System.Reflection.MethodInfo.GetCurrentMethod().Name);

                // Nullness is derived from the array reference alone, so any wrapper built from
                // null or left at its default reads as Null.
                return value == null;
            }
        }

        public int Length
        {
            get
            {
                if (Debug.TRACE) Debug.logMethod(GetType().Name, System.Reflection.MethodInfo.GetCurrentMethod().Name, length);

                // This reads the live array length. On a Null instance the array is null, so the
                // access throws NullReferenceException.
                return value.Length;
            }
        }

        public byte[] Value
        {
            get
            {
                if (Debug.TRACE) Debug.logMethod(GetType().Name, System.Reflection.MethodInfo.GetCurrentMethod().Name, value);

                return value;
            }
        }

        public byte this[int index]
        {
            get
            {
                if (Debug.TRACE) Debug.logMethod(GetType().Name, System.Reflection.MethodInfo.GetCurrentMethod().Name); 

                // Indexing follows the array's own bounds and throws IndexOutOfRangeException
                // outside 0 to Length - 1.
                return value[index];
            }
        }

        public int CompareTo(Object obj)
        {
            if (Debug.TRACE) Debug.logMethod(GetType().Name, GetType().Name, System.Reflection.MethodInfo.GetCurrentMethod().Name, obj, "Not implemented.");
            return 0;
        }

        public static BrisaniaBinary Concat(BrisaniaBinary value1, BrisaniaBinary value2)
        {
            if (Debug.TRACE) Debug.logMethod(System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodInfo.GetCurrentMethod().Name, value1, value2, "Not implemented.");

            return new BrisaniaBinary();
        }

        public override bool Equals(Object obj)
        {
            if (Debug.TRACE) Debug.logMethod(GetType().Name, System.Reflection.MethodInfo.GetCurrentMethod().Name, obj);

            // A boxed value of any other type, or a null reference, is never equal.
            if (!(obj is BrisaniaBinary))
            {
                return false;
            }

            BrisaniaBinary brisaniaBinary = (BrisaniaBinary)obj;

            // Two Nulls are equal here, unlike with ==. A Null and a non-Null value are never
            // equal.
            if (brisaniaBinary.IsNull || this.IsNull)
            {
                return brisaniaBinary.IsNull && this.IsNull;
            }
            else return (this == brisaniaBinary);
        }

        public static bool Equals(BrisaniaBinary value1, BrisaniaBinary value2)
        {
            if (Debug.TRACE) Debug.logMethod(System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodInfo.GetCurrentMethod().Name, value1, value2);
            // This delegates to ==, so two Null values give false here even though the instance
            // Equals(object) would return true for them.
            return (value1 == value2);
        }

        public static XmlQualifiedName GetXsdType(XmlSchemaSet schemaSet)
        {
            if (Debug.TRACE) Debug.logMethod(System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodInfo.GetCurrentMethod().Name, schemaSet, "Not implemented.");
            return new XmlQualifiedName();
        }

        public static bool GreaterThan(BrisaniaBinary value1, BrisaniaBinary value2)
        {
            if (Debug.TRACE) Debug.logMethod(System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodInfo.GetCurrentMethod().Name, value1, value2);
            // Like all of these named wrappers, this returns false whenever either operand is
            // Null.
            return (value1 > value2);
        }

        public static bool GreaterThanOrEqual(BrisaniaBinary value1, BrisaniaBinary value2)
        {
            if (Debug.TRACE) Debug.logMethod(System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodInfo.GetCurrentMethod().Name, value1, value2);
            return (value1 >= value2);
        }

        public static bool LessThan(BrisaniaBinary value1, BrisaniaBinary value2)
        {
            if (Debug.TRACE) Debug.logMethod(System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodInfo.GetCurrentMethod().Name, value1, value2);
            return (value1 < value2);
        }

        public static bool LessThanOrEqual(BrisaniaBinary value1, BrisaniaBinary value2)
        {
            if (Debug.TRACE) Debug.logMethod(System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodInfo.GetCurrentMethod().Name, value1, value2);
            return (value1 <= value2);
        }

        public static bool NotEquals(BrisaniaBinary value1, BrisaniaBinary value2)
        {
            if (Debug.TRACE) Debug.logMethod(System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodInfo.GetCurrentMethod().Name, value1, value2);
            // This returns true when either operand is Null, matching the != operator.
            return (value1 != value2);
        }

        public override string ToString()
        {
            if (Debug.TRACE) Debug.logMethod(GetType().Name, System.Reflection.MethodInfo.GetCurrentMethod().Name);
            // Formats each byte as two uppercase hex digits, so {0x0A, 0xFF} becomes "0AFF". A
            // Null instance returns null rather than an empty string.
            return IsNull ? null : Convert.ToHexString(value);
        }

        public XmlSchema GetSchema()
        {
            throw new NotImplementedException();
        }

        public void ReadXml(XmlReader reader)
        {
            throw new NotImplementedException();
        }

        public void WriteXml(XmlWriter writer)
        {
            throw new NotImplementedException();
        }
    }
}
