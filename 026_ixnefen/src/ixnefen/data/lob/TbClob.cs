using Brisania.DataAccess.Client;
using Brisania.DataAccess.Types;
using ixnefen.err;

namespace ixnefen.data.lob
{
    /// <summary>
    /// Represents a 'char large object'. <br>
    /// This class defines some methods to access LOB(which can be fixed-sized character large object)
    /// in the database server.
    /// Since TbClob extends TbLob, TbClob supports every methods provided by TbLob. <br>
    /// Before using TbClob methods putChars() or getChars(), you need to call open() method.
    /// </summary>
    public class TbClob : TbClobBase
    {
        // Constants
        private static readonly TbClob EMPTY_CLOB = new TbClob(null, new sbyte[1]);
        private static readonly TbClob EMPTY_NCLOB = new TbClob(null, new sbyte[1]);
        
        // Constructor
        public TbClob(BrisaniaConnection conn, sbyte[] locator)
            : base(conn, locator)
        {

        }
       
        /// <summary>
        /// Every call returns the same shared instance, which has no connection and a one-element
        /// locator.
        /// </summary>
        public static TbClob createEmptyClob()
        {
            return TbClob.EMPTY_CLOB;
        }
    }
}
