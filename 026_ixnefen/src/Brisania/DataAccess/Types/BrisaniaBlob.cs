/*
 * Exposes a database binary large object as a .NET Stream, built around a connection and a TbBlob
 * locator wrapper. Byte-level reads, writes, length and truncation go straight to the accessor
 * objects of the connection or the blob. Append, Compare, CopyTo, Erase, Search, IsEqual and
 * IsTemporary each build a one-off BrisaniaCommand that runs a DBMS_LOB PL/SQL block with the
 * locator bound, then read back output values and, for the methods that return one, the updated
 * locator. A private zero-based cursor is advanced by Read and Write, and most server calls add
 * one to turn zero-based offsets into DBMS_LOB's one-based ones. A shared Null instance stands for
 * a database null, and the blob field stays unset until it is assigned or until the first Write
 * creates a temporary LOB.
 */
using System;
using System.Data;
using System.IO;
using System.Reflection;
using ixnefen;
using ixnefen.comm;
using ixnefen.data.lob;
using ixnefen.err;


using Brisania.DataAccess.Client;


#pragma warning disable 1591

namespace Brisania.DataAccess.Types
{
  public sealed class BrisaniaBlob : System.IO.Stream, ICloneable, INullable
  {
    /// <summary>
    /// Shared sentinel for a database null, built through the private char constructor so that only
    /// isNull is set; Clone returns this same instance for any null blob.
    /// </summary>
    public static readonly Brisania.DataAccess.Types.BrisaniaBlob Null = new Brisania.DataAccess.Types.BrisaniaBlob('x');
    public const long MaxSize = (long) 4294967295;
    /// <summary>
    /// Connection used for server calls and accessor lookups; Dispose sets it to null, so
    /// server-backed members need it to be set.
    /// </summary>
    internal Brisania.DataAccess.Client.BrisaniaConnection connection;
    private bool isEmpty;
    private bool isNull;
    /// <summary>
    /// Zero-based stream cursor read and advanced by Read and Write, moved by Seek and the Position
    /// setter, and never checked against Length.
    /// </summary>
    private long position;
    private bool isInChunkWriteMode;
    /// <summary>
    /// Locator wrapper for the server-side LOB; it stays null until set through the TbBlob
    /// property, Clone or the first Write, so members that dereference it need one of those first.
    /// </summary>
    private ixnefen.data.lob.TbBlob blob;
    private bool m_disposed;
    /// <summary>
    /// Only returned by OptimumChunkSize; nothing in this class changes it.
    /// </summary>
    private int optimumChunkSize = 16264;

    public BrisaniaBlob(Brisania.DataAccess.Client.BrisaniaConnection con)
    {
      if (Debug.TRACE)
        Debug.logMethod(this.GetType().Name, new object[2]
        {
          (object) MethodBase.GetCurrentMethod().Name,
          (object) con
        });
      this.connection = con;
    }

    /// <summary>
    /// The caching flag is only passed to the trace log and does not change how the instance
    /// behaves.
    /// </summary>
    public BrisaniaBlob(Brisania.DataAccess.Client.BrisaniaConnection con, bool bCaching)
    {
      if (Debug.TRACE)
        Debug.logMethod(this.GetType().Name, new object[4]
        {
          (object) MethodBase.GetCurrentMethod().Name,
          (object) con,
          (object) bCaching,
          (object) "Not implemented."
        });
      this.connection = con;
    }

    /// <summary>
    /// The char argument only gives this constructor a distinct signature; it is used once, to
    /// build the Null sentinel with isNull set.
    /// </summary>
    private BrisaniaBlob(char dummy)
    {
      this.isNull = true;
    }

    /// <summary>
    /// Called lazily by Write when no blob exists yet: it asks the connection's blob accessor for a
    /// temporary LOB locator and wraps it together with the connection.
    /// </summary>
    private void createTempLob(Brisania.DataAccess.Client.BrisaniaConnection conn)
    {
      if (Debug.TRACE)
        Debug.logMethod("TbBlob.createTemporary", new object[1]
        {
          (object) conn
        });
      if (conn == null)
        throw TbError.newSQLException(TbError.INTERNAL_INVALID_ARGUMENT);
      sbyte[] locator = ((TbBlobAccessor) conn.IxneFen).createTemporaryBlob();
      this.blob = new ixnefen.data.lob.TbBlob(conn, locator);
    }

    /// <summary>
    /// True for the Null sentinel, and for any other instance until Dispose sets m_disposed.
    /// </summary>
    public override bool CanRead => this.isNull || !this.m_disposed;

    public override bool CanSeek => this.isNull || !this.m_disposed;

    public override bool CanWrite => !this.isNull || !this.m_disposed;

    public Brisania.DataAccess.Client.BrisaniaConnection Connection
    {
      get
      {
        if (Debug.TRACE)
          Debug.logMethod(this.GetType().Name, new object[2]
          {
            (object) MethodBase.GetCurrentMethod().Name,
            (object) this.connection
          });
        return this.connection;
      }
    }

    public bool IsEmpty
    {
      get
      {
        // Recomputes emptiness from Length on every call and caches the result in isEmpty; a null
        // blob reports empty because Length returns 0 for it.
        bool flag;
        if (Debug.TRACE)
          Debug.logMethod(this.GetType().Name, new object[2]
          {
            (object) MethodBase.GetCurrentMethod().Name,
            (object) this.isEmpty
          });
        if (this.Length == 0L)
          flag = this.isEmpty = true;
        else
          flag = this.isEmpty = false;
        return flag;
      }
    }

    public bool IsNull => this.isNull;

    public override long Length
    {
      get
      {
        if (Debug.TRACE)
          Debug.logMethod(this.GetType().Name, new object[1]
          {
            (object) MethodBase.GetCurrentMethod().Name
          });
        // A null blob gives 0 with no server call; otherwise the connection's LOB accessor asks
        // the server for the current length, so each call is a round trip.
        return this.isNull ? 0L : ((TbLobAccessor) this.connection.IxneFen).length(this.blob);
      }
    }

    public override long Position
    {
      get
      {
        if (Debug.TRACE)
          Debug.logMethod(this.GetType().Name, new object[2]
          {
            (object) MethodBase.GetCurrentMethod().Name,
            (object) this.position
          });
        return this.position;
      }
      set
      {
        if (Debug.TRACE)
          Debug.logMethod(this.GetType().Name, new object[2]
          {
            (object) MethodBase.GetCurrentMethod().Name,
            (object) value
          });
        this.position = value;
      }
    }

    public byte[] Value
    {
      get
      {
        if (Debug.TRACE)
          Debug.logMethod(this.GetType().Name, new object[1]
          {
            (object) MethodBase.GetCurrentMethod().Name
          });
        // Reads the whole LOB from byte 0 into one array, capped at int.MaxValue bytes: a
        // 3,000,000,000-byte LOB becomes a length of 2,147,483,647 and only that many bytes are
        // requested.
        long length = ((TbLobAccessor) this.connection.IxneFen).length(this.blob);
        if (length >= (long) int.MaxValue)
          length = (long) int.MaxValue;
        sbyte[] buf = new sbyte[length];
        ((TbBlobAccessor) this.blob.BlobAccessor).read(this.blob, 0L, buf, 0L, (int) length);
        // The accessor reads into signed bytes, so the buffer is converted to byte[] before it is
        // returned.
        return SupportClass.ToByteArray(buf);
      }
    }

    public bool IsInChunkWriteMode
    {
      get
      {
        if (Debug.TRACE)
          Debug.logMethod(this.GetType().Name, new object[3]
          {
            (object) MethodBase.GetCurrentMethod().Name,
            (object) this.isInChunkWriteMode,
            (object) "Not implemented."
          });
        return this.isInChunkWriteMode;
      }
    }

    public bool IsTemporary
    {
      get
      {
        if (Debug.TRACE)
          Debug.logMethod(this.GetType().Name, new object[1]
          {
            (object) MethodBase.GetCurrentMethod().Name
          });
        // Asks the server through DBMS_LOB.ISTEMPORARY with the locator bound as dest; the command
        // is created on every call and disposed once the answer has been read.
        BrisaniaCommand connection = new BrisaniaCommand("BEGIN :isTemporary := DBMS_LOB.ISTEMPORARY(:dest); END;", this.connection);
        connection.Parameters.Add("isTemporary", BrisaniaDbType.Int64, ParameterDirection.Output);
        connection.Parameters.Add("dest", BrisaniaDbType.Blob, ParameterDirection.InputOutput).Value = (object) this.blob.Locator;
        int num = connection.ExecuteNonQuery();
        // The output parameter arrives as a BrisaniaDecimal; after conversion to long,
        // Convert.ToBoolean maps any nonzero value to true and 0 to false.
        bool flag = Convert.ToBoolean((long) ((BrisaniaDecimal) connection.Parameters["isTemporary"].Value));
        connection.Dispose();
        return flag;
      }
    }

    public int OptimumChunkSize
    {
      get
      {
        if (Debug.TRACE)
          Debug.logMethod(this.GetType().Name, new object[3]
          {
            (object) MethodBase.GetCurrentMethod().Name,
            (object) this.optimumChunkSize,
            (object) "Not implemented."
          });
        return this.optimumChunkSize;
      }
    }

    /// <summary>
    /// Appends all of obj's content to the end of this LOB on the server, then takes the locator
    /// that came back through the dest parameter as this instance's blob.
    /// </summary>
    public void Append(Brisania.DataAccess.Types.BrisaniaBlob obj)
    {
      if (Debug.TRACE)
        Debug.logMethod(this.GetType().Name, new object[2]
        {
          (object) MethodBase.GetCurrentMethod().Name,
          (object) obj
        });
      BrisaniaCommand connection = new BrisaniaCommand("BEGIN DBMS_LOB.APPEND(:dest, :src); END;", this.connection);
      connection.Parameters.Add("dest", BrisaniaDbType.Blob, ParameterDirection.InputOutput).Value = (object) this.blob.Locator;
      connection.Parameters.Add("src", BrisaniaDbType.Blob, ParameterDirection.Input).Value = (object) obj.blob.Locator;
      int num = connection.ExecuteNonQuery();
      this.blob = ((Brisania.DataAccess.Types.BrisaniaBlob) connection.Parameters["dest"].Value).blob;
      connection.Dispose();
    }

    public void Append(byte[] buffer, int offset, int count)
    {
      if (Debug.TRACE)
        Debug.logMethod(this.GetType().Name, new object[4]
        {
          (object) MethodBase.GetCurrentMethod().Name,
          (object) buffer,
          (object) offset,
          (object) count
        });
      BrisaniaCommand connection = new BrisaniaCommand("BEGIN DBMS_LOB.APPEND(:dest, :src); END;", this.connection);
      // Only the count bytes starting at offset are copied out, so the server receives just that
      // slice: for offset 2 and count 3, buffer[2..4] becomes a 3-byte source value.
      byte[] dst = new byte[count];
      System.Buffer.BlockCopy((Array) buffer, offset, (Array) dst, 0, count);
      connection.Parameters.Add("dest", BrisaniaDbType.Blob, ParameterDirection.InputOutput).Value = (object) this.blob.Locator;
      connection.Parameters.Add("src", BrisaniaDbType.Blob, ParameterDirection.Input).Value = (object) dst;
      int num = connection.ExecuteNonQuery();
      // The dest parameter comes back as a BrisaniaBlob, and its TbBlob replaces this instance's
      // blob so later calls use the returned locator.
      this.blob = ((Brisania.DataAccess.Types.BrisaniaBlob) connection.Parameters["dest"].Value).blob;
      connection.Dispose();
    }

    public void BeginChunkWrite()
    {
      if (!Debug.TRACE)
        return;
      Debug.logMethod(this.GetType().Name, new object[2]
      {
        (object) MethodBase.GetCurrentMethod().Name,
        (object) "Not implemented."
      });
    }

    /// <summary>
    /// A null blob clones to the shared Null sentinel; any other blob becomes a new instance on the
    /// same connection that carries over the cursor position and the blob field.
    /// </summary>
    public object Clone() => this.isNull ? (object) Brisania.DataAccess.Types.BrisaniaBlob.Null : (object) new Brisania.DataAccess.Types.BrisaniaBlob(this.connection)
    {
      position = this.position,
      blob = this.blob
    };

    public override void Close()
    {
      if (Debug.TRACE)
        Debug.logMethod(this.GetType().Name, new object[1]
        {
          (object) MethodBase.GetCurrentMethod().Name
        });
      // Closing and disposing are the same here; both end in Dispose(bool).
      this.Dispose();
    }

    public int Compare(
      long src_offset,
      Brisania.DataAccess.Types.BrisaniaBlob obj,
      long dst_offset,
      long amount)
    {
      if (Debug.TRACE)
        Debug.logMethod(this.GetType().Name, new object[5]
        {
          (object) MethodBase.GetCurrentMethod().Name,
          (object) src_offset,
          (object) obj,
          (object) dst_offset,
          (object) amount
        });
      // This blob is bound as lob_2 and obj as lob_1, which is why the server's result is negated
      // below so the sign is from this blob's point of view.
      BrisaniaCommand connection = new BrisaniaCommand("BEGIN :cmpVal := DBMS_LOB.COMPARE( :lob_1, :lob_2, :amount, :offset_1, :offset_2 ); END;", this.connection);
      connection.Parameters.Add("cmpVal", BrisaniaDbType.Int64, ParameterDirection.Output);
      connection.Parameters.Add("lob_1", BrisaniaDbType.Blob, ParameterDirection.InputOutput).Value = (object) obj.blob.Locator;
      connection.Parameters.Add("lob_2", BrisaniaDbType.Blob, ParameterDirection.InputOutput).Value = (object) this.blob.Locator;
      connection.Parameters.Add("amount", BrisaniaDbType.Int64, ParameterDirection.Input).Value = (object) amount;
      // Zero-based offsets become DBMS_LOB's one-based ones: dst_offset 0 is sent as 1, and the
      // destination offset belongs to obj, since obj is lob_1.
      connection.Parameters.Add("offset_1", BrisaniaDbType.Int64, ParameterDirection.Input).Value = (object) (dst_offset + 1L);
      connection.Parameters.Add("offset_2", BrisaniaDbType.Int64, ParameterDirection.Input).Value = (object) (src_offset + 1L);
      int num = connection.ExecuteNonQuery();
      this.blob = ((Brisania.DataAccess.Types.BrisaniaBlob) connection.Parameters["lob_2"].Value).blob;
      // Negating the result turns the server's comparison of obj against this blob into this blob
      // against obj; an equal range stays 0.
      int int32 = -Convert.ToInt32(connection.Parameters["cmpVal"].Value.ToString());
      connection.Dispose();
      return int32;
    }

    /// <summary>
    /// Copies the whole LOB, using the current Length as the amount, to the start of obj (one-based
    /// offset 1 on both sides), then takes the locator returned for obj as obj's blob.
    /// </summary>
    public long CopyTo(Brisania.DataAccess.Types.BrisaniaBlob obj)
    {
      if (Debug.TRACE)
        Debug.logMethod(this.GetType().Name, new object[2]
        {
          (object) MethodBase.GetCurrentMethod().Name,
          (object) obj
        });
      BrisaniaCommand connection = new BrisaniaCommand("BEGIN DBMS_LOB.COPY(:dest_lob, :src_lob, :amount, :dest_offset, :src_offset); END;", this.connection);
      connection.Parameters.Add("dest_lob", BrisaniaDbType.Blob, ParameterDirection.InputOutput).Value = (object) obj.blob.Locator;
      connection.Parameters.Add("src_lob", BrisaniaDbType.Blob, ParameterDirection.Input).Value = (object) this.blob.Locator;
      connection.Parameters.Add("amount", BrisaniaDbType.Int64, ParameterDirection.Input).Value = (object) this.Length;
      connection.Parameters.Add("dest_offset", BrisaniaDbType.Int64, ParameterDirection.Input).Value = (object) 1;
      connection.Parameters.Add("src_offset", BrisaniaDbType.Int64, ParameterDirection.Input).Value = (object) 1;
      int num = connection.ExecuteNonQuery();
      obj.blob = ((Brisania.DataAccess.Types.BrisaniaBlob) connection.Parameters["dest_lob"].Value).blob;
      // The result is whatever the amount parameter holds after execution, converted to long.
      long int64 = Convert.ToInt64(connection.Parameters["amount"].Value);
      connection.Dispose();
      return int64;
    }

    /// <summary>
    /// Same full-length copy, but written into obj at dst_offset; a zero-based dst_offset of 10 is
    /// sent as one-based 11.
    /// </summary>
    public long CopyTo(Brisania.DataAccess.Types.BrisaniaBlob obj, long dst_offset)
    {
      if (Debug.TRACE)
        Debug.logMethod(this.GetType().Name, new object[3]
        {
          (object) MethodBase.GetCurrentMethod().Name,
          (object) obj,
          (object) dst_offset
        });
      BrisaniaCommand connection = new BrisaniaCommand("BEGIN DBMS_LOB.COPY(:dest_lob, :src_lob, :amount, :dest_offset, :src_offset); END;", this.connection);
      connection.Parameters.Add("dest_lob", BrisaniaDbType.Blob, ParameterDirection.InputOutput).Value = (object) obj.blob.Locator;
      connection.Parameters.Add("src_lob", BrisaniaDbType.Blob, ParameterDirection.Input).Value = (object) this.blob.Locator;
      connection.Parameters.Add("amount", BrisaniaDbType.Int64, ParameterDirection.Input).Value = (object) this.Length;
      connection.Parameters.Add("dest_offset", BrisaniaDbType.Int64, ParameterDirection.Input).Value = (object) (dst_offset + 1L);
      connection.Parameters.Add("src_offset", BrisaniaDbType.Int64, ParameterDirection.Input).Value = (object) 1;
      int num = connection.ExecuteNonQuery();
      obj.blob = ((Brisania.DataAccess.Types.BrisaniaBlob) connection.Parameters["dest_lob"].Value).blob;
      long int64 = Convert.ToInt64(connection.Parameters["amount"].Value);
      connection.Dispose();
      return int64;
    }

    /// <summary>
    /// Copies amount bytes from src_offset in this LOB to dst_offset in obj, with both zero-based
    /// offsets shifted by one for DBMS_LOB.
    /// </summary>
    public long CopyTo(
      long src_offset,
      Brisania.DataAccess.Types.BrisaniaBlob obj,
      long dst_offset,
      long amount)
    {
      if (Debug.TRACE)
        Debug.logMethod(this.GetType().Name, new object[5]
        {
          (object) MethodBase.GetCurrentMethod().Name,
          (object) src_offset,
          (object) obj,
          (object) dst_offset,
          (object) amount
        });
      BrisaniaCommand connection = new BrisaniaCommand("BEGIN DBMS_LOB.COPY(:dest_lob, :src_lob, :amount, :dest_offset, :src_offset); END;", this.connection);
      connection.Parameters.Add("dest_lob", BrisaniaDbType.Blob, ParameterDirection.InputOutput).Value = (object) obj.blob.Locator;
      connection.Parameters.Add("src_lob", BrisaniaDbType.Blob, ParameterDirection.Input).Value = (object) this.blob.Locator;
      connection.Parameters.Add("amount", BrisaniaDbType.Int64, ParameterDirection.Input).Value = (object) amount;
      connection.Parameters.Add("dest_offset", BrisaniaDbType.Int64, ParameterDirection.Input).Value = (object) (dst_offset + 1L);
      connection.Parameters.Add("src_offset", BrisaniaDbType.Int64, ParameterDirection.Input).Value = (object) (src_offset + 1L);
      int num = connection.ExecuteNonQuery();
      obj.blob = ((Brisania.DataAccess.Types.BrisaniaBlob) connection.Parameters["dest_lob"].Value).blob;
      long int64 = Convert.ToInt64(connection.Parameters["amount"].Value);
      connection.Dispose();
      return int64;
    }

    /// <summary>
    /// Disposes and suppresses finalization; only the connection reference and a flag are cleared,
    /// and no server call is made.
    /// </summary>
    public void Dispose()
    {
      if (Debug.TRACE)
        Debug.logMethod(this.GetType().Name, new object[1]
        {
          (object) MethodBase.GetCurrentMethod().Name
        });
      this.Dispose(true);
      GC.SuppressFinalize((object) this);
    }

    protected override void Dispose(bool disposing)
    {
      if (Debug.TRACE)
        Debug.logMethod(this.GetType().Name, new object[2]
        {
          (object) MethodBase.GetCurrentMethod().Name,
          (object) disposing
        });
      // The Null sentinel is never disposed, and a second call returns early, so disposing more
      // than once does nothing.
      if (this.isNull || this.m_disposed)
        return;
      this.connection = (Brisania.DataAccess.Client.BrisaniaConnection) null;
      this.m_disposed = true;
    }

    public void EndChunkWrite()
    {
      if (!Debug.TRACE)
        return;
      Debug.logMethod(this.GetType().Name, new object[2]
      {
        (object) MethodBase.GetCurrentMethod().Name,
        (object) "Not implemented."
      });
    }

    /// <summary>
    /// Erases from one-based offset 1 for the current Length, which covers the whole LOB.
    /// </summary>
    public long Erase()
    {
      if (Debug.TRACE)
        Debug.logMethod(this.GetType().Name, new object[1]
        {
          (object) MethodBase.GetCurrentMethod().Name
        });
      BrisaniaCommand connection = new BrisaniaCommand("BEGIN DBMS_LOB.ERASE(:dest, :amount, :offset); END;", this.connection);
      connection.Parameters.Add("dest", BrisaniaDbType.Blob, ParameterDirection.InputOutput).Value = (object) this.blob.Locator;
      // amount is InputOutput so the server can report back how many bytes it erased, and that
      // reported count is what gets returned.
      connection.Parameters.Add("amount", BrisaniaDbType.Int64, ParameterDirection.InputOutput).Value = (object) this.Length;
      connection.Parameters.Add("offset", BrisaniaDbType.Int64, ParameterDirection.Input).Value = (object) 1;
      int num = connection.ExecuteNonQuery();
      this.blob = ((Brisania.DataAccess.Types.BrisaniaBlob) connection.Parameters["dest"].Value).blob;
      long int64 = (long) (BrisaniaDecimal) connection.Parameters["amount"].Value;
      connection.Dispose();
      return int64;
    }

    /// <summary>
    /// Erases amount bytes starting at the zero-based offset, which is sent as offset + 1: Erase(0,
    /// 5) clears the first five bytes.
    /// </summary>
    public long Erase(long offset, long amount)
    {
      if (Debug.TRACE)
        Debug.logMethod(this.GetType().Name, new object[3]
        {
          (object) MethodBase.GetCurrentMethod().Name,
          (object) offset,
          (object) amount
        });
      BrisaniaCommand connection = new BrisaniaCommand("BEGIN DBMS_LOB.ERASE(:dest, :amount, :offset); END;", this.connection);
      connection.Parameters.Add("dest", BrisaniaDbType.Blob, ParameterDirection.InputOutput).Value = (object) this.blob.Locator;
      connection.Parameters.Add("amount", BrisaniaDbType.Int64, ParameterDirection.InputOutput).Value = (object) amount;
      connection.Parameters.Add("offset", BrisaniaDbType.Int64, ParameterDirection.Input).Value = (object) (offset + 1L);
      int num = connection.ExecuteNonQuery();
      this.blob = ((Brisania.DataAccess.Types.BrisaniaBlob) connection.Parameters["dest"].Value).blob;
      long int64 = (long) (BrisaniaDecimal) connection.Parameters["amount"].Value;
      connection.Dispose();
      return int64;
    }

    /// <summary>
    /// Writes go straight to the server through the accessor, and this method does nothing beyond
    /// tracing.
    /// </summary>
    public override void Flush()
    {
      if (Debug.TRACE)
        Debug.logMethod(this.GetType().Name, new object[1]
        {
          (object) MethodBase.GetCurrentMethod().Name
        });
    }

    /// <summary>
    /// Runs DBMS_LOB.COMPARE on the two LOBs in full with no offsets and treats a result of 0 as
    /// equal; like Compare, it takes back the locator returned for this blob.
    /// </summary>
    public bool IsEqual(Brisania.DataAccess.Types.BrisaniaBlob obj)
    {
      if (Debug.TRACE)
        Debug.logMethod(this.GetType().Name, new object[2]
        {
          (object) MethodBase.GetCurrentMethod().Name,
          (object) obj
        });
      BrisaniaCommand connection = new BrisaniaCommand("BEGIN :cmpVal := DBMS_LOB.COMPARE( :lob_1, :lob_2); END;", this.connection);
      connection.Parameters.Add("cmpVal", BrisaniaDbType.Int64, ParameterDirection.Output);
      connection.Parameters.Add("lob_1", BrisaniaDbType.Blob, ParameterDirection.InputOutput).Value = (object) obj.blob.Locator;
      connection.Parameters.Add("lob_2", BrisaniaDbType.Blob, ParameterDirection.InputOutput).Value = (object) this.blob.Locator;
      int num = connection.ExecuteNonQuery();
      this.blob = ((Brisania.DataAccess.Types.BrisaniaBlob) connection.Parameters["lob_2"].Value).blob;
      int int32 = Convert.ToInt32(connection.Parameters["cmpVal"].Value.ToString());
      connection.Dispose();
      return int32 == 0;
    }

    public override int Read(byte[] buffer, int offset, int count)
    {
      if (Debug.TRACE)
        Debug.logMethod(this.GetType().Name, new object[4]
        {
          (object) MethodBase.GetCurrentMethod().Name,
          (object) buffer,
          (object) offset,
          (object) count
        });
      // The temporary array matches the whole caller buffer so the accessor can fill it at the
      // same offset; only the bytes actually read are copied back.
      sbyte[] buf = new sbyte[buffer.Length];
      // Reads up to count bytes from the current position into buf starting at offset; the
      // returned count drives both the copy and the cursor advance.
      long num1 = ((TbBlobAccessor) this.blob.BlobAccessor).read(this.blob, this.position, buf, (long) offset, count);
      // Copies from offset to offset, so the caller's bytes outside the read range stay untouched:
      // reading 4 bytes at offset 2 changes only buffer[2..5].
      System.Buffer.BlockCopy((Array) buf, offset, (Array) buffer, offset, (int) num1);
      this.position += num1;
      return (int) num1;
    }

    /// <summary>
    /// The offset and nth values are sent as given, with no +1 shift; the found position is read
    /// from the posFound output as a BrisaniaDecimal.
    /// </summary>
    public long Search(byte[] val, long offset, long nth)
    {
      if (Debug.TRACE)
        Debug.logMethod(this.GetType().Name, new object[4]
        {
          (object) MethodBase.GetCurrentMethod().Name,
          (object) val,
          (object) offset,
          (object) nth
        });
      BrisaniaCommand connection = new BrisaniaCommand("BEGIN :posFound := DBMS_LOB.INSTR(:lob_loc, :pattern, :offset, :nth); END;", this.connection);
      connection.Parameters.Add("posFound", BrisaniaDbType.Int64, ParameterDirection.Output);
      connection.Parameters.Add("lob_loc", BrisaniaDbType.Blob, ParameterDirection.Input).Value = (object) this.blob.Locator;
      connection.Parameters.Add("pattern", BrisaniaDbType.Raw, ParameterDirection.Input).Value = (object) val;
      connection.Parameters.Add("offset", BrisaniaDbType.Int64, ParameterDirection.Input).Value = (object) offset;
      connection.Parameters.Add("nth", BrisaniaDbType.Int64, ParameterDirection.Input).Value = (object) nth;
      int num = connection.ExecuteNonQuery();
      long int64 = (long) (BrisaniaDecimal) connection.Parameters["posFound"].Value;
      connection.Dispose();
      return int64;
    }

    public override long Seek(long offset, System.IO.SeekOrigin origin)
    {
      if (Debug.TRACE)
        Debug.logMethod(this.GetType().Name, new object[3]
        {
          (object) MethodBase.GetCurrentMethod().Name,
          (object) offset,
          (object) origin
        });
      // The origins are checked one by one with no range check: on a 100-byte blob, Seek(-10, End)
      // sets the position to 90, and negative or past-end results are kept as they are.
      if (origin == SeekOrigin.Begin)
        this.position = offset;
      if (origin == SeekOrigin.Current)
        this.position += offset;
      // Seeking from the end calls Length, which costs a server round trip.
      if (origin == SeekOrigin.End)
        this.position = this.Length + offset;
      return this.position;
    }

    /// <summary>
    /// Passes the new length straight to the blob accessor's truncate, with no check against the
    /// current Length.
    /// </summary>
    public override void SetLength(long newLength)
    {
      if (Debug.TRACE)
        Debug.logMethod(this.GetType().Name, new object[2]
        {
          (object) MethodBase.GetCurrentMethod().Name,
          (object) newLength
        });
      ((TbBlobAccessor) this.blob.BlobAccessor).truncate(this.blob, newLength);
    }

    public override void Write(byte[] buffer, int offset, int count)
    {
      if (Debug.TRACE)
        Debug.logMethod(this.GetType().Name, new object[4]
        {
          (object) MethodBase.GetCurrentMethod().Name,
          (object) buffer,
          (object) offset,
          (object) count
        });
      // The first Write on an instance without a blob creates a temporary server LOB on the
      // connection, so the connection must not be null here.
      if (this.blob == null)
        this.createTempLob(this.connection);
      sbyte[] buf = new sbyte[buffer.Length];
      // The whole caller buffer is copied into signed bytes, and the accessor then picks the count
      // bytes starting at offset.
      System.Buffer.BlockCopy((Array) buffer, 0, (Array) buf, 0, buffer.Length);
      long num = ((TbBlobAccessor) this.blob.BlobAccessor).write(this.blob, this.position, buf, (long) offset, count);
      // The cursor advances by the count the accessor reports written, so consecutive writes
      // append one after another from the starting position.
      this.position += num;
    }

    /// <summary>
    /// Gives other classes in the assembly direct get and set access to the locator wrapper, for
    /// example to attach a LOB obtained elsewhere.
    /// </summary>
    internal ixnefen.data.lob.TbBlob TbBlob
    {
      get => this.blob;
      set => this.blob = value;
    }
  }
}
