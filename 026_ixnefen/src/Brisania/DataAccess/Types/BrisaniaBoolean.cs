/*
 * Models a three-state boolean (true, false or null) whose state lives in one byte code: 0 is
 * null, 1 is true and 2 is false, so the default struct value is null. The constructors and
 * conversions build true or false instances. The logical operators use three-valued logic: a known
 * false or true can decide & or | even when the other side is null. Equality, xor and ordering
 * give Null whenever either side is null. CompareTo, Equals and GetHashCode turn these into plain
 * int and bool results, ReadXml and WriteXml map null to xsi:nil, and when ixnefen.Debug.TRACE is
 * set most members log their name and arguments first.
 */
namespace Brisania.DataAccess.Types{
using System;
using System.Reflection;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;



	/// <summary>
	/// Represents a boolean value that can also be null.
	/// </summary>
	/// <exclude/>
	[ XmlSchemaProvider("GetXsdType"), Serializable() ]
	public partial struct BrisaniaBoolean : IComparable, INullable, IXmlSerializable
	{
		public static readonly BrisaniaBoolean False = new BrisaniaBoolean(false);
		/// <summary>
		/// Left unassigned, so it holds the default value, whose tValue is 0, and IsNull reads it
		/// as null.
		/// </summary>
		public static readonly BrisaniaBoolean Null  ;
		/// <summary>
		/// One and Zero go through the int constructor, so they carry the same state as True and
		/// False.
		/// </summary>
		public static readonly BrisaniaBoolean One = new BrisaniaBoolean(1);
		public static readonly BrisaniaBoolean True = new BrisaniaBoolean(true);
		public static readonly BrisaniaBoolean Zero = new BrisaniaBoolean(0);
		//true, false, null
		private byte byteValue;
		/// <summary>
		/// isFalse, isNull, isTrue and byteValue are only cleared in the constructors and passed to
		/// the trace log; the matching properties compute their answers from tValue instead.
		/// </summary>
		private bool isFalse;
		private bool isNull;
		private bool isTrue;
		/// <summary>
		/// Plain bool that both constructors keep in step with tValue; it stays false for Null. The
		/// explicit bool conversion, ToString and WriteXml read it directly.
		/// </summary>
		private bool value;
		/// <summary>
		/// The state that decides every operator and property, using the codes below.
		/// </summary>
		private byte tValue ;
		// 0 - Null, 1 - True, 2 - False 		
		private const byte NullNum = 0;
		/// <summary>
		/// TrueNum is numerically lower than FalseNum, so the ordering operators compare tValue in
		/// reverse to make false sort below true.
		/// </summary>
		private const byte TrueNum = 1;
		private const byte FalseNum = 2;

		#region Constructors
		public BrisaniaBoolean (bool value)
		{
			// All fields are assigned before the trace call because a struct constructor must
			// fully assign this before it can call GetType on it.
			tValue = NullNum;
			byteValue = 0;
			isFalse = false;
			isNull = false;
			isTrue = false;
			this.value = value;
			if(ixnefen.Debug.TRACE) ixnefen.Debug.logMethod(this.GetType().Name, MethodBase.GetCurrentMethod().Name, value);

			if ( value )
				tValue = TrueNum ;
			else
				tValue = FalseNum ;
		}

		/// <summary>
		/// Any nonzero int counts as true: 5 gives tValue 1 and 0 gives tValue 2, so no int builds
		/// Null.
		/// </summary>
		public BrisaniaBoolean (int value)
		{
			tValue = NullNum;
			byteValue = 0;
			isFalse = false;
			isNull = false;
			isTrue = false;
			this.value = Convert.ToBoolean(value);
			if(ixnefen.Debug.TRACE) ixnefen.Debug.logMethod(this.GetType().Name,GetType().Name, MethodBase.GetCurrentMethod().Name, value);

			if ( value != 0 )
				tValue = TrueNum ;
			else
				tValue = FalseNum ;
		}
		#endregion Constructors
		#region Operators

		/// <summary>
		/// Swaps True and False and keeps Null as Null.
		/// </summary>
		public static BrisaniaBoolean operator ! (BrisaniaBoolean value1)
		{
			if(ixnefen.Debug.TRACE) ixnefen.Debug.logMethod(MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, value1);
			if (value1.tValue == TrueNum)
				return BrisaniaBoolean.False; 
			else if (value1.tValue == FalseNum)
				return BrisaniaBoolean.True; 
			else 
				return BrisaniaBoolean.Null; 
		}

		/// <summary>
		/// Returns a BrisaniaBoolean, not a bool. Null on either side gives Null, so Null != Null
		/// is Null rather than false.
		/// </summary>
		public static BrisaniaBoolean operator != (BrisaniaBoolean value1, BrisaniaBoolean value2)
		{
			if(ixnefen.Debug.TRACE) ixnefen.Debug.logMethod(MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, value1, value2);
			if (!value1.IsNull && !value2.IsNull )
				return new BrisaniaBoolean (value1.tValue != value2.tValue); 
			else 
				return Null; 
		}

		/// <summary>
		/// Three-valued AND: a false on either side wins even against Null, so False &amp; Null is
		/// False, while True &amp; Null is Null. The bool literals reach the caller through the
		/// implicit conversion from bool.
		/// </summary>
		public static BrisaniaBoolean operator & (BrisaniaBoolean value1, BrisaniaBoolean value2)
		{
			if(ixnefen.Debug.TRACE) ixnefen.Debug.logMethod(MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, value1, value2);
			if (value1.tValue == FalseNum || value2.tValue == FalseNum)
				return false; 
			else if (value1.tValue == TrueNum && value2.tValue == TrueNum)
				return true; 
			else
				return Null; 
		}

		/// <summary>
		/// Known values give True when their codes differ; any Null operand gives Null.
		/// </summary>
		public static BrisaniaBoolean operator ^ (BrisaniaBoolean value1, BrisaniaBoolean value2)
		{
			if(ixnefen.Debug.TRACE) ixnefen.Debug.logMethod(MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, value1, value2);
			if ( !value1.IsNull && !value2.IsNull)
				return new BrisaniaBoolean(!(value1.tValue == value2.tValue)); 
			else 
				return Null; 
		}

		/// <summary>
		/// Three-valued OR: True | Null is True, while False | Null is Null.
		/// </summary>
		public static BrisaniaBoolean operator | (BrisaniaBoolean value1, BrisaniaBoolean value2)
		{
			if(ixnefen.Debug.TRACE) ixnefen.Debug.logMethod(MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, value1, value2);
			if (value1.tValue == TrueNum || value2.tValue == TrueNum)
				return true; 
			else if (value1.tValue == FalseNum && value2.tValue == FalseNum)
				return false; 
			else 
				return Null; 
		}

		/// <summary>
		/// For known values this matches !, since a code other than TrueNum becomes true.
		/// </summary>
		public static BrisaniaBoolean operator ~ (BrisaniaBoolean value1)
		{
			if(ixnefen.Debug.TRACE) ixnefen.Debug.logMethod(MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, value1);
			if (!value1.IsNull)
				return new BrisaniaBoolean (value1.tValue != TrueNum); 
			else 
				return Null; 
		}

		/// <summary>
		/// A larger tValue means the smaller boolean, so False &lt; True compares 2 &gt; 1 and
		/// yields True.
		/// </summary>
		public static BrisaniaBoolean operator < (BrisaniaBoolean value1, BrisaniaBoolean value2)
		{
			if(ixnefen.Debug.TRACE) ixnefen.Debug.logMethod(MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, value1, value2);
			if (!value1.IsNull && !value2.IsNull )
				return new BrisaniaBoolean ( (value1.tValue > value2.tValue)); 
			else 
				return Null; 
		}

		/// <summary>
		/// True &lt;= True compares 1 &gt;= 1 and gives True; True &lt;= False compares 1 &gt;= 2
		/// and gives False.
		/// </summary>
		public static BrisaniaBoolean operator <= (BrisaniaBoolean value1, BrisaniaBoolean value2)
		{
			if(ixnefen.Debug.TRACE) ixnefen.Debug.logMethod(MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, value1, value2);
			if (!value1.IsNull && !value2.IsNull )
				return new BrisaniaBoolean ( (value1.tValue >= value2.tValue)); 
			else 
				return Null; 
		}

		/// <summary>
		/// Compares the codes of two known values; if either is Null the result is Null, not false.
		/// </summary>
		public static BrisaniaBoolean operator == (BrisaniaBoolean value1, BrisaniaBoolean value2)
		{
			if(ixnefen.Debug.TRACE) ixnefen.Debug.logMethod(MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, value1, value2);
			if (!value1.IsNull && !value2.IsNull )
				return new BrisaniaBoolean (value1.tValue == value2.tValue); 
			else 
				return Null; 
		}

		/// <summary>
		/// Reversed like &lt;: True &gt; False compares 1 &lt; 2 and yields True.
		/// </summary>
		public static  BrisaniaBoolean operator > (BrisaniaBoolean value1, BrisaniaBoolean value2)
		{
			if(ixnefen.Debug.TRACE) ixnefen.Debug.logMethod(MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, value1, value2);
			if (!value1.IsNull && !value2.IsNull )
				return new BrisaniaBoolean (value1.tValue < value2.tValue); 
			else 
				return Null; 
		}

		public static BrisaniaBoolean operator >= (BrisaniaBoolean value1, BrisaniaBoolean value2)
		{
			if(ixnefen.Debug.TRACE) ixnefen.Debug.logMethod(MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, value1, value2);
			if (!value1.IsNull && !value2.IsNull )
				return new BrisaniaBoolean (value1.tValue <= value2.tValue); 
			else 
				return Null; 
		}

		/// <summary>
		/// Any nonzero number becomes true through Convert.ToBoolean, and none of the numeric
		/// conversions produce Null.
		/// </summary>
		public static explicit operator BrisaniaBoolean (byte value1)
		{
			if(ixnefen.Debug.TRACE) ixnefen.Debug.logMethod(MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, value1);
			return new BrisaniaBoolean(Convert.ToBoolean(value1));
		}

		public static explicit operator BrisaniaBoolean (decimal value1)
		{
			if(ixnefen.Debug.TRACE) ixnefen.Debug.logMethod(MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, value1);
			return new BrisaniaBoolean(Convert.ToBoolean(value1));
		}

		public static explicit operator BrisaniaBoolean (double value1)
		{
			if(ixnefen.Debug.TRACE) ixnefen.Debug.logMethod(MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, value1);
			return new BrisaniaBoolean(Convert.ToBoolean(value1));
		}

		public static explicit operator BrisaniaBoolean (float value1)
		{
			if(ixnefen.Debug.TRACE) ixnefen.Debug.logMethod(MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, value1);
			return new BrisaniaBoolean(Convert.ToBoolean(value1));
		}

		public static explicit operator BrisaniaBoolean (int value1)
		{
			if(ixnefen.Debug.TRACE) ixnefen.Debug.logMethod(MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, value1);
			return new BrisaniaBoolean(value1);
		}

		public static explicit operator BrisaniaBoolean (long value1)
		{
			if(ixnefen.Debug.TRACE) ixnefen.Debug.logMethod(MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, value1);
			return new BrisaniaBoolean(Convert.ToBoolean(value1));
		}

		/// <summary>
		/// Returns the stored value field without consulting tValue.
		/// </summary>
		public static explicit operator bool (BrisaniaBoolean value1)
		{
			if(ixnefen.Debug.TRACE) ixnefen.Debug.logMethod(MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, value1.value);
			return value1.value;
		}

		public static explicit operator BrisaniaBoolean (short value1)
		{
			if(ixnefen.Debug.TRACE) ixnefen.Debug.logMethod(MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, value1);
			return new BrisaniaBoolean(Convert.ToBoolean(value1));
		}

		/// <summary>
		/// Convert.ToBoolean accepts "True" or "False" in any case and throws FormatException for
		/// other text, so a string gives only True or False here.
		/// </summary>
		public static explicit operator BrisaniaBoolean (string value1)
		{
			if(ixnefen.Debug.TRACE) ixnefen.Debug.logMethod(MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, value1);
			return new BrisaniaBoolean(Convert.ToBoolean(value1));
		}

		/// <summary>
		/// Together with operator true, this lets a BrisaniaBoolean drive if, &amp;&amp; and ||.
		/// For a &amp;&amp; b the compiler returns a when this reports false. Null reports neither
		/// true nor false, so Null &amp;&amp; b falls through to Null &amp; b.
		/// </summary>
		public static bool operator false (BrisaniaBoolean value1)
		{
			if(ixnefen.Debug.TRACE) ixnefen.Debug.logMethod(MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, value1.value);
			return value1.IsFalse;
		}
		/// <summary>
		/// Lets the operators above return bool literals and lets callers pass plain bools where
		/// this type is expected.
		/// </summary>
		public static implicit operator BrisaniaBoolean (bool value1)
		{
			if(ixnefen.Debug.TRACE) ixnefen.Debug.logMethod(MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, value1);
			return new BrisaniaBoolean(value1);
		}

		public static  bool operator true (BrisaniaBoolean value1)
		{
			if(ixnefen.Debug.TRACE) ixnefen.Debug.logMethod(MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, value1.value);
			return value1.IsTrue;
		}
		#endregion Operators

		/// <summary>
		/// Gives 1 for true and 0 for false, and throws BrisaniaNullValueException for Null.
		/// </summary>
		public byte ByteValue {
			get { 
				if(ixnefen.Debug.TRACE) ixnefen.Debug.logMethod(MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, byteValue);
				if (!IsNull)
				{
					if (tValue == TrueNum)
						return 1;
					else
						return 0;
				}
				else
				{
					throw new BrisaniaNullValueException();
				}
			}
		}

		public bool IsFalse {
			get { 
				if(ixnefen.Debug.TRACE) ixnefen.Debug.logMethod(MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, isFalse);
				return (tValue == FalseNum); 
			}
		}

		public bool IsNull {
			get { 
				if(ixnefen.Debug.TRACE) ixnefen.Debug.logMethod(MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, isNull);
				return (tValue == NullNum); 
			}
		}

		public bool IsTrue {
			get { 
				if(ixnefen.Debug.TRACE) ixnefen.Debug.logMethod(MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, isTrue);
				return (tValue == TrueNum); 
			}
		}

		/// <summary>
		/// Unwraps a known value and throws BrisaniaNullValueException for Null, so check IsNull
		/// first.
		/// </summary>
		public bool Value {
			get { 
				if(ixnefen.Debug.TRACE) ixnefen.Debug.logMethod(MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, value);
				switch (tValue)
				{
					case TrueNum :
						return true;
					case FalseNum :
						return false;
					default :
						throw new BrisaniaNullValueException(); 
				}
			}
		}

		#region Methods

		/// <summary>
		/// Forwards to &amp;, so it follows the same three-valued rules.
		/// </summary>
		public static BrisaniaBoolean And (BrisaniaBoolean value1, BrisaniaBoolean value2)
		{
			if(ixnefen.Debug.TRACE) ixnefen.Debug.logMethod(MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, value1.value, value2.value);
			return (value1 & value2);
		}

		/// <summary>
		/// Accepts only boxed BrisaniaBoolean values; any other type throws BrisaniaTypeException
		/// carrying that type's name.
		/// </summary>
		public int CompareTo (object obj)
		{
			if(ixnefen.Debug.TRACE) ixnefen.Debug.logMethod(MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, obj);
			if (obj is BrisaniaBoolean)
			{
				BrisaniaBoolean r = (BrisaniaBoolean) obj;
				return CompareTo(r);
			}
			else
			{
				throw new BrisaniaTypeException(obj.GetType().ToString());
			}
		}

		/// <summary>
		/// Null sorts before every known value and ties with another Null. Past these checks
		/// neither side is null, so reading .value from the &lt; and &gt; results is sound. For
		/// example, False.CompareTo(True) finds False &lt; True and returns -1.
		/// </summary>
		public int CompareTo (BrisaniaBoolean value)
		{
			if(ixnefen.Debug.TRACE) ixnefen.Debug.logMethod(MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, value.value);
			if (IsNull)
			{
				if (value.IsNull)
					return 0;
				else
					return -1;
			}

			if (value.IsNull)
				return 1;

			if ((this < value).value)
				return -1;
			else if ((this > value).value)
				return 1;
			else
				return 0;
		}

		//   <returns>
		//     true if obj is an instance of BrisaniaBoolean type and has the same value as this
		//     instance; otherwise, false.
		//   </returns>
		//   <param name="obj">An System.Object to compare to this instance. </param>
		public override bool Equals (object obj)
		{
			if(ixnefen.Debug.TRACE) ixnefen.Debug.logMethod(MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, obj);
			if (!(obj is BrisaniaBoolean))
				return false;
			
			BrisaniaBoolean car = (BrisaniaBoolean)obj;

			// Unlike ==, two Nulls count as equal here and Null never equals a known value. Only
			// when both sides are known is the three-valued == result unwrapped with Value.
			if (car.IsNull || this.IsNull)
				return (car.IsNull && this.IsNull);
			else
				return (this == car).Value;
		}

		/// <summary>
		/// Returns a BrisaniaBoolean rather than a bool, and it is Null whenever either side is
		/// Null, unlike the instance Equals.
		/// </summary>
		public static BrisaniaBoolean Equals (BrisaniaBoolean value1, BrisaniaBoolean value2)
		{
			if(ixnefen.Debug.TRACE) ixnefen.Debug.logMethod(MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, value1.value, value2.value);
			return (value1 == value2);
		}


		/// <summary>
		/// Null hashes to 0 and known values use bool's hash, so values that are equal under
		/// Equals(object) hash alike.
		/// </summary>
		public override int GetHashCode ()
		{
			if(ixnefen.Debug.TRACE) ixnefen.Debug.logMethod(MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name);
			if (!IsNull)
				return Value.GetHashCode();
			else
				return 0;
		}

		/// <summary>
		/// Named by the XmlSchemaProvider attribute on the struct, so XmlSerializer calls it to
		/// type the element as xs:boolean.
		/// </summary>
		public static XmlQualifiedName GetXsdType(XmlSchemaSet schemaSet)
		{
			if(ixnefen.Debug.TRACE) ixnefen.Debug.logMethod(MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, schemaSet);
			//Returns the XmlQualifiedName object that represents the BOOLEANn type for the XML Schema definition language (XSD) of the World Wide Web Consortium (W3C), version 1. The XSD namespace is at http://www.w3.org/2001/XMLSchema.
			XmlQualifiedName qname = new XmlQualifiedName("boolean", "http://www.w3.org/2001/XMLSchema");
			return qname;
		}

		/// <summary>
		/// This and the named methods below forward to the matching operator and share its Null
		/// rules.
		/// </summary>
		public static BrisaniaBoolean GreaterThan (BrisaniaBoolean value1, BrisaniaBoolean value2)
		{
			if(ixnefen.Debug.TRACE) ixnefen.Debug.logMethod(MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, value1.value, value2.value);
			return value1 > value2;		
		}

		public static BrisaniaBoolean GreaterThanOrEquals (BrisaniaBoolean value1, BrisaniaBoolean value2)
		{
			if(ixnefen.Debug.TRACE) ixnefen.Debug.logMethod(MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, value1.value, value2.value);
			return value1 >= value2;
		}

		public static BrisaniaBoolean LessThan (BrisaniaBoolean value1, BrisaniaBoolean value2)
		{
			if(ixnefen.Debug.TRACE) ixnefen.Debug.logMethod(MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, value1.value, value2.value);
			return value1 < value2;		
		}

		public static BrisaniaBoolean LessThanOrEquals (BrisaniaBoolean value1, BrisaniaBoolean value2)
		{
			if(ixnefen.Debug.TRACE) ixnefen.Debug.logMethod(MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, value1.value, value2.value);
			return value1 <= value2;		
		}

		public static BrisaniaBoolean NotEquals (BrisaniaBoolean value1, BrisaniaBoolean value2)
		{
			if(ixnefen.Debug.TRACE) ixnefen.Debug.logMethod(MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, value1.value, value2.value);
			return value1 != value2;
		}

		public static BrisaniaBoolean OnesComplement (BrisaniaBoolean value1)
		{
			if(ixnefen.Debug.TRACE) ixnefen.Debug.logMethod(MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, value1.value);
			return ~value1;
		}

		public static BrisaniaBoolean Or (BrisaniaBoolean value1, BrisaniaBoolean value2)
		{
			if(ixnefen.Debug.TRACE) ixnefen.Debug.logMethod(MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, value1.value, value2.value);
			return (value1 | value2);
		}

		/// <summary>
		/// bool.Parse accepts "True" or "False" in any case, ignoring surrounding whitespace, and
		/// throws for null or other text, so the result is never Null.
		/// </summary>
		public static BrisaniaBoolean Parse (string str)
		{
			if(ixnefen.Debug.TRACE) ixnefen.Debug.logMethod(MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, str);
			return new BrisaniaBoolean(bool.Parse(str));
		}

		public static BrisaniaBoolean Xor (BrisaniaBoolean value1, BrisaniaBoolean value2)
		{
			if(ixnefen.Debug.TRACE) ixnefen.Debug.logMethod(MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, value1.value, value2.value);
			return (value1 ^ value2);
		}

		//ToString
		public override string ToString()
		{
			if(ixnefen.Debug.TRACE) ixnefen.Debug.logMethod(GetType().Name, MethodBase.GetCurrentMethod().Name);
			// Formats the stored bool field as "True" or "False".
			return value.ToString();
		}

		// This method is reserved and should not be used.
		public XmlSchema GetSchema()
		{
			// Part of the IXmlSerializable contract; the schema type comes from GetXsdType
			// instead.
			return null;
		}

		// Read XML
		public void ReadXml(XmlReader reader)
		{
			// Reads xsi:nil from the XML Schema instance namespace; XmlConvert.ToBoolean accepts
			// "true", "false", "1" or "0".
			string nil = reader.GetAttribute("nil", XmlSchema.InstanceNamespace);
			if (nil != null && XmlConvert.ToBoolean(nil))
			{
				// The content is still read so the reader moves past the element before the value
				// becomes Null.
				reader.ReadElementContentAsString();
				// Assigning this replaces the whole struct, including tValue and value.
				this = Null;
			}
			else
				this = new BrisaniaBoolean(XmlConvert.ToBoolean(reader.ReadElementContentAsString()));
		}

		// Write XML
		public void WriteXml(XmlWriter writer)
		{
			// Null becomes an xsi:nil attribute with no content, which ReadXml turns back into
			// Null. Known values are written in lowercase by XmlConvert, for example true.
			if (IsNull)
				writer.WriteAttributeString("xsi", "nil", XmlSchema.InstanceNamespace, "true");
			else
				writer.WriteString(XmlConvert.ToString(value));
		}

		#endregion Methods
	}
}
