using Brisania.DataAccess.Client;
using ixnefen.rset;
using ixnefen.tx;
using ixnefen.dpl;

namespace ixnefen.comm {

    public interface IxneFen {
        TbStream Stream { get; }
        bool isXA();
        bool isLocalTX { get; set; }
        void createStream();
        void logon();
        void close();
        void commit();
        void rollback();
        void resetSession();
        void ping();
        int prepareExecute(BrisaniaCommand stmt, string sql, int rowIndex);
        int executeDirect(BrisaniaCommand stmt, string sql);
        void executeCancel(int sessionId, int serialNo);
        int[] prepareBatchExecute(BrisaniaCommand stmt, string sql, int startIndex, int endIndex, int flag);
        int[] prepareBatchExecute2(BrisaniaCommand stmt, string sql, int startIndex, int endIndex, int flag);
        void fetch(BrisaniaCommand stmt, TbResultSetBase rs);
        void closeCursor(TbResultSet rs, int cursorId);
        string readLong(sbyte[] locator);
        sbyte[] readLongRaw(sbyte[] locator);
        TbResultSet describeCSR(BrisaniaCommand pstmt, int csrId);
        void xaOpen();
        void xaClose();
        void xaStart(TbXID xid, int flag);
        void xaEnd(TbXID xid, int flag);
        void xaCommit(TbXID xid, int flag);
        void xaRollback(TbXID xid, int flag);
        int xaPrepare(TbXID xid);
        void dirPathAbort();
        void dirPathDataSave(int action);
        void dirPathFinish();
        void dirPathFlushRow();
        void dirPathLoadStream(TbDirPathStream dirPathStream, TbStreamDataWriter dplStreamDataWriter, int partialFlag);
        void dirPathPrepare(TbDirPathStream dirPathStream);
        void dirPathPrepareParallel(TbDirPathStream dirPathStream);
    }
}
