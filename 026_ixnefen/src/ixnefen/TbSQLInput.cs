/*
 * Reads the attributes of a BrisaniaUdt in order, like a cursor. The constructors take a snapshot
 * of getAttributes(); the struct form also keeps the descriptor's type codes and type names. Each
 * read* call converts the attribute at index, records wasNull, and advances index in a finally
 * block, so the cursor moves even on null or failure. Callers must therefore read attributes in
 * declared order. Conversion errors are wrapped by TbError as MU_FAILED_TO_CONVERT. The internal
 * read(int) and read(string) instead look up an attribute by position or type name and convert it
 * through the type map without moving the cursor.
 */
using System;
using Brisania.DataAccess.Types;
using ixnefen.data;
using ixnefen.err;
using System.Collections.Generic;

namespace ixnefen
{
    public class TbSQLInput
    {
        /// <summary>
        /// Type map from attribute type name to a .NET Type; passed to toClass in readObject and
        /// consulted by read(int).
        /// </summary>
        private Dictionary<string, object> map;
        object[] attributes;
        int[] attributeTypes;
        /// <summary>
        /// Filled only by the struct constructor; with the array constructor it stays null.
        /// </summary>
        string[] attributeTypeNames;
        /// <summary>
        /// Position of the next attribute read by the sequential read methods.
        /// </summary>
        int index;
        /// <summary>
        /// Set by every sequential read to show whether the attribute just read was null.
        /// </summary>
        bool wasNull;
        private BrisaniaUdt strct;
        private TbStructDescriptor descriptor;
        /// <summary>
        /// Set only by the array constructor; read() uses it to choose the element conversion.
        /// </summary>
        private TbArrayDescriptor arrayDescriptor;

        public TbSQLInput(BrisaniaUdt strct, TbStructDescriptor descriptor, System.Collections.Generic.Dictionary<string, object> map)
        {
            this.strct = strct;
            this.descriptor = descriptor;
            this.map = map;
            attributes = strct.getAttributes();
            attributeTypes = descriptor.getAttributeTypes();
            attributeTypeNames = descriptor.getAttributeTypeNames();
            wasNull = false;
            index = 0;
        }

        public TbSQLInput(BrisaniaUdt strct, TbArrayDescriptor arrayDescriptor, Dictionary<string, object> map)
        {
            this.strct = strct;
            this.arrayDescriptor = arrayDescriptor;
            this.map = map;
            attributes = strct.getAttributes();
            wasNull = false;
            index = 0;
        }

        /**
         * gets the next attribute in this SQLInput object
         *
         * @return  the next attribute;  if the value is SQL <code>NULL</code>, the
         * value returned is null
         */
        public string readString()
        {
            try
            {
                // The assignment inside the condition updates wasNull on every call, null or not.
                if (wasNull = (attributes[index] == null))
                {
                    return null;
                }

                if (attributes[index] is string)
                {
                    return (string)attributes[index];
                }
                else if (attributes[index] is DateTime)
                {
                    return ((DateTime)attributes[index]).ToString(); //the default formatting varies, depending on the current system settings.
                }
                else
                {
                    // Thrown inside the try, so the catch below wraps it again as
                    // MU_FAILED_TO_CONVERT with this exception as the cause.
                    throw TbError.newSQLException(TbError.MU_COVERSION_RULE_VIOLATION,
                        "readString():attr=" + attributes[index]);
                }
            }
            catch (Exception ex)
            {
                throw TbError.newSQLException(TbError.MU_FAILED_TO_CONVERT, ex);
            }
            finally
            {
                // Runs on return and on throw, so a failed read still consumes its attribute.
                index++;
            }
        }

        /**
         * gets the next attribute in this SQLInput object
         *
         * @return  the next attribute; if the value is SQL <code>NULL</code>, the
         * value returned is 0
         */
        public byte readByte()
        {
            try
            {
                if (wasNull = (attributes[index] == null))
                {
                    return 0;
                }

                if (attributes[index] is decimal)
                {
                    // The decimal cast throws OverflowException outside 0–255, for example on
                    // 300m. In an unchecked context the int and long casts wrap instead, so 300
                    // becomes 44.
                    return (byte)(decimal)attributes[index];
                }
                else if (attributes[index] is int)
                {
                    return (byte)(int)attributes[index];
                }
                else if (attributes[index] is long)
                {
                    return (byte)(long)attributes[index];
                }
                else if (attributes[index] is float)
                {
                    return (byte)(float)attributes[index];
                }
                else if (attributes[index] is double)
                {
                    return (byte)(double)attributes[index];
                }
                else
                {
                    throw TbError.newSQLException(TbError.MU_COVERSION_RULE_VIOLATION,
                        "readByte():attr=" + attributes[index]);
                }
            }
            catch (Exception ex)
            {
                throw TbError.newSQLException(TbError.MU_FAILED_TO_CONVERT, ex);
            }
            finally
            {
                index++;
            }
        }

        /**
         * gets the next attribute in this SQLInput object
         *
         * @return the next bytes.
         */
        public byte[] readBytes()
        {
            try
            {
                if (wasNull = (attributes[index] == null))
                {
                    return null;
                }

                if (attributes[index] is byte[])
                {
                    return (byte[])attributes[index];
                }
                else if (attributes[index] is string)
                {
                    // Strings are encoded as UTF-8, so "é" yields two bytes.
                    return System.Text.Encoding.UTF8.GetBytes((string)attributes[index]);
                }
                else
                {
                    throw TbError.newSQLException(TbError.MU_COVERSION_RULE_VIOLATION,
                        "readBytes():attr=" + attributes[index]);
                }
            }
            catch (Exception ex)
            {
                throw TbError.newSQLException(TbError.MU_FAILED_TO_CONVERT, ex);
            }
            finally
            {
                index++;
            }
        }

        /**
         * gets the next attribute in this SQLInput object
         *
         * @return  the next attribute; if the value is SQL <code>NULL</code>, the
         * value returned is 0
         */
        public int readInt()
        {
            try
            {
                if (wasNull = (attributes[index] == null))
                {
                    return 0;
                }

                if (attributes[index] is decimal)
                {
                    // Numeric casts truncate toward zero: 3.9m and 3.9 both give 3.
                    return (int)(decimal)attributes[index];
                }
                else if (attributes[index] is int)
                {
                    return (int)attributes[index];
                }
                else if (attributes[index] is long)
                {
                    return (int)(long)attributes[index];
                }
                else if (attributes[index] is float)
                {
                    return (int)(float)attributes[index];
                }
                else if (attributes[index] is double)
                {
                    return (int)(double)attributes[index];
                }
                else if (attributes[index] is string)
                {
                    // Parsed with the current culture: "12" gives 12, while "1.5" throws
                    // FormatException, which the catch wraps.
                    return int.Parse((string)attributes[index]);
                }
                else
                {
                    throw TbError.newSQLException(TbError.MU_COVERSION_RULE_VIOLATION,
                        "readInt():attr=" + attributes[index]);
                }
            }
            catch (Exception ex)
            {
                throw TbError.newSQLException(TbError.MU_FAILED_TO_CONVERT, ex);
            }
            finally
            {
                index++;
            }
        }

        /**
         * gets the next attribute in this SQLInput object
         *
         * <P>This method throws an exception if there is a type mismatch between
         * the attribute and the value in this type map.
         *
         * @return  the next attribute; if the value is SQL NULL, the
         * value returned is null.
         */
        public object readObject()
        {
            object retVal = null;
            // This method has no catch block, so its exceptions reach the caller unwrapped.
            try
            {
                if (wasNull = (attributes[index] == null))
                {
                    return null;
                }

                if (attributes[index] is BrisaniaUdt)
                {
                    BrisaniaUdt tableObject = (BrisaniaUdt)attributes[index];
                    // A nested UDT is materialized through toClass using the same type map.
                    retVal = tableObject.toClass(map);
                }
                else if (attributes[index] is IBrisaniaCustomType)
                {
                    retVal = attributes[index];
                }
                else if (attributes[index] is IBrisaniaCustomType)
                {
                    retVal = attributes[index];
                }
                else
                {
                    throw TbError.newSQLException(TbError.MU_COVERSION_RULE_VIOLATION,
                        "readObject():attr=" + attributes[index]);
                }
            }
            finally
            {
                index++;
            }
            return retVal;
        }

        /**
         * gets the next attribute in this SQLInput object
         *
         * @return  the next attribute; if the value is SQL <code>NULL</code>, the
         * value returned is null
         */
        public TbArray readArray()
        {
            try
            {
                if (wasNull = (attributes[index] == null))
                {
                    return null;
                }

                if (attributes[index] is TbArray)
                {
                    return (TbArray)attributes[index];
                }
                else
                {
                    throw TbError.newSQLException(TbError.MU_COVERSION_RULE_VIOLATION,
                        "readArray():attr=" + attributes[index]);
                }
            }
            catch (Exception ex)
            {
                throw TbError.newSQLException(TbError.MU_FAILED_TO_CONVERT, ex);
            }
            finally
            {
                index++;
            }
        }

		public object read()
		{
			object retVal = null;
			try
			{
				if (wasNull = (attributes[index] == null))
				{
					return null;
				}

				// A UDT attribute is returned as is, without the toClass mapping that readObject
				// applies.
				if (attributes[index] is BrisaniaUdt)
				{
					retVal = (BrisaniaUdt)attributes[index];
				}
				else if (attributes[index] is IBrisaniaCustomType)
					return attributes;
                else if (arrayDescriptor != null)
				{
					// For array input the whole attribute array is converted, not just the current
					// element. With the NUMERIC type code, {1, "2"} becomes {1m, 2m}. A null
					// element makes ToString throw in the string case, and the catch wraps that.
					int basetype = arrayDescriptor.getElementType();
					switch (basetype)
					{
						case (int)TbMessageType.TB_TYPECODE_NUMERIC:
							decimal[] i = new decimal[attributes.Length];
							for (int j = 0; j < attributes.Length; j++)
							{
								i[j] = Convert.ToDecimal(attributes[j]);
							}
							retVal = i;
							break;
						case 3:
							string[] s = new string[attributes.Length];
							for (int j = 0; j < attributes.Length; j++)
							{
								s[j] = attributes[j].ToString();
							}
							retVal = s;
							break;
						default:
							// no convertion.
							break;
					}
				}
				else
				{
					retVal = attributes[index];
				}
				
			}
			catch (Exception ex)
			{
				throw TbError.newSQLException(TbError.MU_FAILED_TO_CONVERT, ex);
			}
			finally
			{
				index++;
			}
			return retVal;
		}

        internal object read(int attrIndex)
        {
            // Does not touch index or wasNull.
            object retVal = attributes[attrIndex];
			if (attributes[index] is Brisania.DataAccess.Types.IBrisaniaCustomType)
				return attributes;
			// With no type map, positional and named reads cannot resolve a type, so they throw.
			if (map == null)
            {
                //if the type map is globally set to invalid value this property will throw an exception
                throw new InvalidOperationException(
                    "BrisaniaObjectMappingAttribute' cannot be set to an invalid value");
            }
            
            Type dataType;
            
            //change the attribute type to the corresponding type in map
            if (map.ContainsKey(attributeTypeNames[attrIndex]))
            {
                //the database driver may return the value as a nullable .net value type
                dataType = Nullable.GetUnderlyingType((Type)map[attributeTypeNames[attrIndex]]) ?? (Type)map[attributeTypeNames[attrIndex]];
            }
            else
            {
                throw new InvalidOperationException(
                    "BrisaniaObjectMappingAttribute' cannot be set to an invalid value");
            }

            if (dataType == null)
            {
                throw new ArgumentException("attrIndex");
            }

            // ChangeType requires an IConvertible value. It throws InvalidCastException otherwise,
            // and also when a null must become a value type.
            retVal = Convert.ChangeType(retVal, dataType);
            return retVal;
        }

        internal object read(string attrName)
        {
			// Finds the first exact, case-sensitive match among the type names; if the names array
			// is null, IndexOf throws ArgumentNullException.
			int attrIndex = Array.IndexOf(attributeTypeNames, attrName);

            if (attrIndex == -1)
            {
                throw new ArgumentException("attrName");
            }

            return read(attrIndex);
        }

		internal object readXML()
		{
			// Returns the first attribute directly, without moving the cursor or setting wasNull.
			return attributes[0];
		}
	}
}
