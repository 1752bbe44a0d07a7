/*
 * Carries messages between client and database server over one TCP connection. A constructor
 * either adopts a connected TcpClient or resolves and connects to host and port, and then initTCP
 * sets up the network stream, a read and a write StreamBuffer, and the reader and writer over
 * them. Outgoing bytes are composed in a buffer and sent by flush. readMsg reads a 16-byte header
 * and the body, asks TbMsgFactory for a message object by type and lets it deserialize from the
 * reader. Locks on readBuf and writeBuf keep concurrent reads, and concurrent sends, from
 * interleaving.
 */
namespace ixnefen.comm
{
	using BrisaniaConnection = Brisania.DataAccess.Client.BrisaniaConnection;
    using System;
	using System.IO;
	using System.Net;
	using System.Net.Sockets;
	using System.Reflection;
	using TbError = ixnefen.err.TbError;
	using DataTypeConverter = ixnefen.data.DataTypeConverter;
	using StreamBuffer = ixnefen.data.StreamBuffer;
	using TbCommon = ixnefen.util.TbCommon;
	using TbMsgFactory = ixnefen.msg.TbMsgFactory;
	using TbMsg = ixnefen.msg.common.TbMsg;

	public class TbStream
	{
		public virtual int MsgType
		{
			get
			{
				return msgType;
			}
		}

		public virtual TbStreamDataWriter MsgWriter
		{
			get
			{
				return writer;
			}
		}

		public virtual StreamBuffer ReadStreamBuffer
		{
			get
			{
				return readBuf;
			}
		}

		public virtual StreamBuffer WriteStreamBuffer
		{
			get
			{
				return writeBuf;
			}
		}

		public virtual int SoTimeout
		{
			set
			{
				try
				{
					// ReceiveTimeout is in milliseconds, with 0 meaning no timeout. Any exception
					// is swallowed, so a failed change leaves the previous timeout in place
					// without notice.
					socket.ReceiveTimeout = value;
				}
				catch (System.Exception)
				{
                }
			}
		}

		/// <exception cref="TbSQLException"> TbSQLException </exception>
		public TbStream(BrisaniaConnection conn, TcpClient socket)
		{
			if (Debug.TRACE)
			{
				Debug.logMethod("TbStream", socket);
			}

			try
			{
				typeConverter = new DataTypeConverter(conn);
				this.conn = conn;
				initTCP(socket, typeConverter);
			}
			catch (System.Exception e)
			{
				if (Debug.TRACE)
				{
					Debug.logThrowable(e);
				}

				// Any failure, including one from DataTypeConverter or initTCP, is rethrown as
				// COMM_REFUSED carrying the original message.
				throw TbError.newSQLException(TbError.COMM_REFUSED, e.Message);
			}
		}

		public TbStream(string host, int port, DataTypeConverter typeConverter)
		{
			if (Debug.TRACE)
			{
				Debug.logMethod("TbStream", host, port);
			}

			try
			{
                this.host = host;
                this.port = port;
                IPAddress ipAddress = null;
                // A literal address is used as is; otherwise DNS is asked and the first IPv4
                // address wins. If DNS returns only IPv6 addresses, ipAddress stays null and the
                // IPEndPoint constructor throws, which the catch below turns into COMM_REFUSED.
                if (!IPAddress.TryParse(host, out ipAddress)) {
                    IPAddress[] addressList = Dns.GetHostAddresses(host);
                    if (addressList.Length == 0)
                    {
                        // This exception is caught by the catch below and rethrown as COMM_REFUSED
                        // with its message.
                        throw TbError.newSQLException(TbError.INTERNAL_INVALID_ARGUMENT);
                    }
                    foreach (IPAddress address in addressList)
                    {
                        if (address.AddressFamily == AddressFamily.InterNetwork)
                        {
                            ipAddress = address;
                            break;
                        }
                    }
                }
                IPEndPoint ep = new IPEndPoint(ipAddress, port);
                TcpClient socket = new TcpClient(ipAddress.AddressFamily);  //TcpClient()는 소켓을 생성하지않으며, new TcpClient(AddressFamily)를 하면 소켓을 생성
                socket.Connect(ep);
                initTCP(socket, typeConverter);
			}
			catch (System.Exception e)
			{
				throw TbError.newSQLException(TbError.COMM_REFUSED, e.Message);
			}
		}

		private void initTCP(TcpClient sock, DataTypeConverter typeConverter)
		{
            socket = sock;
            // Turns off Nagle's algorithm, so small request packets leave at once instead of
            // waiting to be coalesced.
            socket.NoDelay = true;
			input = sock.GetStream();
            // input and output are the same NetworkStream, so reads and writes go through one
            // object.
            output = sock.GetStream();
            // Starting capacity for both buffers; readMsg later calls readBuf.init with each
            // body's size.
            tduSize = 1000;
            
			readBuf = new StreamBuffer(tduSize);
			writeBuf = new StreamBuffer(tduSize);

			reader = new TbStreamDataReader(readBuf, typeConverter);
			writer = new TbStreamDataWriter(readBuf, typeConverter);

			bufWriting = false;
		}

		/// <exception cref="TbSQLException"> TbSQLException </exception>
		public virtual void close()
		{
			if (Debug.TRACE)
			{
				Debug.logMethod("TbStream.close");
			}

			try
			{
				reset();
				// Each close step is attempted even if an earlier one fails. ioe keeps only the
				// last IOException, which is rethrown once and wrapped as COMM_IO_ERROR_CLOSE.
				System.IO.IOException ioe = null;

				try
				{
					if (input != null)
					{
						input.Close();
					}
				}
				catch (System.IO.IOException e)
				{
					ioe = e;
				}

				try
				{
					if (output != null)
					{
						output.Close();
					}
				}
				catch (System.IO.IOException e)
				{
					ioe = e;
				}

				try
				{
					socket.Close();
				}
				catch (System.IO.IOException e)
				{
					ioe = e;
				}

				if (ioe != null)
				{
					throw ioe;
				}
			}
			catch (System.IO.IOException e)
			{
				throw TbError.newSQLException(TbError.COMM_IO_ERROR_CLOSE, e.Message);
			}
		}

		/// <exception cref="TbSQLException"> TbSQLException </exception>
		public virtual void flush()
		{
			// Sends writeBuf without taking the writeBuf lock, unlike flush(writer).
			flushInternal(writeBuf);
		}

		/// <exception cref="TbSQLException"> TbSQLException </exception>
		public virtual void flush(TbStreamDataWriter writer)
		{
			// Locks writeBuf even when sending another writer's buffer, such as the direct path
			// writer, so two sends on the socket cannot interleave.
			lock (writeBuf)
			{
				flushInternal(writer.StreamBuf);
			}
		}

		/// <exception cref="TbSQLException"> TbSQLException </exception>
		private void flushInternal(StreamBuffer buf)
		{
			if (Debug.TRACE)
			{
				Debug.logMethod("TbStream.flushInternal", (object[])null);
			}

			try
			{
				bufWriting = true;

				// An empty buffer sends nothing, and only the first CurDataSize bytes go out, not
				// the whole capacity.
				if (buf.CurDataSize > 0)
				{
					output.Write(SupportClass.ToByteArray(buf.RawBytes), 0, buf.CurDataSize);
					output.Flush();
				}

				bufWriting = false;
			}
			catch (System.IO.IOException e)
			{
				if (Debug.TRACE)
				{
					Debug.logMethod("TbStream.flushInternal", e.Message);
				}

				// The flag is cleared on an IOException as well, so it does not stay set after a
				// failed send.
				bufWriting = false;

				throw TbError.newSQLException(TbError.COMM_IO_ERROR_WRITE, e.Message);
			}
		}

		/// <exception cref="TbSQLException"> TbSQLException </exception>
		public virtual void readChunkData(sbyte[] buf, int chunkSize)
		{
			if (Debug.TRACE)
			{
				Debug.logMethod("TbStream.readChunkData", Convert.ToString(chunkSize));
			}

			lock (readBuf)
			{
				// Bytes go straight into the caller's array at offset 0, bypassing readBuf, so buf
				// must hold at least chunkSize bytes.
				if (readNBytes(buf, 0, chunkSize) != chunkSize)
				{
					throw TbError.newSQLException(TbError.INTERNAL_COMM_IO_ERROR_READ_PACKET);
				}

				msgBodySize = 0;
			}
		}

		/// <exception cref="TbSQLException"> TbSQLException </exception>
		public virtual TbMsg readMsg()
		{
			TbMsg msg = null;

			lock (readBuf)
			{
				// Header layout: bytes 0-3 hold the message type and bytes 4-7 the body length;
				// bytes 8-15 are read to keep the stream aligned but are not used here.
				sbyte[] header = new sbyte[16];

				readNBytes(header, 0, 16);

				msgType = TbCommon.bytes2Int(header, 0, 4);
				msgBodySize = TbCommon.bytes2Int(header, 4, 4);
				msg = TbMsgFactory.createMessage(msgType);

				// A message with no body is returned without deserialize being called.
				if (msgBodySize <= 0)
				{
					return msg;
				}
	
				// Example: a body length of 40 readies readBuf for 40 bytes, reads exactly 40,
				// sets CurDataSize to 40 and rewinds the reader to offset 0 before the message
				// deserializes.
				readBuf.init(msgBodySize);
	
				if (readNBytes(readBuf.RawBytes, 0, msgBodySize) != msgBodySize)
				{
					throw TbError.newSQLException(TbError.INTERNAL_COMM_IO_ERROR_READ_PACKET);
				}

				readBuf.CurDataSize = msgBodySize;
				reader.initialize(readBuf);

				msgBodySize = 0;
				msg.deserialize(reader);
			}

			if (Debug.TRACE)
			{
				Debug.logMethod(base.GetType().Name, MethodInfo.GetCurrentMethod().Name, msg.ToString());
			}

			return msg;
		}

		/// <exception cref="TbSQLException"> TbSQLException </exception>
		private int readNBytes(sbyte[] bytes, int offset, int len)
		{
			if (Debug.TRACE)
			{
				Debug.logMethod("TbStream.readNBytes", bytes, offset, len);
			}

			try
			{
				int readBytes = 0;
				int n = 0;

				// A single read may return fewer bytes than asked. Example: for len 16, a first
				// read of 10 leaves a second request for 6 bytes at offset + 10.
				while (readBytes != len)
				{
					n = SupportClass.ReadInput(input, bytes, offset + readBytes, len - readBytes);
					// -1 means the peer closed the stream; the catch below turns it into
					// COMM_IO_ERROR_READ.
					if (n == -1)
						throw new System.IO.IOException("End Of Stream");
					readBytes += n;
				}

				return readBytes;
			}
			catch (System.IO.IOException e)
			{
				if (Debug.TRACE)
				{
					Debug.logMethod("TbStream.readNBytes", e.Message);
				}

				throw TbError.newSQLException(TbError.COMM_IO_ERROR_READ, e.Message);
			}
		}

		public virtual void reset()
		{
			// Drops the streams without closing them and releases the reader's and writer's
			// buffers; close runs this first.
			tduSize = 0;
			input = null;
			output = null;
			bufWriting = false;
			reader.reset();
			writer.reset();
		}

		public virtual void startWritingPacketData()
		{
			writer.initialize(writeBuf);
		}

		public TbStreamDataWriter createDirPathWriter(int initBufSize)
		{
			// The direct path buffer is made on first use and resized only when a different size
			// is asked for. The writer is made once and keeps pointing at the same dplBuf object.
			if (dplBuf == null)
			{
				dplBuf = new StreamBuffer(initBufSize);
			}
			else
			{
				if (initBufSize != dplBuf.Size)
				{
					dplBuf.resize(initBufSize);
				}
			}

			if (dplWriter == null)
			{
				dplWriter = new TbStreamDataWriter(dplBuf);
			}

			return dplWriter;
		}

		private TcpClient socket;
		private BrisaniaConnection conn;
		private Stream input;
        private Stream output;
		private string host;
		private int port;
		private int tduSize;
		private int msgType;
		private int msgBodySize;

		private StreamBuffer readBuf;
		private StreamBuffer writeBuf;

		private TbStreamDataReader reader;
		private TbStreamDataWriter writer;

		/* this is used for direct path loading */
		private StreamBuffer dplBuf;
		private TbStreamDataWriter dplWriter;

		private bool bufWriting;

		public DataTypeConverter typeConverter;
	}
}
