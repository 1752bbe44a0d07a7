/*
 * Extends TbLobAccessor with character-based operations on TbClobBase values, using char arrays,
 * plus separate temporary-creation calls returning sbyte arrays for Clob and NClob.
 */
using Brisania.DataAccess.Client;
using ixnefen.data.charset;
using ixnefen.data.lob;
using ixnefen.rset;
using ixnefen.tx;
using ixnefen.dpl;

namespace ixnefen.comm {
    public interface TbClobAccessor : TbLobAccessor {
        sbyte[] createTemporaryClob();
        sbyte[] createTemporaryNClob();
        long position(TbClobBase clob, char[] searchStr, long start);
        long read(TbClobBase clob, long pos, char[] buffer, long bufOffset, long len);
        long write(TbClobBase clob, long pos, char[] buffer, long bufOffset, long len);

    }
}
