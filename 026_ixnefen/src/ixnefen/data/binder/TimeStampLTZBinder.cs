/*
 * Encodes one local-time-zone timestamp parameter into the writer's stream buffer as a one-byte
 * length followed by the bytes from the connection's type converter. innerBind selects the row's
 * element when the value is an array and writes either a NULL column or the encoded value. It
 * returns the header-plus-data size. The bind overloads pass that size to writePadding unless it
 * is the BINDED_NULL sentinel or pad is false.
 */
namespace ixnefen.data.binder
{
    using Brisania.DataAccess.Client;
    using Brisania.DataAccess.Types;
    using ixnefen.comm;

    public class TimeStampLTZBinder : Binder
	{
		public TimeStampLTZBinder()
		{
		}

		private int innerBind(BrisaniaConnection conn, BrisaniaCommand pstmt, TbStreamDataWriter writer, int rowIndex, int paramIndex)
		{
			int offset, realLength, paddingSize;            
			
			DataTypeConverter typeConv = conn.TypeConverter;
			BrisaniaParameter param = (BrisaniaParameter)pstmt.Parameters[paramIndex];
            BrisaniaTimeStampLTZ val;
            sbyte[] outData;

            // offset is read before anything is written, so it marks where the length byte goes.
            offset = writer.BufferedDataSize;

			if (param.Value is BrisaniaTimeStampLTZ[]) {
				val = ((BrisaniaTimeStampLTZ[])param.Value)[rowIndex];
			}
			else {
				val = (BrisaniaTimeStampLTZ)(param.Value);
			}

			if (val.IsNull) {
				writer.writeRpcolData(null, 0);
				return TbStreamDataWriter.BINDED_NULL;
			}

			// The converter writes from offset+1, and the size it returns fills the byte at
			// offset.
			writer.makeBufferAvailable( /* Brisania date size */12 + /* length bytes  */1);
			outData = writer.StreamBuf.RawBytes;
            int offsetVal = offset + 1;
            realLength = typeConv.fromTimeStampLTZ(outData, offsetVal, val);
			outData[offset] = (sbyte) realLength;
			// The returned count includes the length byte, so an 11-byte value gives 12.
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

		/// <summary>
		/// Same as the other bind, but padding is skipped when pad is false.
		/// </summary>
		public override void bind(BrisaniaConnection conn, BrisaniaCommand pstmt, TbStreamDataWriter writer, int rowIndex, int paramIndex, bool pad)
		{
			int paddingSize;

			paddingSize = innerBind(conn, pstmt, writer, rowIndex, paramIndex);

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
