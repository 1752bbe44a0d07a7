/*
 * Binds one string parameter into a direct-path write buffer as a 4-byte length followed by the
 * converted bytes and padding. The length is not known until conversion ends, so a zero
 * placeholder is written first and patched afterwards. Space is reserved up front so the converter
 * can write straight into the raw buffer.
 */
using Brisania.DataAccess.Client;
using ixnefen.comm;
using ixnefen.data;

namespace ixnefen.dpl.binder
{
    public class DPLStringBinder : DPLBinder
    {
        public DPLStringBinder()
        {
        }

        public override void bind(BrisaniaConnection conn, TbDirPathStream stream, TbStreamDataWriter writer,
            int paramIndex, int length)
        {
            var typeConverter = conn.TypeConverter;

            // The metadata lookup takes paramIndex + 1, while the stream accessor takes paramIndex
            // itself.
            var dataType = stream.DPLMetaData.getDataType(paramIndex + 1);

            var paramString = stream.getParamString(paramIndex);
            // Worst-case byte size: a 10-character string with MaxBytesPerChar 3 reserves 30
            // bytes, plus 4 for the length prefix.
            var writeStringMaxByte = paramString.Length * typeConverter.MaxBytesPerChar;

            writer.makeBufferAvailable(writeStringMaxByte + 4);
            var rawBytes = writer.StreamBuf.RawBytes;
            var index1 = writer.BufferedDataSize;

            // Zero placeholder whose position index1 records; the real byte count returned by
            // castFromString overwrites it on the last line.
            writer.writeInt(0, 4);

            var index2 = writer.BufferedDataSize;

            var offset =
                typeConverter.castFromString(rawBytes, index2, paramString, dataType);

            writer.moveOffset(offset);
            writer.writePaddingDPL(offset);
            writer.reWriteInt(index1, offset, 4);
        }
    }
}
