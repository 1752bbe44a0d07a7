/*
 * Sends a string parameter's text to the connection in chunks. Both bind overloads write only an
 * empty column entry. bindDFR reads the string through a StringReader in pieces of at most
 * conn.MaxDFRCharCount chars. It converts each piece with charsToBytes into the writer's buffer,
 * after a 4-byte byte count, then pads the chunk, updates a size field and flushes the connection
 * stream. It repeats this until all chars have been sent.
 */
using System.IO;
using ixnefen.err;
using ixnefen.comm;

using Brisania.DataAccess.Client;

namespace ixnefen.data.binder
{
	public class ReaderBinder:Binder
	{
		
		public ReaderBinder():base()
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
            DataTypeConverter DataTypeConverter = conn.TypeConverter;
            string data = (string)pstmt.Parameters[paramIndex].Value;
            // A null value is read as an empty string here, and the early return below handles it.
            StringReader dataReader =  new StringReader(data ?? string.Empty);
            long dataLength = data == null ? 0 : data.Length;
            TbStream stream = conn.IxneFen.Stream;
            // Chars read per pass. For example, with 4000 and a 9000-char string the loop sends
            // chunks of 4000, 4000 and 1000 chars.
            char[] buffer = new char[conn.MaxDFRCharCount];

            sbyte[] raw;

            int rawLength;
            int dataLengthOfDataReader;
            
            int offset = writer.BufferedDataSize;

            //receive void data.
            if(data == null || dataLength <= 0) {
                writer.writeRpcolData(null, 0);
                return;
            }
            
            try
            {
                while (dataLength > 0)
                {
                    // Rewinds to the starting offset, so the next chunk is built in the region the
                    // previous one used before stream.flush().
                    writer.CurDataSize = offset;
                    // The last pass asks only for the chars still left, so the read never goes
                    // past the string's length.
                    if (dataLength  < buffer.Length)
                    {
                        dataLengthOfDataReader	= dataReader.Read(buffer, 0, (int)dataLength);
                    }
                    else
                    {
                        dataLengthOfDataReader  = dataReader.Read(buffer, 0, buffer.Length);
                    }

                    if (dataLengthOfDataReader == -1)
                        break;
                    else
                    {
                        // Worst case bytes for this chunk, from chars times MaxBytesPerChar. For
                        // example, 4000 chars at 2 bytes per char gives 8000, plus 4 reserved for
                        // the count.
                        int mayReqBufLength = dataLengthOfDataReader * DataTypeConverter.MaxBytesPerChar;
                        writer.makeBufferAvailable(mayReqBufLength + 4);
                        raw = writer.StreamBuf.RawBytes;
                        // charsToBytes returns the real byte count. That count goes into the
                        // 4-byte slot at offset, and moveOffset and writePadding use it.
                        rawLength = DataTypeConverter.charsToBytes(buffer, 0, dataLengthOfDataReader, raw,
                            offset + 4, mayReqBufLength);
                        writer.writeInt(rawLength, 4);
                        writer.moveOffset(rawLength);
                        writer.writePadding(rawLength);
                        // Updates a 4-byte integer in the buffer to the buffered size less 16, so
                        // it matches the data written before the flush.
                        writer.reWriteInt(4, writer.BufferedDataSize - 16, 4);
                        stream.flush();
                        dataLength -= dataLengthOfDataReader; 
                    }
                }
            }
            catch (IOException ie)
            {
                // A read failure is reported as the driver's reader-read SQL exception, with the
                // IO message.
                throw TbError.newSQLException(TbError.READER_READ_ERROR, ie.Message);
            }
		}
    }
}
