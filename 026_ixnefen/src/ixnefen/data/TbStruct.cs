/*
 * Declares private fields for a struct descriptor, a connection and an array of attribute values;
 * getDescriptor returns whatever the descriptor field currently holds.
 */
using Brisania.DataAccess.Client;
using Brisania.DataAccess.Types;

namespace ixnefen.data
{
    public class TbStruct
    {
        private TbStructDescriptor descriptor;
        private BrisaniaConnection conn;
        private object[] attributes;

        public TbStruct(TbStructDescriptor desc, BrisaniaConnection conn, object[] attributes)
        {
            
        }
        
        public TbStructDescriptor getDescriptor()
        {
            return descriptor;
        }

    }
}
