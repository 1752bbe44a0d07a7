/*
 * Encodes values into a StreamBuffer in order, appending each at the buffer's current data size,
 * for messages that TbStream sends. Integers are written as fixed-width byte runs through
 * TbCommon, and strings are encoded with the DataTypeConverter given at construction. Padded
 * writes add the bytes TbCommon.getPadLength asks for after a value. reWriteInt and reWriteLong
 * patch bytes already written without moving the end. The direct path members keep DPL_EXTRA_SIZE
 * bytes in reserve and can roll the data size back to TbDirPathStream.DPL_PARAM_INFO_OFFSET.
 */
namespace ixnefen.comm
{
    using System;
    using StreamBuffer = ixnefen.data.StreamBuffer;
    using TbDirPathStream = ixnefen.dpl.TbDirPathStream;
    using DataTypeConverter = ixnefen.data.DataTypeConverter;
    using TbCommon = ixnefen.util.TbCommon;
    public class TbStreamDataWriter
    {
        private const int DPL_EXTRA_SIZE = 65536;

        /* what a binder returns when it wrote a NULL (nothing to pad) */
        public const int BINDED_NULL = -1;
        public void clearDPLBuffer()
        {
            // Later writes land at this offset, since appends start at CurDataSize; bytes before
            // it are kept and those after it are overwritten.
            buf.CurDataSize = TbDirPathStream.DPL_PARAM_INFO_OFFSET;
        }
        public TbStreamDataWriter(StreamBuffer buf) : this(buf, null)
        {
        }

        public TbStreamDataWriter(StreamBuffer buf, DataTypeConverter dtc)
        {
            initialize(buf);
            converter = dtc;
        }
        virtual public void initialize(StreamBuffer buf)
        {
            // init runs before the writer binds to the buffer, so each writer starts on a freshly
            // initialized buffer.
            buf.init();
            this.buf = buf;
        }

        virtual public void makeBufferAvailable(int size)
        {
            buf.makeBufferAvailable(size);

        }

        virtual public void moveOffset(int offset)
        {
            buf.moveOffset(offset);
        }

        virtual public int putPadding(int paddingLen)
        {
            buf.putData(paddingLen, 0);
            return paddingLen;
        }

        virtual public void reset()
        {
            if (buf != null)
            {
                buf.reset();
                // Once reset, BufferedDataSize reads 0 and any write needs initialize first.
                buf = null;
            }
            converter = null;
        }

        virtual public int reWriteInt(int bufOffset, int newVal, int byteLen)
        {
            // Neither grows the buffer nor moves CurDataSize, so bufOffset + byteLen must already
            // lie inside RawBytes.
            TbCommon.int2Bytes(newVal, buf.RawBytes, bufOffset, byteLen);
            return byteLen;
        }

        virtual public int reWriteLong(int bufOffset, long newVal, int byteLen)
        {
            TbCommon.long2Bytes(newVal, buf.RawBytes, bufOffset, byteLen);
            return byteLen;
        }

        virtual public void writeByte(sbyte data)
        {
            buf.copySingleByte(data);
        }

        virtual public int writeBytes(sbyte[] bytes)
        {
            return writeBytes(bytes, 0, bytes.Length);
        }

        virtual public int writeBytes(sbyte[] bytes, int offset, int len)
        {
            buf.copyMultiBytes(len, offset, bytes);
            return len;
        }

        virtual public int writeInt(int num, int byteLen)
        {
            // Room is made before RawBytes is read, so the bytes land in the current array; the
            // data size then advances by byteLen.
            buf.makeBufferAvailable(byteLen);
            TbCommon.int2Bytes(num, buf.RawBytes, buf.CurDataSize, byteLen);
            buf.moveOffset(byteLen);
            return byteLen;
        }

        virtual public int writeLenAndDBEncodedPadString(System.String str)
        {
            sbyte[] data = converter.getDBEncodedBytes(str);
            int dataLen = data.Length;
            writeInt(dataLen, 4);
            buf.copyMultiBytes(dataLen, 0, data);

            // Returns the full count. Example: 5 encoded bytes give 4 + 5 + the padding for 5.
            return dataLen + writePadding(dataLen) + 4;
        }

        virtual public int writeLong(long num, int byteLen)
        {
            buf.makeBufferAvailable(byteLen);
            TbCommon.long2Bytes(num, buf.RawBytes, buf.CurDataSize, byteLen);
            buf.moveOffset(byteLen);
            return byteLen;
        }

        virtual public int writePadBytes(sbyte[] bytes, int offset, int len)
        {
            writeBytes(bytes, offset, len);
            return len + writePadding(len);
        }

        virtual public int writePadding(int len)
        {
            int paddingLen = TbCommon.getPadLength(len);
            putPadding(paddingLen);
            return paddingLen;
        }

        virtual public int writePaddingDPL(int len)
        {
            // Pads len up to a multiple of 4: len 5 gives 3, len 8 gives 0, and len 10 gives 2.
            int paddingLen = (4 - (len % 4)) % 4;
            putPadding(paddingLen);
            return paddingLen;
        }


        // writeRpcolData
        // <- rpclLen(1byte) 
        //      | lenBuf(2bytes) <- rpclLen == 254
        // <- data
        virtual public int writeRpcolData(sbyte[] data, int len)
        {
            int rpclLen;
            // Lengths up to 250 take one prefix byte, and longer ones take 254 plus two big-endian
            // bytes; 300 becomes 0xFE 0x01 0x2C. Only lengths up to 65535 fit in those two bytes.
            if (len <= 250)
            {
                writeByte((sbyte)len);
                rpclLen = 1;
            }
            else
            {
                writeByte(unchecked((sbyte)(254)));
                writeByte((sbyte)(255 & (len >> 8)));
                writeByte((sbyte)(255 & len));
                rpclLen = 3;
            }

            if (len > 0)
            {
                writeBytes(data, 0, len);
                // Padding is worked out over prefix and data together; 300 data bytes give 303
                // before padding.
                return rpclLen + len + writePadding(rpclLen + len);
            }
            else
            {
                // An empty value is sent as a 0 length byte followed by one 0 byte, so it still
                // takes two bytes before padding.
                writeByte((sbyte)0);
                return rpclLen + 1 + writePadding(rpclLen + 1);
            }
        }

        virtual public sbyte[] getDBEncodedBytes(System.String str)
        {
            return converter.getDBEncodedBytes(str);
        }

        virtual public int BufferedDataSize
        {
            get
            {
                if (buf == null)
                    return 0;
                return buf.CurDataSize;
            }

        }

        virtual public int RemainedBufferSize
        {
            get
            {

                int remained;
                // Keeps DPL_EXTRA_SIZE bytes in reserve and never reports below 0: Remained 70000
                // gives 4464, and Remained 60000 gives 0.
                remained = buf.Remained - DPL_EXTRA_SIZE;

                if (remained >= 0)
                    return remained;

                return 0;
            }

        }

        virtual public StreamBuffer StreamBuf
        {
            get
            {
                return buf;
            }

        }

        virtual public int CurDataSize
        {
            set
            {
                buf.CurDataSize = value;
            }
        }

        protected internal StreamBuffer buf;
        private DataTypeConverter converter;
    }
}
