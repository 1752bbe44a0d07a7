/*
 * Declares LOB operations shared by byte and character accessors, inherited by TbBlobAccessor,
 * TbClobAccessor and implemented by IxneFen.
 */
using ixnefen.comm;
using ixnefen.data.lob;

namespace ixnefen.comm {
    public interface TbLobAccessor {
        bool close(TbLob lob);
        void freeTemporary(TbLob lob);
        long length(TbLob lob);
        bool open(TbLob lob, int mode);
        long position(TbLob lob, TbLob searchLob, long start);
        void truncate(TbLob lob, long len);
    }
}
