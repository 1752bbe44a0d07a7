/*
 * Binds one TimeSpan parameter as a 4-byte length prefix followed by its converted bytes and
 * padding. Unlike the string binder, it converts first into the slot 4 bytes past the current
 * position, then writes the length in front of those bytes, so no placeholder is needed.
 */
using System;
using Brisania.DataAccess.Client;
using ixnefen.comm;
using ixnefen.data;

namespace ixnefen.dpl.binder
{
    internal class DPLTimeSpanBinder : DPLBinder
    {
        public DPLTimeSpanBinder()
        {
        }

        public override void bind(BrisaniaConnection conn, TbDirPathStream stream,
            TbStreamDataWriter writer, int paramIndex, int length)
        {
            var typeConverter = conn.TypeConverter;
            TimeSpan paramTimeSpan = stream.getParamTimeSpan(paramIndex);
            var dataType = stream.DPLMetaData.getDataType(paramIndex + 1);
            
            // Fixed reservation of 36 bytes covers the 4-byte prefix plus the converted value.
            writer.makeBufferAvailable(36);
            var rawBytes = writer.StreamBuf.RawBytes;
            var index = writer.BufferedDataSize + 4;

            var offset = typeConverter.castFromTimeSpan(rawBytes, index, paramTimeSpan, dataType);
            
            // This writes at the current position, filling the 4 bytes skipped by index.
            writer.writeInt(offset, 4);
            writer.moveOffset(offset);
            writer.writePaddingDPL(offset);
        }
    }
}
