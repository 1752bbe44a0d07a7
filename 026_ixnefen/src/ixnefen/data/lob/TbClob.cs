using Brisania.DataAccess.Client;
using Brisania.DataAccess.Types;
using ixnefen.err;

namespace ixnefen.data.lob
{
    public class TbClob : TbClobBase
    {
        private static readonly TbClob EMPTY_CLOB = new TbClob(null, new sbyte[1]);
        private static readonly TbClob EMPTY_NCLOB = new TbClob(null, new sbyte[1]);
        
        public TbClob(BrisaniaConnection conn, sbyte[] locator)
            : base(conn, locator)
        {

        }
       
        public static TbClob createEmptyClob()
        {
            return TbClob.EMPTY_CLOB;
        }
    }
}
