/*
 * Encodes one time-zone timestamp parameter into the writer's stream buffer as a length byte
 * followed by the type converter's output. innerBind takes the row's element from an array value
 * or the single value otherwise. A NULL is sent through writeRpcolData and signalled with
 * BINDED_NULL. Otherwise the value is encoded after a one-byte length header and the writer is
 * advanced. The bind overloads then add padding for the returned size, one of them only when pad
 * is true.
 */
namespace ixnefen.data.binder
{
	using Brisania.DataAccess.Client;
	using Brisania.DataAccess.Types;
	using ixnefen.comm;
    
	public class TimeStampTZBinder : Binder
	{
		public TimeStampTZBinder()
		{
		}

		private int innerBind(BrisaniaConnection conn, BrisaniaCommand pstmt, TbStreamDataWriter writer, int rowIndex, int paramIndex)
		{
			int offset, realLength, paddingSize;

			DataTypeConverter typeConv = conn.TypeConverter;
			BrisaniaParameter param = (BrisaniaParameter)pstmt.Parameters[paramIndex];
            BrisaniaTimeStampTZ val;
            sbyte[] outData;

			// Captured before writing so the length byte can be placed in front of the converter's
			// output.
			offset = writer.BufferedDataSize;
			if (param.Value is BrisaniaTimeStampTZ[]) {
				val = ((BrisaniaTimeStampTZ[])param.Value)[rowIndex];
			}
			else {
				val = (BrisaniaTimeStampTZ)(param.Value);
			}

			if (val.IsNull) {
				writer.writeRpcolData(null, 0);
				return TbStreamDataWriter.BINDED_NULL;
			}

			// Room for the converter output plus the one length byte at offset.
			writer.makeBufferAvailable(17 + 1);
			outData = writer.StreamBuf.RawBytes;
			realLength = typeConv.fromTimeStampTZ(outData, offset+1, val);
			outData[offset] = (sbyte) realLength;
			// Size returned to callers includes the length byte, so padding covers header and data
			// together.
			paddingSize = realLength + 1;
			writer.moveOffset(paddingSize);
            return paddingSize;
		}

		public override void bind(BrisaniaConnection conn, BrisaniaCommand pstmt, TbStreamDataWriter writer, int rowIndex, int paramIndex)
		{
			int paddingSize;

			paddingSize = innerBind(conn, pstmt, writer, rowIndex, paramIndex);

			if (paddingSize != TbStreamDataWriter.BINDED_NULL) {
				writer.writePadding(paddingSize);
			}
		}

		public override void bind(BrisaniaConnection conn, BrisaniaCommand pstmt, TbStreamDataWriter writer, int rowIndex, int paramIndex, bool pad)
		{
			int paddingSize;

			paddingSize = innerBind(conn, pstmt, writer, rowIndex, paramIndex);

			// Padding is written only when requested and the value was not NULL.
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
