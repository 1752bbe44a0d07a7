/*
 * Collects written values in a buffer of TbLob.MaxChunkSize and writes them into a LOB one chunk
 * at a time. flushBuffer sends the buffered units to position lobOffset + 1 through setBytes or
 * putChars, moves lobOffset forward by the count the LOB reports and empties the buffer. WriteByte
 * flushes only when the buffer is full, so written data stays in memory until Flush, Close or an
 * overflowing write. Close flushes before it marks the stream closed.
 */
namespace ixnefen.data.lob
{
	using System;

	using TbError = ixnefen.err.TbError;

	public class TbLobOutputStream : System.IO.Stream
	{
		/* member variables used when writing */
		private TbLob lob;
		private int bufOffset;
		private long lobOffset;
		private bool opened;
		private bool isBlob;
		private sbyte[] byteBuf;
		private char[] charBuf;

		/// <summary>
		/// Constructor of TbLobOutputStream() <br>
		/// to write LOB
		/// </summary>
		public TbLobOutputStream(TbLob lob, long pos) : base()
		{
			if (Debug.TRACE)
			{
				Debug.logMethod("TbLobOutputStream", this, lob, Convert.ToString(pos));
			}

			if (lob == null)
			{
				throw TbError.newSQLException(TbError.INTERNAL_INVALID_ARGUMENT_LOB);
			}

			// Positions are 1-based; lobOffset is stored 0-based.
			if (pos < 1)
			{
				throw TbError.newSQLException(TbError.INTERNAL_INVALID_ARGUMENT_POSITION, pos);
			}

			this.lob = lob;
			lobOffset = pos - 1;
			bufOffset = 0;
			opened = true;

			if (lob is TbClobBase)
			{
				charBuf = new char[TbLob.MaxChunkSize];
				isBlob = false;
			}
			else if (lob is TbBlob)
			{
				byteBuf = new sbyte[TbLob.MaxChunkSize];
				isBlob = true;
			}
			else
			{
				throw TbError.newSQLException(TbError.INTERNAL_INVALID_ARGUMENT_INVALID_LOB, lob.ToString());
			}
		}

		private void checkClosed()
		{
			if (!opened)
			{
				throw new System.IO.IOException(TbError.getMsg(TbError.LOB_IS_CLOSED));
			}
        }

        public override void Close()
        {
	        if (Debug.TRACE)
	        {
		        Debug.logMethod("TbLobOutputStream.close", this, lob);
	        }

	        try
	        {
		        // Pending data is written before opened is cleared; if the flush throws, the
		        // stream stays open.
		        flushBuffer();
	        }
	        catch (Exception e)
	        {
		        throw new System.IO.IOException(e.Message);
	        }

			opened = false;
        }

		public override void Flush()
		{
			if (Debug.TRACE)
			{
				Debug.logMethod("TbLobOutputStream.flush", this, lob);
			}

			try
			{
				flushBuffer();
			}
			catch (Exception e)
			{
           		throw new System.IO.IOException(e.Message);
            }
		}

		private void flushBuffer()
		{
			int setLen = 0;

			if (isBlob)
			{
				setLen = ((TbBlob)lob).setBytes(lobOffset + 1, byteBuf, 0, bufOffset);
			}
			else
			{
				setLen = ((TbClob)lob).putChars(lobOffset + 1, charBuf, 0, bufOffset);
			}

			// For example, flushing 10 bytes written from pos 1 sets lobOffset to 10, so the next
			// flush writes at position 11.
			lobOffset += setLen;
			bufOffset = 0;
		}

		public void WriteByte(int value)
		{
			if (Debug.TRACE)
			{
				Debug.logMethod("TbLobOutputStream.write", this, lob, Convert.ToString(value));
			}

			checkClosed();

			// A full buffer is flushed before a new value is stored, so the index never overruns;
			// with a 32000 chunk, the 32001st value triggers a flush of the first 32000.
			if (RemainedInBuffer == 0)
			{
				try
				{
					flushBuffer();
				}
				catch (Exception e)
				{
					throw new System.IO.IOException(e.Message);
                }
			}

			if (isBlob)
			{
				// For a BLOB only the low 8 bits of value are kept; for a CLOB each value becomes
				// one char with no character decoding.
				byteBuf[bufOffset++] = (sbyte)value;
			}
			else
			{
				charBuf[bufOffset++] = (char)value;
			}
		}

        public override void WriteByte(byte value)
        {
            // Forwards to the int overload, which holds the closed check and the flushing.
            this.WriteByte((int)value);
        }
                                                      
		public override long Seek(long offset, System.IO.SeekOrigin origin)
		{
			return 0;
		}
                    
		public override void SetLength(long value)
		{
		}

		public override int Read(byte[] buffer, int offset, int count)
		{
			return 0;
		}

		public override void Write(byte[] buffer, int offset, int count)
		{
			// Each byte goes through WriteByte, so the closed check and flushing apply byte by
			// byte.
			for (int i = 0; i < count; i++)
			{
				this.WriteByte(buffer[offset + i]);
			}
		}

		public override bool CanRead
		{
			get
			{
				return false;
			}
		}

		public override bool CanSeek
		{
			get
			{
				return false;
			}
		}

		public override bool CanWrite
		{
			get
			{
				// Becomes false after Close.
				return opened;
			}
		}

		public override long Length
		{
			get
			{
				return 0;
			}
		}

		public override long Position
		{
			get
			{
				return 0;
			}

			set
			{
			}
		}


		private int RemainedInBuffer
		{
			get
			{
				// Free slots left in the buffer; zero means it is full.
				return TbLob.MaxChunkSize - bufOffset;
			}
		}
	}
}
