/*
 * Keeps one shared empty NClob with no connection and a one-byte locator, and createEmptyNClob
 * returns that same instance on every call.
 */
namespace ixnefen.data.lob
{
	using BrisaniaConnection = Brisania.DataAccess.Client.BrisaniaConnection;

	public class TbNClob : TbClobBase
	{
		private static readonly TbNClob EMPTY_NCLOB = new TbNClob(null, new sbyte[1]);


        public TbNClob(BrisaniaConnection conn, sbyte[] locator) : base(conn, locator)
		{
		}

		public static TbNClob createEmptyNClob()
		{
			return EMPTY_NCLOB;
		}
	}
}
