/*
 * Writes one DateTime column as a 4-byte length word followed by the converted value and padding.
 * Unlike the Bytes and Decimal binders, it converts into the raw buffer 4 bytes past the current
 * end first, then writes the length word into that gap, so no patch step is needed.
 */
using System;

using Brisania.DataAccess.Client;
using ixnefen.data;

using ixnefen.comm;

namespace ixnefen.dpl.binder
{
	class DPLDateTimeBinder : DPLBinder
	{

		/// <param name="conn">connection</param>
		/// <param name="stream">direct path stream</param>
		/// <param name="writer">writer</param>
		/// <param name="paramIndex">param index</param>
		/// <param name="length">bind data length</param>
		public override void bind(BrisaniaConnection conn, TbDirPathStream stream, TbStreamDataWriter writer, int paramIndex, int length)
		{
			DataTypeConverter converter = conn.TypeConverter;
			DateTime dateTime = stream.getParamDateTime(paramIndex);
			int dplType = stream.DPLMetaData.getDataType(paramIndex+1);

			writer.makeBufferAvailable(36);
			//extended space
			sbyte[] systemBuffer;
			int startOffset;
			
			systemBuffer = writer.StreamBuf.RawBytes;
			// The +4 leaves the gap that writeInt fills next; writeInt advances the offset by
			// those 4 bytes, and moveOffset then skips over the converted bytes.
			startOffset = writer.BufferedDataSize + 4;

			int bindDataSize = converter.castFromDateTime(
				systemBuffer, startOffset, dateTime, dplType);
			writer.writeInt(bindDataSize, 4);

			writer.moveOffset(bindDataSize);
			writer.writePaddingDPL(bindDataSize);
		}
	}
}
