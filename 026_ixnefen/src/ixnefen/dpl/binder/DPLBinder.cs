using Brisania.DataAccess.Client;
using ixnefen.comm;
using ixnefen.data;

namespace ixnefen.dpl.binder
{
	/// <summary>
	/// Writes one bound column value into a direct path load stream.
	/// </summary>
	public abstract class DPLBinder
	{
		public abstract void bind(BrisaniaConnection conn, TbDirPathStream stream, TbStreamDataWriter writer, int paramIndex, int length);
	}
}
