/*
 * Pairs writing to a TbStreamDataWriter with reading back from a TbStreamDataReader.
 */
using Brisania.DataAccess.Client;
using ixnefen.comm;

namespace ixnefen.msg.common {

    public interface TbMsgSerializable {
        void serialize(TbStreamDataWriter writer);
        void deserialize(TbStreamDataReader reader);
    }
}
