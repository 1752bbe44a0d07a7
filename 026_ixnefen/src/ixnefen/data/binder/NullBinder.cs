/*
 * Binds a parameter as null by writing empty column data, plus a four-byte zero when the command
 * reports IsContainUdtCol. Both bind overloads behave the same and ignore pad, and bindDFR writes
 * nothing.
 */
using TbCommon = ixnefen.util.TbCommon;

using Brisania.DataAccess.Client;

namespace ixnefen.data.binder
{
	public class NullBinder:Binder
	{
		
		public NullBinder():base()
		{
		}
		
		
		public  override void  bind(BrisaniaConnection conn, BrisaniaCommand pstmt, ixnefen.comm.TbStreamDataWriter writer, int rowIndex, int paramIndex)
		{
			writer.writeRpcolData(null, 0);
			
			if(pstmt.IsContainUdtCol) {
			    writer.writeInt(0, 4);
			}

		}
		
		public  override void  bind(BrisaniaConnection conn, BrisaniaCommand pstmt, ixnefen.comm.TbStreamDataWriter writer, int rowIndex, int paramIndex, bool pad)
		{
			writer.writeRpcolData(null, 0);
			
			if(pstmt.IsContainUdtCol) {
			    writer.writeInt(0, 4);
			}

		}
		
		public  override void  bindDFR(BrisaniaConnection conn, BrisaniaCommand pstmt, ixnefen.comm.TbStreamDataWriter writer, int rowIndex, int paramIndex)
		{
		}
    }
}
