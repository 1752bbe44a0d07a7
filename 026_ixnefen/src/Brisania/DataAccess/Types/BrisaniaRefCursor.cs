/*
 * Represents a database ref cursor, or a null cursor, and hands out a reader over its rows. An
 * instance carries the connection, the command and a byte id for the server-side cursor.
 * GetDataReader builds a BrisaniaDataReader on the command the first time it is called, describes
 * the cursor by the integer in the id's first four bytes, and caches the reader. The internal
 * RefCsrId, and optionally Reader, must be set before GetDataReader is called. Dispose releases
 * the cached reader and drops the stored references.
 */
using System;
using System.Reflection;
using Brisania.DataAccess.Client;
using ixnefen;

namespace Brisania.DataAccess.Types
{
  sealed public class BrisaniaRefCursor : MarshalByRefObject, IDisposable, INullable
  {
    /// <summary>
    /// Only this constructor sets isNull, so only instances built through it, such as Null, report
    /// IsNull true and make GetDataReader throw.
    /// </summary>
    internal BrisaniaRefCursor() {
      this.isNull = true;
    }

    /// <summary>
    ///  Runtime 
    /// </summary>
    /// <param name="conn">BrisaniaConnection </param>
    /// <param name="cmd">BrisaniaCommand </param>
    internal BrisaniaRefCursor(BrisaniaConnection conn, BrisaniaCommand cmd) {
      // isNull keeps its default of false, so the cursor counts as real data. RefCsrId still has
      // to be assigned before GetDataReader reads its first four bytes.
      if (Debug.TRACE) {
        Debug.logMethod(GetType().Name, MethodInfo.GetCurrentMethod().Name, conn);
      }
      this.connection = conn;
      this.command = cmd;
    }

    /// <summary>
    /// BrisaniaConnection   .
    /// </summary>
    public BrisaniaConnection Connection {
      get {
        if (Debug.TRACE) {
          Debug.logMethod(GetType().Name, MethodInfo.GetCurrentMethod().Name, this.connection);
        }
        // A null cursor reports no connection even if one were stored.
        if (!this.isNull) {
          return this.connection;
        }
        else {
          return null;
        } 
      }
    }

    /// <summary>
    /// DataReader   rowset  fetch .
    /// </summary>
    public long FetchSize 
    {
      get {
        if (Debug.TRACE) {
          Debug.logMethod(GetType().Name, MethodInfo.GetCurrentMethod().Name, this.fetchSize, "Not Implemented.");
        }
        return this.fetchSize;
      }
      set {
        if (Debug.TRACE) {
          Debug.logMethod(GetType().Name, MethodInfo.GetCurrentMethod().Name, value, "Not Implemented.");
        }
        this.fetchSize = value;
      }
    }

    /// <summary>
    /// BrisaniaRefCousor DataReader .
    /// </summary>
    public bool IsNull {
      get {
        if (Debug.TRACE) {
          Debug.logMethod(GetType().Name, MethodInfo.GetCurrentMethod().Name, this.isNull);
        }
        return this.isNull;
      }
    }

    /// <summary>
    /// DataReader afected row   
    /// </summary>
    public long RowSize
    {
      get { 
        if (Debug.TRACE) {
          Debug.logMethod(GetType().Name, MethodInfo.GetCurrentMethod().Name, "Not Implemented.");
        }
        return this.rowSize;
      }
    }

    public void Dispose() 
    {
      // Only the cached reader is disposed. The connection and command are just dereferenced, not
      // closed, and isNull is left unchanged.
      if (this.reader != null) { this.reader.Dispose(); }
      this.connection = null;
      this.command = null;
      this.refCsrId = null;
    }

    /// <summary>
    /// BrisaniaRefCursor  .
    /// </summary>
    public BrisaniaDataReader GetDataReader()
    {
      if (Debug.TRACE) {
        Debug.logMethod(GetType().Name, MethodInfo.GetCurrentMethod().Name);
      }
      if (this.isNull) {
        throw new BrisaniaNullValueException("Invalid access to null data.");
      }

      // The reader is created once and cached, so later calls return the same object. describeCSR
      // runs only on the first call, and not at all if a reader was injected through Reader.
      if (this.reader == null) {
        this.reader = new BrisaniaDataReader(this.command);
        reader.Rset = reader.describeCSR(ixnefen.util.TbCommon.bytes2Int(this.refCsrId, 0, 4));
      }
      return this.reader;
    }

    /// <summary>
    /// RefCursor ID
    /// </summary>
    internal sbyte[] RefCsrId {
      get { return this.refCsrId; }
      set { this.refCsrId = value; }
    }

    /// <summary>
    /// BrisaniaDataReader
    /// </summary>
    internal BrisaniaDataReader Reader {
      // A reader set here is returned by GetDataReader as-is, without describeCSR being run on it.
      set { this.reader = value; }
    }

    /// <summary>
    ///  BrisaniaRefCursor
    /// </summary>
    public static readonly BrisaniaRefCursor Null = new BrisaniaRefCursor();
      
    /// <summary>
    /// Connection
    /// </summary>
    BrisaniaConnection connection;

    /// <summary>
    /// Command
    /// </summary>
    BrisaniaCommand	command;

    /// <summary>
    /// fetchSize
    /// </summary>
    long fetchSize;

    /// <summary>
    /// bool null
    /// </summary>
    bool isNull;

    long rowSize;

    /// <summary>
    ///   reader
    /// </summary>
    BrisaniaDataReader reader;

    /// <summary>
    ///  RegCursor ID
    /// </summary>
    sbyte[] refCsrId;
  }
}
