/*
 * Reads, writes and searches a binary large object identified by a locator, sending each request
 * to the connection's IxneFen object viewed as a blob accessor. Every public operation first runs
 * the base empty check, requires one-based positions and non-negative lengths, trims lengths to
 * the caller's array, and hands a zero-based offset to the accessor. The array-returning getBytes
 * builds on the buffer-filling overload, and the shorter overloads only supply default offsets and
 * lengths.
 */
using System;
using Brisania.DataAccess.Client;
using Brisania.DataAccess.Types;
using ixnefen.err;

namespace ixnefen.data.lob
{
    public class TbBlob : TbLob
    {
        /// <summary>
        /// One shared instance with no connection and a one-element locator; createEmptyBlob
        /// returns this same object on every call, so callers never get a fresh blob from it.
        /// </summary>
        private new static readonly TbBlob EMPTY_BLOB = new TbBlob(null, new sbyte[1]);
        
        internal new ixnefen.comm.TbBlobAccessor BlobAccessor
        {
            // The connection's IxneFen object is cast through object to the blob accessor type; if
            // it is some other type, the cast throws InvalidCastException.
            get { return (ixnefen.comm.TbBlobAccessor)(object)this.Connection.IxneFen;	}
        }

        protected internal override ixnefen.comm.TbLobAccessor LobAccessor
        {
            get { return this.BlobAccessor; }
        }

        public TbBlob(BrisaniaConnection conn, sbyte[] locator)
            : base(conn, locator)
        {

        }
        
        
        public static TbBlob createEmptyBlob()
        {
            return TbBlob.EMPTY_BLOB;
        }

        public virtual long getBytes(long pos, sbyte[] buffer)
        {
            return this.getBytes(pos, buffer, 0, buffer.Length);
        }

        public virtual long getBytes(long pos, sbyte[] buffer, long len)
        {
            return this.getBytes(pos, buffer, 0, len);
        }

        /// <summary>
        /// Callers pass one-based positions, so pos 1 becomes accessor offset 0. len is capped at
        /// the whole buffer length, not at the room left after bufOffset, so a 10-element buffer
        /// with len 50 asks for 10 elements. A zero len returns 0 without calling the accessor.
        /// </summary>
        public virtual long getBytes(long pos, sbyte[] buffer, long bufOffset, long len)
        {
            if (Debug.TRACE) {
                Debug.logMethod("TbBlob.getBytes", this, Convert.ToString(pos), Convert.ToString(len), Convert.ToString(bufOffset), buffer);
            }
            base.checkInvalidActionOnEmpty();
            
            if (pos < 1)
                throw TbError.newSQLException(TbError.INTERNAL_INVALID_ARGUMENT_POSITION, pos);
            
            if (len < 0)
                throw TbError.newSQLException(TbError.INTERNAL_INVALID_ARGUMENT_LENGTH, len);
            
            if (len > buffer.Length)
                len = buffer.Length;

            if (len == 0)
                return 0;
            
            return this.BlobAccessor.read(this, pos-1, buffer, bufOffset, len);
        }

        public virtual sbyte[] getBytes(long pos, int len)
        {
            if (Debug.TRACE) {
                Debug.logMethod("TbBlob.getBytes", this, Convert.ToString(pos), Convert.ToString(len));
            }
            base.checkInvalidActionOnEmpty();
                
            if (pos < 1)
                throw TbError.newSQLException(TbError.INTERNAL_INVALID_ARGUMENT_POSITION, pos);
            
            if (len < 0)
                throw TbError.newSQLException(TbError.INTERNAL_INVALID_ARGUMENT_LENGTH, len);

            if (len == 0)
                return new sbyte[0];
            
            sbyte[] retrieveBytes = null;
            
            sbyte[] buffer = new sbyte[len];
            
            long readLen = this.getBytes(pos, buffer);
            
            // A short read is copied into an array of exactly readLen elements: asking for 100
            // bytes when only 40 come back returns a 40-byte array, while a full read returns the
            // working buffer itself.
            if (readLen < len) {
                retrieveBytes = new sbyte[(int)readLen];
                System.Array.Copy(buffer, 0, retrieveBytes, 0, (int)readLen);
                buffer = null;
            }
            else if (readLen == len) {
                retrieveBytes = buffer;
            }
                    
            return retrieveBytes;
        }

        /// <summary>
        /// start is one-based and must be at least 1; it is shifted to zero-based before the
        /// accessor searches for pattern.
        /// </summary>
        public virtual long position(sbyte[] pattern, long start)
        {
            if (Debug.TRACE) {
                Debug.logMethod("TbBlob.position", this, pattern, Convert.ToString(start));
            }
            base.checkInvalidActionOnEmpty();
            if (start < 1)
                throw TbError.newSQLException(TbError.INTERNAL_INVALID_ARGUMENT_START_POSITION, start);
            return this.BlobAccessor.position(this, pattern, start-1);
        }

        public virtual int setBytes(long pos, sbyte[] bytes)
        {
            return this.setBytes(pos, bytes, 0, bytes.Length);
        }

        public virtual int setBytes(long pos, sbyte[] buf, int bufOffset, int len)
        {
            if (Debug.TRACE) {
                Debug.logMethod("TbBlob.setBytes", this, Convert.ToString(pos), buf, Convert.ToString(bufOffset), Convert.ToString(len));
            }
            base.checkInvalidActionOnEmpty();
                
            if (pos < 1)
                throw TbError.newSQLException(TbError.INTERNAL_INVALID_ARGUMENT_POSITION, pos);
                
            if (len < 0)
                throw TbError.newSQLException(TbError.INTERNAL_INVALID_ARGUMENT_LENGTH, len);
                
            // len is trimmed to what fits after bufOffset: a 10-byte buf with offset 4 and len 8
            // writes 6 bytes, and an offset at or past the end leaves len at zero or below, which
            // returns 0 without writing.
            if (bufOffset + len > buf.Length)
                len = buf.Length - bufOffset;

            if (len <= 0)
                return 0;
            
            return (int)this.BlobAccessor.write(this, pos-1, buf, bufOffset, len);
        }
    }

}
