/*
 * Buffers characters written to a CLOB and sends them with putChars in chunks of at most
 * MaxChunkSize. Writes are copied into charBuf. flushBuffer sends whatever is buffered to the
 * current one-based LOB position and advances that position by the count putChars reports. A
 * buffer that fills is flushed at once. Flush, Close and Dispose push out any remainder, and
 * errors from the clob become IOException.
 */
using System;
using ixnefen.err;

namespace ixnefen.data.lob
{
    public class TbClobWriter : System.IO.StreamWriter
    {
        private TbClobBase clob;
        private new bool opened;
        /// <summary>
        /// One-based, unlike the reader's zero-based offset; the constructor rejects positions
        /// below 1.
        /// </summary>
        private long lobOffset;
        private int bufOffset;
        private char[] charBuf;

        /// <summary>
        /// Free space left in charBuf.
        /// </summary>
        private int RemainedInBuffer
        {
            get { return ixnefen.data.lob.TbLob.MaxChunkSize - this.bufOffset; }
        }

        public TbClobWriter(TbClobBase clob, long pos) : base(System.IO.Stream.Null)
        {
            if (Debug.TRACE) {
                Debug.logMethod("TbClobWriter", this, clob, Convert.ToString(pos));
            }
            if (clob == null)
                throw TbError.newSQLException(TbError.INTERNAL_INVALID_ARGUMENT_LOB);
            
            if (pos < 1)
                throw TbError.newSQLException(TbError.INTERNAL_INVALID_ARGUMENT_POSITION, pos);
                
            this.clob = clob;
            this.lobOffset = pos;
            this.bufOffset = 0;
            this.opened = true;
            this.charBuf = new char[TbLob.MaxChunkSize];
        }

        private void checkClosed()
        {
            if (!this.opened)
                throw new System.IO.IOException(TbError.getMsg(TbError.LOB_IS_CLOSED));
        }

        public override void Close()
        {
            if (Debug.TRACE) {
                Debug.logMethod("TbClobWriter.close", this, this.clob);
            }
            // A second Close throws here because the first one cleared opened. Dispose avoids that
            // by calling Close only while the writer is still open.
            this.checkClosed();
            try {
                this.flushBuffer();
            } catch (Exception e) {
                throw new System.IO.IOException(e.Message);
            }
            // opened is cleared only after a successful flush, so a failed flush leaves the writer
            // open.
            this.opened = false;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.opened)
                this.Close();
            base.Dispose(disposing);
        }

        public override void Flush()
        {
            if (Debug.TRACE) {
                Debug.logMethod("TbClobWriter.flush", this, this.clob);
            }
            this.checkClosed();
            try {
                this.flushBuffer();
            } catch (Exception e) {
                throw new System.IO.IOException(e.Message);
            }
        }
        
        private void flushBuffer()
        {
            if (this.bufOffset > 0) {
                // The position advances by the count putChars returns. The buffer is reset even if
                // that count is smaller than bufOffset.
                int vlencount = this.clob.putChars(this.lobOffset, this.charBuf, 0, this.bufOffset);
                this.lobOffset += vlencount;
                this.bufOffset = 0;
            }
        }

        public override void Write(char value)
        {
            // A single character goes through the array path, so it is buffered and not sent right
            // away.
            this.Write(new char[] { value }, 0, 1);
        }

        public override void Write(string value)
        {
            // A null string writes nothing.
            if (value != null)
                this.Write(value.ToCharArray(), 0, value.Length);
        }

        public override void Write(char[] cbuf, int off, int len)
        {
            if (Debug.TRACE) {
                Debug.logMethod("TbClobWriter.write", this, this.clob, cbuf, Convert.ToString(off), Convert.ToString(len));
            }
            
            if (cbuf == null) {
                throw new NullReferenceException();
            }

            if ((off < 0) || (off > cbuf.Length) || (len < 0) ||
		        ((off + len) > cbuf.Length) || ((off + len) < 0)) {
                throw new IndexOutOfRangeException();
            }
            else if (len == 0) {
                // Zero-length writes return before the closed check.
                return;
            }
                
            this.checkClosed();

            // Data that fits is only buffered. It is sent immediately only if it fills the buffer
            // exactly.
            if (this.RemainedInBuffer >= len) {
                System.Array.Copy(cbuf, off, this.charBuf, this.bufOffset, len);
                this.bufOffset += len;
                if (this.RemainedInBuffer == 0) {
                    try {
                        this.flushBuffer();
                    } catch (Exception e) {
                        throw new System.IO.IOException(e.Message);
                    }
                }
            }
            else {
                // Each pass fills the free space and flushes, so everything on this path,
                // including the last partial chunk, is sent before returning. With a 100-char
                // buffer holding 30 chars and len 150, the first pass sends 100 chars (30 old plus
                // 70 new) and the second sends the remaining 80.
                int total = 0;
                while (len > total) {
                    int bytes = this.RemainedInBuffer;
                    if (bytes > (len - total))
                        bytes = len - total;
                    // Skips the copy when the buffer has no free space, leaving only the flush.
                    if (bytes > 0) {
                        System.Array.Copy(cbuf, off + total, this.charBuf, this.bufOffset, bytes);
                        total += bytes;
                        this.bufOffset += bytes;
                    }
                    try {
                        this.flushBuffer();
                    } catch (Exception e) {
                        throw new System.IO.IOException(e.Message);
                    }
                }
            }
        }
    }
}
