/*
 * Decodes values in order from a StreamBuffer holding one received message body, keeping a read
 * offset that each call advances. Every read first checks the requested length against the
 * buffer's data size and throws INTERNAL_COMM_IO_ERROR_READ_STREAM_BUFFER if it would run past the
 * end. Strings go through the DataTypeConverter given at construction, and padded reads then skip
 * the TbCommon.getPadLength bytes that follow the value.
 */
namespace ixnefen.comm
{
    using System;
    using TbError = ixnefen.err.TbError;
	using DataTypeConverter = ixnefen.data.DataTypeConverter;
	using StreamBuffer = ixnefen.data.StreamBuffer;
	using TbCommon = ixnefen.util.TbCommon;

	public class TbStreamDataReader
	{
        public TbStreamDataReader(StreamBuffer buf, DataTypeConverter typeConverter)
        {
            this.typeConverter = typeConverter;
            initialize(buf);
        }

        public virtual void initialize(StreamBuffer buf)
        {
            this.buf = buf;
            curReadOffset = 0;
        }

        /// <exception cref="TbError.INTERNAL_COMM_IO_ERROR_READ_STREAM_BUFFER">
        /// 버퍼가 없거나 버퍼의 데이터 사이즈가 없는 경우
        /// offset이 데이터 사이즈와 같거나 큰 경우
        /// offset에 len을 더한 값이 데이터 사이즈보다 큰 경우</exception>
        private void isBufferAvailable(int len)
        {
            // An offset at or past CurDataSize fails, so even a zero-length request needs one
            // unread byte. Example: CurDataSize 8, offset 8, len 0 throws.
            if (buf == null || buf.CurDataSize <= 0 || (buf.CurDataSize <= curReadOffset) ||
            (buf.CurDataSize < curReadOffset + len))
                throw TbError.newSQLException(TbError.INTERNAL_COMM_IO_ERROR_READ_STREAM_BUFFER);
        }

        public virtual void moveReadOffset(int offset)
        {
            // No bounds check is made here; an offset moved past the end is caught by the next
            // read's check.
            curReadOffset += offset;
        }

		public virtual void readBytes(sbyte[] bytes, int offset, int len)
		{
            isBufferAvailable(len);
            Array.Copy(buf.RawBytes, curReadOffset, bytes, offset, len);
            moveReadOffset(len);
        }

        public virtual string readDBDecodedString(int byteLen)
        {
            isBufferAvailable(byteLen);
            string ret = null;
            // A byteLen of 0 returns null, not an empty string, and leaves the offset unchanged.
            if (byteLen > 0)
            {
                ret = typeConverter.getDBDecodedString(buf.RawBytes, curReadOffset, byteLen);
                moveReadOffset(byteLen);
            }
            return ret;
        }

        public virtual string readDBDecodedPadString(int byteLen)
        {
            isBufferAvailable(byteLen);
            string ret = null;
            if (byteLen > 0)
            {
                ret = typeConverter.getDBDecodedString(buf.RawBytes, curReadOffset, byteLen);
                moveReadOffset(byteLen);
            }
            // Padding is skipped even when byteLen is 0.
            skipPadding(TbCommon.getPadLength(byteLen));
            return ret;
        }
        
        public virtual int readInt32()
        {
            isBufferAvailable(4);
            // Uses TbCommon.bytes2Int, the same decoder TbStream.readMsg applies to the message
            // header.
            int ret = TbCommon.bytes2Int(buf.RawBytes, curReadOffset, 4);
            moveReadOffset(4);
            return ret;
        }

        public virtual void readPadBytes(sbyte[] bytes, int offset, int len)
        {
            readBytes(bytes, offset, len);
            skipPadding(TbCommon.getPadLength(len));
        }

        public virtual sbyte[] readRpcolData()
        {
            sbyte[] remLenBuf = new sbyte[1];
            sbyte[] data = null;
            readBytes(remLenBuf, 0, 1);

            // 255 & widens the signed byte to 0-255. A value from 0 to 250 is the length itself,
            // so byte 5 yields a 6-byte array [5, d1..d5].
            if ((255 & remLenBuf[0]) <= 250)
            {
                int dataSize = 255 & remLenBuf[0];
                data = new sbyte[dataSize + 1];
                data[0] = remLenBuf[0];
                readBytes(data, 1, dataSize);            
            }
            else if (remLenBuf[0] == unchecked((sbyte)(254)))
            {
                // Byte 254 introduces a two-byte big-endian length. Example: 0x01 0x2C gives 300,
                // and the returned 303-byte array keeps the three prefix bytes before the data.
                int dataSize;
                sbyte[] lenBuf = new sbyte[2];
                readBytes(lenBuf, 0, 2);
                dataSize = (255 & lenBuf[0]) << 8;
                dataSize = dataSize | (255 & lenBuf[1]);
                data = new sbyte[dataSize + 3];
                data[0] = remLenBuf[0];
                data[1] = lenBuf[0];
                data[2] = lenBuf[1];
                readBytes(data, 3, dataSize);
            }
            else
            {
                // Prefix bytes 251, 252, 253 and 255 are rejected.
                throw TbError.newSQLException(TbError.COMM_IO_ERROR_READ);
            }

            // The returned array always begins with its length prefix, and no padding after the
            // column is consumed.
            return data;
        }

        public virtual void reset()
        {
            // After reset, initialize restores buf but not typeConverter.
            buf = null;
            typeConverter = null;
        }
        
        private void skipPadding(int skipLen)
        {
            isBufferAvailable(skipLen);
            moveReadOffset(skipLen);
        }

        public virtual int BufferedDataSize
        {
            get
            {
                // Reports 0 once reset has dropped the buffer.
                if (buf != null)
                    return buf.CurDataSize;
                else
                    return 0;
            }
        }

        public virtual int CurOffset
        {
            get
             {
                 return curReadOffset;
             }
        }
        
        private StreamBuffer buf;
        private int curReadOffset;
        private DataTypeConverter typeConverter;
	}
}
