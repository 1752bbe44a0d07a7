namespace ixnefen.data.lob
{
	using System;
	using BrisaniaConnection = Brisania.DataAccess.Client.BrisaniaConnection;
	using TbLobAccessor = ixnefen.comm.TbLobAccessor;
	using TbError = ixnefen.err.TbError;
    using DriverConstants = ixnefen.DriverConstants;

    /// <summary>
    /// Base for BLOB, CLOB and NCLOB values held by a locator. An empty LOB has a one-byte locator.
    /// Every public operation checks for it first, then delegates to the subclass accessor.
    /// </summary>
    public abstract class TbLob
	{
        #region Constant Declaration

		/* the kind of a temporary LOB to create: its data type */
		public const int TYPE_BLOB = DataType.BLOB;
		public const int TYPE_CLOB = DataType.CLOB;
		public const int TYPE_NCLOB = DataType.NCLOB;

		public const int MODE_READONLY = 0;
		public const int MODE_READWRITE = 1;

		public const int LOBLOC_LEN = 96;
		public const int LOBLOC_DATA_APPENDED = 0x04;

        #endregion

        #region Member Declaration

        /// <summary>
        /// Shared by all streams. Each stream sizes its buffer from this value when it is
        /// constructed.
        /// </summary>
        private static int maxChunkSize = 32000;

        private BrisaniaConnection conn;
		private sbyte[] locator;
		private sbyte[] data;
		private bool endOfStream;
		private bool isEmpty;
		private bool isDataAppendMode;

        #endregion

        #region Constructor

		public TbLob(BrisaniaConnection conn, sbyte[] loc)
		{
			this.conn = conn;
			// A one-byte locator marks an empty LOB. No header flags are read from it, so index 5
			// is never touched.
			if (loc.Length == 1)
			{
				locator = loc;
				isEmpty = true;
			}
            else
            {
                // Bit 0x04 of byte 5 means LOB data follows the fixed LOBLOC_LEN-byte locator. A
                // 146-byte array splits into 96 locator bytes and 50 data bytes.
                if ((loc[5] & 0x04) == 0x04)
				{
					locator = new sbyte[LOBLOC_LEN];
					System.Array.Copy((System.Array) loc, 0, (System.Array) locator, 0, LOBLOC_LEN);

					int len = loc.Length - LOBLOC_LEN;
					data = new sbyte[len];
					System.Array.Copy((System.Array) loc, LOBLOC_LEN, (System.Array) data, 0, len);

					isDataAppendMode = true;
				}
				else
				{
					locator = loc;
				}
            }
        }

        #endregion

        #region Property

        public virtual BrisaniaConnection Connection
		{
			get
			{
				return conn;
			}
		}

        public virtual sbyte[] LobData
		{
			get
			{
				if (data == null)
				{
					return null;
				}

				return data;
			}
		}

		protected internal abstract TbLobAccessor LobAccessor { get; }

		public virtual sbyte[] Locator
		{
			get
			{
				return locator;
			}
			set
			{
				locator = value;
			}
		}

		private int FixedSlobLen
		{
			get
			{
				// Big-endian 16-bit length of the fixed part, taken from bytes 0 and 1: bytes 0x00
				// and 0x40 give 64.
				int len = ((locator[0] & 0xff) << 8) + (locator[1] & 0xff);
				return len;
			}
		}

		public virtual int LocatorLength
		{
			get
			{
				int len;
				if (Inline)
				{
					// With bit 0x04 of byte 4 set, the whole array counts. Otherwise only the
					// fixed prefix counts.
					if ((locator[4] & 0x04) != 0)
					{
						len = locator.Length;
					}
					else
					{
						len = FixedSlobLen;
					}
				}
				else
				{
					if (locator != null)
					{
						len = locator.Length;
					}
					else
					{
						len = 0;
					}
				}

				return len;
			}
		}

		public virtual bool EndOfStream
		{
			get
			{
				return endOfStream;
			}
			set
			{
				this.endOfStream = value;
			}
		}

		/// <summary>
		/// Set maximum chunk size <br>
		/// 32000 =  default
		/// </summary>
        public static int MaxChunkSize
		{
			get
			{
				return maxChunkSize;
			}
			set
			{
				// Values at or above 8 MEGA are capped to 8 MEGA. Smaller values are stored
				// unchanged.
				if (value >= 8 * DriverConstants.MEGA)
				{
					maxChunkSize = 8 * DriverConstants.MEGA;
				}
				else
				{
					maxChunkSize = value;
				}
			}
		}

		public virtual bool Inline
		{
			get
			{
				// isEmpty is tested first, so a one-byte locator is never indexed at byte 5. Bit
				// 0x10 of byte 5 marks the data as carried inside the locator.
				if (isEmpty || ((locator[5] & 0x10) == 0))
				{
					return false;
				}
				else
				{
					return true;
				}
			}
		}

		public virtual int IlobLength
		{
			get
			{
				// Inline data follows the fixed part: a 164-byte locator with FixedSlobLen 64
				// holds 100 bytes.
				int len = this.locator.Length - FixedSlobLen;
				return len;
			}
		}

        #endregion

        #region Instance Method

		/// <summary>
		/// Every public operation calls this first, so the accessor never receives the one-byte
		/// empty locator.
		/// </summary>
		public virtual void checkInvalidActionOnEmpty()
		{
			if (isEmpty)
			{
				throw TbError.newSQLException(TbError.MU_ACTION_ON_EMPTY_LOB);
			}
		}

		/// <summary>
		/// Closes the LOB/CLOB value
		/// </summary>
		public virtual void close()
		{
			if (Debug.TRACE)
			{
				Debug.logMethod("TbLob.close", this);
			}

			checkInvalidActionOnEmpty();

			LobAccessor.close(this);
		}

		/// <summary>
		/// Frees the LOB/CLOB value
		/// </summary>
		public virtual void free()
		{
			if (Debug.TRACE)
			{
				Debug.logMethod("TbLob.free", this);
			}

			checkInvalidActionOnEmpty();

			LobAccessor.freeTemporary(this);
		}

		/// <summary>
		/// Returns the length of the LOB value
		/// </summary>
		public virtual long length()
		{
			if (Debug.TRACE)
			{
				Debug.logMethod("TbLob.length", this);
			}

			checkInvalidActionOnEmpty();

			// Appended data is already held locally, so no accessor call is made.
			if (isDataAppendMode)
			{
				if (data == null)
				{
					return 0;
				}
				else
				{
					return data.Length;
				}
			}
			else
			{
				return LobAccessor.length(this);
			}
		}

		/// <summary>
		/// Opens this LOB/CLOB value in the given mode. <br>
		/// This function supports neither transactional consistency nor LOB read consistency.
		/// </summary>
		/// <param name="mode"> Specifies the mode. Legal values are defined by MODE_READONLY, and MODE_READWRITE </param>
		/// <exception cref="SQLException"> SQL Standard Error Codes </exception>
		public virtual void open(int mode)
		{
			if (Debug.TRACE)
			{
				Debug.logMethod("TbLob.open", this, Convert.ToString(mode));
			}

			checkInvalidActionOnEmpty();

			if (mode != MODE_READONLY && mode != MODE_READWRITE)
			{
				throw TbError.newSQLException(TbError.INTERNAL_INVALID_ARGUMENT_LOB_MODE);
			}

			LobAccessor.open(this, mode);
		}

		/// <summary>
		/// Determines the byte position at which the specified pattern begins.
		/// </summary>
		/// <param name="pattern"> pattern along with the start position, starting from '1'. <br>
		///   '1' indicates first position in this LOB. </param>
		/// <param name="start"> Byte position to search. Starting from '1'. <br>
		///   '1' indicates first position in this LOB. </param>
		/// <exception cref="SQLException"> SQL Standard Error Codes </exception>
		public virtual long position(TbLob pattern, long start)
		{
			if (Debug.TRACE)
			{
				Debug.logMethod("TbLob.position", this, pattern, Convert.ToString(start));
			}

			checkInvalidActionOnEmpty();

			if (start < 1)
			{
				throw TbError.newSQLException(TbError.INTERNAL_INVALID_ARGUMENT_START_POSITION, start);
			}

			// The accessor takes a 0-based start, so start 1 maps to 0.
			return LobAccessor.position(this, pattern, start - 1);
		}

		/// <summary>
		/// Truncates the LOB/CLOB value to a smaller length.
		/// </summary>
		/// <param name="len"> Length of the LOB to which this TbLob is to be truncated. </param>
		/// <exception cref="SQLException"> SQL Standard Error Codes </exception>
		public virtual void truncate(long len)
		{
			if (Debug.TRACE)
			{
				Debug.logMethod("TbLob.truncate", this, Convert.ToString(len));
			}

			checkInvalidActionOnEmpty();

			// Only negative lengths are rejected here; zero is passed on to the accessor.
			if (len < 0)
			{
				throw TbError.newSQLException(TbError.INTERNAL_INVALID_ARGUMENT_LENGTH, len);
			}

			LobAccessor.truncate(this, len);
		}

		/// <param name="pos"> the position of reading(0 is begin) </param>
		/// <param name="len"> the length of reading </param>
		/// <param name="cbuf"> the destination char array for FBlob and FClob </param>
		/// <param name="bbuf"> the destination byte array for SBlob </param>
		/// <param name="bufOffset"> the position of operation in bbuf or cbuf </param>
		/// <returns> the length of reading </returns>
		public virtual int readIlob(int pos, char[] cbuf, sbyte[] bbuf, int bufOffset, int len, DataTypeConverter typeConverter)
		{
			///////////////////////////////////////////////
			//                   J D B C                 //
			///////////////////////////////////////////////
			//  |    Position to Read(SBlob / FBlob)    |
			//  |-----|--------------------------------|
			//        pos
			///////////////////////////////////////////////
			//  |    Position to Read(Clob)             |
			//  |-----|--------------------------------|
			//        pos
			///////////////////////////////////////////////

			///////////////////////////////////////////////
			//          T I B E R O   server             //
			///////////////////////////////////////////////
			//  |    Position to Read(SBlob )           |
			//  |-----|--------------------------------|
			//        pos
			///////////////////////////////////////////////
			//  |    Position to Read(FBlob / FClob )   |
			//  |-----|--------------------------------|
			//       fixedpos 
			///////////////////////////////////////////////
			//  |    Position to Read(Clob)             |
			//  |-----|--------------------------------|
			//        pos
			///////////////////////////////////////////////

			int ilobLen = IlobLength;

			// A pos equal to ilobLen is allowed; it yields zero items and sets end of stream.
			if (pos > ilobLen)
			{
				throw TbError.newSQLException(TbError.INTERNAL_INVALID_ARGUMENT_LOB_READ_OFFSET, pos);
			}

			// Inline bytes start after the fixed part. With FixedSlobLen 64, IlobLength 100, pos
			// 90 and len 20, fixedPos is 154 and readLen is 10. endOfStream is then set because
			// fewer than len are read.
			int fixedPos = this.FixedSlobLen + pos;
			int readLen = Math.Min(len, ilobLen - pos);

			if (readLen == 0)
			{
				endOfStream = true;
				return 0;
			}

			if (readLen < len)
			{
				endOfStream = true;
			}

			// Character LOBs return the converter's count, which can differ from readLen. The
			// capacity passed is the room left in cbuf after bufOffset.
			if ((this is TbClob) || (this is TbNClob))
			{
				return typeConverter.fixedBytesToChars(this.locator, fixedPos, readLen, cbuf, bufOffset, cbuf.Length - bufOffset);
			}
			else
			{
				System.Array.Copy(this.locator, fixedPos, bbuf, bufOffset, readLen);
				return readLen;
			}
        }

        #endregion
	}
}
