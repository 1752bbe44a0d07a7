/*
 * Streams characters out of a CLOB through a chunk-sized char buffer. The constructor records a
 * start position and a total length. Read copies from the buffer and calls readNextBuffer whenever
 * the buffer runs dry. readNextBuffer fetches the next chunk, never asking for more than the
 * length still owed. The end-of-stream flag lives on the clob object: readNextBuffer sets it on
 * the last fetch, and Read checks it before refilling.
 */
using System;
using ixnefen.err;

namespace ixnefen.data.lob
{
    public class TbClobReader : System.IO.StreamReader
    {
        private TbClobBase clob;
        private int bufOffset;
        /// <summary>
        /// Zero-based position of the next character to fetch. The constructor stores pos - 1 and
        /// readNextBuffer adds 1 back, so pos 1 first fetches from position 1.
        /// </summary>
        private long lobOffset;
        private int fetchedSize;
        /// <summary>
        /// Total characters this reader may return; totalFetchedSize counts how many have been
        /// fetched so far.
        /// </summary>
        private long totalSize;
        private long totalFetchedSize;
        private char[] buf;
        private new bool opened;

        /// <summary>
        /// Characters fetched but not yet handed out; zero means the next Read must refill or stop.
        /// </summary>
        private int RemainedInBuffer
        {
            get { return this.fetchedSize - this.bufOffset; }
        }

        public TbClobReader(TbClobBase clob, long pos, long len) : base(System.IO.Stream.Null)
        {
            if (Debug.TRACE) {
                Debug.logMethod("TbClobReader", this, clob, Convert.ToString(pos), Convert.ToString(len));
            }
            if (clob == null)
                throw TbError.newSQLException(TbError.INTERNAL_INVALID_ARGUMENT_LOB);
            
            this.clob = clob;
            this.bufOffset = 0;
            this.lobOffset = pos - 1;
            this.fetchedSize = 0;
            this.totalSize = len;
            this.buf = new char[TbLob.MaxChunkSize];
            this.opened = true;
        }

        private void checkClosed()
        {
            if (!this.opened)
                throw new System.IO.IOException(TbError.getMsg(TbError.LOB_IS_CLOSED));
        }

        public override void Close()
        {
            if (Debug.TRACE) {
                Debug.logMethod("TbClobReader.close", this, this.clob);
            }
            // Clearing opened makes any later Read with a nonzero length fail in checkClosed.
            this.opened = false;
            this.clob = null;
            this.buf = null;
        }

        public override int Read(char[] cbuf, int off, int len)
        {
            if (Debug.TRACE) {
                Debug.logMethod("TbClobReader.read", this, this.clob, cbuf, Convert.ToString(off), Convert.ToString(len));
            }
            
            if (cbuf == null) {
                throw new NullReferenceException();
            }

            if ((off < 0) || (off > cbuf.Length) || (len < 0) ||
		        ((off + len) > cbuf.Length) || ((off + len) < 0)) {
                throw new IndexOutOfRangeException();
            }
            else if (len == 0) {
                return 0;
            }
            
            this.checkClosed();
            if (this.RemainedInBuffer == 0) {
                // Returning 0 here is how end of data is reported to the caller.
                if (this.clob.EndOfStream)
                    return 0;
                else {
                    try {
                        this.readNextBuffer();
                    } catch (TbOdpException e) {
                        throw new System.IO.IOException(e.Message);
                    }
                }
            }
            
            // The whole request is served from the current buffer without a fetch.
            if (this.RemainedInBuffer >= len) {
                System.Array.Copy(this.buf, this.bufOffset, cbuf, off, len);
                this.bufOffset += len;
                return len;
            }
            
            int total = 0;
            // Each pass copies what is left in the buffer, up to the remaining request, then
            // refills. Once the clob is flagged as ended, the partial total is returned.
            while (len > total) {
                int bytes = this.RemainedInBuffer;
                if (bytes > (len - total))
                    bytes = len - total;
                System.Array.Copy(this.buf, this.bufOffset, cbuf, off + total, bytes);
                total += bytes;
                this.bufOffset += bytes;
                if (this.RemainedInBuffer == 0) {
                    if (!this.clob.EndOfStream) {
                        try {
                            this.readNextBuffer();
                        } catch (TbOdpException e) {
                            throw new System.IO.IOException(e.Message);
                        }
                    }
                    else
                        return (int)total;
                }
            }
            return (int)total;
        }

        private void readNextBuffer()
        {
            long vlenchars = 0;

            // Characters still owed. If they exceed the buffer, a full buffer is fetched;
            // otherwise only the remainder is fetched and the clob is flagged as ended. With a
            // 100-char buffer and len 250, and full fetches, the requests are 100, 100, then 50.
            long unavailable = this.totalSize - this.totalFetchedSize;
            if (this.buf.Length < unavailable) {
                vlenchars = this.clob.getChars(this.lobOffset + 1, this.buf);
            }
            else {
                vlenchars = this.clob.getChars(this.lobOffset + 1, this.buf, 0, unavailable);
                this.clob.EndOfStream = true;
            }
            // totalFetchedSize 갱신.
            this.totalFetchedSize += vlenchars;

            // The count getChars actually returned, which may be less than requested, sets how
            // much of the buffer is valid.
            this.fetchedSize = (int)vlenchars;

            this.lobOffset += vlenchars;

            this.bufOffset = 0;
        }
    }
}
