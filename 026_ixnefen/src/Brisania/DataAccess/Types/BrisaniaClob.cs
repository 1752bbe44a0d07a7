/*
 * Exposes a server-side character LOB, either CLOB or NCLOB, as a .NET Stream, plus LOB operations
 * such as append, copy, compare, erase and search. Most operations build a BrisaniaCommand that
 * runs a DBMS_LOB PL/SQL block and bind the held locator to it. When the locator is bound as
 * InputOutput, the operation then replaces the held TbClob or TbNClob with the one read back from
 * that parameter. Character reads, writes and truncation skip SQL and call the ClobAccessor of the
 * held LOB object directly. Position and Length are counted in bytes at two per character, and
 * each accessor call halves the position to get a character offset. The isNClob flag chooses which
 * of the two LOB fields every method uses, and Write creates a temporary LOB on first use if none
 * is attached yet.
 */
using System;
using System.IO;
using System.Reflection;
using System.Data;

using BrisaniaConnection = Brisania.DataAccess.Client.BrisaniaConnection;
using BrisaniaCommand = Brisania.DataAccess.Client.BrisaniaCommand;
using BrisaniaDbType = Brisania.DataAccess.Client.BrisaniaDbType;
using TbClob = ixnefen.data.lob.TbClob;
using TbNClob = ixnefen.data.lob.TbNClob;
using TbLobAccessor = ixnefen.comm.TbLobAccessor;
using TbClobAccessor = ixnefen.comm.TbClobAccessor;
using TbError = ixnefen.err.TbError;
using Debug = ixnefen.Debug;

namespace Brisania.DataAccess.Types
{

	/// <summary>
	/// Represents an CLOB attribute that is stored in the database
	/// </summary>
	public sealed class BrisaniaClob : Stream, System.ICloneable, INullable
	{
		#region Constructors
		/// <summary>
		/// Used to initialize the connection
		/// </summary>
		public BrisaniaClob(BrisaniaConnection conn)
		{
			if (Debug.TRACE) Debug.logMethod(this.GetType().Name, new Object[] { MethodBase.GetCurrentMethod().Name, conn });

			// No LOB object is attached here and isNClob stays false, so this instance acts as a
			// CLOB until a locator is assigned through the TbClob setter or Write creates a
			// temporary one.
			this.connection = conn;
		}

		/// <summary>
		/// Used to initialize the connection
		/// </summary>
		public BrisaniaClob(BrisaniaConnection conn, bool bCaching, bool bNClob)
		{
			if (Debug.TRACE) Debug.logMethod(this.GetType().Name, new Object[] { MethodBase.GetCurrentMethod().Name, conn, bCaching, bNClob, "Partial implemented." });

			this.connection = conn;
			// This flag fixes the server type used by every later command (Clob or NClob binding)
			// and which of the clob and nclob fields is read, so it must match the locator
			// assigned later.
			this.isNClob = bNClob;
		}

		/// <summary>
		/// Creates the null instance
		/// </summary>
		private BrisaniaClob()
		{
			// Only the static Null instance is built this way: it has no connection and no LOB,
			// Dispose returns early for it, and Clone hands it back unchanged.
			this.isNull = true;
		}

		/// <summary>
		/// Asks the accessor behind the connection's IxneFen object for a new temporary LOB and
		/// wraps the returned identifier in a TbNClob or TbClob, so exactly one of the two fields
		/// is set by a call.
		/// </summary>
		private void createTempLob(BrisaniaConnection conn, bool bNClob)
		{
			if (Debug.TRACE) Debug.logMethod("TbClob.createTemporary", new Object[] { conn });

			// The connection is null for the Null instance and after Dispose, so creating a
			// temporary LOB then fails with this exception instead of a null dereference further
			// down.
			if (conn == null)
				throw TbError.newSQLException(TbError.INTERNAL_INVALID_ARGUMENT);

			if (bNClob)
			{
				sbyte[] val = ((TbClobAccessor)conn.IxneFen).createTemporaryNClob();
				nclob = new TbNClob(conn, val);
			}
			else
			{
				sbyte[] val = ((TbClobAccessor)conn.IxneFen).createTemporaryClob();
				clob = new TbClob(conn, val);
			}
		}
		#endregion  Constructors

		#region Stream Methods
		/// <summary>
		/// Returns the readability of the stream
		/// </summary>
		public override bool CanRead
		{
			get
			{
				if (Debug.TRACE) Debug.logMethod(this.GetType().Name, new Object[] { MethodBase.GetCurrentMethod().Name });

				// The Null instance reports true regardless of the disposed flag; any other
				// instance reports true until Dispose sets m_disposed.
				return (isNull || !m_disposed);
			}
		}

		/// <summary>
		/// Returns the seekability of the stream
		/// </summary>
		public override bool CanSeek
		{
			get
			{
				if (Debug.TRACE) Debug.logMethod(this.GetType().Name, new Object[] { MethodBase.GetCurrentMethod().Name });

				return (isNull || !m_disposed);
			}
		}

		/// <summary>
		/// Returns the writeability of the stream
		/// </summary>
		public override bool CanWrite
		{
			get
			{
				if (Debug.TRACE) Debug.logMethod(this.GetType().Name, new Object[] { MethodBase.GetCurrentMethod().Name });

				return (!isNull || !m_disposed);
			}
		}
		
		/// <summary>
		/// Returns the connection
		/// </summary>
		public BrisaniaConnection Connection
		{
			get
			{
				if (Debug.TRACE) Debug.logMethod(this.GetType().Name, new Object[] { MethodBase.GetCurrentMethod().Name, connection });

				// After Dispose this returns null, because Dispose clears the field.
				return this.connection;
			}
		}

		/// <summary>
		/// Returns the emptiness of the CLOB
		/// </summary>
		public bool IsEmpty
		{
			get 
			{
				if (Debug.TRACE) Debug.logMethod(this.GetType().Name, new Object[] { MethodBase.GetCurrentMethod().Name, isEmpty });

				// Each call runs Length, which is a server round trip when a LOB is attached, and
				// stores the outcome in isEmpty as a side effect.
				if (this.Length != 0)
					return isEmpty = false;
				return isEmpty = true;
			}
		}
	
		/// <summary>
		/// Returns the nullity of the CLOB
		/// </summary>
		public bool IsNull
		{
			get 
			{ 
				return isNull;
			}
		}

		/// <summary>
		/// Returns the length of the CLOB
		/// </summary>
		public override long Length
		{
			get
			{
				if (Debug.TRACE) Debug.logMethod(this.GetType().Name, new Object[] { MethodBase.GetCurrentMethod().Name });
				
				BrisaniaCommand cmd = new BrisaniaCommand("BEGIN :length := DBMS_LOB.GETLENGTH(:dest); END;", connection);
				long length;

				// With no LOB attached, such as a new instance before its first Write, the length
				// is 0 and nothing is executed on the server.
				if (isNClob ? this.TbNClob == null : this.TbClob == null)
					return 0;
				
				if (isNClob)
				{
					cmd.Parameters.Add("length", BrisaniaDbType.Long, ParameterDirection.Output);
					cmd.Parameters.Add("dest", BrisaniaDbType.NClob, ParameterDirection.InputOutput).Value = this.TbNClob.Locator;
					cmd.ExecuteNonQuery();
				}
				else
				{
					cmd.Parameters.Add("length", BrisaniaDbType.Int64, ParameterDirection.Output);
					cmd.Parameters.Add("dest", BrisaniaDbType.Clob, ParameterDirection.InputOutput).Value = this.TbClob.Locator;
					cmd.ExecuteNonQuery();
				}

				// The output parameter comes back as a BrisaniaDecimal, so it is unboxed to that
				// type first and then converted to long.
				length = (long)(BrisaniaDecimal)cmd.Parameters["length"].Value;
				cmd.Dispose();

				// The server counts characters, and doubling gives the byte units that Position,
				// Seek, Read and Write use: a 10-character CLOB reports 20.
				return 2 * length;
			}
		}

		/// <summary>
		/// Returns the position of the stream
		/// </summary>
		public override long Position
		{
			get 
			{
				if (Debug.TRACE) Debug.logMethod(this.GetType().Name, new Object[] { MethodBase.GetCurrentMethod().Name, position });
				
				// Position is a byte offset at two bytes per character, so an even value lines up
				// with a character boundary: 10 means character offset 5.
				return position;
			}
			set
			{
				if (Debug.TRACE) Debug.logMethod(this.GetType().Name, new Object[] { MethodBase.GetCurrentMethod().Name, value });
				
				// The value is stored as given, with no range check against Length.
				position = value;
			}
		}
		#endregion   Stream Methods
		
		#region Properties
		public bool IsInChunkWriteMode
		{
			get 
			{ 
				if (Debug.TRACE) Debug.logMethod(this.GetType().Name, new Object[] { MethodBase.GetCurrentMethod().Name, isInChunkWriteMode, "Not implemented."});
				
				return isInChunkWriteMode;
			}
		}

		public bool IsTemporary
		{
			get
			{
				if (Debug.TRACE) Debug.logMethod(this.GetType().Name, new Object[] { MethodBase.GetCurrentMethod().Name });

				// Unlike Length, this does not check for a missing LOB first, so a locator must
				// already be attached.
				BrisaniaCommand cmd = new BrisaniaCommand("BEGIN :isTemporary := DBMS_LOB.ISTEMPORARY(:dest); END;", connection);
				bool result;

				if (isNClob)
				{
					cmd.Parameters.Add("isTemporary", BrisaniaDbType.Int64, ParameterDirection.Output);
					cmd.Parameters.Add("dest", BrisaniaDbType.NClob, ParameterDirection.InputOutput).Value = this.TbNClob.Locator;
					cmd.ExecuteNonQuery();
				}
				else
				{
					cmd.Parameters.Add("isTemporary", BrisaniaDbType.Int64, ParameterDirection.Output);
					cmd.Parameters.Add("dest", BrisaniaDbType.Clob, ParameterDirection.InputOutput).Value = this.TbClob.Locator;
					cmd.ExecuteNonQuery();
				}

				// ISTEMPORARY yields a number that arrives as a BrisaniaDecimal; Convert.ToBoolean
				// maps 0 to false and any other value to true.
				result = Convert.ToBoolean((long)(BrisaniaDecimal)cmd.Parameters["isTemporary"].Value);
				cmd.Dispose();

				return result;
			}
		}
		
		public int OptimumChunkSize
		{
			get 
			{ 
				if (Debug.TRACE) Debug.logMethod(this.GetType().Name, new Object[] { MethodBase.GetCurrentMethod().Name, optimumChunkSize, "Not implemented." });
				
				return optimumChunkSize;
			}
		}
		
		public bool IsNClob
		{
			get 
			{ 
				if (Debug.TRACE) Debug.logMethod(this.GetType().Name, new Object[] { MethodBase.GetCurrentMethod().Name, isNClob });
				
				return isNClob;
			}
		}

		/// <summary>
		/// Returns value of the CLOB as a string
		/// </summary>
		public string Value
		{
			get 
			{ 
				if (Debug.TRACE) Debug.logMethod(this.GetType().Name, new Object[] { MethodBase.GetCurrentMethod().Name });

				// The character count comes from the accessor rather than from Length, so it is
				// not doubled here.
				long length = 0;
				if (isNClob)
					length = ((TbLobAccessor)connection.IxneFen).length(nclob);
				else
					length = ((TbLobAccessor)connection.IxneFen).length(clob);

				// The buffer holds the whole LOB and is read from character 0, so Position is
				// neither used nor moved; the count is narrowed to int for the read call.
				char[] buffer = new char[length];

				if (isNClob)
					nclob.ClobAccessor.read(nclob, 0, buffer, 0, (int)length);
				else
					clob.ClobAccessor.read(clob, 0, buffer, 0, (int)length);

				return new string(buffer);
			}
		}
		#endregion  Properties

		#region Method
		/// <summary>
		/// Appends the specified tibClob to this instance
		/// </summary>
		public void Append(BrisaniaClob obj)
		{
			if (Debug.TRACE) Debug.logMethod(this.GetType().Name, new Object[] { MethodBase.GetCurrentMethod().Name, obj });

			// The other LOB is appended on the server; this.isNClob picks the binding type for
			// both sides, so obj must hold a LOB of the same kind.
			BrisaniaCommand cmd = new BrisaniaCommand("BEGIN DBMS_LOB.APPEND(:dest, :src); END;", connection);

			if (isNClob)
			{
				cmd.Parameters.Add("dest", BrisaniaDbType.NClob, ParameterDirection.InputOutput).Value = this.TbNClob.Locator;
				cmd.Parameters.Add("src", BrisaniaDbType.NClob, ParameterDirection.Input).Value = obj.TbNClob.Locator;
				cmd.ExecuteNonQuery();

				// The InputOutput dest value returns as a BrisaniaClob, and its locator replaces
				// the one held here so that later calls use what the server handed back.
				this.TbNClob = ((BrisaniaClob)cmd.Parameters["dest"].Value).TbNClob;
			}
			else
			{
				cmd.Parameters.Add("dest", BrisaniaDbType.Clob, ParameterDirection.InputOutput).Value = this.TbClob.Locator;
				cmd.Parameters.Add("src", BrisaniaDbType.Clob, ParameterDirection.Input).Value = obj.TbClob.Locator;
				cmd.ExecuteNonQuery();

				this.TbClob = ((BrisaniaClob)cmd.Parameters["dest"].Value).TbClob;
			}

			cmd.Dispose();
		}

		/// <summary>
		/// Appends the contents of the input buffer to the end of the BLOB or CLOB value.
		/// </summary>
		public void Append(byte[] buffer, int offset, int count)
		{
			if (Debug.TRACE)
				Debug.logMethod(this.GetType().Name,
						new Object[] { MethodBase.GetCurrentMethod().Name, buffer, offset, count });
			BrisaniaCommand cmd = new BrisaniaCommand("BEGIN DBMS_LOB.APPEND(:dest, :src); END;", connection);
			
			// Only the requested slice is copied, so buffer2 has exactly count bytes; an offset or
			// count outside the array makes BlockCopy throw before any command runs.
			byte[] buffer2 = new byte[count];
			Buffer.BlockCopy(buffer, offset, buffer2, 0, count);
			if (isNClob) 
			{
				cmd.Parameters.Add("dest", BrisaniaDbType.NClob, ParameterDirection.InputOutput).Value = this.TbNClob.Locator;
				// For an NCLOB the raw byte slice is bound as the source without decoding.
				cmd.Parameters.Add("src", BrisaniaDbType.NClob, ParameterDirection.Input).Value = buffer2;
				cmd.ExecuteNonQuery();
				this.TbNClob = ((BrisaniaClob) cmd.Parameters["dest"].Value).TbNClob;
			} 
			else 
			{
				cmd.Parameters.Add("dest", BrisaniaDbType.Clob, ParameterDirection.InputOutput).Value = this.TbClob.Locator;
				// For a CLOB the bytes are decoded as UTF-16 little-endian (Encoding.Unicode), two
				// bytes per character: 4 bytes become a 2-character string bound as the source.
				String value = System.Text.Encoding.Unicode.GetString(buffer2);
				cmd.Parameters.Add("src", BrisaniaDbType.Clob,	ParameterDirection.Input).Value = value;
				cmd.ExecuteNonQuery();
				this.TbClob = ((BrisaniaClob) cmd.Parameters["dest"].Value).TbClob;
			}
			cmd.Dispose();
		}
		
		/// <summary>
		/// Append the contents of the buffer to the end of the CLOB.
		/// </summary>
		public void Append(char[] buffer, int offset, int count)
		{
			if (Debug.TRACE)
				Debug.logMethod(this.GetType().Name,
						new Object[] { MethodBase.GetCurrentMethod().Name, buffer, offset, count });
			BrisaniaCommand cmd = new BrisaniaCommand("BEGIN DBMS_LOB.APPEND(:dest, :src); END;", connection);
			char[] buffer2 = new char[count];
			// Buffer.BlockCopy counts bytes, so the character offset and count are doubled: offset
			// 3 and count 4 copy bytes 6 through 13, which are characters 3 through 6.
			Buffer.BlockCopy(buffer, offset * 2, buffer2, 0, count * 2);
			if (isNClob) 
			{
				cmd.Parameters.Add("dest", BrisaniaDbType.NClob, ParameterDirection.InputOutput).Value =
					this.TbNClob.Locator;
				cmd.Parameters.Add("src", BrisaniaDbType.NClob, ParameterDirection.Input).Value = buffer2;
				cmd.ExecuteNonQuery();
				this.TbNClob = ((BrisaniaClob) cmd.Parameters["dest"].Value).TbNClob;
			} 
			else 
			{
				cmd.Parameters.Add("dest", BrisaniaDbType.Clob, ParameterDirection.InputOutput).Value =
					this.TbClob.Locator;
				cmd.Parameters.Add("src", BrisaniaDbType.Clob, ParameterDirection.Input).Value = buffer2;
				cmd.ExecuteNonQuery();
				this.TbClob = ((BrisaniaClob) cmd.Parameters["dest"].Value).TbClob;
			}
			cmd.Dispose();
		}

		/// <summary>
		/// Prepare the LOB for chunk writing requests.
		/// </summary>
		public void BeginChunkWrite()
		{
			if (Debug.TRACE) Debug.logMethod(this.GetType().Name, new Object[] { MethodBase.GetCurrentMethod().Name, "Not implemented." });

		}

		/// <summary>
		/// Creates a copy of this instance
		/// </summary>
		public Object Clone()
		{
			if (Debug.TRACE) Debug.logMethod(this.GetType().Name, new Object[] { MethodBase.GetCurrentMethod().Name });
			
			// Cloning the Null instance returns the same shared singleton, not a new object.
			if (isNull)
				return Null;

			BrisaniaClob obj = new BrisaniaClob(connection);

			// The copy shares the same TbClob or TbNClob object as this instance instead of
			// creating a new server LOB, so writes through either instance reach the same data;
			// only position and the kind flag are copied as values.
			obj.position = this.position;
			obj.isNClob = this.isNClob;

			if (isNClob)
				obj.TbNClob = this.TbNClob;
			else
				obj.TbClob = this.TbClob;

			return obj;
		}

		public override void Close()
		{
			if (Debug.TRACE) Debug.logMethod(this.GetType().Name, new Object[] { MethodBase.GetCurrentMethod().Name });
			
			// Close and Dispose do the same thing, so calling both is harmless because Dispose
			// returns early the second time.
			this.Dispose();
		}

		/// <summary>
		/// Compares a piece of source tibClob data with a piece of destination tibClob data and returns the output comparison result
		/// </summary>
		public int Compare(long src_offset, BrisaniaClob obj, long dst_offset, long amount)
		{
			if (Debug.TRACE) Debug.logMethod(this.GetType().Name, new Object[] { MethodBase.GetCurrentMethod().Name, src_offset, obj, dst_offset, amount });

			// obj is bound as lob_1 and this instance as lob_2, so the server compares obj against
			// this one.
			BrisaniaCommand cmd = new BrisaniaCommand("BEGIN :cmpVal := DBMS_LOB.COMPARE( :lob_1, :lob_2, :amount, :offset_1, :offset_2 ); END;", connection);

			if (isNClob)
			{
				cmd.Parameters.Add("cmpVal", BrisaniaDbType.Int64, ParameterDirection.Output);
				cmd.Parameters.Add("lob_1", BrisaniaDbType.NClob, ParameterDirection.InputOutput).Value = obj.TbNClob.Locator;
				cmd.Parameters.Add("lob_2", BrisaniaDbType.NClob, ParameterDirection.InputOutput).Value = this.TbNClob.Locator;
				cmd.Parameters.Add("amount", BrisaniaDbType.Int64, ParameterDirection.Input).Value = amount;
				// DBMS_LOB offsets start at 1, so the zero-based offsets are shifted: dst_offset 0
				// becomes 1.
				cmd.Parameters.Add("offset_1", BrisaniaDbType.Int64, ParameterDirection.Input).Value = dst_offset + 1;
				cmd.Parameters.Add("offset_2", BrisaniaDbType.Int64, ParameterDirection.Input).Value = src_offset + 1;
				cmd.ExecuteNonQuery();

				// Only this instance's locator is refreshed from the InputOutput parameter; obj
				// keeps its own locator.
				this.TbNClob = ((BrisaniaClob)cmd.Parameters["lob_2"].Value).TbNClob;
			}
			else
			{
				cmd.Parameters.Add("cmpVal", BrisaniaDbType.Int64, ParameterDirection.Output);
				cmd.Parameters.Add("lob_1", BrisaniaDbType.Clob, ParameterDirection.InputOutput).Value = obj.TbClob.Locator;
				cmd.Parameters.Add("lob_2", BrisaniaDbType.Clob, ParameterDirection.InputOutput).Value = this.TbClob.Locator;
				cmd.Parameters.Add("amount", BrisaniaDbType.Int64, ParameterDirection.Input).Value = amount;
				cmd.Parameters.Add("offset_1", BrisaniaDbType.Int64, ParameterDirection.Input).Value = dst_offset + 1;
				cmd.Parameters.Add("offset_2", BrisaniaDbType.Int64, ParameterDirection.Input).Value = src_offset + 1;
				cmd.ExecuteNonQuery();

				this.TbClob = ((BrisaniaClob)cmd.Parameters["lob_2"].Value).TbClob;
			}

			// Because the server compared obj to this instance, the sign is flipped to give the
			// result from this instance's side; 0 still means the compared ranges are equal.
			int returnValue = -Convert.ToInt32(cmd.Parameters["cmpVal"].Value.ToString());

			cmd.Dispose();

			return returnValue;
		}

		/// <summary>
		/// Copies a piece of source tibClob to a piece of destination tibClob
		/// </summary>
		public long CopyTo(BrisaniaClob obj)
		{
			if (Debug.TRACE) Debug.logMethod(this.GetType().Name, new Object[] { MethodBase.GetCurrentMethod().Name, obj });

			BrisaniaCommand cmd = new BrisaniaCommand("BEGIN DBMS_LOB.COPY(:dest_lob, :src_lob, :amount, :dest_offset, :src_offset); END;", connection);

			if (isNClob)
			{
				cmd.Parameters.Add("dest_lob", BrisaniaDbType.NClob, ParameterDirection.InputOutput).Value = obj.TbNClob.Locator;
				cmd.Parameters.Add("src_lob", BrisaniaDbType.NClob, ParameterDirection.Input).Value = this.TbNClob.Locator;
				// Length is in bytes, so halving gives the character count: a 20-byte Length
				// copies 10 characters, starting at position 1 in both LOBs.
				cmd.Parameters.Add("amount", BrisaniaDbType.Int64, ParameterDirection.Input).Value = this.Length / 2;
				cmd.Parameters.Add("dest_offset", BrisaniaDbType.Int64, ParameterDirection.Input).Value = 1;
				cmd.Parameters.Add("src_offset", BrisaniaDbType.Int64, ParameterDirection.Input).Value = 1;
				cmd.ExecuteNonQuery();

				// The copy writes into obj, so obj's locator is the one replaced with the value
				// the server hands back.
				obj.TbNClob = ((BrisaniaClob)cmd.Parameters["dest_lob"].Value).TbNClob;
			}
			else
			{
				cmd.Parameters.Add("dest_lob", BrisaniaDbType.Clob, ParameterDirection.InputOutput).Value = obj.TbClob.Locator;
				cmd.Parameters.Add("src_lob", BrisaniaDbType.Clob, ParameterDirection.Input).Value = this.TbClob.Locator;
				cmd.Parameters.Add("amount", BrisaniaDbType.Int64, ParameterDirection.Input).Value = this.Length / 2;
				cmd.Parameters.Add("dest_offset", BrisaniaDbType.Int64, ParameterDirection.Input).Value = 1;
				cmd.Parameters.Add("src_offset", BrisaniaDbType.Int64, ParameterDirection.Input).Value = 1;
				cmd.ExecuteNonQuery();

				obj.TbClob = ((BrisaniaClob)cmd.Parameters["dest_lob"].Value).TbClob;
			}

			// The amount is read back from its parameter, which was bound as Input with the
			// character count sent.
			long amount = Convert.ToInt64(cmd.Parameters["amount"].Value);

			cmd.Dispose();

			return amount;
		}

		/// <summary>
		/// Copies a piece of source tibClob to a piece of destination tibClob
		/// </summary>
		public long CopyTo(BrisaniaClob obj, long dst_offset)
		{
			if (Debug.TRACE) Debug.logMethod(this.GetType().Name, new Object[] { MethodBase.GetCurrentMethod().Name, obj, dst_offset });

			BrisaniaCommand cmd = new BrisaniaCommand("BEGIN DBMS_LOB.COPY(:dest_lob, :src_lob, :amount, :dest_offset, :src_offset); END;", connection);

			if (isNClob)
			{
				cmd.Parameters.Add("dest_lob", BrisaniaDbType.NClob, ParameterDirection.InputOutput).Value = obj.TbNClob.Locator;
				cmd.Parameters.Add("src_lob", BrisaniaDbType.NClob, ParameterDirection.Input).Value = this.TbNClob.Locator;
				cmd.Parameters.Add("amount", BrisaniaDbType.Int64, ParameterDirection.Input).Value = this.Length / 2;
				// The destination offset is zero-based here and shifted to the 1-based form
				// DBMS_LOB expects, while the source always starts at its first character.
				cmd.Parameters.Add("dest_offset", BrisaniaDbType.Int64, ParameterDirection.Input).Value = dst_offset + 1;
				cmd.Parameters.Add("src_offset", BrisaniaDbType.Int64, ParameterDirection.Input).Value = 1;
				cmd.ExecuteNonQuery();

				obj.TbNClob = ((BrisaniaClob)cmd.Parameters["dest_lob"].Value).TbNClob;
			}
			else
			{
				cmd.Parameters.Add("dest_lob", BrisaniaDbType.Clob, ParameterDirection.InputOutput).Value = obj.TbClob.Locator;
				cmd.Parameters.Add("src_lob", BrisaniaDbType.Clob, ParameterDirection.Input).Value = this.TbClob.Locator;
				cmd.Parameters.Add("amount", BrisaniaDbType.Int64, ParameterDirection.Input).Value = this.Length / 2;
				cmd.Parameters.Add("dest_offset", BrisaniaDbType.Int64, ParameterDirection.Input).Value = dst_offset + 1;
				cmd.Parameters.Add("src_offset", BrisaniaDbType.Int64, ParameterDirection.Input).Value = 1;
				cmd.ExecuteNonQuery();

				obj.TbClob = ((BrisaniaClob)cmd.Parameters["dest_lob"].Value).TbClob;
			}

			long amount = Convert.ToInt64(cmd.Parameters["amount"].Value);

			cmd.Dispose();

			return amount;
		}

		/// <summary>
		/// Copies source tibClob's data to destination tibClob's data
		/// </summary>
		public long CopyTo(long src_offset, BrisaniaClob obj, long dst_offset, long amount)
		{
			if (Debug.TRACE) Debug.logMethod(this.GetType().Name, new Object[] { MethodBase.GetCurrentMethod().Name, src_offset, obj, dst_offset, amount });

			BrisaniaCommand cmd = new BrisaniaCommand("BEGIN DBMS_LOB.COPY(:dest_lob, :src_lob, :amount, :dest_offset, :src_offset); END;", connection);

			if (isNClob)
			{
				cmd.Parameters.Add("dest_lob", BrisaniaDbType.NClob, ParameterDirection.InputOutput).Value = obj.TbNClob.Locator;
				cmd.Parameters.Add("src_lob", BrisaniaDbType.NClob, ParameterDirection.Input).Value = this.TbNClob.Locator;
				// In this overload the amount is passed as given, in characters, not derived from
				// Length.
				cmd.Parameters.Add("amount", BrisaniaDbType.Int64, ParameterDirection.Input).Value = amount;
				cmd.Parameters.Add("dest_offset", BrisaniaDbType.Int64, ParameterDirection.Input).Value = dst_offset + 1;
				cmd.Parameters.Add("src_offset", BrisaniaDbType.Int64, ParameterDirection.Input).Value = src_offset + 1;
				cmd.ExecuteNonQuery();

				obj.TbNClob = ((BrisaniaClob)cmd.Parameters["dest_lob"].Value).TbNClob;
			}
			else
			{
				cmd.Parameters.Add("dest_lob", BrisaniaDbType.Clob, ParameterDirection.InputOutput).Value = obj.TbClob.Locator;
				cmd.Parameters.Add("src_lob", BrisaniaDbType.Clob, ParameterDirection.Input).Value = this.TbClob.Locator;
				cmd.Parameters.Add("amount", BrisaniaDbType.Int64, ParameterDirection.Input).Value = amount;
				cmd.Parameters.Add("dest_offset", BrisaniaDbType.Int64, ParameterDirection.Input).Value = dst_offset + 1;
				cmd.Parameters.Add("src_offset", BrisaniaDbType.Int64, ParameterDirection.Input).Value = src_offset + 1;
				cmd.ExecuteNonQuery();

				obj.TbClob = ((BrisaniaClob)cmd.Parameters["dest_lob"].Value).TbClob;
			}

			long returnValue = Convert.ToInt64(cmd.Parameters["amount"].Value);

			cmd.Dispose();

			return returnValue;
		}

		/// <summary>
		/// Releases any resources associated with this reference.
		/// </summary>
		public new void Dispose() 
		{
			if (Debug.TRACE) Debug.logMethod(this.GetType().Name, new Object[] { MethodBase.GetCurrentMethod().Name });

			// GC.SuppressFinalize follows the usual dispose pattern, even though Dispose(bool)
			// only changes managed fields.
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}

		protected override void Dispose(bool disposing)  
		{
			if (Debug.TRACE) Debug.logMethod(this.GetType().Name, new Object[] { MethodBase.GetCurrentMethod().Name, disposing });

			// The Null instance is never marked disposed, and a second call returns at once.
			if (isNull || m_disposed)
				return;
			
			// Clearing the connection makes later command-based calls run without a connection and
			// makes Write's temporary-LOB path throw; the held LOB objects are left as they are.
			connection = null;
			m_disposed = true;
		}
		
		/// <summary>
		/// End the chunk write operation in progress.
		/// </summary>
		public void EndChunkWrite()
		{
			if (Debug.TRACE) Debug.logMethod(this.GetType().Name, new Object[] { MethodBase.GetCurrentMethod().Name, "Not implemented." });

		}

		public long Erase()
		{
			if (Debug.TRACE) Debug.logMethod(this.GetType().Name, new Object[] { MethodBase.GetCurrentMethod().Name });
			
			BrisaniaCommand cmd = new BrisaniaCommand("BEGIN DBMS_LOB.ERASE(:dest, :amount, :offset); END;", connection);

			if (isNClob)
			{
				cmd.Parameters.Add("dest", BrisaniaDbType.NClob, ParameterDirection.InputOutput).Value = this.TbNClob.Locator;
				// The amount is bound as InputOutput because DBMS_LOB.ERASE writes back how much
				// it actually erased; erasing starts at the first character.
				cmd.Parameters.Add("amount", BrisaniaDbType.Int64, ParameterDirection.InputOutput).Value = this.Length;
				cmd.Parameters.Add("offset", BrisaniaDbType.Int64, ParameterDirection.Input).Value = 1;
				cmd.ExecuteNonQuery();

				this.TbNClob = ((BrisaniaClob)cmd.Parameters["dest"].Value).TbNClob;
			}
			else
			{
				cmd.Parameters.Add("dest", BrisaniaDbType.Clob, ParameterDirection.InputOutput).Value = this.TbClob.Locator;
				cmd.Parameters.Add("amount", BrisaniaDbType.Int64, ParameterDirection.InputOutput).Value = this.Length;
				cmd.Parameters.Add("offset", BrisaniaDbType.Int64, ParameterDirection.Input).Value = 1;
				cmd.ExecuteNonQuery();

				this.TbClob = ((BrisaniaClob)cmd.Parameters["dest"].Value).TbClob;
			}

			// The returned count is the value the server wrote back, which can be smaller than the
			// amount requested when the LOB ends first.
			long amount = (long)(BrisaniaDecimal)cmd.Parameters["amount"].Value;

			cmd.Dispose();

			return amount;
		}

		/// <summary>
		/// Erases data(amount is the same as the number of characters erased)
		/// </summary>
		public long Erase(long offset, long amount)
		{
			if (Debug.TRACE) Debug.logMethod(this.GetType().Name, new Object[] { MethodBase.GetCurrentMethod().Name, offset, amount });
			
			BrisaniaCommand cmd = new BrisaniaCommand("BEGIN DBMS_LOB.ERASE(:dest, :amount, :offset); END;", connection);

			if (isNClob)
			{
				cmd.Parameters.Add("dest", BrisaniaDbType.NClob, ParameterDirection.InputOutput).Value = this.TbNClob.Locator;
				cmd.Parameters.Add("amount", BrisaniaDbType.Int64, ParameterDirection.InputOutput).Value = amount;
				// The zero-based offset is shifted to 1-based: offset 4 erases starting at the
				// fifth character.
				cmd.Parameters.Add("offset", BrisaniaDbType.Int64, ParameterDirection.Input).Value = offset + 1;
				cmd.ExecuteNonQuery();

				this.TbNClob = ((BrisaniaClob)cmd.Parameters["dest"].Value).TbNClob;
			}
			else
			{
				cmd.Parameters.Add("dest", BrisaniaDbType.Clob, ParameterDirection.InputOutput).Value = this.TbClob.Locator;
				cmd.Parameters.Add("amount", BrisaniaDbType.Int64, ParameterDirection.InputOutput).Value = amount;
				cmd.Parameters.Add("offset", BrisaniaDbType.Int64, ParameterDirection.Input).Value = offset + 1;
				cmd.ExecuteNonQuery();

				this.TbClob = ((BrisaniaClob)cmd.Parameters["dest"].Value).TbClob;
			}

			// The amount parameter is InputOutput, so this is the count the server reports
			// erasing, not necessarily the one passed in.
			long returnValue = (long)(BrisaniaDecimal)cmd.Parameters["amount"].Value;

			cmd.Dispose();

			return returnValue;
		}

		/// <summary>
		/// Flushes the stream(nothing, here as a placeholder)
		/// </summary>
		public override void Flush()
		{
			if (Debug.TRACE) Debug.logMethod(this.GetType().Name, new Object[] { MethodBase.GetCurrentMethod().Name });
		}

		/// <summary>
		/// Compares this value to the passed in tibClob
		/// </summary>
		public bool IsEqual(BrisaniaClob obj)
		{
			if (Debug.TRACE) Debug.logMethod(this.GetType().Name, new Object[] { MethodBase.GetCurrentMethod().Name, obj });
			
			// COMPARE with only two locators and no amount or offsets compares the LOBs in full.
			BrisaniaCommand cmd = new BrisaniaCommand("BEGIN :cmpVal := DBMS_LOB.COMPARE( :lob_1, :lob_2); END;", connection);

			if (isNClob)
			{
				cmd.Parameters.Add("cmpVal", BrisaniaDbType.Int64, ParameterDirection.Output);
				cmd.Parameters.Add("lob_1", BrisaniaDbType.NClob, ParameterDirection.InputOutput).Value = obj.TbNClob.Locator;
				cmd.Parameters.Add("lob_2", BrisaniaDbType.NClob, ParameterDirection.InputOutput).Value = this.TbNClob.Locator;
				cmd.ExecuteNonQuery();

				this.TbNClob = ((BrisaniaClob)cmd.Parameters["lob_2"].Value).TbNClob;
			}
			else
			{
				cmd.Parameters.Add("cmpVal", BrisaniaDbType.Int64, ParameterDirection.Output);
				cmd.Parameters.Add("lob_1", BrisaniaDbType.Clob, ParameterDirection.InputOutput).Value = obj.TbClob.Locator;
				cmd.Parameters.Add("lob_2", BrisaniaDbType.Clob, ParameterDirection.InputOutput).Value = this.TbClob.Locator;
				cmd.ExecuteNonQuery();

				this.TbClob = ((BrisaniaClob)cmd.Parameters["lob_2"].Value).TbClob;
			}

			int returnValue = Convert.ToInt32(cmd.Parameters["cmpVal"].Value.ToString());

			cmd.Dispose();

			// Only a result of 0 counts as equal; the sign of any other result is dropped.
			return (returnValue == 0);
		}

		/// <summary>
		/// Reads a stream of bytes from tibClob(not supported in this version, returns -1)
		/// </summary>
		public override int Read(byte[] buffer, int offset, int count)
		{
			if (Debug.TRACE) Debug.logMethod(this.GetType().Name, new Object[] { MethodBase.GetCurrentMethod().Name, buffer, offset, count, "Not implemented."});
			
			return -1;
		}

		/// <summary>
		/// Reads a stream of characters from tibClob
		/// </summary>
		public int Read(char[] buffer, int offset, int count)
		{
			if (Debug.TRACE) Debug.logMethod(this.GetType().Name, new Object[] { MethodBase.GetCurrentMethod().Name, buffer, offset, count });

			// Reading goes through the accessor directly rather than through a command, starting
			// at the current position.
			long read = 0;
			if (isNClob)
			{
				// Position is in bytes, so halving gives the character offset: position 10 starts
				// the read at character 5.
				read = nclob.ClobAccessor.read(nclob, position / 2, buffer, offset, count);
			}
			else
			{
				read = clob.ClobAccessor.read(clob, position / 2, buffer, offset, count);
			}

			// The position moves by two bytes per character actually read: reading 3 characters
			// from position 10 leaves it at 16.
			position += read * 2;

			return (int)read;
		}

		/// <summary>
		/// Searches tibClob for a given matching piece of data, starting at a certain offset, and returns the offset where found
		/// </summary>
		public long Search(byte[] val, long offset, long nth)
		{
			if (Debug.TRACE) Debug.logMethod(this.GetType().Name, new Object[] { MethodBase.GetCurrentMethod().Name, val, offset, nth });
			
			// The byte pattern is bound as Raw, and the offset is passed as given rather than
			// shifted by one.
			BrisaniaCommand cmd = new BrisaniaCommand("BEGIN :posFound := DBMS_LOB.INSTR(:lob_loc, :pattern, :offset, :nth); END;", connection);

			if (isNClob)
			{
				cmd.Parameters.Add("posFound", BrisaniaDbType.Int64, ParameterDirection.Output);
				cmd.Parameters.Add("lob_loc", BrisaniaDbType.NClob, ParameterDirection.Input).Value = this.TbNClob.Locator;
				cmd.Parameters.Add("pattern", BrisaniaDbType.Raw, ParameterDirection.Input).Value = val;
				cmd.Parameters.Add("offset", BrisaniaDbType.Int64, ParameterDirection.Input).Value = offset;
				cmd.Parameters.Add("nth", BrisaniaDbType.Int64, ParameterDirection.Input).Value = nth;
				cmd.ExecuteNonQuery();
			}
			else
			{
				cmd.Parameters.Add("posFound", BrisaniaDbType.Int64, ParameterDirection.Output);
				cmd.Parameters.Add("lob_loc", BrisaniaDbType.Clob, ParameterDirection.Input).Value = this.TbClob.Locator;
				cmd.Parameters.Add("pattern", BrisaniaDbType.Raw, ParameterDirection.Input).Value = val;
				cmd.Parameters.Add("offset", BrisaniaDbType.Int64, ParameterDirection.Input).Value = offset;
				cmd.Parameters.Add("nth", BrisaniaDbType.Int64, ParameterDirection.Input).Value = nth;
				cmd.ExecuteNonQuery();
			}

			// INSTR's answer is returned as is: a 1-based character position, or 0 when the nth
			// match is not found.
			long returnValue = (long)(BrisaniaDecimal)cmd.Parameters["posFound"].Value;

			cmd.Dispose();

			return returnValue;
		}

		/// <summary>
		/// Searches tibClob for a given matching piece of data, starding at a certain offset, and returns the offset where found
		/// </summary>
		public long Search(char[] val, long offset, long nth)
		{
			if (Debug.TRACE) Debug.logMethod(this.GetType().Name, new Object[] { MethodBase.GetCurrentMethod().Name, val, offset, nth });

			BrisaniaCommand cmd = new BrisaniaCommand("BEGIN :posFound := DBMS_LOB.INSTR(:lob_loc, :pattern, :offset, :nth); END;", connection);

			if (isNClob)
			{
				cmd.Parameters.Add("posFound", BrisaniaDbType.Int64, ParameterDirection.Output);
				cmd.Parameters.Add("lob_loc", BrisaniaDbType.NClob, ParameterDirection.Input).Value = this.TbNClob.Locator;
				cmd.Parameters.Add("pattern", BrisaniaDbType.NClob, ParameterDirection.Input).Value = val;
				// In this overload the offset is zero-based and shifted by one for INSTR: offset 0
				// searches from the first character.
				cmd.Parameters.Add("offset", BrisaniaDbType.Int64, ParameterDirection.Input).Value = offset + 1;
				cmd.Parameters.Add("nth", BrisaniaDbType.Int64, ParameterDirection.Input).Value = nth;
				cmd.ExecuteNonQuery();
			}
			else
			{
				cmd.Parameters.Add("posFound", BrisaniaDbType.Int64, ParameterDirection.Output);
				cmd.Parameters.Add("lob_loc", BrisaniaDbType.Clob, ParameterDirection.Input).Value = this.TbClob.Locator;
				cmd.Parameters.Add("pattern", BrisaniaDbType.Clob, ParameterDirection.Input).Value = val;
				cmd.Parameters.Add("offset", BrisaniaDbType.Int64, ParameterDirection.Input).Value = offset + 1;
				cmd.Parameters.Add("nth", BrisaniaDbType.Int64, ParameterDirection.Input).Value = nth;
				cmd.ExecuteNonQuery();
			}

			// The result is not shifted back to zero-based, so a match at the first character
			// returns 1 and no match returns 0.
			long returnValue = (long)(BrisaniaDecimal)cmd.Parameters["posFound"].Value;

			cmd.Dispose();

			return returnValue;
		}

		/// <summary>
		/// Sets the position of the tibClob
		/// </summary>
		public override long Seek(long offset, SeekOrigin origin)
		{
			if (Debug.TRACE) Debug.logMethod(this.GetType().Name, new Object[] { MethodBase.GetCurrentMethod().Name, offset, origin });
			
			// The three origin checks are independent ifs, and each one just sets the byte
			// position; nothing is clamped or validated.
			if (origin == SeekOrigin.Begin)
			{
				this.position = offset;
			}
			if (origin == SeekOrigin.Current)
			{
				this.position += offset;
			}
			if (origin == SeekOrigin.End)
			{
				// From the end the offset is added to the byte length: a 10-character LOB has
				// Length 20, so offset -4 gives position 16, which is character 8.
				this.position = this.Length + offset;
			}

			return this.position;
		}

		/// <summary>
		/// Sets the length of the tibClob to the specified value
		/// </summary>
		public override void SetLength(long newLength)
		{
			if (Debug.TRACE) Debug.logMethod(this.GetType().Name, new Object[] { MethodBase.GetCurrentMethod().Name, newLength });
			
			if (isNClob)
			{
				// The byte length is halved to a character count for truncation: 20 keeps 10
				// characters, and an odd value such as 7 rounds down to 3.
				nclob.ClobAccessor.truncate(nclob, newLength / 2);
			}
			else
			{
				clob.ClobAccessor.truncate(clob, newLength / 2);
			}
		}

		/// <summary>
		/// Writes a stream of bytes into this instance(in this version, nothing, here as a placeholder)
		/// </summary>
		public override void Write(byte[] buffer, int offset, int count)
		{
			if (Debug.TRACE) Debug.logMethod(this.GetType().Name, new Object[] { MethodBase.GetCurrentMethod().Name, buffer, offset, count, "Not implemented."});
		}

		/// <summary>
		/// Writes a stream of characters into this instance(at current position of the character array, writes characters with length of length from the designated position)
		/// </summary>
		public void Write(char[] buffer, int offset, int count)
		{
			if (Debug.TRACE) Debug.logMethod(this.GetType().Name, new Object[] { MethodBase.GetCurrentMethod().Name, buffer, offset, count});
		
			// When neither LOB field is set, the first write creates a temporary LOB of the kind
			// chosen by isNClob, which needs a live connection.
			if (clob == null && nclob == null)
			{
				createTempLob(this.connection, this.isNClob);
			}

			long wrote = 0;
			if (isNClob)
			{
				// The write starts at the character offset given by the byte position, so position
				// 6 writes from character 3.
				wrote = nclob.ClobAccessor.write(nclob, position / 2, buffer, offset, count);
			}
			else
			{
				wrote = clob.ClobAccessor.write(clob, position / 2, buffer, offset, count);
			}

			// The position moves forward by two bytes for each character the accessor reports as
			// written.
			position += wrote * 2;
		}
		#endregion   Method

		#region Attributes
		public const long MaxSize = 4294967295L;
		private BrisaniaConnection connection;
		private bool isEmpty;
		private bool isNull;
		/// <summary>
		/// Byte offset used by the stream methods, always halved before it reaches an accessor
		/// call.
		/// </summary>
		private long position;
		private bool isInChunkWriteMode;
		private int optimumChunkSize = 16264;
		/// <summary>
		/// Chooses between the clob and nclob fields and between Clob and NClob bindings in every
		/// server call.
		/// </summary>
		private bool isNClob;
		/// <summary>
		/// Only the field matching isNClob is used; the other stays null unless a caller sets it.
		/// </summary>
		private TbClob clob;
		private TbNClob nclob;
		/// <summary>
		/// Set only by Dispose(bool); CanRead and CanSeek report false once it is set on a non-null
		/// instance.
		/// </summary>
		private bool m_disposed;
		#endregion  Attributes

		#region Type specific 
		/// <summary>
		/// Append, Compare, CopyTo and Erase use these setters to swap in the locator returned by
		/// the server after each call.
		/// </summary>
		internal TbClob TbClob
		{
			get { return clob; }
			set { clob = value; }
		}

		internal TbNClob TbNClob
		{
			get { return nclob; }
			set { nclob = value; }
		}
		#endregion

		#region Null
		/// <summary>
		/// Shared null instance, built by the private constructor; Clone returns it for any null
		/// instance, and Dispose leaves it usable.
		/// </summary>
		public static readonly BrisaniaClob Null = new BrisaniaClob();
		#endregion  Null
	}
}
