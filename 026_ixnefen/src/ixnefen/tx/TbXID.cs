using System;
using ixnefen.util;

namespace ixnefen.tx
{
    /// <summary>
    /// The id of a transaction branch: the resource manager, the transaction and the branch number.
    /// Serialized as the 16 bytes of each guid followed by the branch number (4 bytes, big endian).
    /// </summary>
    public class TbXID
    {
        public Guid m_rmGuid;
        public Guid m_txnGuid;
        public int m_branchNum;

        public TbXID(Guid rmGuid, Guid txnGuid, int branchNum)
        {
            m_rmGuid = rmGuid;
            m_txnGuid = txnGuid;
            m_branchNum = branchNum;
        }

        public sbyte[] getSerializedXid()
        {
            sbyte[] xid = new sbyte[36];
            Buffer.BlockCopy(m_rmGuid.ToByteArray(), 0, xid, 0, 16);
            Buffer.BlockCopy(m_txnGuid.ToByteArray(), 0, xid, 16, 16);
            TbCommon.int2Bytes(m_branchNum, xid, 32, 4);
            return xid;
        }
    }
}
