/*
 * Exposes part of a LOB as a stream read one byte at a time. The constructor picks a char buffer
 * for TbClobBase values or a byte buffer for TbBlob values, sized from TbLob.MaxChunkSize.
 * ReadByte serves values from that buffer and calls readNextBuffer to fetch the next chunk from
 * the LOB once the buffer is drained. When the amount still owed fits in one buffer,
 * readNextBuffer sets the LOB's EndOfStream flag, and ReadByte checks that flag before it fetches
 * again. Close only marks this stream closed and makes no call on the LOB.
 */
namespace ixnefen.data.lob
{
	using System;

	using TbError = ixnefen.err.TbError;

	public class TbLobInputStream : System.IO.Stream
	{
		/* member variables used when reading */
		private TbLob lob;
		private int bufOffset;
		private long lobOffset;
		private int fetchedSize;
		private long totalSize;
		private long totalFetchedSize;
		private char[] charBuf;
		private sbyte[] byteBuf;
		private bool isBlob;
		private bool opened;


		public TbLobInputStream(TbLob lob, long pos, long len) : base()
		{
			if (Debug.TRACE)
			{
				Debug.logMethod("TbLobInputStream", this, lob, Convert.ToString(pos), Convert.ToString(len));
			}

			if (lob == null)
			{
				throw TbError.newSQLException(TbError.INTERNAL_INVALID_ARGUMENT_LOB);
			}

			this.lob = lob;
			bufOffset = 0;
			// The pos argument is 1-based, but lobOffset is kept 0-based and turned back into a
			// position with +1 on each fetch; for example, pos 1 gives lobOffset 0.
			lobOffset = pos - 1;
			fetchedSize = 0;
			// totalSize limits how many units readNextBuffer asks for across all fetches.
			totalSize = len;
			totalFetchedSize = 0;
			opened = true ;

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


		internal virtual void checkClosed()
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
		        Debug.logMethod("TbLobInputStream.close", this, lob);
	        }

			opened = false;
        }

		public override int ReadByte()
		{
			if (Debug.TRACE)
			{
				Debug.logMethod("TbLobInputStream.read", this, lob);
			}

			int data = 0;

			checkClosed();

			// An empty buffer ends the stream with -1 once EndOfStream is set; otherwise the
			// buffer is refilled and the call repeats to serve from the new chunk.
			if (RemainedBufferSize == 0)
			{
				if (lob.EndOfStream)
				{
					return -1;
				}

				try
				{
					readNextBuffer();
					return ReadByte();
				}
				catch (Exception e)
				{
   					// Any failure from the LOB is rethrown as an IOException that keeps only the
   					// message.
   					throw new System.IO.IOException(e.Message);
                }
			}
			else
			{
				if (isBlob)
				{
					data = byteBuf[bufOffset++];
				}
				else
				{
					data = charBuf[bufOffset++];
				}

				// A byte from -128 to -1 becomes 128 to 255 (for example, -1 becomes 255), so -1
				// is returned only at end of stream.
				if (data < 0)
				{
					data += 256;
				}

				return data;
			}
		}

		private void readNextBuffer()
		{

			long currRead = 0;
			// restDataLen is how many units of totalSize are still owed.
			long restDataLen = totalSize - totalFetchedSize;

			if (isBlob)
			{
				// not that below condition equals restDataLen is less than fixed buffer length
				if (byteBuf.Length < restDataLen)
				{
					// More is owed than the buffer holds, so the whole buffer is filled; for
					// example, with 50000 owed and a 32000 buffer, 32000 are read.
					currRead = ((TbBlob)lob).getBytes(lobOffset + 1, byteBuf);
				}
				else
				{
					currRead = ((TbBlob)lob).getBytes(lobOffset + 1, byteBuf, 0, restDataLen);

					// end of stream condition
					lob.EndOfStream = true;
				}
			}
			else
			{
				// The char path always asks for a full buffer and then cuts the count down to
				// restDataLen when the remainder fits.
				currRead = ((TbClob)lob).getChars(lobOffset + 1, charBuf);

				// not that below condition equals restDataLen is not greater than fixed buffer length
				if (charBuf.Length >= restDataLen)
				{
					currRead = Math.Min(currRead, restDataLen);

					// end of stream condition
					lob.EndOfStream = true;
				}
			}

			// Counters move by the count actually returned, and bufOffset goes back to 0, so the
			// next fetch starts right after this chunk.
			totalFetchedSize += currRead;
			fetchedSize = (int)currRead;
			lobOffset += currRead;
			bufOffset = 0;
		}

		public override void Flush()
		{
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
				return false;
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

		public virtual char[] CharBuf
		{
			get
			{
				return charBuf;
			}
		}

		private int RemainedBufferSize
		{
			get
			{
				// Units fetched but not yet returned; zero means a fetch is needed.
				return fetchedSize - bufOffset;
			}
		}
	}
}
