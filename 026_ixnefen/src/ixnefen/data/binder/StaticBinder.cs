/*
 * Chooses the Binder used to encode a parameter from a numeric type code and, for some codes, the
 * parameter's BrisaniaDbType. setBinder returns a new binder on each call. Two shared instances
 * are held in static fields for callers that need a null binder or an associative-array binder.
 * Codes with no branch end in an internal data conversion error.
 */
using System;
using TbCommon = ixnefen.util.TbCommon;

using Brisania.DataAccess.Client;

namespace ixnefen.data.binder
{
	
	public class StaticBinder
	{
        /// <summary>
        /// NullBinder holds no fields, so one shared instance can serve any call.
        /// </summary>
        public static Binder nullBinder = new NullBinder();

        /// <summary>
        /// setBinder builds its own instance for code 31 instead of returning this one.
        /// </summary>
        public static Binder plsqlAssociativeArrayBinder = new PLSQLAssociativeArrayBinder();
        
        /// <summary>
        /// Several codes share a binder: 2, 3, 10 and 25 give StringBinder; 18 and 19 give
        /// NStringBinder; 4, 11 and 16 give BytesBinder; and 29 and 30 give ArrayInBinder.
        /// </summary>
        public  Binder setBinder(int tbDbType, BrisaniaDbType oracleDbType) {

            if (tbDbType == 24)
                return new BinaryDoubleBinder();
            else if (tbDbType == 23)
                return new BinaryFloatBinder();
            else if (tbDbType == 12)
            {
                // For codes 12, 13 and 20, a Blob, Clob or NClob BrisaniaDbType respectively
                // selects BytesBinder, and any other type gets the stream or reader binder.
                if (oracleDbType == BrisaniaDbType.Blob)
                    return new BytesBinder();
                else
                    return new StreamBinder();
            }
            else if (tbDbType == 25)
                return new StringBinder();
            else if (tbDbType == 2)
                return new StringBinder();
            else if (tbDbType == 13)
            {
                if (oracleDbType == BrisaniaDbType.Clob)
                    return new BytesBinder();
                else
                    return new ReaderBinder();
            }
            else if (tbDbType == 16)
                return new BytesBinder();
            else if (tbDbType == 5)
                return new DateBinder();
            else if (tbDbType == 9)
                return new IntervalDSBinder();
            else if (tbDbType == 8)
                return new IntervalYMBinder();
            else if (tbDbType == 10)
                return new StringBinder();
            else if (tbDbType == 11)
                return new BytesBinder();
            else if (tbDbType == 18)
                return new NStringBinder();
            else if (tbDbType == 20)
            {
                if (oracleDbType == BrisaniaDbType.NClob)
                    return new BytesBinder();
                else
                    return new NReaderBinder();
            }
            else if (tbDbType == 1)
            {
                // Code 1 maps by numeric type, with Int16 and Int32 sharing IntBinder.
                if (oracleDbType == BrisaniaDbType.Int16 || oracleDbType == BrisaniaDbType.Int32)
                    return new IntBinder();
                if (oracleDbType == BrisaniaDbType.Int64)
                    return new LongBinder();
                if (oracleDbType == BrisaniaDbType.Single)
                    return new FloatBinder();
                if (oracleDbType == BrisaniaDbType.Double)
                    return new DoubleBinder();
                if (oracleDbType == BrisaniaDbType.Decimal)
                    return new DecimalBinder();
            }
            else if (tbDbType == 19)
                return new NStringBinder();
            else if (tbDbType == 4)
                return new BytesBinder();
            else if (tbDbType == 7)
                return new TimeStampBinder();
            else if (tbDbType == 22)
                return new TimeStampLTZBinder();
            else if (tbDbType == 21)
                return new TimeStampTZBinder();
            else if (tbDbType == 3)
                return new StringBinder();
            else if (tbDbType == 31)
                return new PLSQLAssociativeArrayBinder();
            else if (tbDbType == 32)
                return new StructInBinder();
            else if (tbDbType == 29)
                return new ArrayInBinder();
            else if (tbDbType == 30)
                return new ArrayInBinder();
            // Reached for unlisted codes, and for code 1 when the BrisaniaDbType is none of the
            // six types tested above.
            throw ixnefen.err.TbError.newSQLException(ixnefen.err.TbError.INTERNAL_DATA_CONVERSION_FAIL);
        }
	}
}
