/*
 * Translates between the integer type codes declared below, the driver's BrisaniaDbType enum,
 * System.Data.DbType and .NET runtime types, for parameter values going out and column metadata
 * coming back. Outbound, a value is classified either by getBrisaniaDbTypeFromValue or, through
 * its runtime type from getNetTypeFromValue, by getTypes, which fills three ref outputs at once.
 * Inbound, a column's code plus precision and scale becomes a .NET type, a type name, a DbType
 * number or a BrisaniaDbType, and every NUMBER mapping goes through mapNumberType so they agree on
 * the numeric kind. Several DbType results are integer constants cast straight to DbType, so
 * (DbType)LONG is DbType.Int16 and (DbType)CURSOR is DbType.String by value. Unsupported inputs
 * raise TbError SQL exceptions instead of falling back to a default.
 */
using System;
using System.Data;
using System.Data.Common;
using ixnefen.err;
using Brisania.DataAccess.Client;
using System.Security.Cryptography;
using Brisania.DataAccess.Types;

namespace ixnefen.data
{
	/// <summary>
	/// All members are constants or static methods; the class keeps no fields of its own.
	/// </summary>
	public class DataType
	{
		/* from communication */
		public const int NONE = 0;
		/// <summary>
		/// The numeric values of these codes matter beyond the wire: getTypes, getDbType and
		/// mapNumberType cast some of them to DbType, where 5, 10, 11, 12, 13, 15 and 16 land on
		/// Date, Int16, Int32, Int64, Object, Single and String.
		/// </summary>
		public const int NUMBER = 1;
		public const int CHAR = 2;
		public const int VARCHAR = 3;
		public const int RAW = 4;
		public const int DATE = 5;
		public const int TIME = 6;
		public const int TIMESTAMP = 7;
		/// <summary>
		/// Values are not in declaration order; every switch keys on the value, so a new code only
		/// needs a distinct number.
		/// </summary>
		public const int TIMESTAMP_TZ = 21;
		public const int TIMESTAMP_LTZ = 22;
		public const int ITV_YTM = 8;
		public const int ITV_DTS = 9;
		public const int LONG = 10;
		public const int LONGRAW = 11;
		public const int BLOB = 12;
		public const int CLOB = 13;
		public const int BFILE = 14;
		public const int ROWID = 15;
		public const int CURSOR = 16;
		public const int UNKNOWN = 17;
		public const int NCHAR = 18;
		public const int NVARCHAR = 19;
		public const int NCLOB = 20;
		public const int BIN_FLOAT = 23;
		public const int BIN_DOUBLE = 24;
		public const int BOOLEAN = 25;
		public const int PLS_INT = 26;
		public const int BIN_INT = 27;
		public const int RECORD = 28;
		public const int VARRAY = 29;
		public const int TABLE = 30;
		public const int IDX_BY_TBL = 31;

		/* internal */
		public const int LGEOMETRY	= 1;
		public const int LXML		= 2;
		public const int PIVOT		= 3;
		/// <summary>
		/// OBJECT (32) lies past the communication range; getDataType, getTypes and
		/// getBrisaniaDBType all use it for user-defined object values.
		/// </summary>
		public const int OBJECT		= 32;
    
		// PROJ-1790
		public static void checkValidDataType(int dataType)
		{
			// Returns normally only for the listed codes, which fall through to one shared break;
			// NONE, BFILE, BIN_FLOAT, BIN_DOUBLE, BOOLEAN, PLS_INT, BIN_INT, IDX_BY_TBL, OBJECT
			// and any unknown number throw INTERNAL_UNSUPPORTED_DATA_TYPE with the code as text.
			switch (dataType)
			{
				case NUMBER:
				case CHAR:
				case VARCHAR:
				case RAW:
				case DATE:
				case TIME:
				case TIMESTAMP:
				case ITV_YTM:
				case ITV_DTS:
				case LONG:
				case LONGRAW:
				case BLOB:
				case CLOB:
				case ROWID:
				case CURSOR:
				case UNKNOWN:
				case NCHAR:
				case NVARCHAR:
				case NCLOB:
				case TIMESTAMP_TZ:
				case TIMESTAMP_LTZ:

				case RECORD:
				case VARRAY:
				case TABLE:
					break;
				default:
					throw TbError.newSQLException(TbError.INTERNAL_UNSUPPORTED_DATA_TYPE, Convert.ToString(dataType));
			}
		}

		public static int getDataType(BrisaniaDbType oracleType)
		{
			// Collapses the driver enum into codes many-to-one, so the result can't be inverted
			// exactly: Byte and Raw both give RAW, and BFile joins Object as OBJECT.
			switch (oracleType)
			{
				case BrisaniaDbType.BinaryDouble:	return BIN_DOUBLE;
				case BrisaniaDbType.BinaryFloat:	return BIN_FLOAT;
				case BrisaniaDbType.Blob:			return BLOB;
				case BrisaniaDbType.Boolean:		return BOOLEAN;
				case BrisaniaDbType.Byte:			return RAW;
				case BrisaniaDbType.Char:			return CHAR;
				case BrisaniaDbType.Clob:			return CLOB;
				case BrisaniaDbType.Date:			return DATE;

				case BrisaniaDbType.Decimal:
				case BrisaniaDbType.Double:
				case BrisaniaDbType.Int16:
				case BrisaniaDbType.Int32:
				case BrisaniaDbType.Int64:
				// All six .NET numeric kinds become NUMBER; on the way back getBrisaniaDBType
				// recovers a kind from the column's precision and scale through mapNumberType.
				case BrisaniaDbType.Single:		return NUMBER;
    
				case BrisaniaDbType.IntervalDS:	return ITV_DTS;
				case BrisaniaDbType.IntervalYM:	return ITV_YTM;
				case BrisaniaDbType.Long:			return LONG;
				case BrisaniaDbType.LongRaw:		return LONGRAW;
				case BrisaniaDbType.NChar:		return NCHAR;
				case BrisaniaDbType.NClob:		return NCLOB;
				case BrisaniaDbType.NVarchar2:	return NVARCHAR;
				case BrisaniaDbType.Raw:			return RAW;
				case BrisaniaDbType.RefCursor:	return CURSOR;
				case BrisaniaDbType.TimeStamp:	return TIMESTAMP;
				case BrisaniaDbType.TimeStampLTZ:	return TIMESTAMP_LTZ;
				case BrisaniaDbType.TimeStampTZ:	return TIMESTAMP_TZ;
				case BrisaniaDbType.Varchar2:		return VARCHAR;

				case BrisaniaDbType.Array:		return VARRAY;

				case BrisaniaDbType.BFile:
				case BrisaniaDbType.Object:		return OBJECT;

				// Enum values with no case, XmlType among them, throw
				// INTERNAL_UNSUPPORTED_SQL_TYPE carrying the enum's name.
				default:
					throw TbError.newSQLException(TbError.INTERNAL_UNSUPPORTED_SQL_TYPE, Convert.ToString(oracleType));
			}
		}
		
		/// <summary>
		/// Tests the value's runtime type branch by branch and the first match wins; the declared
		/// type only refines the result where it is a compatible variant of that kind.
		/// </summary>
		public static BrisaniaDbType getBrisaniaDbTypeFromValue(Object x, BrisaniaDbType fromUserType, bool fromCommandBuilder)
		{
			// Null and DBNull carry no type information, so the declared type is returned as it
			// is.
			if (x is System.DBNull || x == null)
				return fromUserType;

			// Strings and string arrays share one branch, so array-bound parameters are classified
			// by their element kind.
			if (x is String || x is String[])
			{
				// Values from the command builder ignore the declared type and are always
				// Varchar2.
				if (fromCommandBuilder)
					return BrisaniaDbType.Varchar2;
					
				// Only a declared NVarchar2 survives; a string declared as Clob, for instance,
				// comes back as Varchar2.
				if (fromUserType == BrisaniaDbType.Varchar2)
					return BrisaniaDbType.Varchar2;
				else if (fromUserType == BrisaniaDbType.NVarchar2)
					return BrisaniaDbType.NVarchar2;
				else
					return BrisaniaDbType.Varchar2;
			}

			else if (x is char || x is char[])
			{
				// Same rule for char and char[]: builder values become Char, otherwise only a
				// declared NChar is kept.
				if (fromCommandBuilder)
					return BrisaniaDbType.Char;

				if (fromUserType == BrisaniaDbType.Char)
					return BrisaniaDbType.Char;
				else if (fromUserType == BrisaniaDbType.NChar)
					return BrisaniaDbType.NChar;
				else
					return BrisaniaDbType.Char;
			}

			else if (x is Boolean)
				return BrisaniaDbType.Boolean;

			else if (x is Decimal || x is Decimal[])
			{
				// A decimal follows a declared BinaryDouble or BinaryFloat so the binary
				// floating-point type is kept; any other declaration yields Decimal.
				if (fromUserType == BrisaniaDbType.BinaryDouble)
					return BrisaniaDbType.BinaryDouble;
				else if (fromUserType == BrisaniaDbType.BinaryFloat)
					return BrisaniaDbType.BinaryFloat;
				else
					return BrisaniaDbType.Decimal;
			}

			else if (x is Int16 || x is Int16[])
				return BrisaniaDbType.Int16;

			else if (x is Int32 || x is Int32[])
				return BrisaniaDbType.Int32;

			else if (x is Int64 || x is Int64[])
				return BrisaniaDbType.Int64;

			else if (x is Byte || x is SByte)
				return BrisaniaDbType.Byte;

			else if (x is Byte[] || x is SByte[])
				return BrisaniaDbType.Raw;

			else if (x is Single || x is Single[])
			{
				// A float keeps only a declared BinaryFloat; any other declaration, BinaryDouble
				// included, gives Single.
				if (fromUserType == BrisaniaDbType.BinaryFloat)
					return BrisaniaDbType.BinaryFloat;

				return BrisaniaDbType.Single;
			}

			else if (x is Double || x is Double[])
			{
				// Doubles keep a declared BinaryDouble or Decimal; 3.5 declared as Decimal returns
				// Decimal, while declared as Int32 it returns Double.
				if (fromUserType == BrisaniaDbType.BinaryDouble)
					return BrisaniaDbType.BinaryDouble;

				if (fromUserType == BrisaniaDbType.Decimal)
					return BrisaniaDbType.Decimal;
				
				return BrisaniaDbType.Double;
			}

			else if (x is DateTime)
				return BrisaniaDbType.TimeStamp;

			else if (x is IBrisaniaCustomType)
				return BrisaniaDbType.Object;

			else if (x is TimeSpan)
				return BrisaniaDbType.IntervalDS;

			else if (x is BrisaniaIntervalDS)
				return BrisaniaDbType.IntervalDS;

			else if (x is BrisaniaIntervalYM)
				return BrisaniaDbType.IntervalYM;

			else if (x is BrisaniaDate)
				return BrisaniaDbType.Date;

			else if (x is BrisaniaTimeStamp)
				return BrisaniaDbType.TimeStamp;

			else if (x is BrisaniaTimeStampTZ)
				return BrisaniaDbType.TimeStampTZ;

			else if (x is BrisaniaTimeStampLTZ)
				return BrisaniaDbType.TimeStampLTZ;
			
			else if (x is BrisaniaBlob)
				return BrisaniaDbType.Blob;

			else if (x is BrisaniaClob)
			{
				// Only a declared NClob changes the result for a CLOB value.
				if (fromUserType == BrisaniaDbType.NClob)
					return BrisaniaDbType.NClob;

				return BrisaniaDbType.Clob;
			}
			else if (x is BrisaniaString)
				return BrisaniaDbType.Varchar2;
			
			else if (x is BrisaniaBinary)
				return BrisaniaDbType.Byte;

			else if (x is BrisaniaXmlType)
				return BrisaniaDbType.XmlType;

			else if (x is BrisaniaDecimal) 
				return BrisaniaDbType.Decimal;

			else
				throw TbError.newSQLException(TbError.INTERNAL_UNSUPPORTED_SQL_TYPE, Convert.ToString("from net type"));
		}

		/// <summary>
		/// Returns an integer in DbType's numbering for a code; NUMBER defers to mapNumberType, so
		/// NUMBER(5,0) gives 11 (Int32) when TbTypeMapper is not valid. CLOB and NCLOB return the
		/// constant CLOB, 13, which is DbType.Object's value.
		/// </summary>
		public static int getSqlType(int dataType, int precision, int scale, bool mapDateToTimestamp)
		{
			switch (dataType)
			{
				case BIN_FLOAT:		return (int)DbType.Single;
				case BIN_DOUBLE:	return (int)DbType.Double;
				case BOOLEAN:		return (int)DbType.Boolean;
				case BLOB:			return (int)DbType.Object;
				case CLOB: 
				case NCLOB:			return CLOB;
				case CHAR:			
				case NCHAR:			return (int)DbType.StringFixedLength;
				// mapDateToTimestamp lets callers see DATE columns as DateTime rather than Date.
				case DATE:			return mapDateToTimestamp ? (int)DbType.DateTime : (int)DbType.Date;
				case NUMBER:		return (int)mapNumberType(precision, scale);
				case ITV_DTS:		return (int)DbType.Object;
				// ITV_YTM reports Int64, as getNetType does, while ITV_DTS reports Object.
				case ITV_YTM:		return (int)DbType.Int64;
				case LONG:			return (int)DbType.String;
				case LONGRAW:		return (int)DbType.Binary;
				case RAW:			return (int)DbType.Binary;
				case CURSOR:		return (int)DbType.Object;
				case TIMESTAMP:
				case TIMESTAMP_TZ:
				case TIMESTAMP_LTZ:	return (int)DbType.DateTime;
				case VARCHAR:
				case NVARCHAR:		return (int)DbType.String;
				case TIME:			return (int)DbType.Time;
				case ROWID:			return (int)DbType.StringFixedLength;
				case VARRAY:
				case OBJECT:		return (int)DbType.Object;
				// Codes with no case, such as NONE, BFILE, UNKNOWN, RECORD, TABLE or IDX_BY_TBL,
				// throw with the code as text.
				default:		    throw TbError.newSQLException(TbError.INTERNAL_UNSUPPORTED_DATA_TYPE, Convert.ToString(dataType));
			}
		}

        /// <summary>
        /// Classifies a parameter by its .NET type and writes three results through ref: the
        /// DbType, the wire code and the driver enum. A branch that doesn't assign a ref leaves the
        /// caller's prior value there; the Array, DBNull and non-mscorlib paths never write dbType.
        /// </summary>
        public static void getTypes(Type netType, BrisaniaDbType oracleDbType, ref DbType dbType, ref int tbDbType, ref BrisaniaDbType oracleDbTypefromValue )
        {
			/* PROJ-2401 Associative-Array */
			if (oracleDbType == BrisaniaDbType.Array)
			{
				// An Array declaration wins over the .NET type, so this path is taken whatever
				// netType is, and it is sent as TABLE.
				tbDbType = TABLE;
				oracleDbTypefromValue = BrisaniaDbType.Array;
				return;
			}

			if (netType == typeof(object) || netType == typeof(object[]))
			{
				// Plain object and object[] are sent as VARCHAR; (DbType)CURSOR is DbType.String
				// by value.
				dbType = (DbType)CURSOR;
				tbDbType = VARCHAR;
				oracleDbTypefromValue = BrisaniaDbType.Varchar2;
			}
			else if (netType == typeof(Boolean) || netType == typeof(Boolean[]) || netType == typeof(BrisaniaBoolean) || netType == typeof(BrisaniaBoolean[]))
			{
				// Booleans go out as a NUMBER with Int16 semantics; (DbType)LONG equals
				// DbType.Int16.
				dbType = (DbType)LONG;
				tbDbType = NUMBER;
				oracleDbTypefromValue = BrisaniaDbType.Int16;
			}
			else if (netType == typeof(BrisaniaBoolean) || netType == typeof(BrisaniaBoolean[]))
			{
				dbType = DbType.Boolean;
				tbDbType = BOOLEAN;
				oracleDbTypefromValue = BrisaniaDbType.Boolean;
			}
			else if (netType == typeof(Byte))
			{
				// A single byte is RAW with the Byte enum, while byte[] and BrisaniaBinary below
				// are RAW with Raw.
				dbType = DbType.Byte;
				tbDbType = RAW;
				oracleDbTypefromValue = BrisaniaDbType.Byte;
			}
			else if (netType == typeof(byte[]) || netType == typeof(BrisaniaBinary) || netType == typeof(BrisaniaBinary[]))
			{
				dbType = DbType.Binary;
				tbDbType = RAW;
				oracleDbTypefromValue = BrisaniaDbType.Raw;
			}
			else if (netType == typeof(Char) || netType == typeof(Char[]) || netType == typeof(String) ||
					netType == typeof(String[]) || netType == typeof(BrisaniaString) || netType == typeof(BrisaniaString[]) ||
					netType == typeof(BrisaniaXmlType) || netType == typeof(BrisaniaXmlType[]))
			{
				// All text-like types get DbType.String.
				dbType = (DbType)CURSOR;

				if (netType == typeof(Char) || netType == typeof(Char[]) || netType == typeof(String) ||
						netType == typeof(String[]) || netType == typeof(BrisaniaString) || netType == typeof(BrisaniaString[]))
				{
					// Only a declared Char keeps CHAR; every other declaration, NVarchar2
					// included, becomes VARCHAR.
					if (oracleDbType == BrisaniaDbType.Char)
					{
						tbDbType = CHAR;
						oracleDbTypefromValue = BrisaniaDbType.Char;
					}
					else
					{
						tbDbType = VARCHAR;
						oracleDbTypefromValue = BrisaniaDbType.Varchar2;
					}
				}
				else
				{
					// XML values travel under the CHAR code but keep XmlType as the driver type.
					tbDbType = CHAR;
					oracleDbTypefromValue = BrisaniaDbType.XmlType;
				}
			}
			else if (netType == typeof(BrisaniaDate) || netType == typeof(BrisaniaDate[]))
			{
				// (DbType)DATE is DbType.Date (5) by value.
				dbType = (DbType)DATE;
				tbDbType = DATE;
				oracleDbTypefromValue = BrisaniaDbType.Date;
			}
			else if (netType == typeof(DateTime) || netType == typeof(DateTime[]) || netType == typeof(BrisaniaTimeStamp) || 
					netType == typeof(BrisaniaTimeStamp[]) || netType == typeof(BrisaniaTimeStampLTZ) || netType == typeof(BrisaniaTimeStampLTZ[])
					|| netType == typeof(BrisaniaTimeStampTZ) || netType == typeof(BrisaniaTimeStampTZ[]))
			{
				// All timestamp flavours share DbType.DateTime; only the wire code and the enum
				// tell the TZ and LTZ forms apart.
				dbType = DbType.DateTime;
				if (netType == typeof(DateTime) || netType == typeof(DateTime[]) || netType == typeof(BrisaniaTimeStamp) || netType == typeof(BrisaniaTimeStamp[]))
				{
					tbDbType = TIMESTAMP;
					oracleDbTypefromValue = BrisaniaDbType.TimeStamp;
				}
				else if (netType == typeof(BrisaniaTimeStampLTZ) || netType == typeof(BrisaniaTimeStampLTZ[]))
				{
					tbDbType = TIMESTAMP_LTZ;
					oracleDbTypefromValue = BrisaniaDbType.TimeStampLTZ;
				}
				else if (netType == typeof(BrisaniaTimeStampTZ) || netType == typeof(BrisaniaTimeStampTZ[]))
				{
					tbDbType = TIMESTAMP_TZ;
					oracleDbTypefromValue = BrisaniaDbType.TimeStampTZ;
				}
			}
			else if (netType == typeof(Decimal) || netType == typeof(Decimal[]) || netType == typeof(BrisaniaDecimal) || netType == typeof(BrisaniaDecimal[]))
			{
				dbType = DbType.Decimal;
				tbDbType = NUMBER;
				oracleDbTypefromValue = BrisaniaDbType.Decimal;
			}
			else if (netType == typeof(Double) || netType == typeof(Double[]))
			{
				dbType = DbType.Double;
				tbDbType = NUMBER;
				oracleDbTypefromValue = BrisaniaDbType.Double;
			}
			else if (netType == typeof(Single) || netType == typeof(Single) || netType == typeof(Single[]) || netType == typeof(Single[]))
			{
				// (DbType)ROWID is DbType.Single (15), so float parameters are NUMBER on the wire
				// but Single as a DbType.
				dbType = (DbType)ROWID;
				tbDbType = NUMBER;
				oracleDbTypefromValue = BrisaniaDbType.Single;
			}
			else if (netType == typeof(Int16) || netType == typeof(Int16[]))
			{
				// (DbType)LONG is DbType.Int16 by value.
				dbType = (DbType)LONG;
				tbDbType = NUMBER;
				oracleDbTypefromValue = BrisaniaDbType.Int16;
			}
			else if (netType == typeof(Int32) || netType == typeof(Int32[]))
			{
				// (DbType)LONGRAW is DbType.Int32 by value.
				dbType = (DbType)LONGRAW;
				tbDbType = NUMBER;
				oracleDbTypefromValue = BrisaniaDbType.Int32;
			}
			else if (netType == typeof(Int64) || netType == typeof(Int64[]) || netType == typeof(BrisaniaIntervalYM) || netType == typeof(BrisaniaIntervalYM[]))
			{
				// (DbType)BLOB is DbType.Int64; year-to-month intervals share it, as getSqlType
				// and getNetType also treat ITV_YTM as Int64.
				dbType = (DbType)BLOB;
				if (netType == typeof(Int64) || netType == typeof(Int64[]))
				{
					tbDbType = NUMBER;
					oracleDbTypefromValue = BrisaniaDbType.Int64;
				}
				else if (netType == typeof(BrisaniaIntervalYM) || netType == typeof(BrisaniaIntervalYM[]))
				{
					tbDbType = ITV_YTM;
					oracleDbTypefromValue = BrisaniaDbType.IntervalYM;
				}
			}
			else if (netType == typeof(TimeSpan) || netType == typeof(TimeSpan[]) || netType == typeof(IBrisaniaCustomType) ||
						netType == typeof(IBrisaniaCustomType[]) || netType == typeof(BrisaniaBFile) || netType == typeof(BrisaniaBlob) ||
						netType == typeof(BrisaniaBlob[]) || netType == typeof(BrisaniaClob) || netType == typeof(BrisaniaClob[]) ||
						netType == typeof(BrisaniaRef) || netType == typeof(BrisaniaRefCursor) || netType == typeof(BrisaniaRefCursor[]) ||
						netType == typeof(BrisaniaIntervalDS) || netType == typeof(BrisaniaIntervalDS[]) || netType == typeof(sbyte[]))
			{
				// Every type in this group first gets (DbType)CLOB, which is DbType.Object; the
				// sub-branches then pick the code and enum.
				dbType = (DbType)CLOB;
				if (netType == typeof(TimeSpan) || netType == typeof(TimeSpan[]))
				{
					tbDbType = ITV_DTS;
					oracleDbTypefromValue = BrisaniaDbType.IntervalDS;
				}
				else if (netType == typeof(IBrisaniaCustomType) || netType == typeof(IBrisaniaCustomType[]) || netType == typeof(BrisaniaBFile) || netType == typeof(BrisaniaRef))
				{
					// Custom types, BFile and Ref are rejected here, after dbType has already been
					// overwritten.
					throw TbError.newSQLException(TbError.INTERNAL_UNSUPPORTED_DATA_TYPE, Convert.ToString(netType));
				}
				else if (netType == typeof(BrisaniaBlob) || netType == typeof(BrisaniaBlob[]))
				{
					tbDbType = BLOB;
					oracleDbTypefromValue = BrisaniaDbType.Blob;
				}
				else if (netType == typeof(BrisaniaClob) || netType == typeof(BrisaniaClob[]))
				{
					tbDbType = CLOB;
					oracleDbTypefromValue = BrisaniaDbType.Clob;
				}
				else if (netType == typeof(BrisaniaRefCursor) || netType == typeof(BrisaniaRefCursor[]))
				{
					tbDbType = CURSOR;
					oracleDbTypefromValue = BrisaniaDbType.RefCursor;
				}
				else if (netType == typeof(BrisaniaIntervalDS) || netType == typeof(BrisaniaIntervalDS[]))
				{
					tbDbType = ITV_DTS;
					oracleDbTypefromValue = BrisaniaDbType.IntervalDS;
				}
				else if (netType == typeof(sbyte[]))
				{
					/*
					   IMPLICIT CONVERT
					 */
					if (oracleDbType == BrisaniaDbType.Blob)
					{
						// An sbyte[] becomes LOB content only when the declaration names Blob,
						// Clob or NClob; with any other declaration tbDbType and the enum keep the
						// caller's values.
						tbDbType = BLOB;
						oracleDbTypefromValue = BrisaniaDbType.Blob;
					}
					else if (oracleDbType == BrisaniaDbType.Clob)
					{
						tbDbType = CLOB;
						oracleDbTypefromValue = BrisaniaDbType.Clob;
					}
					else if (oracleDbType == BrisaniaDbType.NClob)
					{
						tbDbType = NCLOB;
						oracleDbTypefromValue = BrisaniaDbType.NClob;
					}
				}
			}
			else
			{
				if (netType == typeof(DBNull))
				{
					// DBNull has no type of its own, so the code is NONE and the declared enum
					// passes through.
					tbDbType = NONE;
					oracleDbTypefromValue = oracleDbType;
				}
				else if (netType.Assembly.GetName().Name != "mscorlib")
				{
					// Any type whose assembly isn't named mscorlib, such as a user class, is
					// treated as a user-defined OBJECT.
					tbDbType = OBJECT;
					oracleDbTypefromValue = BrisaniaDbType.Object;
				}
				else
				{
					// Types from mscorlib that matched no branch above are unsupported.
					throw TbError.newSQLException(TbError.INTERNAL_UNSUPPORTED_DATA_TYPE, Convert.ToString(netType));
				}
			}

        }

		/// <summary>
		/// Picks the CLR type a column of this code is read into; for NUMBER the inner switch turns
		/// mapNumberType's result back into a type, so NUMBER(3,2) gives (DbType)ROWID and then
		/// Single.
		/// </summary>
		public static Type getNetType(int dataType, int precision, int scale)
		{
			switch (dataType)
			{
				case CLOB:
				case CHAR:
				case NCLOB:
				case VARCHAR:
				case LONG:
				case ROWID:
				case NCHAR:
				case NVARCHAR:
					return typeof(String);
				case NUMBER:
					switch (mapNumberType(precision, scale))
					{
						case DbType.Boolean:		return typeof(Boolean);
						case DbType.Byte:			return typeof(Byte);
						// These labels are the same constant casts mapNumberType returns, so the
						// two must change together.
						case (DbType)LONG:			return typeof(Int16);
						case (DbType)LONGRAW:		return typeof(Int32);
						case (DbType)BLOB:			return typeof(Int64);
						case (DbType)ROWID:			return typeof(Single);
						case DbType.Double:			return typeof(Double);
						case DbType.Decimal:		return typeof(Decimal);
						default:					throw TbError.newSQLException(TbError.INTERNAL_UNSUPPORTED_DATA_TYPE, getDBTypeName(dataType));
					}
				case ITV_YTM:
					return typeof(Int64);
				case ITV_DTS:
					return typeof(TimeSpan);
				case BLOB:
				case RAW:
				case LONGRAW:
					return typeof(byte[]);
				case DATE:
				case TIME:
				case TIMESTAMP:
				case TIMESTAMP_TZ:
				case TIMESTAMP_LTZ:
					return typeof(DateTime);
				case BIN_DOUBLE:
					return typeof(Double);
				case BIN_FLOAT:
					return typeof(Single);
				// OBJECT columns are surfaced as strings.
				case OBJECT:
					return typeof(String);
				// The message comes from getDBTypeName, which throws for codes it has no name for,
				// such as BOOLEAN; CURSOR or VARRAY still get a name.
				default:
					throw TbError.newSQLException(TbError.INTERNAL_UNSUPPORTED_DATA_TYPE, getDBTypeName(dataType));
			}
		}
		
		/// <summary>
		/// Decides a NUMBER column's kind from precision and scale, returning some kinds as
		/// constants cast to DbType: LONG, LONGRAW, BLOB and ROWID equal Int16, Int32, Int64 and
		/// Single by value.
		/// </summary>
		private static DbType mapNumberType(int precision, int scale)
		{
			if (scale == 0)
			{
				// With a valid TbTypeMapper the thresholds are tested from smallest upward, so the
				// first bound the precision fits wins; past Int64Pre it is Decimal.
				if (TbTypeMapper.IsVaild())
				{
					if (precision <= TbTypeMapper.BoolPre)
						return DbType.Boolean;
					else if (precision <= TbTypeMapper.BytePre)
						return DbType.Byte;
					else if (precision <= TbTypeMapper.Int16Pre)
						return (DbType)LONG;
					else if (precision <= TbTypeMapper.Int32Pre)
						return (DbType)LONGRAW;
					else if (precision <= TbTypeMapper.Int64Pre)
						return (DbType)BLOB;
					else
						return DbType.Decimal;
				}
				else
				{
					// Without the mapper: precision 1–4 gives Int16, 5–9 Int32, 10–19 Int64, and
					// anything else, including 0 or a negative precision, Decimal; NUMBER(12,0)
					// gives (DbType)BLOB.
					if (precision > 0 & precision <= 4)	return (DbType)LONG;
					else if (precision > 4 & precision <= 9)	return (DbType)LONGRAW;
					else if (precision > 9 & precision <= 19)	return (DbType)BLOB;
					else return DbType.Decimal;
				}
			}
			else
			{
				// With a nonzero scale: precision up to 7 gives Single, up to 15 Double, else
				// Decimal; a negative precision or scale gives Decimal, so NUMBER(10,2) is Double
				// but NUMBER(10,-2) is Decimal.
				if (precision <= 7 && precision >= 0 && scale >= 0)		
					return (DbType)ROWID;
				else if (precision <= 15 && precision >= 0 && scale >= 0)		
					return DbType.Double;
				else						
					return DbType.Decimal;
			}
        }  

		/// <summary>
		/// Maps a declared driver type to a CLR type by switching on the enum's integer value.
		/// BinaryDouble and BinaryFloat give Decimal and Int16 gives Int32 here, unlike the
		/// code-based overload; values with no case, such as Decimal, Double, Single, Byte, Object
		/// or Array, throw with the numeric enum value.
		/// </summary>
		public static Type getNetType(BrisaniaDbType oracleDbType)
		{
			switch ((int)oracleDbType)
			{
				case (int)BrisaniaDbType.BFile:
					// BFile is rejected explicitly, with no detail text.
					throw TbError.newSQLException(TbError.INTERNAL_UNSUPPORTED_DATA_TYPE);
				case (int)BrisaniaDbType.Blob:
				case (int)BrisaniaDbType.LongRaw:
				case (int)BrisaniaDbType.Raw:
					return typeof(Byte[]);
				case (int)BrisaniaDbType.BinaryDouble:
				case (int)BrisaniaDbType.BinaryFloat:
					return typeof(Decimal);
				case (int)BrisaniaDbType.Boolean:
					return typeof(bool);
				case (int)BrisaniaDbType.NVarchar2:
				case (int)BrisaniaDbType.Char:
				case (int)BrisaniaDbType.Clob:
				case (int)BrisaniaDbType.Long:
				case (int)BrisaniaDbType.NChar:
				case (int)BrisaniaDbType.NClob:
				case (int)BrisaniaDbType.Ref:
				case (int)BrisaniaDbType.Varchar2:
				case (int)BrisaniaDbType.XmlType:
					return typeof(String);
				case (int)BrisaniaDbType.Date:
				case (int)BrisaniaDbType.TimeStamp:
				case (int)BrisaniaDbType.TimeStampLTZ:
				case (int)BrisaniaDbType.TimeStampTZ:
					return typeof(DateTime);
				case (int)BrisaniaDbType.IntervalDS:
					return typeof(TimeSpan);
				case (int)BrisaniaDbType.IntervalYM:
				case (int)BrisaniaDbType.Int64:
					return typeof(Int64);
				case (int)BrisaniaDbType.Int16:
				case (int)BrisaniaDbType.Int32:
					return typeof(System.Int32);
				case (int)BrisaniaDbType.RefCursor:
					// RefCursor is the only case that returns a driver type rather than a
					// framework type.
					return typeof(BrisaniaRefCursor);
				default:
					throw TbError.newSQLException(TbError.INTERNAL_UNSUPPORTED_DATA_TYPE, (int)oracleDbType);
			}
		}
		
		/// <summary>
		/// Returns the value's runtime type, so arrays come back as their array type and getTypes
		/// can match entries such as Int32[].
		/// </summary>
		public static Type getNetTypeFromValue(Object x)
		{
			if (x is object[])
			{
				return ((object[])x).GetType();
			}
			// BUG-32310
			return x.GetType();
		}

		/// <summary>
		/// Names the driver wrapper type for the four text codes, NUMBER, DATE and RAW; any other
		/// code throws.
		/// </summary>
		public static String getBrisaniaDataType(int dataType)
		{
			if (dataType == VARCHAR || dataType == CHAR || dataType == NVARCHAR || dataType == NCHAR)
				return "BrisaniaString";
			else if (dataType == NUMBER)
				return "BrisaniaDecimal";
			else if (dataType == DATE)
				return "BrisaniaDate";
			else if (dataType == RAW)
				return "BrisaniaBinary";
			else
				throw TbError.newSQLException(TbError.INTERNAL_UNSUPPORTED_DATA_TYPE, dataType);
		}

		/// <summary>
		/// Reverses getDbType, whose results are mostly constant casts, so the labels are written
		/// the same way: (DbType)CLOB is Object, (DbType)ROWID Single, (DbType)CURSOR String. The
		/// reverse is lossy, e.g. NVarchar2 goes to DbType.String and comes back as Varchar2.
		/// </summary>
		public static BrisaniaDbType getBrisaniaDbType(DbType dbtype)
		{
			switch (dbtype)
			{
				case (DbType)CLOB:      	return BrisaniaDbType.Object;
				case (DbType)ROWID:      	return BrisaniaDbType.Single;
				case DbType.Double:      	return BrisaniaDbType.Double;
				case DbType.Boolean:      	return BrisaniaDbType.Boolean;
				case DbType.Byte:      		return BrisaniaDbType.Byte;
				case (DbType)TIMESTAMP_LTZ:	
				// By value (DbType)TIMESTAMP_LTZ is AnsiStringFixedLength (22) and
				// (DbType)BIN_FLOAT is StringFixedLength (23), so both fixed-length string kinds
				// map to Char.
				case (DbType)BIN_FLOAT:     return BrisaniaDbType.Char;
				case (DbType)DATE:      	return BrisaniaDbType.Date;
				case DbType.Decimal:      	return BrisaniaDbType.Decimal;
				case (DbType)LONG:      	return BrisaniaDbType.Int16;
				case (DbType)LONGRAW:      	return BrisaniaDbType.Int32;
				case (DbType)BLOB:      	return BrisaniaDbType.Int64;
				case (DbType)CURSOR:      	return BrisaniaDbType.Varchar2;
				case DbType.Binary:      	return BrisaniaDbType.Raw;
				case DbType.DateTime:
				// (DbType)UNKNOWN is DbType.Time (17) by value, so Time and DateTime both map to
				// TimeStamp.
				case (DbType)UNKNOWN:      	return BrisaniaDbType.TimeStamp;			
				default:
					// Unlisted values such as Guid, Currency or AnsiString throw with the numeric
					// DbType value.
					throw TbError.newSQLException(TbError.INTERNAL_UNSUPPORTED_DATA_TYPE, (int)dbtype);
			}			
		}
		
		/// <summary>
		/// Maps the driver enum onto DbType many-to-one: every LOB, cursor, day-to-second interval,
		/// array, object and ref kind becomes (DbType)CLOB, which is DbType.Object.
		/// </summary>
		public static DbType getDbType(BrisaniaDbType oracleType)
		{
			switch (oracleType)
			{
				case BrisaniaDbType.BFile:
				case BrisaniaDbType.Blob:
				case BrisaniaDbType.Clob:
				case BrisaniaDbType.IntervalDS:
				case BrisaniaDbType.NClob:
				case BrisaniaDbType.RefCursor: 
				case BrisaniaDbType.Array:
				case BrisaniaDbType.Object:
				case BrisaniaDbType.Ref:
					return (DbType)CLOB;
		
				case BrisaniaDbType.Single:
				case BrisaniaDbType.BinaryFloat:
					// (DbType)ROWID is DbType.Single, shared by Single and BinaryFloat.
					return (DbType)ROWID;
		
				case BrisaniaDbType.Double:
				case BrisaniaDbType.BinaryDouble:
					return DbType.Double;

				case BrisaniaDbType.Boolean:
					return DbType.Boolean;
		
				case BrisaniaDbType.Byte:
					return DbType.Byte;
		
				case BrisaniaDbType.Char:
				case BrisaniaDbType.NChar:
					// Char and NChar map to (DbType)BIN_FLOAT, which is DbType.StringFixedLength
					// (23).
					return (DbType)BIN_FLOAT;
		
				case BrisaniaDbType.Date:
					return (DbType)DATE;
		
				case BrisaniaDbType.Decimal:
					return DbType.Decimal;
		
				case BrisaniaDbType.Int16:
					return (DbType)LONG;
		
				case BrisaniaDbType.Int32:
					return (DbType)LONGRAW;
		
				case BrisaniaDbType.Int64:
				case BrisaniaDbType.IntervalYM:
					// IntervalYM shares (DbType)BLOB with Int64, so getBrisaniaDbType maps it back
					// as Int64.
					return (DbType)BLOB;
		
				case BrisaniaDbType.Long:
				case BrisaniaDbType.NVarchar2:
				case BrisaniaDbType.Varchar2:
				case BrisaniaDbType.XmlType: 
					// (DbType)CURSOR is DbType.String, so Long, NVarchar2, Varchar2 and XmlType
					// all report String.
					return (DbType)CURSOR;
		
				case BrisaniaDbType.LongRaw:
				case BrisaniaDbType.Raw:
					return DbType.Binary;
		
				case BrisaniaDbType.TimeStamp:
				case BrisaniaDbType.TimeStampLTZ:
				case BrisaniaDbType.TimeStampTZ:
					return DbType.DateTime;
		
				default:
					// Enum values with no case throw INTERNAL_UNSUPPORTED_SQL_TYPE carrying the
					// enum's name.
					throw TbError.newSQLException(TbError.INTERNAL_UNSUPPORTED_SQL_TYPE, Convert.ToString(oracleType));
			}
		}
		
		public static bool isCharacterCategory(int dataType)
		{
			// National codes are excluded; isNationalCategory covers NCHAR and NVARCHAR.
			return dataType == CHAR || dataType == VARCHAR;
		}

		public static bool isDateCategory(int dataType)
		{
			// Timestamps with time zone, TIMESTAMP_TZ and TIMESTAMP_LTZ, are not in this category.
			return dataType == DATE || dataType == TIME ||
				dataType == TIMESTAMP;
		}

		public static bool isLobCategory(int dataType)
		{
			return dataType == CLOB || dataType == BLOB ||
				dataType == NCLOB;
		}

		public static bool isLocatorCategory(int dataType)
		{
			// The LOB codes plus LONG and LONGRAW, so this equals isLobCategory or isLongCategory.
			return dataType == CLOB || dataType == BLOB ||
				dataType == NCLOB || dataType == LONG || dataType == LONGRAW;
		}

		public static bool isLongCategory(int dataType)
		{
			return dataType == LONG || dataType == LONGRAW;
		}

		public static bool isNationalCategory(int dataType)
		{
			return dataType == NCHAR || dataType == NVARCHAR;
		}

		public static bool isNumberCategory(int dataType)
		{
			return dataType == NUMBER;
		}

		public static bool isUDTCategory(int dataType)
		{
			// Covers the internal OBJECT code together with the four composite codes from the
			// communication list.
			return dataType == OBJECT || dataType == RECORD ||
				dataType == VARRAY || dataType == TABLE || dataType == IDX_BY_TBL;
		}

		/*
		Geometry     : BRISANIA GIS Type
		XmlType      : BRISANIA XML Type
		BFile          : BRISANIA OS_FILE Type
		Ref            : BRISANIA REF Type
		*/
		public static String getDBTypeName(int dataType)
		{
			// Names a code with precision and scale 0; for NUMBER that means mapNumberType(0, 0),
			// which gives Decimal when TbTypeMapper is not valid, and a BLOB or CLOB is never
			// named Geometry or XmlType.
			return getDBTypeName(dataType, 0, 0);
		}

		/// <summary>
		/// Precision serves as a subtype marker for BLOB and CLOB besides its numeric meaning for
		/// NUMBER.
		/// </summary>
		public static String getDBTypeName(int dataType, int precision, int scale)
		{		
			switch (dataType)
			{		
				case CHAR:
					return "Char";
					
				case VARCHAR:
					return "Varchar2";
					
				case NUMBER:
					switch (mapNumberType(precision, scale))
					{
						case DbType.Boolean:	return "Boolean";
						case DbType.Byte:		return "Byte";
						case (DbType)LONG:		return "Int16";
						case (DbType)LONGRAW:	return "Int32";
						case (DbType)BLOB:		return "Int64";
						// ROWID here is mapNumberType's Single, named Float.
						case (DbType)ROWID:		return "Float";
						case DbType.Double:		return "Double";
						case DbType.Decimal:	return "Decimal";
						default:				throw TbError.newSQLException(TbError.INTERNAL_UNSUPPORTED_DATA_TYPE, Convert.ToString(dataType));
					}		
					
				case DATE:
					return "Date";
					
				case TIME:
				case TIMESTAMP:
					return "TimeStamp";
				
				case TIMESTAMP_TZ:
					return "TimeStampTZ";
				
				case TIMESTAMP_LTZ:
					return "TimeStampLTZ";
				 
				case ITV_YTM:
					return "IntervalYM";			
				 
				case ITV_DTS:
					return "IntervalDS";
					 
				case RAW: 
					return "Raw";
					
				case BLOB:
					// Precision 1, the LGEOMETRY value, marks a geometry column held as BLOB.
					if (1 == precision) 
						return "Geometry";
					else
						return "Blob";
					
				case CLOB:
					// Precision 2, the LXML value, marks an XML column held as CLOB.
					if (2 == precision) 
						return "XmlType";
					else
						return "Clob";
					
				case BFILE: 
					return "BFile";
					
				case LONG: 
					return "Long";
					
				case LONGRAW: 
					return "LongRaw";
					
				case ROWID: 
					return "RowID";
					
				case NCHAR: 
					return "NChar";
					
				case NVARCHAR:
					return "NVarchar2";
					
				case NCLOB:
					return "NClob";
					
				case BIN_DOUBLE:
					return "BinaryDouble";
					
				case BIN_FLOAT:
					return "BinaryFloat";
					
				case CURSOR:
					return "Cursor";
					
				case VARRAY:
					return "Varray";
					
				// RECORD and OBJECT share the name Struct.
				case RECORD:
					return "Struct";
					
				case OBJECT:
					return "Struct";
					
				case TABLE:
					return "Table";
					
				default:
					// Codes such as NONE, BOOLEAN, UNKNOWN or IDX_BY_TBL have no name and throw.
					throw TbError.newSQLException(TbError.INTERNAL_UNSUPPORTED_DATA_TYPE, Convert.ToString(dataType));
			}
		}
		
		/// <summary>
		/// Maps a column code plus precision and scale to the driver enum; NUMBER again goes
		/// through mapNumberType, so NUMBER(12,0) without a valid mapper gives Int64.
		/// </summary>
		public static BrisaniaDbType getBrisaniaDBType(int dataType, int precision, int scale)
		{
			switch (dataType)
			{
				case CHAR:
					return BrisaniaDbType.Char;
					
				case VARCHAR:
					return BrisaniaDbType.Varchar2;
					
				case NUMBER:
					switch (mapNumberType(precision, scale))
					{
						case DbType.Boolean:	return BrisaniaDbType.Boolean;
						case DbType.Byte:	return BrisaniaDbType.Byte;
						case (DbType)LONG:	return BrisaniaDbType.Int16;
						case (DbType)LONGRAW:	return BrisaniaDbType.Int32;
						case (DbType)BLOB:	return BrisaniaDbType.Int64;
						case (DbType)ROWID:	return BrisaniaDbType.Single;
						case DbType.Double:	return BrisaniaDbType.Double;
						case DbType.Decimal:	return BrisaniaDbType.Decimal;
						default:				throw TbError.newSQLException(TbError.INTERNAL_UNSUPPORTED_DATA_TYPE, Convert.ToString(dataType));
					}		
					
				case DATE:
					return BrisaniaDbType.Date;
					
				case TIME:
				case TIMESTAMP:
					return BrisaniaDbType.TimeStamp;

				case TIMESTAMP_TZ:
					return BrisaniaDbType.TimeStampTZ;

				case TIMESTAMP_LTZ:
					return BrisaniaDbType.TimeStampLTZ;
				 
				case ITV_YTM:
					return BrisaniaDbType.IntervalYM;			
				 
				case ITV_DTS:
					return BrisaniaDbType.IntervalDS;
					 
				case RAW:
					return BrisaniaDbType.Raw;
					
				// Unlike getDBTypeName, BLOB ignores the precision marker, so precision 1 still
				// gives Blob.
				case BLOB:
					return BrisaniaDbType.Blob;
					
				case CLOB:
					// Precision 2, the LXML value, turns a CLOB into XmlType, matching
					// getDBTypeName.
					if (2 == precision) 
						return BrisaniaDbType.XmlType;
					else
						return BrisaniaDbType.Clob;
					
				case LONG:
					return BrisaniaDbType.Long;
					
				case LONGRAW:
					return BrisaniaDbType.LongRaw;
					
				case ROWID:
					// ROWID values are reported as Varchar2.
					return BrisaniaDbType.Varchar2;
					
				case NCHAR:
					return BrisaniaDbType.NChar;
					
				case NVARCHAR:
					return BrisaniaDbType.NVarchar2;
					
				case NCLOB:
					return BrisaniaDbType.NClob;
					
				case BIN_DOUBLE:
					return BrisaniaDbType.BinaryDouble;
					
				case BIN_FLOAT:
					return BrisaniaDbType.BinaryFloat;
					
				case CURSOR:
					return BrisaniaDbType.RefCursor;
					
				case VARRAY:
				case TABLE:
					// VARRAY and TABLE both map to Array, the reverse of getTypes sending an Array
					// declaration as TABLE.
					return BrisaniaDbType.Array;

				case RECORD:
				case OBJECT:
					return BrisaniaDbType.Object;
					
				case UNKNOWN:
					// UNKNOWN is read as Raw bytes.
					return BrisaniaDbType.Raw;
					
				default:
					// NONE, BFILE, BOOLEAN, PLS_INT, BIN_INT and IDX_BY_TBL have no case and throw
					// with the code as text.
					throw TbError.newSQLException(TbError.INTERNAL_UNSUPPORTED_DATA_TYPE, Convert.ToString(dataType));
			}
		}
	}
}
