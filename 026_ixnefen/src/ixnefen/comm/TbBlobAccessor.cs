/*
 * Extends TbLobAccessor with byte-based operations: temporary creation, pattern search, ranged
 * reads and writes.
 */
namespace ixnefen.comm {
    using ixnefen.data.lob;

    public interface TbBlobAccessor : TbLobAccessor {
        sbyte[] createTemporaryBlob();
        long position(TbBlob blob, sbyte[] pattern, long start);
        long read(TbBlob blob, long pos, sbyte[] buffer, long bufOffset, long len);
        long write(TbBlob blob, long pos, sbyte[] buffer, long bufOffset, long len);
    }
}
