/*
 * Declares the abstract surface a concrete session class must supply: stream creation and logon,
 * ping and reset, commit and rollback, statement execution, batching and fetching, cursor
 * handling, XA transaction calls, direct-path loading, and LOB access. Because it implements
 * TbBlobAccessor and TbClobAccessor, which both extend TbLobAccessor, its abstract LOB members are
 * what those interfaces bind to, so a subclass instance can be passed wherever any of the three
 * accessor types is expected. Every member is abstract and no field is declared, so any state and
 * call ordering live in subclasses.
 */
using Brisania.DataAccess.Client;
using ixnefen.rset;
using ixnefen.tx;
using ixnefen.dpl;
using ixnefen.err;
using ixnefen.msg.common;
using ixnefen.data.lob;

namespace ixnefen.comm {

    public abstract class IxneFen : TbBlobAccessor, TbClobAccessor {
        public abstract TbStream Stream { get; }
        public abstract bool isXA();
        /// <summary>
        /// Abstract property with both accessors, so subclasses must support reading and switching
        /// the local-transaction setting.
        /// </summary>
        public abstract bool isLocalTX { get; set; }
        protected internal abstract BrisaniaConnection BrisaniaConnection { get; }
        /// <summary>
        /// Write-only property; subclasses need not expose its current value.
        /// </summary>
        public abstract bool LogonWithNewPassword { set; }
        public abstract void createStream();
        public abstract void logon();
        public abstract void close();
        public abstract void commit();
        public abstract void rollback();
        public abstract void resetSession();
        public abstract void ping();
        /// <summary>
        /// Builds and returns the exception from a code and reply message instead of throwing,
        /// leaving the throw to the caller.
        /// </summary>
        public abstract TbOdpException getErrorMessage(int code, TbMsg reply);
        public abstract int prepareExecute(BrisaniaCommand stmt, string sql, int rowIndex);
        public abstract int executeDirect(BrisaniaCommand stmt, string sql);
        /// <summary>
        /// Identifies the statement to cancel by session id and serial number rather than by a
        /// command object.
        /// </summary>
        public abstract void executeCancel(int sessionId, int serialNo);
        public abstract int[] prepareBatchExecute(BrisaniaCommand stmt, string sql, int startIndex, int endIndex, int flag);
        public abstract int[] prepareBatchExecute2(BrisaniaCommand stmt, string sql, int startIndex, int endIndex, int flag);
        public abstract void fetch(BrisaniaCommand stmt, TbResultSetBase rs);
        public abstract void closeCursor(TbResultSet rs, int cursorId);
        public abstract string readLong(sbyte[] locator);
        public abstract sbyte[] readLongRaw(sbyte[] locator);
        public abstract TbResultSet describeCSR(BrisaniaCommand pstmt, int csrId);
        public abstract void xaOpen();
        public abstract void xaClose();
        public abstract void xaStart(TbXID xid, int flag);
        public abstract void xaEnd(TbXID xid, int flag);
        public abstract void xaCommit(TbXID xid, int flag);
        public abstract void xaRollback(TbXID xid, int flag);
        public abstract int xaPrepare(TbXID xid);
        public abstract void dirPathAbort();
        public abstract void dirPathDataSave(int action);
        public abstract void dirPathFinish();
        public abstract void dirPathFlushRow();
        public abstract void dirPathLoadStream(TbDirPathStream dirPathStream, TbStreamDataWriter dplStreamDataWriter, int partialFlag);
        public abstract void dirPathPrepare(TbDirPathStream dirPathStream);
        public abstract void dirPathPrepareParallel(TbDirPathStream dirPathStream);

        // LOB access (TbLobAccessor, TbBlobAccessor, TbClobAccessor)
        public abstract bool close(TbLob lob);
        public abstract void freeTemporary(TbLob lob);
        public abstract long length(TbLob lob);
        public abstract bool open(TbLob lob, int mode);
        /// <summary>
        /// Three position overloads are chosen by argument types: a TbLob pattern here, an sbyte
        /// array for TbBlob, and a char array for TbClobBase.
        /// </summary>
        public abstract long position(TbLob lob, TbLob searchLob, long start);
        public abstract void truncate(TbLob lob, long len);
        public abstract sbyte[] createTemporaryBlob();
        public abstract long position(TbBlob blob, sbyte[] pattern, long start);
        /// <summary>
        /// Positions, offsets and lengths are long, so ranges beyond int limits fit the signature.
        /// </summary>
        public abstract long read(TbBlob blob, long pos, sbyte[] buffer, long bufOffset, long len);
        public abstract long write(TbBlob blob, long pos, sbyte[] buffer, long bufOffset, long len);
        public abstract sbyte[] createTemporaryClob();
        public abstract sbyte[] createTemporaryNClob();
        public abstract long position(TbClobBase clob, char[] searchStr, long start);
        public abstract long read(TbClobBase clob, long pos, char[] buffer, long bufOffset, long len);
        public abstract long write(TbClobBase clob, long pos, char[] buffer, long bufOffset, long len);
    }
}
