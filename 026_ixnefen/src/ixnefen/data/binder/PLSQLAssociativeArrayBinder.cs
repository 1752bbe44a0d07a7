/*
 * Binds an enumerable parameter value as an array of typed elements. innerBind copies the elements
 * into a list and fills in Size from the count when it is zero. It writes a 12-byte header and
 * then the element count. Each element then goes out as a 4-byte tag, a length-prefixed value
 * encoded by the connection's converter, padding and a 4-byte zero. A NullInsert entry in
 * ArrayBindStatus turns that element into a zero-length value. Both bind overloads delegate to
 * innerBind, so the pad flag has no effect here.
 */
using System;
using System.Collections;
using ixnefen.util;
using Brisania.DataAccess.Client;
using ixnefen.comm;

namespace ixnefen.data.binder
{

    internal class PLSQLAssociativeArrayBinder : Binder
    {

        public PLSQLAssociativeArrayBinder()
            : base()
        {
        }

        /// <summary>
        /// Writes the whole array in one pass into the writer's buffer; rowIndex is not read, and
        /// every element of the value is sent.
        /// </summary>
        private void innerBind(BrisaniaConnection conn, BrisaniaCommand pstmt, TbStreamDataWriter writer, int rowIndex, int paramIndex)
        {
            DataTypeConverter conv = conn.TypeConverter;
            ArrayList res = new ArrayList();

            // A null value is sent as an empty column entry, with no header and no count.
            if (pstmt.Parameters[paramIndex].Value == null)
            {
                writer.writeRpcolData(null, 0);
                return;
            }

            // Any IEnumerable is accepted, such as an array or a list. Its elements are copied so
            // they can be indexed and counted below.
            IEnumerable enumerable = pstmt.Parameters[paramIndex].Value as IEnumerable;
            if (enumerable != null)
            {
                foreach (object element in enumerable)
                {
                    res.Add(element);
                }
            }
            else
            {
                throw new InvalidOperationException("BrisaniaParameter.Value is invalid");
            }

            // A Size of 0 is replaced by the element count. For example, a five-element array with
            // Size 0 leaves Size at 5.
            if (pstmt.Parameters[paramIndex].Size == 0)
            {
                pstmt.Parameters[paramIndex].Size = res.Count;
            }

            // The header is three 4-byte integers: the parameter's TbDbType, the data type code
            // mapped from BrisaniaDbType, and the element count.
            sbyte[] request = new sbyte[12];
            TbCommon.int2Bytes(pstmt.Parameters[paramIndex].TbDbType, request, 0, 4);
            TbCommon.int2Bytes(DataType.getDataType(pstmt.Parameters[paramIndex].BrisaniaDbType), request, 4, 4);
            TbCommon.int2Bytes(res.Count, request, 4 + 4, 4);

            writer.writeRpcolData(request, request.Length);

            // The element count is written once more after the header, as its own 4-byte integer.
            writer.writeInt(res.Count, 4);
            
            // Only the seven listed types are supported; any other BrisaniaDbType falls to the
            // default case and throws. Every case uses the same element layout.
            switch (pstmt.Parameters[paramIndex].BrisaniaDbType)
            {
                case BrisaniaDbType.Decimal:
                    for (int i = 0; i < res.Count; i++)
                    {
                        // By C# precedence this is 1 | ((type << 8) & ~0xFF), so the low byte is 1
                        // and the type code sits above it. For example, a code of 5 gives 0x501,
                        // which is 1281.
                        int preservedSize = 1 | DataType.getDataType(pstmt.Parameters[paramIndex].BrisaniaDbType) << 8 & ~0xFF;
                        writer.writeInt(preservedSize, 4);
                        
                        // A Decimal element goes through decimal and then double, so it is encoded
                        // by fromDouble like the Double case.
                        double value = Convert.ToDouble(Convert.ToDecimal(res[i]));

                        sbyte[] raw;

                        // Position of the value's length byte; the encoded value follows it at
                        // offset + 1.
                        int offset = writer.BufferedDataSize;

                        int valueLength = 0;
                        // ArrayBindStatus is optional. When it is present it is indexed by element
                        // position, so it must have at least res.Count entries.
                        bool bindStatusExist = pstmt.Parameters[paramIndex].ArrayBindStatus != null;

                        // Reserves 23 bytes for the length byte and the converted number before
                        // the raw array is taken, because the buffer reference may change.
                        writer.makeBufferAvailable(23);
                        raw = writer.StreamBuf.RawBytes;

                        // A NullInsert element keeps its tag but gets a length byte of 0 and no
                        // value bytes.
                        if (bindStatusExist && pstmt.Parameters[paramIndex].ArrayBindStatus[i] == BrisaniaParameterStatus.NullInsert)
                        {
                            valueLength = 0;
                            raw[offset] = (sbyte)(valueLength);

                            writer.moveOffset(1);

                            writer.writePadding(1);

                            writer.writeInt(0, 4);
                        }
                        else
                        {
                            // fromDouble writes the encoded number after the length byte and
                            // returns its byte count, which is then stored at offset as a single
                            // signed byte.
                            valueLength = conv.fromDouble(raw, offset + 1, value);
                            raw[offset] = (sbyte)(valueLength);

                            writer.moveOffset(valueLength + 1);

                            writer.writePadding(valueLength + 1);

                            // Each element ends with a 4-byte zero after its padding.
                            writer.writeInt(0, 4);
                        }
                    }
                    break;

                case BrisaniaDbType.Double:
                    for (int i = 0; i < res.Count; i++)
                    {
                        int preservedSize = 1 | DataType.getDataType(pstmt.Parameters[paramIndex].BrisaniaDbType) << 8 & ~0xFF;
                        writer.writeInt(preservedSize, 4);
                        
                        double value = Convert.ToDouble(res[i]);

                        sbyte[] raw;

                        int offset = writer.BufferedDataSize;

                        int valueLength = 0;
                        bool bindStatusExist = pstmt.Parameters[paramIndex].ArrayBindStatus != null;

                        writer.makeBufferAvailable(23);
                        raw = writer.StreamBuf.RawBytes;

                        if (bindStatusExist && pstmt.Parameters[paramIndex].ArrayBindStatus[i] == BrisaniaParameterStatus.NullInsert)
                        {
                            valueLength = 0;
                            raw[offset] = (sbyte)(valueLength);

                            writer.moveOffset(1);

                            writer.writePadding(1);

                            writer.writeInt(0, 4);
                        }
                        else
                        {
                            valueLength = conv.fromDouble(raw, offset + 1, value);
                            raw[offset] = (sbyte)(valueLength);

                            writer.moveOffset(valueLength + 1);

                            writer.writePadding(valueLength + 1);

                            writer.writeInt(0, 4);
                        }
                    }
                    break;

                case BrisaniaDbType.Single:
                    for (int i = 0; i < res.Count; i++)
                    {
                        int preservedSize = 1 | DataType.getDataType(pstmt.Parameters[paramIndex].BrisaniaDbType) << 8 & ~0xFF;
                        writer.writeInt(preservedSize, 4);

                        // Single elements are converted to float and encoded with fromFloat rather
                        // than fromDouble.
                        float value = Convert.ToSingle(res[i]);

                        sbyte[] raw;

                        int offset = writer.BufferedDataSize;

                        int valueLength = 0;
                        bool bindStatusExist = pstmt.Parameters[paramIndex].ArrayBindStatus != null;

                        writer.makeBufferAvailable(23);
                        raw = writer.StreamBuf.RawBytes;

                        if (bindStatusExist && pstmt.Parameters[paramIndex].ArrayBindStatus[i] == BrisaniaParameterStatus.NullInsert)
                        {
                            valueLength = 0;
                            raw[offset] = (sbyte)(valueLength);

                            writer.moveOffset(1);

                            writer.writePadding(1);

                            writer.writeInt(0, 4);
                        }
                        else
                        {
                            valueLength = conv.fromFloat(raw, offset + 1, value);
                            raw[offset] = (sbyte)(valueLength);

                            writer.moveOffset(valueLength + 1);

                            writer.writePadding(valueLength + 1);

                            writer.writeInt(0, 4);
                        }
                    }
                    break;

                case BrisaniaDbType.Int16:
                    for (int i = 0; i < res.Count; i++)
                    {
                        int preservedSize = 1 | DataType.getDataType(pstmt.Parameters[paramIndex].BrisaniaDbType) << 8 & ~0xFF;
                        writer.writeInt(preservedSize, 4);
                        
                        // Convert.ToInt16 throws OverflowException for values outside the short
                        // range, such as 40000.
                        short value = Convert.ToInt16(res[i]);

                        sbyte[] raw;

                        int offset = writer.BufferedDataSize;

                        int valueLength = 0;
                        bool bindStatusExist = pstmt.Parameters[paramIndex].ArrayBindStatus != null;

                        writer.makeBufferAvailable(23);
                        raw = writer.StreamBuf.RawBytes;

                        if (bindStatusExist && pstmt.Parameters[paramIndex].ArrayBindStatus[i] == BrisaniaParameterStatus.NullInsert)
                        {
                            valueLength = 0;
                            raw[offset] = (sbyte)(valueLength);

                            writer.moveOffset(1);

                            writer.writePadding(1);

                            writer.writeInt(0, 4);
                        }
                        else
                        {
                            // The short widens to int and is encoded by fromInt, the same as the
                            // Int32 case.
                            valueLength = conv.fromInt(raw, offset + 1, value);
                            raw[offset] = (sbyte)(valueLength);

                            writer.moveOffset(valueLength + 1);

                            writer.writePadding(valueLength + 1);

                            writer.writeInt(0, 4);
                        }
                    }
                    break;

                case BrisaniaDbType.Int32:
                    for (int i = 0; i < res.Count; i++)
                    {
                        int preservedSize = 1 | DataType.getDataType(pstmt.Parameters[paramIndex].BrisaniaDbType) << 8 & ~0xFF;
                        writer.writeInt(preservedSize, 4);
                        
                        int value = Convert.ToInt32(res[i]);

                        sbyte[] raw;

                        int offset = writer.BufferedDataSize;

                        int valueLength = 0;
                        bool bindStatusExist = pstmt.Parameters[paramIndex].ArrayBindStatus != null;

                        writer.makeBufferAvailable(23);
                        raw = writer.StreamBuf.RawBytes;

                        if (bindStatusExist && pstmt.Parameters[paramIndex].ArrayBindStatus[i] == BrisaniaParameterStatus.NullInsert)
                        {
                            valueLength = 0;
                            raw[offset] = (sbyte)(valueLength);

                            writer.moveOffset(1);

                            writer.writePadding(1);

                            writer.writeInt(0, 4);
                        }
                        else
                        {
                            valueLength = conv.fromInt(raw, offset + 1, value);
                            raw[offset] = (sbyte)(valueLength);

                            writer.moveOffset(valueLength + 1);

                            writer.writePadding(valueLength + 1);

                            writer.writeInt(0, 4);
                        }
                    }
                    break;

                case BrisaniaDbType.Int64:
                    for (int i = 0; i < res.Count; i++)
                    {
                        int preservedSize = 1 | DataType.getDataType(pstmt.Parameters[paramIndex].BrisaniaDbType) << 8 & ~0xFF;
                        writer.writeInt(preservedSize, 4);
                        
                        // Int64 elements are encoded with fromLong so that values beyond the int
                        // range keep all their digits.
                        long value = Convert.ToInt64(res[i]);

                        sbyte[] raw;

                        int offset = writer.BufferedDataSize;

                        int valueLength = 0;
                        bool bindStatusExist = pstmt.Parameters[paramIndex].ArrayBindStatus != null;

                        writer.makeBufferAvailable(23);
                        raw = writer.StreamBuf.RawBytes;

                        if (bindStatusExist && pstmt.Parameters[paramIndex].ArrayBindStatus[i] == BrisaniaParameterStatus.NullInsert)
                        {
                            valueLength = 0;
                            raw[offset] = (sbyte)(valueLength);

                            writer.moveOffset(1);

                            writer.writePadding(1);

                            writer.writeInt(0, 4);
                        }
                        else
                        {
                            valueLength = conv.fromLong(raw, offset + 1, value);
                            raw[offset] = (sbyte)(valueLength);

                            writer.moveOffset(valueLength + 1);

                            writer.writePadding(valueLength + 1);

                            writer.writeInt(0, 4);
                        }
                    }
                    break;

                case BrisaniaDbType.Varchar2:
                    for (int i = 0; i < res.Count; i++)
                    {
                        int preservedSize = 1 | DataType.getDataType(pstmt.Parameters[paramIndex].BrisaniaDbType) << 8 & ~0xFF;
                        writer.writeInt(preservedSize, 4);
                        
                        // The cast throws InvalidCastException when an element is not a string.
                        string value = (string)(res[i]);

                        // A NullInsert status overrides the element's value and sends it as null.
                        if (pstmt.Parameters[paramIndex].ArrayBindStatus != null &&
                            pstmt.Parameters[paramIndex].ArrayBindStatus[i] == BrisaniaParameterStatus.NullInsert)
                        {
                            value = null;
                        }

                        sbyte[] raw;

                        int maybeRequiredBufLength;
                        if (value != null)
                        {
                            // Upper bound on the encoded size, from the char count times the
                            // converter's widest char. The real size can be smaller.
                            maybeRequiredBufLength = value.Length * conv.MaxBytesPerChar;
                        }
                        else
                        {
                            maybeRequiredBufLength = 0;
                        }

                        int lengthLength;
                        int valueLength;

                        int offset = writer.BufferedDataSize;

                        // Reserves the estimate plus 3 bytes, the longest length prefix.
                        writer.makeBufferAvailable(maybeRequiredBufLength + 3);
                        raw = writer.StreamBuf.RawBytes;

                        // When even the worst case fits in 250 bytes, one length byte is enough,
                        // and the value is encoded right after it.
                        if (maybeRequiredBufLength <= 250)
                        {
                            if (value != null)
                            {
                                valueLength = conv.fromString(raw, offset + 1, value);
                                raw[offset] = (sbyte)(valueLength);
                                lengthLength = 1;
                            }
                            else
                            {
                                valueLength = 0;
                                raw[offset] = (sbyte)(valueLength);
                                lengthLength = 1;
                            }
                        }
                        else
                        {
                            // A large estimate leaves room for a 3-byte prefix, so encoding starts
                            // at offset + 3 before the real length is known.
                            valueLength = conv.fromString(raw, offset + 3, value);

                            if (valueLength > 250)
                            {
                                // A long value gets the marker 254 followed by the length as two
                                // big-endian bytes. For example, 300 bytes gives 254, 1, 44.
                                raw[offset] = unchecked((sbyte)254);
                                raw[offset + 1] = (sbyte)(255 & (valueLength >> 8));
                                raw[offset + 2] = (sbyte)(255 & valueLength);
                                lengthLength = 3;
                            }
                            else
                            {
                                // The estimate was too high. For example, 100 ASCII chars at 3
                                // bytes per char are estimated at 300 bytes but encode to 100. So
                                // one length byte is used and the bytes are shifted back two
                                // places to sit right after it.
                                raw[offset] = (sbyte)(valueLength);
                                lengthLength = 1;
                                Array.Copy(raw, (offset + 3), raw, (offset + 1), (valueLength));
                            }
                        }

                        // The offset and padding cover both the prefix and the value, so the next
                        // element starts after them.
                        writer.moveOffset(valueLength + lengthLength);

                        writer.writePadding(valueLength + lengthLength);

                        writer.writeInt(0, 4);
                    }
                    break;

                default:
                    {
                        // The exception carries the unsupported BrisaniaDbType as an int.
                        throw ixnefen.err.TbError.newSQLException(ixnefen.err.TbError.INTERNAL_UNSUPPORTED_DATA_TYPE,
                                (int)pstmt.Parameters[paramIndex].BrisaniaDbType);
                    }
            }
        }

        public override void bind(BrisaniaConnection conn, BrisaniaCommand pstmt, TbStreamDataWriter writer, int rowIndex, int paramIndex)
        {

            innerBind(conn, pstmt, writer, rowIndex, paramIndex);

        }

        public override void bind(BrisaniaConnection conn, BrisaniaCommand pstmt, TbStreamDataWriter writer, int rowIndex, int paramIndex, bool pad)
        {

            innerBind(conn, pstmt, writer, rowIndex, paramIndex);

        }

        /// <summary>
        /// This binder writes nothing through bindDFR; the whole array is sent by bind.
        /// </summary>
        public override void bindDFR(BrisaniaConnection conn, BrisaniaCommand pstmt, TbStreamDataWriter writer, int rowIndex, int paramIndex)
        { }
    }
}
