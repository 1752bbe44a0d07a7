/*
 * Writes a timestamp parameter as a one-byte length followed by the converter's encoded bytes,
 * then pads the slot. innerBind picks the value from a single DateTime, a DateTime or
 * BrisaniaTimeStamp array indexed by rowIndex, or a BrisaniaTimeStamp, and returns the byte count
 * or BINDED_NULL so the bind overloads know whether to pad.
 */
namespace ixnefen.data.binder
{
	using System;
    using Brisania.DataAccess.Client;
    using Brisania.DataAccess.Types;
    using ixnefen.comm;

    public class TimeStampBinder : Binder
	{
        public TimeStampBinder()
		{
		}

        /// <summary>
        /// Returns the number of bytes written (length byte plus encoding) or BINDED_NULL when the
        /// value is null.
        /// </summary>
        private int innerBind(BrisaniaConnection conn, BrisaniaCommand pstmt, TbStreamDataWriter writer, int rowIndex, int paramIndex)
		{
			int offset, realLength, paddingSize;

			DataTypeConverter typeConv = conn.TypeConverter;
			BrisaniaParameter param = (BrisaniaParameter)pstmt.Parameters[paramIndex];
            BrisaniaTimeStamp val;

            if (param.Value == null) {
                writer.writeRpcolData(null, 0);
                return TbStreamDataWriter.BINDED_NULL;
            }

            if (param.NetType == typeof(System.DateTime))
            {
                // An object array holding DateTime values is indexed by rowIndex and converted
                // explicitly to BrisaniaTimeStamp.
                if (param.Value is Object[])
                {
                    val = (BrisaniaTimeStamp)(System.DateTime)((Object[])param.Value)[rowIndex];
                }
                else
                {
                    val = new BrisaniaTimeStamp((System.DateTime)param.Value);
                }
            }
            else if (param.NetType == typeof(System.DateTime[]))
            {
                val = new BrisaniaTimeStamp(((System.DateTime[])param.Value)[rowIndex]);
            }
            else if (param.NetType == typeof(BrisaniaTimeStamp[]))
            {
                val = new BrisaniaTimeStamp(((BrisaniaTimeStamp[])param.Value)[rowIndex].Value);
            }
            else
            {
                val = (BrisaniaTimeStamp)(param.Value);
            }

            sbyte[] outData;

			offset = writer.BufferedDataSize;
			if ( /* null check */param.Value == null) {
				writer.writeRpcolData(null, 0);
				return TbStreamDataWriter.BINDED_NULL;
			}
			// Reserves 13 bytes: up to 12 encoded bytes plus the length byte.
			writer.makeBufferAvailable( /* Brisania date size */12 + /* length bytes  */1);
			outData = writer.StreamBuf.RawBytes;
			// The encoding goes at offset+1; for example, a 12-byte result stores 12 at offset,
			// advances 13 and returns 13.
			realLength = typeConv.fromTimeStamp(outData, offset+1, val);
			outData[offset] = (sbyte) realLength;
			paddingSize = realLength + 1;
			writer.moveOffset(paddingSize);
			return paddingSize;
		}

		public override void bind(BrisaniaConnection conn, BrisaniaCommand pstmt, TbStreamDataWriter writer, int rowIndex, int paramIndex)
		{
			int paddingSize;

			paddingSize = innerBind(conn, pstmt, writer, rowIndex, paramIndex);

			// Null values are written without padding.
			if (paddingSize != TbStreamDataWriter.BINDED_NULL) {
				writer.writePadding(paddingSize);
			}
		}

		public override void bind(BrisaniaConnection conn, BrisaniaCommand pstmt, TbStreamDataWriter writer, int rowIndex, int paramIndex, bool pad)
		{
			int paddingSize;

			paddingSize = innerBind(conn, pstmt, writer, rowIndex, paramIndex);

			// Padding is applied only when the caller requests it and the value is not null.
			if (pad == true && paddingSize != TbStreamDataWriter.BINDED_NULL) {
				writer.writePadding(paddingSize);
			}
		}

		public override void bindDFR(BrisaniaConnection conn, BrisaniaCommand pstmt, TbStreamDataWriter writer, int rowIndex, int paramIndex)
		{
			/* Do nothing - We should not reach here. */
		}
    }
}
