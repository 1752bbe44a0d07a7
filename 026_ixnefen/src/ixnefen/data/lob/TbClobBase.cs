/*
 * Provides the character large object operations shared by subclasses: reading characters or
 * substrings, searching for a string, writing characters or strings, and opening streams, readers
 * and writers over the content. Requests go to the connection's IxneFen object viewed as a clob
 * accessor, after the base empty check and checks that positions are one-based and lengths
 * non-negative. Every write overload, including both setString forms, funnels into
 * putCharsInternal, which trims the length to the array and converts the position to zero-based;
 * getSubString likewise reads through getChars.
 */
using System;
using System.IO;
using System.Text;
using Brisania.DataAccess.Client;
using Brisania.DataAccess.Types;
using ixnefen.err;

namespace ixnefen.data.lob
{
    public abstract class TbClobBase : TbLob
    {
        /// <summary>
        /// Reports TbLob.MaxChunkSize as the suggested buffer size, but only after the empty check
        /// passes.
        /// </summary>
        public virtual int BufferSize
        {
            get
            {
                if (Debug.TRACE) {
                    Debug.logMethod("TbClob.getBufferSize", this);
                }
                base.checkInvalidActionOnEmpty();
                
                return TbLob.MaxChunkSize;
            }
        }

        protected internal virtual ixnefen.comm.TbClobAccessor ClobAccessor
        {
            // Casts the connection's IxneFen object through object to the clob accessor type; any
            // other object type raises InvalidCastException.
            get { return (ixnefen.comm.TbClobAccessor)(object)this.Connection.IxneFen; }
        }

        protected internal override ixnefen.comm.TbLobAccessor LobAccessor
        {
            get { return this.ClobAccessor; }
        }
        
        public TbClobBase(BrisaniaConnection conn, sbyte[] loc) : base(conn, loc)
        {
        }

        public virtual Stream getAsciiStream()
        {
            if (Debug.TRACE) {
                Debug.logMethod("TbClob.getAsciiStream", this);
            }
            checkInvalidActionOnEmpty();
            
            // Both read factories start at position 1 and pass the largest value of their length
            // type, int.MaxValue here and Int64.MaxValue for the reader below, rather than the
            // content's actual length.
            return new TbLobInputStream(this, 1, int.MaxValue);
        }

        public virtual StreamReader getCharacterStream()
        {
            if (Debug.TRACE) {
                Debug.logMethod("TbClob.getCharacterStream", this);
            }
            checkInvalidActionOnEmpty();
            
            return new ixnefen.data.lob.TbClobReader(this, 1, Int64.MaxValue);
        }

        public virtual long getChars(long pos, char[] buffer)
        {
            return this.getChars(pos, buffer, 0, buffer.Length);
        }

        public virtual long getChars(long pos, char[] buffer, long len)
        {
            return this.getChars(pos, buffer, 0, len);
        }

        public virtual long getChars(long pos, char[] buffer, long bufOffset, long len)
        {
            if (Debug.TRACE) {
                Debug.logMethod("TbClob.getChars", this, Convert.ToString(pos), buffer, Convert.ToString(bufOffset), Convert.ToString(len));
            }
            checkInvalidActionOnEmpty();
                
            if (pos < 1)
                throw TbError.newSQLException(TbError.INTERNAL_INVALID_ARGUMENT_POSITION, pos);
                
            if (len < 0)
                throw TbError.newSQLException(TbError.INTERNAL_INVALID_ARGUMENT_LENGTH, len);
            // len is capped at the whole buffer length, not the room after bufOffset; a zero len
            // returns 0 without calling the accessor, and pos 1 becomes accessor offset 0.
            if (len > buffer.Length)
                len = buffer.Length;

            if (len == 0)
                return 0;
                
            return this.ClobAccessor.read(this, pos - 1, buffer, bufOffset, len);
        }

        public virtual string getSubString(long pos, int len)
        {
            if (Debug.TRACE) {
                Debug.logMethod("TbClob.getSubString", this, Convert.ToString(pos), Convert.ToString(len));
            }
            checkInvalidActionOnEmpty();
                
            if (pos < 1)
                throw TbError.newSQLException(TbError.INTERNAL_INVALID_ARGUMENT_POSITION, pos);
                
            if (len < 0)
                throw TbError.newSQLException(TbError.INTERNAL_INVALID_ARGUMENT_LENGTH, len);

            if (len == 0)
                return new StringBuilder().ToString();
            
            // A char array of len is filled through getChars; a read of 3 for len 5 yields a
            // 3-character string, and a read of 0 yields an empty string.
            char[] chars = new char[len];
            
            long ret = this.getChars(pos, chars);
            
            if (ret > 0)
                return new string(chars, 0, (int)ret);
            
            return new StringBuilder().ToString();
        }

        public virtual long position(string searchstr, long start)
        {
            if (Debug.TRACE) {
                Debug.logMethod("TbClob.position", this, searchstr, Convert.ToString(start));}
                // Despite the indentation, this line and the ones below run on every call, because
                // the trace block closes at the end of the line above.
                checkInvalidActionOnEmpty();
                
                if (start < 1)
                    throw TbError.newSQLException(TbError.INTERNAL_INVALID_ARGUMENT_START_POSITION, start.ToString() ?? "");
                    
                // A null searchstr throws NullReferenceException from ToCharArray before the
                // accessor is reached; start is shifted to zero-based.
                return this.ClobAccessor.position(this, searchstr.ToCharArray(), start - 1);
        }

        public virtual long putChars(long pos, char[] buffer)
        {
            if (Debug.TRACE) {
                Debug.logMethod("TbClob.putChars", this, Convert.ToString(pos), buffer);
            }
            return this.putCharsInternal(pos, buffer, 0, buffer.Length);
        }

        public virtual long putChars(long pos, char[] buffer, long len)
        {
            if (Debug.TRACE) {
                Debug.logMethod("TbClob.putChars", this, Convert.ToString(pos), buffer, Convert.ToString(len));
            }
            return this.putCharsInternal(pos, buffer, 0, len);
        }

        /// <summary>
        /// This overload narrows the long count from putCharsInternal to int, while the other two
        /// putChars overloads return it unchanged.
        /// </summary>
        public virtual int putChars(long pos, char[] buffer, long bufOffset, long len)
        {
            if (Debug.TRACE) {
                Debug.logMethod("TbClob.putChars", this, Convert.ToString(pos), buffer, Convert.ToString(bufOffset), Convert.ToString(len));
            }
            return (int)this.putCharsInternal(pos, buffer, bufOffset, len);
        }

        /// <summary>
        /// Shared write path: pos 1 becomes accessor offset 0, and len is trimmed to what fits
        /// after bufOffset, so a 10-char buffer with offset 7 and len 5 writes 3 chars; a trimmed
        /// len of zero or less returns 0 without writing.
        /// </summary>
        private long putCharsInternal(long pos, char[] buffer, long bufOffset, long len)
        {
            this.checkInvalidActionOnEmpty();

            if (pos < 1)
                throw TbError.newSQLException(TbError.INTERNAL_INVALID_ARGUMENT_POSITION, pos);
            
            if (len < 0)
                throw TbError.newSQLException(TbError.INTERNAL_INVALID_ARGUMENT_LENGTH, len);
                
            if (bufOffset + len > buffer.Length)
                len = buffer.Length - bufOffset;
            
            if (len <= 0)
                return 0;
            
            return this.ClobAccessor.write(this, pos-1, buffer, bufOffset, len);
        }

        public virtual Stream setAsciiStream(long pos)
        {
            if (Debug.TRACE) {
                Debug.logMethod("TbClob.setAsciiStream", this, Convert.ToString(pos));
            }
            this.checkInvalidActionOnEmpty();
            // A pos of 0 is treated as 1, and any other value, negatives included, goes to the
            // output stream unchecked here; setCharacterStream below follows the same rule.
            return new TbLobOutputStream(this, (pos == 0) ? 1 : pos);
        }

        public virtual StreamWriter setCharacterStream(long pos)
        {
            if (Debug.TRACE) {
                Debug.logMethod("TbClob.setCharacterStream", this, Convert.ToString(pos));
            }
            this.checkInvalidActionOnEmpty();
            return new TbClobWriter(this, (pos == 0) ? 1 : pos);
        }

        public virtual int setString(long pos, string str)
        {
            if (Debug.TRACE) {
                Debug.logMethod("TbClob.setString", this, Convert.ToString(pos), str);
            }
            this.checkInvalidActionOnEmpty();
            
            // null is rejected explicitly so the caller gets the driver's SQL error instead of a
            // NullReferenceException from ToCharArray.
            if (str == null)
                throw TbError.newSQLException(TbError.INTERNAL_INVALID_ARGUMENT_STRING);
                
            char[] charVal = str.ToCharArray();
            
            return (int)this.putCharsInternal(pos, charVal, 0, charVal.Length);
        }

        public virtual int setString(long pos, string str, int offset, int len)
        {
            if (Debug.TRACE) {
                Debug.logMethod("TbClob.setString", this, Convert.ToString(pos), str, Convert.ToString(offset), Convert.ToString(len));
            }
            this.checkInvalidActionOnEmpty();
            
            // Checks run in this order: negative len, then null str, then zero len, so a null str
            // with len 0 still throws.
            if (len < 0)
                throw TbError.newSQLException(TbError.INTERNAL_INVALID_ARGUMENT_LENGTH, len);
            
            if (str == null)
                throw TbError.newSQLException(TbError.INTERNAL_INVALID_ARGUMENT_STRING);
            
            if (len == 0)
                return 0;
            
            // charVal is sized to exactly len and passed to SupportClass.GetCharsFromString with
            // the range offset to offset + len, so the trim in putCharsInternal leaves len
            // unchanged.
            char[] charVal = new char[len];
            SupportClass.GetCharsFromString(str, offset, offset + len, charVal, 0);
            
            return (int)this.putCharsInternal(pos, charVal, 0, len);
        }
    }

}
