/*
 * Holds the elements of a database array value together with its array descriptor and a
 * connection, and builds an internal command with one parameter per element for serialization. One
 * constructor takes a ready element array. The other also accepts a custom-type object: it
 * attaches the descriptor's SQL output to the connection, lets the object write itself there, and
 * takes the first written attribute as the element list. For object element types, each item is
 * then written again into a struct. Both constructors end in initSubParams, which picks each
 * parameter's serialize handler from the element type code. getArray later hands the elements back
 * as a typed array.
 */
using System;
using Brisania.DataAccess.Client;
using Brisania.DataAccess;
using Brisania.DataAccess.Types;
using ixnefen.data;
using ixnefen.err;

namespace ixnefen
{
	/// <summary>
	/// Summary description for TbArray.
	/// </summary>
	public class TbArray
	{
		private BrisaniaConnection       conn;
		private TbArrayDescriptor      descriptor;
		private int                    baseType;

		/// <summary>
		/// May be null; length() and getArray then treat the array as empty. Element i corresponds
		/// to parameter i in subParams.
		/// </summary>
		internal object[] elements = null;
		private BrisaniaCommand subParams;

		/// <summary>
		/// Only desc and conn are checked. A null elements array gives a command with no
		/// parameters.
		/// </summary>
		public TbArray(TbArrayDescriptor desc, BrisaniaConnection conn, object[] elements)
		{
			if (desc == null)
			{
				throw TbError.newSQLException(TbError.MU_INVALID_PARAMETER, "desc=null");
			}

			if (conn == null)
			{
				throw TbError.newSQLException(TbError.MU_INVALID_PARAMETER, "conn=null");
			}

			this.descriptor = desc;
			this.baseType = desc.getBaseType();
			this.conn = conn;
			this.elements = elements;

			// A fresh, empty command is required because initSubParams relies on parameter i being
			// the one just added for element i.
			this.subParams = new BrisaniaCommand();
			this.initSubParams(desc.getElementType(), elements);
		}

		public TbArray(TbArrayDescriptor desc, BrisaniaConnection conn, object elements)
		{
			if (desc == null || conn == null)
				throw TbError.newSQLException(TbError.MU_INVALID_PARAMETER, "desc or conn = null");

			this.descriptor = desc;
			this.baseType = desc.getBaseType();
			this.conn = conn;

			// For non-object element types, the value is either serialized through the descriptor
			// or used directly as an object array.
			if (desc.getElementType() != TbMessageType.TB_TYPECODE_OBJECT)
			{
				if (elements is IBrisaniaCustomType)
				{
					IBrisaniaCustomType udt = (IBrisaniaCustomType)elements;
					TbSQLOutput sqlOutput = desc.toSQLOutput();
					// The output is set on the connection before FromCustomObject is called and
					// read back afterwards. Its attribute 0 must be an object[] or the cast
					// throws.
					conn.sqlOutput = sqlOutput;
					udt.FromCustomObject(conn, System.IntPtr.Zero);
					object[] items = (object[])sqlOutput.getAttributes()[0];
					this.elements = items;
				}
				else
				{
					// A null value passes through as null. Any other value that is not an object[]
					// throws InvalidCastException.
					this.elements = (object[])elements;
				}
			}
			else
			{
				if (!(elements is IBrisaniaCustomType))
				{
					throw TbError.newSQLException(-90651, Convert.ToString(elements));
				}

				IBrisaniaCustomType udt = (IBrisaniaCustomType)elements;
				// Object elements are serialized against a struct descriptor looked up by the
				// element type name.
				TbStructDescriptor elementDesc = TbStructDescriptor.createDescriptor(0, desc.getElementTypeName(), conn);
				TbSQLOutput sqlOutput = elementDesc.toSQLOutput();
				conn.sqlOutput = sqlOutput;
				udt.FromCustomObject(conn, System.IntPtr.Zero);
				object[] items = (object[])sqlOutput.getAttributes()[0];
				BrisaniaUdt[] items2 = new BrisaniaUdt[items.Length];

				for (int i = 0; i < items.Length; i++)
				{
					// Each item gets its own fresh output, so the struct taken from it holds only
					// that item's attributes. Every item must implement IBrisaniaCustomType or the
					// cast throws.
					sqlOutput = elementDesc.toSQLOutput();
					conn.sqlOutput = sqlOutput;
					((IBrisaniaCustomType)items[i]).FromCustomObject(conn, System.IntPtr.Zero);
					items2[i] = sqlOutput.getStruct();
				}

				this.elements = items2;
			}

			this.subParams = new BrisaniaCommand();
			this.initSubParams(desc.getElementType(), this.elements);
		}

		/// <summary>
		/// The index i is used both for the element and for Parameters[i], which holds only while
		/// the command starts empty and each pass adds exactly one parameter.
		/// </summary>
		private void initSubParams(int elementsType, object[] elements)
		{
			int count = elements == null ? 0 : elements.Length; 

			switch(elementsType)
			{
				case ixnefen.data.TbMessageType.TB_TYPECODE_ARRAY :
				case ixnefen.data.TbMessageType.TB_TYPECODE_TABLE :
				case ixnefen.data.TbMessageType.TB_TYPECODE_VARRAY :
					for (int i=0; i<count; i++)
					{
						if (elements[i] is TbArray)
						{
							BrisaniaParameter _temp = new BrisaniaParameter();
							_temp.Value = elements;
							if (elements[i] is ixnefen.data.UdtMeta)
								_temp.UdtTypeName = "SYS.UDT_META_T";
							else if (elements[i] is ixnefen.data.UdtAttrMeta)
								_temp.UdtTypeName = "SYS.ATTR_META_T";
							else if (elements[i] is ixnefen.data.UdtHierarchyInfo)
								_temp.UdtTypeName = "SYS.HIERARCHY_INFO_T";
							else if (elements[i] is ixnefen.data.UdtInfo)
								_temp.UdtTypeName = "SYS.UDT_INFO_T";
							
							this.subParams.Parameters.Add("sub", elements[i]);
							this.subParams.Parameters[i].setTypeDescriptor(((TbArray)elements[i]).getDescriptor());
						}
						else
							this.subParams.Parameters.Add("sub", elements[i]);
						this.subParams.Parameters[i].SerializeHandler = new ixnefen.data.binder.StaticBinder().setBinder(elementsType, this.subParams.Parameters[i].BrisaniaDbTypefromValue);
					}
					break;
				// For type codes 28 and 32, custom-type elements are first turned into a
				// BrisaniaUdt through toStruct, and the type descriptor is copied onto the
				// parameter. The type name is set only for the four metadata classes listed here.
				case 28:
				case 32:
					for (int i = 0; i < count; i++)
					{
						object udt;
						if (elements[i] is BrisaniaUdt)
						{
							this.subParams.Parameters.Add("sub", elements[i]);
							this.subParams.Parameters[i].setTypeDescriptor(((BrisaniaUdt)elements[i]).getDescriptor());
						}
						else if (elements[i] is IBrisaniaCustomType)
						{
							BrisaniaParameter _temp = new BrisaniaParameter();
							_temp.Value = elements[i];
							if (elements[i] is ixnefen.data.UdtMeta)
								_temp.UdtTypeName = "SYS.UDT_META_T";
							else if (elements[i] is ixnefen.data.UdtAttrMeta)
								_temp.UdtTypeName = "SYS.ATTR_META_T";
							else if (elements[i] is ixnefen.data.UdtHierarchyInfo)
								_temp.UdtTypeName = "SYS.HIERARCHY_INFO_T";
							else if (elements[i] is ixnefen.data.UdtInfo)
								_temp.UdtTypeName = "SYS.UDT_INFO_T";
							udt = BrisaniaUdt.toStruct(_temp, this.conn);
							this.subParams.Parameters.Add("sub", udt);
							this.subParams.Parameters[i].setTypeDescriptor(((BrisaniaUdt)udt).getDescriptor());
						}
						else
							this.subParams.Parameters.Add("sub", elements[i]);
						// The handler is chosen from the element type code and the database type
						// inferred from the parameter's value.
						this.subParams.Parameters[i].SerializeHandler = new ixnefen.data.binder.StaticBinder().setBinder(elementsType, this.subParams.Parameters[i].BrisaniaDbTypefromValue);
					}
					break;
				default :
					for (int i=0; i<count; i++)
					{
						this.subParams.Parameters.Add("sub", elements[i]);
						this.subParams.Parameters[i].SerializeHandler = new ixnefen.data.binder.StaticBinder().setBinder(elementsType, this.subParams.Parameters[i].BrisaniaDbTypefromValue);
					}
					break;
			}
		}

		public TbArrayDescriptor getDescriptor()
		{
			return this.descriptor;
		}

		/// <summary>
		/// Clears only conn and descriptor; elements and subParams stay. getArray reads descriptor,
		/// so it must be called before free.
		/// </summary>
		public void free()
		{
			this.conn = null;
			this.descriptor = null;
		}

		public BrisaniaCommand getSubParams()
		{
			return this.subParams;
		}

		/// <summary>
		/// Replaces the command wholesale. Numeric results from getArray are then read from the new
		/// command's parameters.
		/// </summary>
		public void setSubParams(BrisaniaCommand comm)
		{
			subParams = comm;
		}
		
		public object getArray()
		{
			if (Debug.TRACE)
			{
				Debug.logMethod("TbArray.getArray", new object[0]);
			}

			int elemType = descriptor.getElementType();
			int count = elements == null ? 0 : elements.Length; 

			switch (elemType)
			{
				case TbMessageType.TB_TYPECODE_SHORT:
				case TbMessageType.TB_TYPECODE_INTEGER:
				case TbMessageType.TB_TYPECODE_LONGLONG:
				case TbMessageType.TB_TYPECODE_SRV_REF_CURSOR:
				case TbMessageType.TB_TYPECODE_CLI_REF_CURSOR:
					// Returns the internal array itself, not a copy, so changes the caller makes
					// show up in this instance.
					return elements;
				case TbMessageType.TB_TYPECODE_NUMERIC:
					// Numeric values come from the parameter values, not from elements. Each Value
					// must be a boxed decimal or the unboxing throws.
					decimal[] retNumberObjs = new decimal[subParams.Parameters.Count];
					for (int i = 0; i < subParams.Parameters.Count; i++)
					{
						retNumberObjs[i] = (decimal)subParams.Parameters[i].Value;
					}
					return retNumberObjs;
				case TbMessageType.TB_TYPECODE_TIMESTAMP:
				case TbMessageType.TB_TYPECODE_DATE:
                case TbMessageType.TB_TYPECODE_TZ_TIMESTAMP:
					// Each cast throws InvalidCastException when an element is of another type.
					BrisaniaTimeStamp[] retTSObjs = new BrisaniaTimeStamp[count];
					for (int i=0; i<count; i++)
					{
						retTSObjs[i] = (BrisaniaTimeStamp)elements[i];
					}
					return retTSObjs;
				case TbMessageType.TB_TYPECODE_STRING:
					string[] retStrObjs = new string[count];
					for (int i=0; i<count; i++)
					{
						retStrObjs[i] = (string)elements[i];
					}
					return retStrObjs;
				case TbMessageType.TB_TYPECODE_BLOB:
					BrisaniaBlob[] retBlobObjs = new BrisaniaBlob[count];
					for (int i=0; i<count; i++)
					{
						retBlobObjs[i] = (BrisaniaBlob)elements[i];
					}
					return retBlobObjs;
				case TbMessageType.TB_TYPECODE_CLOB:
				case TbMessageType.TB_TYPECODE_XMLTYPE:
					BrisaniaClob[] retClobObjs = new BrisaniaClob[count];
					for (int i=0; i<count; i++)
					{
						retClobObjs[i] = (BrisaniaClob)elements[i];
					}
					return retClobObjs;
				case TbMessageType.TB_TYPECODE_ARRAY:
				case TbMessageType.TB_TYPECODE_TABLE:
				case TbMessageType.TB_TYPECODE_VARRAY:
					TbArray[] retArryObjs = new TbArray[count];
					for (int i=0; i<count; i++)
					{
						retArryObjs[i] = (TbArray)elements[i];
					}
					return retArryObjs;
				case TbMessageType.TB_TYPECODE_OBJECT:
				default:
					return elements;
			}
		}

		/// <summary>
		/// Counts elements, which can differ from the parameter count after setSubParams.
		/// </summary>
		public int length()
		{
			if (this.elements != null)
			{
				return this.elements.Length;
			}
			else
			{
				return 0;
			}
		}
	}
}
