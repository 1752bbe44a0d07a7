/*
 * Writes one byte-array column as a 4-byte length word followed by the converted bytes and
 * padding. Type 15 columns are converted as type 4. The length word is first written as 0 and
 * patched afterwards, because the converted size is known only after castFromBytes writes directly
 * into the writer's raw buffer.
 */
using ixnefen.comm; 
using Brisania.DataAccess.Client;
using ixnefen.data;

namespace ixnefen.dpl.binder
{
	class DPLBytesBinder : DPLBinder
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
			if (dplType == 15)
			{
				dplType = 4;
			}
			sbyte[] data = stream.getParamBytes(paramIndex);
			// Reserves the raw data length plus 4 bytes for the length word before the raw buffer
			// and offset are read.
			writer.makeBufferAvailable(data.Length + 4);
			//extended space
			sbyte[] systemBuffer = writer.StreamBuf.RawBytes;
			int offset = writer.BufferedDataSize;

			writer.writeInt(0, 4);
			int startOffset = writer.BufferedDataSize;
			int bindDataSize = converter.castFromBytes(systemBuffer, startOffset, data, dplType);
			writer.moveOffset(bindDataSize);
			writer.writePaddingDPL(bindDataSize);
			// Patches the placeholder at the saved offset with the converted size; the padding
			// written just before is not counted in it.
			writer.reWriteInt(offset, bindDataSize, 4);
		}

	}
}
