/*
 * Nullable string value type whose public fields hold the text, a null flag, a length and a
 * case-insensitivity flag, all set by the constructors. A null string gives isNull true and length
 * -1. Length and Value turn that state into BrisaniaNullValueException, while ToString and the
 * explicit string conversion return null. The ==, !=, <, <=, > and >= operators, both Equals
 * methods and the GreaterThan/LessThan helpers all reach the private Compare, which ignores case
 * only when both operands carry the flag. Concatenation through + or Concat builds a fresh
 * instance that is null when either side is null, and GetXsdType, named by the XmlSchemaProvider
 * attribute, maps the type to the XML Schema string type.
 */
using System;
using System.Reflection;
using System.Text;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using ixnefen;

namespace Brisania.DataAccess.Types
{
  /// <summary> VARCHAR2, CHAR ,NVARHCAR2, NCHAR DataType . </summary>
  [Serializable, XmlSchemaProvider("GetXsdType")]
    public struct BrisaniaString : IComparable, INullable, IXmlSerializable
    {
      // Instance 
      /// <summary> isCaseIgnore</summary>
      public bool		isCaseIgnored;
      /// <summary> IsNull</summary>
      public bool		isNull;
      /// <summary> Length</summary>
      public int length;
      /// <summary> String </summary> 
      public String value;

      // Unicode encoder
      internal static readonly UnicodeEncoding BrisaniaUnicodeEncoding = new UnicodeEncoding();

      /**
       * data String   .
       */
      public BrisaniaString(string data)
          {  
          // Every field starts out as a null value, because a struct constructor must assign all
          // fields before it returns.
          isCaseIgnored = false;
          isNull = true;
          length = 0;
          value = null;

          // A null argument keeps isNull true and sets length to -1, the marker the Length
          // property checks for.
          if (data == null) {
            length = -1;
            value = null;
          }
          else {
            // Example: "abc" gives length 3 and isNull false, while "" gives length 0 and still
            // counts as not null.
            length = data.Length;
            isNull = false;
            value  = data; }

          // The Debug.TRACE guard, repeated in most members below, only decides whether
          // Debug.logMethod is called with the type name, member name and arguments.
          if (Debug.TRACE)  
          Debug.logMethod(GetType().Name, MethodInfo.GetCurrentMethod().Name, data);  
          }

          /**
           * Character set Unicode ID(true)  uncode ID(false)  Byte   .
           */
          public BrisaniaString(byte[] bytes, bool isUnicode)
          {
            // In this overload value stays null and only nullness and length come from the array;
            // a null array gives length -1, otherwise length counts bytes, so a 6-byte array gives
            // 6.
            isCaseIgnored = false;
            isNull = true;
            length = 0;
            value = null;

            if (bytes == null) { length = -1; }
            else { length = bytes.Length; isNull = false; }

            if (Debug.TRACE)  
            Debug.logMethod(GetType().Name, MethodInfo.GetCurrentMethod().Name, bytes, isUnicode);  
          }


          /**
           * data Stirng    .
           */
          public BrisaniaString(string data, bool isCaseIgnored)
          {
            // isNull follows data directly, so the null and length -1 rule matches the
            // one-argument constructor, with the caller's case flag kept.
            this.isCaseIgnored = isCaseIgnored;
            isNull = (data == null);
            value = data;
            if (data == null) { length = -1; }
            else {  length = data.Length; }

            if (Debug.TRACE)  
            Debug.logMethod(GetType().Name, MethodInfo.GetCurrentMethod().Name, data, isCaseIgnored, data);  
          }

          /**
           * Character set Unicode ID(true)  uncode ID(false)  Byte,   .
           */
          public BrisaniaString(byte[] bytes, bool isUnicode, bool isCaseIgnored)
          {
            this.isCaseIgnored = isCaseIgnored;
            isNull = false;
            length = 0;
            value = null;

            if (Debug.TRACE)  
            Debug.logMethod(GetType().Name, MethodInfo.GetCurrentMethod().Name, bytes, isUnicode, isCaseIgnored);  
          }

          /**
           * Character set Unicode ID(true)  uncode ID(false)  Byte,   .  
           */
          public BrisaniaString(byte[] bytes, int index, int count, bool isUnicode)
          { 
            isCaseIgnored = false;
            isNull = false;
            length = 0;
            value = null;

            if (Debug.TRACE)  
            Debug.logMethod(GetType().Name, MethodInfo.GetCurrentMethod().Name, bytes, index , count, isUnicode);  
          }

          /**
           * Character set Unicode ID(true)  uncode ID(false)  Byte,    .
           */
          public BrisaniaString(byte[] bytes, int index, int count, bool isUnicode, bool isCaseIgnored)
          {
            this.isCaseIgnored = isCaseIgnored;
            isNull = false;
            length = 0;
            value = null;

            if (Debug.TRACE)  
            Debug.logMethod(GetType().Name, MethodInfo.GetCurrentMethod().Name, bytes, index, count, isUnicode, isCaseIgnored);  

          } // Constructors
    
      /// <summary>
      /// Shared comparison core for the operators and Equals; CompareType picks which test is
      /// applied to the String.Compare result.
      /// </summary>
      private static bool Compare(BrisaniaString value1, BrisaniaString value2, string CompareType)
      {
        bool CompareIgnoreCase = false, result = false;

        if (Debug.TRACE)  
        Debug.logMethod(MethodInfo.GetCurrentMethod().DeclaringType.Name, MethodInfo.GetCurrentMethod().Name,
                      value1.value, value2.value, CompareType);  

        // Case is ignored only when both sides are flagged; for example "abc" flagged against
        // "ABC" unflagged compares case-sensitively and is not equal, but with both flagged they
        // are equal.
        if(value1.isCaseIgnored && value2.isCaseIgnored)                    
          CompareIgnoreCase = true;
        
        // String.Compare orders a null string before any string and treats two nulls as equal, so
        // two null instances are == and a null instance sorts below "".
        int compareValue = String.Compare(value1.value, value2.value, CompareIgnoreCase);

        // Only the five codes EQ, LT, LE, GT and GE are accepted; any other string throws
        // BrisaniaTypeException.
        switch (CompareType)
        {
          case "EQ":
            result = (compareValue == 0) ? true : false;
            break;
          case "LT":
            result = (compareValue <  0) ? true : false;
            break;
          case "LE":
            result = (compareValue <= 0) ? true : false;
            break;
          case "GT":
            result = (compareValue >  0) ? true : false;
            break;
          case "GE":
            result = (compareValue >= 0) ? true : false;
            break;
          default:
            throw new BrisaniaTypeException("Invalid Expected Result");
        }

        return result;
      }

      public static bool operator != (BrisaniaString value1, BrisaniaString value2)
      {
        if (Debug.TRACE)  
        Debug.logMethod(MethodInfo.GetCurrentMethod().DeclaringType.Name, MethodInfo.GetCurrentMethod().Name,
                        value1.value, value2.value);  

        // != is simply the negation of the EQ test, so it follows the same case and null rules.
        return !Compare(value1, value2, "EQ");
      }

      public static BrisaniaString operator + (BrisaniaString value1, BrisaniaString value2)
      {
        if (Debug.TRACE)  
        Debug.logMethod(MethodInfo.GetCurrentMethod().DeclaringType.Name, MethodInfo.GetCurrentMethod().Name,
                        value1.value, value2.value);  

        // The null literal becomes a BrisaniaString through the implicit string conversion below,
        // so the result is a null instance with length -1.
        if (value1.value == null || value2.value == null) return null;

        // The result comes from the one-argument constructor, so its isCaseIgnored is false even
        // when both operands had it set.
        return new BrisaniaString(value1.value + value2.value);
      }

      public static bool operator < (BrisaniaString value1, BrisaniaString value2)
      {
        if (Debug.TRACE)  
        Debug.logMethod(MethodInfo.GetCurrentMethod().DeclaringType.Name, MethodInfo.GetCurrentMethod().Name,
                          value1.value, value2.value);  

        return Compare(value1, value2, "LT");
      }

      public static bool operator <= (BrisaniaString value1, BrisaniaString value2)
      {
        if (Debug.TRACE)  
        Debug.logMethod(MethodInfo.GetCurrentMethod().DeclaringType.Name, MethodInfo.GetCurrentMethod().Name,
                          value1.value, value2.value);  

        return Compare(value1, value2, "LE");
      }

      public static bool operator == (BrisaniaString value1, BrisaniaString value2)
      {
        if (Debug.TRACE)  
        Debug.logMethod(MethodInfo.GetCurrentMethod().DeclaringType.Name, MethodInfo.GetCurrentMethod().Name,
                          value1.value, value2.value);  

        return Compare(value1, value2, "EQ");
      }

      public static bool operator > (BrisaniaString value1, BrisaniaString value2)
      {
        if (Debug.TRACE)  
        Debug.logMethod(MethodInfo.GetCurrentMethod().DeclaringType.Name, MethodInfo.GetCurrentMethod().Name,
                          value1.value, value2.value);  

        return Compare(value1, value2, "GT");
      }

      public static bool operator >= (BrisaniaString value1, BrisaniaString value2)
      {
        if (Debug.TRACE)  
        Debug.logMethod(MethodInfo.GetCurrentMethod().DeclaringType.Name, MethodInfo.GetCurrentMethod().Name,
                          value1.value, value2.value);  

        return Compare(value1, value2, "GE");
      }

      /// <summary>
      /// Returns the raw field, null for a null instance, without the exception that the Value
      /// property throws.
      /// </summary>
      public static explicit operator string (BrisaniaString value1)
      {
        if (Debug.TRACE)  
        Debug.logMethod(MethodInfo.GetCurrentMethod().DeclaringType.Name, MethodInfo.GetCurrentMethod().Name,
                          value1.value);  

        return value1.value;
      }

      /// <summary>
      /// Lets string literals and null be used wherever a BrisaniaString is expected; the result
      /// never has the case flag set.
      /// </summary>
      public static implicit operator BrisaniaString (string value1)
      {
        if (Debug.TRACE)  
        Debug.logMethod(MethodInfo.GetCurrentMethod().DeclaringType.Name, MethodInfo.GetCurrentMethod().Name, value1);  
      
        return new BrisaniaString(value1);
      }

      //String's methods
      /// <summary> isCaseIgnored , attribute </summary>;
      public bool IsCaseIgnored
      {
        get
        {
          if (Debug.TRACE)  
          Debug.logMethod(GetType().Name, GetType().Name, MethodInfo.GetCurrentMethod().Name, isCaseIgnored);  

          return isCaseIgnored;
        }
        set
        {
          if (Debug.TRACE)  
          Debug.logMethod(GetType().Name, MethodInfo.GetCurrentMethod().Name, value);  

          // Because this is a struct, the setter changes only the instance it is called on;
          // setting it on a copy, such as a method's return value, leaves the source unchanged.
          isCaseIgnored = value;
        }
      }

      /// <summary> null  ,  attribute </summary>
      public bool IsNull
      {
        get
        {
          if (Debug.TRACE)  
          Debug.logMethod(GetType().Name, MethodInfo.GetCurrentMethod().Name, isNull);  

          return isNull;
        }
      }

      /// <summary> BrisaniaString  , attribute </summary>
      public int Length
      {
        get
        {
          if (Debug.TRACE)  
          Debug.logMethod(GetType().Name, MethodInfo.GetCurrentMethod().Name, this.length);  

          // Length reports null by throwing rather than by returning the -1 marker.
          if (this.length == -1)
            throw new BrisaniaNullValueException();

          return this.length;
        }
      }

      /// <summary> Byte data String data ,  attribute </summary>
      public string Value
      {
        get
        {
          if (Debug.TRACE)
            Debug.logMethod(GetType().Name, MethodInfo.GetCurrentMethod().Name, this.value);
                          
          // Value throws for a null instance, unlike ToString, which returns null.
          if(!this.isNull)
            return this.value;
          else
            throw new BrisaniaNullValueException();
        }
      }

      /// <summary>   String Array  </summary>
      public char this[int index]
      {
        get
        {
          if (Debug.TRACE)  
          Debug.logMethod(GetType().Name, MethodInfo.GetCurrentMethod().Name, index);

          // Each call copies the whole string into a new char array; an index outside 0 to
          // Length-1 throws IndexOutOfRangeException, and a null value throws
          // NullReferenceException.
          return this.value.ToCharArray()[index];
        }
      }

      /// <summary> BrisaniaString  .</summary>
      public BrisaniaString Clone()
      {
        if (Debug.TRACE)  
        Debug.logMethod(GetType().Name, MethodInfo.GetCurrentMethod().Name, this);

        // Returning this from a struct hands back a copy of all four fields; the contained string
        // is shared, not duplicated.
        return this;
      }
    
      /// <summary>   </summary>
      public int CompareTo(Object obj)
      {
        if (Debug.TRACE)  
        Debug.logMethod(GetType().Name, MethodInfo.GetCurrentMethod().Name, value, obj.ToString());

        // CompareTo uses obj.ToString() and always compares with case, regardless of
        // isCaseIgnored; a null obj fails at the ToString call.
        return String.Compare(this.value, obj.ToString());
      }

      /// <summary>       </summary>
      public static BrisaniaString Concat(BrisaniaString value1, BrisaniaString value2)
      {
        if (Debug.TRACE)  
        Debug.logMethod(MethodInfo.GetCurrentMethod().DeclaringType.Name, MethodInfo.GetCurrentMethod().Name, 
          value1, value2);

        // Same null rule as the + operator, written out as an explicit null instance.
        if (value1.value == null || value2.value == null) return new BrisaniaString(null);

        return new BrisaniaString(value1.value + value2.value);
      }

      /// <summary>BrisaniaString obj </summary>
      public override Boolean Equals(Object obj)
      {
        if (Debug.TRACE)  
        Debug.logMethod(GetType().Name, MethodInfo.GetCurrentMethod().Name, obj);

        // The cast unboxes obj, so only a boxed BrisaniaString passes; a plain string or any other
        // type throws InvalidCastException.
        return Compare(this, (BrisaniaString)obj, "EQ");
      }

      /// <summary> </summary>
      public static bool Equals(BrisaniaString value1, BrisaniaString value2)
      {
        if (Debug.TRACE)  
        Debug.logMethod(MethodInfo.GetCurrentMethod().DeclaringType.Name, MethodInfo.GetCurrentMethod().Name,value1, value2);
      
        return Compare(value1, value2, "EQ");
      }

      /// <summary>Hashtable  key   hash code</summary>
      public override int GetHashCode()
      {
        if (Debug.TRACE)  
        Debug.logMethod(GetType().Name, MethodInfo.GetCurrentMethod().Name, "Not implemented.");

        return 0;
      }

      /// <summary> this Object ,Non-Unicode Encode regrated Byte Array   return. </summary>
      public byte[] GetNonUnicodeBytes()
      {
        if (Debug.TRACE)  
        Debug.logMethod(GetType().Name, MethodInfo.GetCurrentMethod().Name, "Not implemented.");

        return null;
      }

      /// <summary> Byte data Unicode regarded Byte Array .</summary>
      public byte[] GetUnicodeBytes()
      {
        if (Debug.TRACE)  
        Debug.logMethod(GetType().Name, MethodInfo.GetCurrentMethod().Name, this.value);

        // A null instance gives a null array rather than an empty one.
        if (this.isNull) return null;

        // UnicodeEncoding with default settings writes UTF-16 little-endian without a byte order
        // mark, so "ab" becomes 4 bytes.
        return BrisaniaUnicodeEncoding.GetBytes(this.value);
      }

      /// <summary>XML Schema . </summary>
      public static XmlQualifiedName GetXsdType(XmlSchemaSet schemaSet)
      {
        if (Debug.TRACE)  
        Debug.logMethod(MethodInfo.GetCurrentMethod().DeclaringType.Name, MethodInfo.GetCurrentMethod().Name, schemaSet);

        // The XmlSchemaProvider attribute names this method, so renaming it also requires changing
        // the attribute; schema export then describes the type as a plain XML Schema string.
        return new XmlQualifiedName("string", "http://www.w3.org/2001/XMLSchema");
      }

      /// <summary> value1 value2  . </summary>
      public static bool GreaterThan(BrisaniaString value1, BrisaniaString value2)
      {
        if (Debug.TRACE)  
        Debug.logMethod(MethodInfo.GetCurrentMethod().DeclaringType.Name, MethodInfo.GetCurrentMethod().Name, 
          value1, value2);

        // These static helpers delegate to the operators, so they share Compare's case and null
        // rules.
        return value1 > value2;
      }

      /// <summary> value1 value2  or value1 value2  . </summary>
      public static bool GreaterThanOrEqual(BrisaniaString value1, BrisaniaString value2)
      {
        if (Debug.TRACE)  
        Debug.logMethod(MethodInfo.GetCurrentMethod().DeclaringType.Name, MethodInfo.GetCurrentMethod().Name, 
          value1, value2);

        return value1 >= value2;
      }

      /// <summary> value1 value2   . </summary>
      public static bool LessThan(BrisaniaString value1, BrisaniaString value2)
      {
        if (Debug.TRACE)  
        Debug.logMethod(MethodInfo.GetCurrentMethod().DeclaringType.Name, MethodInfo.GetCurrentMethod().Name, 
          value1, value2);

        return value1 < value2;
      }

      /// <summary> value1 value2  or value1 value2  . </summary>
      public static bool LessThanOrEqual(BrisaniaString value1, BrisaniaString value2)
      {
        if (Debug.TRACE)  
        Debug.logMethod(MethodInfo.GetCurrentMethod().DeclaringType.Name, MethodInfo.GetCurrentMethod().Name, 
          value1, value2);

        return value1 <= value2;
      }

      /// <summary> value1 value2  .</summary>
      public static bool NotEquals(BrisaniaString value1, BrisaniaString value2)
      {
        if (Debug.TRACE)  
        Debug.logMethod(MethodInfo.GetCurrentMethod().DeclaringType.Name, MethodInfo.GetCurrentMethod().Name, 
          value1, value2);

        return value1 != value2;
      }

      /// <summary> value BrisaniaString </summary>
      public override string ToString()
      {
        if (Debug.TRACE)  
        Debug.logMethod(MethodInfo.GetCurrentMethod().DeclaringType.Name, MethodInfo.GetCurrentMethod().Name, value);

        // Returns the raw field, so a null instance yields null instead of throwing.
        return value;
      }

      public XmlSchema GetSchema()
      {
        // GetSchema, ReadXml and WriteXml all throw NotSupportedException, so reading or writing
        // an instance through IXmlSerializable fails even though GetXsdType can still describe the
        // type.
        throw new NotSupportedException();
      }

      public void ReadXml(XmlReader reader)
      {
        throw new NotSupportedException();
      }

      public void WriteXml(XmlWriter writer)
      {
        throw new NotSupportedException();
      }
  }
}
