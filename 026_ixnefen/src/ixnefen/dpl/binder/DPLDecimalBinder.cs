/*
 * Writes one Decimal column into the load buffer after reserving 26 bytes. It writes a 0 length
 * word, converts the number straight into the raw buffer for the column's data type, advances past
 * the bytes and pads them. It then overwrites the placeholder at the saved offset with the
 * converted size.
 */
using Brisania.DataAccess.Client;
using ixnefen.comm; 
using ixnefen.data;

namespace ixnefen.dpl.binder
{
	class DPLDecimalBinder : DPLBinder
	{

		/// <param name="conn">connection</param>
		/// <param name="stream">direct path stream</param>
		/// <param name="writer">writer</param>
		/// <param name="paramIndex">param index</param>
		/// <param name="length">bind data length</param>
		public override void bind(BrisaniaConnection conn, TbDirPathStream stream, TbStreamDataWriter writer, int paramIndex, int length)
		{
			DataTypeConverter converter = conn.TypeConverter;
			int dplType = stream.DPLMetaData.getDataType(paramIndex+1);
			decimal number = stream.getParamDecimal(paramIndex);
			writer.makeBufferAvailable(26);
			//extended space
			sbyte[] systemBuffer;
			int offset;
			
			systemBuffer = writer.StreamBuf.RawBytes;
			offset = writer.BufferedDataSize;

			// Placeholder; startOffset is read after this write, so the converted bytes land just
			// past the length word.
			writer.writeInt(0, 4);
			int startOffset = writer.BufferedDataSize;
			int bindDataSize = converter.castFromDecimal(
				systemBuffer, startOffset, number, dplType);
			writer.moveOffset(bindDataSize);
			writer.writePaddingDPL(bindDataSize);
			writer.reWriteInt(offset, bindDataSize, 4);
		}
	}
}
