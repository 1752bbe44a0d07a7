using Brisania.DataAccess.Client;
using ixnefen.comm;

namespace ixnefen.dpl.binder
{
	class DPLEmptyLOBBinder : DPLBinder
	{

		/// <param name="conn">connection</param>
		/// <param name="stream">direct path stream</param>
		/// <param name="writer">writer</param>
		/// <param name="paramIndex">param index</param>
		/// <param name="length">bind data length</param>
		public override void bind(BrisaniaConnection conn, TbDirPathStream stream, TbStreamDataWriter writer, int paramIndex, int length)
		{
			writer.writeInt(-1, 4);
		}
	}
}
