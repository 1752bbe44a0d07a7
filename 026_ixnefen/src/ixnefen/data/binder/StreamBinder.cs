/*
 * Sends a binary parameter to the connection in chunks of up to 65532 bytes. Both bind overloads
 * write only an empty column entry. bindDFR takes a byte[] or an sbyte[] value and wraps it in a
 * MemoryStream. It reads each chunk straight into the writer's buffer after a 4-byte byte count,
 * then pads the chunk, updates a size field and flushes the connection stream until the array is
 * used up.
 */
using ixnefen.err;
using System.IO;
using ixnefen.comm;

using Brisania.DataAccess.Client;

namespace ixnefen.data.binder
{
	public class StreamBinder:Binder
	{
		
		public StreamBinder():base()
		{
		}
		
		
		public  override void  bind(BrisaniaConnection conn, BrisaniaCommand pstmt, TbStreamDataWriter writer, int rowIndex, int paramIndex)
		{
			writer.writeRpcolData(null, 0);
		}
		
		public  override void  bind(BrisaniaConnection conn, BrisaniaCommand pstmt, TbStreamDataWriter writer, int rowIndex, int paramIndex, bool pad)
		{
			writer.writeRpcolData(null, 0);
		}
		
		public  override void  bindDFR(BrisaniaConnection conn, BrisaniaCommand pstmt, TbStreamDataWriter writer, int rowIndex, int paramIndex)
        {
            byte[] data;
            BrisaniaParameter parameter = (BrisaniaParameter)pstmt.Parameters[paramIndex];
            // An sbyte[] is converted to byte[]. Any other non-null type fails the byte[] cast
            // with InvalidCastException.
            if (parameter.Value is sbyte[])
            {
                data = SupportClass.ToByteArray((sbyte[])parameter.Value);
            }
            else
            {
                data = (byte[])parameter.Value;
            }
            long dataLength = data == null ? 0 : data.Length;
            Stream dataReader = data == null ? null : new MemoryStream(data);
            TbStream stream = conn.IxneFen.Stream;
            sbyte[] raw;
            int dataLengthOfDataReader = 0;
            int rawLength = 0;
            
            // Starting buffer position; each chunk is rebuilt from here after the previous flush.
            int offset = writer.BufferedDataSize;

            //receive void data.
            if (data == null)
            {
                writer.writeRpcolData(null, 0);
                return;
            }

            try
            {
                while (dataLength > 0)
                {
                    writer.CurDataSize = offset;
                    // Each chunk is capped at 65532 bytes, 65536 with the count. For example,
                    // 150000 bytes go out as 65532, 65532 and 18936.
                    if (dataLength  < 65532)
                    {
                        rawLength = (int)dataLength;
                    }
                    else
                    {
                        rawLength = 65532;
                    }

                    writer.makeBufferAvailable(rawLength + 4);
                    raw = writer.StreamBuf.RawBytes;
                    // The bytes are read straight to offset + 4 with no conversion, and the number
                    // of bytes read becomes the chunk's count.
                    dataLengthOfDataReader = SupportClass.ReadInput(dataReader, raw, offset + 4, rawLength);

                    if (dataLengthOfDataReader == -1)
                        break;
                    else
                    {
                        writer.writeInt(dataLengthOfDataReader, 4);
                        writer.moveOffset(dataLengthOfDataReader); 
                        writer.writePadding(dataLengthOfDataReader);
                        // Updates a 4-byte integer in the buffer to the buffered size less 16
                        // before the chunk is flushed.
                        writer.reWriteInt(4, writer.BufferedDataSize - 16, 4);
                        stream.flush();
                        dataLength -= dataLengthOfDataReader; 
                    }
                }
            }
            catch (IOException)
            {
                // IO errors become the driver's reader-read SQL exception; the IO message is not
                // passed on.
                throw TbError.newSQLException(TbError.READER_READ_ERROR);
            }
		}
    }
}
