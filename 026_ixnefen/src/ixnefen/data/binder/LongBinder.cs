/*
 * Encodes one 64-bit integer parameter into the writer's stream buffer as a one-byte length
 * followed by the bytes from the connection's type converter. Both bind overloads go through
 * innerBind. It picks the row's value, adjusts it for Decimal parameters, writes it in place and
 * advances the writer. The bind overloads then pass the byte count to writePadding, and bindDFR
 * writes nothing.
 */
using System;
using ixnefen.util;
using TbCommon = ixnefen.util.TbCommon;
using ixnefen.err;
using Brisania.DataAccess.Client;

namespace ixnefen.data.binder
{
    public class LongBinder : Binder
    {

        public LongBinder()
        {
        }

        /// <summary>
        /// Returns the total bytes written: the value bytes plus one length byte.
        /// </summary>
        private int innerBind(BrisaniaConnection conn, BrisaniaCommand pstmt, ixnefen.comm.TbStreamDataWriter writer, int rowIndex, int paramIndex)
        {

            DataTypeConverter typeConverter = conn.TypeConverter;
            BrisaniaParameter param = (BrisaniaParameter)pstmt.Parameters[paramIndex];
            long value;

            // A long[] value is an array bind, so the element at rowIndex is used.
            if (param.Value is long[])
            {
                value = ((long[])param.Value)[rowIndex];
            }
            else
            {
                // Unboxing needs an exact long here, so a boxed int would throw
                // InvalidCastException.
                value = (long)param.Value;
            }

            if (param.BrisaniaDbType == BrisaniaDbType.Decimal)
            {
                // The value is rounded through BrisaniaDecimal only when precision or scale
                // differs from 250.
                if (!param.InternalPrecision.Equals((byte)250) ||
                    !param.InternalScale.Equals((byte)250))
                {
                    value = Convert.ToInt64(Brisania.DataAccess.Types.BrisaniaDecimal.ConvertToPrecScaleInternal((Convert.ToDecimal(value)), param.InternalPrecision, param.InternalScale));
                }
            }

            int lengthLength = 0;
            int valueLength = 0;

            int offset = writer.BufferedDataSize;

            // Offset is taken before 23 bytes are reserved. The encoded value starts at offset +
            // 1, and its length goes in the byte at offset.
            writer.makeBufferAvailable(23);
            sbyte[] raw = writer.StreamBuf.RawBytes;

            valueLength = typeConverter.fromLong(raw, offset + 1, value);
            raw[offset] = ((sbyte)valueLength);
            lengthLength = 1;

            writer.moveOffset(valueLength + lengthLength);

            return (valueLength + lengthLength);
        }

        public override void bind(BrisaniaConnection conn, BrisaniaCommand pstmt, ixnefen.comm.TbStreamDataWriter writer, int rowIndex, int paramIndex)
        {

            int paddingLength = innerBind(conn, pstmt, writer, rowIndex, paramIndex);

            if (paddingLength != -1)
            {
                writer.writePadding(paddingLength);
            }
        }

        public override void bind(BrisaniaConnection conn, BrisaniaCommand pstmt, ixnefen.comm.TbStreamDataWriter writer, int rowIndex, int paramIndex, bool pad)
        {

            int paddingLength = innerBind(conn, pstmt, writer, rowIndex, paramIndex);

            if (pad && paddingLength != -1)
            {
                writer.writePadding(paddingLength);
            }
        }

        public override void bindDFR(BrisaniaConnection conn, BrisaniaCommand pstmt, ixnefen.comm.TbStreamDataWriter writer, int rowIndex, int paramIndex)
        { }

    } //end class
} //end namespace
