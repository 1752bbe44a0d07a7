/*
 * Converts between .NET values and the byte layouts the database server uses for bind values and
 * column data. Binding goes through the castFrom methods: each switches on the server type code
 * and hands off to a from writer, which fills a caller-supplied buffer at an offset and returns
 * the byte count. Reading goes through the to methods, which take an object (normally a byte
 * array) plus offset, length and type code. Character data passes through two CharsetMapper
 * instances, one for the database charset and one for the national charset, and setCharset
 * replaces both. Object and collection values are decoded by toStruct and toArray, which recurse
 * into each other and into toObject, while buildColumnMetadata prepares result-set columns.
 */
using System;
using System.Collections.Generic;

using Brisania.DataAccess.Client;
using Brisania.DataAccess.Types;

using ixnefen.err;
using ixnefen.msg;
using ixnefen.data.lob;
using ixnefen.data.charset;
using ixnefen.rset;
using ixnefen.util;

namespace ixnefen.data
{
	/// <summary>
	/// Holds per-connection state: the connection used for LOB, LONG and descriptor lookups, plus
	/// the two charset mappers. Nothing in it is tied to a single column, so one instance serves
	/// every value converted on that connection.
	/// </summary>
	public class DataTypeConverter
	{
        /// <summary>
        /// Reads the current charsetMapper, so the value changes once setCharset installs a
        /// different database charset.
        /// </summary>
        virtual public int MaxBytesPerChar
		{
			get
			{
				return charsetMapper.MaxBytesPerChar;
			}
		}
		/// <summary>
		/// Reads nCharsetMapper, which stays null until setCharset runs, so reading this before
		/// then fails.
		/// </summary>
		virtual public int MaxBytesPerNChar
		{
			get
			{
				return nCharsetMapper.MaxBytesPerChar;
			}
		}
		/// <summary>
		/// Fixed at 2 because charsToFixedBytes and fixedBytesToChars store each UTF-16 code unit
		/// as exactly two bytes.
		/// </summary>
		virtual public int UCS2MaxBytesPerChar
		{
			get
			{
				return 2;
			}
		}

        /// <summary>
        /// Leading flag byte of an inline object image. toStruct treats any other first byte as a
        /// LOB locator when enough bytes follow.
        /// </summary>
        public const sbyte RPCOL_UDT_OBJ = unchecked((sbyte)0x84);
        /// <summary>
        /// Leading flag byte of an inline collection image. toArray also expects RPCOL_UDT_ROOT in
        /// the byte after it.
        /// </summary>
        public const sbyte RPCOL_UDT_COLL = unchecked((sbyte)0x88);
        /// <summary>
        /// Four-byte marker that toStruct steps over when it directly follows the root or subtype
        /// byte.
        /// </summary>
        public static readonly sbyte[] RPCOL_UDT_NOT_FINAL = {unchecked((sbyte)0xfe), 0x00, 0x00, 0x00};
        /// <summary>
        /// Second header byte of an object. Root means the caller's descriptor describes the value.
        /// Subtype means a type identifier follows, and a new descriptor is created from it.
        /// </summary>
        public const sbyte RPCOL_UDT_ROOT = 0x01;
        public const sbyte RPCOL_UDT_SUBTYPE = 0x02;
        public const int RPCOL_UDT_MIN_SIZE = 3;
        /// <summary>
        /// Attribute flag for a null object. One count byte follows, and toStruct uses it as the
        /// number of nested final object levels it may open before storing the null.
        /// </summary>
        public const sbyte RPCOL_NULLOBJ_W_DEPTH = unchecked((sbyte)0xfc);
        /// <summary>
        /// Attribute flag for a null object with no extra byte. toStruct leaves reslen at 0 for it,
        /// so the attribute gets whatever a zero-length decode returns.
        /// </summary>
        public const sbyte RPCOL_NULLOBJ = unchecked((sbyte)0xfd);
        public const int COLLECTION_META_LENGTH = 40;

        /* rpcol length byte: up to 250 the length itself, 254 announces a 2 byte length */
        public const int RPCOL_INFO_TINYLEN = 250;
        /// <summary>
        /// toStruct and toArray compare against the literals 250 and 0xfe, and also 0xfb, which
        /// announces a four-byte length. Any other prefix byte above 250 is rejected.
        /// </summary>
        public const sbyte RPCOL_DATASIZE_INFO_CODE_UB2 = unchecked((sbyte)254);

        /* bytes asked for by one LONG_READ */
        public const int LONG_BUFFER_SIZE = 32 * 1024;
		public const int STRUCT_META_LENGTH = 40;

		/// <summary>
		/// Prefixes for descriptor cache keys. toStruct prepends /O to an attribute OID when asking
		/// the connection for a cached descriptor during the nested-object descent.
		/// </summary>
		public const string _DESC_OID_PREFIX = "/O";
		public const string _DESC_TOBJ_ID_PREFIX = "/T";
		public const string _DESC_VERSION_NO_PREFIX = "/V";

        /// <summary>
        /// Server type codes. Every switch in this class compares svrType or dataType against
        /// these. A code missing from a switch falls to its default branch, which in most methods
        /// throws.
        /// </summary>
        private const int TYPE_NUMBER = 1;
        private const int TYPE_CHAR = 2;
        private const int TYPE_VARCHAR = 3;
        private const int TYPE_RAW = 4;
        private const int TYPE_DATE = 5;
        private const int TYPE_TIME = 6;
        private const int TYPE_TIMESTAMP = 7;
        private const int TYPE_INTERVAL_YM = 8;
        private const int TYPE_INTERVAL_DS = 9;
        private const int TYPE_LONG = 10;
        private const int TYPE_LONGRAW = 11;
        private const int TYPE_BLOB = 12;
        private const int TYPE_CLOB = 13;
        private const int TYPE_ROWID = 15;
        private const int TYPE_ARRAY = 16;
        private const int TYPE_NCHAR = 18;
        private const int TYPE_NVARCHAR = 19;
        private const int TYPE_NCLOB = 20;
        private const int TYPE_TIMESTAMP_TZ = 21;
        private const int TYPE_TIMESTAMP_LTZ = 22;
        private const int TYPE_BINARY_FLOAT = 23;
        private const int TYPE_BINARY_DOUBLE = 24;
        private const int TYPE_OPAQUE = 28;
        private const int TYPE_VARRAY = 29;
        private const int TYPE_TABLE = 30;
        private const int TYPE_TABLE_PARTITIONED = 31;
        private const int TYPE_NAMEDTYPE = 32;

		/// <summary>
		/// Connection used to build LOB objects, read LONG data and resolve type descriptors. It is
		/// also the lock object around LONG reads.
		/// </summary>
		private BrisaniaConnection conn = null;
		/// <summary>
		/// Database charset mapper. The constructor installs one built from Charset.getName(2), and
		/// setCharset replaces it.
		/// </summary>
		private CharsetMapper charsetMapper = null;
		/// <summary>
		/// National charset mapper. It is null until setCharset, so every national conversion
		/// (NCHAR, NVARCHAR, NCLOB) depends on setCharset having run first.
		/// </summary>
		private CharsetMapper nCharsetMapper = null;
        
        /// <summary>
        /// Only the database charset mapper is ready after construction. National character data
        /// needs a later setCharset call.
        /// </summary>
        public DataTypeConverter(BrisaniaConnection conn)
        {
            if (Debug.TRACE)
            {
            	Debug.logMethod(this.GetType().Name, System.Reflection.MethodInfo.GetCurrentMethod().Name, conn);
            }
            charsetMapper = new CharsetMapper(Charset.getName(2));
            this.conn = conn;
        }
        
        /// <summary>
        /// Replaces both mappers from numeric charset ids, so every conversion made after this call
        /// uses the new charsets, including the MaxBytesPer properties.
        /// </summary>
        public virtual void  setCharset(int charset, int nCharset)
        {
            charsetMapper = new CharsetMapper(charset);
            nCharsetMapper = new CharsetMapper(nCharset);
        }
        
        /// <summary>
        /// Decodes database-charset bytes into a char array. Whatever CharsetMapper.bytesToChars
        /// returns is passed back, and toChars returns it as its count.
        /// </summary>
        internal int bytesToChars(sbyte[] srcBytes, int srcStart, int srcLen, char[] destChars, int destStart, int destLen)
        {
            return charsetMapper.bytesToChars(srcBytes, srcStart, srcLen, destChars, destStart, destLen, false);
        }
        
        /// <summary>
        /// National counterpart of bytesToChars, used by toChars for NCHAR and NVARCHAR. It needs
        /// setCharset to have run.
        /// </summary>
        internal int bytesToNChars(sbyte[] srcBytes, int srcStart, int srcLen, char[] destChars, int destStart, int destLen)
        {
            return nCharsetMapper.bytesToChars(srcBytes, srcStart, srcLen, destChars, destStart, destLen, false);
        }

        /// <summary>
        /// Every castFrom method writes data into buf starting at offset and returns the number of
        /// bytes written. svrType picks the encoding, and an unsupported type raises
        /// INTERNAL_UNSUPPORTED_DATA_TYPE with the type name. The string cases write the decimal's
        /// ToString text, so 12.50m becomes the characters 12.50. NUMBER goes through
        /// fromBigDecimal.
        /// </summary>
        public int castFromDecimal(sbyte[] buf, int offset, decimal data, int svrType)
        {
            switch (svrType)
            {
                case TYPE_CHAR:
                case TYPE_VARCHAR:
                case TYPE_LONG:
                    return fromString(buf, offset, data.ToString());

                case TYPE_NCHAR:
                case TYPE_NVARCHAR:
                    return fromNString(buf, offset, data.ToString());

                case TYPE_NUMBER:
                    return fromBigDecimal(buf, offset, data);
                default:
                    throw TbError.newSQLException(TbError.INTERNAL_UNSUPPORTED_DATA_TYPE, DataType.getDBTypeName(svrType));
            }
        }

        /// <summary>
        /// Booleans become 1 or 0: an integer NUMBER, or the one-character strings "1" and "0" in
        /// either charset.
        /// </summary>
        public int castFromBoolean(sbyte[] buf, int offset, bool data, int svrType)
        {
            switch (svrType)
            {
                case TYPE_NUMBER:
                    return fromInt(buf, offset, (data == true) ? 1 : 0);

                case TYPE_CHAR:
                case TYPE_VARCHAR:
                    return fromString(buf, offset, (data == true) ? "1" : "0");

                case TYPE_NCHAR:
                case TYPE_NVARCHAR:
                    return fromNString(buf, offset, (data == true) ? "1" : "0");
                default:
                    throw TbError.newSQLException(TbError.INTERNAL_UNSUPPORTED_DATA_TYPE, DataType.getDBTypeName(svrType));
            }
        }

        /// <summary>
        /// Only NUMBER accepts a single signed byte, which is widened to int for fromInt.
        /// </summary>
        public int castFromByte(sbyte[] buf, int offset, sbyte data, int svrType)
        {
            switch (svrType)
            {
                case TYPE_NUMBER:
                    return fromInt(buf, offset, data);
                default:
                    throw TbError.newSQLException(TbError.INTERNAL_UNSUPPORTED_DATA_TYPE, DataType.getDBTypeName(svrType));
            }
        }

        /// <summary>
        /// RAW and BLOB take the bytes unchanged and report data.Length. Array.Copy throws if buf
        /// has fewer than data.Length bytes after offset.
        /// </summary>
        public int castFromBytes(sbyte[] buf, int offset, sbyte[] data, int svrType)
        {
            switch (svrType)
            {
                case TYPE_RAW:
                case TYPE_BLOB:
                    Array.Copy(data, 0, buf, offset, data.Length);
                    return data.Length;

                default:
                    throw TbError.newSQLException(TbError.INTERNAL_UNSUPPORTED_DATA_TYPE, DataType.getDBTypeName(svrType));
            }
        }

        /// <summary>
        /// Wraps the TimeSpan in BrisaniaIntervalDS, so the target must be INTERVAL_DS or
        /// castFromTbIntervalDts throws.
        /// </summary>
        public int castFromTimeSpan(sbyte[] buf, int offset, TimeSpan data, int svrType)
        {
            BrisaniaIntervalDS tbIntervalDts = new BrisaniaIntervalDS(data);

            return castFromTbIntervalDts(buf, offset, tbIntervalDts, svrType);
        }

        /// <summary>
        /// DATE and TIME use fromDate's 8-byte layout, which keeps whole seconds only. TIMESTAMP,
        /// TIMESTAMP_TZ and TIMESTAMP_LTZ first wrap the value in the matching Brisania type and
        /// then write the 12- or 17-byte layouts. String targets get DateTime.ToString's default
        /// text.
        /// </summary>
        public int castFromDateTime(sbyte[] buf, int offset, DateTime data, int svrType)
        {
            switch (svrType)
            {
                case TYPE_CHAR:
                case TYPE_VARCHAR:
                case TYPE_LONG:
                    return fromString(buf, offset, data.ToString());

                case TYPE_NCHAR:
                case TYPE_NVARCHAR:
                    return fromNString(buf, offset, data.ToString());

                case TYPE_DATE:
                case TYPE_TIME:
                    return fromDate(buf, offset, data);

                case TYPE_TIMESTAMP:
                    BrisaniaTimeStamp tbTimestampValue = new BrisaniaTimeStamp(data);
                    return fromTimeStamp(buf, offset, tbTimestampValue);

                case TYPE_TIMESTAMP_TZ:
                    BrisaniaTimeStampTZ tbTimestamptzValue = new BrisaniaTimeStampTZ(data);
                    return fromTimeStampTZ(buf, offset, tbTimestamptzValue);

                case TYPE_TIMESTAMP_LTZ:
                    BrisaniaTimeStampLTZ tbTimestampltzValue = new BrisaniaTimeStampLTZ(data);
                    return fromTimeStampLTZ(buf, offset, tbTimestampltzValue);

                default:

                    throw TbError.newSQLException(TbError.INTERNAL_UNSUPPORTED_DATA_TYPE, DataType.getDBTypeName(svrType));
            }
        }

        /// <summary>
        /// NUMBER goes through the double's string form. BINARY_DOUBLE goes through the 8-byte bit
        /// encoding in convertDouble2Bytes.
        /// </summary>
        public int castFromDouble(sbyte[] buf, int offset, double data, int svrType)
        {
            switch (svrType)
            {
                case TYPE_CHAR:
                case TYPE_VARCHAR:
                case TYPE_LONG:
                    return fromString(buf, offset, data.ToString());

                case TYPE_NCHAR:
                case TYPE_NVARCHAR:
                    return fromNString(buf, offset, data.ToString());

                case TYPE_NUMBER:
                    return fromDouble(buf, offset, data);
                case TYPE_BINARY_DOUBLE:
                    return fromBinaryDouble(buf, offset, data);

                default:
                    throw TbError.newSQLException(TbError.INTERNAL_UNSUPPORTED_DATA_TYPE, DataType.getDBTypeName(svrType));
            }
        }

        /// <summary>
        /// NUMBER goes through the float's string form. BINARY_FLOAT goes through the 4-byte bit
        /// encoding in convertFloat2Bytes.
        /// </summary>
        public int castFromFloat(sbyte[] buf, int offset, float data, int svrType)
        {
            switch (svrType)
            {
                case TYPE_CHAR:
                case TYPE_VARCHAR:
                case TYPE_LONG:
                    return fromString(buf, offset, data.ToString());

                case TYPE_NCHAR:
                case TYPE_NVARCHAR:
                    return fromNString(buf, offset, data.ToString());

                case TYPE_NUMBER:
                    return fromFloat(buf, offset, data);
                case TYPE_BINARY_FLOAT:
                    return fromBinaryFloat(buf, offset, data);

                default:
                    throw TbError.newSQLException(TbError.INTERNAL_UNSUPPORTED_DATA_TYPE, DataType.getDBTypeName(svrType));
            }
        }

        public int castFromInt(sbyte[] buf, int offset, int data, int svrType)
        {
            switch (svrType)
            {
                case TYPE_CHAR:
                case TYPE_VARCHAR:
                case TYPE_LONG:
                    return fromString(buf, offset, data.ToString());


                case TYPE_NCHAR:
                case TYPE_NVARCHAR:
                    return fromNString(buf, offset, data.ToString());

                case TYPE_NUMBER:
                    return fromInt(buf, offset, data);

                default:
                    throw TbError.newSQLException(TbError.INTERNAL_UNSUPPORTED_DATA_TYPE, DataType.getDBTypeName(svrType));
            }
        }

        /// <summary>
        /// For INTERVAL_YM the long becomes the constructor argument of BrisaniaIntervalYM, and
        /// castFromTbIntervalYtm writes the 5-byte interval layout from it.
        /// </summary>
        public int castFromLong(sbyte[] buf, int offset, long data, int svrType)
        {
            switch (svrType)
            {
                case TYPE_CHAR:
                case TYPE_VARCHAR:
                case TYPE_LONG:
                    return fromString(buf, offset, data.ToString());

                case TYPE_NCHAR:
                case TYPE_NVARCHAR:
                    return fromNString(buf, offset, data.ToString());

                case TYPE_NUMBER:
                    return fromLong(buf, offset, data);

                case TYPE_INTERVAL_YM:
                    BrisaniaIntervalYM tbIntervalYtmValue = new BrisaniaIntervalYM(data);
                    return castFromTbIntervalYtm(buf, offset, tbIntervalYtmValue, svrType);

                default:
                    throw TbError.newSQLException(TbError.INTERNAL_UNSUPPORTED_DATA_TYPE, DataType.getDBTypeName(svrType));

            }
        }

        /// <summary>
        /// CLOB text is written as two bytes per UTF-16 unit into all the space left in buf, while
        /// NCLOB uses the national charset. For CLOB, "AB" becomes 00 41 00 42 and returns 4.
        /// </summary>
        public int castFromString(sbyte[] buf, int offset, string data, int svrType)
        {
            switch (svrType)
            {
                case TYPE_CHAR:
                case TYPE_VARCHAR:
                case TYPE_LONG:
                    return fromString(buf, offset, data);

                case TYPE_NCHAR:
                case TYPE_NVARCHAR:
                    return fromNString(buf, offset, data);

                case TYPE_CLOB:
                    char[] tempBuf = data.ToCharArray();
                    // The bound passed is buf.Length - offset, so charsToFixedBytes throws once
                    // the characters need more room than the buffer has left.
                    return charsToFixedBytes(tempBuf, 0, data.Length, buf, offset, buf.Length - offset);

                case TYPE_NCLOB:
                    return getDBEncodedNBytes(buf, offset, data);

                default:
                    throw TbError.newSQLException(TbError.INTERNAL_UNSUPPORTED_DATA_TYPE, DataType.getDBTypeName(svrType));
            }
        }

        /// <summary>
        /// The typed castFrom methods each accept exactly one server type and throw for any other.
        /// </summary>
        public int castFromTimestamp(sbyte[] buf, int offset, BrisaniaTimeStamp data, int svrType)
        {
            if (svrType == TYPE_TIMESTAMP)
                return fromTimeStamp(buf, offset, data);
            throw TbError.newSQLException(TbError.INTERNAL_UNSUPPORTED_DATA_TYPE, DataType.getDBTypeName(svrType));
        }

        public int castFromTimestampTZ(sbyte[] buf, int offset, BrisaniaTimeStampTZ data, int svrType)
        {
            if (svrType == TYPE_TIMESTAMP_TZ)
                return fromTimeStampTZ(buf, offset, data);
            throw TbError.newSQLException(TbError.INTERNAL_UNSUPPORTED_DATA_TYPE, DataType.getDBTypeName(svrType));
        }

        public int castFromTimestampLTZ(sbyte[] buf, int offset, BrisaniaTimeStampLTZ data, int svrType)
        {
            if (svrType == TYPE_TIMESTAMP_LTZ)
                return fromTimeStampLTZ(buf, offset, data);
            throw TbError.newSQLException(TbError.INTERNAL_UNSUPPORTED_DATA_TYPE, DataType.getDBTypeName(svrType));
        }

        public int castFromTbIntervalYtm(sbyte[] buf, int offset, BrisaniaIntervalYM data, int svrType)
        {
            if (svrType == TYPE_INTERVAL_YM)
                return fromIntervalYtm(buf, offset, data);
            throw TbError.newSQLException(TbError.INTERNAL_UNSUPPORTED_DATA_TYPE, DataType.getDBTypeName(svrType));
        }

        public int castFromTbIntervalDts(sbyte[] buf, int offset, BrisaniaIntervalDS data, int svrType)
        {
            if (svrType == TYPE_INTERVAL_DS)
                return fromIntervalDts(buf, offset, data);
            throw TbError.newSQLException(TbError.INTERNAL_UNSUPPORTED_DATA_TYPE, DataType.getDBTypeName(svrType));
        }

		// ===========================
		// Internal Conversion Method 
		// ===========================

		public virtual string getDBDecodedString(sbyte[] bytes, int offset, int length)
		{
			// Used by toString, toBoolean, toDate and toTimeStamp to decode CHAR and VARCHAR
			// bytes.
			return charsetMapper.bytesToString(bytes, offset, length, false);
		}

		/// <summary>
		/// Decodes NCHAR, NVARCHAR and similar bytes with the national mapper, which must already
		/// exist.
		/// </summary>
		private string getDBDecodedNString(sbyte[] bytes, int offset, int length)
		{
			return nCharsetMapper.bytesToString(bytes, offset, length, false);
		}
        
		/// <summary>
		/// Encodes msg into buffer at offset and returns the mapper's byte count. fromString
		/// reaches the caller's buffer through this overload.
		/// </summary>
		private int getDBEncodedBytes(sbyte[] buffer, int offset, string msg)
		{
			return charsetMapper.stringToBytes(buffer, offset, msg);
		}
		public virtual sbyte[] getDBEncodedBytes(string msg)
		{
			return charsetMapper.stringToBytes(msg);
		}

		/// <summary>
		/// Buffer-writing national encoder shared by fromNString and the NCLOB branch of
		/// castFromString.
		/// </summary>
		private int getDBEncodedNBytes(sbyte[] buf, int offset, string msg)
		{
            return nCharsetMapper.stringToBytes(buf, offset, msg);
		}

		private sbyte[] getDBEncodedNBytes(string msg)
		{
            return nCharsetMapper.stringToBytes(msg);
		}

		/// <summary>
		/// Both position helpers use the database charset mapper, never the national one.
		/// </summary>
		public virtual int getEndingBytePos(sbyte[] srcBytes, int offset) 
		{
			return charsetMapper.getEndingBytePos(srcBytes, offset);
		}

		public virtual int getLeadingBytePos(sbyte[] srcBytes, int offset) 
		{
			return charsetMapper.getLeadingBytePos(srcBytes, offset);
		}

        /// <summary>
        /// Reads pairs of bytes as one UTF-16 code unit, high byte first, and returns the number of
        /// chars written. An odd srcLen throws before anything is written. Running out of
        /// destination space throws with the positions in the message. Example: bytes 00 41 00 E9
        /// give 'A' and 'é' and return 2.
        /// </summary>
        public virtual int fixedBytesToChars(sbyte[] src, int srcOff, int srcLen, char[] dest, int destOff, int destLen)
        {
            int destPos = destOff;

            if (srcLen % 2 != 0)
            {
    			throw TbError.newSQLException(TbError.INTERNAL_FAIL_CHARSET_CONVERSION_INVALID_UCS2_ARRAY, srcLen);
            }

            for (int i = srcOff; i < srcOff + srcLen; i += 2)
            {
                if (destPos >= (destOff + destLen))
                {
    				throw TbError.newSQLException(TbError.INTERNAL_FAIL_CHARSET_CONVERSION_CONVERSION_OVERFLOW, destPos.ToString() + " >= " + destOff.ToString() + " + " + destLen.ToString());
                }

                // The masks undo sign extension of the sbyte values, so a high byte of -1
                // contributes 0xFF00 instead of a negative number.
                dest[destPos++] = (char)( ((short) ((src[i] << 8) & 0xFF00)) + (short)  (src[i + 1] & 0xFF) );
            }

            return destPos - destOff;
        }

        /// <summary>
        /// NUMBER encoding for a decimal goes through its string form and TbNumber.fromString,
        /// whose return value is the byte count.
        /// </summary>
        public virtual int fromBigDecimal(sbyte[] buf, int offset, decimal x)
        {
            if (Debug.TRACE)
            {
				Debug.logMethod("DataTypeConverter.fromBigDecimal", x.ToString());
            }

            return TbNumber.fromString(buf, offset, x.ToString());
        }

        /// <summary>
        /// Same route for a double: the text produced by ToString, such as "1.5" for 1.5, is what
        /// TbNumber encodes.
        /// </summary>
        public virtual int fromDouble(sbyte[] buf, int offset, double x)
        {
            if (Debug.TRACE)
			{
				Debug.logMethod("DataTypeConverter.fromDouble", x.ToString());
			}

            return TbNumber.fromString(buf, offset, x.ToString());
		}
        
        /// <summary>
        /// The array-returning overloads let TbNumber size the result instead of writing into a
        /// caller's buffer.
        /// </summary>
        private sbyte[] fromDouble(double x)
        {
            if (Debug.TRACE)
	        {
		        Debug.logMethod("DataTypeConverter.fromDouble", x.ToString());
	        }

			return TbNumber.fromString(x.ToString());
        }

        public virtual int fromFloat(sbyte[] buf, int offset, float x)
        {
            if (Debug.TRACE)
            {
                Debug.logMethod("DataTypeConverter.fromFloat", x.ToString());
            }

            return TbNumber.fromString(buf, offset, x.ToString());
        }
        
        private sbyte[] fromFloat(float x)
        {
            if (Debug.TRACE)
            {
                Debug.logMethod("DataTypeConverter.fromFloat", x.ToString());
            }

			return TbNumber.fromString(x.ToString());
        }

        /// <summary>
        /// Integers skip the string step and use TbNumber.fromInteger directly.
        /// </summary>
        public virtual int fromInt(sbyte[] buf, int offset, int x)
        {
            if (Debug.TRACE)
            {
                Debug.logMethod("DataTypeConverter.fromInt", Convert.ToString(x));
            }

            return TbNumber.fromInteger(buf, offset, x);
        }
        
        private sbyte[] fromInt(int x)
        {
            if (Debug.TRACE)
            {
				Debug.logMethod("DataTypeConverter.fromInt", Convert.ToString(x));
            }
            
            return TbNumber.fromInteger(x);
        }

        /// <summary>
        /// Longs also bypass the string form and go straight to TbNumber.fromLong.
        /// </summary>
        public virtual int fromLong(sbyte[] buf, int offset, long x)
        {
            if (Debug.TRACE)
            {
				Debug.logMethod("DataTypeConverter.fromLong", Convert.ToString(x));
            }

            return TbNumber.fromLong(buf, offset, x);
        }
        
        private sbyte[] fromLong(long x)
        {
            if (Debug.TRACE)
            {
   				Debug.logMethod("DataTypeConverter.fromLong", Convert.ToString(x));
           }

            return TbNumber.fromLong(x);
        }
        
        /// <summary>
        /// Every NCHAR and NVARCHAR branch of the castFrom methods ends here. The method only adds
        /// tracing around the national encoder.
        /// </summary>
        public virtual int fromNString(sbyte[] buf, int offset, string x)
        {
            if (Debug.TRACE)
            {
				Debug.logMethod("DataTypeConverter.fromNString", x);
            }

			return getDBEncodedNBytes(buf, offset, x);
        }

        private sbyte[] fromNString(string x)
        {
            if (Debug.TRACE)
            {
                Debug.logMethod("DataTypeConverter.fromNString", x);
            }

			return getDBEncodedNBytes(x);
        }
        
        /// <summary>
        /// Every CHAR, VARCHAR and LONG branch of the castFrom methods ends here, writing
        /// database-charset bytes.
        /// </summary>
        public virtual int fromString(sbyte[] buffer, int offset, string x)
        {
            if (Debug.TRACE)
            {
                Debug.logMethod("DataTypeConverter.fromString", x);
            }

			return getDBEncodedBytes(buffer, offset, x);
        }
        
        public virtual sbyte[] fromString(string x)
        {
            if (Debug.TRACE)
            {
                Debug.logMethod("DataTypeConverter.fromString", x);
            }

			return getDBEncodedBytes(x);
        }

		/// <summary>
		/// Writes 5 bytes: four from Years plus the 2^30 bias through TbCommon.int2Bytes, then
		/// Months plus 11 in one byte. For 2 years 3 months that is 1073741826 followed by 14.
		/// toIntervalYtm reverses both steps when reading.
		/// </summary>
		public virtual int fromIntervalYtm(sbyte[] buf, int offset, BrisaniaIntervalYM x)
		{
            sbyte[] bytesIntervalYtm = null;
			int bias = 1073741824; // 2^30 in Brisania server

            if (Debug.TRACE)
            {
                Debug.logMethod("DataTypeConverter.fromTbIntervalYtm", x);
            }

            if (bytesIntervalYtm == null)
            {
                bytesIntervalYtm = new sbyte[5];
            }

			int year = x.Years;
			int month = x.Months;

			TbCommon.int2Bytes(year + bias, bytesIntervalYtm, 0, 4);

			// For months between -11 and 11 the stored byte runs from 0 to 22. For example -3
			// stores 8.
			month += 11;
			bytesIntervalYtm[4] = (sbyte) month;

			Array.Copy(bytesIntervalYtm, 0, buf, offset, 5);

            return 5;
		}

        /// <summary>
        /// Writes three biased 4-byte fields: days, then hours, minutes and seconds folded into one
        /// second count, then nanoseconds. For 1 day 2:03:04 the second field is 2*3600 + 3*60 + 4
        /// = 7384, stored as 7384 + 2^30 by getBigEndianBytesFromInt. toIntervalDts reads all three
        /// back with the bias removed.
        /// </summary>
        public virtual int fromIntervalDts(sbyte[] buf, int offset, BrisaniaIntervalDS x)
        {
            sbyte[] bytesIntervalDts = null;

            if (Debug.TRACE)
            {
                Debug.logMethod("DataTypeConverter.fromTbIntervalDts", x);
            }

            if (bytesIntervalDts == null)
            {
                bytesIntervalDts = new sbyte[12];
            }

            getBigEndianBytesFromInt(x.Days, bytesIntervalDts, 0);
            int secs = x.Hours * 3600 + x.Minutes * 60 + x.Seconds;
            getBigEndianBytesFromInt(secs, bytesIntervalDts, 4);
            getBigEndianBytesFromInt(x.Nanoseconds, bytesIntervalDts, 8);

            Array.Copy(bytesIntervalDts, 0, buf, offset, 12);

            return 12;
        }

        /// <summary>
        /// Writes the 8-byte date layout: century+100, year-in-century+100, month, day, hour,
        /// minute, second and a zero byte. Sub-second parts of x are dropped. For 2024-03-05
        /// 10:20:30 the bytes are 120, 124, 3, 5, 10, 20, 30, 0.
        /// </summary>
        public virtual int fromDate(sbyte[] buf, int offset, DateTime x)
        {
            if (Debug.TRACE)
            {
                Debug.logMethod("DataTypeConverter.fromDate", x);
            }

            // Integer division splits the year: 2024 / 100 = 20 and 2024 % 100 = 24, and each is
            // stored plus 100. toDateFromBytes recovers (120-100)*100 + (124-100) = 2024.
            buf[offset] = (sbyte)(x.Year / 100 + 100);
            buf[offset + 1] = (sbyte)(x.Year % 100 + 100);
            buf[offset + 2] = (sbyte)(x.Month);
            buf[offset + 3] = (sbyte)x.Day;
            buf[offset + 4] = (sbyte)x.Hour;
            buf[offset + 5] = (sbyte)x.Minute;
            buf[offset + 6] = (sbyte)x.Second;
            buf[offset + 7] = 0;

            return 8;
        }

        /// <summary>
        /// Rebuilds a DateTime from the fields so fromDate can write the first 8 bytes, then places
        /// Nanosecond after them. toTimestampFromBytes expects exactly this 12-byte length.
        /// </summary>
        public virtual int fromTimeStamp(sbyte[] buf, int offset, BrisaniaTimeStamp x)
        {
            if (Debug.TRACE)
            {
                Debug.logMethod("DataTypeConverter.fromTimeStamp", x);
            }

            DateTime temp = new DateTime(x.Year,x.Month,x.Day, x.Hour,x.Minute,x.Second);

            fromDate(buf, offset, temp);
            // Nanoseconds start at offset 8, directly after the zero byte that fromDate writes
            // last.
            TbCommon.int2Bytes(x.Nanosecond, buf, offset + 8, 4);

            return 12;
        }

        /// <summary>
        /// Writes the universal-time instant in the first 12 bytes. Then comes the zone from
        /// x.TimeZone parsed as a TimeSpan: hours+100, minutes and seconds in bytes 12 to 14, and a
        /// fixed two-byte code at 15, 17 bytes in all. A zone of 05:30 stores 105, 30, 0.
        /// </summary>
        public virtual int fromTimeStampTZ(sbyte[] buf, int offset, BrisaniaTimeStampTZ x)
        {
            if (Debug.TRACE)
            {
                Debug.logMethod("DataTypeConverter.fromTimestamptz", x);
            }

            fromDate(buf, offset, x.ToUniversalTime().Value);
            TbCommon.int2Bytes(x.Nanosecond, buf, offset + 8, 4);
            
            // TimeSpan.Parse throws on text it cannot read, so TimeZone must be in a form it
            // accepts, such as 05:30.
            TimeSpan tstimeZone = TimeSpan.Parse(x.TimeZone);
            int timeDifferenceInSeconds = tstimeZone.Seconds;
            int timeDifferenceInMinutes = tstimeZone.Minutes;
            int timeDifferenceInHours = tstimeZone.Hours;

            buf[offset + 12] = (sbyte)((timeDifferenceInHours & 0xFF) + 100);
            buf[offset + 13] = (sbyte)(timeDifferenceInMinutes & (byte)0xFF);
            buf[offset + 14] = (sbyte)(timeDifferenceInSeconds & (byte)0xFF);

            // toTimestampTZFromBytes applies the hour and minute bytes only when this two-byte
            // field equals ZoneInfo.TZ_ID_OFFSET.Id.
            TbCommon.int2Bytes(581, buf, offset + 15, 2);

            return 17;
        }

        /// <summary>
        /// Stores the universal-time form of x in the same 12-byte layout as TIMESTAMP.
        /// toTimestampLTZFromBytes shifts it by the machine's current UTC offset when reading.
        /// </summary>
        public virtual int fromTimeStampLTZ(sbyte[] buf, int offset, BrisaniaTimeStampLTZ x)
        {
            if (Debug.TRACE)
            {
                Debug.logMethod("DataTypeConverter.fromTimeStampLTZ", x);
            }

            fromDate(buf, offset, x.ToUniversalTime().Value);
            TbCommon.int2Bytes(x.Nanosecond, buf, offset + 8, 4);

            return 12;
        }

        public virtual int fromBinaryDouble(sbyte[] buf, int offset, double x)
        {
            if (Debug.TRACE)
            {
                Debug.logMethod("DataTypeConverter.fromBinaryDouble", Convert.ToString(x));
            }

            return convertDouble2Bytes(buf, offset, x);
        }

        public virtual int fromBinaryFloat(sbyte[] buf, int offset, float x)
        {
            if (Debug.TRACE)
            {
                Debug.logMethod("DataTypeConverter.fromBinaryFloat", Convert.ToString(x));
            }

            return convertFloat2Bytes(buf, offset, x);
        }

        /// <summary>
        /// Encodes a double in 8 bytes. NaN becomes FF F8 and six zeros, since CompareTo treats NaN
        /// as equal to NaN. Both zeros become 80 followed by zeros. Other values have their 64-bit
        /// pattern rearranged so positive ones carry the top bit and negative ones do not.
        /// </summary>
        private int convertDouble2Bytes(sbyte[] buf, int offset, double x)
        {
            int length = 8;

            if (x.CompareTo(Double.NaN) == 0)
            {
                buf[offset] = unchecked((sbyte)0xFF);
                buf[offset + 1] = unchecked((sbyte)0xF8);
                for (int i = 2; i < 8; i++)
                    buf[offset + i] = 0;
            }
            else if (x.CompareTo(-0d) == 0 || x.CompareTo(+0d) == 0)
            {
                buf[offset] = unchecked((sbyte)0x80);
                for (int i = 1; i < 8; i++)
                    buf[offset + i] = 0;
            }
            else if (x > 0d)
            {
                // Negating only sets the sign bit. For 1.0 (0x3FF0000000000000), long2Bytes
                // receives -1.0's pattern 0xBFF0000000000000.
                x = x * -1;
                TbCommon.long2Bytes(BitConverter.DoubleToInt64Bits(x), buf, offset,
                        length);
            }
            else if (x < 0d)
            {
                // Flipping every bit clears the sign bit. For -1.0 (0xBFF0000000000000),
                // long2Bytes receives 0x400FFFFFFFFFFFFF.
                TbCommon.long2Bytes(~BitConverter.DoubleToInt64Bits(x), buf, offset,
                        length);
            }
            else
            {
                TbCommon.long2Bytes(BitConverter.DoubleToInt64Bits(x), buf, offset,
                        length);
            }

            return length;
        }

        /// <summary>
        /// Same scheme in 4 bytes. NaN is FF C0 00 00 and zero is 80 00 00 00. 1.0f (0x3F800000) is
        /// written as 0xBF800000, and -1.0f as the inverted 0x407FFFFF.
        /// </summary>
        private int convertFloat2Bytes(sbyte[] buf, int offset, float x)
        {
            int length = 4;

            if (x.CompareTo(float.NaN) == 0)
            {
                buf[offset] = unchecked((sbyte)0xFF);
                buf[offset + 1] = unchecked((sbyte)0xC0);
                for (int i = 2; i < 4; i++)
                    buf[offset + i] = 0;
            }
            else if (x.CompareTo(-0f) == 0 || x.CompareTo(+0f) == 0)
            {
                buf[offset] = unchecked((sbyte)0x80);
                for (int i = 1; i < 4; i++)
                    buf[offset + i] = 0;
            }
            else if (x > 0f)
            {
                x = x * -1;
                TbCommon.int2Bytes(BitConverter.ToInt32(BitConverter.GetBytes(x), 0), buf, offset,
                        length);
            }
            else if (x < 0f)
            {
                TbCommon.int2Bytes(~BitConverter.ToInt32(BitConverter.GetBytes(x), 0), buf, offset,
                        length);
            }
            else
            {
                TbCommon.int2Bytes(BitConverter.ToInt32(BitConverter.GetBytes(x), 0), buf, offset,
                        length);
            }

            return length;
        }

        /// <summary>
        /// Zero length or null gives false. NUMBER is true when its integer value is nonzero.
        /// Character values are trimmed and are true for "t", "1" or any casing of "true", so "
        /// TRUE " is true while "T" and "yes" are false. Any other type, or an x that is not a byte
        /// array, raises MU_COVERSION_RULE_VIOLATION.
        /// </summary>
        public virtual bool toBoolean(object x, int offset, int length, int dataType)
        {
            if (Debug.TRACE)
            {
                Debug.logMethod("DataTypeConverter.toBoolean", x, Convert.ToString(offset), Convert.ToString(length), DataType.getDBTypeName(dataType));
            }

            if (length == 0 || x == null)
                return false;

            if (x is sbyte[])
            {
                sbyte[] bytes = (sbyte[])x;

                switch (dataType)
                {
                    case TYPE_NUMBER:
                        // The NUMBER is first reduced to an integer by TbNumber.toInteger, and the
                        // test is on that result.
                        return TbNumber.toInteger(bytes, offset, length) != 0;

                    case TYPE_CHAR:
                    case TYPE_VARCHAR:
                        {
                            // Trimming lets a padded value such as "1   " count as true.
                            string tempString = getDBDecodedString(bytes, offset, length).Trim();

                            if (tempString != null)
                                return (tempString.Equals("t") || tempString.Equals("1") || tempString.ToUpper().Equals("true".ToUpper()));
                            else
                                return false;
                        }

                    case TYPE_NCHAR:
                    case TYPE_NVARCHAR:
                        {
                            string tempString = getDBDecodedNString(bytes, offset, length).Trim();

                            return (tempString != null) && (tempString.Equals("t") || tempString.Equals("1") || tempString.ToUpper().Equals("true".ToUpper()));
                        }

                    default:
                        throw TbError.newSQLException(TbError.MU_COVERSION_RULE_VIOLATION, DataType.getDBTypeName(dataType));
                }
            }
            else
            {
                throw TbError.newSQLException(TbError.MU_COVERSION_RULE_VIOLATION, x.ToString());
            }
        }

        /// <summary>
        /// Zero length or null gives null, and an existing TbBlob is returned whatever dataType
        /// says. Only BLOB bytes are turned into a new TbBlob.
        /// </summary>
        public virtual TbBlob toBlob(object x, int offset, int length, int dataType)
        {
            if (Debug.TRACE)
            {
                Debug.logMethod("DataTypeConverter.toBlob", x, Convert.ToString(offset), Convert.ToString(length), DataType.getDBTypeName(dataType));
            }

            if (length == 0 || x == null)
                return null;

            if (x is TbBlob)
                return (TbBlob)x;

            if (x is sbyte[])
            {
                sbyte[] bytes = (sbyte[])x;

                switch (dataType)
                {
                    case TYPE_BLOB:
                        sbyte[] lobBytes = new sbyte[length];
                        Array.Copy(bytes, offset, lobBytes, 0, length);
                        // The copied lobBytes keep the TbBlob independent of the caller's array.
                        return new TbBlob(this.conn, lobBytes);

                    default:
                        throw TbError.newSQLException(TbError.MU_COVERSION_RULE_VIOLATION, DataType.getDBTypeName(dataType));
                }
            }
            else
            {
                throw TbError.newSQLException(TbError.MU_COVERSION_RULE_VIOLATION, x.ToString());
            }
        }

        /// <summary>
        /// A length of zero or less, or null, gives null, and an existing TbClob is returned as is.
        /// CLOB bytes become a TbClob and NCLOB bytes a TbNClob, each over its own copy of the
        /// length bytes.
        /// </summary>
        public virtual TbClobBase toClob(object x, int offset, int length, int dataType)
        {
            if (Debug.TRACE)
            {
                Debug.logMethod("DataTypeConverter.toClob", x, Convert.ToString(offset), Convert.ToString(length), DataType.getDBTypeName(dataType));
            }

            if (length <= 0 || x == null)
                return null;

            if (x is TbClob)
                return (TbClob)x;

            if (x is sbyte[])
            {
                sbyte[] bytes = (sbyte[])x;

                switch (dataType)
                {
                    case TYPE_CLOB:
                        sbyte[] lobBytes = new sbyte[length];
                        Array.Copy(bytes, offset, lobBytes, 0, length);
                        return new TbClob(this.conn, lobBytes);

                    case TYPE_NCLOB:
                        sbyte[] lobBytes2 = new sbyte[length];
                        Array.Copy(bytes, offset, lobBytes2, 0, length);
                        return new TbNClob(this.conn, lobBytes2);

                    default:
                        throw TbError.newSQLException(TbError.MU_COVERSION_RULE_VIOLATION, DataType.getDBTypeName(dataType));
                }
            }
            else
            {
                throw TbError.newSQLException(TbError.MU_COVERSION_RULE_VIOLATION, x.ToString());
            }
        }

        /// <summary>
        /// Decodes through toInt and accepts 0 to 255 only. Values such as 300 or -1 raise
        /// INTERNAL_MU_BAD_DATA_FORMAT_CORRUPTED carrying the value.
        /// </summary>
        public virtual byte toByte(object x, int offset, int length, int dataType)
        {
            if (Debug.TRACE)
            {
                Debug.logMethod("DataTypeConverter.toByte", x, Convert.ToString(offset), Convert.ToString(length), DataType.getDBTypeName(dataType));
            }

            // Types other than NUMBER fail inside toIntInternal before the range check is reached.
            int c = toInt(x, offset, length, dataType);

            if (c > 255 || c < 0)
                throw TbError.newSQLException(TbError.INTERNAL_MU_BAD_DATA_FORMAT_CORRUPTED, c);

            return (byte)c;
        }

        /// <summary>
        /// BLOB bytes are wrapped in a TbBlob and its whole content is read, so the result is the
        /// LOB data rather than the bytes passed in. CLOB and NCLOB are refused. Every other type
        /// returns a copy of the length bytes at offset.
        /// </summary>
        public virtual sbyte[] toBytes(object x, int offset, int length, int dataType)
        {
            if (Debug.TRACE)
            {
                Debug.logMethod("DataTypeConverter.toBytes", x, Convert.ToString(offset), Convert.ToString(length), DataType.getDBTypeName(dataType));
            }

            if (length == 0 || x == null)
                return null;

            if (x is sbyte[])
            {
                sbyte[] bytes = (sbyte[])x;

                switch (dataType)
                {
                    case TYPE_BLOB:
                        {
                            sbyte[] tempBytes = new sbyte[length];
                            Array.Copy(bytes, offset, tempBytes, 0, length);

                            TbBlob tblob = new TbBlob(this.conn, tempBytes);
                            // getBytes starts at position 1 and reads length() bytes, cast to int.
                            return tblob.getBytes(1, (int)tblob.length());
                        }
                    case TYPE_CLOB:
                    case TYPE_NCLOB:
                        throw TbError.newSQLException(TbError.MU_COVERSION_RULE_VIOLATION, DataType.getDBTypeName(dataType));

                    default:
                        {
                            sbyte[] returnBytes = new sbyte[length];
                            Array.Copy(bytes, offset, returnBytes, 0, length);
                            return returnBytes;
                        }
                }
            }
            else
            {
                throw TbError.newSQLException(TbError.MU_COVERSION_RULE_VIOLATION, x.ToString());
            }
        }

        /// <summary>
        /// Zero length or null gives default(DateTime), 0001-01-01 00:00:00. CHAR and VARCHAR are
        /// parsed. DATE must be 8 bytes and TIMESTAMP 12, and both decode only the first 7 bytes,
        /// so a timestamp loses its nanoseconds here.
        /// </summary>
        public virtual DateTime toDate(object x, int offset, int length, int dataType)
        {
            if( Debug.TRACE )
	        {
		        Debug.logMethod("DataTypeConverter.toDate", x, Convert.ToString(offset), Convert.ToString(length), DataType.getDBTypeName(dataType));
	        }
            if (length <= 0 || x == null)
                return default(System.DateTime);
            
            if (x is sbyte[]) 
            {
                sbyte[] bytes = (sbyte[])x;

                switch (dataType) 
                {
                    case TYPE_CHAR:
                    case TYPE_VARCHAR:
                        // DateTime.Parse follows the current culture's formats and throws
                        // FormatException on text it cannot read.
                        return DateTime.Parse(getDBDecodedString(bytes, offset, length).Trim());

                    case TYPE_DATE:
                        if (length != 8)
                            throw TbError.newSQLException(TbError.INTERNAL_DATA_CONVERSION_FAIL_TYPE_DATE, length);
                        return toDateFromBytes(bytes, offset);

                    case TYPE_TIMESTAMP:
                        if (length != 12)
                            throw TbError.newSQLException(TbError.INTERNAL_DATA_CONVERSION_FAIL_TYPE_TIMESTAMP, length);
                        return toDateFromBytes(bytes, offset);

                    default:
                        throw TbError.newSQLException(TbError.MU_COVERSION_RULE_VIOLATION, DataType.getDBTypeName(dataType));
                }
            } 
            else 
            {
                throw TbError.newSQLException(TbError.MU_COVERSION_RULE_VIOLATION, x.ToString());
            }
        }

        /// <summary>
        /// Reverses fromDate. Each byte is masked with 0xFF so values above 127, which arrive as
        /// negative sbytes, come back positive. Byte 7 is not read. new DateTime throws
        /// ArgumentOutOfRangeException for bytes that form no valid date, such as month 13.
        /// </summary>
        private DateTime toDateFromBytes(sbyte[] bytes, int offset) 
        {
            int OFFSET_CENTURY = offset;
            int OFFSET_YEAR = offset + 1;
            int OFFSET_MONTH = offset + 2;
            int OFFSET_DAY = offset + 3;
            int OFFSET_HOUR = offset + 4;
            int OFFSET_MINUTE = offset + 5;
            int OFFSET_SECOND = offset + 6;
            int century, year, month, day, hour, minute, second;

            century = (int) (bytes[OFFSET_CENTURY] & 0xFF);
            year = (int) (bytes[OFFSET_YEAR] & 0xFF);
            month = (int) (bytes[OFFSET_MONTH] & 0xFF);

            day = (int) (bytes[OFFSET_DAY] & 0xFF);
            hour = (int) (bytes[OFFSET_HOUR] & 0xFF);
            minute = (int) (bytes[OFFSET_MINUTE] & 0xFF);
            second = (int) (bytes[OFFSET_SECOND] & 0xFF);

            int yearInt;
            int monthInt;

            // Worked example: bytes 119 and 199, where 199 arrives as -57 before masking, give
            // (119-100)*100 + (199-100) = 1999.
            yearInt = (century - 100) * 100 + (year - 100);
            monthInt = month;

            return new DateTime(yearInt, monthInt, day, hour, minute, second);
        }

        /// <summary>
        /// CHAR, VARCHAR, NCHAR and NVARCHAR are parsed to DateTime and then cast to
        /// BrisaniaTimeStamp. Only TIMESTAMP bytes are decoded directly, and DATE is refused here.
        /// </summary>
        public virtual BrisaniaTimeStamp toTimeStamp(object x, int offset, int length, int dataType)
        {
            if (Debug.TRACE)
            {
                Debug.logMethod("DataTypeConverter.toTimeStamp", x, Convert.ToString(offset), Convert.ToString(length), DataType.getDBTypeName(dataType));
            }

            if (length <= 0 || x == null)
                return default(BrisaniaTimeStamp);

            if (x is sbyte[])
            {
                sbyte[] bytes = (sbyte[])x;

                switch (dataType)
                {
                    case TYPE_CHAR:
                    case TYPE_VARCHAR:
                        return (BrisaniaTimeStamp)DateTime.Parse(getDBDecodedString(bytes, offset, length).Trim());

                    case TYPE_NCHAR:
                    case TYPE_NVARCHAR:
                        return (BrisaniaTimeStamp)DateTime.Parse(getDBDecodedNString(bytes, offset, length).Trim());

                    case TYPE_TIMESTAMP:
                        return toTimestampFromBytes(bytes, offset, length);

                    default:
                        throw TbError.newSQLException(TbError.MU_COVERSION_RULE_VIOLATION, DataType.getDBTypeName(dataType));
                }
            }
            else
            {
                throw TbError.newSQLException(TbError.MU_COVERSION_RULE_VIOLATION, x.ToString());
            }
        }

        /// <summary>
        /// Same first 7 bytes as a DATE plus a 4-byte nanosecond field at offset 8. The length must
        /// be exactly 12.
        /// </summary>
        private BrisaniaTimeStamp toTimestampFromBytes(sbyte[] bytes, int offset, int length) 
        {
            if (length != 12)
                throw TbError.newSQLException(TbError.INTERNAL_DATA_CONVERSION_FAIL_TYPE_TIMESTAMP, length);

            int OFFSET_CENTURY = offset;
            int OFFSET_YEAR = offset + 1;
            int OFFSET_MONTH = offset + 2;
            int OFFSET_DAY = offset + 3;
            int OFFSET_HOUR = offset + 4;
            int OFFSET_MINUTE = offset + 5;
            int OFFSET_SECOND = offset + 6;
            int OFFSET_REMAINDER_OFFSET = offset + 8;
            int century, year, month, day, hour, minute, second, remainder;

            century = (int) (bytes[OFFSET_CENTURY] & 0xFF);
            year = (int) (bytes[OFFSET_YEAR] & 0xFF);
            month = (int) (bytes[OFFSET_MONTH] & 0xFF);

            day = (int) (bytes[OFFSET_DAY] & 0xFF);
            hour = (int) (bytes[OFFSET_HOUR] & 0xFF);
            minute = (int) (bytes[OFFSET_MINUTE] & 0xFF);
            second = (int) (bytes[OFFSET_SECOND] & 0xFF); 
            remainder = TbCommon.bytes2Int(bytes, OFFSET_REMAINDER_OFFSET, 4);

            int yearInt;
            int monthInt;
            int remainderInt;

            yearInt = (century - 100) * 100 + (year - 100);
            monthInt = month;
            remainderInt = remainder;

            return new BrisaniaTimeStamp(yearInt, monthInt, day, hour, minute,
                    second, remainderInt);
        }

        /// <summary>
        /// dataType is used only in the trace: any byte array is decoded with the 17-byte zone
        /// layout, so a wrong length surfaces as INTERNAL_DATA_CONVERSION_FAIL_TYPE_TIMESTAMP.
        /// </summary>
        public virtual BrisaniaTimeStampTZ toTimeStampTZ(object x, int offset, int length, int dataType)
        {
            if (Debug.TRACE)
            {
                Debug.logMethod("DataTypeConverter.toTimeStampTZ", x, Convert.ToString(offset), Convert.ToString(length), DataType.getDBTypeName(dataType));
            }

            if (length <= 0 || x == null)
                return default(BrisaniaTimeStampTZ);

            if (x is sbyte[])
            {
                sbyte[] bytes = (sbyte[])x;
                return toTimestampTZFromBytes(bytes, offset, length);
            }
            throw TbError.newSQLException(TbError.MU_COVERSION_RULE_VIOLATION, x.ToString());
        }

        /// <summary>
        /// As with toTimeStampTZ, dataType is not checked, and any byte array is decoded with the
        /// 12-byte layout.
        /// </summary>
        public virtual BrisaniaTimeStampLTZ toTimeStampLTZ(object x, int offset, int length, int dataType)
        {
            if (Debug.TRACE)
            {
                Debug.logMethod("DataTypeConverter.toTimeStampLTZ", x, Convert.ToString(offset), Convert.ToString(length), DataType.getDBTypeName(dataType));
            }

            if (length <= 0 || x == null)
                return default(BrisaniaTimeStampLTZ);

            if (x is sbyte[])
            {
                sbyte[] bytes = (sbyte[])x;
                return toTimestampLTZFromBytes(bytes, offset, length);
            }
            throw TbError.newSQLException(TbError.MU_COVERSION_RULE_VIOLATION, x.ToString());
        }

        /// <summary>
        /// Decodes the 17-byte layout written by fromTimeStampTZ. When the code at offset 15
        /// matches, the hour byte minus 100 and the minute byte are added to the stored time and
        /// formatted into a zone string. A stored 03:00 with zone bytes 109 and 0 gives hourZone 9,
        /// a time of 12:00 and the string "+9:0". Any other code leaves the string empty and
        /// applies no shift.
        /// </summary>
        private BrisaniaTimeStampTZ toTimestampTZFromBytes(sbyte[] bytes, int offset, int length)
        {
            if (length != 17)
                throw TbError.newSQLException(TbError.INTERNAL_DATA_CONVERSION_FAIL_TYPE_TIMESTAMP, length);

            int OFFSET_CENTURY = offset;
            int OFFSET_YEAR = offset + 1;
            int OFFSET_MONTH = offset + 2;
            int OFFSET_DAY = offset + 3;
            int OFFSET_HOUR = offset + 4;
            int OFFSET_MINUTE = offset + 5;
            int OFFSET_SECOND = offset + 6;
            int OFFSET_REMAINDER_OFFSET = offset + 8;
            int OFFSET_TIME_ZONE_OFFSET = offset + 12;
            int century, year, month, day, hour, minute, second, remainder, timezone;

            string sTimezone = "";
            int hourZone = 0, minuteZone = 0;

            century = (int)(bytes[OFFSET_CENTURY] & 0xFF);
            year = (int)(bytes[OFFSET_YEAR] & 0xFF);
            month = (int)(bytes[OFFSET_MONTH] & 0xFF);

            day = (int)(bytes[OFFSET_DAY] & 0xFF);
            hour = (int)(bytes[OFFSET_HOUR] & 0xFF);
            minute = (int)(bytes[OFFSET_MINUTE] & 0xFF);
            second = (int)(bytes[OFFSET_SECOND] & 0xFF);
            remainder = TbCommon.bytes2Int(bytes, OFFSET_REMAINDER_OFFSET, 4);

            // The zone code sits in the last two bytes, after the three zone-offset bytes.
            timezone = TbCommon.bytes2Int(bytes, offset + 15, 2);

            if (timezone == ZoneInfo.TZ_ID_OFFSET.Id)
            {
                hourZone = bytes[OFFSET_TIME_ZONE_OFFSET] & 0xFF;
                minuteZone = bytes[OFFSET_TIME_ZONE_OFFSET + 1] & 0xFF;

                // Subtracting 100 restores the signed hour: 109 gives 9 and 95 gives -5.
                hourZone -= 100;

                // The plus sign is added only for non-negative hours, since ToString already
                // prints a minus for negative ones.
                if (hourZone >= 0)
                    sTimezone += '+';
                sTimezone += hourZone.ToString();
                sTimezone += ':';
                sTimezone += minuteZone.ToString();
            }

            // The year uses the same century arithmetic as a DATE. AddHours and AddMinutes roll
            // over into the next day, month or year where needed.
            DateTime localTime = new DateTime((century - 100) * 100 + (year - 100), month, day, hour, minute, second).AddHours(hourZone).AddMinutes(minuteZone);
            return new BrisaniaTimeStampTZ(localTime.Year, localTime.Month, localTime.Day, localTime.Hour,
                localTime.Minute, localTime.Second, remainder, sTimezone);
        }

        /// <summary>
        /// Decodes the 12-byte layout and adds the machine's UTC offset as it is right now, from
        /// TimeZone.CurrentTimeZone for DateTime.Now, to every value. With a current offset of
        /// +02:00, a stored 10:00 comes back as 12:00.
        /// </summary>
        private BrisaniaTimeStampLTZ toTimestampLTZFromBytes(sbyte[] bytes, int offset, int length)
        {
            if (length != 12)
                throw TbError.newSQLException(TbError.INTERNAL_DATA_CONVERSION_FAIL_TYPE_TIMESTAMP, length);

            int OFFSET_CENTURY = offset;
            int OFFSET_YEAR = offset + 1;
            int OFFSET_MONTH = offset + 2;
            int OFFSET_DAY = offset + 3;
            int OFFSET_HOUR = offset + 4;
            int OFFSET_MINUTE = offset + 5;
            int OFFSET_SECOND = offset + 6;
            int OFFSET_REMAINDER_OFFSET = offset + 8;
            int century, year, month, day, hour, minute, second, remainder;

            century = (int)(bytes[OFFSET_CENTURY] & 0xFF);
            year = (int)(bytes[OFFSET_YEAR] & 0xFF);
            month = (int)(bytes[OFFSET_MONTH] & 0xFF);

            day = (int)(bytes[OFFSET_DAY] & 0xFF);
            hour = (int)(bytes[OFFSET_HOUR] & 0xFF);
            minute = (int)(bytes[OFFSET_MINUTE] & 0xFF);
            second = (int)(bytes[OFFSET_SECOND] & 0xFF);
            remainder = TbCommon.bytes2Int(bytes, OFFSET_REMAINDER_OFFSET, 4);

            var offset_mins = System.TimeZone.CurrentTimeZone.GetUtcOffset(System.DateTime.Now);

            DateTime localTime = new DateTime((century - 100) * 100 + (year - 100), month, day, hour, minute, second).Add(offset_mins);
            return new BrisaniaTimeStampLTZ(localTime.Year, localTime.Month, localTime.Day, localTime.Hour, localTime.Minute, localTime.Second, remainder);
        }

        public virtual double toDouble(object x, int offset, int length, int dataType)
        {
            if( Debug.TRACE )
	        {
		        Debug.logMethod("DataTypeConverter.toDouble", x, Convert.ToString(offset), Convert.ToString(length), DataType.getDBTypeName(dataType));
	        }
            if (length <= 0 || x == null)
                return 0d;
            
            if (x is sbyte[]) {
                sbyte[] bytes = (sbyte[])x;

                switch (dataType) 
                {
                    case TYPE_NUMBER:
                        return TbNumber.toDouble(bytes, offset, length);
                    case TYPE_BINARY_DOUBLE:
                        return TbBinDouble.toDouble(bytes, offset, length);
                    default:
                        throw TbError.newSQLException(TbError.MU_COVERSION_RULE_VIOLATION, DataType.getDBTypeName(dataType));
                }
            } else {
                throw TbError.newSQLException(TbError.MU_COVERSION_RULE_VIOLATION, x.ToString());
            }
        }


        /// <summary>
        /// The empty result is built with scale 1, so it is 0.0 rather than 0. Only NUMBER bytes
        /// are accepted.
        /// </summary>
        public virtual decimal toDecimal(object x, int offset, int length, int dataType)
        {
			if( Debug.TRACE )
			{
				Debug.logMethod("DataTypeConverter.toDecimal", x, Convert.ToString(offset), Convert.ToString(length), DataType.getDBTypeName(dataType));
			}
            if (length <= 0 || x == null)
                return new decimal(0, 0, 0, false, 1);
            
            if (x is sbyte[]) {
                sbyte[] bytes = (sbyte[])x;

                switch (dataType) 
                {
                    case TYPE_NUMBER:
                        return TbNumber.toDecimal(bytes, offset, length);
                    default:
                        throw TbError.newSQLException(TbError.MU_COVERSION_RULE_VIOLATION, DataType.getDBTypeName(dataType));
                }
            } else {
                throw TbError.newSQLException(TbError.MU_COVERSION_RULE_VIOLATION, x.ToString());
            }
        }

        /// <summary>
        /// NUMBER is decoded as a double and narrowed, so precision beyond a float's is lost.
        /// BINARY_FLOAT goes through TbBinFloat.
        /// </summary>
        public virtual float toFloat(object x, int offset, int length, int dataType)
        {
			if( Debug.TRACE )
			{
				Debug.logMethod("DataTypeConverter.toFloat", x, Convert.ToString(offset), Convert.ToString(length), DataType.getDBTypeName(dataType));
			}
            if (length <= 0 || x == null)
                return 0f;
            
            if (x is sbyte[]) {
                sbyte[] bytes = (sbyte[])x;

                switch (dataType) 
                {
                    case TYPE_NUMBER:
                        return (float) TbNumber.toDouble(bytes, offset, length);
                    case TYPE_BINARY_FLOAT:
                        return (float)TbBinFloat.toFloat(bytes, offset, length);
                    default:
                        throw TbError.newSQLException(TbError.MU_COVERSION_RULE_VIOLATION, DataType.getDBTypeName(dataType));
                }
            } else {
                throw TbError.newSQLException(TbError.MU_COVERSION_RULE_VIOLATION, x.ToString());
            }
        }
        
        /// <summary>
        /// Traces and then delegates. toIntervalYtm and the struct paths can reach the same logic
        /// through toIntInternal, which is public and virtual.
        /// </summary>
        public virtual int toInt(object x, int offset, int length, int dataType)
        {
			if( Debug.TRACE )
			{
				Debug.logMethod("DataTypeConverter.toInt", x, Convert.ToString(offset), Convert.ToString(length), DataType.getDBTypeName(dataType));
			}
            return toIntInternal(x, offset, length, dataType);
        }

        /// <summary>
        /// Zero length or null gives 0. Only NUMBER bytes are converted, through
        /// TbNumber.toInteger. toByte depends on this for its range check.
        /// </summary>
        public virtual int toIntInternal(object x, int offset, int length, int dataType)
        {
            if (length <= 0 || x == null)
                return 0;
            
            if (x is sbyte[]) {
                sbyte[] bytes = (sbyte[])x;

                switch (dataType) 
                {
                    case TYPE_NUMBER:
                        return TbNumber.toInteger(bytes, offset, length);

                    default:
                        throw TbError.newSQLException(TbError.MU_COVERSION_RULE_VIOLATION, DataType.getDBTypeName(dataType));
                }
            } else {
                throw TbError.newSQLException(TbError.MU_COVERSION_RULE_VIOLATION, x.ToString());
            }
        }

        /// <summary>
        /// Zero length or null gives 0. Only NUMBER bytes are accepted, decoded by TbNumber.toLong.
        /// </summary>
        public virtual long toLong(object x, int offset, int length, int dataType)
        {
		    if( Debug.TRACE )
            {
                Debug.logMethod("DataTypeConverter.toLong", x, Convert.ToString(offset), Convert.ToString(length), DataType.getDBTypeName(dataType));
            }

            if (length <= 0 || x == null)
                return 0L;
            
            if (x is sbyte[]) {
                sbyte[] bytes = (sbyte[])x;

                switch (dataType) 
                {
                    case TYPE_NUMBER:
                        return TbNumber.toLong(bytes, offset, length);

                    default:
                        throw TbError.newSQLException(TbError.MU_COVERSION_RULE_VIOLATION, DataType.getDBTypeName(dataType));
                }
            } else {
                throw TbError.newSQLException(TbError.MU_COVERSION_RULE_VIOLATION, x.ToString());
            }
        }

        /// <summary>
        /// Main dispatch from a column's server type to a .NET value. NUMBER is refined by sqlType,
        /// compared with System.Data.DbType values cast to int, and any sqlType not listed gives a
        /// decimal. DATE and TIMESTAMP both give DateTime. CLOB, NCLOB, ROWID and the character
        /// types give strings. Collection and object types need a matching descriptor in desc:
        /// without one, a zero-length value gives null and anything else throws.
        /// </summary>
        public virtual object toObject(object x, int offset, int length,
            int dataType, int sqlType, int precision, int scale, 
            BrisaniaCommand stmt, TbTypeDescriptor desc, object clazz,
            Dictionary<string, object> typeMap)
        {
            if( Debug.TRACE )
            {
                Debug.logMethod("DataTypeConverter.toObject", x, Convert.ToString(offset), Convert.ToString(length), DataType.getDBTypeName(dataType),
                    Convert.ToString(sqlType), Convert.ToString(precision), Convert.ToString(scale));
            }

            switch(dataType)
            {
                case TYPE_VARCHAR:
                case TYPE_CHAR:
                case TYPE_NVARCHAR:
                case TYPE_NCHAR:
					// stmt is only read by toString for ROWID values, so passing it through here
					// has no effect on character decoding.
					return toString(x, offset, length, dataType, stmt);

                case TYPE_LONG:
                    return toLongString(x, offset, length);

                case TYPE_LONGRAW:
                    return toLongRawBytes(x, offset, length);

                case TYPE_NUMBER:
                    switch(sqlType)
                    {

                        case (int)System.Data.DbType.Boolean:
                            return toBoolean(x, offset, length, dataType);
                        case (int)System.Data.DbType.Byte:
                            return toByte(x, offset, length, dataType);
                        case (int)System.Data.DbType.Int16:
                            // Convert.ToInt16 throws OverflowException when the decoded int lies
                            // outside -32768 to 32767, for example 40000.
                            return Convert.ToInt16(toInt(x, offset, length, dataType));
                        case (int)System.Data.DbType.Int32:
                            return toInt(x, offset, length, dataType);
                        case (int)System.Data.DbType.Int64:
                            return toLong(x, offset, length, dataType);
                        case (int)System.Data.DbType.Single:
                            return toFloat(x, offset, length, dataType);
                        case (int)System.Data.DbType.Double:
                            return toDouble(x, offset, length, dataType);
                        default:
                            return toDecimal(x, offset, length, dataType);
                    }
                case TYPE_BINARY_DOUBLE:
                    return toDouble(x, offset, length, dataType);
                case TYPE_BINARY_FLOAT:
                    return toFloat(x, offset, length, dataType);
                case TYPE_DATE:
                case TYPE_TIMESTAMP:
                    // TIMESTAMP lands in toDate too, so its nanosecond field is not part of the
                    // returned DateTime.
                    return toDate(x, offset, length, dataType);
                case TYPE_TIMESTAMP_TZ:
                    return toTimeStampTZ(x, offset, length, dataType);
                case TYPE_TIMESTAMP_LTZ:
                    return toTimeStampLTZ(x, offset, length, dataType);
                case TYPE_BLOB:
                    // toBytes yields the LOB content for BLOB, which is then converted with
                    // SupportClass.ToByteArray.
                    return SupportClass.ToByteArray(toBytes(x, offset, length, dataType));
                case TYPE_CLOB:
                case TYPE_NCLOB:
                    return toString(x, offset, length, dataType, stmt);
                case TYPE_RAW:
                    return toBytes(x, offset, length, dataType);
                case TYPE_ROWID:
                    return toString(x, offset, length, dataType, stmt);
                case TYPE_INTERVAL_DS:
                    return toIntervalDts(x, offset, length, dataType, precision, scale);
                case TYPE_INTERVAL_YM:
                    return toIntervalYtm(x, offset, length, dataType, precision);

                case TYPE_ARRAY:
                case TYPE_VARRAY:
                case TYPE_TABLE:
                case TYPE_TABLE_PARTITIONED:
                    // A collection needs a TbArrayDescriptor. Without one, a zero-length value is
                    // treated as null.
                    if (desc is TbArrayDescriptor)
                    {
                        return toArray(x, offset, length, dataType, stmt,
                            (TbArrayDescriptor)desc, typeMap);
                    }
                    else if (length == 0)
                      return null;
                    else
			            throw TbError.newSQLException(TbError.INTERNAL_UNSUPPORTED_DATA_TYPE, DataType.getDBTypeName(dataType));

                case TYPE_OPAQUE:
                case TYPE_NAMEDTYPE:
                    if (desc is TbStructDescriptor)
                    {
                        return toStruct(x, offset, length, dataType, stmt,
                            (TbStructDescriptor)desc, clazz, typeMap);
                    }
                    else if (length == 0)
                      return null;
                    else
			            throw TbError.newSQLException(TbError.INTERNAL_UNSUPPORTED_DATA_TYPE, DataType.getDBTypeName(dataType));

                default:
                        throw TbError.newSQLException(TbError.INTERNAL_UNSUPPORTED_DATA_TYPE, DataType.getDBTypeName(dataType));
            }
        }

		/// <summary>
		/// Wraps the results of toString, toDecimal and toDate in Brisania value types. Only the
		/// character types, NUMBER and DATE are supported, so TIMESTAMP is refused here.
		/// </summary>
		public virtual object toBrisaniaTypeObject(object x, int offset, int length, int dataType, int sqlType, int precision, int scale, BrisaniaCommand stmt)
		{
            if (Debug.TRACE)
            {
                Debug.logMethod("DataTypeConverter.toBrisaniaTypeObject", x, Convert.ToString(offset), Convert.ToString(length), DataType.getDBTypeName(dataType), 
                    Convert.ToString(sqlType), Convert.ToString(precision), Convert.ToString(scale));
            }

			switch(dataType)
			{
				case TYPE_VARCHAR:
                case TYPE_CHAR:
				case TYPE_NVARCHAR:
                case TYPE_NCHAR:
                    return new BrisaniaString(toString(x, offset, length, dataType, stmt));

                case TYPE_NUMBER:
                    return new BrisaniaDecimal(toDecimal(x, offset, length, dataType));
                case TYPE_DATE:
                    return new BrisaniaDate(toDate(x, offset, length, dataType));

				default:
                    throw TbError.newSQLException(TbError.INTERNAL_UNSUPPORTED_DATA_TYPE, DataType.getDBTypeName(dataType));
			}
		}
        
        // from struct type
        public virtual TbResultSet toResultSet(int colCnt, int hiddenColCnt, int csrId, TbColumnDesc[] colMeta, BrisaniaCommand stmt)
        {
            if (Debug.TRACE)
            {
                Debug.logMethod("DataTypeConverter.toResultSet", colCnt, hiddenColCnt, csrId, colMeta, stmt);
            }

            // the total num of columns include structs instance column
            int cursorColCnt = colCnt - hiddenColCnt;  // structIdx is included in hiddenColCnt
            // Subtracting hiddenColCnt gives the columns the cursor returns. With colCnt 5 and
            // hiddenColCnt 2 the result set gets 3 cursor columns, while buildColumnMetadata still
            // receives colCnt 5.
            TbResultSet rs = TbResultSetFactory.buildResultSet(stmt, csrId, cursorColCnt, hiddenColCnt);

            // set column meta data
            buildColumnMetadata(colMeta, rs, colCnt, stmt.Connection);

			// stop fetch for future client fetch call
            rs.setFetchCompleted(0);

            return rs;
        }

        // from struct data
        public virtual TbResultSet toResultSet(BrisaniaCommand stmt, sbyte[] data, TbColumnDesc[] tbColumnDesc, int stmtCsrId)
        {
            if (Debug.TRACE)
            {
                Debug.logMethod("DataTypeConverter.toResultSet", stmt);
            }

            // Apart from this null check, the result set is shaped from tbColumnDesc alone, with
            // no hidden columns and the given cursor id.
            if (data == null) { return null; }

            /*colCnt*/_ = tbColumnDesc.Length;
            int cursorId = stmtCsrId;
            TbColumnDesc[] colMeta = tbColumnDesc;
            
            if (colMeta == null)
                throw TbError.newSQLException(TbError.MU_NO_META_DATA);

            TbResultSet rs = TbResultSetFactory.buildResultSet(stmt, cursorId, colMeta.Length, 0);

            // set column meta data
            buildColumnMetadata(colMeta, rs, colMeta.Length, stmt.Connection);

			// stop fetch for future client fetch call
            rs.setFetchCompleted(0);

            return rs;
        }
        
        /// <summary>
        /// Copies part of a character or CLOB column into buffer at bufferoffset and returns the
        /// count the conversion reports. For CHAR and VARCHAR, fieldoffset and userlength count
        /// database-charset bytes. For NCHAR and NVARCHAR they count characters of two bytes each.
        /// For CLOB and NCLOB they are 0-based positions, turned into 1-based substring positions.
        /// A userlength of zero or less, or a null x, returns 0.
        /// </summary>
        public long toChars(object x, int offset, int length, int dataType, int fieldoffset, char[] buffer, int bufferoffset, int userlength)
        {
            if (Debug.TRACE)
            {
                Debug.logMethod("DataTypeConverter.toChars", x, Convert.ToString(offset), Convert.ToString(length), DataType.getDBTypeName(dataType), 
                    Convert.ToString(fieldoffset), Convert.ToString(bufferoffset), Convert.ToString(userlength));
            }

            if (userlength <= 0 || x == null)
                return 0L;

            if (x is sbyte[]) 
            {
                sbyte[] bytes = (sbyte[])x;

                switch (dataType) 
                {
					case TYPE_CHAR:
						// CHAR reads exactly userlength bytes from offset + fieldoffset, without
						// clamping to length.
						return bytesToChars(bytes, offset + fieldoffset, userlength, buffer, bufferoffset, buffer.Length-bufferoffset);

					case TYPE_NCHAR:
					{
						// NCHAR counts two bytes per character for both the start and the count.
						return bytesToNChars(bytes, offset + 2 * fieldoffset, 2*userlength, buffer, bufferoffset, buffer.Length-bufferoffset);
					}

					case TYPE_VARCHAR:
						// VARCHAR clamps the read to the bytes present. With length 10,
						// fieldoffset 8 and userlength 5, 13 exceeds 10, so only 2 bytes are
						// converted.
						if(fieldoffset + userlength > length)
						{
							return bytesToChars(bytes, offset + fieldoffset, length - fieldoffset, buffer, bufferoffset, buffer.Length-bufferoffset);
						}
						else
						{
							return bytesToChars(bytes, offset + fieldoffset, userlength, buffer, bufferoffset, buffer.Length-bufferoffset);
						}
					case TYPE_NVARCHAR:
						// NVARCHAR compares in bytes at two per character. With length 10,
						// fieldoffset 3 and userlength 4, 14 exceeds 10, so 10 - 6 = 4 bytes are
						// converted.
						if(2 * (fieldoffset + userlength) > length)
						{
							return bytesToNChars(bytes, offset + 2 * fieldoffset, length - 2 * fieldoffset, buffer, bufferoffset, buffer.Length-bufferoffset);
						}
						else
						{
							return bytesToNChars(bytes, offset + 2 * fieldoffset, 2 * userlength, buffer, bufferoffset, buffer.Length-bufferoffset);
						}

                    case TYPE_CLOB:
                        {
                            // getSubString is 1-based, hence fieldoffset + 1. CopyTo throws if
                            // buffer cannot hold the returned characters starting at bufferoffset.
                            string clobStr = ((TbClob)toClob(x, offset, length, dataType)).getSubString(fieldoffset + 1, userlength);
                            clobStr.CopyTo(0, buffer, bufferoffset, clobStr.Length);
                            return clobStr.Length;
                        }

                    case TYPE_NCLOB:
                        {
                            string nclobStr = ((TbNClob)toClob(x, offset, length, dataType)).getSubString(fieldoffset + 1, userlength);
                            nclobStr.CopyTo(0, buffer, bufferoffset, nclobStr.Length);
                            return nclobStr.Length;
                        }

                    default:
                        throw TbError.newSQLException(TbError.INTERNAL_UNSUPPORTED_DATA_TYPE, DataType.getDBTypeName(dataType));
                }
            } 
            else 
            {
                throw TbError.newSQLException(TbError.MU_COVERSION_RULE_VIOLATION, x.ToString());
            }
        }
        
		/// <summary>
		/// -1 is passed for precision and scale because toString uses them only for tracing.
		/// </summary>
		public string toString(object x, int offset, int length, int dataType, BrisaniaCommand stmt)
		{
			return toString(x, offset, length, dataType, -1, -1, stmt);
		}

        /// <summary>
        /// Zero length or null gives null. Character types are decoded with the matching charset,
        /// and CLOB and NCLOB are read whole through the LOB object. ROWID is formatted with the
        /// server's byte order. Every other type returns an empty string rather than throwing.
        /// </summary>
        public virtual string toString(object x, int offset, int length, int dataType, int precision,
            int scale, BrisaniaCommand stmt)
        {
            if( Debug.TRACE )
	        {
		        Debug.logMethod("DataTypeConverter.toString", x, Convert.ToString(offset), Convert.ToString(length), DataType.getDBTypeName(dataType), 
			        Convert.ToString(precision), Convert.ToString(scale));
					
	        }
            if (length <= 0 || x == null)
                return null;
            
            if (x is sbyte[]) 
            {
                sbyte[] bytes = (sbyte[])x;

                switch (dataType) 
                {
                    case TYPE_CHAR:
                    case TYPE_VARCHAR:
                        return getDBDecodedString(bytes, offset, length);
                        
                    case TYPE_NVARCHAR:
                    case TYPE_NCHAR:
                        return getDBDecodedNString(bytes, offset, length);

                    case TYPE_CLOB:
                        {
                            TbClob tclob = (TbClob)toClob(x, offset, length, dataType);
                            return tclob.getSubString(1, (int)tclob.length());
                        }
                    case TYPE_NCLOB:
                        {
                            TbNClob tclob = (TbNClob)toClob(x, offset, length, dataType);
                            return tclob.getSubString(1, (int)tclob.length());
                        }

                    case TYPE_ROWID:
                        // The ROWID text depends on the server byte order taken from
                        // stmt.Connection.serverInfo, so stmt is dereferenced only on this path.
                        return TbRowId.getString(stmt.Connection.serverInfo.ServerEndian, bytes, offset);

                    default:
                        return "";
                }
            } 
            else 
            {
                throw TbError.newSQLException(TbError.MU_COVERSION_RULE_VIOLATION, x.ToString());
            }
        }
        
        /// <summary>
        /// Copies the length bytes at offset, then runs the LONG read under a lock on conn. This
        /// serialises it with any other code that locks the same connection object. The string
        /// comes from conn.IxneFen.readLong.
        /// </summary>
        private string toLongString(object x, int offset, int length)
        {
            if( Debug.TRACE )
	        {
		        Debug.logMethod("DataTypeConverter.toLongString", x, Convert.ToString(offset), Convert.ToString(length));
	        }
            if (length <= 0 || x == null)
                return null;
            
            if (x is sbyte[]) 
            {
                sbyte[] bytes = new sbyte[length];
                Array.Copy((sbyte[]) x, offset, bytes, 0, length);
                lock (conn)
                {
				    return conn.IxneFen.readLong(bytes);
                }
            } 
            else 
            {
                throw TbError.newSQLException(TbError.MU_COVERSION_RULE_VIOLATION, x.ToString());
            }
        }

        /// <summary>
        /// Same pattern as toLongString for LONG RAW: copy, lock conn, and return the bytes from
        /// readLongRaw.
        /// </summary>
        private sbyte[] toLongRawBytes(object x, int offset, int length)
        {
            if (Debug.TRACE)
            {
                Debug.logMethod("DataTypeConverter.toLongRawBytes", x, Convert.ToString(offset), Convert.ToString(length));
            }
            if (length <= 0 || x == null)
                return null;
            
            if (x is sbyte[]) 
            {
                sbyte[] bytes = new sbyte[length];
                Array.Copy((sbyte[]) x, offset, bytes, 0, length);
                lock (conn)
                {
				    return conn.IxneFen.readLongRaw(bytes);
                }
            } 
            else 
            {
                throw TbError.newSQLException(TbError.MU_COVERSION_RULE_VIOLATION, x.ToString());
            }
        }

        /// <summary>
        /// Decodes the 12-byte layout from fromIntervalDts into a TimeSpan. The nanoseconds are
        /// first cut to scale fractional digits, and if the cut value still has digits below a
        /// microsecond, MU_EXCEED_MAX_LENGTH_LIMIT is raised. Only INTERVAL_DS is accepted. Zero
        /// length or null gives a zero TimeSpan.
        /// </summary>
        public virtual TimeSpan toIntervalDts(object x, int offset, int length, int dataType, int precision, int scale)
        {
			if( Debug.TRACE )
			{
				Debug.logMethod("DataTypeConverter.toIntervalDts", x, Convert.ToString(offset), Convert.ToString(length), DataType.getDBTypeName(dataType), 
					Convert.ToString(precision), Convert.ToString(scale));
			}

            if (length <= 0 || x == null)
                return new TimeSpan(0);
            
            if (x is sbyte[])
	        {
                if (dataType == TYPE_INTERVAL_DS)
                {
                    sbyte[] tmpBytesItvDts = new sbyte[length]; 
                    Array.Copy((sbyte[]) x, offset, tmpBytesItvDts, 0, length);
                    int days = getIntFromBigEndianBytes(tmpBytesItvDts, 0);
                    int seconds = getIntFromBigEndianBytes(tmpBytesItvDts, 4);
                    int nanoSec = getIntFromBigEndianBytes(tmpBytesItvDts, 8);
                    // Worked example with scale 6: 123456789 / 10^3 = 123456.789, truncated to
                    // 123456 and scaled back to 123456000. The check passes and 1234560 ticks are
                    // added. With scale 9 the value stays 123456789, 789 remains below 1000, and
                    // the call throws.
                    double scaleCorrectedNanoSec = nanoSec / Math.Pow(10.0, 9 - scale);
                    scaleCorrectedNanoSec = (int) scaleCorrectedNanoSec * Math.Pow(10.0, 9 - scale);
                    if (scaleCorrectedNanoSec % 1000 > 0)
                    {
                        throw TbError.newSQLException(TbError.MU_EXCEED_MAX_LENGTH_LIMIT);
                    }

                    // Example: days 1, seconds 3600 and no fraction give (86400 + 3600) * 10^7 =
                    // 900000000000 ticks, one day and one hour. days * 24 is computed in int
                    // before 3600L widens the product to long.
                    return new TimeSpan( (days * 24 * 3600L + seconds) * 10000000L + (long)scaleCorrectedNanoSec / 100);
                }
                else
                {
                  throw TbError.newSQLException(TbError.MU_COVERSION_RULE_VIOLATION, DataType.getDBTypeName(dataType));
                }
            } 
            else 
            {
                throw TbError.newSQLException(TbError.MU_COVERSION_RULE_VIOLATION, x.ToString());
            }
        }

        /// <summary>
        /// Returns the interval as a total month count built from the biased 4-byte year field and
        /// the month byte. Stored values 1073741826 and 14 give 2 * 12 + 3 = 27. Only INTERVAL_YM
        /// is accepted. Zero length or null gives 0.
        /// </summary>
        public virtual long toIntervalYtm(object x, int offset, int length, int dataType, int precision)
        {
			if( Debug.TRACE )
			{
				Debug.logMethod("DataTypeConverter.toIntervalYtm", x, Convert.ToString(offset), Convert.ToString(length), DataType.getDBTypeName(dataType), Convert.ToString(precision));
			}

            if (length <= 0 || x == null)
                return 0;
            
            if (x is sbyte[]) {
                if (dataType == TYPE_INTERVAL_YM) {

                    sbyte[] tmpBytesItvYtm = new sbyte[length]; 
                    Array.Copy((sbyte[]) x, offset, tmpBytesItvYtm, 0, length);

					int year = getIntFromBigEndianBytes(tmpBytesItvYtm, 0);
					// Subtracting 11 restores the signed month written by fromIntervalYtm.
					int month = (tmpBytesItvYtm[4] & 0xFF) - 11;

					return year * 12 + month;

                } else {
                    throw TbError.newSQLException(TbError.MU_COVERSION_RULE_VIOLATION, DataType.getDBTypeName(dataType));
                }
            } else {
                throw TbError.newSQLException(TbError.MU_COVERSION_RULE_VIOLATION, x.ToString());
            }
        }

	    /// <summary>
	    /// Decodes an object value into what BrisaniaUdt.toClass produces. The image is either
	    /// inline, starting with RPCOL_UDT_OBJ, or treated as a LOB locator whose content must
	    /// start the same way. Attributes are read in descriptor order. Nested final object
	    /// attributes are filled in place using an explicit stack, while other object and
	    /// collection attributes recurse through toStruct and toArray. clazz applies only to the
	    /// outermost object.
	    /// </summary>
	    public object toStruct(object x, int offset, int length, int dataType, BrisaniaCommand cmd, TbStructDescriptor desc, 
		    object clazz, Dictionary<string, object> typeMap)
	    {
            if( Debug.TRACE )
	        {
	            Debug.logMethod("DataTypeConverter.toStruct", x, offset.ToString(), length.ToString(), DataType.getDBTypeName(dataType));
	        }
            if (length <= 0 || x == null)
                return null;

            if (dataType != TYPE_NAMEDTYPE && dataType != TYPE_OPAQUE) 
		    {
		        throw TbError.newSQLException(TbError.MU_COVERSION_RULE_VIOLATION, DataType.getDBTypeName(dataType));
		    }

		    if( desc == null )
		    {
		        throw TbError.newSQLException(TbError.MU_COVERSION_RULE_VIOLATION, "obj_desc null");
		    }

		    if( x is byte[] == false )
		    {
		        throw TbError.newSQLException(TbError.MU_COVERSION_RULE_VIOLATION, $"inst={x}");
		    }
    				
		    sbyte[] bytes = (sbyte[])x;
		    int cur;

		    // The inline test needs more than three bytes after offset and the object flag.
		    // Anything else with more than 5 bytes after offset and a length above 5 is read as a
		    // locator.
		    if( bytes.Length > offset + 3 && bytes[offset]==RPCOL_UDT_OBJ )
		    {
			    cur = offset;
		    }
		    else if( bytes.Length > offset + 5 && length > 5 )
		    {
			    // read lob value
			    sbyte[] lobArr = new sbyte[length];
			    // The locator bytes are copied so TbBlob gets its own array. Lengths above
			    // Int32.MaxValue are refused because getBytes takes an int count, and fewer than 3
			    // content bytes are rejected as too short for the header.
			    Array.Copy(bytes, offset, lobArr, 0, length);
			    TbBlob tb = new TbBlob(conn, lobArr);
			    long lobLen = tb.length();
			    if( lobLen > Int32.MaxValue )
				    throw TbError.newSQLException(TbError.MU_COVERSION_RULE_VIOLATION, "rp(lob) len=" + lobLen);
			    // From here on, bytes refers to the LOB content rather than the caller's array.
			    bytes = tb.getBytes(1, (int)lobLen);
			
			    int lobByteLen = bytes==null ? 0 : bytes.Length;
			    if( lobByteLen < 3 )
				    throw TbError.newSQLException(TbError.MU_COVERSION_RULE_VIOLATION, "udt_lob_len=" + lobByteLen);
	
			    if( bytes[0]!=RPCOL_UDT_OBJ )
				    throw TbError.newSQLException(TbError.MU_COVERSION_RULE_VIOLATION, "udt_rpflag=0x" + (bytes[0]&0xFF).ToString("X4"));
			    // cur now indexes the fetched content from its start.
			    cur = 0;
		    }
    		else
		    {
		        throw TbError.newSQLException(TbError.MU_COVERSION_RULE_VIOLATION, x.ToString());
		    }

		    bool root;
		    // The byte after the flag decides whether the caller's desc is used or replaced from a
		    // subtype identifier. Any other value is rejected with the byte in hex.
		    if( bytes[cur+1]==RPCOL_UDT_ROOT )
		    {
				root = true;
		    }
		    else if( bytes[cur+1]==RPCOL_UDT_SUBTYPE )
		    {
				root = false;
		    }
		    else
		    {
			    throw TbError.newSQLException(TbError.MU_COVERSION_RULE_VIOLATION, "udt_inherit=0x" + (bytes[cur+1]&0xFF).ToString("X4"));
		    }
		    cur += 2;

		    // The not-final marker is optional and is skipped only when all four bytes match
		    // RPCOL_UDT_NOT_FINAL.
		    if( (bytes[cur]==RPCOL_UDT_NOT_FINAL[0])
		        && bytes.Length >= cur + 4 
			    && bytes[cur+1]==RPCOL_UDT_NOT_FINAL[1]
			    && bytes[cur+2]==RPCOL_UDT_NOT_FINAL[2]
			    && bytes[cur+3]==RPCOL_UDT_NOT_FINAL[3] )
		    {
			    cur += RPCOL_UDT_NOT_FINAL.Length;
		    }

		    // Length prefix of the whole image, decoded here to step cur past it. A byte up to 250
		    // is the length itself and advances cur by 1, while 0xfe advances it by 3 and 0xfb by
		    // 5.
		    int rplen = bytes[cur] & 0xFF;
		    if( rplen <= 250 )
		    {
			    cur += 1;
		    }
		    else if( rplen == 0xfe )
		    {
			    // The following two bytes hold the real length, read with TbCommon.bytes2Int. In
			    // the 0xfb branch below, four bytes follow instead.
			    rplen = TbCommon.bytes2Int(bytes, cur+1, 2);
			    cur += 3;
		    }
		    else if( rplen == 0xfb )
		    {
				rplen = TbCommon.bytes2Int(bytes, cur+1, 4);
				cur += 5;
		    }
		    else
		    {
			    throw TbError.newSQLException(TbError.MU_COVERSION_RULE_VIOLATION, "udt_rplen=0x" + rplen.ToString("X4"));
		    }

		    // A subtype carries its type identifier: one length byte and that many bytes. These
		    // are turned into uppercase hex text (bytes 0A FF become "0AFF") and passed to
		    // TbStructDescriptor.createDescriptor in place of the caller's desc. Any failure there
		    // is rethrown as MU_COVERSION_RULE_VIOLATION.
		    if( !root )
		    {
			    int sub_desc_obj_len = bytes[cur] & 0xFF;
			    // Going through toBytes with TYPE_RAW yields a plain copy of the identifier bytes.
			    sbyte[] sub_desc_obj = toBytes(bytes, cur+1, sub_desc_obj_len, TYPE_RAW);
			    cur += 1 + sub_desc_obj_len;

			    char[] HEXDIGTS = "0123456789ABCDEF".ToCharArray();
			    System.Text.StringBuilder sb = new System.Text.StringBuilder(sub_desc_obj_len * 2);
			    for( int i=0; i < sub_desc_obj_len; i++ )
			    {
				    sb.Append(HEXDIGTS[(sub_desc_obj[i] >> 4) & 0xf]);
					sb.Append(HEXDIGTS[sub_desc_obj[i] & 0xf]);
			    }

			    string sub_desc_obj_str = sb.ToString();

			    try
			    {
				    desc = TbStructDescriptor.createDescriptor(dataType, sub_desc_obj_str, conn);
			    }
			    catch( Exception e )
			    {
				    throw TbError.newSQLException(TbError.MU_COVERSION_RULE_VIOLATION, e);
			    }
		    }

		    // bldListStack holds the contexts of enclosing objects whose filling was paused to
		    // fill a nested final object attribute. Its first node is the innermost parent.
		    // bldInfo is the object currently being filled.
		    LinkedList<ObjInstBldCtx> bldListStack = new LinkedList<ObjInstBldCtx>();
		    ObjInstBldCtx bldInfo = new ObjInstBldCtx(desc);

		    // Each pass reads one attribute header, descends into nested final objects if needed,
		    // decodes one value, and then closes every object whose attributes are all set. The
		    // loop ends only by returning the outermost object or by an exception.
		    while(true)
		    {
			    // depth counts levels descended in this pass, reselem is how many levels a null
			    // flag allows, and reslen is the byte length of the value to decode. All three
			    // restart at zero for each attribute.
			    int depth = 0;
			    int reselem = 0;
			    int reslen = 0;

			    sbyte rpFlag = bytes[cur];
			    // A depth-carrying null flag takes reselem from the next byte, so the descent
			    // below may open that many nested final objects before the null is stored.
			    if( rpFlag == RPCOL_NULLOBJ_W_DEPTH )
			    {
			        int skipcnt = bytes[cur+1] & 0xFF;
				    reselem = skipcnt;
				    cur += 2;
			    }
			    else if( rpFlag == RPCOL_NULLOBJ )
			    {
				    // skip the subobject
				    cur += 1;
			    }
			    else if( rpFlag == 0x00 )
			    {
				    // A 0x00 flag sets reselem so high that depth never reaches it, leaving the
				    // descent limited only by the attribute types. reslen stays 0.
				    reselem = Int32.MaxValue;
				    cur += 1;
			    }
			    else
			    {
				    // Otherwise the flag byte is itself a length prefix, with the same 250, 0xfe
				    // and 0xfb rules as the image length.
				    reslen = bytes[cur] & 0xFF;
				    if( reslen <= 250 )
				    {
					    cur += 1;
				    }
				    else if( reslen == 0xfe )
				    {
					    reslen = TbCommon.bytes2Int(bytes, cur+1, 2);
					    cur += 3;
				    }
				    else if( reslen == 0xfb )
				    {
						reslen = TbCommon.bytes2Int(bytes, cur+1, 4);
						cur += 5;
				    }
				    else
				    {
					    throw TbError.newSQLException(TbError.MU_COVERSION_RULE_VIOLATION, "subRpLen=" + reslen.ToString());
				    }

				    // NUMBER values are decoded with their length byte included, so cur steps back
				    // onto the prefix and reslen grows by one. A one-byte prefix of 3 becomes a
				    // 4-byte slice that starts at the prefix.
				    if( bldInfo.desc.getAttributeTypes()[bldInfo.attrProcessed] == TYPE_NUMBER )
				    {
					    cur = cur - 1;
					    reslen = reslen + 1;
				    }
			    }

			    // Descends while the current attribute is NAMEDTYPE and either it has data or the
			    // null flag still allows more levels. Each step resolves the attribute's
			    // descriptor. A final descriptor pushes the current context and starts filling the
			    // nested object. Anything else stops the descent, and the attribute is decoded as
			    // a whole value below.
			    while( bldInfo.desc.getAttributeTypes()[bldInfo.attrProcessed] == TYPE_NAMEDTYPE && (reslen != 0 || depth < reselem) )
			    {
					string attrTypeName = bldInfo.desc.getAttributeTypeNames()[bldInfo.attrProcessed];
				    string attrOID = bldInfo.desc.getAttributeOIDs()[bldInfo.attrProcessed];

					// Walks the enclosing contexts from the innermost outward while they have
					// stored no attribute yet. If one of them has the attribute's SQL type name or
					// OID, compared without case, the image is rejected. The walk stops at the
					// first enclosing object that already stored an attribute.
					LinkedListNode<ObjInstBldCtx> parentNode = bldListStack.First;
					ObjInstBldCtx parentBldInfo;

				    while( parentNode != null )
				    {
						parentBldInfo = parentNode.Value;
						parentNode = parentNode.Next;
					    if( parentBldInfo.attrProcessed > 0 )
					    {
						    break;
					    }
					    else if( (attrTypeName != null && attrTypeName.Equals(parentBldInfo.desc.getSQLTypeName(), StringComparison.OrdinalIgnoreCase))
					        || (attrOID != null && attrOID.Equals(parentBldInfo.desc.getOID(), StringComparison.OrdinalIgnoreCase)))
					    {
						    throw TbError.newSQLException(TbError.MU_COVERSION_RULE_VIOLATION, bytes.ToString());
					    }
				    }

				    // The lookup tries the connection cache first, by "/O" plus the OID and then
				    // by type name, and creates a descriptor from the OID or name only when the
				    // cache has none. If nothing results, MU_UDT_NOT_EXIST reports the parent,
				    // attribute index, name and OID.
				    object subdesc = null;
				    if( attrOID != null )
				    {
					    subdesc = conn.getDescriptor(_DESC_OID_PREFIX + attrOID);
					    if( subdesc == null )
					    {
						    subdesc = TbStructDescriptor.createDescriptor(TYPE_NAMEDTYPE, attrOID, conn);
					    }
				    }
				    if( subdesc == null && attrTypeName != null )
				    {
					    subdesc = conn.getDescriptor(attrTypeName);
					    if( subdesc == null )
					    {
						    subdesc = TbStructDescriptor.createDescriptor(attrTypeName, conn);
					    }
				    }
				    if( subdesc == null )
				    {
					    throw TbError.newSQLException(
						    TbError.MU_UDT_NOT_EXIST,
						    "parent=" + bldInfo.desc.getSQLTypeName() + ", attrIdx=" + bldInfo.attrProcessed + ", attr=" + attrTypeName + ", attrOID=" + attrOID);
				    }

				    // Only final object types are expanded in place. depth counts levels entered
				    // in this pass so that a null flag's count is honoured.
				    if( subdesc is TbStructDescriptor && ((TbStructDescriptor)subdesc).IsFinal() )
				    {
					    ObjInstBldCtx bldInfo2 = new ObjInstBldCtx((TbStructDescriptor)subdesc);

					    // The current context is pushed before switching, so it resumes at the
					    // same attrProcessed once the nested object is finished.
					    bldListStack.AddFirst(bldInfo);
					    bldInfo = bldInfo2;
					    depth++;
				    }
				    else
				    {
					    // A non-final type, or a descriptor that is not a TbStructDescriptor, is
					    // left for the code below, which decodes the attribute as a separate
					    // value.
					    break;
				    }
			    }

			    // These reads happen after any descent, so they describe the attribute of the
			    // innermost context. sqlType from DataType.getSqlType is used only by the toObject
			    // fallback.
			    int attrType = bldInfo.desc.getAttributeTypes()[bldInfo.attrProcessed];
			    int sqlType = DataType.getSqlType(attrType, 0, 0, true);
			    string attrTypeName2 = bldInfo.desc.getAttributeTypeNames()[bldInfo.attrProcessed];
			    string attrOID2 = bldInfo.desc.getAttributeOIDs()[bldInfo.attrProcessed];
			    object udtDesc = null;

				// Collection and object attributes resolve their own descriptor here, by OID and
				// then by name, consulting the connection before creating one. Plain types leave
				// udtDesc null and fall through to toObject.
				switch(attrType)
				{
					case TYPE_VARRAY:
					case TYPE_TABLE:
					case TYPE_TABLE_PARTITIONED:
				    if( attrOID2 != null )
				    {
					    if( (udtDesc = conn.getDescriptor(attrOID2)) == null )
					    {
						    udtDesc = TbArrayDescriptor.createDescriptor(attrType, attrOID2, conn);
					    }
				    }
				    if( udtDesc == null && attrTypeName2 != null )
				    {
					    if( (udtDesc = conn.getDescriptor(attrTypeName2)) == null )
					    {
						    udtDesc = TbArrayDescriptor.createDescriptor(attrTypeName2, conn);
					    }
				    }
				    if( udtDesc == null )
				    {
					    throw TbError.newSQLException(
						    TbError.MU_UDT_NOT_EXIST,
						    "parent=" + bldInfo.desc.getSQLTypeName() + ", attrIdx=" + bldInfo.attrProcessed + ", attr=" + attrTypeName2 + ", attrOID=" + attrOID2);
				    }
					    break;
					case TYPE_OPAQUE:
					case TYPE_NAMEDTYPE:
				    if( attrOID2 != null )
				    {
					    if( (udtDesc = conn.getDescriptor(attrOID2)) == null )
					    {
						    udtDesc = TbStructDescriptor.createDescriptor(attrType, attrOID2, conn);
					    }
				    }
				    if( udtDesc == null && attrTypeName2 != null )
				    {
					    if( (udtDesc = conn.getDescriptor(attrTypeName2)) == null )
					    {
						    udtDesc = TbStructDescriptor.createDescriptor(attrTypeName2, conn);
					    }
				    }
				    if( udtDesc == null )
				    {
					    throw TbError.newSQLException(
						    TbError.MU_UDT_NOT_EXIST,
						    "parent=" + bldInfo.desc.getSQLTypeName() + ", attrIdx=" + bldInfo.attrProcessed + ", attr=" + attrTypeName2 + ", attrOID=" + attrOID2);
				    }
					    break;
					default:
					    break;
				}

				// The value is taken from reslen bytes at cur. For a null flag reslen is 0, and
				// toArray, toStruct and most to methods return null or a default for a zero
				// length.
				if( udtDesc is TbArrayDescriptor )
				{
					TbArrayDescriptor descColl = (TbArrayDescriptor)udtDesc;
					// Nested collections and non-final objects recurse with the same cmd and
					// typeMap but no target class.
					bldInfo.values[bldInfo.attrProcessed] = toArray(bytes, cur, reslen, attrType, cmd, descColl, typeMap);
				}
				else if ( udtDesc is TbStructDescriptor )
				{
					TbStructDescriptor descObj = (TbStructDescriptor)udtDesc;
					bldInfo.values[bldInfo.attrProcessed] = toStruct(bytes, cur, reslen, attrType, cmd, descObj, null, typeMap);
				}
				else
				{
					// Scalar attributes go through toObject with no precision, scale or
					// descriptor.
					bldInfo.values[bldInfo.attrProcessed] = toObject(bytes, cur, reslen, attrType, sqlType, -1, -1, cmd, null, null, typeMap);
				}

			    // Advancing cur by reslen puts it on the next attribute's flag byte. For a NUMBER,
			    // the extra byte added above was the prefix already passed, so the sum still lands
			    // on the next flag.
			    bldInfo.attrProcessed++;
			    cur += reslen;

			    // When every attribute of the current context is filled, the object becomes a
			    // BrisaniaUdt and is converted with toClass. With an empty stack that is the
			    // result. Otherwise the parent is popped, receives the object in its next slot and
			    // may itself be complete, so several levels can close in one pass.
			    while( bldInfo.values.Length <= bldInfo.attrProcessed )
			    {
				    BrisaniaUdt obj = new BrisaniaUdt(bldInfo.desc, conn, bldInfo.values);

				    object curRet = null;
				    // last is true when no enclosing context waits, meaning the object just
				    // completed is the outermost one.
				    bool last = bldListStack.Count == 0;
				    if( obj != null )
				    {
					    // clazz names the target class only for the outermost object. Nested
					    // objects use the type map alone.
					    if( last && clazz != null )
					    {
						    curRet = obj.toClass(clazz.ToString(), typeMap);
					    }
					    else
					    {
						    curRet = obj.toClass(typeMap);
					    }
				    }
				    if( last )
				    {
					    return curRet;
				    }
				    else
				    {
					    // The popped parent's attrProcessed moves past the slot that receives the
					    // finished nested object.
					    bldInfo = bldListStack.First.Value;
					    bldListStack.RemoveFirst();
					    bldInfo.values[bldInfo.attrProcessed++] = curRet;
				    }
			    }
		    }
	    }

	    /// <summary>
	    /// Decodes a collection image into a TbArray over an object array. As in toStruct, the
	    /// image is either inline, starting with RPCOL_UDT_COLL and RPCOL_UDT_ROOT, or a locator
	    /// whose content must start the same way. After the header come an overall length prefix,
	    /// three zero bytes, an element count prefix, and then each element as a length prefix plus
	    /// data.
	    /// </summary>
	    public TbArray toArray(object x, int offset, int length, int dataType, BrisaniaCommand cmd, TbArrayDescriptor desc,
		    Dictionary<string, object> typeMap)
	    {
            if( Debug.TRACE )
	        {
		        Debug.logMethod("DataTypeConverter.toArray", x, Convert.ToString(offset), Convert.ToString(length),
			        DataType.getDBTypeName(dataType));
	        }
            if (length <= 0 || x == null)
                return null;

		    if( x is byte[] == false )
		    {
		        throw TbError.newSQLException(TbError.MU_COVERSION_RULE_VIOLATION, $"inst={x}");
		    }
	        
            if (dataType != TYPE_VARRAY && dataType != TYPE_TABLE && dataType != TYPE_TABLE_PARTITIONED) 
		    {
		        throw TbError.newSQLException(TbError.MU_COVERSION_RULE_VIOLATION, DataType.getDBTypeName(dataType));
		    }

		    if( desc == null )
		    {
		        throw TbError.newSQLException(TbError.MU_COVERSION_RULE_VIOLATION, "arr_desc=null");
		    }

		    sbyte[] bytes = (sbyte[])x;
		    int cur;

		    // The inline form needs more than three bytes after offset and both header bytes,
		    // after which cur points past them.
		    if( bytes.Length > offset + 3 && bytes[offset]==RPCOL_UDT_COLL && bytes[offset+1] == RPCOL_UDT_ROOT )
		    {
			    cur = offset + 2;
		    }
		    else if( bytes.Length > offset + 5 )
		    {
			    // read lob value
			    sbyte[] lobArr = new sbyte[length];
			    Array.Copy(bytes, offset, lobArr, 0, length);
			    TbBlob tb = new TbBlob(conn, lobArr);
			    long lobLen = tb.length();
			    if( lobLen > Int32.MaxValue )
				    throw TbError.newSQLException(TbError.MU_COVERSION_RULE_VIOLATION, "rp(lob) len=" + lobLen);
			    // As in toStruct, the locator content replaces bytes, and a length above
			    // Int32.MaxValue or under 3 bytes is refused.
			    bytes = tb.getBytes(1, (int)lobLen);
			
			    int lobByteLen = bytes==null ? 0 : bytes.Length;
			    if( lobByteLen < 3 )
				    throw TbError.newSQLException(TbError.MU_COVERSION_RULE_VIOLATION, "udt_lob_len=" + lobByteLen);
	
			    // Fetched content must begin with the same two header bytes, and the error reports
			    // both in hex.
			    if( bytes[0]!=RPCOL_UDT_COLL || bytes[1] != RPCOL_UDT_ROOT)
				    throw TbError.newSQLException(TbError.MU_COVERSION_RULE_VIOLATION, "udt_rpflag=0x" + (bytes[0]&0xFF).ToString("X4") + ",0x" + (bytes[1] & 0xFF).ToString("X4"));
			    cur = 2;
		    }
    		else
		    {
		        throw TbError.newSQLException(TbError.MU_COVERSION_RULE_VIOLATION, x.ToString());
		    }

		    int elemType;
		    int baseType;
		    int rplen;
		    int arrayElemCnt;

		    // Element and base types come from the descriptor, not from the image.
		    elemType = desc.getElementType();
		    baseType = desc.getBaseType();

		    // The overall length prefix is decoded only to advance cur past it, with the same 250,
		    // 0xfe and 0xfb rules.
		    rplen = bytes[cur] & 0xFF;
		    if( rplen <= 250 )
		    {
			    cur += 1;
		    }
		    else if( rplen == 0xfe )
		    {
			    rplen = TbCommon.bytes2Int(bytes, cur+1, 2);
			    cur += 3;
		    }
		    else if( rplen == 0xfb )
		    {
				rplen = TbCommon.bytes2Int(bytes, cur+1, 4);
				cur += 5;
		    }
		    else
		    {
			    throw TbError.newSQLException(TbError.MU_COVERSION_RULE_VIOLATION, "rplen=" + rplen.ToString());
		    }

		    // Three zero bytes must follow the length. Any other value raises
		    // MU_COVERSION_RULE_VIOLATION with illegal_input.
		    if( bytes[cur]!=0 || bytes[cur+1]!=0 || bytes[cur+2]!=0 )
		    {
			    throw TbError.newSQLException(TbError.MU_COVERSION_RULE_VIOLATION, "illegal_input");
		    }
		    cur += 3;

		    // The element count uses the same prefix rules: a byte of 3 means three elements,
		    // while 0xfe followed by two bytes allows counts above 250.
		    arrayElemCnt = bytes[cur] & 0xFF;
		    if( arrayElemCnt <= 250 )
		    {
			    cur += 1;
		    }
		    else if( arrayElemCnt == 0xfe )
		    {
			    arrayElemCnt = TbCommon.bytes2Int(bytes, cur+1, 2);
			    cur += 3;
		    }
		    else if( arrayElemCnt == 0xfb )
		    {
				arrayElemCnt = TbCommon.bytes2Int(bytes, cur+1, 4);
				cur += 5;
		    }
		    else
		    {
			    throw TbError.newSQLException(TbError.MU_COVERSION_RULE_VIOLATION, "arrayElemCnt=" + arrayElemCnt.ToString());
		    }

		    object[] arr = new object[arrayElemCnt];
		    // The loop increment adds rplen after each element, so cur moves from the end of one
		    // element's data to the next element's length prefix. The body reassigns rplen from
		    // each element's own prefix.
		    for( int i=0 ; i < arrayElemCnt ; cur += rplen, i++ )
		    {
			    // Each element begins with its own length prefix, decoded with the 250, 0xfe and
			    // 0xfb rules.
			    rplen = bytes[cur] & 0xFF;
			    if( rplen <= 250 )
			    {
				    cur += 1;
			    }
			    else if( rplen == 0xfe )
			    {
				    rplen = TbCommon.bytes2Int(bytes, cur+1, 2);
				    cur += 3;
			    }
			    else if( rplen == 0xfb )
			    {
					rplen = TbCommon.bytes2Int(bytes, cur+1, 4);
					cur += 5;
			    }
			    else
			    {
				    throw TbError.newSQLException(TbError.MU_COVERSION_RULE_VIOLATION, "subRpLen=" + rplen.ToString());
			    }

			    switch( elemType )
			    {
					case TYPE_VARRAY:
					case TYPE_TABLE:
					case TYPE_TABLE_PARTITIONED:
						{
							// Nested collection elements look up the descriptor by the
							// collection's element type name, creating one when the connection has
							// none, and recurse with it. Object elements below follow the same
							// pattern through toStruct.
							object descColl = conn.getDescriptor(desc.getElementTypeName());
							if( descColl == null )
                            {
								descColl = TbArrayDescriptor.createDescriptor(elemType, desc.getElementTypeName(), conn);
                            }
							if( (descColl is TbArrayDescriptor) )
							{
								TbArrayDescriptor subdesc = (TbArrayDescriptor)descColl;
								arr[i] = toArray(bytes, cur, rplen, elemType, cmd, subdesc, typeMap);
							}
							else
							{
								TbError.newSQLException(TbError.MU_COVERSION_RULE_VIOLATION, DataType.getDBTypeName(dataType));
							}
						}
						break;
					case TYPE_OPAQUE:
					case TYPE_NAMEDTYPE:
						{
							object descObj = conn.getDescriptor(desc.getElementTypeName());
							if( descObj == null )
                            {
								descObj = TbStructDescriptor.createDescriptor(elemType, desc.getElementTypeName(), conn);
                            }
							if( (descObj is TbStructDescriptor) )
							{
								TbStructDescriptor subdesc = (TbStructDescriptor)descObj;
								arr[i] = toStruct(bytes, cur, rplen, elemType, cmd, subdesc, null, typeMap);
							}
							else
							{
								TbError.newSQLException(TbError.MU_COVERSION_RULE_VIOLATION, DataType.getDBTypeName(dataType));
							}
						}
						break;
					case TYPE_NUMBER:
						// A zero-length NUMBER element is null. Otherwise the slice starts one
						// byte earlier so the length prefix is decoded along with the data, as for
						// NUMBER attributes in toStruct.
						if( rplen == 0 )
			            {
						    arr[i] = null;
			            }
			            else
			            {
						    // baseType from the descriptor is passed as sqlType, so it decides
						    // which .NET numeric type toObject produces.
						    arr[i] = toObject(bytes, cur-1, rplen+1, elemType, baseType, -1, -1, cmd, null, null, typeMap);
			            }
						break;
					default:
						// Other element types go through toObject with baseType as sqlType and no
						// descriptor.
						arr[i] = toObject(bytes, cur, rplen, elemType, baseType, -1, -1, cmd, null, null, typeMap);
						break;
			    }
		    }

		    return new TbArray(desc, conn, arr);
	    }

		/// <summary>
		/// Applies column descriptors to rs.Cols in two steps. First buildColumnMetaData runs,
		/// attaching descriptors to object columns where it can build them. Then a pass over the
		/// first colCnt entries sets rs.HaveLocator when any column type is in the locator category
		/// and calls set_Renamed on each column again.
		/// </summary>
		public virtual void buildColumnMetadata(TbColumnDesc[] colMeta, TbResultSet rs, int colCnt, BrisaniaConnection connection)
        {
            if( Debug.TRACE )
	        {
		        Debug.logMethod("DataTypeConverter.buildColumnMetadata", colMeta, rs, Convert.ToString(colCnt));
	        }

		    /* set column metadata */
		    /* colCnt is number of cursor-consuming columns */
		    Column[] cols = rs.Cols;

		    buildColumnMetaData(colMeta, /*off=*/0, colCnt, cols, connection);

		    for( int i=0 ; i < colCnt ; i++ )
		    {
			    if (DataType.isLocatorCategory(colMeta[i].dataType))
				    rs.HaveLocator = true;

				cols[i].set_Renamed(i, colMeta[i]);
		    }
        }

		/// <summary> Build the meta data from the save columns in the ROWDESC packet</summary>
		public void buildColumnMetaData(TbColumnDesc[] colMeta, int off, int colCnt, Column[] cols, BrisaniaConnection connection)
		{
			// Entries beyond colCnt are hidden columns. A hidden column whose name contains a run
			// of 32 letters or digits and whose type is OPAQUE or NAMEDTYPE gets a
			// TbStructDescriptor stored under its index i. Other hidden columns are skipped.
			if (colMeta.Length > colCnt)
			{
				//Attempt to create descriptors for columns outside the valid column count, which are the hidden columns.
				Dictionary<object, object> objMap = new Dictionary<object, object>();
				try
				{
                    for (int i = colCnt; i < colMeta.Length; i++)
                    {
                        // IsMatch is not anchored, so a longer name containing such a run also
                        // qualifies.
                        if (colMeta[i].name != null && System.Text.RegularExpressions.Regex.IsMatch(colMeta[i].name, @"[0-9a-zA-Z]{32}"))
                        {
                            switch (colMeta[i].dataType)
                            {
                                case TYPE_OPAQUE:
                                    break;
                                case TYPE_NAMEDTYPE:
                                    break;
                                default:
                                    continue;
                            }
                            TbStructDescriptor desc = TbStructDescriptor.createDescriptor(colMeta[i].dataType, colMeta[i].name, connection);
                            descPut(objMap, i, desc);
                        }
                    }
				}
				catch (ixnefen.err.TbOdpException e)
				{
					// Error codes from -90499 to -90400 are rethrown. Any other exception ends
					// descriptor creation for the remaining hidden columns, and the map keeps what
					// was built so far.
					if (e.ErrorCode <= -90400 && e.ErrorCode > -90500)
					{
						throw e;
					}
					//A new UDT, since the local client does not have the description, just set it as null and later search for the descriptor again at the client request.
				}
				catch (Exception)
				{
				}
				for (int i = 0; i < colCnt; i++)
				{
                    // A visible UDT column looks up its descriptor using its scale as the key. If
                    // hidden column 4 got a descriptor, a visible object column with scale 4
                    // receives it. A missing key gives null through descGet.
                    if(DataType.isUDTCategory(colMeta[i].dataType)) {
						cols[i].@set(i, colMeta[i], (TbTypeDescriptor) descGet(objMap, colMeta[i].scale));
                    }
                    else { 
					    cols[i].set_Renamed(i, colMeta[i]);
                    }
				}
			}
			else
			{
				// With no hidden entries, every column is set without a descriptor.
				for (int i = 0; i < colCnt; i++)
				{
					cols[i].set_Renamed(i, colMeta[i]);
				}
			}
		}

		/// <summary>
		/// National counterpart of charsToBytes. It needs setCharset to have created
		/// nCharsetMapper.
		/// </summary>
		public virtual int nCharsToBytes(char[] srcChars, int srcStart, int srcLen, sbyte[] destBytes, int destStart, int destLen)
		{
            return nCharsetMapper.charsToBytes(srcChars, srcStart, srcLen, destBytes, destStart, destLen, false);
		}

		public virtual int charsToBytes(char[] srcChars, int srcStart, int srcLen, sbyte[] destBytes, int destStart, int destLen)
		{
            return charsetMapper.charsToBytes(srcChars, srcStart, srcLen, destBytes, destStart, destLen, false);
		}

        /// <summary>
        /// Writes each UTF-16 unit as two bytes, high byte first, and returns the bytes written, so
        /// "Aé" gives 00 41 00 E9 and 4. The check throws
        /// INTERNAL_FAIL_CHARSET_CONVERSION_CONVERSION_OVERFLOW when fewer than two bytes remain
        /// before destOff + destLen, so each character is written as a full pair or not at all.
        /// </summary>
        public virtual int charsToFixedBytes(char[] src, int srcOff, int srcLen, sbyte[] dest, int destOff, int destLen)
        {
                sbyte aByte = 0;
                sbyte bByte = 0;
                int destPosition = destOff;

                for (int i = srcOff; i < srcOff + srcLen; i++)
                {
                    aByte = (sbyte)((src[i] >> 8) & 0xFF);
                    bByte = (sbyte)(src[i] & 0xFF);

                    if (destPosition + 1 >= (destOff + destLen))
                    {
                        throw TbError.newSQLException(TbError.INTERNAL_FAIL_CHARSET_CONVERSION_CONVERSION_OVERFLOW, (destPosition + 1).ToString() + " >= " + destLen.ToString());
                    }

					dest[destPosition++] = aByte;
					dest[destPosition++] = bByte;
                }

                return destPosition - destOff;
        }

		/// <summary>
		/// Reads four bytes with the first as most significant and subtracts the 2^30 bias added by
		/// getBigEndianBytesFromInt. Bytes 40 00 00 03 give 0x40000003 - 0x40000000 = 3. A stored
		/// value below the bias gives a negative result, so 3F FF FF FF gives -1.
		/// </summary>
		private int getIntFromBigEndianBytes(sbyte[] bytes, int offset)
		{
			int INTERVAL_LFPREC_BIAS = 0x40000000; // 2 ^ 30 in Brisania server

			int returnVal = 0;
			for (int i = offset + 3; i >= offset; i--)
			{
				// For i = offset + 3 the shift is 0, and for i = offset it is 24.
				returnVal |= ((int)(bytes[i] & 0xFF) << (8 * (3 - (i - offset))));
			}

			returnVal -= INTERVAL_LFPREC_BIAS;

			return returnVal;
		}

		/// <summary>
		/// Adds the bias before writing four bytes with TbCommon.int2Bytes, so -1 is stored as
		/// 0x3FFFFFFF and 0 as 0x40000000.
		/// </summary>
		private void getBigEndianBytesFromInt(int n, sbyte[] bytes, int offset)
		{
			int INTERVAL_LFPREC_BIAS = 0x40000000;

			n += INTERVAL_LFPREC_BIAS;

			TbCommon.int2Bytes(n, bytes, offset, 4);
		}

    /// <summary>
    /// Returns null when the key is absent, which buildColumnMetaData passes on as a missing
    /// descriptor.
    /// </summary>
    private object descGet(Dictionary<object, object> map, object key)
    {
        object value;
        map.TryGetValue(key, out value);
        return value;
    }

    /// <summary>
    /// Dictionary.Add throws on a repeated key. buildColumnMetaData puts each hidden column index
    /// at most once.
    /// </summary>
    private object descPut(Dictionary<object, object> map, object key, object value)
    {
        map.Add(key, value);
        return map;
    }

    /// <summary>
    /// Build state of one object inside toStruct: its descriptor, one value slot per field, and the
    /// index of the next attribute to fill. toStruct compares that index with values.Length to know
    /// when the object is complete.
    /// </summary>
    private class ObjInstBldCtx
    {
        public TbStructDescriptor desc;
        public object[] values;
        public int attrProcessed;

        public ObjInstBldCtx(TbStructDescriptor desc)
        {
            this.desc = desc;
            this.values = new object[desc.getNumOfFields()];
            this.attrProcessed = 0;
        }
    }
    }
}
